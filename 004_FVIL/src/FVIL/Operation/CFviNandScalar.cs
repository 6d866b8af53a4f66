/*
 * Wraps a native one-source, one-destination operation configured by a single unsigned Value held
 * only in the native body. Value reads and writes go straight through Module1, and a rejected
 * value raises CFviException with INVALID_PARAMETER. Copying, equality and serialization work on
 * Value after the base state. Execute and Validate rethrow CFviException with this class's
 * location.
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
	public partial class CFviNandScalar : CFviOperation
	{
		public const int SrcImageCount = 1;
		public const int DstImageCount = 1;

		/// <summary>
		/// Sizes both image lists to one; the IntPtr constructor makes the same two calls directly.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(1);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviNandScalar(IntPtr body)
			: base(body)
		{
			// If resizing throws, flag stays false and the base is disposed before the exception
			// leaves.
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

		/// <summary>
		/// Value is a uint, so the boxed object is never null and its type is recorded as UInt32.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			object value = Value;
			info.AddValue("Value", value, value.GetType());
		}

		public override object Clone()
		{
			CFviNandScalar cFviNandScalar = new CFviNandScalar();
			cFviNandScalar.CopyFrom(this);
			return cFviNandScalar;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// Base state is copied first. The Value assignment afterwards can still throw if the
			// native body rejects it.
			base.CopyFrom(@object);
			CFviNandScalar cFviNandScalar = (CFviNandScalar)@object;
			Value = cFviNandScalar.Value;
			return this;
		}

		/// <summary>
		/// Compares Value first and then the base; null, other types and any exception give false.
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
				CFviNandScalar cFviNandScalar = (CFviNandScalar)@object;
				if (Value != cFviNandScalar.Value)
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
		/// Constant for all instances, so equal objects share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviNandScalar ope1, CFviNandScalar ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviNandScalar ope1, CFviNandScalar ope2)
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
		/// Rewraps CFviException with the same code and this class's location; other exceptions
		/// pass through.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviNandScalar::Execute");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviNandScalar::Validate");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviNandScalar::Validate");
			}
		}

		/// <summary>
		/// Returns the native check's code for the single source image unchanged.
		/// </summary>
		public unsafe static int CheckValidity(CFviImage src)
		{
			return Module1.CheckNandScalarSource(src._fvcl());
		}

		[CFviDescription("P:FVIL.Operation.CFviNandScalar.Value")]
		[Category("Parameter")]
		public virtual unsafe uint Value
		{
			// Reads from the native body each time; no managed copy is kept.
			get
			{
				return Module1.GetValue((CFvNandScalar*)((void*)Body));
			}
			set
			{
				// A false result from the native setter means the value was rejected. Nothing is
				// stored on the managed side either way.
				if (!Module1.SetValue((CFvNandScalar*)((void*)Body), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviNandScalar::Value::set");
				}
			}
		}

		internal unsafe CFvNandScalar* _fvcl()
		{
			return (CFvNandScalar*)((void*)Body);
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
