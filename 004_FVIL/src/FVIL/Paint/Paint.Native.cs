/*
 * Paint figures (circle, ellipse, rectangle, point, line, segment, polyline) draw themselves
 * through one route. CFviPaintFigure.Draw checks the image, asks the figure's _Mask for a
 * row-major w x h boolean mask, and writes the figure's densities into each covered pixel. Most
 * masks come from Raster.Area, which applies a per-pixel test by fill mode, or from
 * Raster.Segments, which rasterises line segments. FviInterop and FviConvert copy figure fields
 * between the native records and the managed figure objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FVIL.Data;
using FVCL.Paint;

namespace FVIL.Paint
{
	/// <summary>Error codes the paint figures give.</summary>
	internal static class MESSAGE_STRING
	{
		public const int WORNG_PARAMETER = FVIL.ErrorCode.INVALID_PARAMETER;
	}

	public abstract partial class CFviPaintFigure
	{
		/// <summary>Pixels the figure covers in a w x h image for the fill mode (0 outline, 1 inside, 2 outside).</summary>
		internal abstract bool[] _Mask(int w, int h, int fillMode);

		/// <summary>
		/// Paints the figure into the image: each covered pixel takes the density of its channel
		/// (RGB images: densities 0, 1, 2 as red, green, blue).
		/// </summary>
		public virtual unsafe void Draw(CFviImage image)
		{
			const string where = "FVIL::Paint::CFviPaintFigure::Draw";
			// A null image and a failing CheckImage status are both thrown before anything is
			// written.
			if (ReferenceEquals(image, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, where, "image is null");
			int st = CFvPaintFigure.CheckImage(image._fvcl());
			if (st != 0) throw new CFviException(st, where);
			SaveToBody();
			int w = image.HorzSize, h = image.VertSize;
			bool[] m = _Mask(w, h, (int)FillMode);
			bool rgb = image.ImageType == ImageType.RGB24 || image.ImageType == ImageType.RGB32;
			int chs = rgb ? 1 : image.Channel;
			// Reads densities 0 to 2 for every image type, so m_Densities needs at least three
			// entries.
			Color c = Color.FromArgb(Clamp(m_Densities[0]), Clamp(m_Densities[1]), Clamp(m_Densities[2]));
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					if (!m[y * w + x]) continue;
					if (rgb) image.SetPixelRGB(0, x, y, c);
					else for (int ch = 0; ch < chs && ch < m_Densities.Length; ch++) image.SetPixelD64(ch, x, y, m_Densities[ch]);
				}
		}

		static int Clamp(double v) { return (int)System.Math.Max(0, System.Math.Min(255, System.Math.Round(v))); }
	}

	public partial class CFviPaintCircle
	{
		public CFviPaintCircle() : this(FVCL.Record.New<CFvPaintCircle>()) { }

		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviCircle c = Figure;
			// Inclusive squared-distance test, which needs no square root; with radius 5, a pixel
			// at offset (3, 4) is inside.
			return Raster.Area(w, h, (x, y) => (x - c.X) * (x - c.X) + (y - c.Y) * (y - c.Y) <= c.Radius * c.Radius, fillMode);
		}
	}

	public partial class CFviPaintEllipse
	{
		public CFviPaintEllipse() : this(FVCL.Record.New<CFvPaintEllipse>()) { }

		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviEllipse e = Figure;
			double q = e.Angle.Radian, co = System.Math.Cos(q), si = System.Math.Sin(q);
			return Raster.Area(w, h, (x, y) =>
			{
				// Turns the offset by -Angle into the ellipse's axes, then scales it by AxisX and
				// AxisY. At angle 0 with AxisX 10, a pixel 10 to the right of the centre gives u =
				// 1, which lies on the boundary and counts as inside.
				double dx = x - e.X, dy = y - e.Y, u = (co * dx + si * dy) / e.AxisX, v = (-si * dx + co * dy) / e.AxisY;
				return u * u + v * v <= 1;
			}, fillMode);
		}
	}

	public partial class CFviPaintRectangle
	{
		public CFviPaintRectangle() : this(FVCL.Record.New<CFvPaintRectangle>()) { }

		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviRectangle r = Figure;
			double q = r.Angle.Radian, co = System.Math.Cos(q), si = System.Math.Sin(q);
			double cx = r.Center.X, cy = r.Center.Y;
			double x0 = System.Math.Min(r.St.X, r.Ed.X), x1 = System.Math.Max(r.St.X, r.Ed.X), y0 = System.Math.Min(r.St.Y, r.Ed.Y), y1 = System.Math.Max(r.St.Y, r.Ed.Y);
			return Raster.Area(w, h, (x, y) =>
			{
				// back through the rectangle's turn about its centre
				double dx = x - cx, dy = y - cy, u = cx + co * dx + si * dy, v = cy - si * dx + co * dy;
				// Bounds are inclusive, so edge pixels belong to the rectangle.
				return u >= x0 && u <= x1 && v >= y0 && v <= y1;
			}, fillMode);
		}
	}

	public partial class CFviPaintPoint
	{
		public CFviPaintPoint() : this(FVCL.Record.New<CFvPaintPoint>()) { }

		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviPoint p = Figure;
			int px = (int)System.Math.Round(p.X), py = (int)System.Math.Round(p.Y);
			// Fill modes 0 and 1 both become 1, so the point paints its own pixel unless the mode
			// is 2, which paints every other pixel.
			return Raster.Area(w, h, (x, y) => (int)x == px && (int)y == py, fillMode == 2 ? 2 : 1);
		}
	}

	public partial class CFviPaintLine
	{
		public CFviPaintLine() : this(FVCL.Record.New<CFvPaintLine>()) { }

		/// <summary>Outline: the pixels on the line; inside: the side where a x + b y + c &lt;= 0; outside: the other side.</summary>
		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviLine l = Figure;
			double n = System.Math.Sqrt(l.a * l.a + l.b * l.b);
			// When a and b are both zero there is no line, and the mask stays empty.
			if (n == 0) return new bool[w * h];
			// Dividing by n keeps the sign, so only the side of the line decides inside or
			// outside.
			if (fillMode != 0) return Raster.Area(w, h, (x, y) => (l.a * x + l.b * y + l.c) / n <= 0, fillMode);
			var m = new bool[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					m[y * w + x] = System.Math.Abs(l.a * x + l.b * y + l.c) / n <= 0.5;
			return m;
		}
	}

	public partial class CFviPaintLineSegment
	{
		public CFviPaintLineSegment() : this(FVCL.Record.New<CFvPaintLineSegment>()) { }

		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviLineSegment s = Figure;
			return Raster.Segments(w, h, new[] { new[] { s.St.X, s.St.Y, s.Ed.X, s.Ed.Y } });
		}
	}

	public partial class CFviPaintPolyline
	{
		public CFviPaintPolyline() : this(CFvPaintPolyline.New())
		{
			// The figure wraps memory 32 bytes into this object's record. DenyDisposeBody is set
			// because that body belongs to the record.
			m_Figure = new CFviPolyline(new IntPtr((long)Body + 32));
			m_Figure.DenyDisposeBody = true;
		}

		/// <summary>
		/// The curve through the points (by the curve mode); a closed polyline fills by even-odd
		/// rule, an open one paints its line.
		/// </summary>
		internal override bool[] _Mask(int w, int h, int fillMode)
		{
			CFviPolyline f = Figure;
			var p = new List<double[]>();
			foreach (CFviPoint q in f) p.Add(new[] { q.X, q.Y });
			// Too few points for the curve mode gives NOT_ENOUGH, reported under the Draw
			// location.
			if (p.Count < GetCurveRequireCount()) throw new CFviException(FVIL.ErrorCode.NOT_ENOUGH, "FVIL::Paint::CFviPaintPolyline::Draw");
			List<double[]> c = Raster.Curve(p, (int)CurveMode, f.Close);
			// A closed polyline in fill mode 1 or 2 is filled against the sampled curve, not
			// against the raw points.
			if (f.Close && fillMode != 0) return Raster.Area(w, h, (x, y) => Raster.InPolygon(c, x, y), fillMode);
			var segs = new List<double[]>();
			for (int i = 0; i + 1 < c.Count; i++) segs.Add(new[] { c[i][0], c[i][1], c[i + 1][0], c[i + 1][1] });
			// Closes the loop from the last sample back to the first, but only when there are more
			// than two samples.
			if (f.Close && c.Count > 2) segs.Add(new[] { c[c.Count - 1][0], c[c.Count - 1][1], c[0][0], c[0][1] });
			return Raster.Segments(w, h, segs);
		}
	}
}

namespace FVIL
{
	/// <summary>Conversions between the figure records and the managed figures.</summary>
	internal static partial class FviInterop
	{
		internal static unsafe CFviCircle ToManaged(FVCL.Data.CFvCircle* p) { return new CFviCircle(p->Center.X, p->Center.Y, p->Radius); }
		internal static unsafe void ToNative(CFviCircle v, FVCL.Data.CFvCircle* p) { p->Center.X = v.X; p->Center.Y = v.Y; p->Radius = v.Radius; }
	}

	internal static unsafe class FviConvert
	{
		/// <summary>
		/// The radian angle is turned into degrees for the constructor: π/2 gives 90. ToNative
		/// writes Radian directly.
		/// </summary>
		internal static CFviEllipse ToEllipse(FVCL.Data.CFvEllipse* p) { return new CFviEllipse(p->Center.X, p->Center.Y, p->AxisX, p->AxisY, p->Angle.Radian * 180 / System.Math.PI); }
		internal static void ToNative(CFviEllipse v, FVCL.Data.CFvEllipse* p) { p->Center.X = v.X; p->Center.Y = v.Y; p->AxisX = v.AxisX; p->AxisY = v.AxisY; p->Angle.Radian = v.Angle.Radian; }
		internal static CFviLine ToLine(FVCL.Data.CFvLine* p) { return new CFviLine(p->A, p->B, p->C); }
		internal static void ToNative(CFviLine v, FVCL.Data.CFvLine* p) { p->A = v.a; p->B = v.b; p->C = v.c; }
		internal static CFviLineSegment ToLineSegment(FVCL.Data.CFvLineSegment* p) { return new CFviLineSegment(p->St.X, p->St.Y, p->Ed.X, p->Ed.Y); }
		internal static void ToNative(CFviLineSegment v, FVCL.Data.CFvLineSegment* p) { p->St.X = v.SX; p->St.Y = v.SY; p->Ed.X = v.EX; p->Ed.Y = v.EY; }
		internal static CFviRectangle ToRectangle(FVCL.Data.CFvRectangle* p)
		{
			return new CFviRectangle(new CFviPoint(p->St.X, p->St.Y), new CFviPoint(p->Ed.X, p->Ed.Y), CFviAngle.FromRadian(p->Angle.Radian), new CFviPoint(p->Center.X, p->Center.Y));
		}
		internal static void ToNative(CFviRectangle v, FVCL.Data.CFvRectangle* p)
		{
			p->St.X = v.St.X; p->St.Y = v.St.Y; p->Ed.X = v.Ed.X; p->Ed.Y = v.Ed.Y;
			p->Angle.Radian = v.Angle.Radian; p->Center.X = v.Center.X; p->Center.Y = v.Center.Y;
		}
	}
}
