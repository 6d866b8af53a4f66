// Stands in for the capture-board driver (FVC05-08, GP440, RICE001, FHC3312/3313 boards and
// their vendor DLLs). No board is present here: opening one fails with "camera not found"
// (31200), and a handle that no open gave has no device behind it.
using System;

namespace FVCL.Video
{
	internal static class Driver
	{
		/// <summary>Opens a board; returns 0 or the driver's error code.</summary>
		public static int Open(int kind, int id, int option)
		{
			return FVIL.Video.ErrorCode.NOT_FOUND_CAMERA;
		}

		/// <summary>Checks that a device is open behind the record; returns 0 or the error code.</summary>
		public static int Access(IntPtr body)
		{
			return FVIL.Video.ErrorCode.ERR_STATUS;
		}
	}
}
