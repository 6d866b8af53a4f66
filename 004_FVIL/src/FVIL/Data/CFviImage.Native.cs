/*
 * Creates engine images, reaches their pixels through per-channel pixel scanners, and does
 * serialization, type conversion, rotation and scaling as managed loops over those scanners.
 * Serialization writes the size, the window and one byte array per channel, copied row by row with
 * the scanner's HorzByte stride. Deserialization reverses this, so it must resize before copying
 * pixels and restore the window last. Each conversion and geometry method first validates the
 * destination through CheckDst, then resizes it, writes it pixel by pixel, and finally sets its
 * Depth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using braderio;
using FVCL.Data;

namespace FVIL.Data
{
	// Constructors and the members the image's callers use beside CFviImage.cs.
	public partial class CFviImage
	{
		/// <summary>An empty image (0x0, UC8, 1 channel).</summary>
		public CFviImage() : base(NativeMethods.NewImage())
		{
		}

		/// <summary>An image of the given size, type and channels.</summary>
		public CFviImage(int horz, int vert, ImageType type, int ch) : this()
		{
			// The final argument is the option passed to SetSize; it is 0 here.
			SetSize(horz, vert, type, ch, 0);
		}

		/// <summary>An image of the given size; its depth and info are taken too.</summary>
		public CFviImage(ImageSize image_size) : this()
		{
			SetSize(image_size);
		}

		/// <summary>An image loaded from a file.</summary>
		public CFviImage(string filename) : this()
		{
			Load(filename);
		}

		protected CFviImage(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		/// <summary>Stores the size, depth, info, window and the pixels of every channel.</summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ImageSize", ImageSize);
			info.AddValue("Window", Window);
			byte[][] data = new byte[Channel][];
			// An empty image stores Channel null entries. Otherwise each row is copied from its
			// own address, because rows are HorzByte bytes apart; for example a 100x50 image with
			// HorzByte 100 gives 5000 bytes per channel.
			for (int c = 0; c < data.Length && HorzSize > 0; c++)
			{
				CFviPixelScanner s = GetPixelScanner(c);
				int n = (int)s.HorzByte;
				data[c] = new byte[n * VertSize];
				for (int y = 0; y < VertSize; y++)
					System.Runtime.InteropServices.Marshal.Copy(s.GetImageAdrs(0, y), data[c], y * n, n);
			}
			info.AddValue("Data", data);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			ImageSize size = (ImageSize)info.GetValue("ImageSize", typeof(ImageSize));
			// The image must be resized before any scanner is taken, so that the scanners' strides
			// match the stored rows.
			SetSize(size);
			byte[][] data = (byte[][])info.GetValue("Data", typeof(byte[][]));
			for (int c = 0; c < data.Length && HorzSize > 0; c++)
			{
				CFviPixelScanner s = GetPixelScanner(c);
				int n = (int)s.HorzByte;
				for (int y = 0; y < VertSize; y++)
					System.Runtime.InteropServices.Marshal.Copy(data[c], y * n, s.GetImageAdrs(0, y), n);
			}
			// The window is restored only after the pixels, and only for a non-empty image.
			if (HorzSize > 0) Window = (Rectangle)info.GetValue("Window", typeof(Rectangle));
		}

		/// <summary>(Re)allocates the image.</summary>
		public virtual unsafe void SetSize(int horz, int vert, ImageType type, int ch, int option)
		{
			// On failure the error code is read from the native object and raised as an exception.
			if (!NativeMethods.SetSize(_fvcl(), horz, vert, (uint)type, ch, option))
			{
				throw new CFviException(NativeMethods.GetErrorCode((FVCL.CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::SetSize");
			}
		}

		/// <summary>Size, type, channels, depth and info in one value.</summary>
		public virtual ImageSize ImageSize
		{
			get { return new ImageSize(HorzSize, VertSize, ImageType, Channel, Depth, ImageInfo); }
			set { SetSize(value); }
		}

		/// <summary>Bits needed for the largest pixel value (the type's depth for colour types).</summary>
		public virtual int CalcDepth()
		{
			// Colour, binary and empty images return the type's depth unchanged. Otherwise every
			// pixel is scanned for the maximum value, and the smallest bit count whose maximum
			// 2^bits-1 covers it is returned, capped at the type's depth. For example a maximum of
			// 1000 gives 10 bits, because 511 falls short and 1023 covers it; a maximum of 0 gives
			// 1.
			int depth = CalcDepthOfImageType(ImageType);
			if (ImageType == ImageType.RGB24 || ImageType == ImageType.RGB32 || ImageType == ImageType.BIN || HorzSize == 0)
				return depth;
			double max = 0;
			for (int c = 0; c < Channel; c++)
			{
				CFviPixelScanner s = GetPixelScanner(c);
				for (int y = 0; y < s.VertSize; y++)
					for (int x = 0; x < s.HorzSize; x++)
						max = System.Math.Max(max, s.GetPixelD64(x, y));
			}
			int bits = 1;
			while (bits < depth && System.Math.Pow(2, bits) - 1 < max) bits++;
			return bits;
		}

		/// <summary>Frees the pixels; the image becomes empty.</summary>
		public virtual unsafe void ReleaseImage()
		{
			// Nothing is released when there is no native body.
			if (Body != IntPtr.Zero) NativeMethods.ReleaseImage(_fvcl());
		}

		/// <summary>Scanner over a channel and region (zero width/height: to the image's edge).</summary>
		public virtual unsafe CFviPixelScanner GetPixelScanner(int channel, int x, int y, int width, int height)
		{
			// The channel must lie in 0 to Channel-1, otherwise INVALID_CHANNEL is thrown.
			if (!(0 <= channel && channel < Channel))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_CHANNEL, "FVIL::Data::CFviImage::GetPixelScanner");
			}
			return NativeMethods.GetPixelScanner(_fvcl(), channel, new Rectangle(x, y, width, height));
		}

		/// <summary>Address of pixel (x,y) of a channel.</summary>
		public virtual unsafe IntPtr GetImageAdrs(int channel, int x, int y)
		{
			return GetPixelScanner(channel).GetImageAdrs(x, y);
		}

		/// <summary>Address of pixel (x,y) of channel 0.</summary>
		public virtual IntPtr GetImageAdrs(int x, int y)
		{
			return GetImageAdrs(0, x, y);
		}

		/// <summary>Address of pixel (0,0) of a channel.</summary>
		public virtual IntPtr GetImageAdrs(int channel)
		{
			return GetImageAdrs(channel, 0, 0);
		}

		/// <summary>The engine image that holds the pixels (zero while the image has none).</summary>
		public virtual unsafe IntPtr GetHandle()
		{
			// Returns zero when there is no native body, without calling into the engine.
			return Body == IntPtr.Zero ? IntPtr.Zero : NativeMethods.GetFIE(_fvcl());
		}

		/// <summary>
		/// Each accessor takes a new scanner for the channel, so the channel check runs on every
		/// call.
		/// </summary>
		public virtual int GetPixelI32(int channel, int x, int y) { return GetPixelScanner(channel).GetPixelI32(x, y); }
		public virtual long GetPixelI64(int channel, int x, int y) { return GetPixelScanner(channel).GetPixelI64(x, y); }
		public virtual double GetPixelD64(int channel, int x, int y) { return GetPixelScanner(channel).GetPixelD64(x, y); }
		public virtual Color GetPixelRGB(int channel, int x, int y) { return GetPixelScanner(channel).GetPixelRGB(x, y); }
		public virtual void SetPixelI32(int channel, int x, int y, int value) { GetPixelScanner(channel).SetPixelI32(x, y, value); }
		public virtual void SetPixelI64(int channel, int x, int y, long value) { GetPixelScanner(channel).SetPixelI64(x, y, value); }
		public virtual void SetPixelD64(int channel, int x, int y, double value) { GetPixelScanner(channel).SetPixelD64(x, y, value); }
		public virtual void SetPixelRGB(int channel, int x, int y, Color value) { GetPixelScanner(channel).SetPixelRGB(x, y, value); }

		/// <summary>Shares the memory of the scanners' regions, one channel each.</summary>
		public virtual unsafe void Attach(IList<CFviPixelScanner> scans)
		{
			// Between 1 and 16 scanners are accepted, one per channel.
			if (scans == null || scans.Count < 1 || scans.Count > 16)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_CHANNEL, "FVIL::Data::CFviImage::Attach");
			}
			CFviPixelScanner s0 = scans[0];
			IntPtr[] adrs = new IntPtr[scans.Count];
			for (int i = 0; i < scans.Count; i++)
			{
				CFviPixelScanner s = scans[i];
				if (s == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Attach");
				// Every scanner must match the first in type, width, height and row stride,
				// because only the first one's layout is passed to the engine.
				if (s.ImageType != s0.ImageType || s.HorzSize != s0.HorzSize || s.VertSize != s0.VertSize || s.HorzByte != s0.HorzByte)
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::Attach");
				}
				adrs[i] = s.GetImageAdrs(0, 0);
			}
			// StepOf turns the first scanner's byte stride into the step the engine takes for that
			// type.
			if (!NativeMethods.Attach(_fvcl(), adrs, s0.ImageType, NativeMethods.StepOf(s0.ImageType, s0.HorzByte), s0.HorzSize, s0.VertSize))
			{
				throw new CFviException(NativeMethods.GetErrorCode((FVCL.CFvObject*)Body.ToPointer()), "FVIL::Data::CFviImage::Attach");
			}
			// The depth is taken from the first scanner.
			Depth = s0.Depth;
		}

		/// <summary>Shares the memory of one scanner's region.</summary>
		public virtual void Attach(CFviPixelScanner scan)
		{
			Attach(new List<CFviPixelScanner> { scan });
		}

		/// <summary>Copies another image, a Bitmap or a GDI image.</summary>
		public override object CopyFrom(object @object)
		{
			// The base copy runs before the self check, so it runs even when the object is this
			// image.
			base.CopyFrom(@object);
			if (object.ReferenceEquals(@object, this)) return this;
			if (@object is CFviImage)
			{
				Copy((CFviImage)@object, 0u);
			}
			else if (@object is Bitmap)
			{
				Converter.ConvertFrom(this, (Bitmap)@object);
			}
			else
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Data::CFviImage::CopyFrom");
			}
			return this;
		}

		/// <summary>Loads a file in the default pixel mode.</summary>
		public virtual void Load(string filename)
		{
			Load(filename, FVIL.File.CFviImageFile.DefaultPixelMode);
		}

		/// <summary>Loads a file; the format follows the file's contents.</summary>
		public virtual void Load(string filename, PixelMode pixelmode)
		{
			using (FVIL.File.CFviImageFile file = FVIL.File.CFviImageFile.ForFile(filename))
			{
				file.PixelMode = pixelmode;
				file.Load(filename, this);
			}
		}

		/// <summary>Saves to a file; the format follows the extension.</summary>
		public virtual void Save(string filename)
		{
			using (FVIL.File.CFviImageFile file = FVIL.File.CFviImageFile.ForExtension(filename))
			{
				file.Save(filename, this);
			}
		}
			/// <summary>
			/// Only RGB24 and RGB32 count as packed colour types.
			/// </summary>
			static bool IsColorType(ImageType t) => t == ImageType.RGB24 || t == ImageType.RGB32;

		/// <summary>Colour of a pixel: packed colour types, or three planes R, G, B.</summary>
		Color ColorAt(CFviPixelScanner[] s, int x, int y)
		{
			// With three or more scanners the first three are read as R, G and B planes; a packed
			// colour type is read directly; any other single plane becomes a gray with R=G=B.
			if (s.Length >= 3) return Color.FromArgb(Clamp8(s[0].GetPixelD64(x, y)), Clamp8(s[1].GetPixelD64(x, y)), Clamp8(s[2].GetPixelD64(x, y)));
			if (IsColorType(s[0].ImageType)) return s[0].GetPixelRGB(x, y);
			int v = Clamp8(s[0].GetPixelD64(x, y));
			return Color.FromArgb(v, v, v);
		}

		/// <summary>
		/// The value is rounded, then limited to 0 to 255; for example -3 gives 0 and 300 gives
		/// 255.
		/// </summary>
		static int Clamp8(double v) => (int)System.Math.Max(0, System.Math.Min(255, System.Math.Round(v)));

		CFviPixelScanner[] Scanners()
		{
			CFviPixelScanner[] s = new CFviPixelScanner[Channel];
			for (int c = 0; c < s.Length; c++) s[c] = GetPixelScanner(c);
			return s;
		}

		/// <summary>
		/// The destination must be non-null and not this image, and this image must be allocated;
		/// the self check matters because the destination is resized while this image is still
		/// being read.
		/// </summary>
		void CheckDst(CFviImage dst, string where)
		{
			if (dst == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::" + where, "dst is null.");
			if (object.ReferenceEquals(dst, this)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::" + where, "dst is this.");
			if (HorzSize == 0) throw new CFviException(FVIL.ErrorCode.NOT_ALLOCATED, "FVIL::Data::CFviImage::" + where);
		}

		/// <summary>Gray (UC8, one channel) of a colour image. mode 0: luminance (0.299R+0.587G+0.114B), 1: mean of R, G, B.</summary>
		public virtual void ConvertToGray(int mode, int depth, CFviImage dst)
		{
			CheckDst(dst, "ConvertToGray");
			if (mode != 0 && mode != 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ConvertToGray", "mode is invalid.");
			CFviPixelScanner[] s = Scanners();
			dst.SetSize(HorzSize, VertSize, ImageType.UC8, 1, 0);
			CFviPixelScanner d = dst.GetPixelScanner(0);
			for (int y = 0; y < VertSize; y++)
				for (int x = 0; x < HorzSize; x++)
				{
					Color c = ColorAt(s, x, y);
					// Mode 0 with R=200, G=100, B=50 gives 59.8+58.7+5.7=124.2, stored as 124;
					// mode 1 gives 350/3≈116.7, stored as 117.
					double v = mode == 0 ? c.R * CFviPixel.CoefficientRed + c.G * CFviPixel.CoefficientGreen + c.B * CFviPixel.CoefficientBlue : (c.R + c.G + c.B) / 3.0;
					d.SetPixelI32(x, y, Clamp8(v));
				}
			dst.Depth = depth;
		}

		/// <summary>Colour image of this one. mode 0: RGB24, 1: RGB32; gray pixels give R=G=B.</summary>
		public virtual void ConvertToColor(int mode, int depth, CFviImage dst)
		{
			CheckDst(dst, "ConvertToColor");
			if (mode != 0 && mode != 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::ConvertToColor", "mode is invalid.");
			CFviPixelScanner[] s = Scanners();
			// The colour result is always one channel holding packed RGB pixels.
			dst.SetSize(HorzSize, VertSize, mode == 0 ? ImageType.RGB24 : ImageType.RGB32, 1, 0);
			CFviPixelScanner d = dst.GetPixelScanner(0);
			for (int y = 0; y < VertSize; y++)
				for (int x = 0; x < HorzSize; x++)
					d.SetPixelRGB(x, y, ColorAt(s, x, y));
			dst.Depth = depth;
		}

		/// <summary>
		/// Conversion to the ImageType whose code is mode: colour types through ConvertToColor, 8-bit
		/// gray from colour through ConvertToGray, other types value by value, clamped to the type.
		/// </summary>
		public virtual void ConvertToAny(int mode, int depth, CFviImage dst)
		{
			CheckDst(dst, "ConvertToAny");
			// The mode is taken as an ImageType code, and a type whose bits per pixel come out as
			// zero is rejected.
			ImageType to = (ImageType)mode;
			if (NativeMethods.CalcBpp((uint)to) == 0) throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviImage::ConvertToAny");
			if (IsColorType(to)) { ConvertToColor(to == ImageType.RGB24 ? 0 : 1, depth, dst); return; }
			// Colour means a packed colour type, or three channels tagged as RGB.
			bool color = IsColorType(ImageType) || Channel == 3 && ImageInfo == ImageInfo.RGB;
			if (color && to == ImageType.UC8) { ConvertToGray(0, depth, dst); return; }
			// A colour source can only become UC8 or a colour type; every other target throws.
			if (color) throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Data::CFviImage::ConvertToAny");
			dst.SetSize(HorzSize, VertSize, to, Channel, 0);
			// Values are clamped only for unsigned targets, for example to 0 to 65535 for US16 or
			// 0 to 1 for BIN; signed and floating targets take the value as it is.
			double max = to == ImageType.BIN ? 1 : System.Math.Pow(2, NativeMethods.CalcBpp((uint)to)) - 1;
			bool unsigned = to == ImageType.BIN || to == ImageType.UC8 || to == ImageType.US16 || to == ImageType.UI32;
			for (int c = 0; c < Channel; c++)
			{
				CFviPixelScanner s = GetPixelScanner(c), d = dst.GetPixelScanner(c);
				for (int y = 0; y < VertSize; y++)
					for (int x = 0; x < HorzSize; x++)
					{
						double v = s.GetPixelD64(x, y);
						if (unsigned) v = System.Math.Max(0, System.Math.Min(max, v));
						d.SetPixelD64(x, y, v);
					}
			}
			dst.Depth = depth;
		}

		/// <summary>The image turned num quarter turns clockwise.</summary>
		public virtual void GetRotatedImage(int num, CFviImage dst)
		{
			CheckDst(dst, "GetRotatedImage");
			// The turn count is reduced to 0 to 3, so -1 becomes 3 and 5 becomes 1; odd counts
			// swap width and height.
			int n = ((num % 4) + 4) % 4, w = HorzSize, h = VertSize;
			dst.SetSize(n % 2 == 0 ? w : h, n % 2 == 0 ? h : w, ImageType, Channel, 0);
			for (int c = 0; c < Channel; c++)
			{
				CFviPixelScanner s = GetPixelScanner(c), d = dst.GetPixelScanner(c);
				bool rgb = IsColorType(ImageType);
				for (int y = 0; y < h; y++)
					for (int x = 0; x < w; x++)
					{
						// For one turn, (x,y) goes to (h-1-y, x); with w=4 and h=3 the top-left
						// pixel (0,0) lands at the top-right (2,0).
						int dx = n == 0 ? x : n == 1 ? h - 1 - y : n == 2 ? w - 1 - x : y;
						int dy = n == 0 ? y : n == 1 ? x : n == 2 ? h - 1 - y : w - 1 - x;
						if (rgb) d.SetPixelRGB(dx, dy, s.GetPixelRGB(x, y));
						else d.SetPixelD64(dx, dy, s.GetPixelD64(x, y));
					}
			}
			dst.Depth = Depth;
			dst.ImageInfo = ImageInfo;
		}

		/// <summary>The image scaled by mag_x, mag_y; nearest neighbour, or bilinear for the other modes.</summary>
		public virtual void GetScaledImage(double mag_x, double mag_y, GeoTrans.SamplingMode sampling_mode, CFviImage dst)
		{
			CheckDst(dst, "GetScaledImage");
			int w = HorzSize, h = VertSize;
			// The output size is rounded, so a width of 100 at 0.333 gives 33.
			int dw = (int)System.Math.Round(w * mag_x), dh = (int)System.Math.Round(h * mag_y);
			// Writing the test as !(mag > 0) also rejects NaN, and a size that rounds below 1 is
			// rejected too.
			if (!(mag_x > 0) || !(mag_y > 0) || dw < 1 || dh < 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviImage::GetScaledImage");
			dst.SetSize(dw, dh, ImageType, Channel, 0);
			// Colour and binary images are always scaled by nearest neighbour, whatever mode is
			// asked for.
			bool rgb = IsColorType(ImageType), nearest = sampling_mode == GeoTrans.SamplingMode.NearestNeighbor || rgb || ImageType == ImageType.BIN;
			for (int c = 0; c < Channel; c++)
			{
				CFviPixelScanner s = GetPixelScanner(c), d = dst.GetPixelScanner(c);
				for (int y = 0; y < dh; y++)
					for (int x = 0; x < dw; x++)
					{
						// Pixel centres are aligned; at magnification 2, x=0 maps to -0.25, x=1 to
						// 0.25 and x=3 to 1.25.
						double sx = (x + 0.5) / mag_x - 0.5, sy = (y + 0.5) / mag_y - 0.5;
						if (nearest)
						{
							int ix = System.Math.Min(w - 1, System.Math.Max(0, (int)System.Math.Round(sx)));
							int iy = System.Math.Min(h - 1, System.Math.Max(0, (int)System.Math.Round(sy)));
							if (rgb) d.SetPixelRGB(x, y, s.GetPixelRGB(ix, iy));
							else d.SetPixelD64(x, y, s.GetPixelD64(ix, iy));
							continue;
						}
						// Clamping the source position to the image keeps x1 and y1 in range at
						// the right and bottom edges.
						sx = System.Math.Min(w - 1, System.Math.Max(0, sx)); sy = System.Math.Min(h - 1, System.Math.Max(0, sy));
						int x0 = (int)sx, y0 = (int)sy, x1 = System.Math.Min(w - 1, x0 + 1), y1 = System.Math.Min(h - 1, y0 + 1);
						double fx = sx - x0, fy = sy - y0;
						double v = (s.GetPixelD64(x0, y0) * (1 - fx) + s.GetPixelD64(x1, y0) * fx) * (1 - fy)
							+ (s.GetPixelD64(x0, y1) * (1 - fx) + s.GetPixelD64(x1, y1) * fx) * fy;
						// Integer types get the interpolated value rounded; F32 and D64 keep the
						// exact value.
						bool integral = ImageType != ImageType.F32 && ImageType != ImageType.D64;
						d.SetPixelD64(x, y, integral ? System.Math.Round(v) : v);
					}
			}
			// The destination takes this image's depth and info, as in GetRotatedImage.
			dst.Depth = Depth;
			dst.ImageInfo = ImageInfo;
		}
	}
}
