/*
 * Wraps a native FPM data record so that managed code can use it as a serializable data object.
 * The Position, CenterMark, TransferAmount, Angle, Scale and Score properties read and write the
 * native memory that Body points to on every access, and keep no managed copy. CopyFrom and Equals
 * both work property by property through those accessors, and Clone is built on CopyFrom. The ==
 * and != operators route through Equals. GetObjectData captures the native values as they stand
 * when serialization runs.
 */
using System;


namespace FVIL.FPM
{
	[Serializable]
	public partial class CFviFPMData : FVIL.Data.CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value.
		/// </summary>
		public const int DataID = 1300;

		//==============================================================================
		// プライベート
		//==============================================================================
		internal void _Constructor() {
		}
		/// <summary>
		/// Holds no cleanup of its own. Dispose(true) calls it ahead of the base class's cleanup.
		/// </summary>
		private void _Dispose() {
		}
		//==============================================================================
		// コンストラクタ
		//==============================================================================
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviFPMData(System.IntPtr body) : base(body)
		{
		}
		/// <summary>
		/// The base class writes its part first. Each property is then read from the native body at
		/// this moment and stored under its own name. Scale and Score are boxed into object before
		/// AddValue.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			
			FVIL.Data.CFviPoint v;
			FVIL.Data.CFviPoint v2;
			FVIL.Data.CFviPoint v3;
			FVIL.Data.CFviAngle v4;
			object value;
			object value2;
			
			v = Position;
			info.AddValue("Position", v);
			v2 = CenterMark;
			info.AddValue("CenterMark", v2);
			v3 = TransferAmount;
			info.AddValue("TransferAmount", v3);
			v4 = Angle;
			info.AddValue("Angle", v4);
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
			// When disposing is true, _Dispose runs first and the finally block still lets the
			// base release its resources if _Dispose throws. The false path skips _Dispose and
			// calls only the base.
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
		/// <summary>
		/// Fills a fresh instance through CopyFrom, so a clone carries exactly the fields that
		/// CopyFrom copies.
		/// </summary>
		public override object Clone()
		{
			CFviFPMData tmp = new CFviFPMData();
			tmp.CopyFrom(this);
			return tmp;
		}
		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns at once, without reading or rewriting the native fields.
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			
			// The base class is copied before the cast below. An argument that is not a
			// CFviFPMData makes that cast throw InvalidCastException only after base.CopyFrom has
			// already run.
			base.CopyFrom(@object);
			
			CFviFPMData cFviFPMData;
			
			cFviFPMData = (CFviFPMData)@object;
			
			FVIL.Data.CFviPoint position;
			FVIL.Data.CFviPoint centerMark;
			FVIL.Data.CFviPoint transferAmount;
			FVIL.Data.CFviAngle angle;
			
			position = cFviFPMData.Position;
			Position = position;
			centerMark = cFviFPMData.CenterMark;
			CenterMark = centerMark;
			transferAmount = cFviFPMData.TransferAmount;
			TransferAmount = transferAmount;
			angle = cFviFPMData.Angle;
			Angle = angle;
			// Scale and Score go through validating setters. If the native side rejects either
			// one, the exception comes after Position, CenterMark, TransferAmount and Angle have
			// already been overwritten.
			Scale = cFviFPMData.Scale;
			Score = cFviFPMData.Score;
			
