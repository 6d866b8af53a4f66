using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FVCL.Paint
{
	/// <summary>Common part of the paint records (32 bytes); the figure follows at offset 32.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintFigure
	{
		public CFvObject Header;
		public int FillMode;
		public int CurveMode;
		public long Reserved;

		public static int GetFillMode(CFvPaintFigure* p) { return p->FillMode; }
		public static bool SetFillMode(CFvPaintFigure* p, int v) { if (v < 0 || v > 2) return false; p->FillMode = v; return true; }

		/// <summary>0 when figures can be painted into the image (scalar or RGB types), else an FVIL error code.</summary>
		public static int CheckImage(Data.CFvImage* image)
		{
			if (image == null) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			int t = Proc.Type(image);
			return Proc.IsScalar(t) || t == (int)braderio.f_imgtype.F_IMG_RGBQUAD || t == (int)braderio.f_imgtype.F_IMG_RGBTRIPLE
				? 0 : FVIL.ErrorCode.INVALID_IMAGETYPE;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintCircle { public CFvPaintFigure Base; public Data.CFvCircle Figure; public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); } }
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintEllipse { public CFvPaintFigure Base; public Data.CFvEllipse Figure; public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); } }
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintLine { public CFvPaintFigure Base; public Data.CFvLine Figure; public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); } }
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintLineSegment { public CFvPaintFigure Base; public Data.CFvLineSegment Figure; public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); } }
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintPoint { public CFvPaintFigure Base; public Data.CFvPoint Figure; public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); } }
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintRectangle { public CFvPaintFigure Base; public Data.CFvRectangle Figure; public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); } }

	/// <summary>Paint polyline: the polyline record at offset 32 and its curve mode.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPaintPolyline
	{
		public CFvPaintFigure Base;
		public Data.CFvPolyline Figure;

		static CFvPaintPolyline()
		{
			Record.Register<CFvPaintPolyline>(release: body => global::Module1.ResizePolyline(&((CFvPaintPolyline*)body)->Figure, 0));
		}

		internal static IntPtr New()
		{
			IntPtr body = Record.New<CFvPaintPolyline>();
			CFvPaintPolyline* p = (CFvPaintPolyline*)body;
			p->Figure.Header.ClassId = Record.ClassId<Data.CFvPolyline>();
			p->Base.CurveMode = 99;
			return body;
		}

		public static int CheckValidity(Data.CFvImage* image) { return CFvPaintFigure.CheckImage(image); }

		public bool SetCurveMode(int v)
		{
			if (v != 0 && v != 1 && v != 2 && v != 99) return false;
			Base.CurveMode = v;
			return true;
		}

		public int GetCurveMode() { return Base.CurveMode; }

		/// <summary>Least number of points the curve mode draws from.</summary>
		public int GetCurveRequireCount()
		{
			switch (Base.CurveMode)
			{
				case 0: return 4;   // cubic B-spline
				case 1: return 3;   // quadratic Bezier
				case 2: return 4;   // cubic Catmull-Rom
				default: return 2;  // polygonal line
			}
		}
	}

	/// <summary>
	/// Rasterizes figures to pixel masks: area figures by an inside test at pixel centres (the
	/// outline is the inside pixels with a 4-neighbour outside), thin figures by distance.
	/// </summary>
	public static class Raster
	{
		/// <summary>Mask of a figure: fillMode 0 outline, 1 inside, 2 outside.</summary>
		public static bool[] Area(int w, int h, Func<double, double, bool> inside, int fillMode)
		{
			var m = new bool[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					bool i = inside(x, y);
					if (fillMode == 1) m[y * w + x] = i;
					else if (fillMode == 2) m[y * w + x] = !i;
					else m[y * w + x] = i && (!inside(x - 1, y) || !inside(x + 1, y) || !inside(x, y - 1) || !inside(x, y + 1));
				}
			return m;
		}

		/// <summary>Pixels whose centre lies within half a pixel of one of the segments (x0, y0, x1, y1 per entry).</summary>
		public static bool[] Segments(int w, int h, IList<double[]> segs)
		{
			var m = new bool[w * h];
			foreach (var s in segs)
			{
				double len = Math.Sqrt((s[2] - s[0]) * (s[2] - s[0]) + (s[3] - s[1]) * (s[3] - s[1]));
				int n = Math.Max(1, (int)Math.Ceiling(len * 2));
				for (int k = 0; k <= n; k++)
				{
					int x = (int)Math.Round(s[0] + (s[2] - s[0]) * k / n), y = (int)Math.Round(s[1] + (s[3] - s[1]) * k / n);
					if (x >= 0 && y >= 0 && x < w && y < h) m[y * w + x] = true;
				}
			}
			return m;
		}

		/// <summary>Even-odd inside test of a polygon.</summary>
		public static bool InPolygon(IList<double[]> pts, double x, double y)
		{
			bool c = false;
			for (int i = 0, j = pts.Count - 1; i < pts.Count; j = i++)
			{
				double xi = pts[i][0], yi = pts[i][1], xj = pts[j][0], yj = pts[j][1];
				if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi) c = !c;
			}
			return c;
		}

		/// <summary>Points of a curve through (or guided by) the control points.</summary>
		public static List<double[]> Curve(IList<double[]> p, int mode, bool closed)
		{
			if (mode == 99 || p.Count < 2) return new List<double[]>(p);
			var r = new List<double[]>();
			const int steps = 16;
			int n = p.Count;
			Func<int, double[]> P = i => closed ? p[((i % n) + n) % n] : p[Math.Max(0, Math.Min(n - 1, i))];
			if (mode == 1)
			{
				// quadratic Bezier pieces over (p0, p1, p2), (p2, p3, p4), ...
				for (int i = 0; i + 2 < n || (closed && i < n); i += 2)
				{
					double[] a = P(i), b = P(i + 1), c = P(i + 2);
					for (int k = 0; k <= steps; k++)
					{
						double t = (double)k / steps, u = 1 - t;
						r.Add(new[] { u * u * a[0] + 2 * u * t * b[0] + t * t * c[0], u * u * a[1] + 2 * u * t * b[1] + t * t * c[1] });
					}
				}
				return r;
			}
			int segs = closed ? n : n - 1;
			for (int i = 0; i < segs; i++)
			{
				double[] p0 = P(i - 1), p1 = P(i), p2 = P(i + 1), p3 = P(i + 2);
				for (int k = 0; k < steps || (k == steps && i == segs - 1); k++)
				{
					double t = (double)k / steps, t2 = t * t, t3 = t2 * t;
					double[] q = new double[2];
					for (int d = 0; d < 2; d++)
					{
						if (mode == 2)
							q[d] = 0.5 * (2 * p1[d] + (-p0[d] + p2[d]) * t + (2 * p0[d] - 5 * p1[d] + 4 * p2[d] - p3[d]) * t2 + (-p0[d] + 3 * p1[d] - 3 * p2[d] + p3[d]) * t3);
						else
							q[d] = ((1 - t) * (1 - t) * (1 - t) * p0[d] + (3 * t3 - 6 * t2 + 4) * p1[d] + (-3 * t3 + 3 * t2 + 3 * t + 1) * p2[d] + t3 * p3[d]) / 6;
					}
					r.Add(q);
				}
			}
			return r;
		}
	}
}
