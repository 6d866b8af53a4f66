/*
 * Renders an image record into a Windows device context and holds the display record's settings.
 * ViewMap turns the control point and magnification into a device origin. FvlDisplay_Draw uses
 * that origin to find the visible source pixels and has MakeBitmap convert only those to 32-bit
 * ARGB, through Channel, Pixel, Level and BlendMask. Draw then fills the background around them
 * with the brush from MakeBrush and stretches the bitmap into place. The magnification, channel,
 * pixel mode, mask and background fields written by the setters are read again on each draw, and
 * FvlDisplay_NewZ gives them their defaults. FvlDisplay_CopyFromClip works in the other direction,
 * filling an image record from the clipboard bitmap.
 */
using System;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using FVCL;
using FVCL.GDI;

namespace FVCL.GDI
{
	using Rectangle = System.Drawing.Rectangle;

	/// <summary>
	/// Image to device mapping shared by the display and its overlays. The control point is the
	/// image point kept at the centre of the view; the scroll offset is clamped so the image
	/// starts at the view's top-left when it fits.
	/// </summary>
	internal static class ViewMap
	{
		/// <summary>
		/// Scroll offset along one axis, in device units. max is how far the magnified image
		/// overhangs the view; the centre point is moved to mid-view and the result clamped to [0,
		/// max]. For example, size 640, mag 2 and view 800 give max 480; a centre of 320 gives
		/// round(640 - 400) = 240, which is in range, while a centre of 600 gives 800, which is
		/// clamped to 480.
		/// </summary>
		static double Scroll(double centre, double mag, double view, double size)
		{
			double max = size * mag - view;
			// max <= 0 covers both an exact fit and a smaller image, so on that axis the control
			// point has no effect.
			if (max <= 0) return 0;
			double v = System.Math.Round(centre * mag - view / 2.0);
			return v < 0 ? 0 : (v > max ? System.Math.Round(max) : v);
		}

		/// <summary>Device position of image point (0,0) (the top-left corner of pixel 0).</summary>
		internal static PointF Origin(RectangleF view, double cx, double cy, Size image, double mag)
		{
			// The origin is the view corner minus the scroll, so with an offset of 240 and
			// view.Left at 0, image point (0,0) is drawn at device x = -240.
			return new PointF((float)(view.Left - Scroll(cx, mag, view.Width, image.Width)),
			                  (float)(view.Top - Scroll(cy, mag, view.Height, image.Height)));
		}

		/// <summary>Device to image; Center puts integer coordinates on pixel centres.</summary>
		internal static PointF DPtoIP(PointF org, double mag, float dx, float dy, bool center)
		{
			// Without center the mapping is plain: image = (device - origin) / mag.
			if (!center) return new PointF((float)((dx - org.X) / mag), (float)((dy - org.Y) / mag));
			// With center, the half-pixel shifts make integer image coordinates land on pixel
			// centres. For example, org 0, mag 2 and device 0.5 give 1.0 / 2 - 0.5 = 0.
			return new PointF((float)((dx + 0.5 - org.X) / mag - 0.5), (float)((dy + 0.5 - org.Y) / mag - 0.5));
		}

		/// <summary>
		/// Exact inverse of DPtoIP: with center, image 0 at org 0 and mag 2 maps to 0.5 * 2 - 0.5 =
		/// 0.5, and DPtoIP maps that back to 0.
		/// </summary>
		internal static PointF IPtoDP(PointF org, double mag, double ix, double iy, bool center)
		{
			if (!center) return new PointF((float)(ix * mag + org.X), (float)(iy * mag + org.Y));
			return new PointF((float)((ix + 0.5) * mag + org.X - 0.5), (float)((iy + 0.5) * mag + org.Y - 0.5));
		}
	}
}

/// <summary>Thunks of the display record (FVCL.GDI.CFvDisplay) and its renderer.</summary>
internal static unsafe partial class NativeMethodsB
{
	/// <summary>
	/// Every display thunk takes the record as void* and reinterprets it here, so p must point to a
	/// CFvDisplay.
	/// </summary>
	static CFvDisplay* D(void* p) { return (CFvDisplay*)p; }

	internal static int CFvObject_GetErrorCode(CFvObject* p) { return p->ErrorCode; }

