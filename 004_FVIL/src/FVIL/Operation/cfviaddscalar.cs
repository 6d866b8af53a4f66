/*
 * Wraps a native add-scalar operation reached through the inherited Body pointer, with one source
 * image, one destination image, a double Value and an optional Mask. Value exists only in the
 * native object and is read or written through Module1 on each access. Mask is held as a managed
 * reference in m_Mask, and its native pointer is pushed to the native object whenever it is set.
 * Serialization, CopyFrom and Equals handle Value and Mask on top of the base state. Execute and
 * Validate rethrow base errors tagged with this class's location.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Operation;

[Serializable]
public partial class CFviAddScalar : CFviOperation
{
	public const int SrcImageCount = 1;

	public const int DstImageCount = 1;

	/// <summary>
	/// Managed side of the mask. The native object receives only the mask's native pointer, so the
	/// Mask getter returns this field.
	/// </summary>
	internal global::FVIL.Data.CFviDataObject m_Mask;

	internal void _Constructor()
	{
		ResizeSrcImages(1);
		ResizeDstImages(1);
		// Clears only the managed reference; no native SetMask call is made here.
		m_Mask = null;
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviAddScalar(IntPtr body)
		: base(body)
	{
		// flag stays false if _Constructor throws, and the finally block then disposes the base
		// before the exception leaves.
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
		global::FVIL.Data.CFviDataObject cFviDataObject = Mask;
		// Mask is added as an object, so a non-null mask is serialized as part of the same object
		// graph.
		info.AddValue("Mask", cFviDataObject);
	}

	public override object Clone()
	{
		CFviAddScalar cFviAddScalar = new CFviAddScalar();
		cFviAddScalar.CopyFrom(this);
		return cFviAddScalar;
	}

	public override object CopyFrom(object @object)
	{
		if (ReferenceEquals(@object, this))
		{
			return this;
		}
		// The base state is copied before the cast, so a wrong argument type throws
		// InvalidCastException after the base part has already changed.
		base.CopyFrom(@object);
		CFviAddScalar cFviAddScalar = (CFviAddScalar)@object;
		// Both assignments go through the setters. If Value's setter throws INVALID_PARAMETER,
		// Mask is left uncopied. Mask ends up sharing the source's data object rather than a
		// duplicate.
		Value = cFviAddScalar.Value;
		Mask = cFviAddScalar.Mask;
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
			CFviAddScalar cFviAddScalar = (CFviAddScalar)@object;
			// Exact double comparison, so values of 0.1+0.2 and 0.3 compare unequal. A NaN Value
			// makes even a self-comparison return false.
			if (Value != cFviAddScalar.Value)
			{
				return false;
			}
			// Compares the masks with CFviDataObject's != operator before deferring to the base.
			if (Mask != cFviAddScalar.Mask)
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
		// A constant hash means instances that compare equal always hash alike.
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviAddScalar ope1, CFviAddScalar ope2)
	{
		if (ReferenceEquals(ope1, null))
		{
			return ReferenceEquals(ope2, null);
		}
		// Null on both sides is equal; otherwise the left operand's virtual Equals decides.
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviAddScalar ope1, CFviAddScalar ope2)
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
		catch (CFviException ex9)
		{
			// The original error code is kept and only the location string changes.
			CFviException cFviException2 = new CFviException(ex9.ErrorCode, "FVIL::Operation::CFviAddScalar::Execute");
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
		catch (CFviException ex9)
		{
			CFviException cFviException2 = new CFviException(ex9.ErrorCode, "FVIL::Operation::CFviAddScalar::Validate");
			throw cFviException2;
		}
	}

	public override void Validate()
	{
		try
		{
			base.Validate();
		}
		catch (CFviException ex9)
		{
			CFviException cFviException2 = new CFviException(ex9.ErrorCode, "FVIL::Operation::CFviAddScalar::Validate");
			throw cFviException2;
		}
	}

	public static unsafe int CheckValidity(global::FVIL.Data.CFviImage src)
	{
		return Module1.CheckAddScalarSource(src._fvcl());
	}

	[CFviDescription("P:FVIL.Operation.CFviAddScalar.Value")]
	[Category("Parameter")]
	public virtual unsafe double Value
	{
		get
		{
			IntPtr body = base.Body;
			// Read from the native object on every access; no managed copy of Value is kept.
			return Module1.GetValue((global::FVCL.Operation.CFvAddScalar*)body.ToPointer());
		}
		set
		{
			IntPtr body = base.Body;
			// A false return from the native setter becomes INVALID_PARAMETER. Which values are
			// rejected is decided natively.
			if (!Module1.SetValue((global::FVCL.Operation.CFvAddScalar*)body.ToPointer(), value))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviAddScalar::Value::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Operation.CFviAddScalar.Mask")]
	[Category("Parameter")]
	public virtual unsafe global::FVIL.Data.CFviDataObject Mask
	{
		get
		{
			return m_Mask;
		}
		set
		{
			// The managed field is stored first. A null value then clears the native mask, and any
			// other object hands over its own native pointer.
			m_Mask = value;
			if (ReferenceEquals(value, null))
			{
				IntPtr body = base.Body;
				Module1.SetMask((global::FVCL.Operation.CFvAddScalar*)body.ToPointer(), null);
			}
			else
			{
				IntPtr body = base.Body;
				Module1.SetMask((global::FVCL.Operation.CFvAddScalar*)body.ToPointer(), value._fvcl());
			}
		}
	}

	internal unsafe global::FVCL.Operation.CFvAddScalar* _fvcl()
	{
		IntPtr body = base.Body;
		// Typed view of Body, valid only while Body points at a native add-scalar object.
		return (global::FVCL.Operation.CFvAddScalar*)body.ToPointer();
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
