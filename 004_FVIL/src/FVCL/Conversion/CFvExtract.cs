/*
 * Configures and runs a range extraction over up to 16 channels, each with its own low and high
 * bound. The execute delegate copies both bound arrays and the background mode to the engine. A
 * one-channel BIN destination is treated as a mask and changes how Proc.Check validates the
 * images. The Module1 accessors guard the channel index and store the mode as 0 or 1.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Conversion
{
	/// <summary>Extraction of the pixels whose channels all lie in their [low, high] ranges.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvExtract
	{
		public CFvImageParser Parser;
		/// <summary>
		/// Bounds are indexed by channel number, and only indices below 16 can be set or read.
		/// </summary>
		public fixed double Low[16];
		public fixed double High[16];
		public int ClearBackMode;

		static CFvExtract()
		{
			Record.Register<CFvExtract>(execute: b =>
			{
				var r = (CFvExtract*)b;
				CFvImageParser* p = &r->Parser;
				// a one-channel BIN destination takes the mask of the in-range pixels
				Data.CFvImage* d = Proc.Dst(p, 0);
				// The mask decision is made before Proc.Check runs, and it passes 0 instead of 1
				// as Proc.Check's third argument.
				bool mask = d != null && Proc.Type(d) == (int)f_imgtype.F_IMG_BIN && api.fnFIE_img_get_channels(Proc.Fie(d)) == 1;
				int st = Proc.Check(p, 1, mask ? 0 : 1, s => Module1.CheckExtractSource((Data.CFvImage*)s));
				if (st != 0) return Proc.Done(p, st);
				double[] lo = new double[16], hi = new double[16];
				// All 16 bounds are passed, whatever the source's channel count.
				for (int i = 0; i < 16; i++) { lo[i] = r->Low[i]; hi[i] = r->High[i]; }
				return Proc.Done(p, Proc.Map(api.fnFIE_extract(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)), lo, hi, r->ClearBackMode)));
			});
		}

		/// <summary>A new record: ranges [0, 0], background cleared.</summary>
		public static IntPtr New()
		{
			// ClearBackMode starts at 1, which GetClearBackMode reads as true.
			IntPtr b = Record.New<CFvExtract>();
			((CFvExtract*)b)->ClearBackMode = 1;
			return b;
		}
	}
}

internal unsafe partial class Module1
{
	internal static int CheckExtractSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	/// <summary>
	/// The setters ignore channels of 16 or more, and the getters read them as 0, with no error
	/// reported.
	/// </summary>
	internal static void SetThresholdL(FVCL.Conversion.CFvExtract* p, uint channel, double value) { if (channel < 16) p->Low[channel] = value; }
	internal static void SetThresholdH(FVCL.Conversion.CFvExtract* p, uint channel, double value) { if (channel < 16) p->High[channel] = value; }
	internal static double GetThresholdL(FVCL.Conversion.CFvExtract* p, uint channel) => channel < 16 ? p->Low[channel] : 0;
	internal static double GetThresholdH(FVCL.Conversion.CFvExtract* p, uint channel) => channel < 16 ? p->High[channel] : 0;
	internal static bool GetClearBackMode(FVCL.Conversion.CFvExtract* p) => p->ClearBackMode != 0;
	internal static bool SetClearBackMode(FVCL.Conversion.CFvExtract* p, bool value) { p->ClearBackMode = value ? 1 : 0; return true; }
}