	internal static bool FvlDisplay_IsAlloc(void* p) { return D(p)->Allocated != 0; }

	/// <summary>
	/// Sets the allocated flag and the default settings. Info.Right and Info.Bottom of 1 make the
	/// first view a one-unit rectangle, and the embedded background brush is stamped with the
	/// CFvGdiBrush class id.
	/// </summary>
	internal static void FvlDisplay_NewZ(void* p, int option)
	{
		CFvDisplay* d = D(p);
		d->Allocated = 1;
		d->Image = null;
		d->Magnification = 1.0;
		d->PixelMode = 0;
		d->DisplayChannel = 0;
		d->BackBufferMode = 1;
		d->ImageWidth = 640; d->ImageHeight = 480;
		d->BkMode = 2;
		d->BkColor = 0x00FFFFFF;
		d->MaskAlpha = 128;
		d->MaskColor0 = 0x000000FF;
		d->MaskColor1 = 0x00FF0000;
		d->Background.Header.ClassId = Record.ClassId<CFvGdiBrush>();
		d->Background.Style = 0;
		d->Background.Color = 0x00000000;
		d->Info.Right = 1; d->Info.Bottom = 1;
	}

	/// <summary>
	/// Drops the image pointer and clears the allocated flag; the image record itself is not
	/// touched.
	/// </summary>
	internal static void FvlDisplay_Dispose(void* p)
	{
		D(p)->Image = null;
		D(p)->Allocated = 0;
	}

	internal static CFvGdiBrush* FvlDisplay_GetWritePtrBackground(void* p) { return &D(p)->Background; }
	internal static void* FvlDisplay_GetWritePtrInfo(void* p) { return &D(p)->Info; }
	internal static void* FvlDisplay_GetWritePtrControlStatus(void* p) { return &D(p)->Control; }

	/// <summary>
	/// The size is taken from the engine handle only when one exists. Attaching null, or an image
	/// without a handle, keeps the previous ImageWidth and ImageHeight.
	/// </summary>
	internal static void FvlDisplay_AttachedImage(void* p, FVCL.Data.CFvImage* image)
	{
		D(p)->Image = image;
		if (image != null)
		{
			braderio.FHANDLE h = Handle(image);
			if (h != IntPtr.Zero)
			{
				D(p)->ImageWidth = braderio.api.fnFIE_img_get_width(h);
				D(p)->ImageHeight = braderio.api.fnFIE_img_get_height(h);
			}
		}
	}

	internal static FVCL.Data.CFvImage* FvlDisplay_AttachedImage(void* p) { return (FVCL.Data.CFvImage*)D(p)->Image; }

	/// <summary>
	/// Negative sizes are refused and zero is accepted. Draw scrolls and clips by this stored size,
	/// not by the attached image's own size.
	/// </summary>
	internal static bool FvlDisplay_SetImageSize(void* p, int w, int h)
	{
		if (w < 0 || h < 0) return false;
		D(p)->ImageWidth = w; D(p)->ImageHeight = h;
		return true;
	}
	internal static Size FvlDisplay_GetImageSize(void* p) { return new Size(D(p)->ImageWidth, D(p)->ImageHeight); }

