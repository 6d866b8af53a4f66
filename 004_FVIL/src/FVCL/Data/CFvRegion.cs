using Math = System.Math;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using FVIL;
using FVIL.Data;

namespace FVCL.Data
{
	/// <summary>One run of a region: pixels xs..xe of line y.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvRun
	{
		public int xs, xe, y;
	}

	/// <summary>Native half of CFviRegion: a growable array of runs.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvRegion
	{
		public CFvObject Header;
		public CFvRun* Runs;
		public int Count;
		public int Capacity;

		static CFvRegion()
		{
			Record.Register<CFvRegion>(release: body => ModuleFunctions.RegionResize((CFvRegion*)body, 0, true));
		}
	}
}

internal static unsafe partial class NativeMethods
{
	/// <summary>Copies the pixels of src under a region record into dst (see Copy).</summary>
	static bool CopyRegion(FVCL.Data.CFvImage* dst, FVCL.Data.CFvImage* src, IntPtr region, int origin_mode)
	{
		if (!FVCL.Record.Is<FVCL.Data.CFvRegion>(region)) return Fail(dst, 21);
		if (src->Root == IntPtr.Zero) return Fail(dst, ERR_NOT_ALLOCATED);
		FVCL.Data.CFvRegion* rgn = (FVCL.Data.CFvRegion*)region;
		int w = (int)GetHorzSize(src), h = (int)GetVertSize(src), ch = (int)GetChannel(src);
		uint type = GetImageType(src);
		Rectangle box = ModuleFunctions.RegionBounds(rgn);
		int ox = origin_mode == (int)OriginMode.Image ? 0 : box.X, oy = origin_mode == (int)OriginMode.Image ? 0 : box.Y;
		int dw = origin_mode == (int)OriginMode.Image ? w : box.Width, dh = origin_mode == (int)OriginMode.Image ? h : box.Height;
		if (dw < 1 || dh < 1) return Fail(dst, ERR_INVALID_IMAGESIZE);
		if (GetHorzSize(dst) != dw || GetVertSize(dst) != dh || GetChannel(dst) != ch || GetImageType(dst) != type)
			if (!SetSize(dst, dw, dh, type, ch, 0)) return false;
		bool rgb = IsColor((ImageType)type);
		for (int c = 0; c < ch; c++)
		{
			CFviPixelScanner s = GetPixelScanner(src, c, new Rectangle()), d = GetPixelScanner(dst, c, new Rectangle());
			for (int i = 0; i < rgn->Count; i++)
			{
				FVCL.Data.CFvRun r = rgn->Runs[i];
				if (r.y < 0 || r.y >= h) continue;
				for (int x = Math.Max(0, r.xs); x <= Math.Min(w - 1, r.xe); x++)
				{
					if (rgb) d.SetPixelRGB(x - ox, r.y - oy, s.GetPixelRGB(x, r.y));
					else d.SetPixelD64(x - ox, r.y - oy, s.GetPixelD64(x, r.y));
				}
			}
		}
		dst->Depth = src->Depth;
		dst->ImageInfo = src->ImageInfo;
		return true;
	}
}

/// <summary>Thunks of the region records.</summary>
internal static unsafe partial class ModuleFunctions
{
	/// <summary>Sets the number of runs (0 frees them when release is set).</summary>
	internal static bool RegionResize(FVCL.Data.CFvRegion* r, int count, bool release = false)
	{
		if (count < 0) return false;
		if (count == 0 && release)
		{
			if (r->Runs != null) Marshal.FreeHGlobal((IntPtr)r->Runs);
			r->Runs = null; r->Count = 0; r->Capacity = 0;
			return true;
		}
		if (count > r->Capacity)
		{
			int cap = Math.Max(count, r->Capacity * 2);
			r->Runs = (FVCL.Data.CFvRun*)(r->Runs == null ? Marshal.AllocHGlobal(cap * sizeof(FVCL.Data.CFvRun))
				: Marshal.ReAllocHGlobal((IntPtr)r->Runs, (IntPtr)(cap * sizeof(FVCL.Data.CFvRun))));
			r->Capacity = cap;
		}
		r->Count = count;
		return true;
	}

	/// <summary>Bounding box of the runs (empty for no runs).</summary>
	internal static Rectangle RegionBounds(FVCL.Data.CFvRegion* r)
	{
		if (r->Count == 0) return new Rectangle();
		int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
		for (int i = 0; i < r->Count; i++)
		{
			FVCL.Data.CFvRun run = r->Runs[i];
			x0 = Math.Min(x0, run.xs); x1 = Math.Max(x1, run.xe);
			y0 = Math.Min(y0, run.y); y1 = Math.Max(y1, run.y);
		}
		return Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
	}
}
