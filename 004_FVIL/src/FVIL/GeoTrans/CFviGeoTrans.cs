/*
 * Abstract base for geometric transforms that work on a native body reached through the Body
 * pointer inherited from CFviImageParser. It adds no state of its own. Serialization, copying,
 * SaveToBody and LoadFromBody pass straight to the base. Equals, the equality operators and a
 * constant hash code set the comparison pattern that the transforms below repeat with their own
 * parameters.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using FVCL.GeoTrans;
using FVIL.Data;

namespace FVIL.GeoTrans
{
	[Serializable]
	public abstract class CFviGeoTrans : CFviImageParser
	{
		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGeoTrans(IntPtr body) : base(body)
		{
		}

		private void ReleaseManaged()
		{
		}

		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns at once, before the base copy runs.
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviGeoTrans cFviGeoTrans = (CFviGeoTrans)@object;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// GetType gives this object's runtime type, so the argument must be that type or
			// derive from it; a null argument also fails here and returns false.
			if (!base.GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			bool result;
			try
			{
				CFviGeoTrans cFviGeoTrans = (CFviGeoTrans)@object;
				return base.Equals(@object);
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public override int GetHashCode()
		{
			// A constant keeps objects that Equals calls equal with equal hash codes, since
			// equality rests on values that can change after insertion.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGeoTrans ope1, CFviGeoTrans ope2)
		{
			// Checking the left operand for null by reference avoids calling Equals on null; two
			// nulls compare equal, and a null against an instance does not.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGeoTrans ope1, CFviGeoTrans ope2)
		{
			return !(ope1 == ope2);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		internal unsafe CFvGeoTrans* _fvcl()
		{
			IntPtr body = this.Body;
			// Reinterprets the Body handle as a pointer to the native transform, so it is only
			// usable while that body exists.
			return (CFvGeoTrans*)((void*)body);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The return does not skip the finally block: base.Dispose(true) runs even if
				// ReleaseManaged throws, and the return keeps base.Dispose(false) from also
				// running.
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
