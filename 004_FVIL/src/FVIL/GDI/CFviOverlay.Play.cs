using System;
using System.Drawing;
using FVIL.Data;

namespace FVIL.GDI
{
	/// <summary>Drawing and coordinate conversion of an overlay, from the display state copied into it.</summary>
	public partial class CFviOverlay
	{
		public CFviOverlay() : this(FVCL.Record.New<FVCL.GDI.CFvOverlay>()) { }

		public CFviOverlay(bool active, bool enable, bool scaling, ScalingMode scaling_mode) : this()
		{
			Active = active;
			Enable = enable;
			Scaling = scaling;
			ScalingMode = scaling_mode;
		}

		/// <summary>Device position of image point (0,0).</summary>
		internal PointF _Origin()
		{
			Rectangle view = DisplayRect;
			return FVCL.GDI.ViewMap.Origin(view, ControlPoint.X, ControlPoint.Y, ImageSize, Magnification);
		}

		/// <summary>Device point to image point.</summary>
		public virtual CFviPoint DPtoIP(Point point, ScalingMode mode)
		{
			PointF p = FVCL.GDI.ViewMap.DPtoIP(_Origin(), Magnification, point.X, point.Y, mode != ScalingMode.TopLeft);
			return new CFviPoint(p.X, p.Y);
		}

		/// <summary>Image point to device point.</summary>
		public virtual Point IPtoDP(CFviPoint point, ScalingMode mode)
		{
			PointF p = FVCL.GDI.ViewMap.IPtoDP(_Origin(), Magnification, point.X, point.Y, mode != ScalingMode.TopLeft);
			return new Point((int)System.Math.Floor(p.X + 0.5), (int)System.Math.Floor(p.Y + 0.5));
		}

		/// <summary>Device rectangle where the image is shown (image area within the display rectangle).</summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public virtual CFviRectangle EffectiveRect
		{
			get
			{
				Rectangle view = DisplayRect;
				PointF org = _Origin();
				double mag = Magnification;
				double l = System.Math.Max(view.Left, org.X), t = System.Math.Max(view.Top, org.Y);
				double r = System.Math.Min(view.Right, org.X + ImageSize.Width * mag);
				double b = System.Math.Min(view.Bottom, org.Y + ImageSize.Height * mag);
				if (r < l) r = l;
				if (b < t) b = t;
				return new CFviRectangle(l, t, r, b);
			}
		}

		/// <summary>Part of the image shown, in image coordinates.</summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public virtual CFviRectangle VisibleRect
		{
			get
			{
				CFviRectangle e = EffectiveRect;
				PointF org = _Origin();
				double mag = Magnification;
				return new CFviRectangle((e.St.X - org.X) / mag, (e.St.Y - org.Y) / mag, (e.Ed.X - org.X) / mag, (e.Ed.Y - org.Y) / mag);
			}
		}

		/// <summary>
		/// Draws the enabled figures. With Scaling, figure coordinates are image coordinates
		/// (ScalingMode says whether they name pixel corners or centres); without, device
		/// coordinates. Returns the number of figures drawn.
		/// </summary>
		public virtual int Play(IntPtr hdc, Rectangle region)
		{
			double mag = 1.0;
			PointF org = PointF.Empty;
			if (Scaling)
			{
				mag = Magnification;
				org = _Origin();
				if (ScalingMode != ScalingMode.TopLeft)
					org = new PointF((float)(org.X + 0.5 * mag - 0.5), (float)(org.Y + 0.5 * mag - 0.5));
			}
			int count = 0;
			using (FVCL.GDI.DeviceContext.Set(hdc, org, region))
			{
				foreach (CFviGdiFigure figure in Figures.ToArray())
				{
					if (object.ReferenceEquals(figure, null) || !figure.Enable) continue;
					figure.Play(hdc, mag);
					count++;
				}
			}
			return count;
		}
	}
}
