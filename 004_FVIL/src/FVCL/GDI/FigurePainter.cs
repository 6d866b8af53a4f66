/*
 * Renders figure objects onto a System.Drawing Graphics at a magnification, and gives their
 * bounds, default position, translation and hit-testing in figure units. Draw dispatches on the
 * figure's runtime type, building a pen from the figure's pen settings and, for some kinds,
 * brushes for native and alpha fills. Clusters recurse into Draw under a translated transform.
 * DrawString writes the magnification it used into the string's native record, and Bounds reads it
 * back to measure text the same way, so a string's box follows its last draw. HitTest and
 * DrawFocusMarks fall back on Bounds for kinds they do not handle directly.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FVIL.Data;
using FVIL.GDI;

namespace FVCL.GDI
{
	using Rectangle = System.Drawing.Rectangle;

	/// <summary>Draws, measures and hit-tests the figure kinds with System.Drawing.</summary>
	internal static class FigurePainter
	{
		/// <summary>
		/// Keeps the RGB channels of c and replaces only its alpha.
		/// </summary>
		internal static Color ToColor(Color c, byte alpha) { return Color.FromArgb(alpha, c.R, c.G, c.B); }

		/// <summary>A pen for a figure pen (null for PenStyle.None). Width 0 draws one pixel.</summary>
		internal static Pen MakePen(CFviGdiPen src)
		{
			// Callers must handle a null pen, since every stroke in Draw is skipped when this
			// returns null.
			if (src.Style == PenStyle.None) return null;
			// A width of 0 is raised to 1, so the thinnest line is one pixel wide; styles not
			// listed below stay solid.
			Pen pen = new Pen(src.Color, System.Math.Max(1u, src.Width));
			switch (src.Style)
			{
				case PenStyle.Dash: pen.DashStyle = DashStyle.Dash; break;
				case PenStyle.Dot: pen.DashStyle = DashStyle.Dot; break;
				case PenStyle.DashDot: pen.DashStyle = DashStyle.DashDot; break;
				case PenStyle.DashDotDot: pen.DashStyle = DashStyle.DashDotDot; break;
			}
			return pen;
		}

		internal static unsafe Brush MakeBrush(CFviGdiFigure f)
		{
			// Reads the figure's native record in place to get its brush and background colour.
			CFvGdiFigure* rec = (CFvGdiFigure*)f.Body.ToPointer();
			return NativeMethodsB.MakeBrush(rec->Brush, (int)f.BkMode, rec->BkColor);
		}

		/// <summary>
		/// Scales a figure point into device units, e.g. (3, 4) at mag 2 becomes (6, 8).
		/// </summary>
		static PointF P(CFviPoint p, double mag) { return new PointF((float)(p.X * mag), (float)(p.Y * mag)); }

		static RectangleF R(CFviPoint a, CFviPoint b, double mag)
		{
			PointF p = P(a, mag), q = P(b, mag);
			// Normalizes the corners so width and height are never negative; for example, St
			// (10,5) and Ed (2,8) give left 2, top 5, right 10, bottom 8.
			return RectangleF.FromLTRB(System.Math.Min(p.X, q.X), System.Math.Min(p.Y, q.Y), System.Math.Max(p.X, q.X), System.Math.Max(p.Y, q.Y));
		}

		static void Fill(Graphics g, Brush extra, Action<Brush> fill)
		{
			// Does nothing when no brush was made; otherwise it fills and then disposes the brush
			// it was handed.
			if (extra != null) { fill(extra); extra.Dispose(); }
		}

		internal static void Draw(CFviGdiFigure f, Graphics g, double mag)
		{
			using (Pen pen = MakePen(f.Pen))
			{
				if (f is CFviGdiLineSegment)
				{
					CFviGdiLineSegment s = (CFviGdiLineSegment)f;
					// A segment has no fill, so with no pen nothing is drawn.
					if (pen != null) g.DrawLine(pen, P(s.St, mag), P(s.Ed, mag));
				}
				else if (f is CFviGdiRectangle)
				{
					CFviGdiRectangle s = (CFviGdiRectangle)f;
					RectangleF r = R(s.St, s.Ed, mag);
					// Paint order is the native brush fill, then the alpha fill colour, then the
					// outline, so the outline stays on top.
					Fill(g, MakeBrush(f), b => g.FillRectangle(b, r));
					if (s.FillEnable)
						using (Brush b = new SolidBrush(ToColor(s.FillColor, s.FillAlpha))) g.FillRectangle(b, r);
					if (pen != null) g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				}
				else if (f is CFviGdiPolyline)
				{
					CFviGdiPolyline s = (CFviGdiPolyline)f;
					int n = s.Count;
					// An empty polyline draws nothing, and the early return also leaves the pen's
					// using block, which disposes it.
					if (n < 1) return;
					PointF[] pts = new PointF[n];
					for (int i = 0; i < n; i++) pts[i] = P(s[i], mag);
					// A filled area needs at least three points.
					if (s.FillEnable && n > 2)
						using (Brush b = new SolidBrush(ToColor(s.FillColor, s.FillAlpha))) g.FillPolygon(b, pts);
					if (pen == null) return;
					// A single point is drawn as a one-pixel square, so it stays visible.
					if (n == 1) g.DrawRectangle(pen, pts[0].X, pts[0].Y, 1, 1);
					else if (s.Close && n > 2) g.DrawPolygon(pen, pts);
					else g.DrawLines(pen, pts);
				}
				else if (f is CFviGdiString)
				{
					DrawString((CFviGdiString)f, g, mag);
				}
				else if (f is CFviGdiPoint)
				{
					CFviGdiPoint s = (CFviGdiPoint)f;
					PointF c = P(new CFviPoint(s.X, s.Y), mag);
					// Marker sizes are at least 1 and are split into half extents around the
					// centre; they are not scaled by mag.
					float w = System.Math.Max(1, s.Size.Width) / 2f, h = System.Math.Max(1, s.Size.Height) / 2f;
					if (pen == null) return;
					switch (s.Style)
					{
						case FigureStyle.Cross:
							g.DrawLine(pen, c.X - w, c.Y, c.X + w, c.Y);
							g.DrawLine(pen, c.X, c.Y - h, c.X, c.Y + h);
							break;
						case FigureStyle.XCross:
							g.DrawLine(pen, c.X - w, c.Y - h, c.X + w, c.Y + h);
							g.DrawLine(pen, c.X - w, c.Y + h, c.X + w, c.Y - h);
							break;
						case FigureStyle.Rectangle:
							g.DrawRectangle(pen, c.X - w, c.Y - h, 2 * w, 2 * h);
							break;
						case FigureStyle.Ellipse:
							g.DrawEllipse(pen, c.X - w, c.Y - h, 2 * w, 2 * h);
							break;
						default:
							// Styles not handled above draw a one-pixel square at the centre.
							g.DrawRectangle(pen, c.X, c.Y, 1, 1);
							break;
					}
				}
				else if (f is CFviGdiEllipse || f is CFviGdiArc)
				{
					bool arc = f is CFviGdiArc;
					CFviPoint c = arc ? ((CFviGdiArc)f).Center : ((CFviGdiEllipse)f).Center;
					double rx = arc ? ((CFviGdiArc)f).AxisX : ((CFviGdiEllipse)f).AxisX;
					double ry = arc ? ((CFviGdiArc)f).AxisY : ((CFviGdiEllipse)f).AxisY;
					RectangleF r = new RectangleF((float)((c.X - rx) * mag), (float)((c.Y - ry) * mag), (float)(2 * rx * mag), (float)(2 * ry * mag));
					// Zero or negative axes give an empty box, so nothing is drawn.
					if (r.Width <= 0 || r.Height <= 0) return;
					double st = arc ? ((CFviGdiArc)f).ArcStAngle.Degree : ((CFviGdiEllipse)f).ArcStAngle.Degree;
					double ed = arc ? ((CFviGdiArc)f).ArcEdAngle.Degree : ((CFviGdiEllipse)f).ArcEdAngle.Degree;
					double sweep = ed - st;
					// For an ellipse, equal start and end angles mean a full turn; an arc with
					// equal angles keeps a zero sweep and its stroke is skipped below.
					if (!arc && sweep == 0) sweep = 360;
					if (!arc)
					{
						var e = (CFviGdiEllipse)f;
						if (e.FillEnable)
							using (Brush b = new SolidBrush(ToColor(e.FillColor, e.FillAlpha))) g.FillPie(b, r.X, r.Y, r.Width, r.Height, (float)st, (float)sweep);
					}
					if (pen == null || sweep == 0) return;
					// Sweeps of a full turn or more are drawn as a whole ellipse instead of an
					// arc.
					if (System.Math.Abs(sweep) >= 360) g.DrawEllipse(pen, r);
					else g.DrawArc(pen, r, (float)st, (float)sweep);
				}
				else if (f is CFviGdiLine)
				{
					// a*x + b*y + c = 0 across the line's size (0,0)-(Width,Height)
					CFviGdiLine s = (CFviGdiLine)f;
					Size size = s.Size;
					double a = s.a, b = s.b, c = s.c;
					// With both coefficients zero the equation names no line.
					if (pen == null || (a == 0 && b == 0)) return;
					PointF p0, p1;
					// The code divides by whichever coefficient is larger in size, so a near-zero
					// divisor is avoided. For example, a=1, b=2, c=-4 with width 10 runs from (0,
					// 2) to (10, -3) at mag 1.
					if (System.Math.Abs(b) >= System.Math.Abs(a))
					{
						p0 = new PointF(0, (float)(-c / b * mag));
						p1 = new PointF((float)(size.Width * mag), (float)((-c - a * size.Width) / b * mag));
					}
					else
					{
						// The line is mostly vertical, so x is solved at the top and bottom edges
						// of the size.
						p0 = new PointF((float)(-c / a * mag), 0);
						p1 = new PointF((float)((-c - b * size.Height) / a * mag), (float)(size.Height * mag));
					}
					g.DrawLine(pen, p0, p1);
				}
				else if (f is CFviGdiAnchor)
				{
					CFviGdiAnchor s = (CFviGdiAnchor)f;
					if (pen == null) return;
					PointF a = P(s.St, mag), b = P(s.Ed, mag);
					g.DrawLine(pen, a, b);
					// Besides the line, the anchor draws a box of at least 2 by 2 around its start
					// point.
					float w = System.Math.Max(2, s.Size.Width) / 2f, h = System.Math.Max(2, s.Size.Height) / 2f;
					g.DrawRectangle(pen, a.X - w, a.Y - h, 2 * w, 2 * h);
				}
				else if (f is CFviGdiPoints)
				{
					CFviGdiPoints s = (CFviGdiPoints)f;
					if (pen == null) return;
					CFviPoint basep = s.BasePosition, size = s.Size;
					float w = (float)System.Math.Max(1, size.X) / 2f, h = (float)System.Math.Max(1, size.Y) / 2f;
					for (int i = 0; i < s.Count; i++)
					{
						// Each stored point is an offset from the base position.
						PointF c = P(s[i] + basep, mag);
						// Cross and Ellipse have their own marks; every other style falls back to
						// a square.
						if (s.Style == FigureStyle.Cross) { g.DrawLine(pen, c.X - w, c.Y, c.X + w, c.Y); g.DrawLine(pen, c.X, c.Y - h, c.X, c.Y + h); }
						else if (s.Style == FigureStyle.Ellipse) g.DrawEllipse(pen, c.X - w, c.Y - h, 2 * w, 2 * h);
						else g.DrawRectangle(pen, c.X - w, c.Y - h, 2 * w, 2 * h);
					}
				}
				else if (f is CFviGdiImage)
				{
					DrawImage((CFviGdiImage)f, g, mag);
				}
				else if (f is CFviGdiCluster)
				{
					CFviGdiCluster s = (CFviGdiCluster)f;
					CFviPoint basep = s.BasePosition;
					// The transform is saved and restored, so the base offset applies only to
					// members, and nested clusters add their offsets.
					GraphicsState state = g.Save();
					g.TranslateTransform((float)(basep.X * mag), (float)(basep.Y * mag));
					foreach (CFviGdiFigure m in s.Figures)
						if (m != null && m.Enable) Draw(m, g, mag);
					g.Restore(state);
				}
				else if (f is CFviGdiCircle)
				{
					CFviGdiCircle s = (CFviGdiCircle)f;
					PointF c = P(s.Center, mag);
					float r = (float)(s.Radius * mag);
					// Same paint order as the rectangle: native brush, alpha fill, then outline.
					Fill(g, MakeBrush(f), b => g.FillEllipse(b, c.X - r, c.Y - r, 2 * r, 2 * r));
					if (s.FillEnable)
						using (Brush b = new SolidBrush(ToColor(s.FillColor, s.FillAlpha))) g.FillEllipse(b, c.X - r, c.Y - r, 2 * r, 2 * r);
					if (pen != null) g.DrawEllipse(pen, c.X - r, c.Y - r, 2 * r, 2 * r);
				}
			}
		}

		static unsafe void DrawImage(CFviGdiImage f, Graphics g, double mag)
		{
			// The image is drawn either from an attached image handle or from the record's own
			// pixel data.
			CFvGdiImage* p = (CFvGdiImage*)f.Body.ToPointer();
			Bitmap bmp = null;
			if (p->Attached != null)
			{
				braderio.FHANDLE h = NativeMethodsB.Handle(p->Attached);
				if (h != IntPtr.Zero)
				{
					CFvDisplay d = default(CFvDisplay);
					d.Image = p->Attached;
					d.PixelMode = (int)FVIL.GDI.PixelMode.Packing;
					// The whole attached image is turned into a bitmap in packed pixel mode.
					bmp = NativeMethodsB.MakeBitmap(&d, h, 0, 0, braderio.api.fnFIE_img_get_width(h), braderio.api.fnFIE_img_get_height(h));
				}
			}
			else bmp = CFvGdiImage.Function.ToBitmap(p);
			// If no bitmap could be made, nothing is drawn.
			if (bmp == null) return;
			using (bmp)
			{
				// Stretch sizes replace the bitmap's size when positive; only with Scaling set is
				// the result multiplied by mag, while the position is always scaled.
				float w = p->StretchWidth > 0 ? p->StretchWidth : bmp.Width;
				float h = p->StretchHeight > 0 ? p->StretchHeight : bmp.Height;
				if (p->Scaling != 0) { w = (float)(w * mag); h = (float)(h * mag); }
				PointF at = P(f.Position, mag);
				// Halftone picks smooth scaling; otherwise pixels are enlarged as blocks.
				g.InterpolationMode = p->Halftone != 0 ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				var attributes = new System.Drawing.Imaging.ImageAttributes();
				if (p->Alpha != 255)
					attributes.SetColorMatrix(new System.Drawing.Imaging.ColorMatrix { Matrix33 = p->Alpha / 255f });
				// The drawn size is truncated to whole pixels.
				g.DrawImage(bmp, new Rectangle((int)at.X, (int)at.Y, (int)w, (int)h), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);
			}
		}

		/// <summary>Grip marks of a selected figure: at its points, or its box's corners and edge middles.</summary>
		internal static void DrawFocusMarks(CFviGdiFigure f, Graphics g, double mag)
		{
			// Segments and polylines get a mark at each vertex; other kinds get eight marks around
			// their bounds.
			var points = new System.Collections.Generic.List<CFviPoint>();
			if (f is CFviGdiLineSegment) { var s = (CFviGdiLineSegment)f; points.Add(s.St); points.Add(s.Ed); }
			else if (f is CFviGdiPolyline) { var s = (CFviGdiPolyline)f; for (int i = 0; i < s.Count; i++) points.Add(s[i]); }
			else
			{
				RectangleF r = Bounds(f);
				float cx = (r.Left + r.Right) / 2, cy = (r.Top + r.Bottom) / 2;
				foreach (float x in new[] { r.Left, cx, r.Right })
					foreach (float y in new[] { r.Top, cy, r.Bottom })
						if (x != cx || y != cy) points.Add(new CFviPoint(x, y));
			}
			CFviFocusMarkParam mark = f.FocusMarkParam;
			// Mark size is in device pixels and does not change with mag.
			float half = System.Math.Max(1, mark.Size) / 2f;
			using (Pen pen = MakePen(mark.Pen))
			using (Brush brush = mark.Brush.Style == FVIL.GDI.BrushStyle.Solid ? new SolidBrush(mark.Brush.Color) : null)
				foreach (CFviPoint p in points)
				{
					PointF c = P(p, mag);
					if (brush != null) g.FillRectangle(brush, c.X - half, c.Y - half, 2 * half, 2 * half);
					if (pen != null) g.DrawRectangle(pen, c.X - half, c.Y - half, 2 * half, 2 * half);
				}
		}

		static Font MakeFont(CFviGdiString s, double mag)
		{
			CFviGdiFont font = s.Font;
			// A negative height is used by its size; a height of 0 falls back to 12 pixels.
			float px = System.Math.Abs(font.Height);
			if (px == 0) px = 12;
			if (s.Scaling) px = (float)(px * mag);
			FontStyle style = FontStyle.Regular;
			// Weights of 600 and above are drawn bold.
			if ((int)font.Weight >= 600) style |= FontStyle.Bold;
			if (font.Italic) style |= FontStyle.Italic;
			if (font.Underline) style |= FontStyle.Underline;
			if (font.StrikeOut) style |= FontStyle.Strikeout;
			string face = font.FaceName;
			try { return new Font(string.IsNullOrEmpty(face) ? FontFamily.GenericSansSerif.Name : face, System.Math.Max(1f, px), style, GraphicsUnit.Pixel); }
			catch (ArgumentException) { return new Font(FontFamily.GenericSansSerif, System.Math.Max(1f, px), style, GraphicsUnit.Pixel); }
		}

		/// <summary>Text box of a string figure placed by its alignment, in device units at mag.</summary>
		static RectangleF TextBox(CFviGdiString s, Graphics g, Font font, double mag)
		{
			// Measured with the typographic format, the same format DrawString uses, so the box
			// matches the drawn text.
			SizeF size = g.MeasureString(s.Text ?? "", font, PointF.Empty, StringFormat.GenericTypographic);
			PointF p = P(s.Position, mag);
			TextAlign a = s.Align;
			float x = p.X, y = p.Y;
			// Center is tested before Right, so it wins when both bits are set. For example, width
			// 40 at x 100 gives x 80.
			if ((a & TextAlign.Center) == TextAlign.Center) x -= size.Width / 2;
			else if ((a & TextAlign.Right) == TextAlign.Right) x -= size.Width;
			// The baseline is taken as 0.8 of the font's line height below the top.
			if ((a & TextAlign.Baseline) == TextAlign.Baseline) y -= font.GetHeight(g) * 0.8f;
			else if ((a & TextAlign.Bottom) == TextAlign.Bottom) y -= size.Height;
			return new RectangleF(x, y, size.Width, size.Height);
		}

		static unsafe void DrawString(CFviGdiString s, Graphics g, double mag)
		{
			((CFvGdiStringW*)s.Body.ToPointer())->Magnification = mag;
			using (Font font = MakeFont(s, mag))
			{
				RectangleF box = TextBox(s, g, font, mag);
				// An opaque background fills the text box before the text is drawn.
				if (s.BkMode == BkMode.Opaque)
					using (Brush b = new SolidBrush(s.BkColor)) g.FillRectangle(b, box);
				using (Brush b = new SolidBrush(s.Color))
					g.DrawString(s.Text ?? "", font, b, box.Location, StringFormat.GenericTypographic);
			}
		}

		/// <summary>
		/// A 1x1 bitmap that gives Bounds a Graphics for measuring text without any display; uses
		/// of it are serialized by the lock below.
		/// </summary>
		static readonly Bitmap s_Measure = new Bitmap(1, 1);

		/// <summary>
		/// Returns the box in figure units (mag 1), which hit-testing and focus marks use.
		/// </summary>
		internal static unsafe RectangleF Bounds(CFviGdiFigure f)
		{
			if (f is CFviGdiLineSegment) { var s = (CFviGdiLineSegment)f; return R(s.St, s.Ed, 1); }
			if (f is CFviGdiRectangle) { var s = (CFviGdiRectangle)f; return R(s.St, s.Ed, 1); }
			if (f is CFviGdiPolyline)
			{
				var s = (CFviGdiPolyline)f;
				if (s.Count == 0) return RectangleF.Empty;
				// Min and max over all vertices; an empty polyline returns an empty rectangle.
				double l = double.MaxValue, t = double.MaxValue, r = double.MinValue, b = double.MinValue;
				for (int i = 0; i < s.Count; i++)
				{
					CFviPoint p = s[i];
					l = System.Math.Min(l, p.X); t = System.Math.Min(t, p.Y); r = System.Math.Max(r, p.X); b = System.Math.Max(b, p.Y);
				}
				return RectangleF.FromLTRB((float)l, (float)t, (float)r, (float)b);
			}
			if (f is CFviGdiString)
			{
				// the text as last drawn, back in figure units
				var s = (CFviGdiString)f;
				float mag = (float)((CFvGdiStringW*)s.Body.ToPointer())->Magnification;
				// Zero, negative or NaN magnification, as before any draw, falls back to 1.
				if (!(mag > 0)) mag = 1;
				lock (s_Measure)
					using (Graphics g = Graphics.FromImage(s_Measure))
					using (Font font = MakeFont(s, mag))
					{
						RectangleF r = TextBox(s, g, font, mag);
						// Divides by the stored mag to return the box in figure units.
						return new RectangleF(r.X / mag, r.Y / mag, r.Width / mag, r.Height / mag);
					}
			}
			if (f is CFviGdiPoint)
			{
				var s = (CFviGdiPoint)f;
				float w = s.Size.Width / 2f, h = s.Size.Height / 2f;
				// Uses the size as given, without the minimum of 1 that Draw applies.
				return new RectangleF((float)s.X - w, (float)s.Y - h, 2 * w, 2 * h);
			}
			if (f is CFviGdiCircle)
			{
				var s = (CFviGdiCircle)f;
				return new RectangleF((float)(s.Center.X - s.Radius), (float)(s.Center.Y - s.Radius), (float)(2 * s.Radius), (float)(2 * s.Radius));
			}
			if (f is CFviGdiEllipse)
			{
				var s = (CFviGdiEllipse)f;
				return new RectangleF((float)(s.Center.X - s.AxisX), (float)(s.Center.Y - s.AxisY), (float)(2 * s.AxisX), (float)(2 * s.AxisY));
			}
			if (f is CFviGdiArc)
			{
				var s = (CFviGdiArc)f;
				return new RectangleF((float)(s.Center.X - s.AxisX), (float)(s.Center.Y - s.AxisY), (float)(2 * s.AxisX), (float)(2 * s.AxisY));
			}
			if (f is CFviGdiAnchor) { var s = (CFviGdiAnchor)f; return R(s.St, s.Ed, 1); }
			if (f is CFviGdiImage)
			{
				var s = (CFviGdiImage)f;
				// Stretch sizes replace the image size when positive.
				float w = s.StretchHorzSize > 0 ? s.StretchHorzSize : s.HorzSize, h = s.StretchVertSize > 0 ? s.StretchVertSize : s.VertSize;
				return new RectangleF((float)s.Position.X, (float)s.Position.Y, w, h);
			}
			CFviPoint pos = f.Position;
			// Kinds not handled above give a zero-size box at their position.
			return new RectangleF((float)pos.X, (float)pos.Y, 0, 0);
		}

		/// <summary>Default position of a figure: its first point or top-left.</summary>
		internal static CFviPoint GetPosition(CFviGdiFigure f)
		{
			// A polyline's position is its first vertex, or the origin when it is empty.
			if (f is CFviGdiPolyline) { var s = (CFviGdiPolyline)f; return s.Count > 0 ? s[0] : new CFviPoint(0, 0); }
			RectangleF r = Bounds(f);
			return new CFviPoint(r.Left, r.Top);
		}

		/// <summary>Moves every point of a figure by d.</summary>
		internal static void Translate(CFviGdiFigure f, CFviPoint d)
		{
			// Only segments, rectangles, polylines and circles are moved; other kinds are left as
			// they are.
			if (f is CFviGdiLineSegment) { var s = (CFviGdiLineSegment)f; s.St = s.St + d; s.Ed = s.Ed + d; }
			else if (f is CFviGdiRectangle) { var s = (CFviGdiRectangle)f; CFviPoint st = s.St, ed = s.Ed; s.St = st + d; s.Ed = ed + d; }
			else if (f is CFviGdiPolyline) { var s = (CFviGdiPolyline)f; for (int i = 0; i < s.Count; i++) s[i] = s[i] + d; }
			else if (f is CFviGdiCircle) { var s = (CFviGdiCircle)f; s.Center = s.Center + d; }
		}

		static double Dist(CFviPoint a, CFviPoint b) { return System.Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)); }

		static double SegDist(CFviPoint p, CFviPoint a, CFviPoint b)
		{
			// Distance from p to the segment ab, found by projecting p onto ab and clamping t to
			// [0,1].
			double dx = b.X - a.X, dy = b.Y - a.Y, l2 = dx * dx + dy * dy;
			// A zero-length segment is treated as the point a.
			if (l2 == 0) return Dist(p, a);
			// For example, a=(0,0), b=(10,0), p=(15,3): t is 1.5, clamped to 1, giving a distance
			// of √34 ≈ 5.83.
			double t = System.Math.Max(0, System.Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l2));
			return Dist(p, new CFviPoint(a.X + t * dx, a.Y + t * dy));
		}

		/// <summary>Edge bits of a rectangle near p, ALL inside, 0 outside.</summary>
		internal static int HitRect(RectangleF r, CFviPoint p, double m)
		{
			// Points outside the rectangle grown by the margin m miss.
			if (p.X < r.Left - m || p.X > r.Right + m || p.Y < r.Top - m || p.Y > r.Bottom + m) return 0;
			RectPosition pos = RectPosition.None;
			// Left is tested before Right and Top before Bottom, so on a box no wider than 2m the
			// nearer-left result is kept.
			if (System.Math.Abs(p.X - r.Left) <= m) pos |= RectPosition.Left;
			else if (System.Math.Abs(p.X - r.Right) <= m) pos |= RectPosition.Right;
			if (System.Math.Abs(p.Y - r.Top) <= m) pos |= RectPosition.Top;
			else if (System.Math.Abs(p.Y - r.Bottom) <= m) pos |= RectPosition.Bottom;
			// With r=(0,0,10,10) and m=2, p=(1,5) gives Left, and p=(5,5) gives ALL.
			return pos == RectPosition.None ? (int)RectPosition.ALL : (int)pos;
		}

		internal static int HitTest(CFviGdiFigure f, CFviPoint p, double m)
		{
			if (f is CFviGdiLineSegment)
			{
				var s = (CFviGdiLineSegment)f;
				// Returns 1 for the start, 2 for the end, -1 for the line body and 0 for a miss;
				// ends are tested first.
				if (Dist(p, s.St) <= m) return 1;
				if (Dist(p, s.Ed) <= m) return 2;
				return SegDist(p, s.St, s.Ed) <= m ? -1 : 0;
			}
			if (f is CFviGdiPolyline)
			{
				var s = (CFviGdiPolyline)f;
				for (int i = 0; i < s.Count; i++)
					if (Dist(p, s[i]) <= m) return i + 1;
				for (int i = 1; i < s.Count; i++)
					if (SegDist(p, s[i - 1], s[i]) <= m) return -1;
				return 0;
			}
			if (f is CFviGdiCircle)
			{
				var s = (CFviGdiCircle)f;
				double d = Dist(p, s.Center);
				// Near the rim within m counts as Right; strictly inside counts as ALL.
				if (System.Math.Abs(d - s.Radius) <= m) return (int)RectPosition.Right;
				return d < s.Radius ? (int)RectPosition.ALL : 0;
			}
			// Other kinds are hit-tested on their bounding box.
			return HitRect(Bounds(f), p, m);
		}
	}
}
