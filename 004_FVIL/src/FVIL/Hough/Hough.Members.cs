/*
 * Supports line and circle Hough detection over edges. Parameter, data and result wrappers move
 * values between native records and managed objects. A line is stored as a*x + b*y + c = 0, with q
 * the angle of its normal (a, b) in degrees. Function runs the line Hough on edge positions,
 * chooses a line's support edges by distance and direction, and refits the line to them by total
 * least squares. The circle Hough converts edges to DEDGE_T, calls FunctionEx.CircleHough and
 * wraps the circles it finds.
 */
using System;
using System.Collections.Generic;
using braderio;
using DRAVELIN.Hough;
using FVIL.Edge;

namespace FVIL.Hough
{
	public partial class CFviLineHoughParam
	{
		public CFviLineHoughParam() : this(FVCL.Hough.CFvLineHoughParam.New()) { }
	}

	public partial class CFviCircleHoughParam
	{
		public CFviCircleHoughParam() : this(FVCL.Hough.CFvCircleHoughParam.New()) { }
	}

	public abstract partial class FunctionEx
	{
		/// <summary>True when (x, y) lies within err_r of the line and its direction q (degrees) within err_q of the line's normal.</summary>
		static bool Supports(F_LH_LINE line, double x, double y, double q, int err_r, int err_q)
		{
			// Distance is |a*x + b*y + c| / sqrt(a² + b²); a line with a = b = 0 never has
			// support. The angle difference is folded into 0 to 90 by % 180 and min(d, 180 - d),
			// so opposite directions count as equal. Example: a = 1, b = 0, c = -10 (x = 10,
			// normal 0°) and an edge at (12, 5) with q = 175 gives distance 2 and d = min(175, 5)
			// = 5. That edge is supported when err_r = 2 and err_q = 5.
			double n = System.Math.Sqrt(line.a * line.a + line.b * line.b);
			if (n == 0 || System.Math.Abs(line.a * x + line.b * y + line.c) / n > err_r) return false;
			double d = System.Math.Abs(q - System.Math.Atan2(line.b, line.a) * 180 / System.Math.PI) % 180;
			return System.Math.Min(d, 180 - d) <= err_q;
		}

