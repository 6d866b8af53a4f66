/*
 * Holds the native half of an image: a record that pairs an engine root image with a child over a
 * rectangular window. The record also keeps depth, image info and, for an image with no root, the
 * type and channel count that the engine has nowhere to store. The NativeMethods thunks allocate,
 * attach and release the engine images, answer size queries, and run pixel operations one channel
 * at a time through CFviPixelScanner. Failures write a code into the record header's ErrorCode and
 * return false. Any change to the window frees the child so that GetFIEChild rebuilds it. Adopt
 * releases the previous engine images before taking a new root.
 */
using Math = System.Math;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using braderio;
using FVIL;
using FVIL.Data;

namespace FVCL.Data
{
	/// <summary>
	/// Native half of CFviImage: an engine root image (which owns its pixels, or views attached
	/// memory), an engine child over the window, and the depth and info the engine has no field for.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvImage
	{
		public CFvObject Header;
		public IntPtr Root;
		/// <summary>
		/// Built on demand by GetFIEChild from the window fields, and freed by SetWindow, Copy and
		/// ReleaseImage, so it never outlives the window it was built for.
		/// </summary>
		public IntPtr Child;
		/// <summary>
		/// Zero means "use the type's largest depth" (see GetDepth); Copy carries a zero over as it
		/// is.
		/// </summary>
		public int Depth;
		public int ImageInfo;
		public int WinX, WinY, WinW, WinH;
		/// <summary>
		/// Nonzero only after Attach. Detach releases only attached images, and Copy refuses to
		/// resize an attached destination.
		/// </summary>
		public int Attached;
		/// <summary>Type and channels of an empty image (no root).</summary>
		public int EmptyType, EmptyChannels;

		static CFvImage()
		{
			// Freeing the record first frees its engine root and child.
			Record.Register<CFvImage>(release: body => NativeMethods.ReleaseImage((CFvImage*)body));
		}
	}
}

/// <summary>Thunks of the image records (FVCL.Data.CFvImage).</summary>
internal static unsafe partial class NativeMethods
{
	const int ERR_INVALID_PARAMETER = 11;
	const int ERR_INVALID_IMAGETYPE = 16;
	const int ERR_INVALID_IMAGESIZE = 17;
	const int ERR_INVALID_CHANNEL = 18;
	const int ERR_NOT_ALLOCATED = 23;

	/// <summary>Allocates an image record.</summary>
	internal static IntPtr NewImage()
	{
		return FVCL.Record.New<FVCL.Data.CFvImage>();
	}

	/// <summary>
	/// Returns false so callers can write `return Fail(...)`; the code is read back through
	/// GetErrorCode.
	/// </summary>
	static bool Fail(void* obj, int code)
	{
		((FVCL.CFvObject*)obj)->ErrorCode = code;
		return false;
	}

	internal static int GetErrorCode(FVCL.CFvObject* obj) => obj->ErrorCode;

	static bool IsTypeCode(uint type)
	{
		switch ((ImageType)type)
		{
			case ImageType.BIN: case ImageType.UC8: case ImageType.S16: case ImageType.US16:
			case ImageType.I32: case ImageType.UI32: case ImageType.I64: case ImageType.F32:
			case ImageType.D64: case ImageType.RGB24: case ImageType.RGB32:
				return true;
		}
		return false;
	}

	/// <summary>Bits per pixel of a type (0 for an unknown type).</summary>
	internal static uint CalcBpp(uint type)
	{
		switch ((ImageType)type)
		{
			case ImageType.BIN: return 1;
			case ImageType.UC8: return 8;
			case ImageType.S16: case ImageType.US16: return 16;
			case ImageType.I32: case ImageType.UI32: case ImageType.F32: case ImageType.RGB32: return 32;
			case ImageType.I64: case ImageType.D64: return 64;
			case ImageType.RGB24: return 24;
		}
		return 0;
	}

	/// <summary>Largest depth of a type: its bits per element (8 for the colour types).</summary>
	internal static uint CalcDepth(uint type)
	{
		switch ((ImageType)type)
		{
			// The colour types report 8, the depth of one component, not 24 or 32 bits per pixel.
			case ImageType.RGB24: case ImageType.RGB32: return 8;
		}
		return CalcBpp(type);
	}

