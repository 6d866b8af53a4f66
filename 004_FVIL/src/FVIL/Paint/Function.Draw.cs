/*
 * Paints point sets, curves and polygons into an image. Each public DrawPoints overload turns its
 * source (Hough edge records, FPM2 feature records, edge results, point sequences or point arrays)
 * into a list of x, y pairs and hands it to DrawPointList, which calls Painter.Points. Points
 * rounds every point to a pixel and builds a row-major w x h boolean mask, and Painter.Mask writes
 * the densities into each masked pixel, channel by channel. The FviCLmaster thunks build their
 * masks from polyline records through Raster and reuse Mask with one density repeated for every
 * channel. The FVCL layer reports failures as nonzero status codes, and the FVIL layer rethrows
 * them as CFviException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using braderio;
using FVIL.Data;
using FVIL.Edge;
using FVIL.FPM2;
using FVIL.Hough;

namespace FVIL.Paint
{
	public abstract partial class Function
	{
		/// <summary>
		/// Location text carried by every exception that the DrawPoints overloads throw.
		/// </summary>
		const string DrawPointsWhere = "FVIL::Paint::Function::DrawPoints";

		/// <summary>Paints each point (rounded to its pixel) with the densities (one per channel).</summary>
		static unsafe void DrawPointList(CFviImage image, List<double[]> pts, IEnumerable<double> density)
		{
			// The point list is not checked here, since every caller builds it itself; image and
			// density are checked before any conversion.
			if (ReferenceEquals(image, null) || density == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere);
			// A nonzero status from Painter.Points, such as HAVE_NOT_IMAGE or INVALID_PARAMETER,
			// becomes an exception carrying that same code.
			int st = FVCL.Paint.Painter.Points(image._fvcl(), pts, new List<double>(density).ToArray());
			if (st != 0) throw new CFviException(st, DrawPointsWhere);
		}

		static unsafe List<double[]> HoughEdges(FVCL.Hough.HoughEdges* e)
		{
			// Reads Count points from the native edge record; the capacity is set in advance
			// because the count is known.
			var pts = new List<double[]>(e->Count);
			for (int i = 0; i < e->Count; i++) pts.Add(new[] { e->Points[i].x, e->Points[i].y });
			return pts;
		}

		static unsafe List<double[]> FeatureEdges(FVCL.FPM2.CFvFPM2Feature* f)
		{
			// Same as HoughEdges, but it reads the Edges array of an FPM2 feature record.
			var pts = new List<double[]>(f->Count);
			for (int i = 0; i < f->Count; i++) pts.Add(new[] { f->Edges[i].x, f->Edges[i].y });
			return pts;
		}

		/// <summary>Draws the edge points the circle Hough voted with.</summary>
		public static unsafe void DrawPoints(CFviImage image, CFviCircleHoughSobelEdge src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			// Takes the address of the Edges field inside the native record; the Sobel and
			// correlation circle variants both read CH.Edges.
			DrawPointList(image, HoughEdges(&src._fvcl()->CH.Edges), density);
		}

		public static unsafe void DrawPoints(CFviImage image, CFviCircleHoughCorrelationEdge src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			DrawPointList(image, HoughEdges(&src._fvcl()->CH.Edges), density);
		}

		/// <summary>Draws the edge points the line Hough voted with.</summary>
		public static unsafe void DrawPoints(CFviImage image, CFviLineHoughSobelEdge src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			// The line Hough variants read LH.Edges instead of CH.Edges.
			DrawPointList(image, HoughEdges(&src._fvcl()->LH.Edges), density);
		}

		public static unsafe void DrawPoints(CFviImage image, CFviLineHoughCorrelationEdge src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			DrawPointList(image, HoughEdges(&src._fvcl()->LH.Edges), density);
		}

		/// <summary>Draws the template's feature points (template image coordinates).</summary>
		public static unsafe void DrawPoints(CFviImage image, CFviFPM2Template src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			// Body is read as a feature record; the template overload and the feature overload use
			// the same cast.
			DrawPointList(image, FeatureEdges((FVCL.FPM2.CFvFPM2Feature*)src.Body.ToPointer()), density);
		}

		public static unsafe void DrawPoints(CFviImage image, CFviFPM2Feature src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			DrawPointList(image, FeatureEdges((FVCL.FPM2.CFvFPM2Feature*)src.Body.ToPointer()), density);
		}

		public static void DrawPoints(CFviImage image, CFviEdgeResultI32 src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			var pts = new List<double[]>();
			// Integer coordinates are widened to double here; DrawPointList rounds them back to
			// the same pixel.
			for (int i = 0; i < src.Count; i++) pts.Add(new double[] { src[i].x, src[i].y });
			DrawPointList(image, pts, density);
		}

		public static void DrawPoints(CFviImage image, CFviEdgeResultD64 src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			var pts = new List<double[]>();
			for (int i = 0; i < src.Count; i++) pts.Add(new[] { src[i].x, src[i].y });
			DrawPointList(image, pts, density);
		}

		public static void DrawPoints(CFviImage image, CFviEdgeResult src, IEnumerable<double> density)
		{
			// The cast picks the IEnumerable<CFviEdgeData> overload, so the null check happens
			// there.
			DrawPoints(image, (IEnumerable<CFviEdgeData>)src, density);
		}

		public static void DrawPoints(CFviImage image, IEnumerable<CFviEdgeData> src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			var pts = new List<double[]>();
			// Only Position is used; the other fields of each edge are ignored.
			foreach (CFviEdgeData e in src) pts.Add(new[] { e.Position.X, e.Position.Y });
			DrawPointList(image, pts, density);
		}

		public static void DrawPoints(CFviImage image, IEnumerable<CFviPoint> src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			var pts = new List<double[]>();
			foreach (CFviPoint p in src) pts.Add(new[] { p.X, p.Y });
			DrawPointList(image, pts, density);
		}

		public static void DrawPoints(CFviImage image, PNT_T_ARRAY src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			var pts = new List<double[]>();
			foreach (PNT_T p in src) pts.Add(new double[] { p.x, p.y });
			DrawPointList(image, pts, density);
		}

		public static void DrawPoints(CFviImage image, DPNT_T_ARRAY src, IEnumerable<double> density)
		{
			if (ReferenceEquals(src, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, DrawPointsWhere, "src is null");
			var pts = new List<double[]>();
			foreach (DPNT_T p in src) pts.Add(new[] { p.x, p.y });
			DrawPointList(image, pts, density);
		}
	}
}

namespace FVCL.Paint
{
	/// <summary>Writes figure pixels into an image record with per-channel densities.</summary>
	internal static unsafe class Painter
	{
		/// <summary>
		/// Sets the pixels of the mask (w x h, the whole image) to the densities: channel c takes
		/// densities[c]; RGB images take densities 0, 1, 2 as red, green, blue.
		/// </summary>
		internal static int Mask(Data.CFvImage* image, bool[] mask, double[] densities)
		{
			// The status from CheckImage is returned unchanged, and nothing is written.
			int st = CFvPaintFigure.CheckImage(image);
			if (st != 0) return st;
			if (densities == null || densities.Length == 0) return FVIL.ErrorCode.INVALID_PARAMETER;
			// Every density is checked before the first pixel is written, so a NaN or infinite
			// value leaves the image untouched.
			foreach (double d in densities) if (double.IsNaN(d) || double.IsInfinity(d)) return FVIL.ErrorCode.INVALID_PARAMETER;
			int w = (int)NativeMethods.GetHorzSize(image), h = (int)NativeMethods.GetVertSize(image);
			int t = (int)NativeMethods.GetImageType(image);
			bool rgb = t == (int)FVIL.ImageType.RGB24 || t == (int)FVIL.ImageType.RGB32;
			// An RGB image is written once through SetPixelRGB; any other image is written once
			// per channel.
			int chs = rgb ? 1 : (int)NativeMethods.GetChannel(image);
			// Indices past the end of the array use the last density. With densities {10, 20} on a
			// 3-channel image, the channels get 10, 20 and 20.
			Func<int, double> D = i => densities[Math.Min(i, densities.Length - 1)];
			// Built once, before the loops; only RGB images use it.
			Color c = Color.FromArgb(Clamp(D(0)), Clamp(D(1)), Clamp(D(2)));
			for (int ch = 0; ch < chs; ch++)
			{
				FVIL.Data.CFviPixelScanner s = NativeMethods.GetPixelScanner(image, ch, new System.Drawing.Rectangle());
				for (int y = 0; y < h; y++)
					for (int x = 0; x < w; x++)
					{
						// The mask is row-major at y * w + x, so it must hold at least w * h
						// entries.
						if (!mask[y * w + x]) continue;
						if (rgb) s.SetPixelRGB(x, y, c);
						else s.SetPixelD64(x, y, D(ch));
					}
			}
			return 0;
		}

		/// <summary>
		/// Rounds to the nearest integer, with halves going to even, then bounds the result to
		/// 0..255. Examples: 300.4 gives 255, -3 gives 0, 12.5 gives 12.
		/// </summary>
		static int Clamp(double v) { return (int)Math.Max(0, Math.Min(255, Math.Round(v))); }

		static bool Size(Data.CFvImage* image, out int w, out int h)
		{
			w = h = 0;
			// A record with no image root gives false, and Points reports HAVE_NOT_IMAGE.
			if (image == null || NativeMethods.GetFIERoot(image) == IntPtr.Zero) return false;
			w = (int)NativeMethods.GetHorzSize(image); h = (int)NativeMethods.GetVertSize(image);
			return true;
		}

		/// <summary>Paints the pixels of the points (rounded); points outside the image are skipped.</summary>
		internal static int Points(Data.CFvImage* image, IList<double[]> pts, double[] densities)
		{
			int w, h;
			if (!Size(image, out w, out h)) return FVIL.ErrorCode.HAVE_NOT_IMAGE;
			var m = new bool[w * h];
			foreach (double[] p in pts)
			{
				// Math.Round sends halves to even, so 2.5 goes to 2 and 3.5 to 4. A point at x =
				// -0.4 rounds to 0 and is kept; at -0.6 it rounds to -1 and is dropped. A
				// duplicate point only sets the same flag again.
				int x = (int)Math.Round(p[0]), y = (int)Math.Round(p[1]);
				if (x >= 0 && y >= 0 && x < w && y < h) m[y * w + x] = true;
			}
			// An empty point list gives an all-false mask: the densities are still validated, but
			// no pixel changes.
			return Mask(image, m, densities);
		}

		internal static List<double[]> Vertices(Data.CFvPolyline* poly)
		{
			var p = new List<double[]>();
			for (int i = 0; i < poly->Count; i++) p.Add(new[] { poly->Points[i].X, poly->Points[i].Y });
			return p;
		}

		internal static double[] Densities(double density)
		{
			// Sixteen copies of the one density, so every channel gets it; Mask's index clamp
			// covers any channel past the sixteenth.
			var d = new double[16];
			for (int i = 0; i < d.Length; i++) d[i] = density;
			return d;
		}
	}
}

/// <summary>Thunks of Paint.Function: curves and polygons through polyline records.</summary>
internal static unsafe partial class FviCLmaster
{
	/// <summary>An open curve through the polyline's points by the curve mode (0 B-spline, 1 Bezier, 2 Catmull-Rom, 99 polygonal).</summary>
	internal static int FviFvColor_DrawCurve_CFvImage_CFvPolyline_double_int(FVCL.Data.CFvImage* image, FVCL.Data.CFvPolyline* polyline, double density, int curve_mode)
	{
		if (image == null || polyline == null) return FVIL.ErrorCode.INVALID_PARAMETER;
		int st = FVCL.Paint.CFvPaintFigure.CheckImage(image);
		if (st != 0) return st;
		FVCL.Paint.CFvPaintPolyline rec = default(FVCL.Paint.CFvPaintPolyline);
		// SetCurveMode returns false for an unknown mode, and the thunk returns INVALID_PARAMETER.
		if (!rec.SetCurveMode(curve_mode)) return FVIL.ErrorCode.INVALID_PARAMETER;
		List<double[]> p = FVCL.Paint.Painter.Vertices(polyline);
		// Fewer vertices than the mode requires gives NOT_ENOUGH, before any sampling.
		if (p.Count < rec.GetCurveRequireCount()) return FVIL.ErrorCode.NOT_ENOUGH;
		// The curve is sampled as open (false); joining neighbouring samples then gives n - 1
		// segments for n samples.
		List<double[]> c = FVCL.Paint.Raster.Curve(p, curve_mode, false);
		var segs = new List<double[]>();
		for (int i = 0; i + 1 < c.Count; i++) segs.Add(new[] { c[i][0], c[i][1], c[i + 1][0], c[i + 1][1] });
		int w = (int)NativeMethods.GetHorzSize(image), h = (int)NativeMethods.GetVertSize(image);
		return FVCL.Paint.Painter.Mask(image, FVCL.Paint.Raster.Segments(w, h, segs), FVCL.Paint.Painter.Densities(density));
	}

	/// <summary>The polygon of the polyline's vertices: outline (0), inside (1) or outside (2).</summary>
	internal static int FviFvColor_DrawPolygon_CFvImage_CFvPolyline_double_int(FVCL.Data.CFvImage* image, FVCL.Data.CFvPolyline* polyline, double density, int fill_mode)
	{
		if (image == null || polyline == null) return FVIL.ErrorCode.INVALID_PARAMETER;
		int st = FVCL.Paint.CFvPaintFigure.CheckImage(image);
		if (st != 0) return st;
		// Only the fill modes 0 (outline), 1 (inside) and 2 (outside) pass.
		if (fill_mode < 0 || fill_mode > 2) return FVIL.ErrorCode.INVALID_PARAMETER;
		List<double[]> p = FVCL.Paint.Painter.Vertices(polyline);
		if (p.Count < 3) return FVIL.ErrorCode.NOT_ENOUGH;
		int w = (int)NativeMethods.GetHorzSize(image), h = (int)NativeMethods.GetVertSize(image);
		bool[] m;
		if (fill_mode == 0)
		{
			var segs = new List<double[]>();
			// The modulo joins the last vertex back to the first, so 4 vertices give 4 edges, the
			// last one running from p[3] to p[0].
			for (int i = 0; i < p.Count; i++) { double[] a = p[i], b = p[(i + 1) % p.Count]; segs.Add(new[] { a[0], a[1], b[0], b[1] }); }
			m = FVCL.Paint.Raster.Segments(w, h, segs);
		}
		else m = FVCL.Paint.Raster.Area(w, h, (x, y) => FVCL.Paint.Raster.InPolygon(p, x, y), fill_mode);
		return FVCL.Paint.Painter.Mask(image, m, FVCL.Paint.Painter.Densities(density));
	}
}
