using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FVIL.Data;

namespace FVIL.GDI
{
	using Rectangle = System.Drawing.Rectangle;

	/// <summary>
	/// Drawing, extent and hit-testing of figures (the native figure's virtual members). The
	/// figure's coordinates are multiplied by the magnification and moved by the viewport origin
	/// an overlay set on the device context.
	/// </summary>
	public abstract partial class CFviGdiFigure
	{
		/// <summary>Draws the figure; returns 1 when drawn, 0 when disabled.</summary>
		public virtual int Play(IntPtr hdc, double magnification)
		{
			if (hdc == IntPtr.Zero)
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiFigure::Play", "hdc is null");
			if (!(0.0 < magnification))
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviGdiFigure::Play", string.Format("mag={0} (0<mag)", magnification));
			if (!Enable) return 0;
			FVCL.GDI.DeviceContext dc = FVCL.GDI.DeviceContext.Get(hdc);
			using (Graphics g = Graphics.FromHdc(hdc))
			{
				if (dc != null && dc.Clip.Width > 0 && dc.Clip.Height > 0) g.SetClip(dc.Clip);
				PointF org = dc == null ? PointF.Empty : dc.Origin;
				g.TranslateTransform(org.X, org.Y);
				double deg = Angle.Degree;
				if (deg != 0.0)
				{
					CFviPoint c = Position + Axis;
					g.TranslateTransform((float)(c.X * magnification), (float)(c.Y * magnification));
					g.RotateTransform((float)deg);
					g.TranslateTransform((float)(-c.X * magnification), (float)(-c.Y * magnification));
				}
				FVCL.GDI.FigurePainter.Draw(this, g, magnification);
				if (Select) FVCL.GDI.FigurePainter.DrawFocusMarks(this, g, magnification);
				if (AxisVisible)
				{
					CFviPoint a = Position + Axis;
					using (Pen pen = FVCL.GDI.FigurePainter.MakePen(Pen))
					{
						if (pen != null)
						{
							float x = (float)(a.X * magnification), y = (float)(a.Y * magnification);
							g.DrawLine(pen, x - 4, y, x + 4, y);
							g.DrawLine(pen, x, y - 4, x, y + 4);
						}
					}
				}
			}
			return 1;
		}

		/// <summary>Bounding rectangle of the figure in its own coordinates (before rotation).</summary>
		public virtual CFviRectangle GetClipRect()
		{
			RectangleF r = FVCL.GDI.FigurePainter.Bounds(this);
			return new CFviRectangle(r.Left, r.Top, r.Right, r.Bottom);
		}

		/// <summary>
		/// Which part of the figure is at mouse (within margin): 0 for none. Two-point figures
		/// give 1 (start), 2 (end) or -1 (body); areas give RectPosition edge bits or ALL.
		/// </summary>
		public virtual int CheckFocusMarkPosition(CFviPoint mouse, double margin)
		{
			double deg = Angle.Degree;
			if (deg != 0.0)
				mouse = Math.Rotate(mouse, Position + Axis, CFviAngle.FromDegree(-deg));
			return FVCL.GDI.FigurePainter.HitTest(this, mouse, margin);
		}
	}
}
