// Stand-in for the fvalg native library (fvalgmt.dll): computational geometry of the CG family,
// contour vectorization (Douglas-Peucker and cone intersection) and point-set fitting
// (least-squares similarity transform).
using System;
using System.Collections.Generic;

namespace braderio
{
	public static partial class api
	{
		/// <summary>
		/// Douglas-Peucker vectorization of a contour: indexes of the kept points, so that no
		/// contour point lies farther than tolerance from the polyline. A closed contour starts
		/// from its two mutually farthest points.
		/// </summary>
		public static int fnFIE_cg_vectorize_dp(PNT_T[] pnts, double tolerance, bool closed, List<int> indexes)
		{
			if (pnts == null || indexes == null || tolerance < 0) return (int)f_err.F_ERR_INVALID_PARAM;
			indexes.Clear();
			int n = pnts.Length;
			if (n == 0) return (int)f_err.F_ERR_NONE;
			if (n < 3) { for (int i = 0; i < n; i++) indexes.Add(i); return (int)f_err.F_ERR_NONE; }
			var keep = new bool[n];
			if (closed)
			{
				// split at the point farthest from point 0, and 0 moved to the point farthest from that
				int a = Farthest(pnts, 0), b = Farthest(pnts, a);
				if (a > b) { int t = a; a = b; b = t; }
				keep[a] = keep[b] = true;
				Dp(pnts, a, b, tolerance, keep, false, n);
				Dp(pnts, b, a + n, tolerance, keep, true, n);
			}
			else
			{
				keep[0] = keep[n - 1] = true;
				Dp(pnts, 0, n - 1, tolerance, keep, false, n);
			}
			for (int i = 0; i < n; i++) if (keep[i]) indexes.Add(i);
			return (int)f_err.F_ERR_NONE;
		}

		static int Farthest(PNT_T[] p, int from)
		{
			int best = from; double d = -1;
			for (int i = 0; i < p.Length; i++)
			{
				double dx = p[i].x - p[from].x, dy = p[i].y - p[from].y, q = dx * dx + dy * dy;
				if (q > d) { d = q; best = i; }
			}
			return best;
		}

		static double SegDist(PNT_T p, PNT_T a, PNT_T b)
		{
			double vx = b.x - a.x, vy = b.y - a.y, wx = p.x - a.x, wy = p.y - a.y;
			double l2 = vx * vx + vy * vy;
			if (l2 == 0) return Math.Sqrt(wx * wx + wy * wy);
			double t = Math.Max(0, Math.Min(1, (wx * vx + wy * vy) / l2));
			double dx = wx - t * vx, dy = wy - t * vy;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		// i0..i1 are positions along the contour (i1 may pass n on a closed contour)
		static void Dp(PNT_T[] p, int i0, int i1, double tol, bool[] keep, bool wrap, int n)
		{
			var stack = new Stack<(int, int)>();
			stack.Push((i0, i1));
			while (stack.Count > 0)
			{
				var (s, e) = stack.Pop();
				if (e - s < 2) continue;
				double dmax = -1; int imax = -1;
				for (int i = s + 1; i < e; i++)
				{
					double d = SegDist(p[i % n], p[s % n], p[e % n]);
					if (d > dmax) { dmax = d; imax = i; }
				}
				if (dmax > tol)
				{
					keep[imax % n] = true;
					stack.Push((s, imax));
					stack.Push((imax, e));
				}
			}
		}

		/// <summary>
		/// Cone-intersection vectorization of an open contour: a segment grows from its start point
		/// while all directions to the following points stay within a cone that keeps every point
		/// within tolerance of the segment; indexes of the segment ends.
		/// </summary>
		public static int fnFIE_cg_vectorize_cone(PNT_T[] pnts, double tolerance, List<int> indexes)
		{
			if (pnts == null || indexes == null || tolerance <= 0) return (int)f_err.F_ERR_INVALID_PARAM;
			indexes.Clear();
			int n = pnts.Length;
			if (n == 0) return (int)f_err.F_ERR_NONE;
			int start = 0;
			indexes.Add(0);
			while (start < n - 1)
			{
				double lo = double.NegativeInfinity, hi = double.PositiveInfinity, baseAng = 0;
				int last = start + 1;
				bool first = true;
				for (int i = start + 1; i < n; i++)
				{
					double dx = pnts[i].x - pnts[start].x, dy = pnts[i].y - pnts[start].y;
					double r = Math.Sqrt(dx * dx + dy * dy);
					if (r == 0) { last = i; continue; }
					double ang = Math.Atan2(dy, dx);
					if (first) { baseAng = ang; first = false; }
					double rel = Math.IEEERemainder(ang - baseAng, 2 * Math.PI);
					if (rel < lo || rel > hi) break;
					last = i;
					if (r > tolerance)
					{
						double half = Math.Asin(tolerance / r);
						lo = Math.Max(lo, rel - half);
						hi = Math.Min(hi, rel + half);
					}
				}
				indexes.Add(last);
				start = last;
			}
			return (int)f_err.F_ERR_NONE;
		}

		/// <summary>
		/// Least-squares similarity fit of dst to src: dst ≈ (xc, yc) + scale * R(theta) * (src - (xo, yo)).
		/// errors (may be null) receives the distance of each fitted point from its dst point;
		/// fitted (may be null) the fitted points.
		/// </summary>
		public static int fnFIE_pfit_similarity(DPNT_T[] src, DPNT_T[] dst, double xo, double yo,
			out double xc, out double yc, out double theta, out double scale, double[] errors, DPNT_T[] fitted)
		{
			xc = yc = theta = 0; scale = 1;
			if (src == null || dst == null || src.Length != dst.Length) return (int)f_err.F_ERR_INVALID_PARAM;
			int n = src.Length;
			if (n < 2) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
			double ax = 0, ay = 0, bx = 0, by = 0;
			for (int i = 0; i < n; i++) { ax += src[i].x; ay += src[i].y; bx += dst[i].x; by += dst[i].y; }
			ax /= n; ay /= n; bx /= n; by /= n;
			double sxx = 0, sxy = 0, saa = 0;
			for (int i = 0; i < n; i++)
			{
				double ux = src[i].x - ax, uy = src[i].y - ay, vx = dst[i].x - bx, vy = dst[i].y - by;
				sxx += ux * vx + uy * vy;
				sxy += ux * vy - uy * vx;
				saa += ux * ux + uy * uy;
			}
			if (saa <= 1e-12) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
			theta = Math.Atan2(sxy, sxx);
			scale = Math.Sqrt(sxx * sxx + sxy * sxy) / saa;
			double c = Math.Cos(theta) * scale, s = Math.Sin(theta) * scale;
			// image of (xo, yo): b = c + M (a - o) at the centroids
			xc = bx - (c * (ax - xo) - s * (ay - yo));
			yc = by - (s * (ax - xo) + c * (ay - yo));
			for (int i = 0; i < n; i++)
			{
				double fx = xc + c * (src[i].x - xo) - s * (src[i].y - yo);
				double fy = yc + s * (src[i].x - xo) + c * (src[i].y - yo);
				if (fitted != null && i < fitted.Length) fitted[i] = DPNT_T.init(fx, fy);
				if (errors != null && i < errors.Length) errors[i] = Math.Sqrt((fx - dst[i].x) * (fx - dst[i].x) + (fy - dst[i].y) * (fy - dst[i].y));
			}
			return (int)f_err.F_ERR_NONE;
		}
	}
}
