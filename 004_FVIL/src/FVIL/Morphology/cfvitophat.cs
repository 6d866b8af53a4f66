/*
 * Wraps a native top-hat morphology object reached through the inherited Body pointer, with one
 * source and one destination image. It declares no parameters of its own, so serialization,
 * copying and equality defer wholly to the morphology base. Execute and both Validate overloads
 * catch base CFviException errors and rethrow them with the same error code and this class's
 * location string. CheckValidity and _fvcl expose native pointers, for testing an image before use
 * and for typed access to the body.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Morphology;

[Serializable]
public partial class CFviTopHat : CFviMorphology
{
	public const int SrcImageCount = 1;

	public const int DstImageCount = 1;

	/// <summary>
	/// Sets the image lists to one source and one destination. The IntPtr constructor repeats these
	/// two calls inline instead of calling this method.
	/// </summary>
	internal void _Constructor()
	{
		ResizeSrcImages(1);
		ResizeDstImages(1);
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviTopHat(IntPtr body)
		: base(body)
	{
		// If either resize throws, flag stays false and the base is disposed before the exception
		// propagates.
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
	protected override void _Deserialize(SerializationInfo info, StreamingContext context)
	{
		base._Deserialize(info, context);
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
	}

	public override object Clone()
	{
		CFviTopHat cFviTopHat = new CFviTopHat();
		cFviTopHat.CopyFrom(this);
		return cFviTopHat;
	}

	public override object CopyFrom(object @object)
	{
		if (ReferenceEquals(@object, this))
		{
			return this;
		}
		base.CopyFrom(@object);
		// The cast comes after base.CopyFrom, so a non-CFviTopHat argument throws
		// InvalidCastException only after the base state has already been copied.
		_ = (CFviTopHat)@object;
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
			CFviTopHat cFviTopHat = (CFviTopHat)@object;
			// With no fields of its own, equality is whatever the base decides once the type test
			// passes. The local cast only turns a bad type into a false result through the catch.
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
	public static bool operator ==(CFviTopHat ope1, CFviTopHat ope2)
	{
		if (ReferenceEquals(ope1, null))
		{
			return ReferenceEquals(ope2, null);
		}
		// Two nulls are equal, a null left operand never equals an instance, and otherwise the
		// left operand's virtual Equals decides.
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviTopHat ope1, CFviTopHat ope2)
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
		catch (CFviException ex7)
		{
			CFviException cFviException2 = new CFviException(ex7.ErrorCode, "FVIL::Morphology::CFviTopHat::Execute");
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
		catch (CFviException ex7)
		{
			// The original error code is kept; only the location string is replaced.
			CFviException cFviException2 = new CFviException(ex7.ErrorCode, "FVIL::Morphology::CFviTopHat::Validate");
			throw cFviException2;
		}
	}

	public override void Validate()
	{
		try
		{
			base.Validate();
		}
		catch (CFviException ex7)
		{
			CFviException cFviException2 = new CFviException(ex7.ErrorCode, "FVIL::Morphology::CFviTopHat::Validate");
			throw cFviException2;
		}
	}

	public static unsafe int CheckValidity(global::FVIL.Data.CFviImage src)
	{
		// Passes the image's native pointer to the top-hat source check and returns its int result
		// as is.
		return Module1.CheckTopHatSource(src._fvcl());
	}

	internal unsafe global::FVCL.Morphology.CFvTopHat* _fvcl()
	{
		IntPtr body = base.Body;
		// Typed view of Body, valid only while Body points at a native top-hat object.
		return (global::FVCL.Morphology.CFvTopHat*)body.ToPointer();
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
