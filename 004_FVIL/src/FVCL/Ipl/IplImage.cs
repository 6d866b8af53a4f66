/*
 * Lays out an OpenCV IplImage header field by field and adds helpers that allocate one with its
 * pixel buffer and free it again. Create fills the header, including the row stride, the total
 * size and the colour tags. Release undoes both allocations.
 */
using System;
using System.Runtime.InteropServices;

namespace FVCL.Ipl
{
	/// <summary>The image header of OpenCV (IplImage), in its own layout.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct IplImage
	{
		/// <summary>
		/// The sign bit marks the signed depths, and ElementSize masks it off, so IPL_DEPTH_8S
		/// gives (0x80000008 &amp; 0x7fffffff)/8 = 1 byte.
		/// </summary>
		public const int IPL_DEPTH_SIGN = unchecked((int)0x80000000);
		public const int IPL_DEPTH_8U = 8, IPL_DEPTH_16U = 16, IPL_DEPTH_32F = 32, IPL_DEPTH_64F = 64;
		public const int IPL_DEPTH_8S = IPL_DEPTH_SIGN | 8, IPL_DEPTH_16S = IPL_DEPTH_SIGN | 16, IPL_DEPTH_32S = IPL_DEPTH_SIGN | 32;

		public int nSize;
		public int ID;
		public int nChannels;
		public int alphaChannel;
		public int depth;
		public fixed byte colorModel[4];
		public fixed byte channelSeq[4];
		public int dataOrder;
		public int origin;
		public int align;
		public int width;
		public int height;
		public void* roi;
		public void* maskROI;
		public void* imageId;
		public void* tileInfo;
		public int imageSize;
		public byte* imageData;
		public int widthStep;
		public fixed int BorderMode[4];
		public fixed int BorderConst[4];
		public byte* imageDataOrigin;

		/// <summary>Bytes of one channel value of a depth (0 for an unknown depth).</summary>
		public static int ElementSize(int depth) { return (depth & 0x7fffffff) / 8; }

		/// <summary>New header with its own pixel buffer (rows aligned to 4 bytes, top-left origin, interleaved channels).</summary>
		public static IplImage* Create(int width, int height, int depth, int channels)
		{
			int es = ElementSize(depth);
			// Only element sizes of 1, 2, 4 or 8 bytes pass, so an unknown depth, which gives 0,
			// returns null.
			if (width <= 0 || height <= 0 || channels < 1 || channels > 4 || (es != 1 && es != 2 && es != 4 && es != 8)) return null;
			IplImage* p = (IplImage*)Marshal.AllocHGlobal(sizeof(IplImage));
			*p = default(IplImage);
			p->nSize = sizeof(IplImage);
			p->nChannels = channels;
			p->depth = depth;
			p->align = 4;
			p->width = width;
			p->height = height;
			// Each row is rounded up to a multiple of 4 bytes, so width 10 with 3 channels at 8U
			// takes 30 bytes, rounded to 32.
			p->widthStep = (width * channels * es + 3) & ~3;
			p->imageSize = p->widthStep * height;
			// Both pointers refer to the same buffer, and Release frees it through
			// imageDataOrigin.
			p->imageData = p->imageDataOrigin = (byte*)Marshal.AllocHGlobal(p->imageSize);
			// Three or more channels are tagged RGB, and fewer are tagged GRAY. Names shorter than
			// 4 bytes are padded with zeros by the loop.
			string model = channels >= 3 ? "RGB" : "GRAY", seq = channels == 3 ? "BGR" : channels == 4 ? "BGRA" : "GRAY";
			for (int i = 0; i < 4; i++)
			{
				p->colorModel[i] = (byte)(i < model.Length ? model[i] : 0);
				p->channelSeq[i] = (byte)(i < seq.Length ? seq[i] : 0);
			}
			return p;
		}

		/// <summary>Frees a header made by Create and its pixels.</summary>
		public static void Release(IplImage* p)
		{
			if (p == null) return;
			// Frees the pixels before the header, because the header holds the only pointer to
			// them.
			if (p->imageDataOrigin != null) Marshal.FreeHGlobal((IntPtr)p->imageDataOrigin);
			Marshal.FreeHGlobal((IntPtr)p);
		}
	}
}
