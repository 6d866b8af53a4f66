using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

namespace FVCL.Hough
{
	/// <summary>The edge points a Hough tool voted with in its last execution (x, y).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct HoughEdges
	{
		public DPNT_T* Points;
		public int Count;

		/// <summary>Keeps a copy of the points inside [x0,x1] x [y0,y1] (the whole set when the box is empty).</summary>
		internal static void Keep(HoughEdges* e, List<F_DEDGE> edges, Data.CFvRectangle* box)
		{
			Free(e);
			bool all = box == null || box->St.X == box->Ed.X || box->St.Y == box->Ed.Y;
			double x0 = 0, y0 = 0, x1 = 0, y1 = 0;
			if (!all)
			{
				x0 = Math.Min(box->St.X, box->Ed.X); x1 = Math.Max(box->St.X, box->Ed.X);
				y0 = Math.Min(box->St.Y, box->Ed.Y); y1 = Math.Max(box->St.Y, box->Ed.Y);
			}
			var kept = new List<DPNT_T>(edges.Count);
			foreach (F_DEDGE d in edges)
				if (all || (d.x >= x0 && d.x <= x1 && d.y >= y0 && d.y <= y1)) kept.Add(DPNT_T.init(d.x, d.y));
			if (kept.Count == 0) return;
			e->Points = (DPNT_T*)Marshal.AllocHGlobal(kept.Count * sizeof(DPNT_T));
			for (int i = 0; i < kept.Count; i++) e->Points[i] = kept[i];
			e->Count = kept.Count;
		}

		internal static void Free(HoughEdges* e)
		{
			if (e->Points != null) Marshal.FreeHGlobal((IntPtr)e->Points);
			e->Points = null; e->Count = 0;
		}
	}
}
