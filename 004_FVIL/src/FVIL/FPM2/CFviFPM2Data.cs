/*
 * Wraps a native FPM2 data record holding Position, Angle, Scale and Score, and reads and writes
 * it through Body on every property access. CopyFrom accepts either another CFviFPM2Data or a
 * braderio.F_SEARCH_RESULT. ToF_SEARCH_RESULT builds that struct back from the current properties,
 * so values can move in both directions. Equals, the == and != operators, Clone and GetObjectData
 * all work over the same four properties.
 */
using System;


namespace FVIL.FPM2
{
	[Serializable]
	public partial class CFviFPM2Data : FVIL.Data.CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value.
		/// </summary>
		public const int DataID = 1802;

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
		public CFviFPM2Data(System.IntPtr body) : base(body)
		{
		}
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Base data first, then the current native Position, Angle, Scale and Score.
			base.GetObjectData(info, context);
			
			FVIL.Data.CFviPoint v;
			FVIL.Data.CFviAngle v2;
			object value;
			object value2;
			
			v = Position;
			info.AddValue("Position", v);
			v2 = Angle;
			info.AddValue("Angle", v2);
			value = Scale;
			info.AddValue("Scale", value);
			value2 = Score;
			info.AddValue("Score", value2);
		}
		//==============================================================================
		// 仮想関数
		//==============================================================================
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// With true, _Dispose runs and base.Dispose(true) still follows through the finally
			// block. With false, only the base is called.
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
			// Clone copies exactly what the CopyFrom branch for CFviFPM2Data copies.
			CFviFPM2Data tmp = new CFviFPM2Data();
			tmp.CopyFrom(this);
			return tmp;
		}
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			
			CFviFPM2Data fviFPM2Data;
			FVIL.Data.CFviAngle angle;
			FVIL.Data.CFviPoint tempPos;
			
			// An F_SEARCH_RESULT is taken field by field. This branch never calls base.CopyFrom,
			// so base-class state is left as it was.
			if (typeof(braderio.F_SEARCH_RESULT).IsInstanceOfType(@object))
			{
				braderio.F_SEARCH_RESULT fSEARCH_RESULT = (braderio.F_SEARCH_RESULT)@object;
				FVIL.Data.CFviPoint point;
				FVIL.Data.CFviAngle angle2;
				
				// x and y become the position, q feeds the angle constructor, and s becomes Scale.
				point = new FVIL.Data.CFviPoint(fSEARCH_RESULT.x, fSEARCH_RESULT.y);
				
				Position = point;
				angle2 = new FVIL.Data.CFviAngle(fSEARCH_RESULT.q);
				Angle = angle2;
				Scale = fSEARCH_RESULT.s;
				// The cast to int drops any fractional part of score when score is a floating
				// type.
				Score = (int)fSEARCH_RESULT.score;
			}
			else
			{
				// Any other argument must be a CFviFPM2Data, or the cast throws
				// InvalidCastException after the base has already been copied.
				base.CopyFrom(@object);
				
				fviFPM2Data = (CFviFPM2Data)@object;
				
				tempPos = fviFPM2Data.Position;
				Position = tempPos;
				angle = fviFPM2Data.Angle;
				Angle = angle;
				// The Scale and Score setters can throw if the native side refuses a value. By
				// then Position and Angle are already written.
				Scale = fviFPM2Data.Scale;
				Score = fviFPM2Data.Score;
			}
			
			return this;
		}
		//==============================================================================
		// オペレータ
		//==============================================================================
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(CFviFPM2Data ope1, CFviFPM2Data ope2)
		{
			// Null on both sides is equal, and null on one side only is unequal. Otherwise the
			// result comes from Equals.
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
		public static bool operator !=(CFviFPM2Data ope1, CFviFPM2Data ope2)
		{
			return !(ope1 == ope2);
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// A null argument, or one not of this runtime type or a derived type, gives false.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			
			CFviFPM2Data fviFPM2Data;
			
			try
			{
				fviFPM2Data = (CFviFPM2Data)@object;
				
				FVIL.Data.CFviPoint p;
				FVIL.Data.CFviAngle a;
				
				p = fviFPM2Data.Position;
				if (Position != p)
				{
					return false;
				}
				a = fviFPM2Data.Angle;
				if (Angle != a)
				{
					return false;
				}
				if (Scale != fviFPM2Data.Scale)
				{
					return false;
				}
				if (Score != fviFPM2Data.Score)
				{
					return false;
				}
				
				// The base is consulted only after Position, Angle, an exact Scale and Score all
				// match. Any exception on the way returns false.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// Returns a constant, so equal instances always hash alike.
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
		/// SaveToBody and LoadFromBody are empty because properties already act directly on the
		/// native body.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		/// <summary>
		/// Reverses the F_SEARCH_RESULT branch of CopyFrom. The angle goes out through Degree, and
		/// Scale and Score are copied straight across.
		/// </summary>
		public virtual braderio.F_SEARCH_RESULT ToF_SEARCH_RESULT()
		{
			braderio.F_SEARCH_RESULT result = default(braderio.F_SEARCH_RESULT);
			
			FVIL.Data.CFviAngle angle;
			
			// Each Position access reads the native point again, so X and Y come from two separate
			// reads.
			result.x = Position.X;
			result.y = Position.Y;
			result.score = Score;
			result.s = Scale;
			angle = Angle;
			result.q = angle.Degree;
			return result;
		}
		//==============================================================================
		// プロパティ
		//==============================================================================
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM2.CFviFPM2Data.Position")]
		public virtual FVIL.Data.CFviPoint Position
		{
			get {
				unsafe
				{
					FVCL.Data.CFvPoint* _point;
					FVIL.Data.CFviPoint rv;
					
					_point = Module1.GetPosition((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()));
					// Reads the doubles at byte offsets 16 and 24 of the native point as X and Y.
					// The setter writes through the native X and Y fields instead.
					rv = new FVIL.Data.CFviPoint(*((double*)((byte*)_point + 16)), *((double*)((byte*)_point + 24)));
					return rv;
				}
			}
			set {
				unsafe
				{
					FVCL.Data.CFvPoint* _point = Module1.GetPosition((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()));
					_point->X = value.X;
					_point->Y = value.Y;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM2.CFviFPM2Data.Angle")]
		public virtual FVIL.Data.CFviAngle Angle
		{
			get {
				unsafe
				{
					FVIL.Data.CFviAngle rv;
					FVCL.Data.CFvAngle* _angle;
					
					_angle = Module1.GetAngle((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()));
					// The getter builds the angle from GetDegrees, while the setter below writes
					// value.Radian into the native record.
					rv = new FVIL.Data.CFviAngle(Module1.GetDegrees(_angle));
					return rv;
				}
			}
			set {
				unsafe
				{
					Module1.GetAngle((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()))->Radian = value.Radian;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM2.CFviFPM2Data.Scale")]
		public virtual double Scale
		{
			get {
				unsafe
				{
					return Module1.GetScale((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()));
				}
			}
			set {
				unsafe
				{
					// A false return from the native setter means the value was refused, and it
					// becomes a CFviException with CFvStatus.E_InvalidParam.
					if (!Module1.SetScale((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()), value))
					{
						throw (new CFviException(CFvStatus.E_InvalidParam, "DRAVELIN::FPM2::CFviFPM2Data::Scale::set"));
					}
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM2.CFviFPM2Data.Score")]
		public virtual int Score
		{
			get {
				unsafe
				{
					return Module1.GetScore((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()));
				}
			}
			set {
				unsafe
				{
					// Score refusals are reported the same way.
					if (!Module1.SetScore((FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer()), value))
					{
						throw (new CFviException(CFvStatus.E_InvalidParam, "DRAVELIN::FPM2::CFviFPM2Data::Score::set"));
					}
				}
			}
		}

		/// <summary>
		/// Exposes Body as the typed native pointer to code in the same assembly.
		/// </summary>
		internal unsafe FVCL.FPM2.CFvFPM2Data* _fvcl()
		{
			return (FVCL.FPM2.CFvFPM2Data*)(Body.ToPointer());
		}
	}
}
