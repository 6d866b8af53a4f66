using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using FVIL.DS;

namespace FVIL
{
	/// <summary>Memory and drawing calls of the DirectShow classes, on .NET.</summary>
	public static partial class Win32
	{
		public const uint SRCCOPY = 0x00CC0020;

		/// <summary>Copies length bytes from source to destination.</summary>
		public static unsafe void CopyMemory(IntPtr destination, IntPtr source, uint length)
		{
			Buffer.MemoryCopy(source.ToPointer(), destination.ToPointer(), length, length);
		}

		/// <summary>
		/// Draws an uncompressed 24- or 32-bit DIB (rows bottom-up for a positive height) into the
		/// device context, scaled from the source rectangle to the destination rectangle.
		/// Returns the number of lines drawn (0 on failure).
		/// </summary>
		internal static int StretchDIBits(IntPtr hdc, int xDest, int yDest, int wDest, int hDest,
			int xSrc, int ySrc, int wSrc, int hSrc, IntPtr bits, ref BITMAPINFO info, uint usage, uint rop)
		{
			BITMAPINFOHEADER h = info.bmiHeader;
			if (h.biCompression != 0 || (h.biBitCount != 24 && h.biBitCount != 32) || bits == IntPtr.Zero) return 0;
			int width = h.biWidth, height = System.Math.Abs(h.biHeight);
			int bpp = h.biBitCount / 8;
			int stride = (width * bpp + 3) & ~3;
			using (Bitmap bmp = new Bitmap(width, height, h.biBitCount == 24 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppRgb))
			{
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bmp.PixelFormat);
				byte[] row = new byte[stride];
				for (int y = 0; y < height; y++) {
					int srcRow = h.biHeight > 0 ? height - 1 - y : y;
					Marshal.Copy(new IntPtr(bits.ToInt64() + (long)srcRow * stride), row, 0, stride);
					Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), System.Math.Min(stride, data.Stride));
				}
				bmp.UnlockBits(data);
				using (Graphics g = Graphics.FromHdc(hdc)) {
					g.DrawImage(bmp, new Rectangle(xDest, yDest, wDest, hDest), new Rectangle(xSrc, ySrc, wSrc, hSrc), GraphicsUnit.Pixel);
				}
			}
			return hSrc;
		}

		/// <summary>Shows the property pages of COM objects (Windows OLE).</summary>
		[DllImport("oleaut32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, string lpszCaption,
			int cObjects, [MarshalAs(UnmanagedType.Interface, ArraySubType = UnmanagedType.IUnknown)] ref object ppUnk,
			int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);
	}
}
