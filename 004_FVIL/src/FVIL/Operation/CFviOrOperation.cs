/*
 * Wraps a native operation, reached through Body, that combines two source images into one
 * destination image. The constructors size two source slots and one destination slot. Execute and
 * both Validate overloads delegate to CFviOperation and re-throw its CFviException with this
 * class's location text. CheckValidity tests a pair of source images natively, and copy, equality
 * and serialization carry no state of their own.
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
	public partial class CFviOrOperation : CFviOperation
	{
		/// <summary>
		/// Two sources, one destination; these must equal the ResizeSrcImages and ResizeDstImages
		/// arguments.
		/// </summary>
		public const int SrcImageCount = 2;

		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(2);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public unsafe CFviOrOperation(IntPtr body)
			: base(body)
		{
			// Set only after both resizes succeed; otherwise the finally block disposes the base,
			// since a throwing constructor leaves nothing for the caller to dispose.
			bool flag = false;
			try
			{
				ResizeSrcImages(2);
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
			CFviOrOperation cFviOrOperation = new CFviOrOperation();
			cFviOrOperation.CopyFrom(this);
			return cFviOrOperation;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// Base state is copied first; this class has no fields of its own to follow.
			base.CopyFrom(@object);
			CFviOrOperation cFviOrOperation = (CFviOrOperation)@object;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Null and objects outside this runtime type's hierarchy are unequal.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviOrOperation cFviOrOperation = (CFviOrOperation)@object;
				return base.Equals(@object) ? true : false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A fixed 0 satisfies the rule that equal objects share a hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviOrOperation ope1, CFviOrOperation ope2)
		{
			// Null equals only null; a non-null left operand defers to Equals.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviOrOperation ope1, CFviOrOperation ope2)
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
				// Keeps the error code and swaps in this method's location.
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviOrOperation::Execute");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviOrOperation::Validate");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviOrOperation::Validate");
			}
		}

		/// <summary>
		/// Passes both images' native objects to the native check and returns its integer code;
		/// both images are dereferenced, so neither may be null.
		/// </summary>
		public static unsafe int CheckValidity(FVIL.Data.CFviImage src1, FVIL.Data.CFviImage src2)
		{
			return NativeMethods.CheckOrValidity(src1._fvcl(), src2._fvcl());
		}

		/// <summary>
		/// Reinterprets Body as the native type with no validation.
		/// </summary>
		internal unsafe FVCL.Operation.CFvOrOperation* _fvcl()
		{
			IntPtr body = Body;
			return (FVCL.Operation.CFvOrOperation*)body.ToPointer();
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
					// Inside finally so a thread abort cannot interrupt the base release.
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
