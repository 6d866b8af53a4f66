/*
 * Converts between a CFviImage and a native IplImage reached through Pointer, one pixel at a time.
 * FromImage maps the image type to a depth with DepthOf, allocates the IplImage, fills it through
 * Set and marks the converter as its owner. ToImage reads it back through Get, resizes dst, and
 * takes a grey, RGB24 or same-type path. Release frees only an image the converter owns. CopyFrom
 * shares the pointer and coefficients but leaves m_Owned as it was.
 */
using System;
using System.Drawing;
using FVIL.Data;
using FVCL.Ipl;

namespace FVIL.Ipl
{
	public partial class IplImageConverter
	{
		/// <summary>
		/// Set only by FromImage. Release frees the native image only while this is true, so a
		/// converter whose Pointer came any other way never frees it.
		/// </summary>
		bool m_Owned;

		public virtual object CopyFrom(object @object)
		{
			// Copying onto itself returns at once.
			if (ReferenceEquals(@object, this)) return this;
			var src = @object as IplImageConverter;
			// A null argument, or one that is not an IplImageConverter, throws INVALID_PARAMETER.
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Ipl::IplImageConverter::CopyFrom");
			Pointer = src.Pointer;
			m_CoefficientRed = src.m_CoefficientRed;
			m_CoefficientGreen = src.m_CoefficientGreen;
			m_CoefficientBlue = src.m_CoefficientBlue;
			return this;
		}

		/// <summary>
		/// RGB24, RGB32 and UC8 all map to 8-bit unsigned. Any other type returns 0, which
		/// FromImage reports as INVALID_IMAGETYPE.
		/// </summary>
		static int DepthOf(ImageType type)
		{
			switch (type)
			{
				case ImageType.UC8: case ImageType.RGB24: case ImageType.RGB32: return IplImage.IPL_DEPTH_8U;
				case ImageType.US16: return IplImage.IPL_DEPTH_16U;
				case ImageType.S16: return IplImage.IPL_DEPTH_16S;
				case ImageType.I32: return IplImage.IPL_DEPTH_32S;
				case ImageType.F32: return IplImage.IPL_DEPTH_32F;
				case ImageType.D64: return IplImage.IPL_DEPTH_64F;
			}
			return 0;
		}

		/// <summary>
		/// Inverse of DepthOf for ToImage. 8-bit maps back to UC8, because colour is handled before
		/// this is reached. Any unmapped depth throws.
		/// </summary>
		static ImageType TypeOf(int depth)
		{
			switch (depth)
			{
				case IplImage.IPL_DEPTH_8U: return ImageType.UC8;
				case IplImage.IPL_DEPTH_16U: return ImageType.US16;
				case IplImage.IPL_DEPTH_16S: return ImageType.S16;
				case IplImage.IPL_DEPTH_32S: return ImageType.I32;
				case IplImage.IPL_DEPTH_32F: return ImageType.F32;
				case IplImage.IPL_DEPTH_64F: return ImageType.D64;
			}
			throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, "FVIL::Ipl::IplImageConverter::ToImage");
		}

		static unsafe double Get(IplImage* p, int x, int y, int c)
		{
			// Origin 0 counts rows from the top. Any other origin counts from the bottom, so y = 0
			// in a 480-row image reads row 479. widthStep is in bytes, and the long cast keeps the
			// byte offset from overflowing int.
			byte* row = p->imageData + (long)(p->origin == 0 ? y : p->height - 1 - y) * p->widthStep;
			// Channels are interleaved, so x = 10, 3 channels, c = 2 gives element 32. The typed
			// pointer below scales it by element size.
			int i = x * p->nChannels + c;
			switch (p->depth)
			{
				case IplImage.IPL_DEPTH_8U: return row[i];
				case IplImage.IPL_DEPTH_8S: return ((sbyte*)row)[i];
				case IplImage.IPL_DEPTH_16U: return ((ushort*)row)[i];
				case IplImage.IPL_DEPTH_16S: return ((short*)row)[i];
				case IplImage.IPL_DEPTH_32S: return ((int*)row)[i];
				case IplImage.IPL_DEPTH_32F: return ((float*)row)[i];
				// Any depth not listed is read as 64-bit float.
				default: return ((double*)row)[i];
			}
		}

		static unsafe void Set(IplImage* p, int x, int y, int c, double v)
		{
			// Rows are counted from the top here whatever the origin, and widthStep is again in
			// bytes.
			byte* row = p->imageData + (long)y * p->widthStep;
			int i = x * p->nChannels + c;
			switch (p->depth)
			{
				// Plain casts truncate fractions, so 12.7 stored at 8-bit depth becomes 12.
				case IplImage.IPL_DEPTH_8U: row[i] = (byte)v; break;
				case IplImage.IPL_DEPTH_16U: ((ushort*)row)[i] = (ushort)v; break;
				case IplImage.IPL_DEPTH_16S: ((short*)row)[i] = (short)v; break;
				case IplImage.IPL_DEPTH_32S: ((int*)row)[i] = (int)v; break;
				case IplImage.IPL_DEPTH_32F: ((float*)row)[i] = (float)v; break;
				default: ((double*)row)[i] = v; break;
			}
		}

