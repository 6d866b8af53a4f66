/*
 * Wraps a native operation, reached through Body, that reads one source image into one destination
 * image. It carries one integer parameter, ShiftAmount, which is stored in the native object. The
 * property reads and writes that native value directly, and CopyFrom, Equals and GetObjectData
 * each include it alongside the base work. Execute and Validate delegate to CFviOperation and
 * re-raise its CFviException under this class's location text.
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
	public partial class CFviShiftOperation : CFviOperation
	{
		/// <summary>
		/// Keep equal to the ResizeSrcImages and ResizeDstImages arguments.
		/// </summary>
		public const int SrcImageCount = 1;

		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public unsafe CFviShiftOperation(IntPtr body)
			: base(body)
		{
			// Disposes the base in finally unless both resizes succeed, because a throwing
			// constructor hands no object back to dispose.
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

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			// ShiftAmount is read from the native object and stored boxed under the key
			// "ShiftAmount".
			object value = ShiftAmount;
			info.AddValue("ShiftAmount", value);
		}

		public override object Clone()
		{
			CFviShiftOperation cFviShiftOperation = new CFviShiftOperation();
			cFviShiftOperation.CopyFrom(this);
			return cFviShiftOperation;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviShiftOperation cFviShiftOperation = (CFviShiftOperation)@object;
			// Goes through the setter, so a value the native layer rejects throws CFviException
			// here.
			ShiftAmount = cFviShiftOperation.ShiftAmount;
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
				CFviShiftOperation cFviShiftOperation = (CFviShiftOperation)@object;
				// The parameter is compared before the base, so differing amounts return false
				// without the base check.
				if (ShiftAmount != cFviShiftOperation.ShiftAmount)
				{
					return false;
				}
				return base.Equals(@object) ? true : false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Returns 0 for every instance, so hashing ignores ShiftAmount and stays consistent
			// with Equals.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviShiftOperation ope1, CFviShiftOperation ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviShiftOperation ope1, CFviShiftOperation ope2)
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
				// Only the error code carries over into the re-thrown exception.
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviShiftOperation::Execute");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviShiftOperation::Validate");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviShiftOperation::Validate");
			}
		}

		public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
		{
			return NativeMethods.CheckShiftValidity(src._fvcl());
		}

		/// <summary>
		/// No value is cached in managed code; each get and set crosses into the native object.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Operation.CFviShiftOperation.ShiftAmount")]
		public virtual unsafe int ShiftAmount
		{
			get
			{
				IntPtr body = Body;
				return NativeMethods.GetShiftAmount((FVCL.Operation.CFvShiftOperation*)body.ToPointer());
			}
			set
			{
				IntPtr body = Body;
				// The native setter reports rejection by returning false, which becomes an
				// INVALID_PARAMETER CFviException.
				if (!NativeMethods.SetShiftAmount((FVCL.Operation.CFvShiftOperation*)body.ToPointer(), value))
				{
					throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviShiftOperation::ShiftAmount::set");
				}
			}
		}

		/// <summary>
		/// Same reinterpretation of Body that the property uses, without checking the pointer.
		/// </summary>
		internal unsafe FVCL.Operation.CFvShiftOperation* _fvcl()
		{
			IntPtr body = Body;
			return (FVCL.Operation.CFvShiftOperation*)body.ToPointer();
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
					// The finally block keeps a thread abort from interrupting the release.
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
