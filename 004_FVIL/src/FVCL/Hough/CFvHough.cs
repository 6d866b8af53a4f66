/*
 * Defines the line and circle Hough records: parameters, single results, result lists and tool
 * records, all with sequential layout and handled through raw pointers. A tool record's registered
 * execute callback runs Hg.ExecLine or Hg.ExecCircle. These get the 2-D edges of source 0 (Sobel
 * or correlation, chosen by a flag), keep them in the record, run the native Hough, and copy the
 * hits into the result record's unmanaged Items array. Result records own that array: Resize frees
 * it before it allocates again, and the release callback resizes to zero. FunctionEx runs the same
 * Hough over edge arrays, and the trailing classes are range-checked accessors and copy or XML
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Hough
{
	/// <summary>
	/// Line Hough parameters: input region (empty: everywhere), normal angle search range,
	/// number of lines wanted, vote width, and the suppression region around a peak in rho and
	/// angle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLineHoughParam
	{
		public CFvObject Header;
		/// <summary>
		/// Lines uses this as the vote box only when St and Ed differ in both X and Y; otherwise
		/// the box runs from the origin to the largest point coordinates.
		/// </summary>
		public Data.CFvRectangle InputRegion;
		/// <summary>
		/// Both angles are read in degrees through Vals.Degree when passed to the native line
		/// Hough.
		/// </summary>
		public Data.CFvAngle SearchStart;
		public Data.CFvAngle SearchEnd;
		/// <summary>
		/// The accessor setter rejects values below 1; Init sets 1.
		/// </summary>
		public int RequestNum;
		public int VoteWidth;
		/// <summary>
		/// RegionR and RegionQ give the suppression region around a peak in rho and angle; their
		/// setters reject negative values, and Init sets both to 3.
		/// </summary>
		public int RegionR;
		public int RegionQ;

		/// <summary>
		/// A static constructor runs before the first static member is used, so calling New
		/// registers the type with Record first.
		/// </summary>
		static CFvLineHoughParam() { Record.Register<CFvLineHoughParam>(); }
		public static IntPtr New()
		{
			// Init runs on the raw block before the address is returned, so callers never see a
			// record without its class id and defaults.
			IntPtr b = Record.New<CFvLineHoughParam>();
			Init((CFvLineHoughParam*)b);
			return b;
		}

		internal static void Init(CFvLineHoughParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvLineHoughParam>();
			// Only SearchEnd is moved afterwards, so SearchStart keeps whatever Vals.Init gives
			// it.
			Vals.Init(&p->InputRegion); Vals.Init(&p->SearchStart); Vals.Init(&p->SearchEnd);
			Vals.SetDegree(&p->SearchEnd, 179);
			p->RequestNum = 1; p->VoteWidth = 1; p->RegionR = 3; p->RegionQ = 3;
		}
	}

	/// <summary>Circle Hough parameters.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvCircleHoughParam
	{
		public CFvObject Header;
		/// <summary>
		/// Resolution, RadiusMin and RadiusMax setters accept only values greater than zero.
		/// </summary>
		public double Resolution;
		public double RadiusMin;
		public double RadiusMax;
		public int QRange;
		public int EdgePercent;
		public int MinScore;
		/// <summary>
		/// ObjectColor setter accepts 0 to 2; Init uses 2.
		/// </summary>
		public int ObjectColor;
		public int MergeCenter;
		public int MergeRadius;

		static CFvCircleHoughParam() { Record.Register<CFvCircleHoughParam>(); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvCircleHoughParam>();
			unsafe { Init((CFvCircleHoughParam*)b); }
			return b;
		}

		internal static unsafe void Init(CFvCircleHoughParam* p)
		{
			p->Header.ClassId = Record.ClassId<CFvCircleHoughParam>();
			// MinScore is not set here, so it keeps whatever Record.New left in the block.
			p->Resolution = 1; p->RadiusMin = 5; p->RadiusMax = 20; p->QRange = 2; p->EdgePercent = 30; p->ObjectColor = 2; p->MergeCenter = 3; p->MergeRadius = 2;
		}
	}

	/// <summary>One line: a x + b y + c = 0 (a at 16, b 24, c 32), normal angle q (degrees) at 40, votes at 48.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvLineHoughData
	{
		public CFvObject Header;
		/// <summary>
		/// Q is filled by ExecLine as atan2(B, A) in degrees, so it lies between -180 and 180.
		/// </summary>
		public double A, B, C, Q;
		/// <summary>
		/// The native vote count truncated to an int.
		/// </summary>
		public int Score;

		static CFvLineHoughData() { Record.Register<CFvLineHoughData>(); }
		public static IntPtr New() { return Record.New<CFvLineHoughData>(); }
	}

	/// <summary>One circle: centre (16, 24), radius 32, score 40.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvCircleHoughData
	{
		public CFvObject Header;
		public double X, Y, R;
		/// <summary>
		/// Percentage of the circumference that voted, rounded by ExecCircle.
		/// </summary>
		public int Score;

		static CFvCircleHoughData() { Record.Register<CFvCircleHoughData>(); }
		public static IntPtr New() { return Record.New<CFvCircleHoughData>(); }
	}

	/// <summary>Lines found by a line Hough tool.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLineHoughResult
	{
		public CFvObject Header;
		/// <summary>
		/// Unmanaged block of Count items, allocated with AllocHGlobal and replaced or freed only
		/// through Resize.
		/// </summary>
		public CFvLineHoughData* Items;
		public int Count;

		/// <summary>
		/// Release resizes to zero, which frees Items, so disposing the record frees its list too.
		/// </summary>
		static CFvLineHoughResult() { Record.Register<CFvLineHoughResult>(release: b => Resize((CFvLineHoughResult*)b, 0)); }
		public static IntPtr New() { return Record.New<CFvLineHoughResult>(); }
		public int GetCount() { return Count; }

		/// <summary>
		/// Old contents are always discarded: the block is freed and a fresh one allocated, so
		/// nothing is carried over. A value of zero or below leaves Items null and Count 0. For n =
		/// 3, three zeroed items are made, each with its class id set.
		/// </summary>
		internal static void Resize(CFvLineHoughResult* r, int n)
		{
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = null; r->Count = 0;
			if (n <= 0) return;
			r->Items = (CFvLineHoughData*)Marshal.AllocHGlobal(n * sizeof(CFvLineHoughData));
			for (int i = 0; i < n; i++) { r->Items[i] = default(CFvLineHoughData); r->Items[i].Header.ClassId = Record.ClassId<CFvLineHoughData>(); }
			r->Count = n;
		}
	}

	/// <summary>Circles found by a circle Hough tool.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvCircleHoughResult
	{
		public CFvObject Header;
		public CFvCircleHoughData* Items;
		/// <summary>
		/// A field and a method cannot share the name Count in one C# type, hence the underscore.
		/// </summary>
		public int Count_;

		static CFvCircleHoughResult() { Record.Register<CFvCircleHoughResult>(release: b => Resize((CFvCircleHoughResult*)b, 0)); }
		public static IntPtr New() { return Record.New<CFvCircleHoughResult>(); }
		public int Count() { return Count_; }

		internal static void Resize(CFvCircleHoughResult* r, int n)
		{
			if (r->Items != null) Marshal.FreeHGlobal((IntPtr)r->Items);
			r->Items = null; r->Count_ = 0;
			if (n <= 0) return;
			r->Items = (CFvCircleHoughData*)Marshal.AllocHGlobal(n * sizeof(CFvCircleHoughData));
			for (int i = 0; i < n; i++) { r->Items[i] = default(CFvCircleHoughData); r->Items[i].Header.ClassId = Record.ClassId<CFvCircleHoughData>(); }
			r->Count_ = n;
		}
	}

	/// <summary>Line Hough tool: parameters, result, support tolerances.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLineHough
	{
		/// <summary>
		/// Parser comes first, so a pointer to the tool also points to its parser; ExecLine relies
		/// on this when it casts one address both ways.
		/// </summary>
		public CFvImageParser Parser;
		public CFvLineHoughParam Param;
		/// <summary>
		/// Set from outside; if it is null, ExecLine stops with HAVE_NOT_RESULT before extracting
		/// any edges.
		/// </summary>
		public CFvLineHoughResult* Result;
		/// <summary>
		/// Both setters reject negative values; Init sets ErrR to 2 and ErrQ to 5.
		/// </summary>
		public int ErrR;
		public int ErrQ;
		public int RefineFlag;
		/// <summary>
		/// Edges kept by HoughEdges.Keep on each run and freed by the tool's release callback.
		/// </summary>
		public HoughEdges Edges;

		public int GetErrR() { return ErrR; }
		public bool SetErrR(int value) { if (value < 0) return false; ErrR = value; return true; }
		public int GetErrQ() { return ErrQ; }
		public bool SetErrQ(int value) { if (value < 0) return false; ErrQ = value; return true; }
		/// <summary>The result record.</summary>
		public void* GetHandle() { return Result; }

		/// <summary>
		/// Result and Edges are left as Record.New made them.
		/// </summary>
		internal static void Init(CFvLineHough* p)
		{
			CFvLineHoughParam.Init(&p->Param);
			p->ErrR = 2; p->ErrQ = 5;
		}
	}

	/// <summary>Line Hough over the 2-D Sobel edges of the source.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLineHoughSobelEdge
	{
		/// <summary>
		/// LH comes first, so this record's address is also its CFvLineHough and its
		/// CFvImageParser.
		/// </summary>
		public CFvLineHough LH;
		public Edge.CFvEdge2DSobelParam ParamEdge;
		public int ContinueOption;
		public int BorderMode;

		/// <summary>
		/// Release frees the kept edges; execute runs the line Hough with correlation off.
		/// </summary>
		static CFvLineHoughSobelEdge() { Record.Register<CFvLineHoughSobelEdge>(release: b => HoughEdges.Free(&((CFvLineHoughSobelEdge*)b)->LH.Edges), execute: b => Hg.ExecLine(b, false)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvLineHoughSobelEdge>();
			// Sets the Hough parameters and tolerances, then the Sobel edge defaults; Result is
			// not set here.
			CFvLineHough.Init(&((CFvLineHoughSobelEdge*)b)->LH);
			Edge.CFvEdge2DSobelParam.Init(&((CFvLineHoughSobelEdge*)b)->ParamEdge);
			return b;
		}
	}

	/// <summary>Line Hough over the 2-D correlation edges of the source.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvLineHoughCorrelationEdge
	{
		public CFvLineHough LH;
		public Edge.CFvEdge2DCorrelationParam ParamEdge;
		public int ContinueOption;
		public int BorderMode;

		/// <summary>
		/// Same wiring as the Sobel tool, with correlation on.
		/// </summary>
		static CFvLineHoughCorrelationEdge() { Record.Register<CFvLineHoughCorrelationEdge>(release: b => HoughEdges.Free(&((CFvLineHoughCorrelationEdge*)b)->LH.Edges), execute: b => Hg.ExecLine(b, true)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvLineHoughCorrelationEdge>();
			CFvLineHough.Init(&((CFvLineHoughCorrelationEdge*)b)->LH);
			Edge.CFvEdge2DCorrelationParam.Init(&((CFvLineHoughCorrelationEdge*)b)->ParamEdge);
			return b;
		}

		/// <summary>
		/// This is the same source check Hg.Edges runs before extracting edges.
		/// </summary>
		public static int IsValid(Data.CFvImage* src) { return Edge.Ed.CheckSrc(src); }
		public int GetBorderMode() { return BorderMode; }
		public bool SetBorderMode(int value) { if (value < 0) return false; BorderMode = value; return true; }
		public int GetContinueOption() { return ContinueOption; }
		/// <summary>
		/// ContinueOption only accepts 0 or 1.
		/// </summary>
		public bool SetContinueOption(int value) { if (value < 0 || value > 1) return false; ContinueOption = value; return true; }
	}

	/// <summary>Circle Hough tool: parameters and result.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvCircleHough
	{
		/// <summary>
		/// Has no Init of its own; the circle tools initialise only Param and leave RefineFlag and
		/// Result untouched.
		/// </summary>
		public CFvImageParser Parser;
		public CFvCircleHoughParam Param;
		public CFvCircleHoughResult* Result;
		/// <summary>
		/// Nonzero makes ExecCircle ask CircleHough to refit each circle.
		/// </summary>
		public int RefineFlag;
		public HoughEdges Edges;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvCircleHoughSobelEdge
	{
		/// <summary>
		/// CH comes first, so the record's address is also its CFvCircleHough and its parser.
		/// </summary>
		public CFvCircleHough CH;
		public Edge.CFvEdge2DSobelParam ParamEdge;
		public int ContinueOption;
		public int BorderMode;

		/// <summary>
		/// Release frees the kept edges; execute runs the circle Hough with correlation off.
		/// </summary>
		static CFvCircleHoughSobelEdge() { Record.Register<CFvCircleHoughSobelEdge>(release: b => HoughEdges.Free(&((CFvCircleHoughSobelEdge*)b)->CH.Edges), execute: b => Hg.ExecCircle(b, false)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvCircleHoughSobelEdge>();
			CFvCircleHoughParam.Init(&((CFvCircleHoughSobelEdge*)b)->CH.Param);
			Edge.CFvEdge2DSobelParam.Init(&((CFvCircleHoughSobelEdge*)b)->ParamEdge);
			return b;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvCircleHoughCorrelationEdge
	{
		public CFvCircleHough CH;
		public Edge.CFvEdge2DCorrelationParam ParamEdge;
		public int ContinueOption;
		public int BorderMode;

		static CFvCircleHoughCorrelationEdge() { Record.Register<CFvCircleHoughCorrelationEdge>(release: b => HoughEdges.Free(&((CFvCircleHoughCorrelationEdge*)b)->CH.Edges), execute: b => Hg.ExecCircle(b, true)); }
		public static IntPtr New()
		{
			IntPtr b = Record.New<CFvCircleHoughCorrelationEdge>();
			CFvCircleHoughParam.Init(&((CFvCircleHoughCorrelationEdge*)b)->CH.Param);
			Edge.CFvEdge2DCorrelationParam.Init(&((CFvCircleHoughCorrelationEdge*)b)->ParamEdge);
			return b;
		}
	}

	internal static unsafe class ExtFvCircleHough
	{
		internal static CFvCircleHoughParam* GetParam(CFvCircleHough* p) { return &p->Param; }
	}

	/// <summary>
	/// Pointer accessors with the same ranges as the line tool's: border mode not negative,
	/// continue option 0 or 1.
	/// </summary>
	internal static unsafe class ExtFvCircleHoughSobelEdge
	{
		internal static int CheckValidity(Data.CFvImage* src) { return Edge.Ed.CheckSrc(src); }
		internal static Edge.CFvEdge2DSobelParam* GetParamEdge(CFvCircleHoughSobelEdge* p) { return &p->ParamEdge; }
		internal static int GetBorderMode(CFvCircleHoughSobelEdge* p) { return p->BorderMode; }
		internal static bool SetBorderMode(CFvCircleHoughSobelEdge* p, int value) { if (value < 0) return false; p->BorderMode = value; return true; }
		internal static int GetContinueOption(CFvCircleHoughSobelEdge* p) { return p->ContinueOption; }
		internal static bool SetContinueOption(CFvCircleHoughSobelEdge* p, int value) { if (value < 0 || value > 1) return false; p->ContinueOption = value; return true; }
	}

	internal static unsafe class ExtFvCircleHoughCorrelationEdge
	{
		internal static int CheckValidity(Data.CFvImage* src) { return Edge.Ed.CheckSrc(src); }
		internal static Edge.CFvEdge2DCorrelationParam* GetParamEdge(CFvCircleHoughCorrelationEdge* p) { return &p->ParamEdge; }
		internal static int GetBorderMode(CFvCircleHoughCorrelationEdge* p) { return p->BorderMode; }
		internal static bool SetBorderMode(CFvCircleHoughCorrelationEdge* p, int value) { if (value < 0) return false; p->BorderMode = value; return true; }
		internal static int GetContinueOption(CFvCircleHoughCorrelationEdge* p) { return p->ContinueOption; }
		internal static bool SetContinueOption(CFvCircleHoughCorrelationEdge* p, int value) { if (value < 0 || value > 1) return false; p->ContinueOption = value; return true; }
	}

	internal static unsafe class Hg
	{
		/// <summary>Lines through points (x, y pairs) with the parameters; a, b, c into the array record out.</summary>
		internal static int Lines(List<DPNT_T> pts, CFvLineHoughParam* p, CFvArray* lines)
		{
			// Overload for callers that do not need the vote counts.
			List<double> votes;
			return Lines(pts, p, lines, out votes);
		}

		/// <summary>
		/// Works out the vote box, calls the native line Hough, and copies each F_LH_LINE raw into
		/// the array record. votes stays null unless every step succeeds.
		/// </summary>
		internal static int Lines(List<DPNT_T> pts, CFvLineHoughParam* p, CFvArray* lines, out List<double> votes)
		{
			votes = null;
			if (p == null || lines == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			double bx0 = double.MinValue, by0 = double.MinValue, bx1 = double.MaxValue, by1 = double.MaxValue;
			// The default empty rectangle, or one with zero width or height, falls to the else
			// branch. Example: St (50, 10) and Ed (20, 40) give x from 20 to 50 and y from 10 to
			// 40.
			if (p->InputRegion.St.X != p->InputRegion.Ed.X && p->InputRegion.St.Y != p->InputRegion.Ed.Y)
			{
				bx0 = Math.Min(p->InputRegion.St.X, p->InputRegion.Ed.X); bx1 = Math.Max(p->InputRegion.St.X, p->InputRegion.Ed.X);
				by0 = Math.Min(p->InputRegion.St.Y, p->InputRegion.Ed.Y); by1 = Math.Max(p->InputRegion.St.Y, p->InputRegion.Ed.Y);
			}
			else
			{
				// Example: points (3, 4) and (10, 2) give a box from (0, 0) to (10, 4); negative
				// coordinates never move the lower corner below zero.
				bx0 = by0 = 0; bx1 = by1 = 0;
				foreach (DPNT_T q in pts) { bx1 = Math.Max(bx1, q.x); by1 = Math.Max(by1, q.y); }
			}
			var found = new List<F_LH_LINE>();
			var scores = new List<double>();
			DPNT_T[] arr = pts.ToArray();
			int st;
			// Pins the point array so the native call gets a stable address.
			fixed (DPNT_T* pp = arr)
				st = api.fnFIE_hough_lines(pp, arr.Length, bx0, by0, bx1, by1, Vals.Degree(&p->SearchStart), Vals.Degree(&p->SearchEnd),
					p->VoteWidth, p->RegionR, p->RegionQ, p->RequestNum, 1, found, scores);
			// Having no data is reported as too few edges; any other nonzero status goes through
			// Proc.Map.
			if (st == (int)f_err.F_ERR_NODATA) return FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES;
			if (st != 0) return Proc.Map(st);
			votes = scores;
			// Sizes the output to found.Count items of the native line size; the raw copy below
			// depends on that size.
			if (!ArrayBody.Resize((IntPtr)lines, found.Count, sizeof(F_LH_LINE))) return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
			for (int i = 0; i < found.Count; i++) ((F_LH_LINE*)lines->Adrs)[i] = found[i];
			return 0;
		}

		/// <summary>2-D edges of source 0 by the edge parameters of a Hough record.</summary>
		static int Edges(CFvImageParser* p, bool correlation, void* paramEdge, List<F_DEDGE> edges)
		{
			// Source 0 is checked before any handle is made from it.
			int st = Edge.Ed.CheckSrc(Proc.Src(p, 0));
			if (st != 0) return st;
			// The same zero handle goes into the slot after the edge parameters in both native
			// calls.
			FHANDLE src = Proc.Fie(Proc.Src(p, 0)), none = new FHANDLE(IntPtr.Zero);
			if (!correlation)
			{
				Edge.CFvEdge2DSobelParam* e = (Edge.CFvEdge2DSobelParam*)paramEdge;
				// Only EdgeThreshold and NmsLength come from the Sobel parameters; the other
				// numeric slots are passed as 0.
				st = api.fnFIE_edge2d_sobel(src, 0, e->EdgeThreshold, 0, e->NmsLength, none, edges);
			}
			else
			{
				Edge.CFvEdge2DCorrelationParam* e = (Edge.CFvEdge2DCorrelationParam*)paramEdge;
				st = api.fnFIE_edge2d_correlation(src, 0, e->EdgeThreshold, e->NmsLength, e->RegionWidth, e->RegionHeight, e->SigmoidK, e->VarThreshold, none, edges);
			}
			return Proc.Map(st);
		}

		/// <summary>Line Hough tools: lines (a, b, c, normal angle, votes) of the source's 2-D edges.</summary>
		internal static int ExecLine(IntPtr body, bool correlation)
		{
			// Both casts use the same address, which is valid only because Parser is the first
			// field of CFvLineHough and LH is the first field of each line tool.
			CFvImageParser* p = (CFvImageParser*)body;
			CFvLineHough* lh = (CFvLineHough*)body;
			if (lh->Result == null) return Proc.Done(p, FVIL.ErrorCode.HAVE_NOT_RESULT);
			var edges = new List<F_DEDGE>();
			// ParamEdge has a different type in the two tools, so the flag picks which tool type
			// to cast to before taking its address.
			int st = Edges(p, correlation, correlation ? &((CFvLineHoughCorrelationEdge*)body)->ParamEdge : &((CFvLineHoughSobelEdge*)body)->ParamEdge, edges);
			if (st != 0) return Proc.Done(p, st);
			// Edges are kept before the Hough runs, so they stay stored even when the Hough then
			// fails.
			HoughEdges.Keep(&lh->Edges, edges, &lh->Param.InputRegion);
			var pts = new List<DPNT_T>();
			// Only positions are voted; edge direction is dropped here.
			foreach (F_DEDGE e in edges) pts.Add(DPNT_T.init(e.x, e.y));
			// Scratch array on the stack; the finally block clears it on every path through the
			// try, including failures.
			CArrayBody tmp = default(CArrayBody);
			st = Lines(pts, &lh->Param, (CFvArray*)&tmp, out List<double> votes);
			try
			{
				if (st != 0) return Proc.Done(p, st);
				// Replaces the previous results even when no lines were found.
				CFvLineHoughResult.Resize(lh->Result, tmp.Array.Count);
				for (int i = 0; i < tmp.Array.Count; i++)
				{
					F_LH_LINE l = ((F_LH_LINE*)tmp.Array.Adrs)[i];
					CFvLineHoughData* d = &lh->Result->Items[i];
					// Example: a = 0, b = 1 gives Q = 90; a vote of 12.7 gives Score 12. votes[i]
					// belongs to the i-th line because both lists come from one native call.
					d->A = l.a; d->B = l.b; d->C = l.c; d->Q = Math.Atan2(l.b, l.a) * 180 / Math.PI; d->Score = (int)votes[i];
				}
				return Proc.Done(p, 0);
			}
			finally { ArrayBody.Clear((IntPtr)(&tmp)); }
		}

		/// <summary>Circle Hough tools: circles (centre, radius, score in percent) of the source's 2-D edges.</summary>
		internal static int ExecCircle(IntPtr body, bool correlation)
		{
			CFvImageParser* p = (CFvImageParser*)body;
			// Same shared-address casts as ExecLine, through CH at offset zero.
			CFvCircleHough* ch = (CFvCircleHough*)body;
			if (ch->Result == null) return Proc.Done(p, FVIL.ErrorCode.HAVE_NOT_RESULT);
			var edges = new List<F_DEDGE>();
			int st = Edges(p, correlation, correlation ? &((CFvCircleHoughCorrelationEdge*)body)->ParamEdge : &((CFvCircleHoughSobelEdge*)body)->ParamEdge, edges);
			if (st != 0) return Proc.Done(p, st);
			// The circle tools keep every edge, since no region is passed.
			HoughEdges.Keep(&ch->Edges, edges, null);
			CArrayBody ein = default(CArrayBody), cout = default(CArrayBody);
			try
			{
				// Copies x, y and direction q into the DEDGE_T array that CircleHough reads.
				ArrayBody.Resize((IntPtr)(&ein), edges.Count, sizeof(DEDGE_T));
				for (int i = 0; i < edges.Count; i++) ((DEDGE_T*)ein.Array.Adrs)[i] = DEDGE_T.init(edges[i].x, edges[i].y, edges[i].q);
				st = FunctionEx.CircleHough((CFvDEDGE_T_ARRAY*)&ein, &ch->Param, (CFvHCD_CIRCLE_T_ARRAY*)&cout, ch->RefineFlag != 0);
				if (st != 0) return Proc.Done(p, st);
				CFvCircleHoughResult.Resize(ch->Result, cout.Array.Count);
				for (int i = 0; i < cout.Array.Count; i++)
				{
					HCD_CIRCLE_T c = ((HCD_CIRCLE_T*)cout.Array.Adrs)[i];
					CFvCircleHoughData* d = &ch->Result->Items[i];
					// Score is already in percent here; Round turns 87.6 into 88.
					d->X = c.xc; d->Y = c.yc; d->R = c.r; d->Score = (int)Math.Round(c.score);
				}
				return Proc.Done(p, 0);
			}
			finally { ArrayBody.Clear((IntPtr)(&ein)); ArrayBody.Clear((IntPtr)(&cout)); }
		}

		/// <summary>
		/// Reads Count items at a stride of itemSize; integer chooses the F_EDGE or the F_DEDGE
		/// layout for x and y. The long cast keeps i times itemSize from overflowing int.
		/// </summary>
		internal static List<DPNT_T> Points(CFvArray* edges, int itemSize, bool integer)
		{
			var pts = new List<DPNT_T>();
			for (int i = 0; i < edges->Count; i++)
			{
				byte* e = edges->Adrs + (long)i * itemSize;
				pts.Add(integer ? DPNT_T.init(((F_EDGE*)e)->x, ((F_EDGE*)e)->y) : DPNT_T.init(((F_DEDGE*)e)->x, ((F_DEDGE*)e)->y));
			}
			return pts;
		}
	}

	/// <summary>Hough functions over edge arrays (FVIL.Hough.FunctionEx).</summary>
	public static unsafe class FunctionEx
	{
		/// <summary>
		/// The two overloads differ only in stride and layout; a null param or null lines is caught
		/// inside Hg.Lines.
		/// </summary>
		public static int LineHough(FVCL.Edge.CFvEdgeResultI32* edges, CFvLineHoughParam* param, CArrayBody* lines)
		{
			if (edges == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			return Hg.Lines(Hg.Points((CFvArray*)edges, sizeof(F_EDGE), true), param, (CFvArray*)lines);
		}

		public static int LineHough(FVCL.Edge.CFvEdgeResultD64* edges, CFvLineHoughParam* param, CArrayBody* lines)
		{
			if (edges == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			return Hg.Lines(Hg.Points((CFvArray*)edges, sizeof(F_DEDGE), false), param, (CFvArray*)lines);
		}

		/// <summary>
		/// Circles from edges (x, y, q) with the parameters; the score is the share of the
		/// circumference that voted (percent), kept from max(EdgePercent, MinScore). With refine
		/// each circle is refitted (least squares) to the edges within QRange of it.
		/// </summary>
		public static int CircleHough(CFvDEDGE_T_ARRAY* edges, CFvCircleHoughParam* param, CFvHCD_CIRCLE_T_ARRAY* circles, bool refine)
		{
			if (edges == null || param == null || circles == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			CFvArray* e = (CFvArray*)edges;
			// Image size that covers every edge plus RadiusMax and a margin of 2. Example: x =
			// 100.3 with RadiusMax 20 gives ceil(120.3) + 2 = 123. Starting at 1 keeps the size at
			// 1 by 1 when there are no edges.
			int w = 1, h = 1;
			for (int i = 0; i < e->Count; i++)
			{
				DEDGE_T d = ((DEDGE_T*)e->Adrs)[i];
				w = Math.Max(w, (int)Math.Ceiling(d.x + param->RadiusMax) + 2); h = Math.Max(h, (int)Math.Ceiling(d.y + param->RadiusMax) + 2);
			}
			var found = new List<HCD_CIRCLE_T>();
			// The acceptance ratio is a fraction: EdgePercent 30 and MinScore 0 give 0.3.
			int st = api.fnFIE_hough_circles((DEDGE_T*)e->Adrs, e->Count, param->RadiusMin, param->RadiusMax, param->Resolution, param->ObjectColor, param->QRange,
				Math.Max(param->EdgePercent, param->MinScore) / 100.0, param->MergeCenter, param->MergeRadius, w, h, found);
			// Same status mapping as Hg.Lines.
			if (st == (int)f_err.F_ERR_NODATA) return FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES;
			if (st != 0) return Proc.Map(st);
			if (!ArrayBody.Resize((IntPtr)circles, found.Count, sizeof(HCD_CIRCLE_T))) return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
			for (int i = 0; i < found.Count; i++)
			{
				HCD_CIRCLE_T c = found[i];
				// Native scores are fractions; 0.85 becomes 85.
				c.score *= 100;
				// Uses a refit tolerance of at least 1, so QRange 0 still refits against edges
				// within 1 of the circle.
				if (refine) Refine(e, ref c, Math.Max(1, param->QRange));
				((HCD_CIRCLE_T*)((CFvArray*)circles)->Adrs)[i] = c;
			}
			return 0;
		}

		/// <summary>Algebraic least-squares circle through the edges within tol of c.</summary>
		static void Refine(CFvArray* e, ref HCD_CIRCLE_T c, double tol)
		{
			// Normal equations for x² + y² + D x + E y + F = 0: each kept edge adds row (x, y, 1)
			// with target -(x² + y²). The solution gives centre (-D/2, -E/2) and r² = xc² + yc² -
			// F.
			double[,] a = new double[3, 3];
			double[] b = new double[3];
			int n = 0;
			for (int i = 0; i < e->Count; i++)
			{
				DEDGE_T d = ((DEDGE_T*)e->Adrs)[i];
				double dist = Math.Sqrt((d.x - c.xc) * (d.x - c.xc) + (d.y - c.yc) * (d.y - c.yc));
				// Keeps only edges near the current circle. Example: r = 10 and tol = 2 keep
				// distance 11.5 and skip 12.5.
				if (Math.Abs(dist - c.r) > tol) continue;
				double[] r = { d.x, d.y, 1 };
				double t = -(d.x * d.x + d.y * d.y);
				for (int j = 0; j < 3; j++) { for (int k = 0; k < 3; k++) a[j, k] += r[j] * r[k]; b[j] += r[j] * t; }
				n++;
			}
			// With fewer than three edges the fit is undetermined, so the circle stays as voted.
			if (n < 3) return;
			double[] s = api.geo_solve(a, b);
			// When geo_solve returns null, or r² is not positive below, c is left unchanged.
			if (s == null) return;
			double xc = -s[0] / 2, yc = -s[1] / 2, rr = xc * xc + yc * yc - s[2];
			if (rr <= 0) return;
			c.xc = xc; c.yc = yc; c.r = Math.Sqrt(rr);
		}
	}
}

/// <summary>Thunks of CFviLineHoughParam (native namespace functions) and CFviCircleHoughParam.</summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// These thunks cast void* to CFvLineHoughParam, so the caller must pass that record. Setters
	/// return false and leave the field unchanged when a value is out of range.
	/// </summary>
	internal static FVCL.Data.CFvRectangle* CFvLineHoughParam_GetInputRegion(void* p) { return &((FVCL.Hough.CFvLineHoughParam*)p)->InputRegion; }
	internal static FVCL.Data.CFvAngle* CFvLineHoughParam_GetSearchStart(void* p) { return &((FVCL.Hough.CFvLineHoughParam*)p)->SearchStart; }
	internal static FVCL.Data.CFvAngle* CFvLineHoughParam_GetSearchEnd(void* p) { return &((FVCL.Hough.CFvLineHoughParam*)p)->SearchEnd; }
	internal static int CFvLineHoughParam_GetRequestNum(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->RequestNum; }
	/// <summary>
	/// RequestNum and VoteWidth must be at least 1, while RegionR and RegionQ may be 0.
	/// </summary>
	internal static bool CFvLineHoughParam_SetRequestNum(void* p, int value) { if (value < 1) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->RequestNum = value; return true; }
	internal static int CFvLineHoughParam_GetVoteWidth(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->VoteWidth; }
	internal static bool CFvLineHoughParam_SetVoteWidth(void* p, int value) { if (value < 1) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->VoteWidth = value; return true; }
	internal static int CFvLineHoughParam_GetRegionR(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->RegionR; }
	internal static bool CFvLineHoughParam_SetRegionR(void* p, int value) { if (value < 0) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->RegionR = value; return true; }
	/// <summary>
	/// Same source check that Hg.Edges applies.
	/// </summary>
	internal static int CheckLineHoughSobelEdgeSource(FVCL.Data.CFvImage* src) { return FVCL.Edge.Ed.CheckSrc(src); }
	internal static int GetContinueOption(FVCL.Hough.CFvLineHoughSobelEdge* p) { return p->ContinueOption; }
	internal static bool SetContinueOption(FVCL.Hough.CFvLineHoughSobelEdge* p, int value) { if (value < 0 || value > 1) return false; p->ContinueOption = value; return true; }
	internal static int GetBorderMode(FVCL.Hough.CFvLineHoughSobelEdge* p) { return p->BorderMode; }
	internal static bool SetBorderMode(FVCL.Hough.CFvLineHoughSobelEdge* p, int value) { if (value < 0) return false; p->BorderMode = value; return true; }
	internal static FVCL.Edge.CFvEdge2DSobelParam* GetParamEdge(FVCL.Hough.CFvLineHoughSobelEdge* p) { return &p->ParamEdge; }
	internal static int CFvLineHoughParam_GetRegionQ(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->RegionQ; }
	internal static bool CFvLineHoughParam_SetRegionQ(void* p, int value) { if (value < 0) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->RegionQ = value; return true; }

	internal static double GetResolution(FVCL.Hough.CFvCircleHoughParam* p) { return p->Resolution; }
	/// <summary>
	/// !(value &gt; 0) also rejects NaN, which a plain value &lt;= 0 test would let through.
	/// </summary>
	internal static bool SetResolution(FVCL.Hough.CFvCircleHoughParam* p, double value) { if (!(value > 0)) return false; p->Resolution = value; return true; }
	internal static double GetRadiusMin(FVCL.Hough.CFvCircleHoughParam* p) { return p->RadiusMin; }
	/// <summary>
	/// Each radius is checked only for being positive; the two are not compared with each other
	/// here.
	/// </summary>
	internal static bool SetRadiusMin(FVCL.Hough.CFvCircleHoughParam* p, double value) { if (!(value > 0)) return false; p->RadiusMin = value; return true; }
	internal static double GetRadiusMax(FVCL.Hough.CFvCircleHoughParam* p) { return p->RadiusMax; }
	internal static bool SetRadiusMax(FVCL.Hough.CFvCircleHoughParam* p, double value) { if (!(value > 0)) return false; p->RadiusMax = value; return true; }
	internal static int GetQRange(FVCL.Hough.CFvCircleHoughParam* p) { return p->QRange; }
	internal static bool SetQRange(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->QRange = value; return true; }
	internal static int GetEdgePercent(FVCL.Hough.CFvCircleHoughParam* p) { return p->EdgePercent; }
	/// <summary>
	/// EdgePercent must be 0 to 100 and MinScore only non-negative; CircleHough uses the larger of
	/// the two.
	/// </summary>
	internal static bool SetEdgePercent(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0 || value > 100) return false; p->EdgePercent = value; return true; }
	internal static int GetMinScore(FVCL.Hough.CFvCircleHoughParam* p) { return p->MinScore; }
	internal static bool SetMinScore(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->MinScore = value; return true; }
	internal static int GetObjectColor(FVCL.Hough.CFvCircleHoughParam* p) { return p->ObjectColor; }
	internal static bool SetObjectColor(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0 || value > 2) return false; p->ObjectColor = value; return true; }
	internal static int GetMergeCenter(FVCL.Hough.CFvCircleHoughParam* p) { return p->MergeCenter; }
	internal static bool SetMergeCenter(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->MergeCenter = value; return true; }
	internal static int GetMergeRadius(FVCL.Hough.CFvCircleHoughParam* p) { return p->MergeRadius; }
	internal static bool SetMergeRadius(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->MergeRadius = value; return true; }
}

/// <summary>Thunks of the line Hough tools.</summary>
internal static unsafe partial class FviModule
{
	/// <summary>
	/// A null source gives null and a null target gives a clone; otherwise the target's CopyFrom
	/// result is returned.
	/// </summary>
	internal static FVIL.Hough.CFviLineHoughResult CopyObject(FVIL.Hough.CFviLineHoughResult src, FVIL.Hough.CFviLineHoughResult dst)
	{
		if (src == null) return null;
		if (dst == null) return (FVIL.Hough.CFviLineHoughResult)src.Clone();
		return (FVIL.Hough.CFviLineHoughResult)dst.CopyFrom(src);
	}
	/// <summary>
	/// The XML thunks forward unchanged to Module1.
	/// </summary>
	internal static object ReadXmlElement(System.Xml.XmlReader reader, string name, Type type) { return Module1.ReadXmlElement(reader, name, type); }
	internal static void WriteXmlElement(System.Xml.XmlWriter writer, string name, object value) { Module1.WriteXmlElement(writer, name, value); }
	internal static void WriteXmlElement(System.Xml.XmlWriter writer, object value, System.Xml.Serialization.XmlSerializer xs, System.Xml.Serialization.XmlSerializerNamespaces ns) { Module1.Serialize(writer, value, xs, ns); }
	internal static FVIL.Hough.CFviLineHoughData ReadLineHoughData(System.Xml.XmlReader reader)
	{
		// Builds a new serializer for each call.
		return (FVIL.Hough.CFviLineHoughData)new System.Xml.Serialization.XmlSerializer(typeof(FVIL.Hough.CFviLineHoughData)).Deserialize(reader);
	}
	/// <summary>
	/// Returns the address of the embedded record, so writes through it change the tool itself.
	/// </summary>
	internal static FVCL.Hough.CFvLineHoughParam* FvGetLineHoughParamPtr(FVCL.Hough.CFvLineHough* p) { return &p->Param; }
	internal static FVCL.Edge.CFvEdge2DCorrelationParam* FvGetEdge2DCorrelationParamPtr(FVCL.Hough.CFvLineHoughCorrelationEdge* p) { return &p->ParamEdge; }
}

/// <summary>Copy and XML helpers of the circle Hough classes.</summary>
internal static class XmlUtil
{
	/// <summary>
	/// Same null rules as FviModule.CopyObject.
	/// </summary>
	internal static FVIL.Hough.CFviCircleHoughResult CopyFrom(FVIL.Hough.CFviCircleHoughResult src, FVIL.Hough.CFviCircleHoughResult dst)
	{
		if (src == null) return null;
		if (dst == null) return (FVIL.Hough.CFviCircleHoughResult)src.Clone();
		return (FVIL.Hough.CFviCircleHoughResult)dst.CopyFrom(src);
	}

	internal static FVIL.Hough.CFviCircleHoughData ReadCFviCircleHoughData(System.Xml.XmlReader reader)
	{
		// Builds a new serializer for each call.
		return (FVIL.Hough.CFviCircleHoughData)new System.Xml.Serialization.XmlSerializer(typeof(FVIL.Hough.CFviCircleHoughData)).Deserialize(reader);
	}
}
