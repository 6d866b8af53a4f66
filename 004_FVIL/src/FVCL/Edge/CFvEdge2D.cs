/*
 * Defines records for two 2-D edge detectors, Sobel and correlation, with their parameter blocks,
 * and one shared execute routine. Each record's static constructor registers it with Record, and
 * its execute delegate calls Ed2.Exec with a flag that picks the engine. New allocates a record
 * through Record.New, then the parameter struct's Init stamps the class id and defaults into the
 * embedded parameter block. At execute time Exec checks source 0, runs the FIE engine with the
 * parameters, and copies the edges it finds into the edge result. Destination 0 is handed to the
 * engine as the magnitude image only when SaveMode asks. Module1 carries flat get and set thunks
 * for the Sobel parameters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Edge
{
	/// <summary>Parameters of the 2-D Sobel edges: magnitude threshold, suppression length.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvEdge2DSobelParam
	{
		public CFvObject Header;
		public int EdgeThreshold;
		public int NmsLength;

		/// <summary>
		/// Registering in the static constructor makes the type known to Record before New or any
		/// other static member first runs.
		/// </summary>
		static CFvEdge2DSobelParam() { Record.Register<CFvEdge2DSobelParam>(); }
		/// <summary>
		/// Returns the raw buffer from Record.New only after Init has written the class id and
		/// defaults.
		/// </summary>
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvEdge2DSobelParam>();
			unsafe { Init((CFvEdge2DSobelParam*)b); }
			return b;
		}

		internal static unsafe void Init(CFvEdge2DSobelParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvEdge2DSobelParam>();
			// Defaults are threshold 10 and suppression length 1.
			p->EdgeThreshold = 10; p->NmsLength = 1;
		}
	}

	/// <summary>Parameters of the 2-D correlation edges.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvEdge2DCorrelationParam
	{
		public CFvObject Header;
		public int EdgeThreshold;
		public int NmsLength;
		public int RegionWidth;
		public int RegionHeight;
		public double SigmoidK;
		public double VarThreshold;

		static CFvEdge2DCorrelationParam() { Record.Register<CFvEdge2DCorrelationParam>(); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvEdge2DCorrelationParam>();
			unsafe { Init((CFvEdge2DCorrelationParam*)b); }
			return b;
		}

		internal static unsafe void Init(CFvEdge2DCorrelationParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvEdge2DCorrelationParam>();
			// Defaults are threshold 50, a 5 by 3 region, sigmoid slope 2 and variance threshold
			// 1; each lies inside the range its setter accepts.
			p->EdgeThreshold = 50; p->NmsLength = 1; p->RegionWidth = 5; p->RegionHeight = 3; p->SigmoidK = 2; p->VarThreshold = 1;
		}

		public int GetEdgeThreshold() { return EdgeThreshold; }
		/// <summary>
		/// Each setter rejects a bad value by returning false and leaving the field unchanged; the
		/// threshold must be 0..100, so 101 is refused.
		/// </summary>
		public bool SetEdgeThreshold(int value) { if (value < 0 || value > 100) return false; EdgeThreshold = value; return true; }
		public int GetNmsLength() { return NmsLength; }
		public bool SetNmsLength(int value) { if (value < 1) return false; NmsLength = value; return true; }
		public int GetRegionWidth() { return RegionWidth; }
		public bool SetRegionWidth(int value) { if (value < 2) return false; RegionWidth = value; return true; }
		public int GetRegionHeight() { return RegionHeight; }
		public bool SetRegionHeight(int value) { if (value < 1) return false; RegionHeight = value; return true; }
		public double GetSigmoidK() { return SigmoidK; }
		/// <summary>
		/// The test is written as !(value &gt; 0) so that zero, negatives and NaN all fail.
		/// </summary>
		public bool SetSigmoidK(double value) { if (!(value > 0)) return false; SigmoidK = value; return true; }
		public double GetVarThreshold() { return VarThreshold; }
		public bool SetVarThreshold(double value) { if (value < 0) return false; VarThreshold = value; return true; }
	}

	/// <summary>2-D Sobel edges into the edge result; magnitude image into destination 0 when SaveMode asks.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvEdge2DSobel
	{
		public CFvEdge Edge;
		public uint SaveMode;
		public uint MagMode;
		public int BorderMode;
		public CFvEdge2DSobelParam Param;

		/// <summary>
		/// The execute delegate passes false, so Ed2.Exec reads the body as the Sobel layout.
		/// </summary>
		static CFvEdge2DSobel() { Record.Register<CFvEdge2DSobel>(execute: b => Ed2.Exec(b, false)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvEdge2DSobel>();
			// Only the parameter block is initialised here; SaveMode, MagMode and BorderMode keep
			// whatever Record.New left.
			CFvEdge2DSobelParam.Init(&((CFvEdge2DSobel*)b)->Param);
			return b;
		}

		public static int fvcl_edge_2d_sobel_check_validity(Data.CFvImage* src) { return Ed.CheckSrc(src); }
		public static CFvEdge2DSobelParam* fvcl_edge_2d_sobel_get_param(CFvEdge2DSobel* p) { return &p->Param; }
		public static uint fvcl_edge_2d_sobel_get_save_mode(CFvEdge2DSobel* p) { return p->SaveMode; }
		/// <summary>
		/// SaveMode and MagMode accept only 0 or 1; Exec writes the magnitude image only for
		/// SaveMode 1, and MagMode 1 selects the sum of absolute parts.
		/// </summary>
		public static bool fvcl_edge_2d_sobel_set_save_mode(CFvEdge2DSobel* p, uint value) { if (value > 1) return false; p->SaveMode = value; return true; }
		public static uint fvcl_edge_2d_sobel_get_mag_mode(CFvEdge2DSobel* p) { return p->MagMode; }
		public static bool fvcl_edge_2d_sobel_set_mag_mode(CFvEdge2DSobel* p, uint value) { if (value > 1) return false; p->MagMode = value; return true; }
		public static int fvcl_edge_2d_sobel_get_border_mode(CFvEdge2DSobel* p) { return p->BorderMode; }
		public static bool fvcl_edge_2d_sobel_set_border_mode(CFvEdge2DSobel* p, int value) { if (value < 0) return false; p->BorderMode = value; return true; }
	}

	/// <summary>2-D correlation edges (step model fitted across the gradient).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvEdge2DCorrelation
	{
		public CFvEdge Edge;
		public uint SaveMode;
		public uint MagMode;
		public int BorderMode;
		public CFvEdge2DCorrelationParam Param;

		/// <summary>
		/// The execute delegate passes true, so Exec reads the body as the correlation layout with
		/// its larger parameter block.
		/// </summary>
		static CFvEdge2DCorrelation() { Record.Register<CFvEdge2DCorrelation>(execute: b => Ed2.Exec(b, true)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvEdge2DCorrelation>();
			CFvEdge2DCorrelationParam.Init(&((CFvEdge2DCorrelation*)b)->Param);
			return b;
		}

		public static int fvcl_edge_2d_correlation_check_validity(Data.CFvImage* src) { return Ed.CheckSrc(src); }
		public static CFvEdge2DCorrelationParam* fvcl_edge_2d_correlation_get_param(CFvEdge2DCorrelation* p) { return &p->Param; }
		public static uint fvcl_edge_2d_correlation_get_save_mode(CFvEdge2DCorrelation* p) { return p->SaveMode; }
		public static bool fvcl_edge_2d_correlation_set_save_mode(CFvEdge2DCorrelation* p, uint value) { if (value > 1) return false; p->SaveMode = value; return true; }
		public static uint fvcl_edge_2d_correlation_get_mag_mode(CFvEdge2DCorrelation* p) { return p->MagMode; }
		public static bool fvcl_edge_2d_correlation_set_mag_mode(CFvEdge2DCorrelation* p, uint value) { if (value > 1) return false; p->MagMode = value; return true; }
		public static int fvcl_edge_2d_correlation_get_border_mode(CFvEdge2DCorrelation* p) { return p->BorderMode; }
		public static bool fvcl_edge_2d_correlation_set_border_mode(CFvEdge2DCorrelation* p, int value) { if (value < 0) return false; p->BorderMode = value; return true; }
	}

	/// <summary>The 2-D edge base: processing part only.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvEdge2D
	{
		public CFvImageParser Parser;
		public uint SaveMode;
		public uint MagMode;
		public int BorderMode;
	}

	/// <summary>F_EDGE items (array record layout).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct CFvEdgeResultI32 { [FieldOffset(0)] public CFvArray Array; }

	/// <summary>F_DEDGE items (array record layout).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct CFvEdgeResultD64 { [FieldOffset(0)] public CFvArray Array; }

	internal static unsafe class Ed2
	{
		/// <summary>Destination 0 when SaveMode 1 asks for the magnitude image and one is given.</summary>
		static FHANDLE MagImage(CFvImageParser* p, uint save)
		{
			Data.CFvImage* dst = Proc.Dst(p, 0);
			// Any SaveMode other than 1, or a missing destination 0, yields a zero handle, so the
			// engine is given no magnitude image.
			if (save != 1 || dst == null) return new FHANDLE(IntPtr.Zero);
			return new FHANDLE(NativeMethods.GetFIE(dst));
		}

		/// <summary>
		/// 2-D edges of channel 0 into the edge result: position, direction of the gradient
		/// (dark to bright) as Angle, magnitude as Value. Sobel: magnitude is the gradient norm
		/// (MagMode 1: the sum of absolute parts). Correlation: the score (0..100) of a sigmoid
		/// step across the gradient. With SaveMode 1 the magnitude is also written to
		/// destination 0 when one is given.
		/// </summary>
		internal static int Exec(IntPtr body, bool correlation)
		{
			// The same body is read both as a parser and as an edge record, so both views must
			// begin at the body's start; the typed record view is taken later, once the engine is
			// chosen.
			CFvImageParser* p = (CFvImageParser*)body;
			CFvEdge* e = (CFvEdge*)body;
			int st = Ed.CheckSrc(Proc.Src(p, 0));
			// A missing result is checked only when the source passed, so a source error takes
			// precedence over HAVE_NOT_RESULT.
			if (st == 0 && e->Result == null) st = FVIL.ErrorCode.HAVE_NOT_RESULT;
			if (st != 0) return Proc.Done(p, st);
			// The engines append the detected edges here, and the count of this list sets the size
			// of the result.
			var edges = new List<F_DEDGE>();
			FHANDLE src = Proc.Fie(Proc.Src(p, 0));
			uint save, mag;
			if (!correlation)
			{
				CFvEdge2DSobel* r = (CFvEdge2DSobel*)body;
				save = r->SaveMode; mag = r->MagMode;
				st = api.fnFIE_edge2d_sobel(src, 0, r->Param.EdgeThreshold, (int)mag, r->Param.NmsLength, MagImage(p, save), edges);
			}
			else
			{
				CFvEdge2DCorrelation* r = (CFvEdge2DCorrelation*)body;
				save = r->SaveMode; mag = r->MagMode;
				st = api.fnFIE_edge2d_correlation(src, 0, r->Param.EdgeThreshold, r->Param.NmsLength, r->Param.RegionWidth, r->Param.RegionHeight,
					r->Param.SigmoidK, r->Param.VarThreshold, MagImage(p, save), edges);
			}
			// On engine failure the status is mapped to the library's codes and Exec returns
			// before Resize, so the result keeps its earlier items.
			if (st != 0) return Proc.Done(p, Proc.Map(st));
			// Resize comes before the writes so that Items holds exactly edges.Count entries; zero
			// edges leaves an empty result.
			CFvEdgeResult.Resize(e->Result, edges.Count);
			for (int i = 0; i < edges.Count; i++)
			{
				CFvEdgeData* d = &e->Result->Items[i];
				d->Position.X = edges[i].x; d->Position.Y = edges[i].y;
				d->Value = edges[i].mag;
				d->Angle.Radian = edges[i].q;
				// Direction is always 0 and Feature repeats the magnitude, so Value and Feature
				// hold the same number for every item.
				d->Direction = 0;
				d->Feature = edges[i].mag;
			}
			return Proc.Done(p, 0);
		}
	}
}

/// <summary>Thunks of CFviEdge2DSobelParam and CFviEdge2D.</summary>
internal unsafe partial class Module1
{
	internal static int GetEdgeThreshold(FVCL.Edge.CFvEdge2DSobelParam* p) { return p->EdgeThreshold; }
	/// <summary>
	/// Any Sobel threshold of 0 or more is accepted, so 255 passes here, while the correlation
	/// setter would refuse it.
	/// </summary>
	internal static bool SetEdgeThreshold(FVCL.Edge.CFvEdge2DSobelParam* p, int value) { if (value < 0) return false; p->EdgeThreshold = value; return true; }
	internal static int GetNmsLength(FVCL.Edge.CFvEdge2DSobelParam* p) { return p->NmsLength; }
	internal static bool SetNmsLength(FVCL.Edge.CFvEdge2DSobelParam* p, int value) { if (value < 1) return false; p->NmsLength = value; return true; }
	internal static int CFvEdge2D_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
}
