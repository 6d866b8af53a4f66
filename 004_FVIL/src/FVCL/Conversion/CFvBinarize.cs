/*
 * Binarization records and their execution. Each record starts with CFvImageParser, so the Proc
 * helpers read its image slots. The static constructor of Binarizations registers an execute hook
 * for every record type, and Create triggers it, so allocating through Create is what makes
 * Record.Execute work. Fixed-threshold and local methods go through Run: one checked source and
 * one destination of the same size, then an engine call whose status is mapped and stored.
 * Automatic methods go through Auto, which finds one threshold per channel, keeps them in
 * CFvThresholds and binarizes each channel at its threshold. The NativeMethods and Module1 thunks
 * check sources and get or set fields.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Conversion
{
	// Records of the binarizations. Each starts with the processing root's layout; the
	// parameters are plain fields, the thresholds found by the automatic methods are kept per
	// channel for LoadFromBody.

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvConversion { public CFvImageParser Parser; }

	/// <summary>Thresholds found per channel.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvThresholds
	{
		/// <summary>
		/// At most 16 thresholds are kept; the image parser likewise has 16 slots of each kind.
		/// </summary>
		public const int Max = 16;
		public uint Count;
		public fixed int Values[Max];
		public uint GetCount() => Count;
		/// <summary>
		/// Only entries below Count come from the last run; the buffer is not cleared, so later
		/// entries can hold values from an earlier run.
		/// </summary>
		public int this[uint i] { get { fixed (int* v = Values) return v[i]; } }
		internal void Set(int[] values)
		{
			// Truncates to Max; for example, with 20 channels Count is 16 and only the first 16
			// are kept, while Auto still passes all 20 to the engine.
			Count = (uint)Math.Min(values.Length, Max);
			fixed (int* v = Values) for (int i = 0; i < Count; i++) v[i] = values[i];
		}
	}

	[StructLayout(LayoutKind.Sequential)] public struct CFvBinarize { public CFvImageParser Parser; public double Threshold; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvBinarizeBandThreshold { public CFvImageParser Parser; public double ThresholdL, ThresholdH; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvBackgroundRemove { public CFvImageParser Parser; public int HorzSize, VertSize; }
	/// <summary>
	/// BorderValue is passed to the engine as the value used with BorderMode; Offset is passed in
	/// the coefficient position of the local binarization.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvBinarizeShiftAverage { public CFvImageParser Parser; public int AreaHorzSize, AreaVertSize, Offset, BorderMode; public double BorderValue; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvHysteresisRLE { public CFvImageParser Parser; public double High, Low; public int NoiseEdge; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvHysteresisStackUS16 { public CFvImageParser Parser; public double High, Low; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizeDiscrimination
	{
		public CFvImageParser Parser; public CFvThresholds thresholds;
		/// <summary>
		/// Only UC8 and US16 sources, the same check Auto uses.
		/// </summary>
		public static int CheckValidity(Data.CFvImage* src) => Binarizations.CheckLevels(src);
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizeKittler
	{
		public CFvImageParser Parser; public CFvThresholds thresholds;
		public static int CheckValidity(Data.CFvImage* src) => Binarizations.CheckLevels(src);
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizeGradient
	{
		public CFvImageParser Parser; public CFvThresholds thresholds; public int EdgeFactor;
		public static int CheckValidity(Data.CFvImage* src) => Binarizations.CheckLevels(src);
		public int GetEdgeFactor() => EdgeFactor;
		/// <summary>
		/// Accepts 1 to 100; Create sets 10, whereas a record from Record.New alone starts at 0.
		/// </summary>
		public bool SetEdgeFactor(int value) { if (value < 1 || value > 100) return false; EdgeFactor = value; return true; }
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizeLaplacian
	{
		public CFvImageParser Parser; public CFvThresholds thresholds; public int EdgeFactor;
		public static int CheckValidity(Data.CFvImage* src) => Binarizations.CheckLevels(src);
		public int GetEdgeFactor() => EdgeFactor;
		public bool SetEdgeFactor(int value) { if (value < 1 || value > 100) return false; EdgeFactor = value; return true; }
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizePTile
	{
		public CFvImageParser Parser; public CFvThresholds thresholds; public int Rate;
		public static int CheckValidity(Data.CFvImage* src) => Binarizations.CheckLevels(src);
		public int GetRate() => Rate;
		/// <summary>
		/// Accepts 0 to 100 inclusive; Create sets 50.
		/// </summary>
		public bool SetRate(int value) { if (value < 0 || value > 100) return false; Rate = value; return true; }
		/// <summary>
		/// The number of channels whose thresholds the last successful search stored, or 0 after a
		/// failed run.
		/// </summary>
		public uint GetChannel() => thresholds.Count;
		public int GetThreshold(uint channel) => thresholds[channel];
	}

	/// <summary>Local-threshold record shared by Niblack and Sauvola.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizeNiblack
	{
		/// <summary>
		/// Niblack executes with CoefficientR replaced by 0; Sauvola embeds this record and does
		/// use CoefficientR.
		/// </summary>
		public CFvImageParser Parser; public int AreaHorzSize, AreaVertSize, BorderMode; public double CoefficientK, CoefficientR;
		public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src);
		public int GetAreaHorzSize() => AreaHorzSize;
		public bool SetAreaHorzSize(int value) { if (value < 1) return false; AreaHorzSize = value; return true; }
		public int GetAreaVertSize() => AreaVertSize;
		public bool SetAreaVertSize(int value) { if (value < 1) return false; AreaVertSize = value; return true; }
		public double GetCoefficientK() => CoefficientK;
		public bool SetCoefficientK(double value) { CoefficientK = value; return true; }
		public int GetBorderMode() => BorderMode;
		public bool SetBorderMode(int value) { if (!Binarizations.LocalBorder(value)) return false; BorderMode = value; return true; }
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvBinarizeSauvola
	{
		/// <summary>
		/// As the first field, the embedded record puts CFvImageParser at offset 0, so this record
		/// works with the Proc helpers and Create can cast it to CFvBinarizeNiblack.
		/// </summary>
		public CFvBinarizeNiblack Local;
		public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src);
		public int GetAreaHorzSize() => Local.AreaHorzSize;
		public bool SetAreaHorzSize(int value) => Local.SetAreaHorzSize(value);
		public int GetAreaVertSize() => Local.AreaVertSize;
		public bool SetAreaVertSize(int value) => Local.SetAreaVertSize(value);
		public double GetCoefficientK() => Local.CoefficientK;
		public bool SetCoefficientK(double value) => Local.SetCoefficientK(value);
		public double GetCoefficientR() => Local.CoefficientR;
		/// <summary>
		/// Written as !(value &gt; 0) so that zero, negatives and NaN are all refused.
		/// </summary>
		public bool SetCoefficientR(double value) { if (!(value > 0)) return false; Local.CoefficientR = value; return true; }
		public int GetBorderMode() => Local.BorderMode;
		public bool SetBorderMode(int value) => Local.SetBorderMode(value);
	}

	/// <summary>Executes and defaults of the binarization records.</summary>
	internal static unsafe class Binarizations
	{
		/// <summary>
		/// Method codes passed to fnFIE_binarize_local to select the local threshold rule.
		/// </summary>
		const int Local = 0, Niblack = 1, Sauvola = 2;

		static Binarizations()
		{
			// A plain threshold is a band with no upper bound: Threshold is the lower limit and
			// positive infinity the upper.
			Record.Register<CFvBinarize>(execute: b => { var r = (CFvBinarize*)b; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_binarize(s, d, r->Threshold, double.PositiveInfinity)); });
			Record.Register<CFvBinarizeBandThreshold>(execute: b => { var r = (CFvBinarizeBandThreshold*)b; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_binarize(s, d, r->ThresholdL, r->ThresholdH)); });
			// The automatic methods differ only in the find function that Auto calls per channel;
			// Gradient and Laplacian share the edge search, told apart by the last argument, 0 or
			// 1.
			Record.Register<CFvBinarizeDiscrimination>(execute: b => { var r = (CFvBinarizeDiscrimination*)b; return Auto(&r->Parser, &r->thresholds, (s, c) => api.fnFIE_threshold_discrimination(s, c)); });
			Record.Register<CFvBinarizeKittler>(execute: b => { var r = (CFvBinarizeKittler*)b; return Auto(&r->Parser, &r->thresholds, (s, c) => api.fnFIE_threshold_kittler(s, c)); });
			Record.Register<CFvBinarizeGradient>(execute: b => { var r = (CFvBinarizeGradient*)b; return Auto(&r->Parser, &r->thresholds, (s, c) => api.fnFIE_threshold_edge(s, c, r->EdgeFactor, 0)); });
			Record.Register<CFvBinarizeLaplacian>(execute: b => { var r = (CFvBinarizeLaplacian*)b; return Auto(&r->Parser, &r->thresholds, (s, c) => api.fnFIE_threshold_edge(s, c, r->EdgeFactor, 1)); });
			Record.Register<CFvBinarizePTile>(execute: b => { var r = (CFvBinarizePTile*)b; return Auto(&r->Parser, &r->thresholds, (s, c) => api.fnFIE_threshold_ptile(s, c, r->Rate)); });
			// The shift average passes Offset as the coefficient, 0 as the second coefficient, and
			// its own BorderValue.
			Record.Register<CFvBinarizeShiftAverage>(execute: b => { var r = (CFvBinarizeShiftAverage*)b; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_binarize_local(s, d, Local, r->AreaHorzSize, r->AreaVertSize, r->Offset, 0, r->BorderMode, r->BorderValue)); });
			Record.Register<CFvBinarizeNiblack>(execute: b => { var r = (CFvBinarizeNiblack*)b; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_binarize_local(s, d, Niblack, r->AreaHorzSize, r->AreaVertSize, r->CoefficientK, 0, r->BorderMode, 0)); });
			// Sauvola takes its fields through the embedded Local record.
			Record.Register<CFvBinarizeSauvola>(execute: b => { var r = &((CFvBinarizeSauvola*)b)->Local; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_binarize_local(s, d, Sauvola, r->AreaHorzSize, r->AreaVertSize, r->CoefficientK, r->CoefficientR, r->BorderMode, 0)); });
			// The engine takes Low before High, the reverse of the field order.
			Record.Register<CFvHysteresisRLE>(execute: b => { var r = (CFvHysteresisRLE*)b; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_hysteresis(s, d, r->Low, r->High, r->NoiseEdge)); });
			// The US16 variant accepts only US16 sources and passes 0 in NoiseEdge's place.
			Record.Register<CFvHysteresisStackUS16>(execute: b => { var r = (CFvHysteresisStackUS16*)b; return Run(&r->Parser, CheckUS16, (s, d) => api.fnFIE_hysteresis(s, d, r->Low, r->High, 0)); });
			// The only registration that passes dstCheck, so its destination must be scalar rather
			// than BIN or UC8.
			Record.Register<CFvBackgroundRemove>(execute: b => { var r = (CFvBackgroundRemove*)b; return Run(&r->Parser, Proc.CheckScalar, (s, d) => api.fnFIE_background_remove(s, d, r->HorzSize, r->VertSize), Proc.CheckDstScalar); });
		}

		/// <summary>Sources of the automatic thresholds: UC8 and US16 (levels with a histogram).</summary>
		internal static int CheckLevels(Data.CFvImage* src)
		{
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Proc.Type(src);
			// 0 means accepted; a null image is reported before its type is read.
			return t == (int)f_imgtype.F_IMG_UC8 || t == (int)f_imgtype.F_IMG_US16 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		internal static int CheckUS16(Data.CFvImage* src)
		{
			if (src == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			return Proc.Type(src) == (int)f_imgtype.F_IMG_US16 ? 0 : FVIL.ErrorCode.INVALID_SRC_IMAGETYPE;
		}

		/// <summary>Border modes of the local thresholds: none, continuous and the mirrors.</summary>
		internal static bool LocalBorder(int mode)
		{
			// Four modes are accepted here, whereas the Module1 setter for the shift average
			// accepts any value from 0 to 6.
			return mode == (int)f_border_mode.F_BORDER_NONE || mode == (int)f_border_mode.F_BORDER_CONTINUOUS
				|| mode == (int)f_border_mode.F_BORDER_MIRROR1 || mode == (int)f_border_mode.F_BORDER_MIRROR2;
		}

		/// <summary>
		/// A delegate is needed because pointer types cannot be generic type arguments of Func.
		/// </summary>
		internal delegate int ImageCheck(Data.CFvImage* image);

		/// <summary>One source and one binary (BIN or UC8) destination of its size; runs the engine.</summary>
		static int Run(CFvImageParser* p, ImageCheck check, Func<FHANDLE, FHANDLE, int> engine, ImageCheck dstCheck = null)
		{
			// Proc.Check requires the destination to match the source's width, height and channel
			// count; without dstCheck the destination must be BIN or UC8.
			int st = Proc.Check(p, 1, 1, s => check((Data.CFvImage*)s),
				d => dstCheck != null ? dstCheck((Data.CFvImage*)d) : Proc.CheckDstBinary((Data.CFvImage*)d));
			if (st != 0) return Proc.Done(p, st);
			// Engine f_err codes go through Proc.Map; Done stores the mapped status in the header
			// and returns it.
			return Proc.Done(p, Proc.Map(engine(Proc.Fie(Proc.Src(p, 0)), Proc.Fie(Proc.Dst(p, 0)))));
		}

		/// <summary>
		/// Finds a threshold per channel with find (negative: an engine error), keeps them in the
		/// record and binarizes each channel at its threshold.
		/// </summary>
		static int Auto(CFvImageParser* p, CFvThresholds* thresholds, Func<FHANDLE, int, int> find)
		{
			// Reset first, so a failed check or search leaves no thresholds from an earlier run
			// visible through Count.
			thresholds->Count = 0;
			return Run(p, CheckLevels, (s, d) =>
			{
				int n = api.fnFIE_img_get_channels(s);
				var t = new int[n];
				for (int c = 0; c < n; c++)
				{
					t[c] = find(s, c);
					// A negative result is returned as the engine status and mapped; for example,
					// if channel 1 fails, no binarization runs and Count stays 0.
					if (t[c] < 0) return t[c];
				}
				// Stored before binarizing, so the thresholds are kept even if the binarization
				// call fails.
				thresholds->Set(t);
				return api.fnFIE_binarize_channels(s, d, t);
			});
		}

		/// <summary>Allocates a record with its defaults.</summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			// Record.New zero-fills the record; the type tests below then write the defaults for
			// the one matching type, and other types keep zeros.
			IntPtr b = Record.New<T>();
			if (typeof(T) == typeof(CFvBinarize)) ((CFvBinarize*)b)->Threshold = 128;
			if (typeof(T) == typeof(CFvBinarizeBandThreshold)) { ((CFvBinarizeBandThreshold*)b)->ThresholdL = 64; ((CFvBinarizeBandThreshold*)b)->ThresholdH = 192; }
			if (typeof(T) == typeof(CFvBinarizeGradient)) ((CFvBinarizeGradient*)b)->EdgeFactor = 10;
			if (typeof(T) == typeof(CFvBinarizeLaplacian)) ((CFvBinarizeLaplacian*)b)->EdgeFactor = 10;
			if (typeof(T) == typeof(CFvBinarizePTile)) ((CFvBinarizePTile*)b)->Rate = 50;
			if (typeof(T) == typeof(CFvBackgroundRemove)) { ((CFvBackgroundRemove*)b)->HorzSize = 15; ((CFvBackgroundRemove*)b)->VertSize = 15; }
			if (typeof(T) == typeof(CFvBinarizeShiftAverage))
			{
				var r = (CFvBinarizeShiftAverage*)b;
				r->AreaHorzSize = 15; r->AreaVertSize = 15; r->BorderMode = (int)f_border_mode.F_BORDER_CONTINUOUS;
			}
			if (typeof(T) == typeof(CFvBinarizeNiblack) || typeof(T) == typeof(CFvBinarizeSauvola))
			{
				// The cast also serves Sauvola because its embedded Local record is its first
				// field; the two types get K values of 0.5 and -0.2, and both get R = 128.
				var r = (CFvBinarizeNiblack*)b;
				bool sauvola = typeof(T) == typeof(CFvBinarizeSauvola);
				r->AreaHorzSize = 15; r->AreaVertSize = 15; r->BorderMode = (int)f_border_mode.F_BORDER_CONTINUOUS;
				r->CoefficientK = sauvola ? 0.5 : -0.2; r->CoefficientR = 128;
			}
			if (typeof(T) == typeof(CFvHysteresisRLE)) { ((CFvHysteresisRLE*)b)->High = 192; ((CFvHysteresisRLE*)b)->Low = 64; }
			// US16 defaults: High 49152 and Low 16384.
			if (typeof(T) == typeof(CFvHysteresisStackUS16)) { ((CFvHysteresisStackUS16*)b)->High = 49152; ((CFvHysteresisStackUS16*)b)->Low = 16384; }
			return b;
		}
	}
}

/// <summary>Thunks of the binarization records.</summary>
internal static unsafe partial class NativeMethods
{
	/// <summary>
	/// The plain, band and background-removal source checks all accept any scalar type.
	/// </summary>
	internal static int fviCheckBinarizeValidity(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int fviCheckBinarizeBandThresholdValidity(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int fviCheckBackgroundRemoveValidity(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static double fviGetBinarizeThreshold(FVCL.Conversion.CFvBinarize* p) => p->Threshold;
	internal static bool fviSetBinarizeThreshold(FVCL.Conversion.CFvBinarize* p, double v) { p->Threshold = v; return true; }
	internal static double fviGetBinarizeBandThresholdThresholdL(FVCL.Conversion.CFvBinarizeBandThreshold* p) => p->ThresholdL;
	internal static bool fviSetBinarizeBandThresholdThresholdL(FVCL.Conversion.CFvBinarizeBandThreshold* p, double v) { p->ThresholdL = v; return true; }
	internal static double fviGetBinarizeBandThresholdThresholdH(FVCL.Conversion.CFvBinarizeBandThreshold* p) => p->ThresholdH;
	internal static bool fviSetBinarizeBandThresholdThresholdH(FVCL.Conversion.CFvBinarizeBandThreshold* p, double v) { p->ThresholdH = v; return true; }
}

internal unsafe partial class Module1
{
	internal static int CheckBinarizeShiftAverageSource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckHysteresisRLESource(FVCL.Data.CFvImage* src) => FVCL.Proc.CheckScalar(src);
	internal static int CheckHysteresisStackUS16Source(FVCL.Data.CFvImage* src) => FVCL.Conversion.Binarizations.CheckUS16(src);
	internal static int GetAreaHorzSize(FVCL.Conversion.CFvBinarizeShiftAverage* p) => p->AreaHorzSize;
	internal static bool SetAreaHorzSize(FVCL.Conversion.CFvBinarizeShiftAverage* p, int v) { if (v < 1) return false; p->AreaHorzSize = v; return true; }
	internal static int GetAreaVertSize(FVCL.Conversion.CFvBinarizeShiftAverage* p) => p->AreaVertSize;
	internal static bool SetAreaVertSize(FVCL.Conversion.CFvBinarizeShiftAverage* p, int v) { if (v < 1) return false; p->AreaVertSize = v; return true; }
	internal static int GetOffset(FVCL.Conversion.CFvBinarizeShiftAverage* p) => p->Offset;
	internal static bool SetOffset(FVCL.Conversion.CFvBinarizeShiftAverage* p, int v) { p->Offset = v; return true; }
	internal static int GetBorderMode(FVCL.Conversion.CFvBinarizeShiftAverage* p) => p->BorderMode;
	/// <summary>
	/// Accepts 0 to 6, which differs from the LocalBorder set used by Niblack and Sauvola.
	/// </summary>
	internal static bool SetBorderMode(FVCL.Conversion.CFvBinarizeShiftAverage* p, int v) { if (v < 0 || v > 6) return false; p->BorderMode = v; return true; }
	internal static double GetBorderValue(FVCL.Conversion.CFvBinarizeShiftAverage* p) => p->BorderValue;
	internal static bool SetBorderValue(FVCL.Conversion.CFvBinarizeShiftAverage* p, double v) { p->BorderValue = v; return true; }
}
