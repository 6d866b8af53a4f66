/*
 * Wraps a native data block for the QR data type and exposes two 32-bit option fields at fixed
 * byte offsets inside the block that Body points to. CopyFrom takes either another CFviQRData or a
 * handle/index pair. Clone builds a fresh instance through CopyFrom. Disposal resets the handle
 * and index before the base class releases its own state.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVCL;
using FVCL.QR;

using braderio;
using FVIL.Data;

namespace FVIL.QR
{
	[Serializable]
	public partial class CFviQRData : CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value, which tells this data type apart from other data objects.
		/// </summary>
		public const System.Int32 DataID = 2000;
		internal void _Constructor()
		{
		}
		/// <summary>
		/// Reinterprets the Body address as a typed native pointer. Nothing is allocated or copied.
		/// </summary>
		internal unsafe CFvQRData* _fvcl()
		{
			System.IntPtr body = Body;
			return (CFvQRData*)body.ToPointer();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviQRData(System.IntPtr body) : base(body)
		{
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		}
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		private void Finalize()
		{
			// The handle and index are reset only while a body exists. A zero Body skips the
			// reset.
			if (!(Body == System.IntPtr.Zero))
			{
				braderio.FHANDLE handle = (braderio.FHANDLE)System.IntPtr.Zero;
				Handle = handle;
				Index = 0;
			}
		}
		public override object Clone()
		{
			CFviQRData cFviQRData = new CFviQRData();
			cFviQRData.CopyFrom(this);
			return cFviQRData;
		}
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			ValuePair<FHANDLE, int> valuePair;
			// A handle/index pair sets only those two values and leaves the base state as it is.
			if (typeof(ValuePair<FHANDLE, int>).IsInstanceOfType(@object))
			{
				valuePair = (ValuePair<FHANDLE, int>)@object;
				Handle = valuePair.Value1;
				Index = valuePair.Value2;
			}
			else
			{
				// The cast runs before base.CopyFrom, so an argument of any other type throws
				// InvalidCastException before any state has changed.
				CFviQRData cFviQRData = (CFviQRData)@object;
				base.CopyFrom(cFviQRData);
				FHANDLE handle = cFviQRData.Handle;
				Handle = handle;
				Index = cFviQRData.Index;
			}
			return this;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviQRData ope1, CFviQRData ope2)
		{
			// Two nulls compare equal, and a null left side never reaches Equals.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviQRData ope1, CFviQRData ope2)
		{
			return !(ope1 == ope2);
		}
		public override int GetHashCode()
		{
			// Every instance returns 0, so the hash can never disagree with whatever Equals
			// compares.
			return 0;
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
		public override int GetDataID()
		{
			return DataID;
		}
		[CFviDescription("P:FVIL.QR.CFviQRData.TextCodePage")]
		[Category("Option")]
		public virtual TextCodePage TextCodePage
		{
			get
			{
				unsafe
				{
					// Reads the 32-bit integer 12 bytes into the native block as the enum. The
					// setter writes the same slot.
					return (TextCodePage)(*(Int32*)((Byte*)Body + 12));
				}
			}
			set
			{
				unsafe
				{
					*((Int32*)((Byte*)Body + 12)) = ((Int32)value);
				}
			}
		}
		[CFviDescription("P:FVIL.QR.CFviQRData.TextFlags")]
		[Category("Option")]
		public virtual TextFlagMB TextFlags
		{
			get
			{
				unsafe
				{
					// Uses the same pattern at byte offset 16, directly after the 4-byte code page
					// field.
					return (TextFlagMB)(*(Int32*)((Byte*)Body + 16));
				}
			}
			set
			{
				unsafe
				{
					*((Int32*)((Byte*)Body + 16)) = ((Int32)value);
				}
			}
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally makes base.Dispose(true) run even if the reset throws. The
				// non-disposing path runs only the base cleanup.
				try
				{
					Finalize();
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
	}
}
