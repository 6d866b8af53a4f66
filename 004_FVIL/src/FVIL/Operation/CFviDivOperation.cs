/*
 * Wraps a native operation over two source images and one destination, with an optional Mask
 * shared between a managed field and the native body. The class layers copying, equality and
 * serialization over the base. Execute and Validate rethrow CFviException with this class's
 * location, and CheckValidity lets callers test two images before use.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using FVCL.Operation;
using FVIL.Data;

namespace FVIL.Operation
{
	[Serializable]
	public partial class CFviDivOperation : CFviOperation
	{
		/// <summary>
		/// Match _Constructor: two sources, one destination.
		/// </summary>
		public const int SrcImageCount = 2;
		public const int DstImageCount = 1;

		internal CFviDataObject m_Mask;

		/// <summary>
		/// Sizes the image lists and starts with no mask.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(2);
			ResizeDstImages(1);
			m_Mask = null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviDivOperation(IntPtr body)
			: base(body)
		{
			// flag becomes true only after _Constructor returns. Otherwise the base is disposed
			// before the exception propagates.
			bool flag = false;
			try
			{
				_Constructor();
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

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			object mask = Mask;
			info.AddValue("Mask", mask);
		}

		/// <summary>
		/// Copies into a new instance, so the clone has this base state and the same Mask object,
		/// not a copy of it.
		/// </summary>
		public override object Clone()
		{
			CFviDivOperation cFviDivOperation = new CFviDivOperation();
			cFviDivOperation.CopyFrom(this);
			return cFviDivOperation;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviDivOperation cFviDivOperation = (CFviDivOperation)@object;
			Mask = cFviDivOperation.Mask;
			return this;
		}

		/// <summary>
		/// Objects of this runtime type or a subclass are compared on Mask first, then by the base.
		/// Null or any thrown exception gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviDivOperation cFviDivOperation = (CFviDivOperation)@object;
				if (Mask != cFviDivOperation.Mask)
				{
					return false;
				}
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns 0 for every instance, which stays consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviDivOperation ope1, CFviDivOperation ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviDivOperation ope1, CFviDivOperation ope2)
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

		/// <summary>
		/// Only CFviException is caught. It is rethrown with its error code and this class's
		/// location, without the original as inner exception.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviDivOperation::Execute");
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
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviDivOperation::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviDivOperation::Validate");
			}
		}

		/// <summary>
		/// Returns the native check's result for the two images unchanged; null images are not
		/// guarded against.
		/// </summary>
		public unsafe static int CheckValidity(CFviImage src1, CFviImage src2)
		{
			return Module1.CheckDivOperationSources(src1._fvcl(), src2._fvcl());
		}

		[CFviDescription("P:FVIL.Operation.CFviDivOperation.Mask")]
		[Category("Parameter")]
		public virtual unsafe CFviDataObject Mask
		{
			// Returns the cached field, not a value read back from the native body.
			get
			{
				return m_Mask;
			}
			set
			{
				// Updated before the native call, so a failing native call still leaves the new
				// mask here.
				m_Mask = value;
				if (object.ReferenceEquals(value, null))
				{
					Module1.SetMask((CFvDivOperation*)((void*)Body), null);
				}
				else
				{
					Module1.SetMask((CFvDivOperation*)((void*)Body), value._fvcl());
				}
			}
		}

		/// <summary>
		/// Body reinterpreted as a CFvDivOperation pointer for calls into Module1.
		/// </summary>
		internal unsafe CFvDivOperation* _fvcl()
		{
			return (CFvDivOperation*)((void*)Body);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				try
				{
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