	internal static ImageInfo DefaultInfo(ImageType type, int ch)
	{
		switch (type)
		{
			case ImageType.UC8: case ImageType.US16: case ImageType.F32:
				// Three channels of UC8, US16 or F32 count as RGB; for example UC8 with 3 channels
				// gives RGB, while S16 with 3 channels falls through to GRAY.
				return ch == 3 ? ImageInfo.RGB : ImageInfo.GRAY;
			case ImageType.RGB24: case ImageType.RGB32:
				return ImageInfo.RGB;
		}
		return ImageInfo.GRAY;
	}

	static void FreeChild(FVCL.Data.CFvImage* img)
	{
		if (img->Child != IntPtr.Zero) api.fnFIE_free_object(new FHANDLE(img->Child));
		img->Child = IntPtr.Zero;
	}

	/// <summary>Frees the engine images of the record (the record itself stays).</summary>
	internal static void ReleaseImage(FVCL.Data.CFvImage* img)
	{
		// The child is made over the root, so it is freed before the root.
		FreeChild(img);
		if (img->Root != IntPtr.Zero) api.fnFIE_free_object(new FHANDLE(img->Root));
		img->Root = IntPtr.Zero;
		img->Attached = 0;
		img->WinX = img->WinY = img->WinW = img->WinH = 0;
	}

	static void Adopt(FVCL.Data.CFvImage* img, FHANDLE root, ImageType type, int ch)
	{
		// ReleaseImage clears Attached and the window. Only WinW and WinH are then set, so the new
		// window starts at (0,0) and covers the whole image.
		ReleaseImage(img);
		img->Root = root;
		img->Depth = (int)CalcDepth((uint)type);
		img->ImageInfo = (int)DefaultInfo(type, ch);
		img->WinW = api.fnFIE_img_get_width(root);
		img->WinH = api.fnFIE_img_get_height(root);
	}

	/// <summary>(Re)allocates the pixels. A zero width or height leaves the image empty.</summary>
	internal static bool SetSize(FVCL.Data.CFvImage* img, int horz, int vert, uint type, int ch, int option)
	{
		if (!IsTypeCode(type)) return Fail(img, ERR_INVALID_IMAGETYPE);
		if (horz < 0 || vert < 0) return Fail(img, ERR_INVALID_IMAGESIZE);
		if (ch < 1 || ch > 16) return Fail(img, ERR_INVALID_CHANNEL);
		if (option != 0 && option != 1) return Fail(img, ERR_INVALID_PARAMETER);
		// Stored even when pixels are allocated, so the image keeps reporting this type and
		// channel count if it later becomes empty.
		img->EmptyType = (int)type;
		img->EmptyChannels = ch;
		// A zero width or height frees the pixels but still records the depth and info of the
		// requested type.
		if (horz == 0 || vert == 0)
		{
			ReleaseImage(img);
			img->Depth = (int)CalcDepth(type);
			img->ImageInfo = (int)DefaultInfo((ImageType)type, ch);
			return true;
		}
		FHANDLE root = api.fnFIE_img_root_alloc((int)type, ch, horz, vert);
		if (root == IntPtr.Zero) return Fail(img, 3);
		Adopt(img, root, (ImageType)type, ch);
		return true;
	}

	/// <summary>Makes the image a view of the given channel buffers (all of one type and geometry).</summary>
	internal static bool Attach(FVCL.Data.CFvImage* img, IntPtr[] adrs, ImageType type, int step, int horz, int vert)
	{
		// The channel count is the number of buffers passed in adrs.
		FHANDLE root = api.fnFIE_img_root_import_alloc(adrs, adrs.Length, (int)type, new IntPtr(step), horz, vert);
		if (root == IntPtr.Zero) return Fail(img, ERR_INVALID_PARAMETER);
		Adopt(img, root, type, adrs.Length);
		// Set after Adopt, because Adopt's ReleaseImage resets Attached to zero.
		img->Attached = 1;
		return true;
	}

