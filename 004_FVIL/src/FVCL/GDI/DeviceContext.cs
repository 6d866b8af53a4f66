using System;
using System.Collections.Generic;
using System.Drawing;

namespace FVCL.GDI
{
	using Rectangle = System.Drawing.Rectangle;

	/// <summary>
	/// Viewport origin and clip of a device context while an overlay plays its figures (what
	/// SetViewportOrgEx and a clip region do on a Windows DC).
	/// </summary>
	internal sealed class DeviceContext : IDisposable
	{
		[ThreadStatic] static Dictionary<IntPtr, DeviceContext> s_current;

		readonly IntPtr m_Hdc;
		readonly DeviceContext m_Previous;
		internal readonly PointF Origin;
		internal readonly Rectangle Clip;

		DeviceContext(IntPtr hdc, PointF origin, Rectangle clip, DeviceContext previous)
		{
			m_Hdc = hdc; Origin = origin; Clip = clip; m_Previous = previous;
		}

		internal static DeviceContext Set(IntPtr hdc, PointF origin, Rectangle clip)
		{
			if (s_current == null) s_current = new Dictionary<IntPtr, DeviceContext>();
			s_current.TryGetValue(hdc, out DeviceContext previous);
			DeviceContext dc = new DeviceContext(hdc, origin, clip, previous);
			s_current[hdc] = dc;
			return dc;
		}

		/// <summary>State of hdc, or null when none was set.</summary>
		internal static DeviceContext Get(IntPtr hdc)
		{
			if (s_current == null) return null;
			s_current.TryGetValue(hdc, out DeviceContext dc);
			return dc;
		}

		public void Dispose()
		{
			if (m_Previous == null) s_current.Remove(m_Hdc);
			else s_current[m_Hdc] = m_Previous;
		}
	}
}
