/*
 * Represents a native operation behind Body that takes two source images and produces one
 * destination image. Constructors fix two source slots and one destination slot. Execute and the
 * Validate overloads run the base logic and re-throw any CFviException with this class's location.
 * CheckValidity tests two source images without an instance, and copying, equality and
 * serialization rely wholly on CFviOperation.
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
	public partial class CFviXorOperation : CFviOperation
	{
		/// <summary>
		/// These constants mirror the counts passed to ResizeSrcImages and ResizeDstImages.
		/// </summary>
		public const int SrcImageCount = 2;

		public const int DstImageCount = 1;

		internal void _Constructor()
		{
			ResizeSrcImages(2);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public unsafe CFviXorOperation(IntPtr body)
			: base(body)
		{
			// Stays false if a resize throws, and the finally block then disposes the base so the
			// half-built object is cleaned up even though no caller receives it.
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
			// Creates an empty instance and fills it via CopyFrom.
			CFviXorOperation cFviXorOperation = new CFviXorOperation();
			cFviXorOperation.CopyFrom(this);
			return cFviXorOperation;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviXorOperation cFviXorOperation = (CFviXorOperation)@object;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// IsInstanceOfType returns false for null, so a null argument never reaches the cast.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviXorOperation cFviXorOperation = (CFviXorOperation)@object;
				return base.Equals(@object) ? true : false;
			}
			catch (Exception)
			{
				// Any failure in the cast or base comparison reads as unequal.
				return false;
			}
		}

		public override int GetHashCode()
		{
			// All instances share hash 0, keeping equal instances on equal hash codes.
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviXorOperation ope1, CFviXorOperation ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviXorOperation ope1, CFviXorOperation ope2)
		{
			// Negates ==, inheriting its null rules.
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviXorOperation::Execute");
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
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviXorOperation::Validate");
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
				// Same re-throw as Execute, naming Validate as the location.
				throw new FVIL.CFviException(ex.ErrorCode, "FVIL::Operation::CFviXorOperation::Validate");
			}
		}

		public static unsafe int CheckValidity(FVIL.Data.CFviImage src1, FVIL.Data.CFviImage src2)
		{
			// Both images are dereferenced for their native objects, so each must be non-null; the
			// native check's code is returned as is.
			return NativeMethods.CheckXorValidity(src1._fvcl(), src2._fvcl());
		}

		internal unsafe FVCL.Operation.CFvXorOperation* _fvcl()
		{
			IntPtr body = Body;
			return (FVCL.Operation.CFvXorOperation*)body.ToPointer();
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
					// A thread abort cannot interrupt the base release inside finally.
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