	/// <summary>Engine step of a line of the given bytes (words for BIN, bytes for RGB24, pixels otherwise).</summary>
	internal static int StepOf(ImageType type, uint horz_byte)
	{
		// This is the inverse of GetHorzByte. For BIN, 64 bytes give a step of 16 words; for US16,
		// 64 bytes give 32 pixels; for RGB24 the byte count is the step.
		if (type == ImageType.BIN) return (int)(horz_byte / 4);
		if (type == ImageType.RGB24) return (int)horz_byte;
		return (int)(horz_byte / (CalcBpp((uint)type) / 8));
	}

	internal static void Detach(FVCL.Data.CFvImage* img)
	{
		// An image that owns its pixels is left untouched.
		if (img->Attached != 0) ReleaseImage(img);
	}

	internal static int IsAttach(FVCL.Data.CFvImage* img) => img->Attached;

	internal static IntPtr GetFIERoot(FVCL.Data.CFvImage* img) => img->Root;

	/// <summary>The engine child over the window, made on first use.</summary>
	internal static IntPtr GetFIEChild(FVCL.Data.CFvImage* img)
	{
		if (img->Root == IntPtr.Zero) return IntPtr.Zero;
		if (img->Child == IntPtr.Zero)
			img->Child = api.fnFIE_img_child_alloc(new FHANDLE(img->Root), img->WinX, img->WinY, img->WinW, img->WinH);
		return img->Child;
	}

	/// <summary>The handle processing works on: the window's child, or the root when the window is the whole image.</summary>
	internal static IntPtr GetFIE(FVCL.Data.CFvImage* img)
	{
		if (img->Root == IntPtr.Zero) return IntPtr.Zero;
		// A window of 0,0,640,480 on a 640x480 image returns the root itself, and no child is
		// allocated.
		if (img->WinX == 0 && img->WinY == 0 && img->WinW == GetHorzSize(img) && img->WinH == GetVertSize(img))
			return img->Root;
		return GetFIEChild(img);
	}

	internal static uint GetHorzSize(FVCL.Data.CFvImage* img) => img->Root == IntPtr.Zero ? 0u : (uint)api.fnFIE_img_get_width(new FHANDLE(img->Root));
	internal static uint GetVertSize(FVCL.Data.CFvImage* img) => img->Root == IntPtr.Zero ? 0u : (uint)api.fnFIE_img_get_height(new FHANDLE(img->Root));
	/// <summary>
	/// Without a root, the value comes from EmptyChannels, or 1 if it was never set; GetImageType
	/// below falls back the same way to EmptyType or UC8.
	/// </summary>
	internal static uint GetChannel(FVCL.Data.CFvImage* img) => img->Root != IntPtr.Zero ? (uint)api.fnFIE_img_get_channels(new FHANDLE(img->Root)) : img->EmptyChannels != 0 ? (uint)img->EmptyChannels : 1u;
	internal static uint GetImageType(FVCL.Data.CFvImage* img) => img->Root != IntPtr.Zero ? (uint)api.fnFIE_img_get_type(new FHANDLE(img->Root)) : img->EmptyType != 0 ? (uint)img->EmptyType : (uint)ImageType.UC8;
	internal static uint GetDepth(FVCL.Data.CFvImage* img) => img->Depth == 0 ? CalcDepth(GetImageType(img)) : (uint)img->Depth;
	internal static uint GetImageInfo(FVCL.Data.CFvImage* img) => (uint)img->ImageInfo;

	/// <summary>Depth must lie in 1..the type's largest depth.</summary>
	internal static bool SetDepth(FVCL.Data.CFvImage* img, uint depth)
	{
		// The allowed range comes from the current type: US16 accepts 1..16, while RGB24 and RGB32
		// accept 1..8.
		if (depth < 1 || depth > CalcDepth(GetImageType(img))) return Fail(img, ERR_INVALID_PARAMETER);
		img->Depth = (int)depth;
		return true;
	}

	internal static bool SetImageInfo(FVCL.Data.CFvImage* img, uint info)
	{
		if (!Enum.IsDefined(typeof(ImageInfo), (int)info)) return Fail(img, ERR_INVALID_PARAMETER);
		img->ImageInfo = (int)info;
		return true;
	}

