/*
 * Wraps a native thinning object reached through the inherited Body pointer and exposes it as a
 * morphology filter with one source image, one destination image and two structure elements.
 * Construction sizes the image lists and derives one structure element from the other. If
 * construction fails, the body is freed and then the base is disposed. Serialization, copying and
 * equality carry the Constrain value on top of the base state. Execute and Validate rethrow base
 * errors under this class's own location string.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Morphology;

[Serializable]
public partial class CFviThinning : CFviMorphology
{
	/// <summary>
	/// These counts match the sizes that _Constructor gives the source and destination image lists.
	/// </summary>
	public const int SrcImageCount = 1;

	public const int DstImageCount = 1;

	public const int StructureElementCount = 2;

	internal void _Constructor()
	{
		ResizeSrcImages(1);
		ResizeDstImages(1);
		// Function.Not ties indices 0 and 1, the two elements counted by StructureElementCount, so
		// one is built from the other.
		Function.Not(base.StructureElements[0], base.StructureElements[1]);
	}

	/// <summary>
	/// Reinterprets Body as the native thinning type, which holds only while Body points at such an
	/// object.
	/// </summary>
	internal unsafe global::FVCL.Morphology.CFvThinning* _fvcl()
	{
		IntPtr body = base.Body;
		return (global::FVCL.Morphology.CFvThinning*)body.ToPointer();
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviThinning(IntPtr body)
		: base(body)
	{
		// flag becomes true only after _Constructor returns, so any exception makes the finally
		// block dispose the base before the exception leaves the constructor.
		bool flag = false;
		try
		{
			try
			{
				_Constructor();
			}
			catch (Exception)
			{
				// The body is freed first, and the rethrow then lets the outer finally run
				// base.Dispose(true).
				_free_body();
				throw;
			}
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
		object value = Constrain;
		info.AddValue("Constrain", value);
	}

	public override object Clone()
	{
		CFviThinning cFviThinning = new CFviThinning();
		cFviThinning.CopyFrom(this);
		return cFviThinning;
	}

	public override object CopyFrom(object @object)
	{
		// A self-copy returns at once. A non-CFviThinning argument fails the cast before
		// base.CopyFrom runs, so nothing is changed.
		if (ReferenceEquals(@object, this))
		{
			return this;
		}
		CFviThinning cFviThinning = (CFviThinning)@object;
		base.CopyFrom(cFviThinning);
		Constrain = cFviThinning.Constrain;
		return this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviThinning ope1, CFviThinning ope2)
	{
		if (ReferenceEquals(ope1, null))
		{
			return ReferenceEquals(ope2, null);
		}
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviThinning ope1, CFviThinning ope2)
	{
		return !(ope1 == ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(object @object)
	{
		// A null argument, or an object that is neither this runtime type nor a subtype of it,
		// fails here. Later cast or property errors also give false instead of throwing.
		if (!this.GetType().IsInstanceOfType(@object))
		{
			return false;
		}
		try
		{
			CFviThinning cFviThinning = (CFviThinning)@object;
			if (Constrain != cFviThinning.Constrain)
			{
				return false;
			}
			return base.Equals(cFviThinning);
		}
		catch (Exception)
		{
			return false;
		}
	}

	public override int GetHashCode()
	{
		// A constant hash keeps instances that compare equal hashing alike, whatever their
		// Constrain value.
		return 0;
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
		catch (CFviException ex)
		{
			CFviException ex3 = new CFviException(ex.ErrorCode, "FVIL::Morphology::CFviThinning::Execute");
			throw ex3;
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
		catch (CFviException)
		{
			// Unlike Execute, this drops the base error code and reports every Validate failure as
			// NOT_SUPPORTED.
			CFviException ex6 = new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Morphology::CFviThinning::Validate");
			throw ex6;
		}
	}

	public override void Validate()
	{
		try
		{
			base.Validate();
		}
		catch (CFviException)
		{
			CFviException ex6 = new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Morphology::CFviThinning::Validate");
			throw ex6;
		}
	}

	public static unsafe int CheckValidity(global::FVIL.Data.CFviImage src)
	{
		IntPtr body = src.Body;
		// The image's Body goes straight to the native check, and its int result is returned
		// unchanged.
		return Module1.CheckThinningSource((global::FVCL.Data.CFvImage*)body.ToPointer());
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// Neither branch does any cleanup at this level; both pass their flag on to the base
		// disposal.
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
