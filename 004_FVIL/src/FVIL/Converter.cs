/*
 * Copies pixels between System.Drawing bitmaps and the library's image objects, and maps bitmap
 * pixel formats to image types and back. Both copy directions end in the scanner overloads. These
 * hand the image's own pixel memory and row stride to LockBits with UserInputBuffer, so GDI+
 * copies rows straight between the bitmap and that memory. The higher-level overloads first size
 * the destination or pick the format, then pass a pixel scanner down. The format maps are not
 * symmetric: 32bppArgb becomes RGB32 and RGB32 maps back to 32bppRgb, so alpha survives only
 * through the AlphaFormat flag of CFviGdiImage.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using FVIL.Data;
using FVIL.GDI;
namespace FVIL;

internal abstract class Converter
{
	/// <summary>
	/// The caller must already have sized dst to match src in width, height and pixel layout.
	/// BitmapData describes dst's buffer, and the read-only lock with a user buffer makes GDI+ fill
	/// that buffer from src.
	/// </summary>
	internal static unsafe void ConvertFrom(CFviPixelScanner dst, Bitmap src)
	{
		BitmapData bitmapData = null;
		try
		{
			Rectangle rect;
			bitmapData = new BitmapData
			{
				Width = dst.HorzSize,
				Height = dst.VertSize,
				Stride = (int)dst.HorzByte,
				PixelFormat = src.PixelFormat,
				Scan0 = ((nint)dst.GetImageAdrs(0, 0).ToPointer())
			};
			rect = new Rectangle(0, 0, src.Width, src.Height);
			src.LockBits(rect, ImageLockMode.ReadOnly | ImageLockMode.UserInputBuffer, src.PixelFormat, bitmapData);
		}
		finally
		{
			// With ReadOnly, unlocking writes nothing back into src.
			src.UnlockBits(bitmapData);
		}
	}

	public static void ConvertFrom(CFviGdiImage dst, Bitmap src)
	{
		int bpp;
		int alpha = 0;
		// Picks bits per pixel from the bitmap format, and only 32bppArgb sets the alpha flag. For
		// example, a 640x480 32bppArgb bitmap gives bpp 32 and alpha 1.
		switch (src.PixelFormat)
		{
		case PixelFormat.Format1bppIndexed:
			bpp = 1;
			break;
		case PixelFormat.Format8bppIndexed:
			bpp = 8;
			break;
		case PixelFormat.Format24bppRgb:
			bpp = 24;
			break;
		case PixelFormat.Format32bppRgb:
			bpp = 32;
			break;
		case PixelFormat.Format32bppArgb:
			bpp = 32;
			alpha = 1;
			break;
		default:
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ConvertFrom");
		}
		// Reallocates only when the size or the depth differs, so a destination that already has
		// the right shape keeps its buffer.
		if (dst.HorzSize != src.Width || dst.VertSize != src.Height || dst.Bpp != bpp)
		{
			dst.SetSize(src.Width, src.Height, bpp);
		}
		dst.AlphaFormat = (byte)alpha;
		ConvertFrom(dst.GetPixelScanner(), src);
	}

	public static void ConvertFrom(CFviImage dst, Bitmap src)
	{
		switch (src.PixelFormat)
		{
		// Binary bitmaps go through a temporary CFviGdiImage and are then copied into dst instead
		// of being scanned in directly.
		case PixelFormat.Format1bppIndexed:
		{
			CFviGdiImage gdiImage = new CFviGdiImage();
			ConvertFrom(gdiImage, src);
			dst.CopyFrom(gdiImage);
			return;
		}
		case PixelFormat.Format8bppIndexed:
		case PixelFormat.Format24bppRgb:
		case PixelFormat.Format32bppRgb:
		case PixelFormat.Format32bppArgb:
			break;
		default:
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ConvertFrom");
		}
		ImageSize imageSize = new ImageSize(src);
		// Resizes only when the bitmap's size differs from dst's current size.
		if (!dst.ImageSize.Compare(imageSize))
		{
			dst.SetSize(imageSize);
		}
		ConvertFrom(dst.GetPixelScanner(), src);
	}

	internal static unsafe Bitmap ConvertTo(CFviPixelScanner src)
	{
		// An image that already has a GDI bitmap handle is built from that handle, and the
		// pixel-memory path below is skipped.
		if (src.Handle != IntPtr.Zero)
		{
			return Image.FromHbitmap(src.Handle);
		}
		PixelFormat format = src.ImageType switch
		{
			ImageType.BIN => PixelFormat.Format1bppIndexed, 
			ImageType.UC8 => PixelFormat.Format8bppIndexed, 
			ImageType.RGB24 => PixelFormat.Format24bppRgb, 
			ImageType.RGB32 => PixelFormat.Format32bppRgb, 
			_ => throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ToPixelFormat"), 
		};
		Bitmap bitmap = new Bitmap(src.HorzSize, src.VertSize, format);
		// Fills the 8-bit palette as a gray ramp, so entry i shows as gray level i; for example,
		// 128 becomes (128,128,128).
		if (format == PixelFormat.Format8bppIndexed)
		{
			ColorPalette palette = bitmap.Palette;
			for (int i = 0; i < palette.Entries.Length; i++)
			{
				palette.Entries[i] = Color.FromArgb(255, i, i, i);
			}
			bitmap.Palette = palette;
		}
		BitmapData bitmapData = null;
		try
		{
			Rectangle rect;
			bitmapData = new BitmapData
			{
				Width = src.HorzSize,
				Height = src.VertSize,
				Stride = (int)src.HorzByte,
				PixelFormat = format,
				Scan0 = ((nint)src.GetImageAdrs(0, 0).ToPointer())
			};
			rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			// With WriteOnly and a user buffer, GDI+ copies src's rows into the bitmap's own
			// memory when UnlockBits runs, so the pixels are present only after the finally block.
			bitmap.LockBits(rect, ImageLockMode.WriteOnly | ImageLockMode.UserInputBuffer, bitmap.PixelFormat, bitmapData);
		}
		finally
		{
			bitmap.UnlockBits(bitmapData);
		}
		return bitmap;
	}

	public static Bitmap ConvertTo(CFviGdiImage src)
	{
		return ConvertTo(src.GetPixelScanner());
	}

	public static Bitmap ConvertTo(CFviImage src)
	{
		// The image is first copied into a temporary GDI image. The returned Bitmap holds its own
		// copy of the pixels, so the temporary is disposed before the caller gets the result.
		CFviGdiImage cFviGdiImage = new CFviGdiImage();
		try
		{
			// Images that CheckCopyable rejects throw NOT_SUPPORTED instead of being converted.
			if (CFviGdiImage.CheckCopyable(src))
			{
				cFviGdiImage.CopyFrom(src);
				return ConvertTo(cFviGdiImage.GetPixelScanner());
			}
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ConvertTo");
		}
		finally
		{
			if (cFviGdiImage != null)
			{
				((IDisposable)cFviGdiImage).Dispose();
			}
		}
	}

	/// <summary>
	/// Both 32-bit formats map to RGB32, so converting back yields 32bppRgb and the alpha meaning
	/// is lost.
	/// </summary>
	public static ImageType ToImageType(PixelFormat format)
	{
		return format switch
		{
			PixelFormat.Format1bppIndexed => ImageType.BIN, 
			PixelFormat.Format24bppRgb => ImageType.RGB24, 
			PixelFormat.Format32bppRgb => ImageType.RGB32, 
			PixelFormat.Format8bppIndexed => ImageType.UC8, 
			PixelFormat.Format32bppArgb => ImageType.RGB32, 
			_ => throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ToImageType"), 
		};
	}

	public static PixelFormat ToPixelFormat(CFviGdiImage src)
	{
		switch (src.Bpp)
		{
		case 1:
			return PixelFormat.Format1bppIndexed;
		case 8:
			return PixelFormat.Format8bppIndexed;
		case 24:
			return PixelFormat.Format24bppRgb;
		case 32:
			// An AlphaFormat of 0 means no alpha, and any other value gives 32bppArgb.
			if (src.AlphaFormat == 0)
			{
				return PixelFormat.Format32bppRgb;
			}
			return PixelFormat.Format32bppArgb;
		default:
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ToPixelFormat");
		}
	}

	/// <summary>
	/// Uses the same table as the ImageType overload, so neither returns 32bppArgb.
	/// </summary>
	public static PixelFormat ToPixelFormat(CFviImage src)
	{
		return src.ImageType switch
		{
			ImageType.BIN => PixelFormat.Format1bppIndexed, 
			ImageType.UC8 => PixelFormat.Format8bppIndexed, 
			ImageType.RGB24 => PixelFormat.Format24bppRgb, 
			ImageType.RGB32 => PixelFormat.Format32bppRgb, 
			_ => throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ToPixelFormat"), 
		};
	}

	public static PixelFormat ToPixelFormat(ImageType type)
	{
		return type switch
		{
			ImageType.BIN => PixelFormat.Format1bppIndexed, 
			ImageType.UC8 => PixelFormat.Format8bppIndexed, 
			ImageType.RGB24 => PixelFormat.Format24bppRgb, 
			ImageType.RGB32 => PixelFormat.Format32bppRgb, 
			_ => throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Converter::ToPixelFormat"), 
		};
	}
}
