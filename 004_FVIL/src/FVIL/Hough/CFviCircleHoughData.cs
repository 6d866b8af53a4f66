/*
 * Presents one circle found by a Hough transform as a managed object. Its Center, Radius and Score
 * live directly in native memory at fixed byte offsets from Body and are accessed with raw pointer
 * casts, not Module1 calls. Serialization, equality and the conversion operators all go through
 * those properties, so each sees the native bytes as they are at that moment. Explicit conversions
 * link the type to HCD_CIRCLE_T and CFviCircle. Converting to CFviCircle keeps only center and
 * radius.
 */
using braderio;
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
	public partial class CFviCircleHoughData : CFviDataObject
	{
		public const int DataID = 1050;

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviCircleHoughData(IntPtr body) : base(body)
		{
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// After the base state, Center is stored as a boxed CFviPoint, Radius as a double and
			// Score as an int.
			base.GetObjectData(info, context);
			object value = this.Center;
			info.AddValue("Center", value);
			object value2 = this.Radius;
			info.AddValue("Radius", value2);
			object value3 = this.Score;
			info.AddValue("Score", value3);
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
			// A new instance is created and filled through CopyFrom.
			CFviCircleHoughData cFviCircleHoughData = new CFviCircleHoughData();
			cFviCircleHoughData.CopyFrom(this);
			return cFviCircleHoughData;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviCircleHoughData ope1, CFviCircleHoughData ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviCircleHoughData ope1, CFviCircleHoughData ope2)
		{
			return !(ope1 == ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object _object)
		{
			// A null argument, or one that is not an instance of this object's runtime type,
			// returns false before any native memory is read.
			if (!base.GetType().IsInstanceOfType(_object))
			{
				return false;
			}
			byte result;
			try
			{
				CFviCircleHoughData cFviCircleHoughData = (CFviCircleHoughData)_object;
				// The other object's Center is fetched once and compared with CFviPoint's !=
				// operator. Radius is compared as an exact double, so 2.0 and 2.0000001 are
				// unequal.
				CFviPoint center = cFviCircleHoughData.Center;
				if (this.Center != center)
				{
					result = 0;
				}
				else if (this.Radius != cFviCircleHoughData.Radius)
				{
					result = 0;
				}
				else if (this.Score != cFviCircleHoughData.Score)
				{
					result = 0;
				}
				else
				{
					result = (base.Equals(_object) ? ((byte)1) : ((byte)0));
				}
			}
			catch (Exception)
			{
				result = 0;
			}
			return result != 0;
		}

		public override int GetHashCode()
		{
			// A constant hash stays consistent with Equals whatever the mutable native values are.
			return 0;
		}

		/// <summary>
		/// Nothing to flush: every property here reads and writes the native body directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughData.Center")]
		public virtual CFviPoint Center
		{
			get
			{
				unsafe
				{
					// X is the double at byte offset 16 from Body and Y the double at offset 24. A
					// new CFviPoint is built on each read, so changing the returned point does not
					// write back.
					byte* body = (byte*)this.Body.ToPointer();
					return new CFviPoint(*(double*)(body + 16), *(double*)(body + 24));
				}
			}
			set
			{
				// Writes X, then Y, straight into native memory with no range check.
				unsafe
				{
					*(double*)((byte*)this.Body.ToPointer() + 16) = value.X;
					*(double*)((byte*)this.Body.ToPointer() + 24) = value.Y;
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughData.Radius")]
		public virtual double Radius
		{
			get
			{
				unsafe
				{
					// Radius is the double at byte offset 32.
					return *(double*)((byte*)this.Body.ToPointer() + 32);
				}
			}
			set
			{
				unsafe
				{
					*(double*)((byte*)this.Body.ToPointer() + 32) = value;
				}
			}
		}

		[Category("Parameter"), CFviDescription("P:DRAVELIN.Hough.CFviCircleHoughData.Score")]
		public virtual int Score
		{
			get
			{
				unsafe
				{
					// Score is a 32-bit int at byte offset 40, right after Radius's eight bytes
					// (32 + 8 = 40).
					return *(int*)((byte*)this.Body.ToPointer() + 40);
				}
			}
			set
			{
				unsafe
				{
					*(int*)((byte*)this.Body.ToPointer() + 40) = value;
				}
			}
		}

		/// <summary>
		/// The two inbound conversions hand src to the matching constructor. The two outbound ones
		/// call a method on src, so a null source throws NullReferenceException.
		/// </summary>
		public static explicit operator CFviCircleHoughData(HCD_CIRCLE_T src)
		{
			return new CFviCircleHoughData(src);
		}

		public static explicit operator CFviCircleHoughData(CFviCircle src)
		{
			return new CFviCircleHoughData(src);
		}

		public static explicit operator CFviCircle(CFviCircleHoughData src)
		{
			return src.ToCFviCircle();
		}

		public static explicit operator HCD_CIRCLE_T(CFviCircleHoughData src)
		{
			return src.ToHCD_CIRCLE_T();
		}

		public virtual CFviCircle ToCFviCircle()
		{
			// Only Center and Radius go into the circle; Score has no part in the result.
			CFviPoint center = this.Center;
			return new CFviCircle(center, this.Radius);
		}

		internal unsafe FVCL.Hough.CFvCircleHoughData* _fvcl()
		{
			return (FVCL.Hough.CFvCircleHoughData*)this.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// When A_0 is true, ReleaseManaged runs and base.Dispose(true) follows through
			// finally. When A_0 is false, only base.Dispose(false) runs.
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
			base.Dispose(false);
		}
	}
}
