using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

// Namespace of the using lines of the FPM2 parameter files.
namespace FVCL.VI
{
}

namespace FVCL.FPM2
{
	/// <summary>Parameters of the FPM2 matching (angles in the records, scales in percent, scores 0..100).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPM2Param
	{
		public CFvObject Header;
		public int Count;
		public int ScaleMin, ScaleMax;
		public int CompressionLevel;
		public int ErrorRange;
		public int ScoreThresholdL, ScoreThresholdH;
		public int RefineEnable, RefineErrorRange, RefineScoreThreshold;
		public int Polarity;
		public Data.CFvAngle AngleMin;
		public Data.CFvAngle AngleMax;

		internal static unsafe IntPtr New()
		{
			IntPtr body = Record.New<CFvFPM2Param>();
			CFvFPM2Param* p = (CFvFPM2Param*)body;
			p->Count = 1; p->ScaleMin = p->ScaleMax = 100; p->ScoreThresholdL = 50; p->ScoreThresholdH = 70;
			p->RefineScoreThreshold = 60;
			p->AngleMin.Radian = -Math.PI; p->AngleMax.Radian = Math.PI;
			return body;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPM2ParamAreaScore
	{
		public CFvObject Header;
		public double ErrorRangeTx, ErrorRangeTy, ErrorRangeTq, ErrorRangeTs;
		public int ErrorRange;
		public double NoiseWeight;
		public int ScoreThreshold;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPM2ParamEssential
	{
		public CFvObject Header;
		public int ErrorRange;
		public int ScoreThreshold;
	}

	/// <summary>Edge points of a feature or a template (x, y, direction, magnitude) and its frame.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFPM2Feature
	{
		public CFvObject Header;
		public int Width, Height;
		public int MatchMode;
		public int Count;
		public F_DEDGE* Edges;
		public double OffsetX, OffsetY;

		static CFvFPM2Feature()
		{
			Record.Register<CFvFPM2Feature>(release: body => Free((CFvFPM2Feature*)body));
		}

		internal static IntPtr New()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CFvFPM2Feature).TypeHandle);
			return Record.New<CFvFPM2Feature>();
		}

		internal static void Free(CFvFPM2Feature* p)
		{
			if (p->Edges != null) Marshal.FreeHGlobal((IntPtr)p->Edges);
			p->Edges = null; p->Count = 0;
		}

		/// <summary>Takes the edges (a copy) and the frame. Returns 0 or an FVIL error code.</summary>
		internal static int Create(CFvFPM2Feature* p, F_DEDGE* edges, int count, int mode, int width, int height, double ox, double oy)
		{
			if (count < 0 || (count > 0 && edges == null) || width <= 0 || height <= 0 || mode < 0 || mode > 1) return FVIL.ErrorCode.INVALID_PARAMETER;
			Free(p);
			if (count > 0)
			{
				p->Edges = (F_DEDGE*)Marshal.AllocHGlobal(count * sizeof(F_DEDGE));
				for (int i = 0; i < count; i++) p->Edges[i] = edges[i];
			}
			p->Count = count; p->MatchMode = mode; p->Width = width; p->Height = height; p->OffsetX = ox; p->OffsetY = oy;
			return 0;
		}

		internal static void Copy(CFvFPM2Feature* d, CFvFPM2Feature* s)
		{
			Create(d, s->Edges, s->Count, s->MatchMode, Math.Max(1, s->Width), Math.Max(1, s->Height), s->OffsetX, s->OffsetY);
		}

		/// <summary>Edge magnitude raster of the edges (1 at each edge pixel, spread to its 4-neighbours by half).</summary>
		internal static float[] Raster(CFvFPM2Feature* p, int w, int h, double dx, double dy)
		{
			var r = new float[w * h];
			for (int i = 0; i < p->Count; i++)
			{
				int x = (int)Math.Round(p->Edges[i].x + dx), y = (int)Math.Round(p->Edges[i].y + dy);
				if (x < 0 || y < 0 || x >= w || y >= h) continue;
				r[y * w + x] = 1;
				if (x > 0) r[y * w + x - 1] = Math.Max(r[y * w + x - 1], 0.5f);
				if (x < w - 1) r[y * w + x + 1] = Math.Max(r[y * w + x + 1], 0.5f);
				if (y > 0) r[(y - 1) * w + x] = Math.Max(r[(y - 1) * w + x], 0.5f);
				if (y < h - 1) r[(y + 1) * w + x] = Math.Max(r[(y + 1) * w + x], 0.5f);
			}
			return r;
		}
	}

