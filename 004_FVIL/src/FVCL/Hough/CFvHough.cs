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
		public Data.CFvRectangle InputRegion;
		public Data.CFvAngle SearchStart;
		public Data.CFvAngle SearchEnd;
		public int RequestNum;
		public int VoteWidth;
		public int RegionR;
		public int RegionQ;

		static CFvLineHoughParam() { Record.Register<CFvLineHoughParam>(); }
		public static IntPtr New()
		{
			IntPtr b = Hg.NewRecord<CFvLineHoughParam>();
			CFvLineHoughParam* p = (CFvLineHoughParam*)b;
			Vals.Init(&p->InputRegion); Vals.Init(&p->SearchStart); Vals.Init(&p->SearchEnd);
			Vals.SetDegree(&p->SearchEnd, 179);
			p->RequestNum = 1; p->VoteWidth = 1; p->RegionR = 3; p->RegionQ = 3;
			return b;
		}
	}

	/// <summary>Circle Hough parameters.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvCircleHoughParam
	{
		public CFvObject Header;
		public double Resolution;
		public double RadiusMin;
		public double RadiusMax;
		public int QRange;
		public int EdgePercent;
		public int MinScore;
		public int ObjectColor;
		public int MergeCenter;
		public int MergeRadius;

		static CFvCircleHoughParam() { Record.Register<CFvCircleHoughParam>(); }
		public static IntPtr New()
		{
			IntPtr b = Hg.NewRecord<CFvCircleHoughParam>();
			unsafe
			{
				CFvCircleHoughParam* p = (CFvCircleHoughParam*)b;
				p->Resolution = 1; p->RadiusMin = 5; p->RadiusMax = 20; p->QRange = 2; p->EdgePercent = 30; p->ObjectColor = 2; p->MergeCenter = 3; p->MergeRadius = 2;
			}
			return b;
		}
	}

	internal static unsafe class Hg
	{
		internal static IntPtr NewRecord<T>() where T : unmanaged
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
			return Record.New<T>();
		}

		/// <summary>Lines through points (x, y pairs) with the parameters; a, b, c into the array record out.</summary>
		internal static int Lines(List<DPNT_T> pts, CFvLineHoughParam* p, CFvArray* lines)
		{
			if (p == null || lines == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			double bx0 = double.MinValue, by0 = double.MinValue, bx1 = double.MaxValue, by1 = double.MaxValue;
			if (p->InputRegion.St.X != p->InputRegion.Ed.X && p->InputRegion.St.Y != p->InputRegion.Ed.Y)
			{
				bx0 = Math.Min(p->InputRegion.St.X, p->InputRegion.Ed.X); bx1 = Math.Max(p->InputRegion.St.X, p->InputRegion.Ed.X);
				by0 = Math.Min(p->InputRegion.St.Y, p->InputRegion.Ed.Y); by1 = Math.Max(p->InputRegion.St.Y, p->InputRegion.Ed.Y);
			}
			else
			{
				bx0 = by0 = 0; bx1 = by1 = 0;
				foreach (DPNT_T q in pts) { bx1 = Math.Max(bx1, q.x); by1 = Math.Max(by1, q.y); }
			}
			var found = new List<F_LH_LINE>();
			var scores = new List<double>();
			DPNT_T[] arr = pts.ToArray();
			int st;
			fixed (DPNT_T* pp = arr)
				st = api.fnFIE_hough_lines(pp, arr.Length, bx0, by0, bx1, by1, Vals.Degree(&p->SearchStart), Vals.Degree(&p->SearchEnd),
					p->VoteWidth, p->RegionR, p->RegionQ, p->RequestNum, 1, found, scores);
			if (st == (int)f_err.F_ERR_NODATA) return FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES;
			if (st != 0) return Proc.Map(st);
			if (!ArrayBody.Resize((IntPtr)lines, found.Count, sizeof(F_LH_LINE))) return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
			for (int i = 0; i < found.Count; i++) ((F_LH_LINE*)lines->Adrs)[i] = found[i];
			return 0;
		}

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
		public static int CircleHough(lz* edges, CFvCircleHoughParam* param, md* circles, bool refine)
		{
			if (edges == null || param == null || circles == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			CFvArray* e = (CFvArray*)edges;
			int w = 1, h = 1;
			for (int i = 0; i < e->Count; i++)
			{
				DEDGE_T d = ((DEDGE_T*)e->Adrs)[i];
				w = Math.Max(w, (int)Math.Ceiling(d.x + param->RadiusMax) + 2); h = Math.Max(h, (int)Math.Ceiling(d.y + param->RadiusMax) + 2);
			}
			var found = new List<HCD_CIRCLE_T>();
			int st = api.fnFIE_hough_circles((DEDGE_T*)e->Adrs, e->Count, param->RadiusMin, param->RadiusMax, param->Resolution, param->ObjectColor, param->QRange,
				Math.Max(param->EdgePercent, param->MinScore) / 100.0, param->MergeCenter, param->MergeRadius, w, h, found);
			if (st == (int)f_err.F_ERR_NODATA) return FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES;
			if (st != 0) return Proc.Map(st);
			if (!ArrayBody.Resize((IntPtr)circles, found.Count, sizeof(HCD_CIRCLE_T))) return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
			for (int i = 0; i < found.Count; i++)
			{
				HCD_CIRCLE_T c = found[i];
				c.score *= 100;
				if (refine) Refine(e, ref c, Math.Max(1, param->QRange));
				((HCD_CIRCLE_T*)((CFvArray*)circles)->Adrs)[i] = c;
			}
			return 0;
		}

		/// <summary>Algebraic least-squares circle through the edges within tol of c.</summary>
		static void Refine(CFvArray* e, ref HCD_CIRCLE_T c, double tol)
		{
			double[,] a = new double[3, 3];
			double[] b = new double[3];
			int n = 0;
			for (int i = 0; i < e->Count; i++)
			{
				DEDGE_T d = ((DEDGE_T*)e->Adrs)[i];
				double dist = Math.Sqrt((d.x - c.xc) * (d.x - c.xc) + (d.y - c.yc) * (d.y - c.yc));
				if (Math.Abs(dist - c.r) > tol) continue;
				double[] r = { d.x, d.y, 1 };
				double t = -(d.x * d.x + d.y * d.y);
				for (int j = 0; j < 3; j++) { for (int k = 0; k < 3; k++) a[j, k] += r[j] * r[k]; b[j] += r[j] * t; }
				n++;
			}
			if (n < 3) return;
			double[] s = api.geo_solve(a, b);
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
	internal static FVCL.Data.CFvRectangle* CFvLineHoughParam_GetInputRegion(void* p) { return &((FVCL.Hough.CFvLineHoughParam*)p)->InputRegion; }
	internal static FVCL.Data.CFvAngle* CFvLineHoughParam_GetSearchStart(void* p) { return &((FVCL.Hough.CFvLineHoughParam*)p)->SearchStart; }
	internal static FVCL.Data.CFvAngle* CFvLineHoughParam_GetSearchEnd(void* p) { return &((FVCL.Hough.CFvLineHoughParam*)p)->SearchEnd; }
	internal static int CFvLineHoughParam_GetRequestNum(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->RequestNum; }
	internal static bool CFvLineHoughParam_SetRequestNum(void* p, int value) { if (value < 1) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->RequestNum = value; return true; }
	internal static int CFvLineHoughParam_GetVoteWidth(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->VoteWidth; }
	internal static bool CFvLineHoughParam_SetVoteWidth(void* p, int value) { if (value < 1) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->VoteWidth = value; return true; }
	internal static int CFvLineHoughParam_GetRegionR(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->RegionR; }
	internal static bool CFvLineHoughParam_SetRegionR(void* p, int value) { if (value < 0) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->RegionR = value; return true; }
	internal static int CFvLineHoughParam_GetRegionQ(void* p) { return ((FVCL.Hough.CFvLineHoughParam*)p)->RegionQ; }
	internal static bool CFvLineHoughParam_SetRegionQ(void* p, int value) { if (value < 0) return false; ((FVCL.Hough.CFvLineHoughParam*)p)->RegionQ = value; return true; }

	internal static double iug(FVCL.Hough.CFvCircleHoughParam* p) { return p->Resolution; }
	internal static bool iuf(FVCL.Hough.CFvCircleHoughParam* p, double value) { if (!(value > 0)) return false; p->Resolution = value; return true; }
	internal static double iue(FVCL.Hough.CFvCircleHoughParam* p) { return p->RadiusMin; }
	internal static bool iud(FVCL.Hough.CFvCircleHoughParam* p, double value) { if (!(value > 0)) return false; p->RadiusMin = value; return true; }
	internal static double iuc(FVCL.Hough.CFvCircleHoughParam* p) { return p->RadiusMax; }
	internal static bool iub(FVCL.Hough.CFvCircleHoughParam* p, double value) { if (!(value > 0)) return false; p->RadiusMax = value; return true; }
	internal static int iua(FVCL.Hough.CFvCircleHoughParam* p) { return p->QRange; }
	internal static bool itz(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->QRange = value; return true; }
	internal static int ity(FVCL.Hough.CFvCircleHoughParam* p) { return p->EdgePercent; }
	internal static bool itx(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0 || value > 100) return false; p->EdgePercent = value; return true; }
	internal static int itw(FVCL.Hough.CFvCircleHoughParam* p) { return p->MinScore; }
	internal static bool itv(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->MinScore = value; return true; }
	internal static int itu(FVCL.Hough.CFvCircleHoughParam* p) { return p->ObjectColor; }
	internal static bool itt(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0 || value > 2) return false; p->ObjectColor = value; return true; }
	internal static int its(FVCL.Hough.CFvCircleHoughParam* p) { return p->MergeCenter; }
	internal static bool itr(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->MergeCenter = value; return true; }
	internal static int itq(FVCL.Hough.CFvCircleHoughParam* p) { return p->MergeRadius; }
	internal static bool itp(FVCL.Hough.CFvCircleHoughParam* p, int value) { if (value < 0) return false; p->MergeRadius = value; return true; }
}
