// Stands in for the DIO-board driver (FIO01, II320 boards and their vendor DLLs). No board is
// present here: opening one fails with "device not found" (13201), and so does any access.
using System;

namespace FVCL.Dio
{
	internal static class Driver
	{
		/// <summary>Opens a board; returns 0 or the driver's error code.</summary>
		public static int Open(int kind, int id)
		{
			return FVIL.Dio.ErrorCode.NOT_FOUND_DEVICE;
		}

		/// <summary>Checks that a device is open behind the record; returns 0 or the error code.</summary>
		public static int Access(IntPtr body)
		{
			return FVIL.Dio.ErrorCode.NOT_FOUND_DEVICE;
		}
	}
}
