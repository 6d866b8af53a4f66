/*
 * Wraps a native divide-by-scalar operation behind the inherited Body pointer, with one source
 * image, one destination image, a double Value, a bool SwapOrder and an optional Mask. Value and
 * SwapOrder live only in the native object and are read or written through Module1 on each access.
 * Mask is held in m_Mask and its native pointer is forwarded whenever it is set. Serialization,
 * CopyFrom and Equals process the three parameters in the order Value, SwapOrder, Mask on top of
 * the base state. Execute and Validate rethrow base errors with this class's location string.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Operation;

[Serializable]
public partial class CFviDivScalar : CFviOperation
{
	public const int SrcImageCount = 1;

	public const int DstImageCount = 1;

	/// <summary>
	/// Managed holder for the mask. The native object gets only its pointer, so the getter returns
	/// this field.
	/// </summary>
	internal global::FVIL.Data.CFviDataObject m_Mask;

	internal void _Constructor()
	{
		ResizeSrcImages(1);
		ResizeDstImages(1);
		// Clears only the managed reference; the native mask is left as it is.
		m_Mask = null;
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviDivScalar(IntPtr body)
		: base(body)
	{
		// A throw from _Constructor leaves flag false, so the finally block disposes the base
		// before the exception escapes.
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
		double num = Value;
		info.AddValue("Value", num);
		bool value = SwapOrder;
		// Stored under the key "SwapOrder" as a bool read live from the native object.
		info.AddValue("SwapOrder", value);
		global::FVIL.Data.CFviDataObject cFviDataObject = Mask;
		// Added as an object, so a non-null mask is serialized as part of this graph.
		info.AddValue("Mask", cFviDataObject);
	}

	public override object Clone()
	{
		CFviDivScalar cFviDivScalar = new CFviDivScalar();
		cFviDivScalar.CopyFrom(this);
		return cFviDivScalar;
	}

	public override object CopyFrom(object @object)
	{
		if (ReferenceEquals(@object, this))
		{
			return this;
		}
		// The base state changes before the cast, so a non-CFviDivScalar argument throws
		// InvalidCastException after the base has been overwritten.
		base.CopyFrom(@object);
		CFviDivScalar cFviDivScalar = (CFviDivScalar)@object;
		// The setters run in order, and each can throw INVALID_PARAMETER. If SwapOrder is
		// rejected, Value is already copied but Mask is not. The copied Mask shares the source's
		// data object.
		Value = cFviDivScalar.Value;
		SwapOrder = cFviDivScalar.SwapOrder;
		Mask = cFviDivScalar.Mask;
		return this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(object @object)
	{
		if (!this.GetType().IsInstanceOfType(@object))
		{
			return false;
		}
		try
		{
			CFviDivScalar cFviDivScalar = (CFviDivScalar)@object;
			// Exact double comparison, so for example 2.0 and 2.0000000001 differ, and a NaN Value
			// fails even against itself.
			if (Value != cFviDivScalar.Value)
			{
				return false;
			}
			// Both flags come from the native objects, so this compares live native state.
			if (SwapOrder != cFviDivScalar.SwapOrder)
			{
				return false;
			}
			if (Mask != cFviDivScalar.Mask)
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

	public override int GetHashCode()
	{
		// The constant hash keeps equal instances hashing alike, since every instance returns the
		// same value.
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviDivScalar ope1, CFviDivScalar ope2)
	{
		if (ReferenceEquals(ope1, null))
		{
			return ReferenceEquals(ope2, null);
		}
		// Two nulls are equal; otherwise the left operand's virtual Equals decides.
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviDivScalar ope1, CFviDivScalar ope2)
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

	public override void Execute()
	{
		try
		{
			base.Execute();
		}
		catch (CFviException ex12)
		{
			// Keeps the base error code and replaces only the location string.
			CFviException cFviException2 = new CFviException(ex12.ErrorCode, "FVIL::Operation::CFviDivScalar::Execute");
			throw cFviException2;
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
		catch (CFviException ex12)
		{
			CFviException cFviException2 = new CFviException(ex12.ErrorCode, "FVIL::Operation::CFviDivScalar::Validate");
			throw cFviException2;
		}
	}

	public override void Validate()
	{
		try
		{
			base.Validate();
		}
		catch (CFviException ex12)
		{
			CFviException cFviException2 = new CFviException(ex12.ErrorCode, "FVIL::Operation::CFviDivScalar::Validate");
			throw cFviException2;
		}
	}

	public static unsafe int CheckValidity(global::FVIL.Data.CFviImage src)
	{
		return Module1.CheckDivScalarSource(src._fvcl());
	}

	[CFviDescription("P:FVIL.Operation.CFviDivScalar.Value")]
	[Category("Parameter")]
	public virtual unsafe double Value
	{
		get
		{
			IntPtr body = base.Body;
			return Module1.GetValue((global::FVCL.Operation.CFvDivScalar*)body.ToPointer());
		}
		set
		{
			IntPtr body = base.Body;
			// A false return from the native setter becomes INVALID_PARAMETER. Which values are
			// rejected is decided natively.
			if (!Module1.SetValue((global::FVCL.Operation.CFvDivScalar*)body.ToPointer(), value))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviDivScalar::Value::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Operation.CFviDivScalar.SwapOrder")]
	[Category("Parameter")]
	public virtual unsafe bool SwapOrder
	{
		// U1 marshals the bool as a single byte across the native boundary.
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			IntPtr body = base.Body;
			return Module1.GetSwapOrder((global::FVCL.Operation.CFvDivScalar*)body.ToPointer());
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			IntPtr body = base.Body;
			// A rejected flag is reported as INVALID_PARAMETER, the same as a rejected Value.
			if (!Module1.SetSwapOrder((global::FVCL.Operation.CFvDivScalar*)body.ToPointer(), value))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviDivScalar::SwapOrder::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Operation.CFviDivScalar.Mask")]
	[Category("Parameter")]
	public virtual unsafe global::FVIL.Data.CFviDataObject Mask
	{
		get
		{
			return m_Mask;
		}
		set
		{
			// The managed field is set first. Null then clears the native mask, and any other
			// object supplies its native pointer.
			m_Mask = value;
			if (ReferenceEquals(value, null))
			{
				IntPtr body = base.Body;
				Module1.SetMask((global::FVCL.Operation.CFvDivScalar*)body.ToPointer(), null);
			}
			else
			{
				IntPtr body = base.Body;
				Module1.SetMask((global::FVCL.Operation.CFvDivScalar*)body.ToPointer(), value._fvcl());
			}
		}
	}

	internal unsafe global::FVCL.Operation.CFvDivScalar* _fvcl()
	{
		IntPtr body = base.Body;
		// Typed view of Body, valid only while Body points at a native divide-scalar object.
		return (global::FVCL.Operation.CFvDivScalar*)body.ToPointer();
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
