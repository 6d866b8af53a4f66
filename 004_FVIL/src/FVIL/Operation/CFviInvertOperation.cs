/*
 * Exposes a native operation object, addressed through Body, with one source image slot and one
 * destination image slot. Its constructors fix those slot counts. Execute and both Validate
 * overloads call the base and re-throw any CFviException with this class's location text.
 * CheckValidity asks the native layer about a single source image, and copy, compare and serialize
 * carry no state beyond CFviOperation.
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
	public partial class CFviInvertOperation : CFviOperation
	{
		/// <summary>
		/// Public mirrors of the slot counts set in the constructors; the two must stay in step.
		/// </summary>
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public unsafe CFviInvertOperation(IntPtr body)
			: base(body)
		{
			// If either resize throws, flag stays false and the finally block disposes the base,
			// since no caller receives a half-built object to dispose.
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
			CFviInvertOperation cFviInvertOperation = new CFviInvertOperation();
			cFviInvertOperation.CopyFrom(this);
			return cFviInvertOperation;
		}

		public override object CopyFrom(object @object)
		{
			// Self-copy returns immediately without touching the state.
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviInvertOperation cFviInvertOperation = (CFviInvertOperation)@object;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Rejects null and any object whose type is neither this runtime type nor derived from
			// it.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviInvertOperation cFviInvertOperation = (CFviInvertOperation)@object;
				return base.Equals(@object) ? true : false;
			}
			catch (Exception)
			{
				// An exception during the cast or the base comparison yields false rather than
				// escaping.
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Every instance returns 0, which stays consistent with whatever Equals compares.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviInvertOperation ope1, CFviInvertOperation ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviInvertOperation ope1, CFviInvertOperation ope2)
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviInvertOperation::Execute");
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
				// Re-thrown with the same error code and this overload's location string.
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviInvertOperation::Validate");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviInvertOperation::Validate");
			}
		}

		/// <summary>
		/// Static: checks an image through the native layer and returns its integer result.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return NativeMethods.CheckInvertValidity(src._fvcl());
		}

		internal unsafe FVCL.Operation.CFvInvertOperation* _fvcl()
		{
			IntPtr body = Body;
			return (FVCL.Operation.CFvInvertOperation*)body.ToPointer();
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
					// The finally block lets the base release run without interruption by a thread
					// abort.
					base.Dispose(true);
				}
				return;
			}
			// With A_0 false there is nothing extra here, so only base.Dispose(false) runs.
			base.Dispose(false);
		}
	}
}
