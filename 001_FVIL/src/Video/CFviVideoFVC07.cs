/*
 * Wraps the FVC07 device handle Body. Each device, grab and image member forwards to CFviVideo and
 * rethrows a CFviException with the same error code under this class's member name. Four static
 * setters bypass the base and pass their values to the native object through Module1, raising the
 * error code read back from that object when a call reports failure. The constructor attaches a
 * continuous-grab helper and an Sio helper that share Body, and disposal runs the managed release
 * step before the base.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using FVCL;
using FVCL.Video;
using FVIL.Data;

namespace FVIL.Video;

public partial class CFviVideoFVC07 : CFviVideo
{
	/// <summary>
	/// Created once in the constructor by the virtual CreateContinuousGrab; ContinuousGrab returns
	/// it.
	/// </summary>
	protected CFviContinuousGrabFVC07 m_continuous_grab;

	/// <summary>
	/// Sio helper built on this object's Body in the constructor.
	/// </summary>
	protected CFviSioFVC07 m_sio;

	/// <summary>
	/// Takes the instance as a parameter, so a null video throws INVALID_PARAMETER before any
	/// native pointer is formed. mode, no and data go to Module1.SetOtherInfo without any check
	/// here, and a false return becomes a CFviException.
	/// </summary>
	public static unsafe void OtherInfo(CFviVideoFVC07 video, uint mode, uint no, uint data)
	{
		if (object.ReferenceEquals(video, null))
		{
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Video::CFviVideoFVC07::OtherInfo");
		}
		if (!Module1.SetOtherInfo(video._fvcl(), mode, no, data))
		{
			// The error code comes from the same native object right after the failed setter, read
			// by viewing the pointer as a CFvObject.
			throw new CFviException(Module1.GetErrorCode((CFvObject*)(void*)video._fvcl()), "FVIL::Video::CFviVideoFVC07::OtherInfo");
		}
	}

	/// <summary>
	/// Same null check and error path as OtherInfo; time reaches Module1.SetMaskLineNum unchanged.
	/// </summary>
	public static unsafe void MaskLineNum(CFviVideoFVC07 video, uint time)
	{
		if (object.ReferenceEquals(video, null))
		{
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Video::CFviVideoFVC07::MaskLineNum");
		}
		if (!Module1.SetMaskLineNum(video._fvcl(), time))
		{
			throw new CFviException(Module1.GetErrorCode((CFvObject*)(void*)video._fvcl()), "FVIL::Video::CFviVideoFVC07::MaskLineNum");
		}
	}

	/// <summary>
	/// Same null check and error path; mask reaches Module1.SetEventMask unchanged.
	/// </summary>
	public static unsafe void EventMask(CFviVideoFVC07 video, uint mask)
	{
		if (object.ReferenceEquals(video, null))
		{
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Video::CFviVideoFVC07::EventMask");
		}
		if (!Module1.SetEventMask(video._fvcl(), mask))
		{
			throw new CFviException(Module1.GetErrorCode((CFvObject*)(void*)video._fvcl()), "FVIL::Video::CFviVideoFVC07::EventMask");
		}
	}

	/// <summary>
	/// Same null check and error path; line reaches Module1.SetLineNum unchanged.
	/// </summary>
	public static unsafe void SetLineNum(CFviVideoFVC07 video, uint line)
	{
		if (object.ReferenceEquals(video, null))
		{
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Video::CFviVideoFVC07::SetLineNum");
		}
		if (!Module1.SetLineNum(video._fvcl(), line))
		{
			throw new CFviException(Module1.GetErrorCode((CFvObject*)(void*)video._fvcl()), "FVIL::Video::CFviVideoFVC07::SetLineNum");
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviVideoFVC07(nint body)
		: base(body)
	{
		// Set to true only after both helpers are assigned. A throw from either construction
		// leaves it false, so the finally disposes the base before the exception propagates.
		bool flag = false;
		try
		{
			// Virtual dispatch here lets a derived override run before its own constructor body,
			// so such an override sees that class's fields unset.
			m_continuous_grab = CreateContinuousGrab();
			CFviSioFVC07 cFviSioFVC = new CFviSioFVC07(Body);
			m_sio = cFviSioFVC;
			// The Sio helper shares Body with this object, so it gets the same DenyDisposeBody
			// marking as the grab helper.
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
	/// Used by the static setters to reach the native CFvVideoFVC07 object: Body is reinterpreted
	/// as that pointer type without any check of its own.
	/// </summary>
	private unsafe CFvVideoFVC07* _fvcl()
	{
		IntPtr body = Body;
		return (CFvVideoFVC07*)body.ToPointer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviVideoFVC07 ope1, CFviVideoFVC07 ope2)
	{
		// Null equals only null; a non-null left operand lets Equals decide.
		if (object.ReferenceEquals(ope1, null))
		{
			return object.ReferenceEquals(ope2, null);
		}
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviVideoFVC07 ope1, CFviVideoFVC07 ope2)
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
		// The argument must be this instance's runtime type or a subclass of it. A derived
		// instance can therefore pass when compared from the base type's side, but not the other
		// way round.
		if (!GetType().IsInstanceOfType(@object))
		{
			return false;
		}
		// An exception of any kind thrown by the base comparison is discarded and the result is
		// false.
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
		// The constant hash cannot disagree with Equals, whatever the base compares.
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
	/// Wrapper shape used by every forwarding member: on CFviException, only ErrorCode is carried
	/// into the new exception along with this member's name. Exceptions of other types are not
	/// caught.
	/// </summary>
	public override void Open(int id, int option)
	{
		try
		{
			base.Open(id, option);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Open");
		}
	}

	/// <summary>
	/// Supplies option 0 to the two-argument base overload.
	/// </summary>
	public override void Open(int id)
	{
		try
		{
			base.Open(id, 0);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Open");
		}
	}

	/// <summary>
	/// Supplies id -1 and option 0.
	/// </summary>
	public override void Open()
	{
		try
		{
			base.Open(-1, 0);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Open");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Close");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::LoadIniFile");
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::DeviceType::get");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::DeviceID::get");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::IsOpen");
		}
	}

	/// <summary>
	/// Both images go to the base unchanged; the single-image and async overloads below follow the
	/// same path.
	/// </summary>
	public override void GrabImageSync(CFviImage image0, CFviImage image1)
	{
		try
		{
			base.GrabImageSync(image0, image1);
		}
		catch (CFviException ex)
		{
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::GrabImageSync");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::GrabImageSync");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::GrabImageASync");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::GrabImageASync");
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::GrabStatus::get");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::GrabWait");
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::InputChannel::get");
			}
		}
		// Setters hand the value unchanged to the base setter; any validation happens there.
		set
		{
			try
			{
				base.InputChannel = value;
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::InputChannel::set");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::SimGrab::get");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::SimGrab::set");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Trigger::get");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Trigger::set");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::ExposureTime::get");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::ExposureTime::set");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::VideoOffset::get");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::VideoOffset::set");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Binarize::get");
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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::Binarize::set");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::ImageSize::get");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::ImageHorz::get");
			}
		}
	}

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
				throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::ImageVert::get");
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
			throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoFVC07::ChangeImageSize");
		}
	}

	/// <summary>
	/// Returns the helper stored at construction; the same instance on every read.
	/// </summary>
	public virtual CFviContinuousGrabFVC07 ContinuousGrab => m_continuous_grab;

	/// <summary>
	/// Builds a new helper on Body with DenyDisposeBody set. An override must return a usable
	/// helper, since the constructor stores whatever comes back.
	/// </summary>
	public virtual CFviContinuousGrabFVC07 CreateContinuousGrab()
	{
		CFviContinuousGrabFVC07 cFviContinuousGrabFVC = new CFviContinuousGrabFVC07(Body);
		cFviContinuousGrabFVC.DenyDisposeBody = true;
		return cFviContinuousGrabFVC;
	}

	public virtual CFviSioFVC07 Sio => m_sio;

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// For true, the release step runs first, and the finally guarantees base.Dispose(true)
		// even though the try returns.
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
		// Only the false case reaches this line.
		base.Dispose(false);
	}

	private void ReleaseManagedResources()
	{
	}
}
