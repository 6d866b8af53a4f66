/*
 * Defines the filter records as sequential native structs and the Filters class, which gives each
 * record an execute and its default parameters. Every record except CFvFilterKernel starts with
 * the CFvImageParser layout, directly or through CFvFilter or CFvAnyCross, so the shared helpers
 * reach the images and border settings by casting the record pointer. An execute checks the
 * parser's sources and destinations through Proc.Check and turns each image into an engine handle.
 * It then calls a braderio.api function with the record's fields and returns that status after
 * Proc.Map and Proc.Done. Create allocates a record and applies the defaults table; kernel
 * coefficients live in unmanaged memory that Resize replaces and Release frees.
 */
using System;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Filter
{
	// Records of the filters. Each starts with the processing root's layout (CFvImageParser);
	// the filters with a border mode start with CFvFilter. Parameters are plain fields that the
	// Module1 thunks read and check; the execute registered for each record checks its images
	// and runs the engine (braderio.api).

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFilter
	{
		/// <summary>
		/// Must stay first: the executes hand &amp;Parser to Run, and Filter writes BorderMode by
		/// casting records that begin with CFvFilter.
		/// </summary>
		public CFvImageParser Parser;
		/// <summary>
		/// Int value of f_border_mode; Create sets it to F_BORDER_CONTINUOUS for each record whose
		/// initializer calls Filter.
		/// </summary>
		public int BorderMode;
		/// <summary>
		/// Passed to the engine together with BorderMode; no initializer in the defaults table
		/// writes it.
		/// </summary>
		public double BorderValue;
	}

	[StructLayout(LayoutKind.Sequential)] public struct CFvSobelFilter { public CFvFilter Base; public int CalcMode; }
	/// <summary>
	/// Carries no parameters beyond the border settings; its execute passes only BorderMode and
	/// BorderValue.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvSobelDir { public CFvFilter Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvPrewitt { public CFvFilter Base; public int CalcMode; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvRobertsFilter { public CFvFilter Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvSharp { public CFvFilter Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvSolodelFilter { public CFvFilter Base; public int ObjectColor; }
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvAverageFilter { public CFvFilter Base; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src); }
	/// <summary>
	/// Horz and Vert go to the engine where the fixed-size average execute passes 3 and 3; Create
	/// sets both to 3.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvAverageMxN { public CFvFilter Base; public int Horz, Vert; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src); }
	[StructLayout(LayoutKind.Sequential)] public struct CFvVarianceMxN { public CFvFilter Base; public int Horz, Vert; }
	/// <summary>
	/// Has no CFvFilter and no BorderValue: its BorderMode sits right after Parser, and its execute
	/// passes 0 where the others pass a border value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public unsafe struct CFvMedianMxN { public CFvImageParser Parser; public int BorderMode, Horz, Vert; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckInteger(src); }
	[StructLayout(LayoutKind.Sequential)] public struct CFvRankFilter { public CFvFilter Base; public int Rank; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvAnyCross { public CFvFilter Base; public int Neib, Color; public double Bias, Threshold; }
	/// <summary>
	/// Holds only a CFvAnyCross, so Cross can read this record and the two below through a
	/// CFvAnyCross pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvAnyCrossThreshold { public CFvAnyCross Cross; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvZeroCross { public CFvAnyCross Cross; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvZeroCrossThreshold { public CFvAnyCross Cross; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvGaussianFilter { public CFvFilter Base; public double Sigma; public int ProcMode; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvGaussian1DFilter { public CFvFilter Base; public double Sigma; public int ProcMode, Derivative, DerivativeDirection; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvGaussian2DFilter { public CFvFilter Base; public double Sigma; public int ProcMode, DerivativeX, DerivativeY; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvDoGFilter { public CFvFilter Base; public double Sigma1, Sigma2; public int ProcMode; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvHarrisFilter { public CFvImageParser Parser; public double Sigma, CoefficientK; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvNms { public CFvImageParser Parser; public double Threshold; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvNmsDir { public CFvImageParser Parser; public double Threshold; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvNmsSimple { public CFvFilter Base; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvNmsCanny { public CFvImageParser Parser; public double ThresholdL, ThresholdH, ResultL, ResultH; }
	/// <summary>
	/// MinLength is stored unsigned but cast to int when handed to the engine.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)] public struct CFvCannyEdge { public CFvImageParser Parser; public int ThresholdMode; public uint MinLength; public double RatioThresholdL, RatioThresholdH, MagThresholdL, MagThresholdH, Sigma; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvAddNoiseUniform { public CFvImageParser Parser; public double Low, High; public int Seed; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvDistanceTransform { public CFvImageParser Parser; public int Mode; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvBFilter { public CFvImageParser Parser; public int Color, Xdot, Ydot, Direct; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvStegerFilter { public CFvImageParser Parser; public double Sigma, Threshold; public int LineMode; }
	[StructLayout(LayoutKind.Sequential)] public struct CFvThinningFilter { public CFvImageParser Parser; public int ObjectColor, ThinningMode; }

	// Records whose file calls static members on them.
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvAddNoiseGauss
	{
		public CFvImageParser Parser; public double Ave, Var; public int Seed;
		/// <summary>
		/// Source check used by this record's execute; it accepts what Proc.CheckScalar accepts.
		/// </summary>
		public static int fvcl_filter_addng_check_validity(Data.CFvImage* src) => Proc.CheckScalar(src);
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvAddNoiseSaltAndPepper
	{
		public CFvImageParser Parser; public double SaltRate, SaltVal, PepperRate, PepperVal; public int Seed;
		/// <summary>
		/// Source check for the salt-and-pepper execute, delegating to Proc.CheckScalar.
		/// </summary>
		public static int fvcl_filter_addnsp_check_validity(Data.CFvImage* src) => Proc.CheckScalar(src);
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvKirsch { public CFvFilter Base; public double Denom; public int CalcMode; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src); }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvRobinson { public CFvFilter Base; public double Denom; public int CalcMode; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src); }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvMedianFilter { public CFvFilter Base; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckInteger(src); }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvMedianApproxFilter { public CFvFilter Base; public static int CheckValidity(Data.CFvImage* src) => Proc.CheckInteger(src); }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLaplacianFilter
	{
		public CFvFilter Base; public int MatrixType;
		public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src);
		public int GetMatrixType() => MatrixType;
		public bool SetMatrixType(int value)
		{
			// Only 4 and 8 are accepted; 6, for example, returns false and leaves MatrixType
			// unchanged.
			if (value != 4 && value != 8) return false;
			MatrixType = value;
			return true;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLoGFilter
	{
		public CFvFilter Base; public double Sigma; public int ProcMode;
		public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src);
		public double GetSigma() => Sigma;
		/// <summary>
		/// Written as !(value &gt; 0) so that NaN is refused along with zero and negative values.
		/// </summary>
		public bool SetSigma(double value) { if (!(value > 0)) return false; Sigma = value; return true; }
		public int GetProcMode() => ProcMode;
		/// <summary>
		/// Accepts 0 or 1 only; 2 returns false and keeps the current mode.
		/// </summary>
		public bool SetProcMode(int value) { if (value < 0 || value > 1) return false; ProcMode = value; return true; }
	}

	/// <summary>Coefficients of an arbitrary kernel (rows x columns doubles, row-major).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFilterKernel
	{
		public CFvObject Header;
		/// <summary>
		/// Unmanaged block of Rows*Columns doubles from AllocHGlobal, owned by this record; Resize
		/// replaces it and Release frees it.
		/// </summary>
		public double* Data;
		public int Rows, Columns, AnchorX, AnchorY;
		public double Denom;

		public static bool Resize(CFvFilterKernel* k, uint columns, uint rows)
		{
			// Zero in either dimension sets INVALID_PARAMETER on the header and keeps the old
			// coefficients and size.
			if (columns < 1 || rows < 1) { k->Header.ErrorCode = FVIL.ErrorCode.INVALID_PARAMETER; return false; }
			// The new block is allocated and zeroed before the old one is freed, so no
			// coefficients carry over: after a resize every entry is 0.
			double* d = (double*)Marshal.AllocHGlobal((int)(columns * rows * sizeof(double)));
			for (int i = 0; i < columns * rows; i++) d[i] = 0;
			if (k->Data != null) Marshal.FreeHGlobal((IntPtr)k->Data);
			k->Data = d;
			k->Columns = (int)columns; k->Rows = (int)rows;
			// The anchor moves to the centre by integer division: 3x3 gives (1,1), and 4 columns
			// by 2 rows gives (2,1).
			k->AnchorX = (int)columns / 2; k->AnchorY = (int)rows / 2;
			return true;
		}
		public static double* GetAddress(CFvFilterKernel* k) => k->Data;
		/// <summary>
		/// Returns the record pointer itself as the handle.
		/// </summary>
		public static void* GetHandle(CFvFilterKernel* k) => k;
		public static int GetRows(CFvFilterKernel* k) => k->Rows;
		public static int GetColumns(CFvFilterKernel* k) => k->Columns;
		public static double GetDenom(CFvFilterKernel* k) => k->Denom;
		/// <summary>
		/// Zero is refused because the value is handed to the engine as the denominator; the
		/// previous value stays.
		/// </summary>
		public static bool SetDenom(CFvFilterKernel* k, double value) { if (value == 0) return false; k->Denom = value; return true; }
		public static bool SetAnchor(CFvFilterKernel* k, int x, int y)
		{
			// Both coordinates must index inside the current size: on a 3x3 kernel (2,2) is
			// accepted and (3,0) is refused.
			if (x < 0 || y < 0 || x >= k->Columns || y >= k->Rows) return false;
			k->AnchorX = x; k->AnchorY = y;
			return true;
		}
		/// <summary>Frees the coefficients (the record itself is freed by its owner).</summary>
		internal static void Release(IntPtr body)
		{
			CFvFilterKernel* k = (CFvFilterKernel*)body;
			if (k->Data != null) Marshal.FreeHGlobal((IntPtr)k->Data);
			// Nulling Data lets a later Release or Resize skip the free for this block.
			k->Data = null;
		}
		/// <summary>A 3x3 kernel with denominator 1 and its release hook registered.</summary>
		public static IntPtr New()
		{
			// Registers Release as the hook for CFvFilterKernel before a record of it is
			// allocated; this runs on each call.
			Record.Register<CFvFilterKernel>(release: Release);
			IntPtr b = Record.New<CFvFilterKernel>();
			// Resize allocates the zeroed 3x3 block and centres the anchor at (1,1).
			Resize((CFvFilterKernel*)b, 3, 3);
			((CFvFilterKernel*)b)->Denom = 1;
			return b;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvArbitraryKernelFilter
	{
		public CFvFilter Base;
		/// <summary>
		/// Embedded rather than pointed to: GetKernel returns its address inside this record, and
		/// the release hook registered for CFvArbitraryKernelFilter frees its coefficients.
		/// </summary>
		public CFvFilterKernel Kernel;
		public static int CheckValidity(Data.CFvImage* src) => Proc.CheckScalar(src);
		public static CFvFilterKernel* GetKernel(CFvArbitraryKernelFilter* f) => &f->Kernel;
	}

	/// <summary>
	/// The records' executes and their defaults. Each New allocates a record with its
	/// parameters' defaults; the static constructor registers every execute first.
	/// </summary>
	internal static unsafe class Filters
	{
		/// <summary>
		/// Border mode that Filter writes into new records, kept as the int stored in the records.
		/// </summary>
		const int Continuous = (int)f_border_mode.F_BORDER_CONTINUOUS;

		/// <summary>
		/// As an explicit static constructor it runs before Create's first read of s_defaults, so
		/// the executes and the kernel filter's release hook are registered before Create makes a
		/// record.
		/// </summary>
		static Filters()
		{
			// Each execute casts the record pointer back to its own type and passes &r->Base, so
			// Run works on the shared part while the engine lambda reads the record's own fields
			// when it is called.
			Record.Register<CFvSobelFilter>(execute: b => { var r = (CFvSobelFilter*)b; return Run(&r->Base, Module1.CheckSobelFilterSource, (s, d) => api.fnFIE_sobel_filter(s, d, r->CalcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvSobelDir>(execute: b => { var r = (CFvSobelDir*)b; return Run(&r->Base, Module1.CheckSobelDirSource, (s, d) => api.fnFIE_sobel_dir(s, d, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvPrewitt>(execute: b => { var r = (CFvPrewitt*)b; return Run(&r->Base, Module1.CheckPrewittSource, (s, d) => api.fnFIE_prewitt_filter(s, d, r->CalcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvRobertsFilter>(execute: b => { var r = (CFvRobertsFilter*)b; return Run(&r->Base, Module1.CheckRobertsFilterSource, (s, d) => api.fnFIE_roberts_filter(s, d, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvRobinson>(execute: b => { var r = (CFvRobinson*)b; return Run(&r->Base, Module1.CheckRobinsonSource, (s, d) => api.fnFIE_robinson_filter(s, d, r->Denom, r->CalcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvKirsch>(execute: b => { var r = (CFvKirsch*)b; return Run(&r->Base, CFvKirsch.CheckValidity, (s, d) => api.fnFIE_kirsch_filter(s, d, r->Denom, r->CalcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvLaplacianFilter>(execute: b => { var r = (CFvLaplacianFilter*)b; return Run(&r->Base, CFvLaplacianFilter.CheckValidity, (s, d) => api.fnFIE_laplacian_filter(s, d, r->MatrixType, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvSharp>(execute: b => { var r = (CFvSharp*)b; return Run(&r->Base, Module1.CheckSharpSource, (s, d) => api.fnFIE_sharp_filter(s, d, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvSolodelFilter>(execute: b => { var r = (CFvSolodelFilter*)b; return Run(&r->Base, Module1.CheckSolodelFilterSource, (s, d) => api.fnFIE_line_filter(s, d, r->ObjectColor, r->Base.BorderMode, r->Base.BorderValue)); });
			// The 3x3 filters pass a fixed window of 3 and 3 where their MxN counterparts pass
			// Horz and Vert.
			Record.Register<CFvAverageFilter>(execute: b => { var r = (CFvAverageFilter*)b; return Run(&r->Base, CFvAverageFilter.CheckValidity, (s, d) => api.fnFIE_average_filter(s, d, 3, 3, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvAverageMxN>(execute: b => { var r = (CFvAverageMxN*)b; return Run(&r->Base, CFvAverageFilter.CheckValidity, (s, d) => api.fnFIE_average_filter(s, d, r->Horz, r->Vert, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvVarianceMxN>(execute: b => { var r = (CFvVarianceMxN*)b; return Run(&r->Base, Module1.CheckVarianceMxNSource, (s, d) => api.fnFIE_variance_filter(s, d, r->Horz, r->Vert, r->Base.BorderMode, r->Base.BorderValue)); });
			// The engine call goes through Kernel, which copies the coefficients first and fails
			// when the kernel has none.
			Record.Register<CFvArbitraryKernelFilter>(execute: b => { var r = (CFvArbitraryKernelFilter*)b; return Run(&r->Base, CFvArbitraryKernelFilter.CheckValidity, (s, d) => Kernel(s, d, r)); });
			// Releasing this record frees only the embedded kernel's coefficient block, reached
			// through the address of the Kernel field.
			Record.Register<CFvArbitraryKernelFilter>(release: b => CFvFilterKernel.Release((IntPtr)(&((CFvArbitraryKernelFilter*)b)->Kernel)));
			Record.Register<CFvMedianFilter>(execute: b => { var r = (CFvMedianFilter*)b; return Run(&r->Base, CFvMedianFilter.CheckValidity, (s, d) => api.fnFIE_median_filter(s, d, 3, 3, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvMedianApproxFilter>(execute: b => { var r = (CFvMedianApproxFilter*)b; return Run(&r->Base, CFvMedianApproxFilter.CheckValidity, (s, d) => api.fnFIE_median_approx_filter(s, d, r->Base.BorderMode, r->Base.BorderValue)); });
			// Uses the general Run with one source and one destination because this record lacks
			// CFvFilter; the border value is fixed at 0.
			Record.Register<CFvMedianMxN>(execute: b => { var r = (CFvMedianMxN*)b; return Run(&r->Parser, 1, 1, CFvMedianMxN.CheckValidity, (s, d) => api.fnFIE_median_filter(s[0], d[0], r->Horz, r->Vert, r->BorderMode, 0)); });
			Record.Register<CFvRankFilter>(execute: b => { var r = (CFvRankFilter*)b; return Run(&r->Base, Module1.CheckRankFilterSource, (s, d) => api.fnFIE_rank_filter(s, d, 3, 3, r->Rank, r->Base.BorderMode, r->Base.BorderValue)); });
			// The four crossing records share Cross and differ only in their checks and in whether
			// Threshold reaches the engine.
			Record.Register<CFvAnyCross>(execute: b => Cross(b, Module1.CheckAnyCrossSource, Module1.CheckAnyCrossDestination, false));
			Record.Register<CFvAnyCrossThreshold>(execute: b => Cross(b, Module1.CheckAnyCrossThresholdSource, Module1.CheckAnyCrossThresholdDestination, true));
			Record.Register<CFvZeroCross>(execute: b => Cross(b, Module1.CheckZeroCrossSource, Module1.CheckZeroCrossDestination, false));
			Record.Register<CFvZeroCrossThreshold>(execute: b => Cross(b, Module1.CheckZeroCrossThresholdSource, Module1.CheckZeroCrossThresholdDestination, true));
			Record.Register<CFvGaussianFilter>(execute: b => { var r = (CFvGaussianFilter*)b; return Run(&r->Base, Module1.CFvGaussianFilter_CheckValidity, (s, d) => api.fnFIE_gauss_filter(s, d, r->Sigma, r->ProcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvGaussian1DFilter>(execute: b => { var r = (CFvGaussian1DFilter*)b; return Run(&r->Base, Module1.CFvGaussian1DFilter_CheckValidity, (s, d) => api.fnFIE_gauss1d_filter(s, d, r->Sigma, r->Derivative, r->DerivativeDirection, r->ProcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvGaussian2DFilter>(execute: b => { var r = (CFvGaussian2DFilter*)b; return Run(&r->Base, Module1.CFvGaussian2DFilter_CheckValidity, (s, d) => api.fnFIE_gauss_deriv_filter(s, d, r->Sigma, r->DerivativeX, r->DerivativeY, r->ProcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvLoGFilter>(execute: b => { var r = (CFvLoGFilter*)b; return Run(&r->Base, CFvLoGFilter.CheckValidity, (s, d) => api.fnFIE_log_filter(s, d, r->Sigma, r->ProcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvDoGFilter>(execute: b => { var r = (CFvDoGFilter*)b; return Run(&r->Base, Module1.CheckDoGFilterSource, (s, d) => api.fnFIE_dog_filter(s, d, r->Sigma1, r->Sigma2, r->ProcMode, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvHarrisFilter>(execute: b => { var r = (CFvHarrisFilter*)b; return Run(&r->Parser, 1, 1, Module1.CFvHarrisFilter_CheckValidity, (s, d) => api.fnFIE_harris_filter(s[0], d[0], r->Sigma, r->CoefficientK)); });
			// Two sources feed one destination; the extra check takes the place of the default
			// scalar destination check.
			Record.Register<CFvNms>(execute: b => { var r = (CFvNms*)b; return Run(&r->Parser, 2, 1, Module1.CheckNmsSource, (s, d) => api.fnFIE_nms(s[0], s[1], d[0], r->Threshold), Module1.CheckNmsDestination); });
			Record.Register<CFvNmsDir>(execute: b => { var r = (CFvNmsDir*)b; return Run(&r->Parser, 2, 1, Module1.CheckNmsDirSource, (s, d) => api.fnFIE_nms_dir(s[0], s[1], d[0], r->Threshold), Module1.CheckNmsDirDestination); });
			Record.Register<CFvNmsCanny>(execute: b => { var r = (CFvNmsCanny*)b; return Run(&r->Parser, 2, 1, Module1.CheckNmsCannySource, (s, d) => api.fnFIE_nms_canny(s[0], s[1], d[0], r->ThresholdL, r->ThresholdH, r->ResultL, r->ResultH), Module1.CheckNmsCannyDestination); });
			Record.Register<CFvNmsSimple>(execute: b => { var r = (CFvNmsSimple*)b; return Run(&r->Base, Module1.CheckNmsSimpleSource, (s, d) => api.fnFIE_nms_simple(s, d, r->Base.BorderMode, r->Base.BorderValue)); });
			Record.Register<CFvCannyEdge>(execute: b => { var r = (CFvCannyEdge*)b; return Run(&r->Parser, 1, 1, Module1.CheckCannyEdgeSource, (s, d) => api.fnFIE_canny(s[0], d[0], r->ThresholdMode, r->RatioThresholdL, r->RatioThresholdH, r->MagThresholdL, r->MagThresholdH, r->Sigma, (int)r->MinLength)); });
			Record.Register<CFvAddNoiseUniform>(execute: b => { var r = (CFvAddNoiseUniform*)b; return Run(&r->Parser, 1, 1, Module1.CheckAddNoiseUniformSource, (s, d) => api.fnFIE_add_noise_uniform(s[0], d[0], r->Low, r->High, r->Seed)); });
			Record.Register<CFvAddNoiseGauss>(execute: b => { var r = (CFvAddNoiseGauss*)b; return Run(&r->Parser, 1, 1, CFvAddNoiseGauss.fvcl_filter_addng_check_validity, (s, d) => api.fnFIE_add_noise_gauss(s[0], d[0], r->Ave, r->Var, r->Seed)); });
			Record.Register<CFvAddNoiseSaltAndPepper>(execute: b => { var r = (CFvAddNoiseSaltAndPepper*)b; return Run(&r->Parser, 1, 1, CFvAddNoiseSaltAndPepper.fvcl_filter_addnsp_check_validity, (s, d) => api.fnFIE_add_noise_salt_pepper(s[0], d[0], r->SaltRate, r->SaltVal, r->PepperRate, r->PepperVal, r->Seed)); });
			Record.Register<CFvDistanceTransform>(execute: b => { var r = (CFvDistanceTransform*)b; return Run(&r->Parser, 1, 1, Module1.CheckDistanceTransformSource, (s, d) => api.fnFIE_distance_transform(s[0], d[0], r->Mode)); });
			Record.Register<CFvBFilter>(execute: b => { var r = (CFvBFilter*)b; return Run(&r->Parser, 1, 1, Module1.CheckBFilterSource, (s, d) => api.fnFIE_run_filter(s[0], d[0], r->Color, r->Xdot, r->Ydot, r->Direct)); });
			// Steger writes two destinations, d[0] and d[1], from a single source.
			Record.Register<CFvStegerFilter>(execute: b => { var r = (CFvStegerFilter*)b; return Run(&r->Parser, 1, 2, Module1.CheckStegerFilterSource, (s, d) => api.fnFIE_steger(s[0], d[0], d[1], r->Sigma, r->Threshold, r->LineMode)); });
			// ThinningMode is not passed as stored: 1 becomes 4 and any other value becomes 8, so
			// the default 0 gives 8.
			Record.Register<CFvThinningFilter>(execute: b => { var r = (CFvThinningFilter*)b; return Run(&r->Parser, 1, 1, Module1.CheckThinningFilterSource, (s, d) => api.fnFIE_thinning(s[0], d[0], r->ObjectColor, r->ThinningMode == 1 ? 4 : 8)); });
		}

		/// <summary>
		/// Signature of the source and destination checks from Proc, Module1 and the records, so
		/// any of them can be passed to Run.
		/// </summary>
		internal delegate int ImageCheck(Data.CFvImage* image);

		/// <summary>
		/// Checks nsrc sources and ndst destinations (same size and channels, sources by check,
		/// destinations by dstCheck or as scalar images), runs the engine and maps its status.
		/// </summary>
		static int Run(CFvImageParser* p, int nsrc, int ndst, ImageCheck check, Func<FHANDLE[], FHANDLE[], int> engine, ImageCheck dstCheck = null)
		{
			// A nonzero status from the checks ends the execute through Proc.Done before any
			// handle is built or the engine runs.
			int st = Proc.Check(p, nsrc, ndst, i => check((Data.CFvImage*)i),
				i => dstCheck != null ? dstCheck((Data.CFvImage*)i) : Proc.CheckDstScalar((Data.CFvImage*)i));
			if (st != 0) return Proc.Done(p, st);
			// Handles are gathered in parser order, s[i] from source i and d[i] from destination
			// i, which are the indices the engine lambdas use.
			var s = new FHANDLE[nsrc];
			var d = new FHANDLE[ndst];
			for (int i = 0; i < nsrc; i++) s[i] = Proc.Fie(Proc.Src(p, i));
			for (int i = 0; i < ndst; i++) d[i] = Proc.Fie(Proc.Dst(p, i));
			// The engine's status goes through Proc.Map before Proc.Done, so the execute returns
			// the mapped value rather than the raw engine code.
			return Proc.Done(p, Proc.Map(engine(s, d)));
		}

		/// <summary>One source and one destination, with the border mode checked.</summary>
		static int Run(CFvFilter* f, ImageCheck check, Func<FHANDLE, FHANDLE, int> engine)
		{
			// Adapts a one-handle engine lambda to the array form; with no destination check
			// given, destinations go through Proc.CheckDstScalar.
			return Run(&f->Parser, 1, 1, check, (s, d) => engine(s[0], d[0]));
		}

		static int Kernel(FHANDLE s, FHANDLE d, CFvArbitraryKernelFilter* r)
		{
			CFvFilterKernel* k = &r->Kernel;
			// A kernel with no coefficient block yields F_ERR_INVALID_PARAM, which Run maps like
			// any engine status.
			if (k->Data == null) return (int)f_err.F_ERR_INVALID_PARAM;
			// Copies the unmanaged coefficients into a managed array in row-major order: in a 3x3
			// kernel the entry at row 1, column 2 lands at index 1*3+2 = 5.
			var kernel = new double[k->Rows * k->Columns];
			for (int i = 0; i < kernel.Length; i++) kernel[i] = k->Data[i];
			return api.fnFIE_kernel_filter(s, d, kernel, k->Columns, k->Rows, k->AnchorX, k->AnchorY, k->Denom, r->Base.BorderMode, r->Base.BorderValue);
		}

		static int Cross(IntPtr b, ImageCheck check, ImageCheck dstCheck, bool withThreshold)
		{
			// Reading the record as CFvAnyCross works for the wrapper records as well, since their
			// only field is that struct.
			var r = (CFvAnyCross*)b;
			// Without a threshold, 0 goes to the engine in Threshold's place, so whatever
			// Threshold holds in AnyCross or ZeroCross is not used.
			return Run(&r->Base.Parser, 1, 1, check, (s, d) => api.fnFIE_cross_filter(s[0], d[0], r->Neib, r->Bias, r->Color,
				withThreshold ? r->Threshold : 0, r->Base.BorderMode, r->Base.BorderValue), dstCheck);
		}

		/// <summary>
		/// Allocates a record of type T with its defaults (border mode Continuous for the
		/// filters with a border mode).
		/// </summary>
		internal static IntPtr Create<T>() where T : unmanaged
		{
			// Types with no entry in s_defaults, such as CFvNms and CFvNmsDir, keep the field
			// values Record.New gives them.
			IntPtr b = Record.New<T>();
			if (s_defaults.TryGetValue(typeof(T), out Action<IntPtr> init)) init(b);
			return b;
		}

		/// <summary>
		/// The cast reaches BorderMode in any record whose first field is CFvFilter, directly or
		/// through CFvAnyCross.
		/// </summary>
		static void Filter(IntPtr b) { ((CFvFilter*)b)->BorderMode = Continuous; }

		/// <summary>
		/// Maps each record type to its initializer; Create runs at most one of them right after
		/// allocation.
		/// </summary>
		static readonly System.Collections.Generic.Dictionary<Type, Action<IntPtr>> s_defaults = new System.Collections.Generic.Dictionary<Type, Action<IntPtr>>
		{
			{ typeof(CFvSobelFilter), b => { Filter(b); ((CFvSobelFilter*)b)->CalcMode = (int)f_sobel_mode.F_SOBEL_XY_MODE; } },
			{ typeof(CFvPrewitt), b => { Filter(b); ((CFvPrewitt*)b)->CalcMode = (int)f_sobel_mode.F_SOBEL_XY_MODE; } },
			{ typeof(CFvSobelDir), Filter }, { typeof(CFvRobertsFilter), Filter },
			{ typeof(CFvRobinson), b => { Filter(b); ((CFvRobinson*)b)->Denom = 1; } },
			{ typeof(CFvKirsch), b => { Filter(b); ((CFvKirsch*)b)->Denom = 1; } }, { typeof(CFvSharp), Filter }, { typeof(CFvAverageFilter), Filter },
			{ typeof(CFvMedianFilter), Filter }, { typeof(CFvMedianApproxFilter), Filter }, { typeof(CFvNmsSimple), Filter },
			{ typeof(CFvSolodelFilter), b => { Filter(b); ((CFvSolodelFilter*)b)->ObjectColor = 1; } },
			{ typeof(CFvLaplacianFilter), b => { Filter(b); ((CFvLaplacianFilter*)b)->MatrixType = 4; } },
			{ typeof(CFvAverageMxN), b => { Filter(b); ((CFvAverageMxN*)b)->Horz = 3; ((CFvAverageMxN*)b)->Vert = 3; } },
			{ typeof(CFvVarianceMxN), b => { Filter(b); ((CFvVarianceMxN*)b)->Horz = 3; ((CFvVarianceMxN*)b)->Vert = 3; } },
			{ typeof(CFvMedianMxN), b => { var r = (CFvMedianMxN*)b; r->BorderMode = Continuous; r->Horz = 3; r->Vert = 3; } },
			{ typeof(CFvRankFilter), b => { Filter(b); ((CFvRankFilter*)b)->Rank = 4; } },
			{ typeof(CFvAnyCross), Cross }, { typeof(CFvAnyCrossThreshold), Cross },
			{ typeof(CFvZeroCross), Cross }, { typeof(CFvZeroCrossThreshold), Cross },
			{ typeof(CFvGaussianFilter), b => { Filter(b); ((CFvGaussianFilter*)b)->Sigma = 1; } },
			{ typeof(CFvGaussian1DFilter), b => { Filter(b); ((CFvGaussian1DFilter*)b)->Sigma = 1; } },
			{ typeof(CFvGaussian2DFilter), b => { Filter(b); ((CFvGaussian2DFilter*)b)->Sigma = 1; } },
			{ typeof(CFvLoGFilter), b => { Filter(b); ((CFvLoGFilter*)b)->Sigma = 1; } },
			{ typeof(CFvDoGFilter), b => { Filter(b); ((CFvDoGFilter*)b)->Sigma1 = 1; ((CFvDoGFilter*)b)->Sigma2 = 2; } },
			{ typeof(CFvHarrisFilter), b => { ((CFvHarrisFilter*)b)->Sigma = 1; ((CFvHarrisFilter*)b)->CoefficientK = 0.04; } },
			{ typeof(CFvNmsCanny), b => { var r = (CFvNmsCanny*)b; r->ThresholdL = 50; r->ThresholdH = 100; r->ResultL = 128; r->ResultH = 255; } },
			{ typeof(CFvCannyEdge), b => { var r = (CFvCannyEdge*)b; r->RatioThresholdL = 0.2; r->RatioThresholdH = 0.5; r->MagThresholdL = 50; r->MagThresholdH = 100; r->Sigma = 1; } },
			{ typeof(CFvAddNoiseUniform), b => { ((CFvAddNoiseUniform*)b)->Low = -10; ((CFvAddNoiseUniform*)b)->High = 10; } },
			{ typeof(CFvAddNoiseGauss), b => { ((CFvAddNoiseGauss*)b)->Var = 100; } },
			{ typeof(CFvAddNoiseSaltAndPepper), b => { var r = (CFvAddNoiseSaltAndPepper*)b; r->SaltRate = 0.05; r->SaltVal = 255; r->PepperRate = 0.05; } },
			{ typeof(CFvDistanceTransform), b => { ((CFvDistanceTransform*)b)->Mode = (int)f_distance_transform_mode.F_DT_CHESS_BOARD; } },
			{ typeof(CFvBFilter), b => { var r = (CFvBFilter*)b; r->Color = 1; r->Xdot = 3; r->Ydot = 3; r->Direct = 2; } },
			{ typeof(CFvStegerFilter), b => { var r = (CFvStegerFilter*)b; r->Sigma = 1.5; r->Threshold = 1; r->LineMode = 2; } },
			{ typeof(CFvThinningFilter), b => { ((CFvThinningFilter*)b)->ObjectColor = 1; } },
			{ typeof(CFvArbitraryKernelFilter), b =>
				{
					// Filter sets the border mode first; the embedded kernel is never allocated by
					// Record.New, so its header's class id is set by hand before Resize gives it a
					// zeroed 3x3 block.
					Filter(b);
					CFvFilterKernel* k = &((CFvArbitraryKernelFilter*)b)->Kernel;
					k->Header.ClassId = Record.ClassId<CFvFilterKernel>();
					CFvFilterKernel.Resize(k, 3, 3);
					k->Denom = 1;
				} },
		};

		/// <summary>
		/// Crossing defaults: border Continuous, Neib 8 and Color 2, while Bias and Threshold keep
		/// their allocated values.
		/// </summary>
		static void Cross(IntPtr b) { Filter(b); ((CFvAnyCross*)b)->Neib = 8; ((CFvAnyCross*)b)->Color = 2; }
	}
}
