using System;
using System.Runtime.InteropServices;
using FVIL;

namespace FVCL.Data
{
	/// <summary>
	/// Native half of CFviPattern: an image record followed by a mask plane (one byte a pixel,
	/// FVIL.Data.Pattern.MaskBit bits) and the pattern option.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPattern
	{
		public CFvImage Image;
		public byte* Mask;
		public int MaskWidth;
		public int MaskHeight;
		public int Option;

		static int s_Revision;

		static CFvPattern()
		{
			Record.Register<CFvPattern>(release: body =>
			{
				NativeMethods.ReleaseImage((CFvImage*)body);
				CFvPattern* p = (CFvPattern*)body;
				if (p->Mask != null) Marshal.FreeHGlobal((IntPtr)p->Mask);
				p->Mask = null;
			});
		}

		internal static IntPtr New()
		{
			return Record.New<CFvPattern>();
		}

		/// <summary>A new revision number for each pattern registered in this process.</summary>
		internal static int MakePatternRevision()
		{
			return System.Threading.Interlocked.Increment(ref s_Revision);
		}

		/// <summary>Makes the mask plane width x height, all clear.</summary>
		internal static void ResizeMask(CFvPattern* p, int width, int height)
		{
			if (p->Mask != null) Marshal.FreeHGlobal((IntPtr)p->Mask);
			p->Mask = null;
			p->MaskWidth = width; p->MaskHeight = height;
			long n = (long)width * height;
			if (n <= 0) return;
			p->Mask = (byte*)Marshal.AllocHGlobal((IntPtr)n);
			for (long i = 0; i < n; i++) p->Mask[i] = 0;
		}
	}
}
