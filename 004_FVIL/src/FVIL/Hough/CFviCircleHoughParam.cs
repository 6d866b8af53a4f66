/*
 * Exposes nine parameter values (three doubles, five ints and an ObjectColor enum) held in a
 * native object reached through Body. Every property get and set goes straight to a matching
 * Module1 accessor on that pointer, so no value is cached on the managed side. Serialization,
 * CopyFrom, equality and Clone are all built on those properties, so each of them makes one native
 * call per value, in declaration order. SaveToBody and LoadFromBody do nothing here, because the
 * properties already read and write the native object directly.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVIL;
using FVIL.Data;
using DRAVELIN.Hough;

namespace FVIL.Hough
{
	[Serializable()]
	public partial class CFviCircleHoughParam : CFviDataObject
	{
		/// <summary>
		/// DataID constant; GetDataID returns the same literal, so both must change together.
		/// </summary>
		public const int DataID = 1052;

		internal void _Constructor()
		{
		}

		/// <summary>
		/// Body is handed to the base unchanged, and every property later casts it to
		/// FVCL.Hough.CFvCircleHoughParam*, so it has to point to an object of that native type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviCircleHoughParam(IntPtr body) : base(body)
		{
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base data is added first, then the nine values under their property names. Each
			// value is read through its getter, so the stored values are the current native ones,
			// and ObjectColor is boxed as the enum.
			base.GetObjectData(info, context);
			object value = this.Resolution;
			info.AddValue("Resolution", value);
			object value2 = this.RadiusMin;
			info.AddValue("RadiusMin", value2);
			object value3 = this.RadiusMax;
			info.AddValue("RadiusMax", value3);
			object value4 = this.QRange;
			info.AddValue("QRange", value4);
			object value5 = this.EdgePercent;
			info.AddValue("EdgePercent", value5);
			object value6 = this.MinScore;
			info.AddValue("MinScore", value6);
			object value7 = this.ObjectColor;
			info.AddValue("ObjectColor", value7);
			object value8 = this.MergeCenter;
			info.AddValue("MergeCenter", value8);
			object value9 = this.MergeRadius;
			info.AddValue("MergeRadius", value9);
		}

		private void ReleaseManaged()
		{
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			// The clone gets its values only through CopyFrom, so any exception a native setter
			// throws during the copy comes out of Clone.
			CFviCircleHoughParam cFviCircleHoughParam = new CFviCircleHoughParam();
			cFviCircleHoughParam.CopyFrom(this);
			return cFviCircleHoughParam;
		}

		/// <summary>
		/// Properties are copied one by one through the native setters, in declaration order. If a
		/// setter rejects a value it throws code 11, and the properties before it have already been
		/// copied, so the target is left partly updated. Keep that order in mind when RadiusMin and
		/// RadiusMax depend on each other.
		/// </summary>
		public override object CopyFrom(object _object)
		{
			// Copying onto itself returns at once, with no base copy and no getter or setter
			// calls.
			if (object.ReferenceEquals(_object, this))
			{
				return this;
			}
			base.CopyFrom(_object);
			// The cast comes after base.CopyFrom, so an argument of another type throws
			// InvalidCastException after the base part has already been copied.
			CFviCircleHoughParam cFviCircleHoughParam = (CFviCircleHoughParam)_object;
			this.Resolution = cFviCircleHoughParam.Resolution;
			this.RadiusMin = cFviCircleHoughParam.RadiusMin;
			this.RadiusMax = cFviCircleHoughParam.RadiusMax;
			this.QRange = cFviCircleHoughParam.QRange;
			this.EdgePercent = cFviCircleHoughParam.EdgePercent;
			this.MinScore = cFviCircleHoughParam.MinScore;
			this.ObjectColor = cFviCircleHoughParam.ObjectColor;
			this.MergeCenter = cFviCircleHoughParam.MergeCenter;
			this.MergeRadius = cFviCircleHoughParam.MergeRadius;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviCircleHoughParam ope1, CFviCircleHoughParam ope2)
		{
			// A null left operand is equal only to a null right operand. A non-null left operand
			// with a null right one goes to Equals, where IsInstanceOfType(null) is false, so the
			// result is false.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviCircleHoughParam ope1, CFviCircleHoughParam ope2)
		{
			// Defined as the negation of ==, so the two operators cannot disagree.
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Resolution, RadiusMin and RadiusMax are doubles compared with !=. Values that differ
		/// only by rounding make the objects unequal, and NaN never equals itself.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object _object)
		{
			// The check passes for this runtime type or any subclass of it. With one object of a
			// derived type, a.Equals(b) can pass this check while b.Equals(a) fails it.
			if (!base.GetType().IsInstanceOfType(_object))
			{
				return false;
			}
			byte result;
			// Any exception from a native getter or from the cast is turned into false instead of
			// leaving Equals.
			try
			{
				CFviCircleHoughParam cFviCircleHoughParam = (CFviCircleHoughParam)_object;
				// The values are compared in declaration order. The first mismatch stops the
				// chain, so the getters after it are not called.
				if (this.Resolution != cFviCircleHoughParam.Resolution)
				{
					result = 0;
				}
				else if (this.RadiusMin != cFviCircleHoughParam.RadiusMin)
				{
					result = 0;
				}
				else if (this.RadiusMax != cFviCircleHoughParam.RadiusMax)
				{
					result = 0;
				}
				else if (this.QRange != cFviCircleHoughParam.QRange)
				{
					result = 0;
				}
				else if (this.EdgePercent != cFviCircleHoughParam.EdgePercent)
				{
					result = 0;
				}
				else if (this.MinScore != cFviCircleHoughParam.MinScore)
				{
					result = 0;
				}
				else if (this.ObjectColor != cFviCircleHoughParam.ObjectColor)
				{
					result = 0;
				}
				else if (this.MergeCenter != cFviCircleHoughParam.MergeCenter)
				{
					result = 0;
				}
				else if (this.MergeRadius != cFviCircleHoughParam.MergeRadius)
				{
					result = 0;
				}
				else
				{
					// Only when all nine values match does the base comparison decide the result.
					result = (base.Equals(_object) ? ((byte)1) : ((byte)0));
				}
			}
			catch (Exception)
			{
				result = 0;
			}
			return result != 0;
		}

		/// <summary>
		/// The constant hash keeps equal objects hashing alike. Every instance shares one bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <summary>
		/// Each setter throws CFviException code 11 when the native call returns false. Range
		/// checks live on the native side.
		/// </summary>
		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.Resolution")]
		public virtual double Resolution
		{
			get
			{
				unsafe
				{
					// The native value is returned as it comes back, and each read is a new native
					// call.
					return Module1.GetResolution((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					// The value is passed to the native setter unchanged. A false return becomes
					// an exception whose location string names this property.
					if (!Module1.SetResolution((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::Resolution::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.RadiusMin")]
		public virtual double RadiusMin
		{
			get
			{
				unsafe
				{
					// Nothing here keeps RadiusMin at or below RadiusMax. Any such check is up to
					// the native setter.
					return Module1.GetRadiusMin((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetRadiusMin((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::RadiusMin::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.RadiusMax")]
		public virtual double RadiusMax
		{
			get
			{
				unsafe
				{
					return Module1.GetRadiusMax((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetRadiusMax((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::RadiusMax::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.QRange")]
		public virtual int QRange
		{
			get
			{
				unsafe
				{
					return Module1.GetQRange((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetQRange((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::QRange::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.EdgePercent")]
		public virtual int EdgePercent
		{
			get
			{
				unsafe
				{
					return Module1.GetEdgePercent((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetEdgePercent((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::EdgePercent::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.MinScore")]
		public virtual int MinScore
		{
			get
			{
				unsafe
				{
					return Module1.GetMinScore((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetMinScore((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::MinScore::set");
					}
				}
			}
		}

		/// <summary>
		/// The enum is passed to the native layer as int. An undefined enum value reaches the
		/// native setter as is.
		/// </summary>
		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.ObjectColor")]
		public virtual ObjectColor ObjectColor
		{
			get
			{
				unsafe
				{
					// The int from the native side is cast to the enum without a check, so a value
					// that is not a defined member is returned as it is.
					return (ObjectColor)Module1.GetObjectColor((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetObjectColor((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), (int)value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::ObjectColor::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.MergeCenter")]
		public virtual int MergeCenter
		{
			get
			{
				unsafe
				{
					return Module1.GetMergeCenter((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetMergeCenter((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::MergeCenter::set");
					}
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughParam.MergeRadius")]
		public virtual int MergeRadius
		{
			get
			{
				unsafe
				{
					return Module1.GetMergeRadius((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer());
				}
			}
			set
			{
				unsafe
				{
					if (!Module1.SetMergeRadius((FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer(), value))
					{
						throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviCircleHoughParam::MergeRadius::set");
					}
				}
			}
		}

		/// <summary>
		/// This is the same pointer the properties use. It does nothing to keep Body alive, so it
		/// is good only while this object is.
		/// </summary>
		internal unsafe FVCL.Hough.CFvCircleHoughParam* _fvcl()
		{
			return (FVCL.Hough.CFvCircleHoughParam*)this.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// On the disposing path, the finally makes base.Dispose(true) run even if
			// ReleaseManaged throws. Because of the return inside the try, base.Dispose(false)
			// below is never reached on that path.
			if (A_0)
			{
				try
				{
					this.ReleaseManaged();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			// Reached only when disposing is false, so the managed release step is skipped.
			base.Dispose(false);
		}
	}
}
