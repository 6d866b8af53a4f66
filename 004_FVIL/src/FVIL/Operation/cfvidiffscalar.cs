/*
 * Wraps a native diff-scalar operation behind the inherited Body pointer, with one source image,
 * one destination image, a double Value and an optional Mask. Value is never cached: each get or
 * set calls Module1 against the native object. Mask is kept in m_Mask for the getter and mirrored
 * into the native object as a pointer on every set. Copying, serialization and equality cover
 * Value and Mask in addition to the base state. CFviException errors from Execute and Validate are
 * rethrown with the same code under this class's location string.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Operation;

[Serializable]
public partial class CFviDiffScalar : CFviOperation
{
	public const int SrcImageCount = 1;

	public const int DstImageCount = 1;

	/// <summary>
	/// Holds the managed mask object. The native side stores only its pointer, which is why the
	/// getter reads this field and not the native object.
	/// </summary>
	internal global::FVIL.Data.CFviDataObject m_Mask;

	internal void _Constructor()
	{
		ResizeSrcImages(1);
		ResizeDstImages(1);
		// Resets only the managed reference; nothing is sent to the native mask here.
		m_Mask = null;
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviDiffScalar(IntPtr body)
		: base(body)
	{
		// If _Constructor throws, flag stays false and the finally block disposes the base.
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
		// Serialized as an object reference, so a non-null mask travels in the same graph as this
		// operation.
		info.AddValue("Mask", cFviDataObject);
	}

	public override object Clone()
	{
		CFviDiffScalar cFviDiffScalar = new CFviDiffScalar();
		cFviDiffScalar.CopyFrom(this);
		return cFviDiffScalar;
	}

	public override object CopyFrom(object @object)
	{
		if (ReferenceEquals(@object, this))
		{
			return this;
		}
		// The base part is copied before the cast, so a mismatched argument throws
		// InvalidCastException with the base already overwritten.
		base.CopyFrom(@object);
		CFviDiffScalar cFviDiffScalar = (CFviDiffScalar)@object;
		// The copy uses the setters: a rejected Value throws INVALID_PARAMETER and skips Mask. The
		// copied Mask is the same data object as the source's, not a duplicate.
		Value = cFviDiffScalar.Value;
		Mask = cFviDiffScalar.Mask;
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
			CFviDiffScalar cFviDiffScalar = (CFviDiffScalar)@object;
			// Plain double inequality: for example 1.0000001 and 1.0 differ, and a NaN Value never
			// matches, not even on the same instance.
			if (Value != cFviDiffScalar.Value)
			{
				return false;
			}
			// The mask check comes before the base comparison, so a differing mask returns false
			// without consulting the base.
			if (Mask != cFviDiffScalar.Mask)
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
		// A fixed hash is consistent with Equals because every instance gets the same value.
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviDiffScalar ope1, CFviDiffScalar ope2)
	{
		if (ReferenceEquals(ope1, null))
		{
			return ReferenceEquals(ope2, null);
		}
		// Two null operands are equal; otherwise the left operand's Equals is used.
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviDiffScalar ope1, CFviDiffScalar ope2)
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
			// The base error code is kept; only the location text is replaced.
			CFviException cFviException2 = new CFviException(ex9.ErrorCode, "FVIL::Operation::CFviDiffScalar::Execute");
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
			CFviException cFviException2 = new CFviException(ex9.ErrorCode, "FVIL::Operation::CFviDiffScalar::Validate");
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
			CFviException cFviException2 = new CFviException(ex9.ErrorCode, "FVIL::Operation::CFviDiffScalar::Validate");
			throw cFviException2;
		}
	}

	public static unsafe int CheckValidity(global::FVIL.Data.CFviImage src)
	{
		return Module1.CheckDiffScalarSource(src._fvcl());
	}

	[CFviDescription("P:FVIL.Operation.CFviDiffScalar.Value")]
	[Category("Parameter")]
	public virtual unsafe double Value
	{
		get
		{
			IntPtr body = base.Body;
			// Fetched from the native object on every read.
			return Module1.GetValue((global::FVCL.Operation.CFvDiffScalar*)body.ToPointer());
		}
		set
		{
			IntPtr body = base.Body;
			// The native setter signals rejection by returning false, and this becomes
			// INVALID_PARAMETER. The accepted range lives on the native side.
			if (!Module1.SetValue((global::FVCL.Operation.CFvDiffScalar*)body.ToPointer(), value))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviDiffScalar::Value::set");
			}
		}
	}

	[Category("Parameter")]
	[CFviDescription("P:FVIL.Operation.CFviDiffScalar.Mask")]
	public virtual unsafe global::FVIL.Data.CFviDataObject Mask
	{
		get
		{
			return m_Mask;
		}
		set
		{
			// m_Mask is updated before the native call. Null clears the native mask, and a
			// non-null object passes its own native pointer.
			m_Mask = value;
			if (ReferenceEquals(value, null))
			{
				IntPtr body = base.Body;
				Module1.SetMask((global::FVCL.Operation.CFvDiffScalar*)body.ToPointer(), null);
			}
			else
			{
				IntPtr body = base.Body;
				Module1.SetMask((global::FVCL.Operation.CFvDiffScalar*)body.ToPointer(), value._fvcl());
			}
		}
	}

	internal unsafe global::FVCL.Operation.CFvDiffScalar* _fvcl()
	{
		IntPtr body = base.Body;
		// Typed view of Body, meaningful only while Body points at a native diff-scalar object.
		return (global::FVCL.Operation.CFvDiffScalar*)body.ToPointer();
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
