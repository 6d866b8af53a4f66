/*
 * Wraps the FVC06 device handle Body for managed callers. Device, grab and image members pass
 * straight to CFviVideo, and a CFviException from the base is rethrown with the same error code
 * but naming this class's member. The constructor builds a continuous-grab helper and an Sio
 * helper on the same Body and exposes them through ContinuousGrab and Sio. Equality defers to the
 * base after null and type checks, and disposal runs the managed release step before the base
 * dispose.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using FVCL.Video;
using FVIL.Data;

namespace FVIL.Video;

public partial class CFviVideoFVC06 : CFviVideo
{
	/// <summary>
	/// Filled once in the constructor through the virtual CreateContinuousGrab; ContinuousGrab
	/// returns this same instance on every read.
	/// </summary>
	protected CFviContinuousGrabFVC06 m_continuous_grab;

	/// <summary>
	/// Built in the constructor on this object's Body; Sio returns it.
	/// </summary>
	protected CFviSioFVC06 m_sio;

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviVideoFVC06(nint body)
		: base(body)
	{
		// Stays false until both helpers exist. If either construction throws, the finally block
		// calls base.Dispose(true) and the exception still leaves the constructor.
		bool flag = false;
		try
		{
			// This is a virtual call made from the constructor, so an override in a derived class
			// runs before that class's own constructor body has set its fields.
			m_continuous_grab = CreateContinuousGrab();
			CFviSioFVC06 cFviSioFVC = new CFviSioFVC06(Body);
			m_sio = cFviSioFVC;
			// The helper wraps this object's Body rather than a handle of its own, so the flag is
			// set on it just as CreateContinuousGrab does for the grab helper.
			cFviSioFVC.DenyDisposeBody = true;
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
	/// Reinterprets the Body handle as a pointer to the native CFvVideoFVC06 object; the pointer is
	/// only as good as Body.
	/// </summary>
	private unsafe CFvVideoFVC06* _fvcl()
	{
		IntPtr body = Body;
		return (CFvVideoFVC06*)body.ToPointer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviVideoFVC06 ope1, CFviVideoFVC06 ope2)
	{
		// Two nulls are equal, and a null left operand against a non-null right one is not.
		// Otherwise Equals decides, which returns false for a null right operand.
		if (object.ReferenceEquals(ope1, null))
		{
			return object.ReferenceEquals(ope2, null);
		}
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviVideoFVC06 ope1, CFviVideoFVC06 ope2)
	{
		return !(ope1 == ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(object @object)
	{
		if (object.ReferenceEquals(@object, this))
		{
			return true;
		}
		if (object.ReferenceEquals(@object, null))
		{
			return false;
		}
		// IsInstanceOfType accepts this object's runtime type or any subclass of it. So
		// a.Equals(b) can reach the base comparison while b.Equals(a) stops here with false when
		// b's type derives from a's.
		if (!GetType().IsInstanceOfType(@object))
		{
			return false;
		}
		// An exception of any type from the base comparison is swallowed and reported as not
		// equal.
		try
		{
			return base.Equals(@object);
		}
		catch (Exception)
		{
		}
		return false;
	}

	public override int GetHashCode()
	{
		// The same hash for every instance keeps hashing consistent with Equals whatever the base
		// compares.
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

	/// <summary>
	/// Every wrapper below has this shape: call the base member, and on CFviException throw a new
	/// one built from only its ErrorCode and this member's qualified name. Exceptions of other
	/// types pass through untouched.
	/// </summary>
	public override void Open(int id, int option)
	{
		try
		{
			base.Open(id, option);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Open");
		}
	}

	/// <summary>
	/// Forwards with option 0.
	/// </summary>
	public override void Open(int id)
	{
		try
		{
			base.Open(id, 0);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Open");
		}
	}

	/// <summary>
	/// Forwards with id -1 and option 0.
	/// </summary>
	public override void Open()
	{
		try
		{
			base.Open(-1, 0);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Open");
		}
	}

	public override void Close()
	{
		try
		{
			base.Close();
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Close");
		}
	}

	public override void LoadIniFile(string paramfile)
	{
		try
		{
			base.LoadIniFile(paramfile);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::LoadIniFile");
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.DeviceType")]
	public override DeviceType DeviceType
	{
		get
		{
			try
			{
				return base.DeviceType;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::DeviceType::get");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.DeviceID")]
	public override int DeviceID
	{
		get
		{
			try
			{
				return base.DeviceID;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::DeviceID::get");
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool IsOpen()
	{
		try
		{
			return base.IsOpen();
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::IsOpen");
		}
	}

	/// <summary>
	/// The grab overloads, sync and async, with one or two images, hand their arguments unchanged
	/// to the matching base overload.
	/// </summary>
	public override void GrabImageSync(CFviImage image0, CFviImage image1)
	{
		try
		{
			base.GrabImageSync(image0, image1);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::GrabImageSync");
		}
	}

	public override void GrabImageSync(CFviImage image)
	{
		try
		{
			base.GrabImageSync(image);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::GrabImageSync");
		}
	}

	public override void GrabImageASync(CFviImage image0, CFviImage image1)
	{
		try
		{
			base.GrabImageASync(image0, image1);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::GrabImageASync");
		}
	}

	public override void GrabImageASync(CFviImage image)
	{
		try
		{
			base.GrabImageASync(image);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::GrabImageASync");
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.GrabStatus")]
	public override int GrabStatus
	{
		get
		{
			try
			{
				return base.GrabStatus;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::GrabStatus::get");
			}
		}
	}

	public override void GrabWait()
	{
		try
		{
			base.GrabWait();
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::GrabWait");
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.InputChannel")]
	public override uint InputChannel
	{
		get
		{
			try
			{
				return base.InputChannel;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::InputChannel::get");
			}
		}
		// Setters pass the value to the base setter unchanged; this layer does no checking of its
		// own.
		set
		{
			try
			{
				base.InputChannel = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::InputChannel::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.SimGrab")]
	public override uint SimGrab
	{
		get
		{
			try
			{
				return base.SimGrab;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::SimGrab::get");
			}
		}
		set
		{
			try
			{
				base.SimGrab = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::SimGrab::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.Trigger")]
	public override uint Trigger
	{
		get
		{
			try
			{
				return base.Trigger;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Trigger::get");
			}
		}
		set
		{
			try
			{
				base.Trigger = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Trigger::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.ExposureTime")]
	public override uint ExposureTime
	{
		get
		{
			try
			{
				return base.ExposureTime;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::ExposureTime::get");
			}
		}
		set
		{
			try
			{
				base.ExposureTime = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::ExposureTime::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.VideoOffset")]
	public override int VideoOffset
	{
		get
		{
			try
			{
				return base.VideoOffset;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::VideoOffset::get");
			}
		}
		set
		{
			try
			{
				base.VideoOffset = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::VideoOffset::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.Binarize")]
	public override CFviVideoBinarize Binarize
	{
		get
		{
			try
			{
				return base.Binarize;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Binarize::get");
			}
		}
		set
		{
			try
			{
				base.Binarize = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::Binarize::set");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.ImageSize")]
	public override System.Drawing.Size ImageSize
	{
		get
		{
			try
			{
				return base.ImageSize;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::ImageSize::get");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.ImageHorz")]
	public override uint ImageHorz
	{
		get
		{
			try
			{
				return base.ImageHorz;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::ImageHorz::get");
			}
		}
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.ImageVert")]
	public override uint ImageVert
	{
		get
		{
			try
			{
				return base.ImageVert;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::ImageVert::get");
			}
		}
	}

	public override void ChangeImageSize(CFviImage image)
	{
		try
		{
			base.ChangeImageSize(image);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC06::ChangeImageSize");
		}
	}

	/// <summary>
	/// Returns the helper built at construction; no new helper is made per read.
	/// </summary>
	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.ContinuousGrab")]
	public virtual CFviContinuousGrabFVC06 ContinuousGrab => m_continuous_grab;

	/// <summary>
	/// Each call creates a fresh helper on this object's Body with DenyDisposeBody set. The
	/// constructor calls it once and stores the result.
	/// </summary>
	public virtual CFviContinuousGrabFVC06 CreateContinuousGrab()
	{
		CFviContinuousGrabFVC06 cFviContinuousGrabFVC = new CFviContinuousGrabFVC06(Body);
		cFviContinuousGrabFVC.DenyDisposeBody = true;
		return cFviContinuousGrabFVC;
	}

	[CFviDescription("P:FVIL.Video.CFviVideoFVC06.Sio")]
	public virtual CFviSioFVC06 Sio => m_sio;

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// When A_0 is true, ReleaseManagedResources runs first, and the finally still calls
		// base.Dispose(true) when the try returns or throws.
		if (A_0)
		{
			try
			{
				ReleaseManagedResources();
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		// Reached only when A_0 is false, because the true branch always leaves through its return
		// or an exception.
		base.Dispose(false);
	}

	private void ReleaseManagedResources()
	{
	}
}
