/*
 * Holds the records of the normalised grey search: a parameter record embedded in the search
 * record, a result record laid out as the GS2 result, and single-hit data records.
 * CFvGSearch.Execute, registered as the execute hook, checks source 0 and the pattern image and
 * converts both to float arrays. It can switch both to edge magnitudes or negate the pattern,
 * searches at the single angle RotationAngle and writes the hits into the embedded GS2 result. The
 * static thunk classes give the managed side access to the fields. Their setters return false on a
 * value out of range and leave the field unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.GSearch
{
	/// <summary>Parameters of the normalised grey search (scores 0..10000, angle in degrees).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGSearchParam
	{
		public CFvObject Header;
		public int Count;
		public int Accuracy;
		public int Complexity;
		public int Score1st;
		public int Score2nd;
		public int IsEdgeSearch;
		public int CellPitchX, CellPitchY;
		public int LineWidth;
		public int EdgeSearchWidth;
		public int ForceCellSearchLimit;
		public int PauseFlag;
		public int CellCDKind;
		public int ReversePattern;
		public double RotationAngle;

		/// <summary>
		/// Param sits inside the search record instead of being allocated by Record.New, so its
		/// class id is set here. Execute uses Score2nd as its threshold, so the default 7000 means
		/// 0.7.
		/// </summary>
		internal static unsafe void Init(CFvGSearchParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvGSearchParam>();
			p->Count = 1; p->Accuracy = 1; p->Complexity = 5; p->Score1st = 5000; p->Score2nd = 7000;
			p->CellPitchX = p->CellPitchY = 1; p->LineWidth = 1; p->EdgeSearchWidth = 1;
		}
	}

	/// <summary>Results of the grey search (the layout of the GS2 result).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGSearchResult
	{
		/// <summary>
		/// Base is the only field, so a CFvGSearchResult* can be cast to CFvGS2Result*. The release
		/// hook and Execute both rely on this.
		/// </summary>
		public GS2.CFvGS2Result Base;

		static CFvGSearchResult()
		{
			// Releasing resizes to zero, which frees the items unless the result is attached to
			// another buffer.
			unsafe { Record.Register<CFvGSearchResult>(release: body => GS2.CFvGS2Result.Resize((GS2.CFvGS2Result*)body, 0)); }
		}

		internal static IntPtr New()
		{
			return Record.New<CFvGSearchResult>();
		}
	}

	/// <summary>One result (position in pixels, score).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvGSearchData
	{
		public CFvObject Header;
		public Data.CFvPoint Position;
		public int Score;
	}

	/// <summary>Record of CFviGSearch: parser slots, its parameters, the pattern image and the result record.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvGSearch
	{
		public CFvImageParser Parser;
		/// <summary>
		/// Embedded by value, so GetParam hands out a pointer into this record.
		/// </summary>
		public CFvGSearchParam Param;
		public int ContinueOption;
		/// <summary>
		/// A null pattern image makes Execute fail with INVALID_PATTERN_DATA.
		/// </summary>
		public Data.CFvImage* Pattern;
		public CFvGSearchResult* Result;

		static CFvGSearch()
		{
			Record.Register<CFvGSearch>(execute: body => Execute((CFvGSearch*)body));
		}

		/// <summary>
		/// Param is initialised after allocation; without Init it would lack its class id and
		/// defaults.
		/// </summary>
		public static IntPtr New()
		{
			IntPtr body = Record.New<CFvGSearch>();
			CFvGSearchParam.Init(&((CFvGSearch*)body)->Param);
			return body;
		}

		/// <summary>
		/// Searches the pattern (turned by RotationAngle, optionally on edge magnitudes or with
		/// reversed contrast) in source 0: results at the pattern's top-left (1/100 pixel), best
		/// first, at least Score2nd.
		/// </summary>
		static int Execute(CFvGSearch* p)
		{
			// The source and the pattern both pass the same scalar-image check before any
			// conversion.
			Data.CFvImage* src = Proc.Src(&p->Parser, 0);
			int st = global::NativeMethods.CheckValidity(src);
			if (st != 0) return Proc.Done(&p->Parser, st);
			if (p->Result == null) return Proc.Done(&p->Parser, FVIL.ErrorCode.HAVE_NOT_RESULT);
			if (p->Pattern == null) return Proc.Done(&p->Parser, FVIL.GSearch.ErrorCode.INVALID_PATTERN_DATA);
			st = global::NativeMethods.CheckValidity(p->Pattern);
			if (st != 0) return Proc.Done(&p->Parser, st);
			float[] img, pat; int w, h, pw, ph;
			int err = api.fnFIE_img_to_float(Proc.Fie(src), out img, out w, out h);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			err = api.fnFIE_img_to_float(Proc.Fie(p->Pattern), out pat, out pw, out ph);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			// The pattern must be at least 4x4 and fit inside the image. A 3x50 pattern, or one
			// wider than the image, gives INVALID_PATTERN_SIZE.
			if (pw < 4 || ph < 4 || pw > w || ph > h) return Proc.Done(&p->Parser, FVIL.GSearch.ErrorCode.INVALID_PATTERN_SIZE);
			CFvGSearchParam* q = &p->Param;
			if (q->IsEdgeSearch != 0)
			{
				img = api.fnFIE_search_edge_mag(img, w, h);
				pat = api.fnFIE_search_edge_mag(pat, pw, ph);
			}
			// ReversePattern negates the pattern values, not the image.
			if (q->ReversePattern != 0)
				for (int i = 0; i < pat.Length; i++) pat[i] = -pat[i];
			var hits = new List<F_SEARCH_HIT>();
			// There is no mask, so every pattern pixel counts. RotationAngle is passed as both
			// ends of the angle range, so one angle is tried. The threshold is Score2nd / 10000
			// and Count caps the number of hits.
			err = api.fnFIE_search_pattern(img, w, h, pat, null, pw, ph, 0, 0, 0, 0, w - 1, h - 1,
				q->RotationAngle, q->RotationAngle, 1, 1, q->Score2nd / 10000.0, q->Count, hits);
			// A pattern without contrast gets its own search error code.
			if (err == (int)f_err.F_ERR_GS_NO_CONTRAST) return Proc.Done(&p->Parser, FVIL.GSearch.ErrorCode.INVALID_PATTERN_CONTRAST);
			if (err != 0) return Proc.Done(&p->Parser, Proc.Map(err));
			// Writes through the embedded base, so the GS2 Resize and item layout apply.
			GS2.CFvGS2Result* r = &p->Result->Base;
			GS2.CFvGS2Result.Resize(r, hits.Count);
			for (int i = 0; i < hits.Count; i++)
			{
				// Sub-pixel positions are kept in hundredths with no rounding to whole pixels
				// first, so x 40.256 becomes 4026.
				r->Items[i].x = (int)Math.Round(hits[i].x * 100);
				r->Items[i].y = (int)Math.Round(hits[i].y * 100);
				r->Items[i].score = (int)Math.Round(hits[i].score * 10000);
			}
			return Proc.Done(&p->Parser, 0);
		}
	}
}

/// <summary>Thunks of the grey search.</summary>
internal static unsafe partial class NativeMethods
{
	/// <summary>
	/// The pointer is into the search record itself and is only valid while that record is.
	/// </summary>
	internal static FVCL.GSearch.CFvGSearchParam* GetParam(FVCL.GSearch.CFvGSearch* p) { return &p->Param; }

	/// <summary>0 when the image can be searched (a scalar image), else an FVIL error code.</summary>
	internal static int CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }

	/// <summary>
	/// Same copy rule as the GS2 result: null src gives null, null dst gives a clone, otherwise dst
	/// is filled from src.
	/// </summary>
	internal static FVIL.GSearch.CFviGSearchResult CopyResult(FVIL.GSearch.CFviGSearchResult src, FVIL.GSearch.CFviGSearchResult dst)
	{
		if (src == null) return null;
		if (dst == null) return (FVIL.GSearch.CFviGSearchResult)src.Clone();
		return (FVIL.GSearch.CFviGSearchResult)dst.CopyFrom(src);
	}

	internal static int GetContinueOption(FVCL.GSearch.CFvGSearch* p) { return p->ContinueOption; }
	/// <summary>
	/// Only 0 or 1 are stored.
	/// </summary>
	internal static bool SetContinueOption(FVCL.GSearch.CFvGSearch* p, int v) { if (v < 0 || v > 1) return false; p->ContinueOption = v; return true; }
}

/// <summary>Parameter thunks of the grey search; a setter refuses a value out of range.</summary>
internal static unsafe class FvGSearchParam
{
	internal static int GetCount(FVCL.GSearch.CFvGSearchParam* p) { return p->Count; }
	/// <summary>
	/// Count is the hit cap passed to the search; 0 or less is refused and the old value kept.
	/// </summary>
	internal static bool SetCount(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 1) return false; p->Count = v; return true; }
	internal static int GetAccuracy(FVCL.GSearch.CFvGSearchParam* p) { return p->Accuracy; }
	internal static bool SetAccuracy(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 0) return false; p->Accuracy = v; return true; }
	internal static int GetComplexity(FVCL.GSearch.CFvGSearchParam* p) { return p->Complexity; }
	/// <summary>
	/// Complexity is limited to 1..9.
	/// </summary>
	internal static bool SetComplexity(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 1 || v > 9) return false; p->Complexity = v; return true; }
	internal static int GetScore1st(FVCL.GSearch.CFvGSearchParam* p) { return p->Score1st; }
	/// <summary>
	/// Both score limits use the 0..10000 scale; 10001 is refused.
	/// </summary>
	internal static bool SetScore1st(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 0 || v > 10000) return false; p->Score1st = v; return true; }
	internal static int GetScore2nd(FVCL.GSearch.CFvGSearchParam* p) { return p->Score2nd; }
	internal static bool SetScore2nd(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 0 || v > 10000) return false; p->Score2nd = v; return true; }
	internal static int GetIsEdgeSearch(FVCL.GSearch.CFvGSearchParam* p) { return p->IsEdgeSearch; }
	/// <summary>
	/// The flag setters accept only 0 and 1, so a value such as 2 is refused.
	/// </summary>
	internal static bool SetIsEdgeSearch(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v != 0 && v != 1) return false; p->IsEdgeSearch = v; return true; }
	internal static int GetReversePattern(FVCL.GSearch.CFvGSearchParam* p) { return p->ReversePattern; }
	internal static bool SetReversePattern(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v != 0 && v != 1) return false; p->ReversePattern = v; return true; }
	internal static int GetCellPitchX(FVCL.GSearch.CFvGSearchParam* p) { return p->CellPitchX; }
	internal static bool SetCellPitchX(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 1) return false; p->CellPitchX = v; return true; }
	internal static int GetCellPitchY(FVCL.GSearch.CFvGSearchParam* p) { return p->CellPitchY; }
	internal static bool SetCellPitchY(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 1) return false; p->CellPitchY = v; return true; }
	internal static int GetLineWidth(FVCL.GSearch.CFvGSearchParam* p) { return p->LineWidth; }
	internal static bool SetLineWidth(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 1) return false; p->LineWidth = v; return true; }
	internal static int GetEdgeSearchWidth(FVCL.GSearch.CFvGSearchParam* p) { return p->EdgeSearchWidth; }
	internal static bool SetEdgeSearchWidth(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 1) return false; p->EdgeSearchWidth = v; return true; }
	internal static int GetForceCellSearchLimit(FVCL.GSearch.CFvGSearchParam* p) { return p->ForceCellSearchLimit; }
	internal static bool SetForceCellSearchLimit(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 0) return false; p->ForceCellSearchLimit = v; return true; }
	internal static int GetPauseFlag(FVCL.GSearch.CFvGSearchParam* p) { return p->PauseFlag; }
	internal static bool SetPauseFlag(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v != 0 && v != 1) return false; p->PauseFlag = v; return true; }
	internal static int GetCellCDKind(FVCL.GSearch.CFvGSearchParam* p) { return p->CellCDKind; }
	/// <summary>
	/// Four kinds are accepted, 0 through 3.
	/// </summary>
	internal static bool SetCellCDKind(FVCL.GSearch.CFvGSearchParam* p, int v) { if (v < 0 || v > 3) return false; p->CellCDKind = v; return true; }
}

/// <summary>Result thunk of the grey search.</summary>
internal static unsafe class FvGSearchResult
{
	/// <summary>
	/// The number of hits written by the last Execute; it is 0 after release.
	/// </summary>
	internal static int GetCount(FVCL.GSearch.CFvGSearchResult* r) { return r->Base.Count; }
}

/// <summary>Thunks of CFviGSearchData.</summary>
internal unsafe partial class Module1
{
	internal static FVCL.Data.CFvPoint* GetPosition(FVCL.GSearch.CFvGSearchData* p) { return &p->Position; }
	internal static int GetScore(FVCL.GSearch.CFvGSearchData* p) { return p->Score; }
	/// <summary>
	/// Scores outside 0..10000 are refused, matching the scale Execute writes.
	/// </summary>
	internal static bool SetScore(FVCL.GSearch.CFvGSearchData* p, int v) { if (v < 0 || v > 10000) return false; p->Score = v; return true; }
}