	internal static Rectangle GetWindow(FVCL.Data.CFvImage* img) => new Rectangle(img->WinX, img->WinY, img->WinW, img->WinH);

	/// <summary>The window must lie inside the image; a zero width or height means the whole extent.</summary>
	internal static bool SetWindow(FVCL.Data.CFvImage* img, int x, int y, int w, int h)
	{
		// A zero width means up to the right edge: with a width of 640 and x = 100, w becomes 540.
		// On an empty image iw is 0, so the check fails.
		int iw = (int)GetHorzSize(img), ih = (int)GetVertSize(img);
		if (w == 0) w = iw - x;
		if (h == 0) h = ih - y;
		if (x < 0 || y < 0 || w < 1 || h < 1 || x + w > iw || y + h > ih) return Fail(img, ERR_INVALID_IMAGESIZE);
		// The old child no longer matches the new window, so it is dropped here and rebuilt on the
		// next GetFIEChild.
		FreeChild(img);
		img->WinX = x; img->WinY = y; img->WinW = w; img->WinH = h;
		return true;
	}

	/// <summary>Bytes of one line of a channel.</summary>
	internal static uint GetHorzByte(FVCL.Data.CFvImage* img)
	{
		if (img->Root == IntPtr.Zero) return 0;
		FHANDLE h = new FHANDLE(img->Root);
		uint type = (uint)api.fnFIE_img_get_type(h), step = (uint)api.fnFIE_img_get_step(h);
		// BIN steps count 32-bit words, so four bytes per step; RGB24 steps are already bytes.
		if (type == (uint)ImageType.BIN) return step * 4;
		if (type == (uint)ImageType.RGB24) return step;
		return step * CalcBpp(type) / 8;
	}

	/// <summary>
	/// The product of line bytes, height and channels, computed in 64 bits; GetMemSize narrows it
	/// to uint.
	/// </summary>
	internal static ulong GetMemSize64(FVCL.Data.CFvImage* img) => (ulong)GetHorzByte(img) * GetVertSize(img) * GetChannel(img);
	internal static uint GetMemSize(FVCL.Data.CFvImage* img) => (uint)GetMemSize64(img);

	internal static IntPtr GetImageAdrs(FVCL.Data.CFvImage* img, int ch, int x, int y)
	{
		// The scanner covers the whole root, so x and y are image coordinates whatever the window
		// is.
		return GetPixelScanner(img, ch, new Rectangle()).GetImageAdrs(x, y);
	}

	/// <summary>A scanner over one channel of the root, limited to region (zero size: whole).</summary>
	internal static CFviPixelScanner GetPixelScanner(FVCL.Data.CFvImage* img, int ch, Rectangle region)
	{
		// Unlike most thunks here, this one throws instead of setting ErrorCode.
		if (img->Root == IntPtr.Zero) throw new CFviException(ERR_NOT_ALLOCATED, "FVIL::Data::CFviImage::GetPixelScanner");
		CFviPixelScanner scan = new CFviPixelScanner(new FHANDLE(img->Root), ch, region, IntPtr.Zero);
		scan.Depth = (int)GetDepth(img);
		return scan;
	}

	internal static tagRGB32 MakeRGB32(byte r, byte g, byte b, byte a)
	{
		tagRGB32 v; v.R = r; v.G = g; v.B = b; v.A = a;
		return v;
	}

	static bool ForEachChannel(FVCL.Data.CFvImage* img, uint option, int only, Action<CFviPixelScanner, int> op)
	{
		// Option and root are checked first, so an empty image fails with ERR_NOT_ALLOCATED before
		// any callback runs.
		if (option != 0 && option != 1) return Fail(img, ERR_INVALID_PARAMETER);
		if (img->Root == IntPtr.Zero) return Fail(img, ERR_NOT_ALLOCATED);
		int chs = (int)GetChannel(img);
		// option 1 works on the window, option 0 on the whole image.
		Rectangle r = option == 1 ? GetWindow(img) : new Rectangle();
		for (int c = 0; c < chs; c++)
		{
			// A negative `only` selects every channel. Clear passes uint.MaxValue, which the int
			// cast turns into -1.
			if (only >= 0 && c != only) continue;
			op(GetPixelScanner(img, c, r), c);
		}
		return true;
	}

