/*
 * Wraps a native GS2 data record holding a Position and a Score, and reads and writes it through
 * Body on every property access. CopyFrom accepts a braderio.F_GS_RESULT, a CFviGSearchData or
 * another CFviGS2Data. ToF_GS_RESULT converts back to the F_GS_RESULT form, in which coordinates
 * are whole hundredths. Equals, the == and != operators, Clone and GetObjectData all work over the
 * same two properties.
 */
using System;

namespace FVIL.GS2
{
	[Serializable]
	public partial class CFviGS2Data : FVIL.Data.CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value.
		/// </summary>
		public const int DataID = 1903;

		//==============================================================================
		// プライベート
		//==============================================================================
		internal void _Constructor() {
		}
		private void _Dispose() {
		}
		//==============================================================================
		// コンストラクタ
		//==============================================================================
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviGS2Data(System.IntPtr body) : base(body)
		{
		}
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Base data first, then Position and a boxed Score read from the native body.
			base.GetObjectData(info, context);
			
			FVIL.Data.CFviPoint v;
			object value;
			
			v = Position;
			info.AddValue("Position", v);
			value = Score;
			info.AddValue("Score", value);
		}
		//==============================================================================
		// 仮想関数
		//==============================================================================
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// The finally block makes base.Dispose(true) run even if _Dispose throws. The false
			// path calls only the base.
			if (A_0)
			{
				try
				{
					_Dispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		public override int GetDataID()
		{
			return DataID;
		}
		public override object Clone()
		{
			// Clone relies on the CFviGS2Data branch of CopyFrom.
			CFviGS2Data tmp = new CFviGS2Data();
			tmp.CopyFrom(this);
			return tmp;
		}
		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns without touching the native data.
			if (object.ReferenceEquals(@object, this)) {
				return this;
			}
			
			CFviGS2Data fviGS2Data;
			FVIL.GSearch.CFviGSearchData gS20;
			FVIL.Data.CFviPoint fviPoint;
			
			// The F_GS_RESULT and CFviGSearchData branches copy only Position and Score and skip
			// base.CopyFrom.
			if (typeof(braderio.F_GS_RESULT).IsInstanceOfType(@object))
			{
				braderio.F_GS_RESULT f_gs_RESULT = (braderio.F_GS_RESULT)@object;
				FVIL.Data.CFviPoint point;
				
				// Coordinates arrive in hundredths. For example, x = 12345 gives a position X of
				// 123.45.
				point = new FVIL.Data.CFviPoint(f_gs_RESULT.x * 0.01, f_gs_RESULT.y * 0.01);
				
				Position = point;
				Score = f_gs_RESULT.score;
			}
			else if (typeof(FVIL.GSearch.CFviGSearchData).IsInstanceOfType(@object))
			{
				// A CFviGSearchData carries the same Position and Score, so both copy across
				// directly.
				gS20 = (FVIL.GSearch.CFviGSearchData)@object;
				
				fviPoint = gS20.Position;
				Position = fviPoint;
				Score = gS20.Score;
			}
			else
			{
				// Any other argument is cast to CFviGS2Data and throws InvalidCastException if it
				// is not one, after the base has been copied.
				base.CopyFrom(@object);
				
				fviGS2Data = (CFviGS2Data)@object;
				
				fviPoint = fviGS2Data.Position;
				Position = fviPoint;
				Score = fviGS2Data.Score;
			}
			
			return this;
		}
		//==============================================================================
		// オペレータ
		//==============================================================================
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(CFviGS2Data ope1, CFviGS2Data ope2)
		{
			// Two nulls are equal, and a single null is unequal. Otherwise the result comes from
			// Equals.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			else
			{
				return ope1.Equals(ope2);
			}
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(CFviGS2Data ope1, CFviGS2Data ope2)
		{
			return !(ope1 == ope2);
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// The argument must be of this runtime type or a derived type. Null always gives
			// false.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			
			CFviGS2Data fviGS2Data;
			
			try
			{
				fviGS2Data = (CFviGS2Data)@object;
				
				FVIL.Data.CFviPoint p;
				
				p = fviGS2Data.Position;
				if (Position != p)
				{
					return false;
				}
				if (Score != fviGS2Data.Score)
				{
					return false;
				}
				
				// The base decides only after Position and Score match. Exceptions while reading
				// give false.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// Returns a constant hash for every instance.
			return 0;
		}
		//==============================================================================
		// メソッド
		//==============================================================================
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// SaveToBody and LoadFromBody are empty since properties act on the native body directly.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		/// <summary>
		/// Reverses the F_GS_RESULT branch of CopyFrom by scaling coordinates back up by 100.
		/// </summary>
		public virtual braderio.F_GS_RESULT ToF_GS_RESULT()
		{
			braderio.F_GS_RESULT result = default(braderio.F_GS_RESULT);
			
			// Math.Round rounds halves to even by default. X = 123.456 gives 12346, and X = 0.125
			// gives 12.5, which becomes 12. Precision beyond 0.01 is lost.
			result.x = Math.Round(Position.X * 100.0);
			result.y = Math.Round(Position.Y * 100.0);
			result.score = Score;
			
			return result;
		}
		//==============================================================================
		// プロパティ
		//==============================================================================
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.GS2.CFviGS2Data.Position")]
		public virtual FVIL.Data.CFviPoint Position
		{
			get {
				unsafe
				{
					FVCL.Data.CFvPoint* _point;
					FVIL.Data.CFviPoint rv;
					
					_point = Module1.GetPosition((FVCL.GS2.CFvGS2Data*)(Body.ToPointer()));
					// Reads the doubles at byte offsets 16 and 24 of the native point as X and Y.
					// The setter writes the native X and Y fields in place.
					rv = new FVIL.Data.CFviPoint(*((double*)((byte*)_point + 16)), *((double*)((byte*)_point + 24)));
					return rv;
				}
			}
			set {
				unsafe
				{
					FVCL.Data.CFvPoint* _point = Module1.GetPosition((FVCL.GS2.CFvGS2Data*)(Body.ToPointer()));
					_point->X = value.X;
					_point->Y = value.Y;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.GS2.CFviGS2Data.Score")]
		public virtual int Score
		{
			get {
				unsafe
				{
					return Module1.GetScore((FVCL.GS2.CFvGS2Data*)(Body.ToPointer()));
				}
			}
			set {
				unsafe
				{
					// A false return from the native SetScore becomes a CFviException with
					// INVALID_PARAMETER.
					if (!Module1.SetScore((FVCL.GS2.CFvGS2Data*)(Body.ToPointer()), value))
					{
						throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GS2::CFviGS2Data::Score::set"));
					}
				}
			}
		}

		/// <summary>
		/// Hands code in the same assembly Body as the typed native pointer.
		/// </summary>
		internal unsafe FVCL.GS2.CFvGS2Data* _fvcl()
		{
			return (FVCL.GS2.CFvGS2Data*)(Body.ToPointer());
		}
	}
}
