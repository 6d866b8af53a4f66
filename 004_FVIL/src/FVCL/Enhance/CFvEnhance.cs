/*
 * Declares records for gamma conversion, histogram equalization and histogram normalization, and
 * ties each one to an FIE engine call. The static constructor of Enhancements registers all three
 * with execute delegates. These delegates read the record's parameters and pass an engine to Run,
 * which validates the source and destination before calling it. Registration happens when
 * Enhancements is first touched, for instance through a record's CheckValidity or through Create.
 * Create allocates a record and sets Gamma to 1 or Max to 255.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Enhance
{
	// Records of the intensity enhancements; each starts with the processing root's layout.

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGammaConvert
	{
		public CFvImageParser Parser; public double Gamma;
		public static int CheckValidity(Data.CFvImage* src) => Enhancements.CheckHistogram(src);
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvHistogramEqualization
	{
		public CFvImageParser Parser;
		public static int CheckValidity(Data.CFvImage* src) => Enhancements.CheckHistogram(src);
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvHistogramNormalization
	{
		public CFvImageParser Parser; public double Threshold, Min, Max;
		public static int CheckValidity(Data.CFvImage* src) => Enhancements.CheckHistogram(src);
	}

	/// <summary>Executes and defaults of the enhancement records.</summary>
	internal static unsafe class Enhancements
	{
		static Enhancements()
		{
			// Each lambda captures the record pointer r, so the engine reads Gamma or the
			// normalization bounds at execute time, not at registration.
			Record.Register<CFvGammaConvert>(execute: b => { var r = (CFvGammaConvert*)b; return Run(&r->Parser, (s, d) => api.fnFIE_gamma_convert(s, d, r->Gamma)); });
			Record.Register<CFvHistogramEqualization>(execute: b => { var r = (CFvHistogramEqualization*)b; return Run(&r->Parser, (s, d) => api.fnFIE_hist_equalize(s, d)); });
			Record.Register<CFvHistogramNormalization>(execute: b => { var r = (CFvHistogramNormalization*)b; return Run(&r->Parser, (s, d) => api.fnFIE_hist_normalize(s, d, r->Threshold, r->Min, r->Max)); });
		}

		/// <summary>Images with a histogram: UC8 and US16.</summary>
		internal static int CheckHistogram(Data.CFvImage* src)
		{
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Proc.Type(src);
			// Any type other than UC8 or US16 gives INVALID_SRC_IMAGETYPE, even for a destination;
			// Run turns that into INVALID_DST_IMAGETYPE for destination images.
			return t == (int)f_imgtype.F_IMG_UC8 || t == (int)f_imgtype.F_IMG_US16 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>One source, one destination of its type, size and channels; runs the engine.</summary>
		static int Run(CFvImageParser* p, Func<FHANDLE, FHANDLE, int> engine)
		{
			int st = Proc.Check(p, 1, 1, s => CheckHistogram((Data.CFvImage*)s),
				d => CheckHistogram((Data.CFvImage*)d) == 0 ? 0 : FVIL.ErrorCode.INVALID_DST_IMAGETYPE);
			// This check is reached only when both images passed; a UC8 source with a US16
			// destination fails here with NOMATCH_IMAGETYPE.
			if (st == 0 && Proc.Type(Proc.Src(p, 0)) != Proc.Type(Proc.Dst(p, 0))) st = FVIL.ErrorCode.NOMATCH_IMAGETYPE;
			if (st != 0) return Proc.Done(p, st);
			return Proc.Done(p, Proc.Map(engine(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)))));
		}

		/// <summary>Allocates a record with its defaults.</summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			IntPtr b = Record.New<T>();
			if (typeof(T) == typeof(CFvGammaConvert)) ((CFvGammaConvert*)b)->Gamma = 1;
			// Min and Threshold keep whatever Record.New left.
			if (typeof(T) == typeof(CFvHistogramNormalization)) ((CFvHistogramNormalization*)b)->Max = 255;
			return b;
		}
	}
}