	internal static double FvlDisplay_GetLatestMagnification(void* p) { return D(p)->Magnification; }
	internal static void FvlDisplay_SetDisplayMagnification(void* p, double v) { D(p)->Magnification = v; }
	internal static bool FvlDisplay_GetHalftoneMode(void* p) { return D(p)->HalftoneMode != 0; }
	internal static void FvlDisplay_SetHalftoneMode(void* p, bool v) { D(p)->HalftoneMode = v ? 1 : 0; }
	internal static int FvlDisplay_GetPixelModeMode(void* p) { return D(p)->PixelMode; }
	internal static bool FvlDisplay_SetPixelMode(void* p, int v)
	{
		// Only values defined in FVIL.GDI.PixelMode are stored; anything else returns false.
		if (!Enum.IsDefined(typeof(FVIL.GDI.PixelMode), v)) return false;
		D(p)->PixelMode = v;
		return true;
	}
	internal static uint FvlDisplay_GetDisplayChannelList(void* p) { return D(p)->DisplayChannel; }
	internal static bool FvlDisplay_SetDisplayChannelList(void* p, uint v)
	{
		// DisplayChannel is capped at 255. MakeBitmap later treats a channel at or above the
		// image's channel count as no channel and paints it black.
		if (v > 255) return false;
		D(p)->DisplayChannel = v;
		return true;
	}
	internal static int FvlDisplay_GetBackBufferMode(void* p) { return D(p)->BackBufferMode; }
	internal static bool FvlDisplay_SetBackBufferMode(void* p, int v)
	{
		if (!Enum.IsDefined(typeof(FVIL.GDI.BackBufferMode), v)) return false;
		D(p)->BackBufferMode = v;
		return true;
	}
	internal static bool FvlDisplay_SetBackDrawSize(void* p, int w, int h)
	{
		if (w < 0 || h < 0) return false;
		D(p)->BackWidth = w; D(p)->BackHeight = h;
		return true;
	}
	internal static Size FvlDisplay_GetBackDrawSize(void* p) { return new Size(D(p)->BackWidth, D(p)->BackHeight); }
	internal static int FvlDisplay_GetBkMode(void* p) { return D(p)->BkMode; }
	internal static void FvlDisplay_SetBkMode(void* p, int v) { D(p)->BkMode = v; }
	internal static uint FvlDisplay_GetBkColor(void* p) { return D(p)->BkColor; }
	internal static void FvlDisplay_SetBkColor(void* p, uint v) { D(p)->BkColor = v; }
	/// <summary>Mask planes of the display: the mask and the essential mask.</summary>
	internal static int FvlDisplay_GetMaskBitCount(void* p) { return 2; }
	internal static byte FvlDisplay_GetMaskAlpha(void* p) { return D(p)->MaskAlpha; }
	internal static void FvlDisplay_SetMaskAlpha(void* p, byte v) { D(p)->MaskAlpha = v; }
	/// <summary>
	/// Plane 0 uses MaskEnable0 and any other plane number uses MaskEnable1; the setter and the
	/// colour accessors below follow the same split.
	/// </summary>
	internal static bool FvlDisplay_IsMaskEnable(void* p, int plane) { return (plane == 0 ? D(p)->MaskEnable0 : D(p)->MaskEnable1) != 0; }
	internal static void FvlDisplay_SetMaskEnable(void* p, int plane, bool v)
	{
		if (plane == 0) D(p)->MaskEnable0 = v ? 1 : 0; else D(p)->MaskEnable1 = v ? 1 : 0;
	}
	internal static uint FvlDisplay_GetMaskColor(void* p, int plane) { return plane == 0 ? D(p)->MaskColor0 : D(p)->MaskColor1; }
	internal static void FvlDisplay_SetMaskColor(void* p, int plane, uint v)
	{
		if (plane == 0) D(p)->MaskColor0 = v; else D(p)->MaskColor1 = v;
	}

	/// <summary>True when the clipboard holds a bitmap.</summary>
	internal static bool FvlDisplay_CheckClip()
	{
		// Any exception from the clipboard call is reported as false rather than thrown.
		try { return System.Windows.Forms.Clipboard.ContainsImage(); }
		catch (Exception) { return false; }
	}

	/// <summary>Engine image the record shows: its child view, or its root.</summary>
	internal static braderio.FHANDLE Handle(FVCL.Data.CFvImage* image)
	{
		if (image == null) return (braderio.FHANDLE)IntPtr.Zero;
		// A non-zero Child handle takes precedence over Root, so a record with a child view shows
		// that view.
		return (braderio.FHANDLE)(image->Child != IntPtr.Zero ? image->Child : image->Root);
	}

	/// <summary>
	/// Red is read from the low byte, green from the next byte and blue from the third; the top
	/// byte is ignored and the colour is opaque.
	/// </summary>
	internal static Color FromColorRef(uint c) { return Color.FromArgb((byte)c, (byte)(c >> 8), (byte)(c >> 16)); }

