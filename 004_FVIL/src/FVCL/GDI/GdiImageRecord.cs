/*
 * Keeps a device-independent bitmap in a native record and moves pixels between it, engine images
 * and System.Drawing. Set_Size allocates the zeroed pixel buffer that Release frees. Copy fills
 * that buffer from an engine image, and Copy_Back writes it into an attached one. Open_Hdc turns
 * the pixels into a 32-bit ARGB Bitmap with a device context and records both in a table keyed by
 * the record address. Close_Hdc must follow on the same record: it ends the drawing, converts the
 * drawn pixels back into the record's format and, when an engine image is attached, copies them
 * into it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FVCL.GDI
{
	using Rectangle = System.Drawing.Rectangle;

	/// <summary>
	/// A device-independent bitmap figure: top-down rows of HorzByte bytes (rows padded to 4
	/// bytes), 1, 8, 24 or 32 bits a pixel; or an engine image attached for drawing.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGdiImage
	{
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint Position;
		public int Width;
		public int Height;
		public int Bpp;
		public int StretchWidth;
		public int StretchHeight;
		public uint RasterOperation;
		public byte Alpha;
		public byte AlphaFormat;
		public int Halftone;
		public int Scaling;
		/// <summary>
		/// Owned by the record: allocated in Set_Size, freed in Release. Null until a size is set,
		/// and also when width or height is zero.
		/// </summary>
		public byte* Pixels;
		/// <summary>
		/// Engine image drawn through Open_Hdc and Close_Hdc; Release does not free it, and Detach
		/// only clears the pointer.
		/// </summary>
		public FVCL.Data.CFvImage* Attached;

		internal static void Release(IntPtr body)
		{
			CFvGdiImage* p = (CFvGdiImage*)body;
			if (p->Pixels != null) Marshal.FreeHGlobal((IntPtr)p->Pixels);
			p->Pixels = null;
			global::Module1.GdiFigureRelease(body);
		}

		/// <summary>The record's native functions.</summary>
		internal static class Function
		{
			/// <summary>
			/// Bitmap and Graphics behind each open device context, keyed by the record address;
			/// every access is under a lock on the dictionary, and an entry lives from Open_Hdc
			/// until Close_Hdc removes it.
			/// </summary>
			static readonly Dictionary<IntPtr, KeyValuePair<Bitmap, Graphics>> s_Hdc = new Dictionary<IntPtr, KeyValuePair<Bitmap, Graphics>>();

			/// <summary>
			/// Row length in bytes rounded up to whole 32-bit words: width 10 at 24 bpp is 240
			/// bits, (240 + 31) / 32 = 8 words, so 32 bytes; width 10 at 1 bpp gives 4 bytes.
			/// </summary>
			static uint Stride(int width, int bpp) { return (uint)(((width * bpp + 31) / 32) * 4); }

			/// <summary>
			/// Rejects a negative size or any depth but 1, 8, 24 or 32 with false before touching
			/// the record; on success the old pixels are discarded, not kept or scaled.
			/// </summary>
			internal static bool Set_Size(CFvGdiImage* p, int width, int height, int bpp)
			{
				if (width < 0 || height < 0 || (bpp != 1 && bpp != 8 && bpp != 24 && bpp != 32)) return false;
				if (p->Pixels != null) Marshal.FreeHGlobal((IntPtr)p->Pixels);
				p->Pixels = null;
				// A zero width or height gives size 0, leaving Pixels null while Width, Height and
				// Bpp are still stored.
				long size = Stride(width, bpp) * height;
				if (size > 0)
				{
					p->Pixels = (byte*)Marshal.AllocHGlobal(new IntPtr(size));
					for (long i = 0; i < size; i++) p->Pixels[i] = 0;
				}
				p->Width = width; p->Height = height; p->Bpp = bpp;
				// A zero Alpha or RasterOperation counts as unset and becomes opaque and SrcCopy;
				// values set earlier survive a resize.
				if (p->Alpha == 0) p->Alpha = 255;
				if (p->RasterOperation == 0) p->RasterOperation = (uint)FVIL.GDI.RasterOperation.SrcCopy;
				return true;
			}

			internal static void* Get_Address(CFvGdiImage* p, int x, int y)
			{
				if (p->Pixels == null) return null;
				// x * Bpp / 8 is the byte holding the pixel: x = 10 is byte 30 of the row at 24
				// bpp, and byte 1 at 1 bpp, where the caller still has to pick bit 2 from the top.
				return p->Pixels + y * Stride(p->Width, p->Bpp) + (long)x * p->Bpp / 8;
			}
			internal static void* Load_Image_Memory(CFvGdiImage* p) { return p->Pixels; }
			internal static uint Get_Horz_Size(CFvGdiImage* p) { return (uint)p->Width; }
			internal static uint Get_Vert_Size(CFvGdiImage* p) { return (uint)p->Height; }
			internal static uint Get_Bpp(CFvGdiImage* p) { return (uint)p->Bpp; }
			internal static uint Get_Horz_Byte(CFvGdiImage* p) { return Stride(p->Width, p->Bpp); }
			internal static uint Get_Mem_Size(CFvGdiImage* p) { return Stride(p->Width, p->Bpp) * (uint)p->Height; }
			internal static uint Get_Stretch_Horz_Size(CFvGdiImage* p) { return (uint)p->StretchWidth; }
			internal static void Set_Stretch_Horz_Size(CFvGdiImage* p, uint v) { p->StretchWidth = (int)v; }
			internal static uint Get_Stretch_Vert_Size(CFvGdiImage* p) { return (uint)p->StretchHeight; }
			internal static void Set_Stretch_Vert_Size(CFvGdiImage* p, uint v) { p->StretchHeight = (int)v; }
			internal static uint Get_Raster_Operation(CFvGdiImage* p) { return p->RasterOperation; }
			internal static void Set_Raster_Operation(CFvGdiImage* p, uint v) { p->RasterOperation = v; }
			internal static byte Get_Alpha(CFvGdiImage* p) { return p->Alpha; }
			internal static void Set_Alpha(CFvGdiImage* p, byte v) { p->Alpha = v; }
			internal static byte Get_Alpha_Format(CFvGdiImage* p) { return p->AlphaFormat; }
			/// <summary>0: no per-pixel alpha; 1: 32-bit pixels carry alpha (AC_SRC_ALPHA).</summary>
			internal static bool Set_Alpha_Format(CFvGdiImage* p, byte v)
			{
				// Any value above 1 is refused and leaves the format unchanged.
				if (v > 1) return false;
				p->AlphaFormat = v;
				return true;
			}
			internal static bool Get_Halftone_Mode(CFvGdiImage* p) { return p->Halftone != 0; }
			internal static void Set_Halftone_Mode(CFvGdiImage* p, bool v) { p->Halftone = v ? 1 : 0; }
			internal static bool Is_Scaling(CFvGdiImage* p) { return p->Scaling != 0; }
			internal static void Set_Scaling(CFvGdiImage* p, bool v) { p->Scaling = v ? 1 : 0; }

			/// <summary>
			/// Only stores the pointer; pixels move later in Open_Hdc and Close_Hdc.
			/// </summary>
			internal static bool Attach(CFvGdiImage* p, FVCL.Data.CFvImage* image)
			{
				if (!Check_Validity(image)) return false;
				p->Attached = image;
				return true;
			}
			internal static void Detach(CFvGdiImage* p) { p->Attached = null; }
			internal static bool Is_Attach(CFvGdiImage* p) { return p->Attached != null; }

			/// <summary>True when the image has an engine image with pixels.</summary>
			internal static bool Check_Validity(FVCL.Data.CFvImage* image)
			{
				braderio.FHANDLE h = NativeMethodsB.Handle(image);
				// The zero-handle test comes first, so the size queries are not made on an empty
				// handle.
				return h != IntPtr.Zero && braderio.api.fnFIE_img_get_width(h) > 0 && braderio.api.fnFIE_img_get_height(h) > 0;
			}

			/// <summary>Address of pixel (0,0) of the first channel of an engine image.</summary>
			internal static void* Image_Address(FVCL.Data.CFvImage* image)
			{
				braderio.FHANDLE h = NativeMethodsB.Handle(image);
				if (h == IntPtr.Zero) return null;
				// Binary images report a word address plus a bit offset; only the address is
				// returned and the offset is dropped.
				if (braderio.api.fnFIE_img_get_type(h) == (int)FVIL.ImageType.BIN)
				{
					IntPtr a = IntPtr.Zero; int bit = 0;
					braderio.api.fnFIE_img_get_ch_binadrs(h, 0, ref a, ref bit);
					return (void*)a;
				}
				return (void*)braderio.api.fnFIE_img_get_ch_adrs(h, 0);
			}

			/// <summary>Images a bitmap can hold: binary, 8-bit (1 or 3 channels) and colour.</summary>
			internal static bool Is_Copyable(FVCL.Data.CFvImage* image)
			{
				if (!Check_Validity(image)) return false;
				braderio.FHANDLE h = NativeMethodsB.Handle(image);
				FVIL.ImageType type = (FVIL.ImageType)braderio.api.fnFIE_img_get_type(h);
				int ch = braderio.api.fnFIE_img_get_channels(h);
				switch (type)
				{
					case FVIL.ImageType.BIN: return ch == 1;
					case FVIL.ImageType.UC8: return ch == 1 || ch == 3;
					case FVIL.ImageType.RGB24:
					case FVIL.ImageType.RGB32: return ch == 1;
				}
				return false;
			}

			/// <summary>Copies an engine image into the bitmap (sized to it when option is 1).</summary>
			internal static bool Copy(CFvGdiImage* p, FVCL.Data.CFvImage* image, uint option)
			{
				// Images Is_Copyable rejects return false before any size is read or the bitmap
				// changed.
				if (!Is_Copyable(image)) return false;
				braderio.FHANDLE h = NativeMethodsB.Handle(image);
				int w = braderio.api.fnFIE_img_get_width(h), hh = braderio.api.fnFIE_img_get_height(h);
				FVIL.ImageType type = (FVIL.ImageType)braderio.api.fnFIE_img_get_type(h);
				int ch = braderio.api.fnFIE_img_get_channels(h);
				// Depth follows the engine type: BIN 1 bit, RGB32 32 bits, RGB24 or a 3-channel
				// UC8 image 24 bits, a 1-channel UC8 image 8 bits.
				int bpp = type == FVIL.ImageType.BIN ? 1 : type == FVIL.ImageType.RGB32 ? 32 : (type == FVIL.ImageType.RGB24 || ch == 3) ? 24 : 8;
				// A nonzero option always reallocates; otherwise the buffer is reused when size
				// and depth already match, and its old pixels are overwritten row by row.
				if (option != 0 || p->Width != w || p->Height != hh || p->Bpp != bpp)
					if (!Set_Size(p, w, hh, bpp)) return false;
				long step = (long)braderio.api.fnFIE_img_get_step(h);
				uint stride = Stride(p->Width, p->Bpp);
				int cw = System.Math.Min(w, p->Width), chh = System.Math.Min(hh, p->Height);
				for (int y = 0; y < chh; y++)
				{
					byte* dst = p->Pixels + y * stride;
					if (type == FVIL.ImageType.BIN)
					{
						IntPtr a = IntPtr.Zero; int bit = 0;
						braderio.api.fnFIE_img_get_ch_binadrs(h, 0, ref a, ref bit);
						for (int x = 0; x < cw; x++)
						{
							long n = bit + x;
							// Engine rows are read as 32-bit words, step words a row, bits taken
							// from the top: with a bit offset of 0, x = 33 reads word 1 of the row
							// and shifts by 30.
							bool on = ((((uint*)a)[y * step + (n >> 5)] >> (31 - (int)(n & 31))) & 1) != 0;
							// The bitmap packs eight pixels a byte from the high bit down, so x =
							// 10 touches byte 1 with mask 0x20; each bit is set or cleared, so no
							// earlier value survives.
							if (on) dst[x >> 3] |= (byte)(0x80 >> (x & 7)); else dst[x >> 3] &= (byte)~(0x80 >> (x & 7));
						}
					}
					else if (type == FVIL.ImageType.UC8 && ch == 1)
					{
						byte* src = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0) + y * step;
						for (int x = 0; x < cw; x++) dst[x] = src[x];
					}
					else if (type == FVIL.ImageType.UC8)
					{
						byte* r = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0) + y * step;
						byte* g = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 1) + y * step;
						byte* b = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 2) + y * step;
						// Channels 0, 1 and 2 go to bytes 2, 1 and 0 of each 24-bit pixel, putting
						// channel 2 first in memory.
						for (int x = 0; x < cw; x++) { dst[x * 3] = b[x]; dst[x * 3 + 1] = g[x]; dst[x * 3 + 2] = r[x]; }
					}
					else
					{
						// Colour images are copied as raw rows of 3 or 4 bytes a pixel with no
						// channel swap; the destination size given to MemoryCopy is the bitmap row
						// length.
						int bytes = type == FVIL.ImageType.RGB24 ? 3 : 4;
						byte* src = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0) + y * step * (bytes == 3 ? 1 : 4);
						Buffer.MemoryCopy(src, dst, stride, (long)cw * bytes);
					}
				}
				return true;
			}

			/// <summary>Copies the bitmap back into the attached engine image (the reverse of Copy).</summary>
			static void Copy_Back(CFvGdiImage* p)
			{
				// Called only from Close_Hdc when Attached is set; it uses the same format
				// branches as Copy with source and destination swapped.
				braderio.FHANDLE h = NativeMethodsB.Handle(p->Attached);
				int w = braderio.api.fnFIE_img_get_width(h), hh = braderio.api.fnFIE_img_get_height(h);
				FVIL.ImageType type = (FVIL.ImageType)braderio.api.fnFIE_img_get_type(h);
				int ch = braderio.api.fnFIE_img_get_channels(h);
				long step = (long)braderio.api.fnFIE_img_get_step(h);
				uint stride = Stride(p->Width, p->Bpp);
				int cw = System.Math.Min(w, p->Width), chh = System.Math.Min(hh, p->Height);
				for (int y = 0; y < chh; y++)
				{
					byte* src = p->Pixels + y * stride;
					if (type == FVIL.ImageType.BIN)
					{
						IntPtr a = IntPtr.Zero; int bit = 0;
						braderio.api.fnFIE_img_get_ch_binadrs(h, 0, ref a, ref bit);
						for (int x = 0; x < cw; x++)
						{
							long n = bit + x;
							uint* word = &((uint*)a)[y * step + (n >> 5)];
							// Each bit is set or cleared in place through a mask, leaving the
							// other bits of the engine word untouched.
							uint mask = 1u << (31 - (int)(n & 31));
							if ((src[x >> 3] & (0x80 >> (x & 7))) != 0) *word |= mask; else *word &= ~mask;
						}
					}
					else if (type == FVIL.ImageType.UC8 && ch == 1)
					{
						byte* dst = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0) + y * step;
						for (int x = 0; x < cw; x++) dst[x] = src[x];
					}
					else if (type == FVIL.ImageType.UC8)
					{
						byte* r = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0) + y * step;
						byte* g = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 1) + y * step;
						byte* b = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 2) + y * step;
						for (int x = 0; x < cw; x++) { b[x] = src[x * 3]; g[x] = src[x * 3 + 1]; r[x] = src[x * 3 + 2]; }
					}
					else
					{
						int bytes = type == FVIL.ImageType.RGB24 ? 3 : 4;
						byte* dst = (byte*)braderio.api.fnFIE_img_get_ch_adrs(h, 0) + y * step * (bytes == 3 ? 1 : 4);
						Buffer.MemoryCopy(src, dst, (long)cw * bytes, (long)cw * bytes);
					}
				}
			}

			/// <summary>A System.Drawing copy of the bitmap (null when empty).</summary>
			internal static Bitmap ToBitmap(CFvGdiImage* p)
			{
				// No pixels or a zero size gives null, and Open_Hdc then returns null too.
				if (p->Pixels == null || p->Width <= 0 || p->Height <= 0) return null;
				Bitmap bmp = new Bitmap(p->Width, p->Height, PixelFormat.Format32bppArgb);
				BitmapData bd = bmp.LockBits(new Rectangle(0, 0, p->Width, p->Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				uint stride = Stride(p->Width, p->Bpp);
				for (int y = 0; y < p->Height; y++)
				{
					uint* row = (uint*)((byte*)bd.Scan0 + (long)y * bd.Stride);
					byte* src = p->Pixels + y * stride;
					for (int x = 0; x < p->Width; x++)
					{
						uint v;
						switch (p->Bpp)
						{
							// 1 bpp: set bits become opaque white, clear bits opaque black.
							case 1: v = (src[x >> 3] & (0x80 >> (x & 7))) != 0 ? 0xFFFFFFFFu : 0xFF000000u; break;
							// 8 bpp: the byte is repeated into red, green and blue, so 0x80
							// becomes 0xFF808080.
							case 8: v = 0xFF000000u | ((uint)src[x] << 16) | ((uint)src[x] << 8) | src[x]; break;
							case 24: v = 0xFF000000u | ((uint)src[x * 3 + 2] << 16) | ((uint)src[x * 3 + 1] << 8) | src[x * 3]; break;
							default:
								v = ((uint*)src)[x];
								// With AlphaFormat 0 the stored top byte is ignored and the pixel
								// made opaque; with 1 it passes through as the pixel's alpha.
								if (p->AlphaFormat == 0) v |= 0xFF000000u;
								break;
						}
						row[x] = v;
					}
				}
				bmp.UnlockBits(bd);
				return bmp;
			}

			/// <summary>A device context drawing into the bitmap; Close_Hdc writes the drawing back.</summary>
			internal static void* Open_Hdc(CFvGdiImage* p)
			{
				// Drawing into an attached image: the bitmap takes its pixels, Close_Hdc gives them back.
				if (p->Attached != null && !Copy(p, p->Attached, 1)) return null;
				// A record with no pixels yields no bitmap; then no context is opened and nothing
				// is stored.
				Bitmap bmp = ToBitmap(p);
				if (bmp == null) return null;
				Graphics g = Graphics.FromImage(bmp);
				IntPtr hdc = g.GetHdc();
				// Stored so Close_Hdc can release the context and read back the drawn pixels.
				lock (s_Hdc) s_Hdc[(IntPtr)p] = new KeyValuePair<Bitmap, Graphics>(bmp, g);
				return (void*)hdc;
			}

			internal static void Close_Hdc(CFvGdiImage* p)
			{
				KeyValuePair<Bitmap, Graphics> e;
				lock (s_Hdc)
				{
					// A record with no open context returns at once, so an unmatched Close_Hdc
					// does nothing.
					if (!s_Hdc.TryGetValue((IntPtr)p, out e)) return;
					s_Hdc.Remove((IntPtr)p);
				}
				// The context is released and the Graphics disposed before LockBits, so drawing on
				// the bitmap has ended before its pixels are read.
				e.Value.ReleaseHdc();
				e.Value.Dispose();
				BitmapData bd = e.Key.LockBits(new Rectangle(0, 0, p->Width, p->Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				uint stride = Stride(p->Width, p->Bpp);
				for (int y = 0; y < p->Height; y++)
				{
					uint* row = (uint*)((byte*)bd.Scan0 + (long)y * bd.Stride);
					byte* dst = p->Pixels + y * stride;
					for (int x = 0; x < p->Width; x++)
					{
						uint v = row[x];
						byte r = (byte)(v >> 16), g = (byte)(v >> 8), b = (byte)v;
						switch (p->Bpp)
						{
							// 1 bpp thresholds the sum of red, green and blue at 384: (128, 128,
							// 128) sums to 384 and sets the bit, (127, 128, 128) clears it.
							case 1: if ((r + g + b) >= 384) dst[x >> 3] |= (byte)(0x80 >> (x & 7)); else dst[x >> 3] &= (byte)~(0x80 >> (x & 7)); break;
							// 8 bpp takes a weighted grey with weights 299, 587 and 114 per
							// thousand: pure red 255 gives 255 * 299 / 1000 = 76.
							case 8: dst[x] = (byte)((r * 299 + g * 587 + b * 114) / 1000); break;
							case 24: dst[x * 3] = b; dst[x * 3 + 1] = g; dst[x * 3 + 2] = r; break;
							// 32 bpp keeps the full ARGB value, alpha included.
							default: ((uint*)dst)[x] = v; break;
						}
					}
				}
				e.Key.UnlockBits(bd);
				e.Key.Dispose();
				// Runs after the record's own pixels are updated, so the attached image receives
				// the drawing.
				if (p->Attached != null) Copy_Back(p);
			}
		}
	}

	/// <summary>A cluster figure: a base position its member figures are drawn from.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGdiClusterUnmanaged
	{
		/// <summary>
		/// Only the figure part and the base position live in this record; no member figures are
		/// held here.
		/// </summary>
		public CFvGdiFigure Base;
		public FVCL.Data.CFvPoint BasePosition;
	}
}