		/// <summary>The edges on the line (distance err_r, direction err_q), sorted by x or y.</summary>
		public static CFviEdgeResultI32 GetSupportEdges(F_LH_LINE line, CFviEdgeResultI32 edges, int err_r, int err_q, ref SortType sort_type)
		{
			// A null edge result or a negative tolerance throws INVALID_PARAMETER.
			if (ReferenceEquals(edges, null) || err_r < 0 || err_q < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::FunctionEx::GetSupportEdges");
			var list = new List<F_EDGE>();
			for (int i = 0; i < edges.Count; i++)
			{
				F_EDGE e = edges[i];
				if (Supports(line, e.x, e.y, e.q, err_r, err_q)) list.Add(e);
			}
			// The ref parameter is copied to a local because a lambda cannot capture a ref
			// parameter. XSort orders by x; any other value orders by y.
			SortType st = sort_type;
			list.Sort((u, v) => st == SortType.XSort ? u.x.CompareTo(v.x) : u.y.CompareTo(v.y));
			var ret = new CFviEdgeResultI32();
			ret.Resize(list.Count);
			for (int i = 0; i < list.Count; i++) ret[i] = list[i];
			return ret;
		}

		/// <summary>
		/// The same as the I32 version, except that the edge's q is taken as radians and converted
		/// to degrees before the test.
		/// </summary>
		public static CFviEdgeResultD64 GetSupportEdges(F_LH_LINE line, CFviEdgeResultD64 edges, int err_r, int err_q, ref SortType sort_type)
		{
			if (ReferenceEquals(edges, null) || err_r < 0 || err_q < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::FunctionEx::GetSupportEdges");
			var list = new List<F_DEDGE>();
			for (int i = 0; i < edges.Count; i++)
			{
				F_DEDGE e = edges[i];
				if (Supports(line, e.x, e.y, e.q * 180 / System.Math.PI, err_r, err_q)) list.Add(e);
			}
			SortType st = sort_type;
			list.Sort((u, v) => st == SortType.XSort ? u.x.CompareTo(v.x) : u.y.CompareTo(v.y));
			var ret = new CFviEdgeResultD64();
			ret.Resize(list.Count);
			for (int i = 0; i < list.Count; i++) ret[i] = list[i];
			return ret;
		}
	}

	/// <summary>Error codes the circle Hough classes raise under this name.</summary>
	internal static class CFviError
	{
		/// <summary>
		/// Both names map to the general error codes.
		/// </summary>
		public const int INVALID_VALUE = FVIL.ErrorCode.INVALID_PARAMETER;
		public const int INVALID_CALL = FVIL.ErrorCode.NOT_SUPPORTED;
	}

	public partial class CFviLineHoughData
	{
		public CFviLineHoughData() : this(FVCL.Hough.CFvLineHoughData.New()) { }
		/// <summary>
		/// q is derived from a and b in degrees; for example a = 0, b = 1 gives 90.
		/// </summary>
		public CFviLineHoughData(F_LH_LINE src) : this() { a = src.a; b = src.b; c = src.c; q = System.Math.Atan2(src.b, src.a) * 180 / System.Math.PI; }
		public CFviLineHoughData(FVIL.Data.CFviLine src) : this(src.ToF_LH_LINE()) { }
		public virtual F_LH_LINE ToF_LH_LINE() { F_LH_LINE l = default(F_LH_LINE); l.a = a; l.b = b; l.c = c; return l; }
	}

	public partial class CFviCircleHoughData
	{
		public CFviCircleHoughData() : this(FVCL.Hough.CFvCircleHoughData.New()) { }
		/// <summary>
		/// The double score is rounded to an int with Math.Round's default to-even rule.
		/// </summary>
		public CFviCircleHoughData(HCD_CIRCLE_T src) : this() { Center = new FVIL.Data.CFviPoint(src.xc, src.yc); Radius = src.r; Score = (int)System.Math.Round(src.score); }
		public CFviCircleHoughData(FVIL.Data.CFviCircle src) : this() { Center = new FVIL.Data.CFviPoint(src.X, src.Y); Radius = src.Radius; }
		public virtual HCD_CIRCLE_T ToHCD_CIRCLE_T() { HCD_CIRCLE_T h; h.xc = Center.X; h.yc = Center.Y; h.r = Radius; h.score = Score; return h; }
	}

	public partial class CFviLineHoughResult
	{
		public CFviLineHoughResult() : this(FVCL.Hough.CFvLineHoughResult.New()) { }

		public virtual unsafe CFviLineHoughData GetData(int index)
		{
			// Out-of-range indices throw INVALID_PARAMETER; the data is copied field by field from
			// the native item.
			if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviLineHoughResult::GetData");
			var d = new CFviLineHoughData();
			FVCL.Hough.CFvLineHoughData* src = &((FVCL.Hough.CFvLineHoughResult*)Body.ToPointer())->Items[index];
			d.a = src->A; d.b = src->B; d.c = src->C; d.q = src->Q; d.Score = src->Score;
			return d;
		}

		public virtual CFviLineHoughData this[int index] { get { return GetData(index); } }

		public virtual unsafe void Clear() { FVCL.Hough.CFvLineHoughResult.Resize((FVCL.Hough.CFvLineHoughResult*)Body.ToPointer(), 0); }

		/// <summary>
		/// Resizes the record to the list's count, then writes every field of each item.
		/// </summary>
		public virtual unsafe void CopyFrom(IList<CFviLineHoughData> list)
		{
			FVCL.Hough.CFvLineHoughResult* r = (FVCL.Hough.CFvLineHoughResult*)Body.ToPointer();
			FVCL.Hough.CFvLineHoughResult.Resize(r, list.Count);
			for (int i = 0; i < list.Count; i++) { r->Items[i].A = list[i].a; r->Items[i].B = list[i].b; r->Items[i].C = list[i].c; r->Items[i].Q = list[i].q; r->Items[i].Score = list[i].Score; }
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			// Copies the items through a list of data objects built from the source, after the
			// base copy.
			CopyFrom(((CFviLineHoughResult)@object).ToList());
			return this;
		}
	}

	public partial class CFviCircleHoughResult
	{
		public CFviCircleHoughResult() : this(FVCL.Hough.CFvCircleHoughResult.New()) { }

		public virtual unsafe CFviCircleHoughData GetData(int index)
		{
			if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviCircleHoughResult::GetData");
			FVCL.Hough.CFvCircleHoughData* src = &_fvcl()->Items[index];
			var d = new CFviCircleHoughData();
			d.Center = new FVIL.Data.CFviPoint(src->X, src->Y); d.Radius = src->R; d.Score = src->Score;
			return d;
		}

		public virtual CFviCircleHoughData this[int index] { get { return GetData(index); } }

		public virtual unsafe void Clear() { FVCL.Hough.CFvCircleHoughResult.Resize(_fvcl(), 0); }

		/// <summary>
		/// Center, Radius and Score are written into each native item; GetData rebuilds Center from
		/// X and Y.
		/// </summary>
		public virtual unsafe void CopyFrom(IList<CFviCircleHoughData> list)
		{
			FVCL.Hough.CFvCircleHoughResult.Resize(_fvcl(), list.Count);
			for (int i = 0; i < list.Count; i++) { _fvcl()->Items[i].X = list[i].Center.X; _fvcl()->Items[i].Y = list[i].Center.Y; _fvcl()->Items[i].R = list[i].Radius; _fvcl()->Items[i].Score = list[i].Score; }
		}
	}

	public partial class CFviLineHough
	{
		[System.ComponentModel.Category("Parameter")]
		public virtual unsafe bool RefineFlag
		{
			// The flag is stored as int 1 or 0 in the native line-Hough record.
			get { return ((FVCL.Hough.CFvLineHough*)Body.ToPointer())->RefineFlag != 0; }
			set { ((FVCL.Hough.CFvLineHough*)Body.ToPointer())->RefineFlag = value ? 1 : 0; }
		}
	}

	public partial class CFviCircleHough
	{
		[System.ComponentModel.Category("Parameter")]
		public virtual unsafe bool RefineFlag
		{
			get { return _fvcl()->RefineFlag != 0; }
			set { _fvcl()->RefineFlag = value ? 1 : 0; }
		}
	}

	public partial class CFviLineHoughSobelEdge { public CFviLineHoughSobelEdge() : this(FVCL.Hough.CFvLineHoughSobelEdge.New()) { } }
	public partial class CFviLineHoughCorrelationEdge { public CFviLineHoughCorrelationEdge() : this(FVCL.Hough.CFvLineHoughCorrelationEdge.New()) { } }
	public partial class CFviCircleHoughSobelEdge { public CFviCircleHoughSobelEdge() : this(FVCL.Hough.CFvCircleHoughSobelEdge.New()) { } }
	public partial class CFviCircleHoughCorrelationEdge { public CFviCircleHoughCorrelationEdge() : this(FVCL.Hough.CFvCircleHoughCorrelationEdge.New()) { } }

	public abstract partial class Function
	{
		/// <summary>Lines of the edges' positions (see FunctionEx.LineHough).</summary>
		public static unsafe CFviLineHoughResult LineHough(IEnumerable<CFviEdgeData> edges, CFviLineHoughParam param)
		{
			// Only edge positions are voted on; edge directions play no part here. The native call
			// fills a temporary array on the stack and a list of votes. The finally block releases
			// that array even when an exception is thrown.
			if (ReferenceEquals(edges, null) || ReferenceEquals(param, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::Function::LineHough");
			var pts = new List<DPNT_T>();
			foreach (CFviEdgeData e in edges) pts.Add(DPNT_T.init(e.Position.X, e.Position.Y));
			FVCL.CArrayBody tmp = default(FVCL.CArrayBody);
			try
			{
				List<double> votes;
				int st = FVCL.Hough.Hg.Lines(pts, (FVCL.Hough.CFvLineHoughParam*)param.Body.ToPointer(), (FVCL.CFvArray*)&tmp, out votes);
				if (st != 0) throw new CFviException(st, "FVIL::Hough::Function::LineHough");
				var list = new List<CFviLineHoughData>();
				for (int i = 0; i < tmp.Array.Count; i++)
				{
					var d = new CFviLineHoughData(((F_LH_LINE*)tmp.Array.Adrs)[i]);
					// The cast truncates the vote, so 12.9 becomes a score of 12.
					d.Score = (int)votes[i];
					list.Add(d);
				}
				var ret = new CFviLineHoughResult();
				ret.CopyFrom(list);
				return ret;
			}
			finally { ArrayBody.Clear((IntPtr)(&tmp)); }
		}

		/// <summary>
		/// The same test as FunctionEx.Supports, using the edge's Position and Angle in degrees.
		/// </summary>
		static bool Supports(CFviLineHoughData line, CFviEdgeData e, int err_r, int err_q)
		{
			double n = System.Math.Sqrt(line.a * line.a + line.b * line.b);
			if (n == 0 || System.Math.Abs(line.a * e.Position.X + line.b * e.Position.Y + line.c) / n > err_r) return false;
			double d = System.Math.Abs(e.Angle.Degree - System.Math.Atan2(line.b, line.a) * 180 / System.Math.PI) % 180;
			return System.Math.Min(d, 180 - d) <= err_q;
		}

		/// <summary>The edges within err_r of the line whose direction is within err_q of its normal, sorted by x or y.</summary>
		public static List<CFviEdgeData> GetSupportEdges(CFviLineHoughData line, IEnumerable<CFviEdgeData> edges, int err_r, int err_q, Enum sort_type)
		{
			if (ReferenceEquals(line, null) || ReferenceEquals(edges, null) || err_r < 0 || err_q < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::Function::GetSupportEdges");
			var ret = new List<CFviEdgeData>();
			foreach (CFviEdgeData e in edges) if (Supports(line, e, err_r, err_q)) ret.Add(e);
			// A null sort_type, or any value other than YSort, sorts by X.
			bool byY = sort_type != null && Convert.ToInt32(sort_type) == (int)SortType.YSort;
			ret.Sort((u, v) => byY ? u.Position.Y.CompareTo(v.Position.Y) : u.Position.X.CompareTo(v.Position.X));
			return ret;
		}

		/// <summary>The line refitted (total least squares) to its support edges.</summary>
		public static CFviLineHoughData RefineByLSM(CFviLineHoughData line, IEnumerable<CFviEdgeData> edges, int err_r, int err_q)
		{
			// Needs at least two support edges; fewer throw NOT_ENOUGH_EDGES.
			List<CFviEdgeData> sup = GetSupportEdges(line, edges, err_r, err_q, SortType.XSort);
			if (sup.Count < 2) throw new CFviException(FVIL.Hough.ErrorCode.NOT_ENOUGH_EDGES, "FVIL::Hough::Function::RefineByLSM");
			double mx = 0, my = 0;
			foreach (CFviEdgeData e in sup) { mx += e.Position.X; my += e.Position.Y; }
			mx /= sup.Count; my /= sup.Count;
			double sxx = 0, syy = 0, sxy = 0;
			foreach (CFviEdgeData e in sup) { double dx = e.Position.X - mx, dy = e.Position.Y - my; sxx += dx * dx; syy += dy * dy; sxy += dx * dy; }
			// 0.5*atan2(2sxy, sxx - syy) is the angle of the edges' main axis, and adding π/2
			// turns it into the normal. Example: points (0, 0) and (2, 0) give mx = 1, my = 0, sxx
			// = 2, syy = 0, sxy = 0, so t = π/2 and (a, b) = (0, 1).
			double t = 0.5 * System.Math.Atan2(2 * sxy, sxx - syy) + System.Math.PI / 2;
			F_LH_LINE l = default(F_LH_LINE);
			l.a = System.Math.Cos(t); l.b = System.Math.Sin(t);
			// Flips the normal to point the same way as the input line's, so q does not jump by
			// 180 degrees.
			if (l.a * line.a + l.b * line.b < 0) { l.a = -l.a; l.b = -l.b; }
			// The refitted line passes through the centroid; in the example above c = 0, which is
			// the line y = 0.
			l.c = -(l.a * mx + l.b * my);
			var ret = new CFviLineHoughData(l);
			// The score becomes the number of support edges used in the fit.
			ret.Score = sup.Count;
			return ret;
		}

		/// <summary>Circles of the edges (position and direction; see FunctionEx.CircleHough).</summary>
		public static CFviCircleHoughResult CircleHough(IEnumerable<CFviEdgeData> edges, CFviCircleHoughParam param, bool bRefine)
		{
			if (ReferenceEquals(edges, null) || ReferenceEquals(param, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::Function::CircleHough");
			var list = new List<DEDGE_T>();
			// Each edge keeps its position and direction through ToDEDGE_T. bRefine is passed on
			// as given, and each circle's score is rounded on conversion.
			foreach (CFviEdgeData e in edges) list.Add(e.ToDEDGE_T());
			var arr = new DEDGE_T_ARRAY();
			arr.AddRange(list);
			HCD_CIRCLE_T_ARRAY circles = FunctionEx.CircleHough(arr, param, bRefine);
			var data = new List<CFviCircleHoughData>();
			for (int i = 0; i < circles.Count; i++) data.Add(new CFviCircleHoughData(circles[i]));
			var ret = new CFviCircleHoughResult();
			ret.CopyFrom(data);
			return ret;
		}
	}
}