	/// <summary>A System.Drawing brush for a brush record (null for a hollow brush).</summary>
	internal static Brush MakeBrush(CFvGdiBrush* b, int bkMode, uint bkColor)
	{
		Color fore = FromColorRef(b->Color);
		switch ((FVIL.GDI.BrushStyle)b->Style)
		{
			case FVIL.GDI.BrushStyle.Solid:
				return new SolidBrush(fore);
			case FVIL.GDI.BrushStyle.Hatch:
				{
					System.Drawing.Drawing2D.HatchStyle hs;
					switch ((FVIL.GDI.HatchStyle)b->Hatch)
					{
						case FVIL.GDI.HatchStyle.Vertical: hs = System.Drawing.Drawing2D.HatchStyle.Vertical; break;
						case FVIL.GDI.HatchStyle.FDiagonal: hs = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal; break;
						case FVIL.GDI.HatchStyle.BDiagonal: hs = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal; break;
						case FVIL.GDI.HatchStyle.Cross: hs = System.Drawing.Drawing2D.HatchStyle.Cross; break;
						case FVIL.GDI.HatchStyle.DiagCross: hs = System.Drawing.Drawing2D.HatchStyle.DiagonalCross; break;
						// Hatch values not listed here fall back to Horizontal.
						default: hs = System.Drawing.Drawing2D.HatchStyle.Horizontal; break;
					}
					// The gaps between hatch lines take the background colour only in Opaque mode;
					// otherwise they are transparent.
					Color back = bkMode == (int)FVIL.GDI.BkMode.Opaque ? FromColorRef(bkColor) : Color.Transparent;
					return new HatchBrush(hs, fore, back);
				}
			case FVIL.GDI.BrushStyle.Pattern:
			case FVIL.GDI.BrushStyle.DIBPattern:
				// Pattern is used as an HBITMAP handle, and the temporary Image is disposed once
				// the texture brush is built. A null Pattern, or an exception during conversion,
				// falls back to a solid brush of the colour.
				if (b->Pattern != null)
				{
					try
					{
						using (Image img = Image.FromHbitmap((IntPtr)b->Pattern))
							return new TextureBrush(img);
					}
					catch (Exception) { }
				}
				return new SolidBrush(fore);
			// Every style not listed above gives null, and Draw then paints no background.
			default:
				return null;
		}
	}