	/// <summary>A template: the feature of a pattern with its reference point (offset).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPM2Template
	{
		public CFvFPM2Feature Feature;

		static CFvFPM2Template()
		{
			unsafe { Record.Register<CFvFPM2Template>(release: body => CFvFPM2Feature.Free((CFvFPM2Feature*)body)); }
		}

		internal static IntPtr New()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CFvFPM2Template).TypeHandle);
			return Record.New<CFvFPM2Template>();
		}
	}

	/// <summary>Results: an array record of F_SEARCH_RESULT (x, y, angle in degrees, scale, score).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct CFvFPM2Result { [FieldOffset(0)] public CFvArray Array; }

	/// <summary>One match.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPM2Data
	{
		public CFvObject Header;
		public Data.CFvPoint Position;
		public Data.CFvAngle Angle;
		public double Scale;
		public int Score;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPM2Matching { public CFvObject Header; }

	internal static unsafe class Matcher
	{
		/// <summary>
		/// Searches the template's edges in the target's edges over the angle and scale ranges
		/// (normalised correlation of the edge rasters); positions of the template's reference point.
		/// </summary>
		internal static int Execute(CFvFPM2Feature* target, CFvFPM2Feature* templ, CFvFPM2Param* q, List<F_SEARCH_RESULT> results)
		{
			results.Clear();
			if (target == null || templ == null) return FVIL.ErrorCode.NOT_CREATED;
			if (target->Count == 0 || templ->Count < 4) return FVIL.ErrorCode.NOT_ENOUGH;
			double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
			for (int i = 0; i < templ->Count; i++)
			{
				x0 = Math.Min(x0, templ->Edges[i].x); y0 = Math.Min(y0, templ->Edges[i].y);
				x1 = Math.Max(x1, templ->Edges[i].x); y1 = Math.Max(y1, templ->Edges[i].y);
			}
			int m = 2, pw = (int)Math.Ceiling(x1 - x0) + 1 + 2 * m, ph = (int)Math.Ceiling(y1 - y0) + 1 + 2 * m;
			double dx = m - Math.Floor(x0), dy = m - Math.Floor(y0);
			float[] pat = CFvFPM2Feature.Raster(templ, pw, ph, dx, dy);
			int w = target->Width, h = target->Height;
			if (pw > w || ph > h) return FVIL.ErrorCode.INVALID_IMAGESIZE;
			float[] img = CFvFPM2Feature.Raster(target, w, h, 0, 0);
			var hits = new List<F_SEARCH_HIT>();
			int err = api.fnFIE_search_pattern(img, w, h, pat, null, pw, ph, templ->OffsetX + dx, templ->OffsetY + dy, 0, 0, w - 1, h - 1,
				q->AngleMin.Radian * 180 / Math.PI, q->AngleMax.Radian * 180 / Math.PI, q->ScaleMin / 100.0, q->ScaleMax / 100.0,
				q->ScoreThresholdH / 100.0, q->Count, hits);
			if (err != 0) return Proc.Map(err);
			foreach (var t in hits)
			{
				F_SEARCH_RESULT r;
				r.x = t.x; r.y = t.y; r.q = t.angle; r.s = t.scale; r.score = Math.Round(t.score * 100);
				results.Add(r);
			}
			return 0;
		}
	}
}

namespace FVIL.Data
{
	/// <summary>Angle thunk of the FPM2 wrappers: the angle record in degrees.</summary>
	internal static unsafe class Native
	{
		internal static double AngleGetProcForWrapperClib(FVCL.Data.CFvAngle* p) { return p->Radian * 180 / System.Math.PI; }
	}
}

