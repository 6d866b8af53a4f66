/*
 * Holds a native operation object behind Body that maps one source image to one destination image.
 * Construction sets the two slot lists to those counts. Execute and Validate delegate to
 * CFviOperation and re-raise its CFviException tagged with this class's location. State lives in
 * the base, so Clone, CopyFrom, Equals and serialization add nothing, and CheckValidity lets a
 * caller test a source image before building an operation.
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
	public partial class CFviNotOperation : CFviOperation
	{
		/// <summary>
		/// Match the arguments given to ResizeSrcImages and ResizeDstImages.
		/// </summary>
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		/// <summary>
		/// Wraps an existing native body and sizes the slot lists; if sizing throws, the finally
		/// block disposes the base because the caller never gets the object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public unsafe CFviNotOperation(IntPtr body)
			: base(body)
		{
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
			// Clone goes through the parameterless constructor and CopyFrom, so any state CopyFrom
			// copies is the state a clone gets.
			CFviNotOperation cFviNotOperation = new CFviNotOperation();
			cFviNotOperation.CopyFrom(this);
			return cFviNotOperation;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			// The cast throws InvalidCastException when the argument is not this type.
			CFviNotOperation cFviNotOperation = (CFviNotOperation)@object;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviNotOperation cFviNotOperation = (CFviNotOperation)@object;
				// Equality rests entirely on the base comparison.
				return base.Equals(@object) ? true : false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Constant hash: any two instances share it, so equal instances always do.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviNotOperation ope1, CFviNotOperation ope2)
		{
			// Null on the left is equal only to null; otherwise Equals decides, and it returns
			// false for a null right side.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviNotOperation ope1, CFviNotOperation ope2)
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
				// Replaces the exception with one carrying the same error code and this method's
				// location.
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviNotOperation::Execute");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviNotOperation::Validate");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviNotOperation::Validate");
			}
		}

		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return NativeMethods.CheckNotValidity(src._fvcl());
		}

		/// <summary>
		/// Casts Body to the native type; the pointer is not checked.
		/// </summary>
		internal unsafe FVCL.Operation.CFvNotOperation* _fvcl()
		{
			IntPtr body = Body;
			return (FVCL.Operation.CFvNotOperation*)body.ToPointer();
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
					// A finally block keeps a thread abort from cutting this release short.
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
