/*
 * Holds the per-format settings of image file records as sequential native structs. Each format
 * struct begins with the shared CFvImageFile, so a pointer to any of them can be read as the
 * shared part. The thunks allocate a record stamped with a process-wide default pixel mode, then
 * read and write single fields. A setter returns false and leaves the field unchanged when a value
 * is out of range or not a defined enum member. The default pixel mode is copied into a record
 * only when it is allocated, so changing it later leaves existing records as they are.
 */
using System;
using System.Runtime.InteropServices;
using FVIL;

namespace FVCL.File
{
	/// <summary>Native half of CFviImageFile: the settings every format shares.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvImageFile
	{
		public CFvObject Header;
		/// <summary>
		/// Stored as the int value of a PixelMode member; the setters below accept only defined
		/// members.
		/// </summary>
		public int PixelMode;
		public int Reserved;
		/// <summary>Line being read or written, handed to the scan-line handler.</summary>
		public IntPtr LineBuffer;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvImageFileBmp { public CFvImageFile Base; public int TopDownScan; }

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvImageFileJpg { public CFvImageFile Base; public int Quality; }

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvImageFilePng { public CFvImageFile Base; public int CompressionLevel; }

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvImageFileTiff { public CFvImageFile Base; public int CompressionMode; public int CompressionLevel; public int Quality; }

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvImageFileRaw { public CFvImageFile Base; public int TopDownScan; }
}

/// <summary>Thunks of the image file records.</summary>
internal static unsafe partial class FviCLmaster
{
	/// <summary>
	/// Process-wide default that New copies into each record it allocates; it starts at
	/// PixelMode.Auto.
	/// </summary>
	static int s_DefaultPixelMode = (int)PixelMode.Auto;

	/// <summary>Allocates a file record of type T with the default pixel mode.</summary>
	internal static IntPtr New<T>() where T : unmanaged
	{
		// The cast that follows reads T as CFvImageFile, which holds only because each format
		// record's first field is that struct, so T must be one of them.
		IntPtr p = FVCL.Record.New<T>();
		((FVCL.File.CFvImageFile*)p)->PixelMode = s_DefaultPixelMode;
		return p;
	}

	internal static int FviFvFile_DefaultPixelMode_get() => s_DefaultPixelMode;
	internal static void FviFvFile_DefaultPixelMode_set_PixelMode(int value)
	{
		// An undefined value is dropped without any signal, unlike the per-record setter, which
		// reports it by returning false.
		if (Enum.IsDefined(typeof(PixelMode), value)) s_DefaultPixelMode = value;
	}

	internal static int FviFvFile_PixelMode_get_CFvImageFile(FVCL.File.CFvImageFile* p) => p->PixelMode;
	internal static bool FviFvFile_PixelMode_set_CFvImageFile_PixelMode(FVCL.File.CFvImageFile* p, int value)
	{
		if (!Enum.IsDefined(typeof(PixelMode), value)) return false;
		p->PixelMode = value;
		return true;
	}

	internal static IntPtr FviFvFile_LineBuffer_get_CFvImageFile(FVCL.File.CFvImageFile* p) => p->LineBuffer;

	/// <summary>
	/// Any nonzero int reads as true; the setter stores exactly 1 or 0.
	/// </summary>
	internal static bool FviFvFile_TopDownScan_get_CFvImageFileBmp(FVCL.File.CFvImageFileBmp* p) => p->TopDownScan != 0;
	internal static bool FviFvFile_TopDownScan_set_CFvImageFileBmp_BOOL(FVCL.File.CFvImageFileBmp* p, bool value) { p->TopDownScan = value ? 1 : 0; return true; }

	/// <summary>JPEG quality 0..100.</summary>
	internal static int FviFvFile_Quality_get_CFvImageFileJpg(FVCL.File.CFvImageFileJpg* p) => p->Quality;
	internal static bool FviFvFile_Quality_set_CFvImageFileJpg_INT(FVCL.File.CFvImageFileJpg* p, int value)
	{
		// Bounds are inclusive: 0 and 100 are stored, while 101 returns false and keeps the
		// previous quality.
		if (value < 0 || value > 100) return false;
		p->Quality = value;
		return true;
	}

	/// <summary>PNG compression level 0..9.</summary>
	internal static int FviFvFile_CompressionLevel_get_CFvImageFilePng(FVCL.File.CFvImageFilePng* p) => p->CompressionLevel;
	internal static bool FviFvFile_CompressionLevel_set_CFvImageFilePng_INT(FVCL.File.CFvImageFilePng* p, int value)
	{
		// Bounds are inclusive, so 9 is stored and 10 returns false with the old level kept.
		if (value < 0 || value > 9) return false;
		p->CompressionLevel = value;
		return true;
	}
}

internal unsafe partial class Module1
{
	// CFviImageFileRaw.TopDownScan
	internal static bool GetTopDownScan(FVCL.File.CFvImageFileRaw* p) => p->TopDownScan != 0;
	internal static bool SetTopDownScan(FVCL.File.CFvImageFileRaw* p, bool value) { p->TopDownScan = value ? 1 : 0; return true; }

	// CFviImageFileTiff.CompressionMode
	internal static int GetCompressionMode(FVCL.File.CFvImageFileTiff* p) => p->CompressionMode;
	internal static bool SetCompressionMode(FVCL.File.CFvImageFileTiff* p, int value)
	{
		// Accepts only defined TiffCompressionMode members; any other int returns false and the
		// stored mode stays as it was.
		if (!Enum.IsDefined(typeof(FVIL.File.TiffCompressionMode), value)) return false;
		p->CompressionMode = value;
		return true;
	}

	// CFviImageFileTiff.CompressionLevel (0..9)
	internal static int GetCompressionLevel(FVCL.File.CFvImageFileTiff* p) => p->CompressionLevel;
	internal static bool SetCompressionLevel(FVCL.File.CFvImageFileTiff* p, int value)
	{
		if (value < 0 || value > 9) return false;
		p->CompressionLevel = value;
		return true;
	}

	// CFviImageFileTiff.Quality (0..100)
	internal static int GetQuality(FVCL.File.CFvImageFileTiff* p) => p->Quality;
	internal static bool SetQuality(FVCL.File.CFvImageFileTiff* p, int value)
	{
		if (value < 0 || value > 100) return false;
		p->Quality = value;
		return true;
	}
}
