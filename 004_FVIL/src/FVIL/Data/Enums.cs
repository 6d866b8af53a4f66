using System;

namespace FVIL
{
	/// <summary>
	/// Pixel type of an image. The codes are the engine's f_imgtype values; the other names used
	/// in the library are aliases of the same codes.
	/// </summary>
	public enum ImageType
	{
		BIN = 1,
		UC8 = 2,
		S16 = 3,
		US16 = 4,
		D64 = 5,
		RGB32 = 6,
		I32 = 7,
		UI32 = 8,
		I64 = 9,
		F32 = 11,
		RGB24 = 12,

		BIT = BIN,
		UCHAR = UC8,
		SHORT = S16,
		USHORT = US16,
		INT = I32,
		UINT = UI32,
		FLOAT = F32,
		DOUBLE = D64,

		Gray = BIN,
		GrayU8 = UC8,
		GrayU16 = US16,
		GrayU32 = UI32,
		GrayS16 = S16,
		GrayS32 = I32,
		GrayS64 = I64,
		GrayF32 = F32,
		GrayF64 = D64,
		RGB = RGB24,
		RGBA = RGB32,

		BINARY = BIN,
		UINT_8 = UC8,
		UINT_16 = US16,
		UINT_32 = UI32,
		INT_16 = S16,
		INT_32 = I32,
		INT_64 = I64,

		IL_GRAY = UC8,
		IL_GRAYS = S16,
		IL_SHORT_LABEL = US16,
		IL_GRAYI = I32,
		IL_LABEL = UI32,
		IL_GRAYF = F32,
		IL_RBG = RGB24,
		IL_COLOR = RGB32,
		// Types the engine has no code for.
		IL_COLORS = 13,
		IL_COLORF = 14,
		IL_RBGF = 15,
		INT_8 = 16,
		FCOMPLEX = 17,
		RGB555 = 18,
		RGB565 = 19,
	}

	/// <summary>How the channels of an image are to be read.</summary>
	public enum ImageInfo
	{
		GRAY = 0,
		RGB = 1,
		PLANE = 2,
		INTER = 3,
		NONE = 4,
		NEGATIVE = 5,
		RGB_INTERLEAVED = 6,
		RGB_BAYER_R_FIRST = 7,
		RGB_ARRAY = 8,
		YUV_422_INTERLEAVED = 9,
		LABALPHA = 10,
		TOP_DOWN = 11,
		COMPLEX_REAL_IMAGINARY = 12,
		COMPLEX_MAG_PHASE = 13,
		COMPLEX_POLAR = 14,
	}

	/// <summary>Pixel form an image file is loaded into.</summary>
	public enum PixelMode
	{
		/// <summary>The file's own form: 8/16-bit gray, RGB24, or RGB32 with alpha.</summary>
		Auto = 0,
		/// <summary>8-bit pixels: gray files as one UC8 channel, colour files as three (R, G, B).</summary>
		UCHAR = 1,
	}

	/// <summary>Where the copy region is placed in the destination.</summary>
	public enum OriginMode
	{
		NotNeeded = 0,
		Image = 1,
	}

	/// <summary>Bit order of binary pixels in a line.</summary>
	public enum BinaryFormat
	{
		DwordOrder = 0,
		ByteOrder = 1,
	}

	/// <summary>Marks the value and data objects.</summary>
	public interface IFviDataObject
	{
	}

	/// <summary>Marks objects that are saved to and loaded from files.</summary>
	public interface IFviFileAccess
	{
	}

	/// <summary>Marks the typed arrays.</summary>
	public interface IFviArray
	{
	}
}

namespace FVIL.Data
{
	/// <summary>A colour value as the image clears take it.</summary>
	public struct tagRGB32
	{
		public byte B;
		public byte G;
		public byte R;
		public byte A;
	}
}

namespace FVIL.File
{
	/// <summary>Compression of a TIFF file.</summary>
	public enum TiffCompressionMode
	{
		None = 0,
		LZW = 1,
		PackBits = 2,
	}

	/// <summary>Called for each line while a file is read or written; false stops.</summary>
	public delegate bool ScanLineDelegate(object param, IntPtr line);
}
