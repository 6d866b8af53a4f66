/*
 * Grey-level pattern matching: a matcher record holds search parameters, a pattern copied into
 * unmanaged memory by OpenPattern, and a result record that the caller attaches. OpenPattern must
 * succeed before Execute. Execute converts the source to floats and runs the variant's edge
 * delegate (Sobel threshold or correlation edges) on both image and pattern. It then calls
 * fnFIE_search_pattern, drops hits that lie too close together, and writes each hit as a
 * CFvFPMData into the resized result. The thunk classes at the end hand out pointers into these
 * records, and their setters refuse out-of-range values and leave the field unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.FPM
{
	/// <summary>Search parameters: angle range, scale range (percent), scores (0..100), count.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPMParam
	{
		/// <summary>
		/// Header.ClassId is stamped by Init.
		/// </summary>
		public CFvObject Header;
		/// <summary>
		/// Upper bound on results passed to the search; SetCount refuses values under 1.
		/// </summary>
		public int Count;
		/// <summary>
		/// Percent of pattern size: Execute divides by 100, so 80 and 120 search from 0.8 to 1.2
		/// times; setters allow 10..1000.
		/// </summary>
		public int ScaleMin, ScaleMax;
		public int CompressionLevel;
		/// <summary>
		/// Pixel distance for thinning hits in Execute; 0 keeps every hit.
		/// </summary>
		public int ErrorRange;
		/// <summary>
		/// Execute passes ScoreThresholdH / 100 to the search, so the default 70 asks for a score
		/// of 0.7.
		/// </summary>
		public int ScoreThresholdL, ScoreThresholdH;
		/// <summary>
		/// Kept in radians and turned into degrees for the search.
		/// </summary>
		public Data.CFvAngle AngleMin;
		public Data.CFvAngle AngleMax;

		/// <summary>
		/// Sets one result, 100 % scale and scores 50/70; the angle range is left as the record
		/// already holds it.
		/// </summary>
		internal static unsafe void Init(CFvFPMParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvFPMParam>();
			p->Count = 1; p->ScaleMin = p->ScaleMax = 100; p->CompressionLevel = 0; p->ErrorRange = 0;
			p->ScoreThresholdL = 50; p->ScoreThresholdH = 70;
		}
	}

	/// <summary>Refinement parameters.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPMParamRefine
	{
		public CFvObject Header;
		public int ErrorRange;
		public int ScoreThreshold;
	}

	/// <summary>Area-score parameters (error ranges in x, y, angle, scale; noise weight; score threshold).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPMParamAreaScore
	{
		public CFvObject Header;
		public int ErrorRange;
		/// <summary>
		/// Setters refuse negatives for each of the four.
		/// </summary>
		public double ErrorRangeTx, ErrorRangeTy, ErrorRangeTq, ErrorRangeTs;
		public double NoiseWeight;
		public int ScoreThreshold;
	}

	/// <summary>Edge extraction of the Sobel matcher.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPMParamSobel
	{
		public CFvObject Header;
		public int EdgeThreshold;
		public int NmsLength;
	}

	/// <summary>Edge extraction of the correlation-edge matcher.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPMParamCorrelationEdge
	{
		public CFvObject Header;
		public int EdgeThreshold;
		public int NmsLength;
		public int RegionWidth, RegionHeight;
		public double SigmoidK;
		public double VarThreshold;
	}

	/// <summary>One match: positions of the pattern's reference point and centre mark, the shift, angle, scale and score.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvFPMData
	{
		public CFvObject Header;
		/// <summary>
		/// Where the pattern's reference point (RefX, RefY) lands in the source image.
		/// </summary>
		public Data.CFvPoint Position;
		/// <summary>
		/// The pattern's centre mark carried along by the hit's rotation and scale.
		/// </summary>
		public Data.CFvPoint CenterMark;
		/// <summary>
		/// Position minus the reference point, with no rotation applied.
		/// </summary>
		public Data.CFvPoint TransferAmount;
		public Data.CFvAngle Angle;
		public double Scale;
		/// <summary>
		/// 0..100, the search score times 100 rounded.
		/// </summary>
		public int Score;
	}

	/// <summary>Results of the matcher: an unmanaged array of CFvFPMData.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFPMResult
	{
		public CFvObject Header;
		/// <summary>
		/// Number of items in Items; Resize keeps Items null when it is 0.
		/// </summary>
		public int Count;
		public CFvFPMData* Items;

		static CFvFPMResult()
		{
			// On release the items block is freed through Resize(…, 0).
			Record.Register<CFvFPMResult>(release: body => Resize((CFvFPMResult*)body, 0));
		}

		internal static IntPtr New()
		{
			return Record.New<CFvFPMResult>();
		}

		/// <summary>
		/// Builds a new HGlobal block, copies the first min(old, count) items, and fills the rest
		/// with default data stamped with the CFvFPMData class id. Only then does it free the old
		/// block and swap it in. Example: Count 3 resized to 5 keeps 3 items and adds 2 fresh ones;
		/// Resize to 0 frees the block and leaves Items null. If AllocHGlobal throws, the record is
		/// unchanged.
		/// </summary>
		internal static void Resize(CFvFPMResult* r, int count)
		{
			CFvFPMData* n = count > 0 ? (CFvFPMData*)Marshal.AllocHGlobal(count * sizeof(CFvFPMData)) : null;
			for (int i = 0; i < count; i++)
			{
				if (i < r->Count) n[i] = r->Items[i];
				else { n[i] = default(CFvFPMData); n[i].Header.ClassId = Record.ClassId<CFvFPMData>(); }
			}
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = n; r->Count = count;
		}
	}

	/// <summary>Record of the matchers (CFviFPM): parser slots, parameters, flags, the opened pattern and the result record.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFPM
	{
		/// <summary>
		/// Slot 0 of the parser is the source image Execute reads.
		/// </summary>
		public CFvImageParser Parser;
		public CFvFPMParam Param;
		public CFvFPMParamRefine Refine;
		public CFvFPMParamAreaScore AreaScore;
		/// <summary>
		/// 0 makes Execute clear the results and report success without searching; Init sets 1.
		/// </summary>
		public int ExecuteFlag;
		public int ExecuteAreaScoreFlag;
		public int MatchMode;
		public int CenterMarkAutoFlag;
		/// <summary>
		/// Must be set to a result record before Execute, which otherwise fails with
		/// HAVE_NOT_RESULT; Init does not create it.
		/// </summary>
		public CFvFPMResult* Result;
		/// <summary>
		/// PatternWidth*PatternHeight floats, row-major, in HGlobal memory owned by this record and
		/// freed by ClosePattern.
		/// </summary>
		public float* Pattern;
		/// <summary>
		/// One byte per pattern pixel: 1 takes part in matching, 0 is left out.
		/// </summary>
		public byte* PatternMask;
		public int PatternWidth, PatternHeight;
		/// <summary>
		/// Reference point in pattern pixels, the centre of the taken area.
		/// </summary>
		public double RefX, RefY;
		/// <summary>
		/// Centre mark in pattern pixels, offset against RefX/RefY to place CenterMark.
		/// </summary>
		public double MarkX, MarkY;

		internal static void Init(CFvFPM* p)
		{
			CFvFPMParam.Init(&p->Param);
			p->Refine.Header.ClassId = Record.ClassId<CFvFPMParamRefine>();
			p->AreaScore.Header.ClassId = Record.ClassId<CFvFPMParamAreaScore>();
			// Refine and area-score thresholds both start at 60.
			p->Refine.ScoreThreshold = 60;
			p->AreaScore.ScoreThreshold = 60;
			p->ExecuteFlag = 1;
		}

		/// <summary>
		/// Both pointers are nulled after freeing, so a second call frees nothing; the reference
		/// and mark values are left as they were.
		/// </summary>
		internal static void ClosePattern(CFvFPM* p)
		{
			if (p->Pattern != null) Marshal.FreeHGlobal((IntPtr)p->Pattern);
			if (p->PatternMask != null) Marshal.FreeHGlobal((IntPtr)p->PatternMask);
			p->Pattern = null; p->PatternMask = null; p->PatternWidth = p->PatternHeight = 0;
		}

		/// <summary>
		/// Takes the pattern's grey values in its registered area (the whole pattern when the area
		/// is empty), its mask (pixels with the mask bit are left out) and reference points: the
		/// area centre and the centre mark (the area centre when autoMark). Returns 0 or an FVIL error code.
		/// </summary>
		internal static int OpenPattern(CFvFPM* p, Data.CFvPattern* pat, int x0, int y0, int x1, int y1, double markX, double markY, bool autoMark)
		{
			// A pattern record without an image root counts as having no image.
			if (pat == null || pat->Image.Root == IntPtr.Zero) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			// Any failure of the scalar check is reported as INVALID_IMAGETYPE, whatever its own
			// code.
			int st = Proc.CheckScalar(&pat->Image);
			if (st != 0) return FVIL.ErrorCode.INVALID_IMAGETYPE;
			float[] buf; int w, h;
			// buf receives the whole pattern image row-major, w*h values; the area is cut out of
			// it below.
			int err = api.fnFIE_img_to_float(Proc.Fie(&pat->Image), out buf, out w, out h);
			if (err != 0) return Proc.Map(err);
			// An empty or inverted rectangle selects the whole image, e.g. x1 <= x0 gives 0..w-1.
			if (x1 <= x0 || y1 <= y0) { x0 = 0; y0 = 0; x1 = w - 1; y1 = h - 1; }
			// Clamps to the image: with w = 100, x0 = -5 and x1 = 120 become 0 and 99.
			x0 = Math.Max(0, x0); y0 = Math.Max(0, y0); x1 = Math.Min(w - 1, x1); y1 = Math.Min(h - 1, y1);
			int pw = x1 - x0 + 1, ph = y1 - y0 + 1;
			// Areas under 8×8 are refused before ClosePattern, so a failed open keeps the
			// previously opened pattern.
			if (pw < 8 || ph < 8) return FVIL.Data.Pattern.ErrorCode.INVALID_REGIST_RECT;
			ClosePattern(p);
			p->Pattern = (float*)Marshal.AllocHGlobal(pw * ph * sizeof(float));
			p->PatternMask = (byte*)Marshal.AllocHGlobal(pw * ph);
			// Copies the area row by row, shifted by (x0, y0) into pattern coordinates.
			for (int y = 0; y < ph; y++)
				for (int x = 0; x < pw; x++)
				{
					p->Pattern[y * pw + x] = buf[(y + y0) * w + x + x0];
					// Mask pixels outside the mask's own size count as unmasked; the index is
					// taken as long so large masks cannot overflow the int product.
					bool masked = pat->Mask != null && x + x0 < pat->MaskWidth && y + y0 < pat->MaskHeight
						&& (pat->Mask[(long)(y + y0) * pat->MaskWidth + x + x0] & (int)FVIL.Data.Pattern.MaskBit.Mask) != 0;
					// Inverts the meaning: a set mask bit becomes 0 here, i.e. the pixel is
					// excluded.
					p->PatternMask[y * pw + x] = (byte)(masked ? 0 : 1);
				}
			p->PatternWidth = pw; p->PatternHeight = ph;
			// Area centre: pw = 9 gives RefX 4.0, pw = 10 gives 4.5.
			p->RefX = (pw - 1) / 2.0; p->RefY = (ph - 1) / 2.0;
			// markX is in image coordinates and is shifted into pattern coordinates by subtracting
			// x0; with autoMark the mark equals the reference point.
			p->MarkX = autoMark ? p->RefX : markX - x0;
			p->MarkY = autoMark ? p->RefY : markY - y0;
			return 0;
		}

		/// <summary>
		/// Matches the opened pattern on edge magnitudes over the angle and scale ranges; results
		/// best first with at least ScoreThresholdH, at most Count, no two closer than ErrorRange
		/// (or half the pattern).
		/// </summary>
		internal static int Execute(CFvFPM* p, Func<float[], int, int, float[]> edges)
		{
			// Source is parser slot 0; every exit goes through Proc.Done with the status.
			Data.CFvImage* src = Proc.Src(&p->Parser, 0);
			int st = Proc.CheckScalar(src);
			if (st != 0) return Proc.Done(&p->Parser, st);
			if (p->Result == null) return Proc.Done(&p->Parser, FVIL.ErrorCode.HAVE_NOT_RESULT);
			if (p->Pattern == null) return Proc.Done(&p->Parser, FVIL.Data.Pattern.ErrorCode.INVALID_REGIST_RECT);
			// Old results are cleared before the flag test, so a disabled run leaves an empty
			// result.
			CFvFPMResult.Resize(p->Result, 0);
			if (p->ExecuteFlag == 0) return Proc.Done(&p->Parser, 0);
			float[] img; int w, h;
			int err = api.fnFIE_img_to_float(Proc.Fie(src), out img, out w, out h);
			// Proc.Map turns the engine's error code into an FVIL code.
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			int pw = p->PatternWidth, ph = p->PatternHeight, n = pw * ph;
			var pat = new float[n]; var mask = new byte[n];
			// Managed copies of pattern and mask, since the delegate and the search take arrays.
			for (int i = 0; i < n; i++) { pat[i] = p->Pattern[i]; mask[i] = p->PatternMask[i]; }
			// The same edge function runs on image and pattern so their magnitudes are comparable.
			float[] ei = edges(img, w, h), ep = edges(pat, pw, ph);
			// The pattern's one-pixel border has no gradient: leave it out.
			for (int y = 0; y < ph; y++) for (int x = 0; x < pw; x++) if (x == 0 || y == 0 || x == pw - 1 || y == ph - 1) mask[y * pw + x] = 0;
			CFvFPMParam* q = &p->Param;
			// Radians to degrees, e.g. -π/2 becomes -90.
			double amin = q->AngleMin.Radian * 180 / Math.PI, amax = q->AngleMax.Radian * 180 / Math.PI;
			var hits = new List<F_SEARCH_HIT>();
			// Searches the whole image (0, 0)–(w-1, h-1) with the reference point as anchor,
			// scales as fractions and the score threshold as a fraction.
			err = api.fnFIE_search_pattern(ei, w, h, ep, mask, pw, ph, p->RefX, p->RefY, 0, 0, w - 1, h - 1,
				amin, amax, q->ScaleMin / 100.0, q->ScaleMax / 100.0, q->ScoreThresholdH / 100.0, q->Count, hits);
			// A pattern without contrast is reported as FAILED_TO_GET_PATTERN_EDGE rather than a
			// mapped code.
			if (err == (int)f_err.F_ERR_GS_NO_CONTRAST) return Proc.Done(&p->Parser, FVIL.FPM.ErrorCode.FAILED_TO_GET_PATTERN_EDGE);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			// Hits are tested from the end against every hit before them in the list as it stands,
			// within ErrorRange in both x and y (a square). Earlier hits win. Example with
			// ErrorRange 5: (10,10), (13,14), (30,10) keeps the first and third.
			if (q->ErrorRange > 0)
				for (int i = hits.Count - 1; i > 0; i--)
					for (int j = 0; j < i; j++)
						if (Math.Abs(hits[i].x - hits[j].x) <= q->ErrorRange && Math.Abs(hits[i].y - hits[j].y) <= q->ErrorRange) { hits.RemoveAt(i); break; }
			// New items are stamped with the CFvFPMData class id by Resize.
			CFvFPMResult.Resize(p->Result, hits.Count);
			for (int i = 0; i < hits.Count; i++)
			{
				F_SEARCH_HIT t = hits[i];
				CFvFPMData* d = p->Result->Items + i;
				// Hit angle in degrees to radians; c and s carry the scale as well.
				double rad = t.angle * Math.PI / 180, c = Math.Cos(rad) * t.scale, s = Math.Sin(rad) * t.scale;
				// Centre mark relative to the reference point, in pattern pixels.
				double mx = p->MarkX - p->RefX, my = p->MarkY - p->RefY;
				d->Position.X = t.x; d->Position.Y = t.y;
				// Rotates and scales the mark offset about the hit: offset (10, 0) at 90° and
				// scale 1 gives c = 0, s = 1, so the mark lands at (x, y + 10).
				d->CenterMark.X = t.x + c * mx - s * my; d->CenterMark.Y = t.y + s * mx + c * my;
				d->TransferAmount.X = t.x - p->RefX; d->TransferAmount.Y = t.y - p->RefY;
				d->Angle.Radian = rad;
				d->Scale = t.scale;
				// Fraction to 0..100, e.g. 0.874 becomes 87.
				d->Score = (int)Math.Round(t.score * 100);
			}
			return Proc.Done(&p->Parser, 0);
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFPMSobel
	{
		/// <summary>
		/// Base comes first so a CFvFPMSobel pointer can be cast to CFvFPM* in the release
		/// callback.
		/// </summary>
		public CFvFPM Base;
		public CFvFPMParamSobel ParamEdge;

		static CFvFPMSobel()
		{
			Record.Register<CFvFPMSobel>(release: body => CFvFPM.ClosePattern((CFvFPM*)body), execute: body =>
			{
				CFvFPMSobel* p = (CFvFPMSobel*)body;
				// The threshold is read when execute runs and captured for both the image and the
				// pattern call.
				float thr = p->ParamEdge.EdgeThreshold;
				return CFvFPM.Execute(&p->Base, (img, w, h) => Threshold(api.fnFIE_search_edge_mag(img, w, h), thr));
			});
		}

		internal static IntPtr New()
		{
			IntPtr body = Record.New<CFvFPMSobel>();
			CFvFPMSobel* p = (CFvFPMSobel*)body;
			// Base defaults from Init, then edge threshold 10 and NmsLength 1.
			CFvFPM.Init(&p->Base);
			p->ParamEdge.Header.ClassId = Record.ClassId<CFvFPMParamSobel>();
			p->ParamEdge.EdgeThreshold = 10; p->ParamEdge.NmsLength = 1;
			return body;
		}

		/// <summary>Edge magnitudes under the threshold count as no edge.</summary>
		internal static float[] Threshold(float[] e, float thr)
		{
			// Works in place: with thr 10, 9.5 becomes 0 and 10 stays.
			for (int i = 0; i < e.Length; i++) if (e[i] < thr) e[i] = 0;
			return e;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvFPMCorrelationEdge
	{
		public CFvFPM Base;
		public CFvFPMParamCorrelationEdge ParamEdge;

		static CFvFPMCorrelationEdge()
		{
			Record.Register<CFvFPMCorrelationEdge>(release: body => CFvFPM.ClosePattern((CFvFPM*)body), execute: body =>
			{
				CFvFPMCorrelationEdge* p = (CFvFPMCorrelationEdge*)body;
				// Copies the edge parameters by value for this run.
				CFvFPMParamCorrelationEdge q = p->ParamEdge;
				return CFvFPM.Execute(&p->Base, (img, w, h) => Edges(img, w, h, q));
			});
		}

		internal static IntPtr New()
		{
			IntPtr body = Record.New<CFvFPMCorrelationEdge>();
			CFvFPMCorrelationEdge* p = (CFvFPMCorrelationEdge*)body;
			CFvFPM.Init(&p->Base);
			p->ParamEdge.Header.ClassId = Record.ClassId<CFvFPMParamCorrelationEdge>();
			p->ParamEdge.EdgeThreshold = 10; p->ParamEdge.NmsLength = 1;
			// 3×3 averaging window by default.
			p->ParamEdge.RegionWidth = p->ParamEdge.RegionHeight = 3;
			p->ParamEdge.SigmoidK = 1; p->ParamEdge.VarThreshold = 1;
			return body;
		}

		/// <summary>
		/// Edges of the correlation matcher: the image is averaged over the region size, its
		/// gradient magnitude is taken, and areas whose local variance is under VarThreshold
		/// give no edge.
		/// </summary>
		static float[] Edges(float[] img, int w, int h, CFvFPMParamCorrelationEdge q)
		{
			// Half sizes: width 3 gives 1, a 3-wide window; width 4 gives 2, a 5-wide window; 0 or
			// less gives 0, one pixel.
			int rw = Math.Max(1, q.RegionWidth) / 2, rh = Math.Max(1, q.RegionHeight) / 2;
			var avg = new float[w * h]; var var = new float[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					double s = 0, s2 = 0; int n = 0;
					for (int dy = -rh; dy <= rh; dy++)
						for (int dx = -rw; dx <= rw; dx++)
						{
							// Coordinates are clamped, so border pixels are repeated outside the
							// image.
							int xx = Math.Min(w - 1, Math.Max(0, x + dx)), yy = Math.Min(h - 1, Math.Max(0, y + dy));
							double v = img[yy * w + xx]; s += v; s2 += v * v; n++;
						}
					avg[y * w + x] = (float)(s / n);
					// Variance as mean of squares minus squared mean: values 1, 1, 4 give mean 2,
					// mean of squares 6, variance 2.
					var[y * w + x] = (float)(s2 / n - (s / n) * (s / n));
				}
			// Gradient magnitude of the averaged image, not the raw one.
			float[] e = api.fnFIE_search_edge_mag(avg, w, h);
			// An edge survives only where the local variance reaches VarThreshold and the
			// magnitude reaches EdgeThreshold.
			for (int i = 0; i < e.Length; i++) if (var[i] < q.VarThreshold || e[i] < q.EdgeThreshold) e[i] = 0;
			return e;
		}
	}
}

/// <summary>Thunks of the matcher parameters (setters refuse values out of range).</summary>
internal static unsafe partial class FviModule
{
	/// <summary>
	/// Pointers into the matcher record, valid only while that record lives.
	/// </summary>
	internal static FVCL.FPM.CFvFPMParam* GetParam(FVCL.FPM.CFvFPM* p) { return &p->Param; }
	internal static FVCL.FPM.CFvFPMParamRefine* GetParamRefine(FVCL.FPM.CFvFPM* p) { return &p->Refine; }
	internal static FVCL.FPM.CFvFPMParamAreaScore* GetParamAreaScore(FVCL.FPM.CFvFPM* p) { return &p->AreaScore; }

	/// <summary>
	/// Null source gives null; null destination gives a clone; otherwise copies into dst and
	/// returns what CopyFrom returns.
	/// </summary>
	internal static object CopyObject(FVIL.FPM.CFviFPMResult src, FVIL.FPM.CFviFPMResult dst)
	{
		if (src == null) return null;
		if (dst == null) return src.Clone();
		return dst.CopyFrom(src);
	}

	internal static int GetErrorRange(FVCL.FPM.CFvFPMParamRefine* p) { return p->ErrorRange; }
	/// <summary>
	/// Each setter returns false and leaves the field as it was when the value is out of range.
	/// </summary>
	internal static bool SetErrorRange(FVCL.FPM.CFvFPMParamRefine* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
	internal static int GetScoreThreshold(FVCL.FPM.CFvFPMParamRefine* p) { return p->ScoreThreshold; }
	/// <summary>
	/// Score thresholds accept 0..100 inclusive.
	/// </summary>
	internal static bool SetScoreThreshold(FVCL.FPM.CFvFPMParamRefine* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThreshold = v; return true; }

	internal static int GetErrorRange(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->ErrorRange; }
	internal static bool SetErrorRange(FVCL.FPM.CFvFPMParamAreaScore* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
	internal static double GetErrorRangeTx(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->ErrorRangeTx; }
	internal static bool SetErrorRangeTx(FVCL.FPM.CFvFPMParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTx = v; return true; }
	internal static double GetErrorRangeTy(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->ErrorRangeTy; }
	internal static bool SetErrorRangeTy(FVCL.FPM.CFvFPMParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTy = v; return true; }
	internal static double GetErrorRangeTq(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->ErrorRangeTq; }
	internal static bool SetErrorRangeTq(FVCL.FPM.CFvFPMParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTq = v; return true; }
	internal static double GetErrorRangeTs(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->ErrorRangeTs; }
	internal static bool SetErrorRangeTs(FVCL.FPM.CFvFPMParamAreaScore* p, double v) { if (v < 0) return false; p->ErrorRangeTs = v; return true; }
	internal static double GetNoiseWeight(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->NoiseWeight; }
	internal static bool SetNoiseWeight(FVCL.FPM.CFvFPMParamAreaScore* p, double v) { if (v < 0) return false; p->NoiseWeight = v; return true; }
	internal static int GetScoreThreshold(FVCL.FPM.CFvFPMParamAreaScore* p) { return p->ScoreThreshold; }
	internal static bool SetScoreThreshold(FVCL.FPM.CFvFPMParamAreaScore* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThreshold = v; return true; }
}

/// <summary>Thunks of the Sobel and correlation-edge matchers.</summary>
internal static unsafe partial class NativeMethods
{
	internal static FVCL.FPM.CFvFPMParamSobel* Sobel_ParamEdge(FVCL.FPM.CFvFPMSobel* p) { return &p->ParamEdge; }
	/// <summary>
	/// Both matcher validity checks use the same scalar check as Execute.
	/// </summary>
	internal static int Sobel_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ParamSobel_GetEdgeThreshold(FVCL.FPM.CFvFPMParamSobel* p) { return p->EdgeThreshold; }
	internal static bool ParamSobel_SetEdgeThreshold(FVCL.FPM.CFvFPMParamSobel* p, int v) { if (v < 0) return false; p->EdgeThreshold = v; return true; }
	internal static int ParamSobel_GetNmsLength(FVCL.FPM.CFvFPMParamSobel* p) { return p->NmsLength; }
	/// <summary>
	/// NmsLength must be at least 1.
	/// </summary>
	internal static bool ParamSobel_SetNmsLength(FVCL.FPM.CFvFPMParamSobel* p, int v) { if (v < 1) return false; p->NmsLength = v; return true; }

	internal static FVCL.FPM.CFvFPMParamCorrelationEdge* CorrelationEdge_ParamEdge(FVCL.FPM.CFvFPMCorrelationEdge* p) { return &p->ParamEdge; }
	internal static int CorrelationEdge_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ParamCorrelationEdge_GetEdgeThreshold(FVCL.FPM.CFvFPMParamCorrelationEdge* p) { return p->EdgeThreshold; }
	internal static bool ParamCorrelationEdge_SetEdgeThreshold(FVCL.FPM.CFvFPMParamCorrelationEdge* p, int v) { if (v < 0) return false; p->EdgeThreshold = v; return true; }
	internal static int ParamCorrelationEdge_GetNmsLength(FVCL.FPM.CFvFPMParamCorrelationEdge* p) { return p->NmsLength; }
	internal static bool ParamCorrelationEdge_SetNmsLength(FVCL.FPM.CFvFPMParamCorrelationEdge* p, int v) { if (v < 1) return false; p->NmsLength = v; return true; }
	internal static int ParamCorrelationEdge_GetRegionWidth(FVCL.FPM.CFvFPMParamCorrelationEdge* p) { return p->RegionWidth; }
	internal static bool ParamCorrelationEdge_SetRegionWidth(FVCL.FPM.CFvFPMParamCorrelationEdge* p, int v) { if (v < 1) return false; p->RegionWidth = v; return true; }
	internal static int ParamCorrelationEdge_GetRegionHeight(FVCL.FPM.CFvFPMParamCorrelationEdge* p) { return p->RegionHeight; }
	internal static bool ParamCorrelationEdge_SetRegionHeight(FVCL.FPM.CFvFPMParamCorrelationEdge* p, int v) { if (v < 1) return false; p->RegionHeight = v; return true; }
	internal static double ParamCorrelationEdge_GetSigmoidK(FVCL.FPM.CFvFPMParamCorrelationEdge* p) { return p->SigmoidK; }
	/// <summary>
	/// Written as !(v &gt; 0) so that NaN is refused along with zero and negatives.
	/// </summary>
	internal static bool ParamCorrelationEdge_SetSigmoidK(FVCL.FPM.CFvFPMParamCorrelationEdge* p, double v) { if (!(v > 0)) return false; p->SigmoidK = v; return true; }
	internal static double ParamCorrelationEdge_GetVarThreshold(FVCL.FPM.CFvFPMParamCorrelationEdge* p) { return p->VarThreshold; }
	internal static bool ParamCorrelationEdge_SetVarThreshold(FVCL.FPM.CFvFPMParamCorrelationEdge* p, double v) { if (v < 0) return false; p->VarThreshold = v; return true; }
}

/// <summary>Thunks of CFviFPMParam and CFviFPMData.</summary>
internal unsafe partial class Module1
{
	internal static int GetCount(FVCL.FPM.CFvFPMParam* p) { return p->Count; }
	internal static bool SetCount(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 1) return false; p->Count = v; return true; }
	internal static FVCL.Data.CFvAngle* GetAngleMin(FVCL.FPM.CFvFPMParam* p) { return &p->AngleMin; }
	/// <summary>
	/// The range is checked in degrees (-180..180) but the value is stored in radians.
	/// </summary>
	internal static bool SetAngleMin(FVCL.FPM.CFvFPMParam* p, FVIL.Data.CFviAngle v) { if (v.Degree < -180 || v.Degree > 180) return false; p->AngleMin.Radian = v.Radian; return true; }
	internal static FVCL.Data.CFvAngle* GetAngleMax(FVCL.FPM.CFvFPMParam* p) { return &p->AngleMax; }
	internal static bool SetAngleMax(FVCL.FPM.CFvFPMParam* p, FVIL.Data.CFviAngle v) { if (v.Degree < -180 || v.Degree > 180) return false; p->AngleMax.Radian = v.Radian; return true; }
	internal static int GetScaleMin(FVCL.FPM.CFvFPMParam* p) { return p->ScaleMin; }
	/// <summary>
	/// 10..1000 percent, i.e. 0.1 to 10 times the pattern size.
	/// </summary>
	internal static bool SetScaleMin(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 10 || v > 1000) return false; p->ScaleMin = v; return true; }
	internal static int GetScaleMax(FVCL.FPM.CFvFPMParam* p) { return p->ScaleMax; }
	internal static bool SetScaleMax(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 10 || v > 1000) return false; p->ScaleMax = v; return true; }
	internal static int GetCompressionLevel(FVCL.FPM.CFvFPMParam* p) { return p->CompressionLevel; }
	/// <summary>
	/// Compression levels 0..4.
	/// </summary>
	internal static bool SetCompressionLevel(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 0 || v > 4) return false; p->CompressionLevel = v; return true; }
	internal static int GetErrorRange(FVCL.FPM.CFvFPMParam* p) { return p->ErrorRange; }
	internal static bool SetErrorRange(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 0) return false; p->ErrorRange = v; return true; }
	internal static int GetScoreThresholdL(FVCL.FPM.CFvFPMParam* p) { return p->ScoreThresholdL; }
	internal static bool SetScoreThresholdL(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThresholdL = v; return true; }
	internal static int GetScoreThresholdH(FVCL.FPM.CFvFPMParam* p) { return p->ScoreThresholdH; }
	internal static bool SetScoreThresholdH(FVCL.FPM.CFvFPMParam* p, int v) { if (v < 0 || v > 100) return false; p->ScoreThresholdH = v; return true; }
	/// <summary>
	/// The result count is handed out as unsigned.
	/// </summary>
	internal static uint GetCount(FVCL.FPM.CFvFPMResult* r) { return (uint)r->Count; }

	internal static FVCL.Data.CFvPoint* GetPosition(FVCL.FPM.CFvFPMData* p) { return &p->Position; }
	internal static FVCL.Data.CFvPoint* GetCenterMark(FVCL.FPM.CFvFPMData* p) { return &p->CenterMark; }
	internal static FVCL.Data.CFvPoint* GetTransferAmount(FVCL.FPM.CFvFPMData* p) { return &p->TransferAmount; }
	internal static FVCL.Data.CFvAngle* GetAngle(FVCL.FPM.CFvFPMData* p) { return &p->Angle; }
	internal static double GetScale(FVCL.FPM.CFvFPMData* p) { return p->Scale; }
	/// <summary>
	/// Refuses zero, negatives and NaN.
	/// </summary>
	internal static bool SetScale(FVCL.FPM.CFvFPMData* p, double v) { if (!(v > 0)) return false; p->Scale = v; return true; }
	internal static int GetScore(FVCL.FPM.CFvFPMData* p) { return p->Score; }
	internal static bool SetScore(FVCL.FPM.CFvFPMData* p, int v) { if (v < 0 || v > 100) return false; p->Score = v; return true; }
}