	static void EachPixel(CFviPixelScanner s, Action<int, int> op)
	{
		for (int y = 0; y < s.VertSize; y++)
			for (int x = 0; x < s.HorzSize; x++) op(x, y);
	}

	static bool IsColor(ImageType t) => t == ImageType.RGB24 || t == ImageType.RGB32;

	internal static bool ClearForChannel(FVCL.Data.CFvImage* img, uint ch, double value, uint option)
	{
		return ForEachChannel(img, option, (int)ch, (s, c) =>
		{
			// On colour images the value is clamped to 0..255 and written as grey; for example 300
			// becomes white (255,255,255).
			if (IsColor(s.ImageType)) { int v = (int)Math.Max(0, Math.Min(255, value)); Color col = Color.FromArgb(v, v, v); EachPixel(s, (x, y) => s.SetPixelRGB(x, y, col)); }
			else EachPixel(s, (x, y) => s.SetPixelD64(x, y, value));
		});
	}

	internal static bool Clear(FVCL.Data.CFvImage* img, double value, uint option) => ClearForChannel(img, uint.MaxValue, value, option);

	internal static bool ClearRGBForChannel(FVCL.Data.CFvImage* img, uint ch, tagRGB32 v, uint option)
	{
		ImageType t = (ImageType)GetImageType(img);
		if (!IsColor(t)) return Fail(img, ERR_INVALID_IMAGETYPE);
		// Alpha comes from v.A only for RGB32; RGB24 always gets 255.
		Color col = Color.FromArgb(t == ImageType.RGB32 ? v.A : 255, v.R, v.G, v.B);
		return ForEachChannel(img, option, (int)ch, (s, c) => EachPixel(s, (x, y) => s.SetPixelRGB(x, y, col)));
	}

	internal static bool ClearRGB(FVCL.Data.CFvImage* img, tagRGB32 v, uint option) => ClearRGBForChannel(img, uint.MaxValue, v, option);

	static void TypeRange(ImageType t, int depth, out double min, out double max)
	{
		switch (t)
		{
			// Non-colour ranges: BIN is 0..1, the signed and real types use their own limits, and
			// every other type falls to 0..2^depth-1.
			case ImageType.BIN: min = 0; max = 1; return;
			case ImageType.S16: min = short.MinValue; max = short.MaxValue; return;
			case ImageType.I32: min = int.MinValue; max = int.MaxValue; return;
			case ImageType.I64: min = long.MinValue; max = long.MaxValue; return;
			case ImageType.F32: min = float.MinValue; max = float.MaxValue; return;
			case ImageType.D64: min = double.MinValue; max = double.MaxValue; return;
		}
		// Unsigned range from the depth: UC8 at depth 8 gives 0..255, and US16 at depth 12 gives
		// 0..4095.
		min = 0; max = Math.Pow(2, depth) - 1;
	}

	internal static bool SaturateWithRange(FVCL.Data.CFvImage* img, uint ch, double minval, double maxval, uint option)
	{
		if (minval > maxval) return Fail(img, ERR_INVALID_PARAMETER);
		// A ch of uint.MaxValue becomes -1 here, passes this check, and makes ForEachChannel work
		// on every channel.
		if ((int)ch >= (int)GetChannel(img)) return Fail(img, ERR_INVALID_CHANNEL);
		if (IsColor((ImageType)GetImageType(img))) return Fail(img, ERR_INVALID_IMAGETYPE);
		return ForEachChannel(img, option, (int)ch, (s, c) => EachPixel(s, (x, y) =>
			s.SetPixelD64(x, y, Math.Max(minval, Math.Min(maxval, s.GetPixelD64(x, y))))));
	}