			return this;
		}
		//==============================================================================
		// オペレータ
		//==============================================================================
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator ==(CFviFPMData ope1, CFviFPMData ope2)
		{
			// Two null references compare equal, and null against a non-null object compares
			// unequal. In every other case the result comes from Equals, whose type check rejects
			// a null ope2.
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
		public static bool operator !=(CFviFPMData ope1, CFviFPMData ope2)
		{
			return !(ope1 == ope2);
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// The check uses the runtime type of this, so the argument must be that type or a type
			// derived from it. A null argument never passes.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			
			CFviFPMData cFviFPMData;
			
			try
			{
				cFviFPMData = (CFviFPMData)@object;
				
				FVIL.Data.CFviPoint p;
				FVIL.Data.CFviPoint p2;
				FVIL.Data.CFviAngle a;
				
				p = cFviFPMData.Position;
				if (Position != p)
				{
					return false;
				}
				p2 = cFviFPMData.CenterMark;
				if (CenterMark != p2)
				{
					return false;
				}
				p2 = cFviFPMData.TransferAmount;
				if (TransferAmount != p2)
				{
					return false;
				}
				a = cFviFPMData.Angle;
				if (Angle != a)
				{
					return false;
				}
				// Scale is compared exactly as a double, so 1.0 and 1.0000001 count as different.
				if (Scale != cFviFPMData.Scale)
				{
					return false;
				}
				if (Score != cFviFPMData.Score)
				{
					return false;
				}
				
				// The base class decides only after all six properties have matched.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				// Any exception raised while reading either object's properties gives false
				// instead of propagating.
				return false;
			}
		}
		public override int GetHashCode()
		{
			// Every instance hashes to 0, so equal objects always share a hash code whatever their
			// property values.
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
		/// Together with SaveToBody, this is empty because every property accessor already goes
		/// straight to the native body.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		//==============================================================================
		// プロパティ
		//==============================================================================
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMData.Position")]
		public virtual FVIL.Data.CFviPoint Position
		{
			get{
				unsafe
				{
					FVCL.Data.CFvPoint* _point;
					FVIL.Data.CFviPoint rv;
					
					_point = Module1.GetPosition((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					// Reads two doubles at byte offsets 16 and 24 of the native point and uses
					// them as X and Y of a new managed point. Changing the returned point does not
					// write back; only the setter does.
					rv = new FVIL.Data.CFviPoint(*((double*)((byte*)_point + 16)), *((double*)((byte*)_point + 24)));
					return rv;
				}
			}
			set{
				unsafe
				{
					// Writes X and Y into the native point in place. CenterMark and TransferAmount
					// below follow the same get and set pattern.
					FVCL.Data.CFvPoint* _point = Module1.GetPosition((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					_point->X = value.X;
					_point->Y = value.Y;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMData.CenterMark")]
		public virtual FVIL.Data.CFviPoint CenterMark
		{
			get{
				unsafe
				{
					FVCL.Data.CFvPoint* _point;
					FVIL.Data.CFviPoint rv;
					
					_point = Module1.GetCenterMark((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					rv = new FVIL.Data.CFviPoint(*((double*)((byte*)_point + 16)), *((double*)((byte*)_point + 24)));
					return rv;
				}
			}
			set{
				unsafe
				{
					FVCL.Data.CFvPoint* _point = Module1.GetCenterMark((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					_point->X = value.X;
					_point->Y = value.Y;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMData.TransferAmount")]
		public virtual FVIL.Data.CFviPoint TransferAmount
		{
			get {
				unsafe
				{
					FVCL.Data.CFvPoint* _point;
					FVIL.Data.CFviPoint rv;
					
					_point = Module1.GetTransferAmount((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					rv = new FVIL.Data.CFviPoint(*((double*)((byte*)_point + 16)), *((double*)((byte*)_point + 24)));
					return rv;
				}
			}
			set{
				unsafe
				{
					FVCL.Data.CFvPoint* _point = Module1.GetTransferAmount((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					_point->X = value.X;
					_point->Y = value.Y;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMData.Angle")]
		public virtual FVIL.Data.CFviAngle Angle
		{
			get {
				unsafe
				{
					FVIL.Data.CFviAngle rv;
					FVCL.Data.CFvAngle* _angle;
					
					_angle = Module1.GetAngle((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
					// The getter builds the managed angle from the native GetDegrees value. The
					// setter writes value.Radian into the native Radian field.
					rv = new FVIL.Data.CFviAngle(Module1.GetDegrees(_angle));
					return rv;
				}
			}
			set{
				unsafe
				{
					Module1.GetAngle((FVCL.FPM.CFvFPMData*)(Body.ToPointer()))->Radian = value.Radian;
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMData.Scale")]
		public virtual double Scale
		{
			get {
				unsafe
				{
					return Module1.GetScale((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
				}
			}
			set {
				unsafe
				{
					// SetScale reports a refused value by returning false, and that is turned into
					// a CFviException with INVALID_PARAMETER.
					if (!Module1.SetScale((FVCL.FPM.CFvFPMData*)(Body.ToPointer()), value))
					{
						throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::FPM::CFviFPMData::Scale::set"));
					}
				}
			}
		}
		[System.ComponentModel.Category("Parameter")]
		[CFviDescription("P:FVIL.FPM.CFviFPMData.Score")]
		public virtual int Score
		{
			get {
				unsafe
				{
					return Module1.GetScore((FVCL.FPM.CFvFPMData*)(Body.ToPointer()));
				}
			}
			set {
				unsafe
				{
					// A refused Score is reported the same way as Scale.
					if (!Module1.SetScore((FVCL.FPM.CFvFPMData*)(Body.ToPointer()), value))
					{
						throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::FPM::CFviFPMData::Score::set"));
					}
				}
			}
		}

		/// <summary>
		/// Gives code in the same assembly Body reinterpreted as the typed native pointer.
		/// </summary>
		internal unsafe FVCL.FPM.CFvFPMData* _fvcl()
		{
			return (FVCL.FPM.CFvFPMData*)(Body.ToPointer());
		}
	}
}
