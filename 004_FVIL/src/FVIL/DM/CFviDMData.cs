/*
 * Wraps a native data block for the DM data type and exposes two 32-bit option fields stored at
 * fixed byte offsets inside the block that Body points to. CopyFrom takes either another
 * CFviDMData or a handle/index pair. Clone builds a fresh instance and fills it through CopyFrom.
 * Disposal first resets the handle and index, then lets the base class release its own state.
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
using FVCL.DM;

using braderio;
using FVIL.Data;

namespace FVIL.DM
{
	[Serializable]
	public partial class CFviDMData : CFviDataObject
	{
		/// <summary>
		/// GetDataID returns this value, which tells this data type apart from other data objects.
		/// </summary>
		public const System.Int32 DataID = 2100;
		internal void _Constructor()
		{
		}
		/// <summary>
		/// Reinterprets the Body address as a typed native pointer. Nothing is allocated or copied.
		/// </summary>
		internal unsafe CFvDMData* _fvcl()
		{
			System.IntPtr body = Body;
			return (CFvDMData*)body.ToPointer();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviDMData(System.IntPtr body) : base(body)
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
			// The handle and index are reset only while a body exists. With a zero Body the reset
			// is skipped.
			if (!(Body == System.IntPtr.Zero))
			{
				braderio.FHANDLE handle = (braderio.FHANDLE)System.IntPtr.Zero;
				Handle = handle;
				Index = 0;
			}
		}
		public override object Clone()
		{
			CFviDMData cFviDMData = new CFviDMData();
			cFviDMData.CopyFrom(this);
			return cFviDMData;
		}
		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// A handle/index pair sets only those two values and leaves the base state as it is.
			if (typeof(ValuePair<FHANDLE, int>).IsInstanceOfType(@object))
			{
				ValuePair<FHANDLE, int> valuePair = (ValuePair<FHANDLE, int>)@object;
				Handle = valuePair.Value1;
				Index = valuePair.Value2;
			}
			else
			{
				// The base copy runs before the cast below. An argument of any other type throws
				// InvalidCastException, but only after base.CopyFrom has been called with it.
				base.CopyFrom(@object);
				CFviDMData cFviDMData = (CFviDMData)@object;
				FHANDLE h1 = cFviDMData.Handle;
				Handle = h1;
				Index = cFviDMData.Index;
			}
			return this;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviDMData ope1, CFviDMData ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			// Null is handled here: two nulls compare equal, and a null left side never reaches
			// Equals.
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviDMData ope1, CFviDMData ope2)
		{
			return !(ope1 == ope2);
		}
		/// <summary>
		/// Every instance returns 0, so the hash can never disagree with whatever Equals compares.
		/// </summary>
		public override int GetHashCode()
		{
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
		[Category("Option")]
		[CFviDescription("P:FVIL.DM.CFviDMData.TextCodePage")]
		public virtual TextCodePage TextCodePage
		{
			get
			{
				unsafe
				{
					// Reads the 32-bit integer 12 bytes into the native block and casts it to the
					// enum. The setter writes the same slot.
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
		[CFviDescription("P:FVIL.DM.CFviDMData.TextFlags")]
		[Category("Option")]
		public virtual TextFlagMB TextFlags
		{
			get
			{
				unsafe
				{
					// Uses the same pattern at byte offset 16, the slot directly after the 4-byte
					// code page field.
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
				// The finally makes base.Dispose(true) run even if resetting the handle throws.
				// The non-disposing path skips the reset and runs only the base cleanup.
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
