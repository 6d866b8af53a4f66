/*
 * Wraps a native image operation, reached through Body, that reads one source image and writes one
 * destination image. The constructors size the image slot lists. Validate and Execute run the base
 * logic and re-raise its CFviException under this class's location text. CheckValidity tests a
 * source image natively without needing an instance. Copying, equality and serialization add no
 * state and defer to CFviOperation.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace FVIL.Operation
{
	[Serializable]
	public partial class CFviAbsOperation : CFviOperation
	{
		/// <summary>
		/// Keep these counts equal to the sizes passed to ResizeSrcImages and ResizeDstImages.
		/// </summary>
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public unsafe CFviAbsOperation(IntPtr body)
			: base(body)
		{
			// A throwing constructor returns no object to dispose, so the finally block disposes
			// the base unless both resizes succeeded.
			bool flag = false;
			try
			{
				ResizeSrcImages(1);
				ResizeDstImages(1);
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void _Deserialize(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base._Deserialize(info, context);
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		public override object Clone()
		{
			// A fresh instance is filled from this one through CopyFrom.
			CFviAbsOperation cFviAbsOperation = new CFviAbsOperation();
			cFviAbsOperation.CopyFrom(this);
			return cFviAbsOperation;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			// The cast throws InvalidCastException for another type; there are no own fields to
			// copy.
			CFviAbsOperation cFviAbsOperation = (CFviAbsOperation)@object;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// False for null and for objects not of this runtime type or a subtype.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviAbsOperation cFviAbsOperation = (CFviAbsOperation)@object;
				return base.Equals(@object) ? true : false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant hash keeps instances that Equals treats as equal on the same hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviAbsOperation ope1, CFviAbsOperation ope2)
		{
			// Two nulls are equal; a null on either side alone compares unequal.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviAbsOperation ope1, CFviAbsOperation ope2)
		{
			return ((ope1 == ope2) ? true : false) == false;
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

		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (FVIL.CFviException ex)
			{
				// Only the error code carries over; this method's name becomes the location.
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviAbsOperation::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);
			}
			catch (FVIL.CFviException ex)
			{
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviAbsOperation::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (FVIL.CFviException ex)
			{
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviAbsOperation::Validate");
			}
		}

		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return NativeMethods.CheckAbsValidity(src._fvcl());
		}

		/// <summary>
		/// Reinterprets Body as a typed native pointer without checking it.
		/// </summary>
		internal unsafe FVCL.Operation.CFvAbsOperation* _fvcl()
		{
			IntPtr body = Body;
			return (FVCL.Operation.CFvAbsOperation*)body.ToPointer();
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				try
				{
				}
				finally
				{
					// Running the release in a finally block keeps a thread abort from
					// interrupting it.
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
