namespace FVIL.Imaging
{
	/// <summary>Error names the FVC05/FVC06 grabber threads throw (FVIL error codes).</summary>
	internal static class CFviErrorCode
	{
		public const int PARAM2_INVALID = FVIL.ErrorCode.INVALID_PARAMETER;
		public const int ACCESS_DENIED = FVIL.ErrorCode.FAILED_TO_ACCESS;
		public const int VIDEO_OPERATION_BADSTATE = FVIL.Video.ErrorCode.ERR_STATUS;
		public const int VIDEO_CONTINUOUS_GRAB_BADSTATE = FVIL.Video.ErrorCode.ERR_STATUS;
		public const int VIDEO_BADOPERATION = FVIL.ErrorCode.NOT_SUPPORTED;
	}

	/// <summary>Error names the FVC07/FVC08 grabber threads throw (FVIL error codes).</summary>
	internal enum EFviException
	{
		EFVILFORMS_ARGINCORRECT = FVIL.ErrorCode.INVALID_PARAMETER,
		EFVILFORMS_ARGUNDER = FVIL.ErrorCode.INVALID_PARAMETER,
		EFVILFORMS_GRABBERBUSY = FVIL.Video.ErrorCode.NOW_CAPTURING,
		EFVILFORMS_NOTCONTROL = FVIL.ErrorCode.INVALID_OBJECT,
		EFVILFORMS_CMNDUNRESOLVED = FVIL.ErrorCode.NOT_SUPPORTED,
		EFVILDEVICE_ALREADYGRAB = FVIL.Video.ErrorCode.NOW_CAPTURING,
		EFVILDEVICE_HAVENOTIMAGE = FVIL.ErrorCode.HAVE_NOT_IMAGE,
	}

	/// <summary>GrabStatus values the FHC grabber threads test.</summary>
	internal static class EVideoGrabStatus
	{
		public const int VIDEO_GRAB_STATUS_IDLING = FVIL.Video.CFviVideo.STATUS_READY;
	}
}