	/// <summary>Clamps every element to 0..2^Depth-1 for unsigned types.</summary>
	internal static bool Saturate(FVCL.Data.CFvImage* img, uint option)
	{
		ImageType t = (ImageType)GetImageType(img);
		// Colour pixels are left as they are, but the no-op pass still runs ForEachChannel's
		// option and root checks and returns their result.
		if (IsColor(t)) return ForEachChannel(img, option, -1, (s, c) => { });
		TypeRange(t, (int)GetDepth(img), out double min, out double max);
		return ForEachChannel(img, option, -1, (s, c) => EachPixel(s, (x, y) =>
			s.SetPixelD64(x, y, Math.Max(min, Math.Min(max, s.GetPixelD64(x, y))))));
	}

	internal static bool Abs(FVCL.Data.CFvImage* img, uint option)
	{
		ImageType t = (ImageType)GetImageType(img);
		if (IsColor(t)) return Fail(img, ERR_INVALID_IMAGETYPE);
		TypeRange(t, (int)GetDepth(img), out double min, out double max);
		return ForEachChannel(img, option, -1, (s, c) => EachPixel(s, (x, y) =>
			s.SetPixelD64(x, y, Math.Min(max, Math.Abs(s.GetPixelD64(x, y))))));
	}

	/// <summary>Unsigned values v become (2^Depth-1)-v, signed and real values -v, colours 255-v.</summary>
	internal static bool Invert(FVCL.Data.CFvImage* img, uint option)
	{
		ImageType t = (ImageType)GetImageType(img);
		// For an unsigned type at depth 8, 200 becomes 55, and BIN swaps 0 and 1; for signed and
		// real types, 5 becomes -5.
		TypeRange(t, (int)GetDepth(img), out double min, out double max);
		return ForEachChannel(img, option, -1, (s, c) => EachPixel(s, (x, y) =>
		{
			if (IsColor(t)) { Color p = s.GetPixelRGB(x, y); s.SetPixelRGB(x, y, Color.FromArgb(p.A, 255 - p.R, 255 - p.G, 255 - p.B)); }
			else if (min == 0) s.SetPixelD64(x, y, max - s.GetPixelD64(x, y));
			else s.SetPixelD64(x, y, Math.Max(min, -s.GetPixelD64(x, y)));
		}));
	}

	/// <summary>Signed values as colours: positive in red, negative in blue, scaled to the depth.</summary>
	internal static bool SignedToRGB(FVCL.Data.CFvImage* img, uint ch, FVCL.Data.CFvImage* dst, int option)
	{
		ImageType t = (ImageType)GetImageType(img);
		if (t != ImageType.S16 && t != ImageType.I32 && t != ImageType.I64) return Fail(img, ERR_INVALID_IMAGETYPE);
		if ((int)ch >= (int)GetChannel(img)) return Fail(img, ERR_INVALID_CHANNEL);
		if (option != 0 && option != 1) return Fail(img, ERR_INVALID_PARAMETER);
		int w = (int)GetHorzSize(img), h = (int)GetVertSize(img);
		// The destination becomes one-channel RGB24 at the source size when it differs; if that
		// fails, the destination's error code is copied to the source.
		if (GetHorzSize(dst) != w || GetVertSize(dst) != h || GetImageType(dst) != (uint)ImageType.RGB24)
			if (!SetSize(dst, w, h, (uint)ImageType.RGB24, 1, 0)) return Fail(img, dst->Header.ErrorCode);
		CFviPixelScanner s = GetPixelScanner(img, (int)ch, new Rectangle()), d = GetPixelScanner(dst, 0, new Rectangle());
		// For S16 at depth 16 the scale is 255/32767, so a magnitude of 32767 maps to 255; the
		// Max(1, …) keeps the exponent at least 1.
		double scale = 255.0 / (Math.Pow(2, Math.Max(1, (int)GetDepth(img) - 1)) - 1);
		EachPixel(s, (x, y) =>
		{
			double v = s.GetPixelD64(x, y);
			int m = (int)Math.Min(255, Math.Abs(v) * scale);
			d.SetPixelRGB(x, y, v >= 0 ? Color.FromArgb(m, 0, 0) : Color.FromArgb(0, 0, m));
		});
		return true;
	}

