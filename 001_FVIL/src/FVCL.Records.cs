using System;
using System.Runtime.InteropServices;

// Native records of the board objects (the FVCL half of FVIL.Video / FVIL.Dio).
namespace FVCL.Video
{
	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideo
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoFVC05
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoFVC06
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoFVC07
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoFVC08
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoGP440
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoRICE001
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoFHC3312
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVideoFHC3313
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
		/// <summary>Grab-event callback registered by the wrapper.</summary>
		public IntPtr GrabEvent;
	}
}

namespace FVCL.Dio
{
	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDio
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDioFIO01
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
	}

	/// <summary>Native record of a board object.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDioII320
	{
		public FVCL.CFvObject Header;
		/// <summary>Driver handle of the open device (zero when closed).</summary>
		public IntPtr Device;
	}
}
