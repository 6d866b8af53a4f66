/*
 * Wraps a native GSearch data record holding a Position and a Score, and reads and writes it
 * through Body on every property access. CopyFrom mirrors CFviGS2Data by accepting a
 * braderio.F_GS_RESULT, a CFviGS2Data or another CFviGSearchData. Equals, the == and != operators,
 * Clone and GetObjectData all work over Position and Score.
 */
using System;

namespace FVIL.GSearch
{
	[Serializable]
	public partial class CFviGSearchData : FVIL.Data.CFviDataObject
	{
		/// <summary>
		/// This is 1200 in decimal, and GetDataID returns it.
		/// </summary>
		public const int DataID = 0x4B0;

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
		public CFviGSearchData(System.IntPtr body) : base(body)
		{
		}
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Base data first, then the native Position and a boxed Score.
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
			// With true, _Dispose runs and the base still runs through the finally block. With
			// false, only the base is called.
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
			// Clone copies exactly what the CFviGSearchData branch of CopyFrom copies.
			CFviGSearchData vData = new CFviGSearchData();
			vData.CopyFrom(this);
			return vData;
		}
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this)) {
				return this;
			}
			
			CFviGSearchData src;
			FVIL.GS2.CFviGS2Data fviGS2Data;
			FVIL.Data.CFviPoint pnt;
			
			// The first two branches set only Position and Score and never call base.CopyFrom.
			if (typeof(braderio.F_GS_RESULT).IsInstanceOfType(@object))
			{
				braderio.F_GS_RESULT _scGsr = ((braderio.F_GS_RESULT)@object);
				FVIL.Data.CFviPoint _scgspoint;
				
				// F_GS_RESULT coordinates are hundredths. For example, x = 250 becomes 2.5.
				_scgspoint = new FVIL.Data.CFviPoint(_scGsr.x * 0.01, _scGsr.y * 0.01);
				
				Position = _scgspoint;
				Score = _scGsr.score;
			}
			else if (typeof(FVIL.GS2.CFviGS2Data).IsInstanceOfType(@object))
			{
				// Data from the GS2 form carries the same two properties, so both copy across
				// directly.
				fviGS2Data = (FVIL.GS2.CFviGS2Data)@object;
				
				pnt = fviGS2Data.Position;
				Position = pnt;
				Score = fviGS2Data.Score;
			}
			else
			{
				// Anything else must be a CFviGSearchData. Otherwise the cast throws after
				// base.CopyFrom has already run.
				base.CopyFrom(@object);
				
				src = (CFviGSearchData)@object;
				
				pnt = src.Position;
				Position = pnt;
				Score = src.Score;
			}
			
			return this;
		}
		//==============================================================================
		// オペレータ
		//==============================================================================
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(CFviGSearchData ope1, CFviGSearchData ope2)
		{
			// Null on both sides is equal, and null on one side is unequal. Every other case uses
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
		public static bool operator !=(CFviGSearchData ope1, CFviGSearchData ope2)
		{
			return !(ope1 == ope2);
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Rejects null and any object that is not of this runtime type or a derived type.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			
			CFviGSearchData src;
			
			try
			{
				src = (CFviGSearchData)@object;
				
				FVIL.Data.CFviPoint p;
				
				p = src.Position;
				if (Position != p)
				{
					return false;
				}
				if (Score != src.Score)
				{
					return false;
				}
				
				// The base is consulted only when Position and Score match. Any exception while
				// reading yields false.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// The same constant hash is used for every instance.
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
		/// SaveToBody and LoadFromBody do nothing, as every accessor reads or writes the native
		/// body itself.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		//==============================================================================
		// プロパティ
		//==============================================================================
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.GSearch.CFviGSearchData.Position")]
		public virtual FVIL.Data.CFviPoint Position
		{
			get {
				unsafe
				{
					FVCL.Data.CFvPoint* _point;
					FVIL.Data.CFviPoint rv;
					
					_point = Module1.GetPosition((FVCL.GSearch.CFvGSearchData*)(Body.ToPointer()));
					// Reads the doubles at byte offsets 16 and 24 of the native point as X and Y
					// of a new managed point.
					rv = new FVIL.Data.CFviPoint(*((double*)((byte*)_point + 16)), *((double*)((byte*)_point + 24)));
					return rv;
				}
			}
			set {
				unsafe
				{
					// Writes X and Y into the native point in place.
					FVCL.Data.CFvPoint* _point = Module1.GetPosition((FVCL.GSearch.CFvGSearchData*)(Body.ToPointer()));
					_point->X = value.X;
					_point->Y = value.Y;
				}
			}
		}

		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.GSearch.CFviGSearchData.Score")]
		public virtual int Score
		{
			get {
				unsafe
				{
					return Module1.GetScore((FVCL.GSearch.CFvGSearchData*)(Body.ToPointer()));
				}
			}
			set {
				unsafe
				{
					// A refused Score makes the native setter return false, which becomes a
					// CFviException with INVALID_PARAMETER.
					if (!Module1.SetScore((FVCL.GSearch.CFvGSearchData*)(Body.ToPointer()), value))
					{
						throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GSearch::CFviGSearchData::Score::set"));
					}
				}
			}
		}

		/// <summary>
		/// Gives code in the same assembly Body as the typed native pointer.
		/// </summary>
		internal unsafe FVCL.GSearch.CFvGSearchData* _fvcl()
		{
			return (FVCL.GSearch.CFvGSearchData*)(Body.ToPointer());
		}
	}
}
