/*
 * Reads and writes images for the file classes. BMP, PNG, JPEG and TIFF go through System.Drawing,
 * 16-bit gray PNG through its own helpers, and RAW through a small binary layout. Subclasses
 * choose the path by overriding Format (null means RAW), EncoderParams, PngLevel and FlipLines.
 * Load and CheckInfo decode to 32-bit ARGB bytes and let LoadForm pick the type and channels from
 * the pixels and PixelMode. Save picks a GDI+ pixel format from the image type. Each transferred
 * line is handed to ScanLine, whose handler can stop the transfer with INTERRUPTED.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FVIL.Data;

namespace FVIL.File
{
	// Load, Save and CheckInfo: BMP, PNG, JPEG and TIFF through System.Drawing, RAW by hand.
	public abstract partial class CFviImageFile
	{
		const string Where = "FVIL::File::CFviImageFile";

		/// <summary>
		/// The message carries a location such as FVIL::File::CFviImageFile::Save.
		/// </summary>
		static CFviException Error(int code, string what) => new CFviException(code, Where + "::" + what);

		/// <summary>The GDI+ format written; null for RAW.</summary>
		internal virtual ImageFormat Format => null;

		/// <summary>Encoder parameters of the format's options.</summary>
		internal virtual EncoderParameters EncoderParams() => null;

		/// <summary>PNG compression level (0-9).</summary>
		internal virtual int PngLevel => 6;

		/// <summary>Vertical order of the file's lines is reversed against the image (BMP/RAW top-down option).</summary>
		internal virtual bool FlipLines => false;

		/// <summary>A file object for a file, chosen by its first bytes.</summary>
		internal static CFviImageFile ForFile(string name)
		{
			// Only eight bytes are read. A shorter file leaves the rest zero, and an empty one
			// falls through to RAW.
			byte[] head = new byte[8];
			try
			{
				using (FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read))
					fs.Read(head, 0, head.Length);
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_OPEN, "ForFile");
			}
			// Signatures are tested in this order; anything unmatched gives a RAW object.
			if (head[0] == 'B' && head[1] == 'M') return new CFviImageFileBmp();
			if (head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G') return new CFviImageFilePng();
			if (head[0] == 0xFF && head[1] == 0xD8) return new CFviImageFileJpg();
			if ((head[0] == 'I' && head[1] == 'I') || (head[0] == 'M' && head[1] == 'M')) return new CFviImageFileTiff();
			return new CFviImageFileRaw();
		}

		/// <summary>A file object for a file name, chosen by its extension.</summary>
		internal static CFviImageFile ForExtension(string name)
		{
			// The extension is compared lower-cased, so .PNG and .png agree; a missing or unknown
			// extension gives RAW.
			switch (Path.GetExtension(name).ToLowerInvariant())
			{
				case ".bmp": case ".dib": return new CFviImageFileBmp();
				case ".png": return new CFviImageFilePng();
				case ".jpg": case ".jpeg": return new CFviImageFileJpg();
				case ".tif": case ".tiff": return new CFviImageFileTiff();
			}
			return new CFviImageFileRaw();
		}

		/// <summary>Reads size, type and channels the file loads as in this PixelMode.</summary>
		public virtual ImageSize CheckInfo(string strFileName)
		{
			if (Format == null)
			{
				// RAW needs only its header, and ReadRawHeader also checks the file length.
				using (BinaryReader r = OpenRaw(strFileName))
				{
					int w, h, ch; ImageType type;
					ReadRawHeader(r, out w, out h, out type, out ch);
					return new ImageSize(w, h, type, ch);
				}
			}
			int w16, h16;
			// A 16-bit gray PNG is sized without a full decode: UC8 in UCHAR mode, US16 otherwise.
			if (Format == ImageFormat.Png && IsPng16Gray(ReadFile(strFileName), out w16, out h16))
				return new ImageSize(w16, h16, PixelMode == PixelMode.UCHAR ? ImageType.UC8 : ImageType.US16, 1);
			// Other formats are fully decoded and every pixel is scanned, so this costs about as
			// much as a Load.
			using (Bitmap bmp = Decode(strFileName))
			{
				ImageType type; int ch;
				byte[] argb = ReadArgb(bmp);
				LoadForm(bmp, argb, out type, out ch);
				return new ImageSize(bmp.Width, bmp.Height, type, ch);
			}
		}

		/// <summary>Loads the file into the image in this PixelMode.</summary>
		public virtual unsafe void Load(string strFileName, CFviImage image)
		{
			if (image == null) throw Error(FVIL.ErrorCode.INVALID_PARAMETER, "Load");
			if (Format == null)
			{
				LoadRaw(strFileName, image);
				return;
			}
			byte[] data = ReadFile(strFileName);
			int w16, h16;
			if (Format == ImageFormat.Png && IsPng16Gray(data, out w16, out h16))
			{
				// 16-bit gray: US16, or its upper 8 bits in UCHAR mode.
				ushort[] v = DecodePng16(data, w16, h16);
				// UCHAR mode keeps the upper 8 bits: 1000 >> 8 gives 3.
				image.SetSize(w16, h16, PixelMode == PixelMode.UCHAR ? ImageType.UC8 : ImageType.US16, 1, 0);
				CFviPixelScanner s16 = image.GetPixelScanner(0);
				for (int y = 0; y < h16; y++)
				{
					for (int x = 0; x < w16; x++) s16.SetPixelI32(x, y, PixelMode == PixelMode.UCHAR ? v[y * w16 + x] >> 8 : v[y * w16 + x]);
					// The handler sees each line after it is filled.
					ScanLine(s16, y, "Load");
				}
				return;
			}
			using (Bitmap bmp = Decode(data))
			{
				ImageType type; int ch;
				byte[] argb = ReadArgb(bmp);
				LoadForm(bmp, argb, out type, out ch);
				int w = bmp.Width, h = bmp.Height;
				image.SetSize(w, h, type, ch, 0);
				CFviPixelScanner[] s = new CFviPixelScanner[ch];
				for (int c = 0; c < ch; c++) s[c] = image.GetPixelScanner(c);
				for (int y = 0; y < h; y++)
				{
					int fy = FlipLines ? h - 1 - y : y;
					for (int x = 0; x < w; x++)
					{
						// Four bytes per pixel in B, G, R, A order; with w = 10, pixel (3, 2)
						// starts at (2*10+3)*4 = 92.
						int i = (fy * w + x) * 4;
						Color col = Color.FromArgb(argb[i + 3], argb[i + 2], argb[i + 1], argb[i]);
						if (type == ImageType.UC8)
						{
							// Gray images take R alone, since LoadForm only calls a file gray when
							// R, G and B are equal.
							if (ch == 3) { s[0].SetPixelI32(x, y, col.R); s[1].SetPixelI32(x, y, col.G); s[2].SetPixelI32(x, y, col.B); }
							else s[0].SetPixelI32(x, y, col.R);
						}
						else if (type == ImageType.BIN) s[0].SetPixelI32(x, y, col.R == 0 ? 0 : 1);
						else s[0].SetPixelRGB(x, y, col);
					}
					// Only channel 0's line goes to the scan-line handler.
					ScanLine(s[0], y, "Load");
				}
			}
		}

		/// <summary>Saves the image; the format's options apply.</summary>
		public virtual unsafe void Save(string strFileName, CFviImage image)
		{
			if (image == null) throw Error(FVIL.ErrorCode.INVALID_PARAMETER, "Save");
			// An image of zero width or height is refused as HAVE_NOT_IMAGE before the file is
			// touched.
			if (image.HorzSize == 0 || image.VertSize == 0) throw Error(FVIL.ErrorCode.HAVE_NOT_IMAGE, "Save");
			if (Format == null)
			{
				SaveRaw(strFileName, image);
				return;
			}
			ImageType type = image.ImageType;
			int ch = image.Channel, w = image.HorzSize, h = image.VertSize;
			// Single-channel US16 is saved only as PNG, through EncodePng16 with PngLevel; US16
			// for other formats reaches the table below and throws.
			if (Format == ImageFormat.Png && type == ImageType.US16 && ch == 1)
			{
				ushort[] v = new ushort[w * h];
				CFviPixelScanner s16 = image.GetPixelScanner(0);
				for (int y = 0; y < h; y++)
				{
					ScanLine(s16, y, "Save");
					for (int x = 0; x < w; x++) v[y * w + x] = (ushort)s16.GetPixelI32(x, y);
				}
				EncodePng16(strFileName, v, w, h, PngLevel);
				return;
			}
			PixelFormat pf;
			// UC8 gray becomes 8-bit indexed, except JPEG and TIFF, which get 24-bit; JPEG also
			// drops alpha. BIN is 1-bit only for BMP and PNG. Any other pairing, such as BIN to
			// JPEG, throws INVALID_IMAGETYPE.
			if (type == ImageType.UC8 && ch == 1) pf = (Format == ImageFormat.Jpeg || Format == ImageFormat.Tiff) ? PixelFormat.Format24bppRgb : PixelFormat.Format8bppIndexed;
			else if (type == ImageType.UC8 && ch == 3) pf = PixelFormat.Format24bppRgb;
			else if (type == ImageType.RGB24 && ch == 1) pf = PixelFormat.Format24bppRgb;
			else if (type == ImageType.RGB32 && ch == 1) pf = (Format == ImageFormat.Jpeg) ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb;
			else if (type == ImageType.BIN && ch == 1 && (Format == ImageFormat.Bmp || Format == ImageFormat.Png)) pf = PixelFormat.Format1bppIndexed;
			else throw Error(FVIL.ErrorCode.INVALID_IMAGETYPE, "Save");

			CFviPixelScanner[] s = new CFviPixelScanner[ch];
			for (int c = 0; c < ch; c++) s[c] = image.GetPixelScanner(c);
			using (Bitmap bmp = new Bitmap(w, h, pf))
			{
				if (pf == PixelFormat.Format8bppIndexed)
				{
					ColorPalette pal = bmp.Palette;
					// A gray ramp palette, so index i shows as gray level i.
					for (int i = 0; i < 256; i++) pal.Entries[i] = Color.FromArgb(255, i, i, i);
					bmp.Palette = pal;
				}
				BitmapData d = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, pf);
				try
				{
					for (int y = 0; y < h; y++)
					{
						// Unlike in Load, the handler runs here before the line's pixels are read.
						ScanLine(s[0], y, "Save");
						// Row starts use Stride because GDI+ rows may be padded; FlipLines sends
						// image line y to bitmap row h-1-y.
						byte* line = (byte*)d.Scan0 + d.Stride * (FlipLines ? h - 1 - y : y);
						for (int x = 0; x < w; x++)
						{
							switch (pf)
							{
								case PixelFormat.Format8bppIndexed:
									line[x] = (byte)s[0].GetPixelI32(x, y);
									break;
								case PixelFormat.Format1bppIndexed:
									// Bit x lives in byte x>>3, most significant bit first, so x =
									// 10 uses byte 1 with mask 0x20. The bit is set or cleared so
									// whatever the locked buffer held is overwritten.
									if (s[0].GetPixelI32(x, y) != 0) line[x >> 3] |= (byte)(0x80 >> (x & 7));
									else line[x >> 3] &= (byte)~(0x80 >> (x & 7));
									break;
								default:
									// Three channels combine into R, G, B; a single UC8 channel is
									// repeated into all three; RGB24 and RGB32 read the pixel as a
									// colour.
									Color col = ch == 3 ? Color.FromArgb(s[0].GetPixelI32(x, y), s[1].GetPixelI32(x, y), s[2].GetPixelI32(x, y))
										: type == ImageType.UC8 ? Color.FromArgb(s[0].GetPixelI32(x, y), s[0].GetPixelI32(x, y), s[0].GetPixelI32(x, y))
										: s[0].GetPixelRGB(x, y);
									int n = pf == PixelFormat.Format32bppArgb ? 4 : 3;
									// GDI+ lays 24- and 32-bit pixels out as B, G, R, then A.
									line[x * n] = col.B; line[x * n + 1] = col.G; line[x * n + 2] = col.R;
									if (n == 4) line[x * n + 3] = col.A;
									break;
							}
						}
					}
				}
				finally
				{
					// Unlocked in finally, so an interrupt from ScanLine still leaves the bitmap
					// unlocked before disposal.
					bmp.UnlockBits(d);
				}
				try
				{
					EncoderParameters ep = EncoderParams();
					ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), e => e.FormatID == Format.Guid);
					// The codec call with parameters is used only when the format supplies
					// parameters and a matching encoder is found; BMP and PNG supply none.
					if (ep != null && codec != null) bmp.Save(strFileName, codec, ep);
					else bmp.Save(strFileName, Format);
				}
				catch (Exception)
				{
					// Any exception from encoding becomes FAILED_TO_WRITE.
					throw Error(FVIL.ErrorCode.FAILED_TO_WRITE, "Save");
				}
			}
		}

		/// <summary>Hands the line to the scan-line handler; a false answer stops the transfer.</summary>
		unsafe void ScanLine(CFviPixelScanner s, int y, string what)
		{
			// With no handler the transfer runs without callbacks.
			if (ScanLineHandler == null) return;
			_fvcl()->LineBuffer = s.GetImageAdrs(0, y);
			// LineBuffer points at the line only during the call and is reset to zero afterwards.
			bool go = _translator(_fvcl());
			_fvcl()->LineBuffer = IntPtr.Zero;
			if (!go) throw Error(FVIL.ErrorCode.INTERRUPTED, what);
		}

		static byte[] ReadFile(string name)
		{
			try
			{
				return System.IO.File.ReadAllBytes(name);
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_OPEN, "Load");
			}
		}

		static Bitmap Decode(string name) => Decode(ReadFile(name));

		static Bitmap Decode(byte[] data)
		{
			try
			{
				// The MemoryStream is left open because a Bitmap made from a stream needs that
				// stream for its lifetime.
				Bitmap bmp = new Bitmap(new MemoryStream(data));
				// A stream the codecs cannot read may still give a Bitmap whose size throws.
				if (bmp.Width < 1 || bmp.Height < 1) throw new ArgumentException();
				return bmp;
			}
			catch (Exception)
			{
				// Every decode failure, the size check included, becomes FAILED_TO_READ.
				throw Error(FVIL.ErrorCode.FAILED_TO_READ, "Load");
			}
		}

		static unsafe byte[] ReadArgb(Bitmap bmp)
		{
			int w = bmp.Width, h = bmp.Height;
			byte[] argb = new byte[w * h * 4];
			// Locking as 32bppArgb converts any source format, so callers see one layout.
			BitmapData d = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				// Copied row by row, so the array is packed at w*4 bytes per line whatever the
				// stride.
				for (int y = 0; y < h; y++)
					System.Runtime.InteropServices.Marshal.Copy(d.Scan0 + d.Stride * y, argb, y * w * 4, w * 4);
			}
			finally
			{
				bmp.UnlockBits(d);
			}
			return argb;
		}

		/// <summary>
		/// The image form of a decoded file. A file is gray when every pixel has R=G=B and is opaque;
		/// 1-bit files are binary. Auto keeps that form (colour as RGB24, or RGB32 when the file
		/// has alpha); UCHAR gives 8-bit pixels: one channel for gray, R, G, B channels for colour.
		/// </summary>
		void LoadForm(Bitmap bmp, byte[] argb, out ImageType type, out int ch)
		{
			bool gray = true, alpha = false;
			for (int i = 0; i < argb.Length; i += 4)
			{
				if (argb[i] != argb[i + 1] || argb[i + 1] != argb[i + 2]) gray = false;
				if (argb[i + 3] != 255) alpha = true;
			}
			// Any transparent pixel makes the file non-gray. Opaque pixels with R=G=B give gray,
			// but a single pixel with alpha 200 makes it colour, which loads as RGB32 in Auto.
			if (alpha) gray = false;
			// Binary needs both a 1-bit source and gray pixels.
			bool bin = bmp.PixelFormat == PixelFormat.Format1bppIndexed && gray;
			if (PixelMode == PixelMode.UCHAR)
			{
				type = ImageType.UC8;
				ch = gray ? 1 : 3;
				return;
			}
			ch = 1;
			type = bin ? ImageType.BIN : gray ? ImageType.UC8 : alpha ? ImageType.RGB32 : ImageType.RGB24;
		}

		// RAW: a 16-byte header (width, height, type code, channels as little-endian int32), then
		// each channel's lines, packed to whole bytes, top line first when TopDownScan is set.

		static BinaryReader OpenRaw(string name)
		{
			try
			{
				return new BinaryReader(new FileStream(name, FileMode.Open, FileAccess.Read));
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_OPEN, "Load");
			}
		}

		static void ReadRawHeader(BinaryReader r, out int w, out int h, out ImageType type, out int ch)
		{
			try
			{
				// The header is four little-endian int32 values; a file under 16 bytes fails here.
				w = r.ReadInt32(); h = r.ReadInt32(); type = (ImageType)r.ReadInt32(); ch = r.ReadInt32();
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_READ, "Load");
			}
			// Channels must be 1 to 16, and the type must give a non-zero bits-per-pixel from
			// CalcBpp.
			if (w < 1 || h < 1 || ch < 1 || ch > 16 || NativeMethods.CalcBpp((uint)type) == 0)
				throw Error(FVIL.ErrorCode.FAILED_TO_READ, "Load");
			// The payload must be exactly line bytes times height times channels. The product is
			// taken as long so large sizes cannot overflow int.
			if ((long)LineBytes(type, w) * h * ch != r.BaseStream.Length - 16)
				throw Error(FVIL.ErrorCode.FAILED_TO_READ, "Load");
		}

		/// <summary>
		/// Bits per line, rounded up to whole bytes: a 1-bit type with w = 10 gives (10+7)/8 = 2.
		/// </summary>
		static int LineBytes(ImageType type, int w) => (int)((NativeMethods.CalcBpp((uint)type) * w + 7) / 8);

		void LoadRaw(string name, CFviImage image)
		{
			using (BinaryReader r = OpenRaw(name))
			{
				int w, h, ch; ImageType type;
				ReadRawHeader(r, out w, out h, out type, out ch);
				image.SetSize(w, h, type, ch, 0);
				int n = LineBytes(type, w);
				for (int c = 0; c < ch; c++)
				{
					CFviPixelScanner s = image.GetPixelScanner(c);
					s.BinaryFormat = BinaryFormat.ByteOrder;
					for (int i = 0; i < h; i++)
					{
						// A channel's lines are stored one after another; with FlipLines the first
						// stored line goes to image line h-1.
						int y = FlipLines ? h - 1 - i : i;
						byte[] line = r.ReadBytes(n);
						System.Runtime.InteropServices.Marshal.Copy(line, 0, s.GetImageAdrs(0, y), n);
						// The handler is called once per line, for channel 0 only, after the copy.
						if (c == 0) ScanLine(s, y, "Load");
					}
				}
			}
		}

		void SaveRaw(string name, CFviImage image)
		{
			int w = image.HorzSize, h = image.VertSize, ch = image.Channel;
			ImageType type = image.ImageType;
			int n = LineBytes(type, w);
			try
			{
				using (BinaryWriter wr = new BinaryWriter(new FileStream(name, FileMode.Create, FileAccess.Write)))
				{
					// Writes the 16-byte header that ReadRawHeader expects.
					wr.Write(w); wr.Write(h); wr.Write((int)type); wr.Write(ch);
					byte[] line = new byte[n];
					for (int c = 0; c < ch; c++)
					{
						CFviPixelScanner s = image.GetPixelScanner(c);
						s.BinaryFormat = BinaryFormat.ByteOrder;
						for (int i = 0; i < h; i++)
						{
							int y = FlipLines ? h - 1 - i : i;
							if (c == 0) ScanLine(s, y, "Save");
							System.Runtime.InteropServices.Marshal.Copy(s.GetImageAdrs(0, y), line, 0, n);
							wr.Write(line);
						}
					}
				}
			}
			catch (CFviException)
			{
				// INTERRUPTED from ScanLine passes through unchanged instead of becoming
				// FAILED_TO_WRITE.
				throw;
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_WRITE, "Save");
			}
		}
	}

	public partial class CFviImageFileBmp
	{
		public CFviImageFileBmp() : this(FviCLmaster.New<FVCL.File.CFvImageFileBmp>()) { }
		internal override ImageFormat Format => ImageFormat.Bmp;
		/// <summary>
		/// BMP lines are reversed when TopDownScan is set.
		/// </summary>
		internal override bool FlipLines => TopDownScan;
	}

	public partial class CFviImageFileJpg
	{
		public CFviImageFileJpg() : this(FviCLmaster.New<FVCL.File.CFvImageFileJpg>()) { Quality = 75; }
		internal override ImageFormat Format => ImageFormat.Jpeg;
		internal override EncoderParameters EncoderParams()
		{
			EncoderParameters ep = new EncoderParameters(1);
			// Quality, 75 by default, becomes the JPEG encoder's quality value.
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Quality);
			return ep;
		}
	}

	public partial class CFviImageFilePng
	{
		public CFviImageFilePng() : this(FviCLmaster.New<FVCL.File.CFvImageFilePng>()) { CompressionLevel = 6; }
		internal override ImageFormat Format => ImageFormat.Png;
		/// <summary>
		/// CompressionLevel, 6 by default, reaches the 16-bit PNG path.
		/// </summary>
		internal override int PngLevel => CompressionLevel;
	}

	public partial class CFviImageFileTiff
	{
		public CFviImageFileTiff() : this(FviCLmaster.New<FVCL.File.CFvImageFileTiff>()) { CompressionLevel = 6; Quality = 75; }
		internal override ImageFormat Format => ImageFormat.Tiff;
		internal override EncoderParameters EncoderParams()
		{
			EncoderParameters ep = new EncoderParameters(1);
			// LZW maps to LZW, PackBits to the Rle value, and anything else to no compression.
			EncoderValue v = CompressionMode == TiffCompressionMode.LZW ? EncoderValue.CompressionLZW
				: CompressionMode == TiffCompressionMode.PackBits ? EncoderValue.CompressionRle : EncoderValue.CompressionNone;
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)v);
			return ep;
		}
	}

	public partial class CFviImageFileRaw
	{
		public CFviImageFileRaw() : this(FviCLmaster.New<FVCL.File.CFvImageFileRaw>()) { TopDownScan = true; }
		/// <summary>
		/// RAW reverses lines only when TopDownScan is off, and the constructor turns it on.
		/// </summary>
		internal override bool FlipLines => !TopDownScan;
	}
}
