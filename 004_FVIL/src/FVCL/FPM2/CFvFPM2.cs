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

		/// <summary>Edge magnitude raster of the edges, coordinates times f (1 at each edge pixel, spread to its 4-neighbours by half).</summary>
		internal static float[] Raster(F_DEDGE* e, int n, int w, int h, double dx, double dy, double f)
		{
			var r = new float[w * h];
			for (int i = 0; i < n; i++)
			{
				int x = (int)Math.Round(e[i].x * f + dx), y = (int)Math.Round(e[i].y * f + dy);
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

	/// <summary>
	/// A template: the feature of a pattern with its reference point (offset); what its last
	/// matching used and found (compression level, results, target edges); its edgeless mask.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFPM2Template
	{
		public CFvFPM2Feature Feature;
		public int CompressionLevel;
		public int ResultCount;
		public F_SEARCH_RESULT* Results;
		public int TargetCount;
		public F_DEDGE* TargetEdges;
		public int MaskWidth, MaskHeight;
		public byte* Mask;

		static CFvFPM2Template()
		{
			Record.Register<CFvFPM2Template>(release: body => Free((CFvFPM2Template*)body));
		}

		internal static IntPtr New()
		{
			return Record.New<CFvFPM2Template>();
		}

		internal static void Free(CFvFPM2Template* p)
		{
			CFvFPM2Feature.Free(&p->Feature);
			FreeMatching(p);
			if (p->Mask != null) Marshal.FreeHGlobal((IntPtr)p->Mask);
			p->Mask = null; p->MaskWidth = p->MaskHeight = 0;
		}

		internal static void FreeMatching(CFvFPM2Template* p)
		{
			if (p->Results != null) Marshal.FreeHGlobal((IntPtr)p->Results);
			if (p->TargetEdges != null) Marshal.FreeHGlobal((IntPtr)p->TargetEdges);
			p->Results = null; p->ResultCount = 0; p->TargetEdges = null; p->TargetCount = 0; p->CompressionLevel = 0;
		}

		/// <summary>Keeps the level, the results and (a copy of) the target edges of a matching.</summary>
		internal static void KeepMatching(CFvFPM2Template* p, int level, List<F_SEARCH_RESULT> results, CFvFPM2Feature* target)
		{
			FreeMatching(p);
			p->CompressionLevel = level;
			if (results.Count > 0)
			{
				p->Results = (F_SEARCH_RESULT*)Marshal.AllocHGlobal(results.Count * sizeof(F_SEARCH_RESULT));
				for (int i = 0; i < results.Count; i++) p->Results[i] = results[i];
				p->ResultCount = results.Count;
			}
			if (target->Count > 0)
			{
				p->TargetEdges = (F_DEDGE*)Marshal.AllocHGlobal(target->Count * sizeof(F_DEDGE));
				for (int i = 0; i < target->Count; i++) p->TargetEdges[i] = target->Edges[i];
				p->TargetCount = target->Count;
			}
		}

		internal static void Copy(CFvFPM2Template* d, CFvFPM2Template* s)
		{
			Free(d);
			CFvFPM2Feature.Copy(&d->Feature, &s->Feature);
			var res = new List<F_SEARCH_RESULT>();
			for (int i = 0; i < s->ResultCount; i++) res.Add(s->Results[i]);
			CFvFPM2Feature t = default(CFvFPM2Feature);
			t.Edges = s->TargetEdges; t.Count = s->TargetCount;
			KeepMatching(d, s->CompressionLevel, res, &t);
			if (s->Mask != null)
			{
				int n = s->MaskWidth * s->MaskHeight;
				d->Mask = (byte*)Marshal.AllocHGlobal(n);
				Buffer.MemoryCopy(s->Mask, d->Mask, n, n);
				d->MaskWidth = s->MaskWidth; d->MaskHeight = s->MaskHeight;
			}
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
		/// Both edge sets are taken at the compression level (coordinates halved per level) and the
		/// template by its matching edges; the template keeps the level, the results and the target edges.
		/// </summary>
		internal static int Execute(CFvFPM2Feature* target, CFvFPM2Template* tp, CFvFPM2Param* q, List<F_SEARCH_RESULT> results)
		{
			results.Clear();
			if (target == null || tp == null) return FVIL.ErrorCode.NOT_CREATED;
			CFvFPM2Feature* templ = &tp->Feature;
			int level = q->CompressionLevel;
			double f = Edges.Factor(level);
			List<F_DEDGE> used = Edges.Matching(templ, level);
			if (target->Count == 0 || used.Count < 4) return FVIL.ErrorCode.NOT_ENOUGH;
			double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
			foreach (var e in used)
			{
				x0 = Math.Min(x0, e.x * f); y0 = Math.Min(y0, e.y * f);
				x1 = Math.Max(x1, e.x * f); y1 = Math.Max(y1, e.y * f);
			}
			int m = 2, pw = (int)Math.Ceiling(x1 - x0) + 1 + 2 * m, ph = (int)Math.Ceiling(y1 - y0) + 1 + 2 * m;
			double dx = m - Math.Floor(x0), dy = m - Math.Floor(y0);
			float[] pat;
			fixed (F_DEDGE* pe = used.ToArray()) pat = CFvFPM2Feature.Raster(pe, used.Count, pw, ph, dx, dy, f);
			int w = (int)Math.Ceiling(target->Width * f), h = (int)Math.Ceiling(target->Height * f);
			if (pw > w || ph > h) return FVIL.ErrorCode.INVALID_IMAGESIZE;
			float[] img = CFvFPM2Feature.Raster(target->Edges, target->Count, w, h, 0, 0, f);
			var hits = new List<F_SEARCH_HIT>();
			int err = api.fnFIE_search_pattern(img, w, h, pat, null, pw, ph, templ->OffsetX * f + dx, templ->OffsetY * f + dy, 0, 0, w - 1, h - 1,
				q->AngleMin.Radian * 180 / Math.PI, q->AngleMax.Radian * 180 / Math.PI, q->ScaleMin / 100.0, q->ScaleMax / 100.0,
				q->ScoreThresholdH / 100.0, q->Count, hits);
			if (err != 0) return Proc.Map(err);
			foreach (var t in hits)
			{
				F_SEARCH_RESULT r;
				r.x = t.x / f; r.y = t.y / f; r.q = t.angle; r.s = t.scale; r.score = Math.Round(t.score * 100);
				results.Add(r);
			}
			CFvFPM2Template.KeepMatching(tp, level, results, target);
			return 0;
		}
	}

	/// <summary>Edge sets of a template: compressed, matching, relative; the edgeless mask and the rescoring through it.</summary>
	internal static unsafe class Edges
	{
		/// <summary>Coordinate factor of a compression level (each level halves).</summary>
		internal static double Factor(int level) { return 1.0 / (1 << Math.Max(0, level)); }

		/// <summary>The edges with their coordinates at the compression level.</summary>
		internal static List<F_DEDGE> Compressed(F_DEDGE* e, int n, int level)
		{
			double f = Factor(level);
			var r = new List<F_DEDGE>(n);
			for (int i = 0; i < n; i++) r.Add(F_DEDGE.init(e[i].x * f, e[i].y * f, e[i].q, e[i].mag));
			return r;
		}

		/// <summary>
		/// The template edges the matcher uses at the level: one per cell of the level's pixels
		/// (the strongest, the first of equals), in template coordinates.
		/// </summary>
		internal static List<F_DEDGE> Matching(CFvFPM2Feature* t, int level)
		{
			double f = Factor(level);
			var cell = new Dictionary<long, int>();
			var order = new List<long>();
			for (int i = 0; i < t->Count; i++)
			{
				long key = ((long)Math.Floor(t->Edges[i].y * f + 0.5) << 32) ^ (uint)(int)Math.Floor(t->Edges[i].x * f + 0.5);
				int k;
				if (!cell.TryGetValue(key, out k)) { cell[key] = i; order.Add(key); }
				else if (t->Edges[i].mag > t->Edges[k].mag) cell[key] = i;
			}
			var r = new List<F_DEDGE>(order.Count);
			foreach (long key in order) r.Add(t->Edges[cell[key]]);
			return r;
		}

		/// <summary>A template point placed by a result (reference point to (x, y), turned by q degrees, scaled by s).</summary>
		internal static void Place(CFvFPM2Feature* t, F_SEARCH_RESULT r, double x, double y, out double u, out double v)
		{
			double a = r.q * Math.PI / 180, c = Math.Cos(a) * r.s, sn = Math.Sin(a) * r.s;
			double px = x - t->OffsetX, py = y - t->OffsetY;
			u = r.x + c * px - sn * py; v = r.y + sn * px + c * py;
		}

		/// <summary>Pixels of edge points, for the nearest-edge look-ups.</summary>
		sealed class Grid
		{
			readonly HashSet<long> cells = new HashSet<long>();
			internal Grid(F_DEDGE* e, int n) { for (int i = 0; i < n; i++) cells.Add(Key((int)Math.Round(e[i].x), (int)Math.Round(e[i].y))); }
			static long Key(int x, int y) { return ((long)y << 32) ^ (uint)x; }
			/// <summary>Whether an edge pixel lies within r pixels of (x, y).</summary>
			internal bool Near(double x, double y, int r)
			{
				int cx = (int)Math.Round(x), cy = (int)Math.Round(y);
				for (int j = -r; j <= r; j++)
					for (int i = -r; i <= r; i++)
						if (i * i + j * j <= r * r && cells.Contains(Key(cx + i, cy + j))) return true;
				return false;
			}
		}

		/// <summary>
		/// The template's edges placed by result no of its last matching, those within err_wide
		/// pixels of an edge of that matching's target; directions turned with the result.
		/// </summary>
		internal static int Relative(CFvFPM2Template* t, int no, int err_wide, List<F_DEDGE> dst)
		{
			dst.Clear();
			if (no < 0 || no >= t->ResultCount || err_wide < 0) return FVIL.ErrorCode.INVALID_PARAMETER;
			F_SEARCH_RESULT r = t->Results[no];
			var g = new Grid(t->TargetEdges, t->TargetCount);
			for (int i = 0; i < t->Feature.Count; i++)
			{
				F_DEDGE e = t->Feature.Edges[i];
				double u, v;
				Place(&t->Feature, r, e.x, e.y, out u, out v);
				if (!g.Near(u, v, err_wide)) continue;
				double q = Math.IEEERemainder(e.q + r.q * Math.PI / 180, 2 * Math.PI);
				dst.Add(F_DEDGE.init(u, v, q, e.mag));
			}
			return 0;
		}

		/// <summary>Takes a UC8 or BIN image of the template's size as its edgeless mask (non-zero: no edge there).</summary>
		internal static int SetMask(CFvFPM2Template* t, Data.CFvImage* img)
		{
			int st = Proc.CheckBinary(img);
			if (st != 0) return st;
			if (t->Feature.Count == 0) return FVIL.ErrorCode.NOT_CREATED;
			var fie = api.Img(Proc.Fie(img));
			if (fie == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int w = t->Feature.Width, h = t->Feature.Height;
			if (api.fnFIE_img_get_width(Proc.Fie(img)) != w || api.fnFIE_img_get_height(Proc.Fie(img)) != h) return FVIL.ErrorCode.INVALID_IMAGESIZE;
			if (t->Mask != null) Marshal.FreeHGlobal((IntPtr)t->Mask);
			t->Mask = (byte*)Marshal.AllocHGlobal(w * h);
			t->MaskWidth = w; t->MaskHeight = h;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					t->Mask[y * w + x] = (byte)(api.GetSample(fie, 0, x, y, 0) != 0 ? 1 : 0);
			return 0;
		}

		/// <summary>Writes the edgeless mask (1 or 255 where set, else 0; nothing set: all 0) into a UC8 or BIN image of the template's size.</summary>
		internal static int GetMask(CFvFPM2Template* t, Data.CFvImage* img)
		{
			int st = Proc.CheckDstBinary(img);
			if (st != 0) return st;
			if (t->Feature.Count == 0) return FVIL.ErrorCode.NOT_CREATED;
			var fie = api.Img(Proc.Fie(img));
			if (fie == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int w = t->Feature.Width, h = t->Feature.Height;
			if (api.fnFIE_img_get_width(Proc.Fie(img)) != w || api.fnFIE_img_get_height(Proc.Fie(img)) != h) return FVIL.ErrorCode.INVALID_IMAGESIZE;
			double on = Proc.Type(img) == (int)f_imgtype.F_IMG_BIN ? 1 : 255;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					api.SetSample(fie, 0, x, y, 0, t->Mask != null && t->Mask[y * w + x] != 0 ? on : 0);
			return 0;
		}

		static bool Masked(CFvFPM2Template* t, double x, double y)
		{
			if (t->Mask == null) return false;
			int ix = (int)Math.Round(x), iy = (int)Math.Round(y);
			return ix >= 0 && iy >= 0 && ix < t->MaskWidth && iy < t->MaskHeight && t->Mask[iy * t->MaskWidth + ix] != 0;
		}

		/// <summary>
		/// Rescores the results of the template's last matching on target: of the template edges
		/// outside the edgeless mask, those with a target edge within err_wide count; target edges
		/// that fall in the mask count as noise, by noise_weight. Score 100 * (found - noise_weight *
		/// noise) / edges, clipped to 0..100. Keeps the results scoring at least threshold, best
		/// first, at most required_num.
		/// </summary>
		internal static int Recalc(CFvFPM2Template* t, CFvFPM2Feature* target, int err_wide, double noise_weight, int threshold, int required_num, List<F_SEARCH_RESULT> dst)
		{
			dst.Clear();
			if (err_wide < 0 || noise_weight < 0 || threshold < 0 || threshold > 100 || required_num < 1) return FVIL.ErrorCode.INVALID_PARAMETER;
			if (t->Feature.Count == 0) return FVIL.ErrorCode.NOT_CREATED;
			CFvFPM2Feature* tf = &t->Feature;
			var g = new Grid(target->Edges, target->Count);
			for (int k = 0; k < t->ResultCount; k++)
			{
				F_SEARCH_RESULT r = t->Results[k];
				int n = 0, found = 0, noise = 0;
				for (int i = 0; i < tf->Count; i++)
				{
					if (Masked(t, tf->Edges[i].x, tf->Edges[i].y)) continue;
					n++;
					double u, v;
					Place(tf, r, tf->Edges[i].x, tf->Edges[i].y, out u, out v);
					if (g.Near(u, v, err_wide)) found++;
				}
				if (n == 0) continue;
				if (t->Mask != null && r.s > 0)
				{
					// Target edges back in template coordinates (the inverse placement).
					double a = -r.q * Math.PI / 180, c = Math.Cos(a) / r.s, sn = Math.Sin(a) / r.s;
					for (int i = 0; i < target->Count; i++)
					{
						double px = target->Edges[i].x - r.x, py = target->Edges[i].y - r.y;
						if (Masked(t, tf->OffsetX + c * px - sn * py, tf->OffsetY + sn * px + c * py)) noise++;
					}
				}
				double sc = Math.Max(0, Math.Min(100, 100.0 * (found - noise_weight * noise) / n));
				r.score = Math.Round(sc);
				if (r.score >= threshold) dst.Add(r);
			}
			dst.Sort((p, q) => q.score.CompareTo(p.score));
			if (dst.Count > required_num) dst.RemoveRange(required_num, dst.Count - required_num);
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

		// Edge sets of Function: at the compression level of the template's last matching.
		static int Fill(FVCL.Edge.CFvEdgeResultD64* edges, List<F_DEDGE> items) { ArrayBody.CopyFrom((IntPtr)edges, items); return 0; }
		internal static int GetCompressedTemplateEdges(FVCL.FPM2.CFvFPM2Template* t, FVCL.Edge.CFvEdgeResultD64* edges)
		{
			return Fill(edges, FVCL.FPM2.Edges.Compressed(t->Feature.Edges, t->Feature.Count, t->CompressionLevel));
		}
		internal static int GetCompressedMatchingEdges(FVCL.FPM2.CFvFPM2Template* t, FVCL.Edge.CFvEdgeResultD64* edges)
		{
			F_DEDGE[] m = FVCL.FPM2.Edges.Matching(&t->Feature, t->CompressionLevel).ToArray();
			fixed (F_DEDGE* p = m) return Fill(edges, FVCL.FPM2.Edges.Compressed(p, m.Length, t->CompressionLevel));
		}
		internal static int GetCompressedFeatureEdges(FVCL.FPM2.CFvFPM2Template* t, FVCL.FPM2.CFvFPM2Feature* target, FVCL.Edge.CFvEdgeResultD64* edges)
		{
			return Fill(edges, FVCL.FPM2.Edges.Compressed(target->Edges, target->Count, t->CompressionLevel));
		}
		internal static int SetTemplateEdgelessMask(FVCL.FPM2.CFvFPM2Template* t, FVCL.Data.CFvImage* mask) { return FVCL.FPM2.Edges.SetMask(t, mask); }
		internal static int GetTemplateEdgelessMask(FVCL.FPM2.CFvFPM2Template* t, FVCL.Data.CFvImage* mask) { return FVCL.FPM2.Edges.GetMask(t, mask); }
		internal static int MatchingRecalcWithEdgelessMask(FVCL.FPM2.CFvFPM2Template* t, FVCL.FPM2.CFvFPM2Feature* target, int err_wide, double noise_weight, int threshold, int required_num, FVCL.FPM2.CFvFPM2Result* result)
		{
			var list = new List<F_SEARCH_RESULT>();
			int st = FVCL.FPM2.Edges.Recalc(t, target, err_wide, noise_weight, threshold, required_num, list);
			if (st == 0) ArrayBody.CopyFrom((IntPtr)result, list);
			return st;
		}
	}

	/// <summary>Thunks of the area-score and essential parameters.</summary>
	internal static unsafe class CFvExtension
	{
		internal static double GetErrorRangeTx(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTx; }
		internal static bool SetErrorRangeTx(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTx = v; return true; }
		internal static double GetErrorRangeTy(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTy; }
		internal static bool SetErrorRangeTy(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTy = v; return true; }
		internal static double GetErrorRangeTq(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTq; }
		internal static bool SetErrorRangeTq(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTq = v; return true; }
		internal static double GetErrorRangeTs(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRangeTs; }
		internal static bool SetErrorRangeTs(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTs = v; return true; }
		internal static int GetErrorRange(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ErrorRange; }
		internal static bool SetErrorRange(FVCL.FPM2.CFvFPM2ParamAreaScore* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
		internal static double GetNoiseWeight(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->NoiseWeight; }
		internal static bool SetNoiseWeight(FVCL.FPM2.CFvFPM2ParamAreaScore* p, double v) { if (v < 0) return false; p->NoiseWeight = v; return true; }
		internal static int GetScoreThreshold(FVCL.FPM2.CFvFPM2ParamAreaScore* p) { return p->ScoreThreshold; }
		internal static bool SetScoreThreshold(FVCL.FPM2.CFvFPM2ParamAreaScore* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThreshold = v; return true; }
		internal static int GetErrorRange(FVCL.FPM2.CFvFPM2ParamEssential* p) { return p->ErrorRange; }
		internal static bool SetErrorRange(FVCL.FPM2.CFvFPM2ParamEssential* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
		internal static int GetScoreThreshold(FVCL.FPM2.CFvFPM2ParamEssential* p) { return p->ScoreThreshold; }
		internal static bool SetScoreThreshold(FVCL.FPM2.CFvFPM2ParamEssential* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThreshold = v; return true; }
	}
}

/// <summary>Thunks of CFviFPM2Data and the FPM2 result comparers.</summary>
internal unsafe partial class Module1
{
	internal static FVCL.Data.CFvPoint* GetPosition(FVCL.FPM2.CFvFPM2Data* p) { return &p->Position; }
	internal static FVCL.Data.CFvAngle* GetAngle(FVCL.FPM2.CFvFPM2Data* p) { return &p->Angle; }
	internal static double GetScale(FVCL.FPM2.CFvFPM2Data* p) { return p->Scale; }
	internal static bool SetScale(FVCL.FPM2.CFvFPM2Data* p, double v) { if (!(v > 0)) return false; p->Scale = v; return true; }
	internal static int GetScore(FVCL.FPM2.CFvFPM2Data* p) { return p->Score; }
	internal static bool SetScore(FVCL.FPM2.CFvFPM2Data* p, int v) { if (v < 0 || v > 100) return false; p->Score = v; return true; }
}