namespace FVIL.FPM2
{
	/// <summary>Parameter and record thunks of FPM2 (setters refuse values out of range).</summary>
	internal static unsafe class Native
	{
		internal static int FPM2_ParamGetCount(FVCL.FPM2.CFvFPM2Param* p) { return p->Count; }
		internal static bool FPM2_ParamSetCount(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 1) return false; p->Count = v; return true; }
		internal static FVCL.Data.CFvAngle* FPM2_ParamGetAngleMin(FVCL.FPM2.CFvFPM2Param* p) { return &p->AngleMin; }
		internal static FVCL.Data.CFvAngle* FPM2_ParamGetAngleMax(FVCL.FPM2.CFvFPM2Param* p) { return &p->AngleMax; }
		internal static int FPM2_ParamGetScaleMin(FVCL.FPM2.CFvFPM2Param* p) { return p->ScaleMin; }
		internal static bool FPM2_ParamSetScaleMin(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 10 || v > 1000) return false; p->ScaleMin = v; return true; }
		internal static int FPM2_ParamGetScaleMax(FVCL.FPM2.CFvFPM2Param* p) { return p->ScaleMax; }
		internal static bool FPM2_ParamSetScaleMax(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 10 || v > 1000) return false; p->ScaleMax = v; return true; }
		internal static int FPM2_ParamGetCompressionLevel(FVCL.FPM2.CFvFPM2Param* p) { return p->CompressionLevel; }
		internal static bool FPM2_ParamSetCompressionLevel(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0 || v > 4) return false; p->CompressionLevel = v; return true; }
		internal static int FPM2_ParamGetErrorRange(FVCL.FPM2.CFvFPM2Param* p) { return p->ErrorRange; }
		internal static bool FPM2_ParamSetErrorRange(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
		internal static int FPM2_ParamGetScoreThresholdL(FVCL.FPM2.CFvFPM2Param* p) { return p->ScoreThresholdL; }
		internal static bool FPM2_ParamSetScoreThresholdL(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThresholdL = v; return true; }
		internal static int FPM2_ParamGetScoreThresholdH(FVCL.FPM2.CFvFPM2Param* p) { return p->ScoreThresholdH; }
		internal static bool FPM2_ParamSetScoreThresholdH(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThresholdH = v; return true; }
		internal static bool FPM2_ParamGetRefineEnable(FVCL.FPM2.CFvFPM2Param* p) { return p->RefineEnable != 0; }
		internal static bool FPM2_ParamSetRefineEnable(FVCL.FPM2.CFvFPM2Param* p, bool v) { p->RefineEnable = v ? 1 : 0; return true; }
		internal static int FPM2_ParamGetRefineErrorRange(FVCL.FPM2.CFvFPM2Param* p) { return p->RefineErrorRange; }
		internal static bool FPM2_ParamSetRefineErrorRange(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0) return false; p->RefineErrorRange = v; return true; }
		internal static int FPM2_ParamGetRefineScoreThreshold(FVCL.FPM2.CFvFPM2Param* p) { return p->RefineScoreThreshold; }
		internal static bool FPM2_ParamSetRefineScoreThreshold(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0 || v > 100) return false; p->RefineScoreThreshold = v; return true; }
		internal static int FPM2_ParamGetPolarity(FVCL.FPM2.CFvFPM2Param* p) { return p->Polarity; }
		internal static bool FPM2_ParamSetPolarity(FVCL.FPM2.CFvFPM2Param* p, int v) { if (v < 0 || v > 1) return false; p->Polarity = v; return true; }
	}

	/// <summary>Thunks of the area-score (vi14*) and essential (vi9*) parameters.</summary>
	internal static unsafe class CFvExtension
	{
		internal static double vi14a_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTx; }
		internal static bool vi14b_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTx = v; return true; }
		internal static double vi14c_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTy; }
		internal static bool vi14d_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTy = v; return true; }
		internal static double vi14e_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTq; }
		internal static bool vi14f_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTq = v; return true; }
		internal static double vi14g_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTs; }
		internal static bool vi14h_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTs = v; return true; }
		internal static int vi14i_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRange; }
		internal static bool vi14j_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
		internal static double vi14k_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->NoiseWeight; }
		internal static bool vi14l_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->NoiseWeight = v; return true; }
		internal static int vi14m_get(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ScoreThreshold; }
		internal static bool vi14n_set(FVCL.FPM2.CFvFPM2ParamAreaScore* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThreshold = v; return true; }
		internal static int vi9a_get(FVCL.FPM2.CFvFPM2ParamEssential* p) { return p->ErrorRange; }
		internal static bool vi9b_set(FVCL.FPM2.CFvFPM2ParamEssential* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
		internal static int vi9c_get(FVCL.FPM2.CFvFPM2ParamEssential* p) { return p->ScoreThreshold; }
		internal static bool vi9d_set(FVCL.FPM2.CFvFPM2ParamEssential* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThreshold = v; return true; }
	}
}

/// <summary>Thunks of CFviFPM2Data and the FPM2 result comparers.</summary>
internal unsafe partial class Module1
{
	internal static FVCL.Data.CFvPoint* jnu(FVCL.FPM2.CFvFPM2Data* p) { return &p->Position; }
	internal static FVCL.Data.CFvAngle* jns(FVCL.FPM2.CFvFPM2Data* p) { return &p->Angle; }
	internal static double jnq(FVCL.FPM2.CFvFPM2Data* p) { return p->Scale; }
	internal static bool jnp(FVCL.FPM2.CFvFPM2Data* p, double v) { if (!(v > 0)) return false; p->Scale = v; return true; }
	internal static int jno(FVCL.FPM2.CFvFPM2Data* p) { return p->Score; }
	internal static bool jnn(FVCL.FPM2.CFvFPM2Data* p, int v) { if (v < 0 || v > 100) return false; p->Score = v; return true; }
}