	/// <summary>Paints the background and the attached image into the view rectangle.</summary>
	internal static void FvlDisplay_Draw(void* p, IntPtr hdc)
	{
		CFvDisplay* d = D(p);
		// The view rectangle is built from Info's left, top, right and bottom, in device units.
		RectangleF view = RectangleF.FromLTRB((float)d->Info.Left, (float)d->Info.Top, (float)d->Info.Right, (float)d->Info.Bottom);
		using (Graphics g = Graphics.FromHdc(hdc))
		{
			// back starts as the whole view and loses the shown part only when a bitmap was built.
			// If conversion produced nothing, the background fills the whole view.
			Region back = new Region(view);
			RectangleF shown = RectangleF.Empty;
			Bitmap bmp = null;
			RectangleF dst = RectangleF.Empty;
			braderio.FHANDLE h = Handle((FVCL.Data.CFvImage*)d->Image);
			if (h != IntPtr.Zero)
			{
				Size size = new Size(d->ImageWidth, d->ImageHeight);
				double mag = d->Magnification;
				PointF org = ViewMap.Origin(view, d->Control.X, d->Control.Y, size, mag);
				RectangleF img = new RectangleF(org.X, org.Y, (float)(size.Width * mag), (float)(size.Height * mag));
				shown = RectangleF.Intersect(img, view);
				if (shown.Width > 0 && shown.Height > 0)
				{
					// source pixels under the shown part
					int sx = System.Math.Max(0, (int)System.Math.Floor((shown.Left - org.X) / mag));
					// Start positions are floored and end positions ceiled, so a source pixel that
					// is only partly in view is included. For example, org.X -5, mag 2 and
					// shown.Left 0 give sx = floor(2.5) = 2, and dst then starts at -5 + 4 = -1,
					// one unit left of the view.
					int sy = System.Math.Max(0, (int)System.Math.Floor((shown.Top - org.Y) / mag));
					int ex = System.Math.Min(size.Width, (int)System.Math.Ceiling((shown.Right - org.X) / mag));
					int ey = System.Math.Min(size.Height, (int)System.Math.Ceiling((shown.Bottom - org.Y) / mag));
					if (ex > sx && ey > sy)
					{
						bmp = MakeBitmap(d, h, sx, sy, ex - sx, ey - sy);
						// dst covers whole source pixels and can extend past shown; the SetClip
						// below trims the overhang.
						dst = new RectangleF((float)(org.X + sx * mag), (float)(org.Y + sy * mag), (float)((ex - sx) * mag), (float)((ey - sy) * mag));
					}
				}
				if (bmp != null) back.Exclude(shown);
			}
			// A null brush is allowed in a using statement, so a hollow background leaves the
			// region unpainted.
			using (Brush brush = MakeBrush(&d->Background, d->BkMode, d->BkColor))
			{
				if (brush != null) g.FillRegion(brush, back);
			}
			back.Dispose();
			if (bmp != null)
			{
				GraphicsState state = g.Save();
				g.SetClip(shown);
				// Halftone mode selects bilinear smoothing; otherwise each source pixel is drawn
				// as a flat block of mag by mag device units.
				g.InterpolationMode = d->HalftoneMode != 0 ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
				// A half-pixel offset puts source pixel edges on dst's edges when GDI+ samples the
				// stretched bitmap.
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.DrawImage(bmp, dst, new RectangleF(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
				g.Restore(state);
				bmp.Dispose();
			}
		}
	}

	/// <summary>Full-scale value of a pixel: 2^depth - 1, or 255 without a depth.</summary>
	static double FullScale(int depth, int bits)
	{
		// For example, depth 12 gives 4095. With no depth, US16 uses its 16 bits and gives 65535,
		// while UC8, F32 and D64 fall back to 8 bits and give 255.
		if (depth <= 0) depth = bits;
		// The cap at 62 keeps the shift 1L << depth within a long.
		if (depth > 62) depth = 62;
		return (1L << depth) - 1;
	}

	static byte Level(double v, double full)
	{
		// Scales to 0-255 and rounds: with full at 65535, v = 32768 gives 127.50, which rounds to
		// 128.
		double n = v * 255.0 / full;
		// Because the test is written as !(n > 0), negative values, zero and NaN all give 0.
		if (!(n > 0)) return 0;
		return n >= 255 ? (byte)255 : (byte)(n + 0.5);
	}

	/// <summary>Reads one pixel of a channel (at a, bit offset for BIN) as a level 0-255.</summary>
	static byte Pixel(byte* a, int bit, int type, long step, int x, int y, double full)
	{
		switch ((FVIL.ImageType)type)
		{
			case FVIL.ImageType.BIN:
				{
					// For BIN, step counts 32-bit words per row, and bits are read from the most
					// significant bit of each word; n adds the channel's bit offset to x. For
					// example, bit 0 and x 33 read word 1 at shift 31 - 1 = 30.
					long n = bit + x;
					uint word = ((uint*)a)[y * step + (n >> 5)];
					return ((word >> (31 - (int)(n & 31))) & 1) != 0 ? (byte)255 : (byte)0;
				}
			// UC8 is returned as is, without Level, so depth does not scale it.
			case FVIL.ImageType.UC8: return a[y * step + x];
			// For the other types, step counts elements of that type, so the pointer is cast
			// before indexing.
			case FVIL.ImageType.S16: return Level(((short*)a)[y * step + x], full);
			case FVIL.ImageType.US16: return Level(((ushort*)a)[y * step + x], full);
			case FVIL.ImageType.I32: return Level(((int*)a)[y * step + x], full);
			case FVIL.ImageType.UI32: return Level(((uint*)a)[y * step + x], full);
			case FVIL.ImageType.I64: return Level(((long*)a)[y * step + x], full);
			case FVIL.ImageType.F32: return Level(((float*)a)[y * step + x], full);
			case FVIL.ImageType.D64: return Level(((double*)a)[y * step + x], full);
		}
		// Types not listed, including the RGB types, read as 0; MakeBitmap handles the RGB types
		// in a separate branch.
		return 0;
	}

	/// <summary>Address of pixel (0,0) of a channel and, for BIN, its bit offset.</summary>
	static byte* Channel(braderio.FHANDLE h, int type, int ch, out int bit)
	{
		bit = 0;
		// Non-binary channels need only an address; binary channels also need the starting bit
		// within the first word.
		if (type != (int)FVIL.ImageType.BIN) return (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, ch);
		IntPtr adrs = IntPtr.Zero;
		braderio.api.fnFIE_img_get_ch_binadrs(h, ch, ref adrs, ref bit);
		return (byte*)adrs;
	}

	static int Bits(int type)
	{
		switch ((FVIL.ImageType)type)
		{
			case FVIL.ImageType.BIN: return 1;
			// These counts set the full scale when a record has no depth. The sign bit is left out
			// for signed types, and I64 stops at 62 to match FullScale's cap.
			case FVIL.ImageType.S16: return 15;
			case FVIL.ImageType.US16: return 16;
			case FVIL.ImageType.I32: return 31;
			case FVIL.ImageType.UI32: return 32;
			case FVIL.ImageType.I64: return 62;
			default: return 8;
		}
	}

	/// <summary>Blends the enabled mask planes of an attached pattern in their colours at MaskAlpha.</summary>
	static void BlendMask(CFvDisplay* d, BitmapData bd, int x0, int y0, int w, int hgt)
	{
		// Only a CFvPattern record carries mask data; any other image, or both planes switched
		// off, leaves the bitmap unchanged.
		if (!Record.Is<FVCL.Data.CFvPattern>((IntPtr)d->Image) || (d->MaskEnable0 == 0 && d->MaskEnable1 == 0)) return;
		FVCL.Data.CFvPattern* p = (FVCL.Data.CFvPattern*)d->Image;
		if (p->Mask == null) return;
		int a = d->MaskAlpha;
		// Both loops also stop at the mask's own height and width, so a mask smaller than the
		// image leaves the rest of the image unblended.
		for (int y = 0; y < hgt && y0 + y < p->MaskHeight; y++)
		{
			uint* row = (uint*)((byte*)bd.Scan0 + (long)y * bd.Stride);
			// The mask holds one byte per pixel, with MaskWidth bytes per row.
			byte* m = p->Mask + (long)(y0 + y) * p->MaskWidth;
			for (int x = 0; x < w && x0 + x < p->MaskWidth; x++)
			{
				int bits = m[x0 + x];
				uint c;
				// Plane 1 (bit value 2) takes priority over plane 0 (bit value 1) when both bits
				// are set and both planes are enabled.
				if ((bits & 2) != 0 && d->MaskEnable1 != 0) c = d->MaskColor1;
				else if ((bits & 1) != 0 && d->MaskEnable0 != 0) c = d->MaskColor0;
				else continue;
				uint v = row[x];
				int r = (int)((v >> 16) & 255), g = (int)((v >> 8) & 255), b = (int)(v & 255);
				// Linear blend toward the mask colour, read with red in the low byte. For example,
				// r of 0 blended toward red 255 at alpha 128 gives 0 + 255 * 128 / 255 = 128.
				r += ((int)(c & 255) - r) * a / 255;
				g += ((int)((c >> 8) & 255) - g) * a / 255;
				b += ((int)((c >> 16) & 255) - b) * a / 255;
				// Alpha is forced to opaque and the result is repacked as ARGB.
				row[x] = 0xFF000000u | ((uint)r << 16) | ((uint)g << 8) | (uint)b;
			}
		}
	}

	/// <summary>Builds a 32-bit bitmap of the image part (x, y, w, h) as the display shows it.</summary>
	internal static Bitmap MakeBitmap(CFvDisplay* d, braderio.FHANDLE h, int x0, int y0, int w, int hgt)
	{
		int type = braderio.api.fnFIE_img_get_type(h);
		int channels = braderio.api.fnFIE_img_get_channels(h);
		long step = (long)braderio.api.fnFIE_img_get_step(h);
		FVCL.Data.CFvImage* rec = (FVCL.Data.CFvImage*)d->Image;
		// A null record gives depth 0, so the type's bit count sets the full scale.
		double full = FullScale(rec == null ? 0 : rec->Depth, Bits(type));
		int ch = (int)d->DisplayChannel;
		bool color = type == (int)FVIL.ImageType.RGB24 || type == (int)FVIL.ImageType.RGB32;
		// With Packing mode and a three-channel non-RGB image, channels 0, 1 and 2 become red,
		// green and blue, and DisplayChannel is ignored.
		bool merge = !color && channels == 3 && d->PixelMode == (int)FVIL.GDI.PixelMode.Packing;
		Bitmap bmp = new Bitmap(w, hgt, PixelFormat.Format32bppArgb);
		// An out-of-range channel becomes -1. The row loop then paints opaque black, even for RGB
		// types, because the colour branch also needs ch >= 0.
		if (!merge && ch >= channels) ch = -1;
		int bit0 = 0, bit1 = 0, bit2 = 0;
		byte* a0 = null, a1 = null, a2 = null;
		if (merge) { a0 = Channel(h, type, 0, out bit0); a1 = Channel(h, type, 1, out bit1); a2 = Channel(h, type, 2, out bit2); }
		else if (ch >= 0) a0 = Channel(h, type, ch, out bit0);
		BitmapData bd = bmp.LockBits(new Rectangle(0, 0, w, hgt), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		try
		{
			for (int y = 0; y < hgt; y++)
			{
				uint* row = (uint*)((byte*)bd.Scan0 + (long)y * bd.Stride);
				int iy = y0 + y;
				if (color && ch >= 0)
				{
					byte* a = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, ch);
					int bpp = type == (int)FVIL.ImageType.RGB24 ? 3 : 4;
					// RGB24 rows are step bytes long while RGB32 rows are step four-byte units,
					// which is why the row widths differ. Bytes 2, 1 and 0 of each pixel fill red,
					// green and blue.
					long rowBytes = type == (int)FVIL.ImageType.RGB24 ? step : step * 4;
					for (int x = 0; x < w; x++)
					{
						byte* px = a + iy * rowBytes + (long)(x0 + x) * bpp;
						row[x] = 0xFF000000u | ((uint)px[2] << 16) | ((uint)px[1] << 8) | px[0];
					}
				}
				else if (merge)
				{
					for (int x = 0; x < w; x++)
					{
						uint r = Pixel(a0, bit0, type, step, x0 + x, iy, full);
						uint gg = Pixel(a1, bit1, type, step, x0 + x, iy, full);
						uint b = Pixel(a2, bit2, type, step, x0 + x, iy, full);
						row[x] = 0xFF000000u | (r << 16) | (gg << 8) | b;
					}
				}
				else if (ch >= 0)
				{
					for (int x = 0; x < w; x++)
					{
						uint v = Pixel(a0, bit0, type, step, x0 + x, iy, full);
						row[x] = 0xFF000000u | (v << 16) | (v << 8) | v;
					}
				}
				else
				{
					// With no usable channel, every pixel is opaque black.
					for (int x = 0; x < w; x++) row[x] = 0xFF000000u;
				}
			}
			// Masks are blended after every row is converted, while the bits are still locked.
			BlendMask(d, bd, x0, y0, w, hgt);
		}
		finally
		{
			// The unlock runs even if conversion throws. The caller owns the returned bitmap and
			// must dispose it, as Draw does.
			bmp.UnlockBits(bd);
		}
		return bmp;
	}
}

internal static unsafe partial class NativeMethodsB
{
	/// <summary>Copies the clipboard bitmap into image as RGB24.</summary>
	internal static bool FvlDisplay_CopyFromClip(void* p, FVCL.Data.CFvImage* image)
	{
		Image clip = null;
		try { clip = System.Windows.Forms.Clipboard.GetImage(); }
		catch (Exception) { }
		if (clip == null)
		{
			// No clipboard image, or an exception while reading it, sets INVALID_DATA on the
			// display record and returns false.
			D(p)->Header.ErrorCode = FVIL.ErrorCode.INVALID_DATA;
			return false;
		}
		using (Bitmap bmp = new Bitmap(clip))
		{
			// image is resized to a single RGB24 channel of the clipboard bitmap's size; if that
			// fails, the image's own error code is copied onto the display record.
			if (!NativeMethods.SetSize(image, bmp.Width, bmp.Height, (uint)FVIL.ImageType.RGB24, 1, 0))
			{
				D(p)->Header.ErrorCode = image->Header.ErrorCode;
				return false;
			}
			braderio.FHANDLE h = Handle(image);
			byte* dst = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0);
			long step = (long)braderio.api.fnFIE_img_get_step(h);
			// Locking as 24bpp RGB gives rows of width * 3 bytes plus padding. Only width * 3
			// bytes per row are copied, with step passed as the destination row capacity.
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			for (int y = 0; y < bmp.Height; y++)
				Buffer.MemoryCopy((byte*)bd.Scan0 + (long)y * bd.Stride, dst + y * step, step, bmp.Width * 3L);
			bmp.UnlockBits(bd);
		}
		clip.Dispose();
		return true;
	}
}
