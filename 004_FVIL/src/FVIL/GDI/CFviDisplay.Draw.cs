using System;
using System.Drawing;
using FVIL.Data;

namespace FVIL.GDI
{
	/// <summary>Drawing and coordinate conversion of the display.</summary>
	public sealed partial class CFviDisplay
	{
		public CFviDisplay() : this(FVCL.Record.New<FVCL.GDI.CFvDisplay>()) { }

		/// <summary>Device position of image point (0,0).</summary>
		internal unsafe PointF _Origin()
		{
			FVCL.GDI.CFvDisplay* d = _fvcl();
			RectangleF view = RectangleF.FromLTRB((float)d->Info.Left, (float)d->Info.Top, (float)d->Info.Right, (float)d->Info.Bottom);
			return FVCL.GDI.ViewMap.Origin(view, d->Control.X, d->Control.Y, new Size(d->ImageWidth, d->ImageHeight), d->Magnification);
		}

		/// <summary>Device point to image point.</summary>
		public CFviPoint DPtoIP(Point point, ScalingMode mode)
		{
			PointF p = FVCL.GDI.ViewMap.DPtoIP(_Origin(), Magnification, point.X, point.Y, mode != ScalingMode.TopLeft);
			return new CFviPoint(p.X, p.Y);
		}

		/// <summary>Image point to device point.</summary>
		public Point IPtoDP(CFviPoint point, ScalingMode mode)
		{
			PointF p = FVCL.GDI.ViewMap.IPtoDP(_Origin(), Magnification, point.X, point.Y, mode != ScalingMode.TopLeft);
			return new Point((int)System.Math.Floor(p.X + 0.5), (int)System.Math.Floor(p.Y + 0.5));
		}

		/// <summary>Part of the image shown in the display rectangle, in image coordinates.</summary>
		public CFviRectangle VisibleRect
		{
			get
			{
				Rectangle view = DisplayRect;
				double mag = Magnification;
				PointF org = _Origin();
				Size size = ImageSize;
				double sx = System.Math.Max(0.0, (view.Left - org.X) / mag);
				double sy = System.Math.Max(0.0, (view.Top - org.Y) / mag);
				double ex = System.Math.Min(size.Width, (view.Right - org.X) / mag);
				double ey = System.Math.Min(size.Height, (view.Bottom - org.Y) / mag);
				return new CFviRectangle(sx, sy, ex, ey);
			}
		}

		/// <summary>
		/// Paints the background, the attached image and the overlays (the display's own list,
		/// then grid, processing area, pattern registration, pattern modification and A-scope).
		/// </summary>
		public unsafe void Draw(IntPtr hdc)
		{
			if (hdc == IntPtr.Zero)
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::Draw", "hdc is null");
			SaveToBody();
			NativeMethodsB.FvlDisplay_Draw(Body.ToPointer(), hdc);
			Rectangle region = DisplayRect;
			foreach (CFviOverlay overlay in Overlays.ToArray())
				_PlayOverlay(overlay, hdc, region);
			_PlayOverlay(m_OverlayGrid, hdc, region);
			_PlayOverlay(m_OverlayProcarea, hdc, region);
			_PlayOverlay(m_OverlayPatternRegist, hdc, region);
			_PlayOverlay(m_OverlayPatternModify, hdc, region);
			_PlayOverlay(m_OverlayAscope, hdc, region);
		}

		void _PlayOverlay(CFviOverlay overlay, IntPtr hdc, Rectangle region)
		{
			if (object.ReferenceEquals(overlay, null)) return;
			overlay.CopyFrom(this);
			overlay.Play(hdc, region);
		}
	}
}
