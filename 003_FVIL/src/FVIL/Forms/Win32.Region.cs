using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FVIL
{
	/// <summary>
	/// Window regions (the GDI region calls the forms make), written on System.Drawing:
	/// a region handle names a Region kept in this table until a window takes it.
	/// </summary>
	public static partial class Win32
	{
		private static readonly Dictionary<IntPtr, System.Drawing.Region> m_Regions = new Dictionary<IntPtr, System.Drawing.Region>();
		private static long m_RegionNext = 0x10000;

		/// <summary>
		/// A rectangle from (left, top) to (right, bottom) with corners of an ellipse w by h.
		/// </summary>
		public static IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int w, int h)
		{
			var path = new GraphicsPath();
			int r = right - w, b = bottom - h;
			path.AddArc(left, top, w, h, 180, 90);
			path.AddArc(r, top, w, h, 270, 90);
			path.AddArc(r, b, w, h, 0, 90);
			path.AddArc(left, b, w, h, 90, 90);
			path.CloseFigure();
			lock (m_Regions)
			{
				IntPtr handle = new IntPtr(m_RegionNext++);
				m_Regions.Add(handle, new System.Drawing.Region(path));
				return handle;
			}
		}

		/// <summary>
		/// Gives the region to the window; the window owns it afterwards. Returns 0 on failure.
		/// </summary>
		public static int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw)
		{
			System.Drawing.Region region;
			lock (m_Regions)
			{
				if (!m_Regions.TryGetValue(hRgn, out region)) return 0;
				m_Regions.Remove(hRgn);
			}
			Control control = Control.FromHandle(hWnd);
			if (control == null) return 0;
			control.Region = region;
			if (bRedraw) control.Invalidate();
			return 1;
		}
	}
}
