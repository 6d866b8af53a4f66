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
			double n = System.Math.Sqrt(line.a * line.a + line.b * line.b);
			if (n == 0 || System.Math.Abs(line.a * x + line.b * y + line.c) / n > err_r) return false;
			double d = System.Math.Abs(q - System.Math.Atan2(line.b, line.a) * 180 / System.Math.PI) % 180;
			return System.Math.Min(d, 180 - d) <= err_q;
		}

		/// <summary>The edges on the line (distance err_r, direction err_q), sorted by x or y.</summary>
		public static CFviEdgeResultI32 GetSupportEdges(F_LH_LINE line, CFviEdgeResultI32 edges, int err_r, int err_q, ref SortType sort_type)
		{
			if (ReferenceEquals(edges, null) || err_r < 0 || err_q < 0) throw new CFviException(11, "FVIL::Hough::FunctionEx::GetSupportEdges");
			var list = new List<F_EDGE>();
			for (int i = 0; i < edges.Count; i++)
			{
				F_EDGE e = edges[i];
				if (Supports(line, e.x, e.y, e.q, err_r, err_q)) list.Add(e);
			}
			SortType st = sort_type;
			list.Sort((u, v) => st == SortType.XSort ? u.x.CompareTo(v.x) : u.y.CompareTo(v.y));
			var ret = new CFviEdgeResultI32();
			ret.Resize(list.Count);
			for (int i = 0; i < list.Count; i++) ret[i] = list[i];
			return ret;
		}

		public static CFviEdgeResultD64 GetSupportEdges(F_LH_LINE line, CFviEdgeResultD64 edges, int err_r, int err_q, ref SortType sort_type)
		{
			if (ReferenceEquals(edges, null) || err_r < 0 || err_q < 0) throw new CFviException(11, "FVIL::Hough::FunctionEx::GetSupportEdges");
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
}
