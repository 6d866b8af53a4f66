/*
 * Abstract base between CFviImageParser and the scalar operation classes, adding no state of its
 * own. Deserialization, serialization, save, load and disposal all forward to CFviImageParser.
 * Equality is the base result once the argument passes a runtime-type test. Its IntPtr constructor
 * passes the native body up the chain for subclasses such as the add, diff and divide scalar
 * operations.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Operation;

[Serializable]
public abstract class CFviOperation : CFviImageParser
{
	protected override void _Deserialize(SerializationInfo info, StreamingContext context)
	{
		base._Deserialize(info, context);
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviOperation(IntPtr body)
		: base(body)
	{
	}

	public override object CopyFrom(object @object)
	{
		if (ReferenceEquals(@object, this))
		{
			return this;
		}
		base.CopyFrom(@object);
		// The cast comes after base.CopyFrom, so a non-operation argument throws
		// InvalidCastException with the base part already copied.
		_ = (CFviOperation)@object;
		return this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(object @object)
	{
		// A null argument, or one that is not this runtime type or a subtype of it, returns false.
		// Any later exception is also turned into false.
		if (!this.GetType().IsInstanceOfType(@object))
		{
			return false;
		}
		try
		{
			CFviOperation cFviOperation = (CFviOperation)@object;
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
	public static bool operator ==(CFviOperation ope1, CFviOperation ope2)
	{
		if (ReferenceEquals(ope1, null))
		{
			return ReferenceEquals(ope2, null);
		}
		// Dispatches to the virtual Equals, so for operands typed as CFviOperation a subclass
		// override such as the scalar comparisons decides.
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviOperation ope1, CFviOperation ope2)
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

	internal unsafe global::FVCL.Operation.CFvOperation* _fvcl()
	{
		IntPtr body = base.Body;
		// Typed view of Body as the generic native operation, which subclasses replace with their
		// own typed _fvcl.
		return (global::FVCL.Operation.CFvOperation*)body.ToPointer();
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