		/// <summary>
		/// An IplImage made from an image: scalar types keep their depth with the channels
		/// interleaved, RGB24, RGB32 and UC8 R, G, B become 8-bit BGR. The converter owns it until Release.
		/// </summary>
		public static unsafe IplImageConverter FromImage(CFviImage src)
		{
			const string where = "FVIL::Ipl::IplImageConverter::FromImage";
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, where);
			ImageType type = src.ImageType;
			int depth = DepthOf(type);
			if (depth == 0) throw new CFviException(FVIL.ErrorCode.INVALID_IMAGETYPE, where);
			// RGB24 and RGB32 always become three channels; RGB32's fourth byte is not carried
			// over.
			bool rgb = type == ImageType.RGB24 || type == ImageType.RGB32;
			int w = src.HorzSize, h = src.VertSize, ch = rgb ? 3 : src.Channel;
			// A null result from Create is reported as INVALID_IMAGESIZE.
			IplImage* p = IplImage.Create(w, h, depth, ch);
			if (p == null) throw new CFviException(FVIL.ErrorCode.INVALID_IMAGESIZE, where);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					// For UC8 with three or more channels, source channels 0, 1, 2 go to 2, 1, 0,
					// giving BGR order. Channels 3 and up keep their index. RGB pixels are written
					// B, G, R the same way.
					if (rgb)
					{
						Color c = src.GetPixelRGB(0, x, y);
						Set(p, x, y, 0, c.B); Set(p, x, y, 1, c.G); Set(p, x, y, 2, c.R);
					}
					else
						for (int k = 0; k < ch; k++) Set(p, x, y, type == ImageType.UC8 && ch >= 3 && k < 3 ? 2 - k : k, src.GetPixelD64(k, x, y));
				}
			// Ownership is set after construction so that Release will free this image.
			var conv = new IplImageConverter(new IntPtr(p));
			conv.m_Owned = true;
			return conv;
		}

		/// <summary>
		/// Copies the IplImage into an image, which takes its size: 8-bit BGR becomes RGB24, or
		/// grey through the coefficients when dst is a one-channel UC8 image; other depths keep
		/// their type and channels.
		/// </summary>
		public virtual unsafe void ToImage(CFviImage dst)
		{
			const string where = "FVIL::Ipl::IplImageConverter::ToImage";
			// A converter with no pointer, for example after Release, throws NOT_ALLOCATED.
			if (Pointer == IntPtr.Zero) throw new CFviException(FVIL.ErrorCode.NOT_ALLOCATED, where);
			if (ReferenceEquals(dst, null)) throw new CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, where);
			IplImage* p = (IplImage*)Pointer.ToPointer();
			int w = p->width, h = p->height;
			// The colour path needs 8-bit depth and at least three channels. Channels past the
			// third are ignored.
			bool color = p->depth == IplImage.IPL_DEPTH_8U && p->nChannels >= 3;
			// dst's current type picks grey output: it must already be one-channel UC8.
			bool toGray = color && dst.ImageType == ImageType.UC8 && dst.Channel == 1;
			// SetSize replaces dst's size and type with the IplImage's. The non-colour path takes
			// its type from TypeOf and its channel count from the IplImage.
			if (toGray) dst.SetSize(w, h, ImageType.UC8, 1);
			else if (color) dst.SetSize(w, h, ImageType.RGB24, 1);
			else dst.SetSize(w, h, TypeOf(p->depth), p->nChannels);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					if (color)
					{
						double b = Get(p, x, y, 0), g = Get(p, x, y, 1), r = Get(p, x, y, 2);
						// Weighted sum, rounded and capped at 255. With coefficients 0.5, 0.3, 0.2
						// and r = 200, g = 100, b = 50, it gives 100 + 30 + 10 = 140.
						if (toGray) dst.SetPixelD64(0, x, y, System.Math.Min(255, System.Math.Round(r * m_CoefficientRed + g * m_CoefficientGreen + b * m_CoefficientBlue)));
						else dst.SetPixelRGB(0, x, y, Color.FromArgb((int)r, (int)g, (int)b));
					}
					else
						for (int k = 0; k < p->nChannels; k++) dst.SetPixelD64(k, x, y, Get(p, x, y, k));
				}
		}

		/// <summary>Frees an IplImage made by FromImage.</summary>
		public virtual unsafe void Release()
		{
			// Both fields are reset even when nothing was freed, so a second Release does nothing.
			if (m_Owned && Pointer != IntPtr.Zero) IplImage.Release((IplImage*)Pointer.ToPointer());
			m_Owned = false;
			Pointer = IntPtr.Zero;
		}
	}
}