	/// <summary>Copies pixels, depth and info; the destination takes the source's size and type.</summary>
	internal static bool Copy(FVCL.Data.CFvImage* dst, FVCL.Data.CFvImage* src, uint option)
	{
		if (option != 0 && option != 1) return Fail(dst, ERR_INVALID_PARAMETER);
		// Copying a record onto itself does nothing and succeeds.
		if (dst == src) return true;
		int w = (int)GetHorzSize(src), h = (int)GetVertSize(src), ch = (int)GetChannel(src);
		uint type = GetImageType(src);
		// The destination is reallocated when its geometry, type or channels differ, or when it
		// has no pixels.
		if (GetHorzSize(dst) != w || GetVertSize(dst) != h || GetChannel(dst) != ch || GetImageType(dst) != type || dst->Root == IntPtr.Zero)
		{
			if (dst->Attached != 0) return Fail(dst, ERR_INVALID_IMAGESIZE);
			if (!SetSize(dst, w, h, type, ch, option == 1 ? 1 : 0)) return false;
		}
		// When the source is empty, the destination was already emptied above with the source's
		// type and channels.
		if (src->Root != IntPtr.Zero)
		{
			int st = api.fnFIE_img_copy(new FHANDLE(src->Root), new FHANDLE(dst->Root));
			if (st != 0) return Fail(dst, ERR_INVALID_PARAMETER);
		}
		dst->Depth = src->Depth;
		dst->ImageInfo = src->ImageInfo;
		dst->WinX = src->WinX; dst->WinY = src->WinY; dst->WinW = src->WinW; dst->WinH = src->WinH;
		// The child belonged to the old window, which has just been overwritten.
		FreeChild(dst);
		return true;
	}

	/// <summary>
	/// Copies the pixels of src inside region (a rectangle or a region record) into this image.
	/// OriginMode.Image keeps the image coordinates; NotNeeded places the region at (0,0).
	/// </summary>
	internal static bool Copy(FVCL.Data.CFvImage* dst, FVCL.Data.CFvImage* src, FVCL.CFvObject* region, int origin_mode)
	{
		if (origin_mode != (int)OriginMode.NotNeeded && origin_mode != (int)OriginMode.Image) return Fail(dst, ERR_INVALID_PARAMETER);
		return CopyRegion(dst, src, (IntPtr)region, origin_mode);
	}

	/// <summary>True when the two images differ in size, type, channels, depth, info or any pixel.</summary>
	internal static bool NotEquals(FVCL.Data.CFvImage* a, FVCL.Data.CFvImage* b)
	{
		// The same record is equal to itself. After matching metadata, two empty images are also
		// equal.
		if (a == b) return false;
		if (GetHorzSize(a) != GetHorzSize(b) || GetVertSize(a) != GetVertSize(b) || GetChannel(a) != GetChannel(b)
			|| GetImageType(a) != GetImageType(b) || GetDepth(a) != GetDepth(b) || a->ImageInfo != b->ImageInfo)
			return true;
		if (a->Root == IntPtr.Zero) return false;
		// Binary lines are packed in 32-bit words (most significant bit first).
		int n = GetImageType(a) == (uint)ImageType.BIN ? (int)((GetHorzSize(a) + 31) / 32 * 4) : (int)((CalcBpp(GetImageType(a)) * GetHorzSize(a) + 7) / 8);
		for (int c = 0; c < (int)GetChannel(a); c++)
		{
			CFviPixelScanner sa = GetPixelScanner(a, c, new Rectangle()), sb = GetPixelScanner(b, c, new Rectangle());
			for (int y = 0; y < sa.VertSize; y++)
			{
				byte* pa = (byte*)sa.GetImageAdrs(0, y), pb = (byte*)sb.GetImageAdrs(0, y);
				for (int i = 0; i < n; i++) if (pa[i] != pb[i]) return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Halves round away from zero: 2.5 gives 3 and -2.5 gives -3.
	/// </summary>
	internal static int DoubleToInt(double v) => (int)Math.Round(v, MidpointRounding.AwayFromZero);
}

namespace FVCL
{
	/// <summary>Native half of CFviDataObject: the common header only.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvDataObject
	{
		public CFvObject Header;
	}
}
