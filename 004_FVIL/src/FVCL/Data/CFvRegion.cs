/*
 * Region records keep a set of pixels as runs in a native buffer; each run is a horizontal span
 * xs..xe on line y. RegionResize grows that buffer, and the registered release frees it by calling
 * RegionResize with count 0. The set operations, hole filling and boundary tracing all follow one
 * path. RegionBounds gives a box, Mask paints the runs into a bool grid over that box, the grid is
 * changed, and FromMask turns it back into runs through RegionSet. CopyRegion and RegionDraw read
 * or write image pixels run by run and clip each run to the image; CopyRegion also accepts a
 * rectangle record and treats it as one run per line.
 */
using Math = System.Math;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using FVIL;
using FVIL.Data;
using braderio;

namespace FVCL.Data
{
	/// <summary>One run of a region: pixels xs..xe of line y.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvRun
	{
		/// <summary>
		/// Both ends are included, so xs 3 and xe 5 cover three pixels.
		/// </summary>
		public int xs, xe, y;
	}

	/// <summary>Native half of CFviRegion: a growable array of runs.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvRegion
	{
		public CFvObject Header;
		/// <summary>
		/// Unmanaged buffer from AllocHGlobal with room for Capacity runs; only the first Count
		/// runs are in use.
		/// </summary>
		public CFvRun* Runs;
		public int Count;
		public int Capacity;

		static CFvRegion()
		{
			// Resizing to 0 with release set frees the run buffer when the record is released.
			Record.Register<CFvRegion>(release: body => ModuleFunctions.RegionResize((CFvRegion*)body, 0, true));
		}
	}
}

internal static unsafe partial class NativeMethods
{
	/// <summary>Copies the pixels of src under a region or rectangle record into dst (see Copy).</summary>
	static bool CopyRegion(FVCL.Data.CFvImage* dst, FVCL.Data.CFvImage* src, IntPtr region, int origin_mode)
	{
		// The record's registered type decides the shape; any other record fails with code 21.
		bool rect = FVCL.Record.Is<FVCL.Data.CFvRectangle>(region);
		if (!rect && !FVCL.Record.Is<FVCL.Data.CFvRegion>(region)) return Fail(dst, 21);
		if (src->Root == IntPtr.Zero) return Fail(dst, ERR_NOT_ALLOCATED);
		// Both casts are taken up front, but only the one that matches rect is ever read.
		FVCL.Data.CFvRegion* rgn = (FVCL.Data.CFvRegion*)region;
		FVCL.Data.CFvRectangle* rc = (FVCL.Data.CFvRectangle*)region;
		int w = (int)GetHorzSize(src), h = (int)GetVertSize(src), ch = (int)GetChannel(src);
		uint type = GetImageType(src);
		// A rectangle covers St to Ed, both included, one run per line.
		Rectangle box = !rect ? ModuleFunctions.RegionBounds(rgn) : Rectangle.FromLTRB(DoubleToInt(Math.Min(rc->St.X, rc->Ed.X)), DoubleToInt(Math.Min(rc->St.Y, rc->Ed.Y)),
			DoubleToInt(Math.Max(rc->St.X, rc->Ed.X)) + 1, DoubleToInt(Math.Max(rc->St.Y, rc->Ed.Y)) + 1);
		// With OriginMode.Image the output has the source size and pixels keep their places.
		// Otherwise the output has the box size and the box's top-left moves to (0,0). Example: a
		// rectangle from (10,20) to (14,22) gives a 5x3 box, and source pixel (12,21) lands at
		// (2,1).
		int ox = origin_mode == (int)OriginMode.Image ? 0 : box.X, oy = origin_mode == (int)OriginMode.Image ? 0 : box.Y;
		int dw = origin_mode == (int)OriginMode.Image ? w : box.Width, dh = origin_mode == (int)OriginMode.Image ? h : box.Height;
		if (dw < 1 || dh < 1) return Fail(dst, ERR_INVALID_IMAGESIZE);
		// When size, channel count and type already match, dst is reused as it is, so its pixels
		// outside the runs keep their earlier values.
		if (GetHorzSize(dst) != dw || GetVertSize(dst) != dh || GetChannel(dst) != ch || GetImageType(dst) != type)
			if (!SetSize(dst, dw, dh, type, ch, 0)) return false;
		bool rgb = IsColor((ImageType)type);
		for (int c = 0; c < ch; c++)
		{
			CFviPixelScanner s = GetPixelScanner(src, c, new Rectangle()), d = GetPixelScanner(dst, c, new Rectangle());
			// For a rectangle, line i is a run built to span the full box width; for a region, i
			// indexes the stored runs.
			for (int i = 0; i < (rect ? box.Height : rgn->Count); i++)
			{
				FVCL.Data.CFvRun r = rect ? new FVCL.Data.CFvRun { xs = box.X, xe = box.Right - 1, y = box.Y + i } : rgn->Runs[i];
				// Runs on lines outside the source are skipped, and x is clipped to 0..w-1, so
				// parts of the region off the image copy nothing.
				if (r.y < 0 || r.y >= h) continue;
				for (int x = Math.Max(0, r.xs); x <= Math.Min(w - 1, r.xe); x++)
				{
					// The box contains every run, so x-ox and r.y-oy stay inside dst in both
					// origin modes.
					if (rgb) d.SetPixelRGB(x - ox, r.y - oy, s.GetPixelRGB(x, r.y));
					else d.SetPixelD64(x - ox, r.y - oy, s.GetPixelD64(x, r.y));
				}
			}
		}
		// Depth and image info are taken from the source even when dst was reused.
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
		// A negative count fails and leaves the record unchanged.
		if (count < 0) return false;
		// Count 0 without release only sets Count to 0 and keeps the buffer for reuse.
		if (count == 0 && release)
		{
			if (r->Runs != null) Marshal.FreeHGlobal((IntPtr)r->Runs);
			r->Runs = null; r->Count = 0; r->Capacity = 0;
			return true;
		}
		if (count > r->Capacity)
		{
			// Capacity at least doubles: growing from capacity 4 to 5 runs allocates 8, so
			// repeated small growth reallocates rarely.
			int cap = Math.Max(count, r->Capacity * 2);
			r->Runs = (FVCL.Data.CFvRun*)(r->Runs == null ? Marshal.AllocHGlobal(cap * sizeof(FVCL.Data.CFvRun))
				: Marshal.ReAllocHGlobal((IntPtr)r->Runs, (IntPtr)(cap * sizeof(FVCL.Data.CFvRun))));
			r->Capacity = cap;
		}
		// Runs between the old Count and the new one are left as AllocHGlobal or ReAllocHGlobal
		// gave them; RegionSet fills them.
		r->Count = count;
		return true;
	}

	/// <summary>Bounding box of the runs (empty for no runs).</summary>
	internal static Rectangle RegionBounds(FVCL.Data.CFvRegion* r)
	{
		// With no runs the result is an empty Rectangle, which callers test with IsEmpty.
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

	internal static IntPtr NewRegion()
	{
		return FVCL.Record.New<FVCL.Data.CFvRegion>();
	}

	internal static int GetLastErrorCode(FVCL.CFvObject* obj) => obj->ErrorCode;

	internal static uint RegionGetCount(FVCL.Data.CFvRegion* r) => (uint)r->Count;
	/// <summary>
	/// Each call rescans every run to get the bounds.
	/// </summary>
	internal static int RegionGetWidth(FVCL.Data.CFvRegion* r) => RegionBounds(r).Width;
	internal static int RegionGetHeight(FVCL.Data.CFvRegion* r) => RegionBounds(r).Height;

	/// <summary>Replaces the runs with the given ones, sorted by line and start.</summary>
	internal static void RegionSet(FVCL.Data.CFvRegion* r, IList<CFviRunLength> runs)
	{
		// Resizing without release means an empty list keeps the buffer; runs are stored in list
		// order.
		RegionResize(r, runs.Count);
		for (int i = 0; i < runs.Count; i++)
		{
			r->Runs[i].xs = runs[i].XS; r->Runs[i].xe = runs[i].XE; r->Runs[i].y = runs[i].Y;
		}
	}

	internal static CFviRunLength RegionGet(FVCL.Data.CFvRegion* r, int index)
	{
		// index is not checked and must be below Count.
		FVCL.Data.CFvRun run = r->Runs[index];
		return new CFviRunLength(run.xs, run.xe, run.y);
	}

	/// <summary>The region as a mask over its bounding box (box.X, box.Y at [0,0]).</summary>
	static bool[,] Mask(FVCL.Data.CFvRegion* r, Rectangle box)
	{
		// Rows are lines and cells are indexed m[y - box.Y, x - box.X]; every run must lie inside
		// box, or the indexing throws.
		bool[,] m = new bool[box.Height, box.Width];
		for (int i = 0; i < r->Count; i++)
		{
			FVCL.Data.CFvRun run = r->Runs[i];
			for (int x = run.xs; x <= run.xe; x++) m[run.y - box.Y, x - box.X] = true;
		}
		return m;
	}

	/// <summary>Runs of a mask, line by line from the top.</summary>
	static void FromMask(FVCL.Data.CFvRegion* r, bool[,] m, Rectangle box)
	{
		List<CFviRunLength> runs = new List<CFviRunLength>();
		for (int y = 0; y < m.GetLength(0); y++)
			for (int x = 0; x < m.GetLength(1); x++)
			{
				if (!m[y, x]) continue;
				int xs = x;
				while (x + 1 < m.GetLength(1) && m[y, x + 1]) x++;
				runs.Add(new CFviRunLength(xs + box.X, x + box.X, y + box.Y));
			}
		RegionSet(r, runs);
	}

	static int Combine(FVCL.Data.CFvRegion* a, FVCL.Data.CFvRegion* b, FVCL.Data.CFvRegion* dst, Func<bool, bool, bool> op)
	{
		// dst may be a or b, because both masks are built before FromMask writes dst.
		if (a == null || b == null || dst == null) return FVIL.ErrorCode.INVALID_PARAMETER;
		Rectangle ba = RegionBounds(a), bb = RegionBounds(b);
		// An empty box is dropped because Rectangle.Union with it would stretch the result to the
		// origin; if both are empty, dst ends with no runs.
		Rectangle box = ba.IsEmpty ? bb : bb.IsEmpty ? ba : Rectangle.Union(ba, bb);
		bool[,] ma = Mask(a, box), mb = Mask(b, box), m = new bool[box.Height, box.Width];
		for (int y = 0; y < box.Height; y++)
			for (int x = 0; x < box.Width; x++) m[y, x] = op(ma[y, x], mb[y, x]);
		FromMask(dst, m, box);
		return 0;
	}

	internal static int RegionAnd(FVCL.Data.CFvRegion* a, FVCL.Data.CFvRegion* b, FVCL.Data.CFvRegion* dst) => Combine(a, b, dst, (p, q) => p && q);
	internal static int RegionOr(FVCL.Data.CFvRegion* a, FVCL.Data.CFvRegion* b, FVCL.Data.CFvRegion* dst) => Combine(a, b, dst, (p, q) => p || q);
	internal static int RegionXor(FVCL.Data.CFvRegion* a, FVCL.Data.CFvRegion* b, FVCL.Data.CFvRegion* dst) => Combine(a, b, dst, (p, q) => p != q);

	/// <summary>Background pixels of the box that connect (4-way) to its border; the rest are holes.</summary>
	static bool[,] Outside(bool[,] m)
	{
		// Every background cell on the box border is seeded, then the fill spreads 4-way through
		// background; cells it never reaches are enclosed holes.
		int h = m.GetLength(0), w = m.GetLength(1);
		bool[,] o = new bool[h, w];
		Stack<int> todo = new Stack<int>();
		for (int y = 0; y < h; y++) for (int x = 0; x < w; x++)
				if ((x == 0 || y == 0 || x == w - 1 || y == h - 1) && !m[y, x]) { o[y, x] = true; todo.Push(y * w + x); }
		while (todo.Count > 0)
		{
			// Cells are packed as y * w + x on an explicit stack, so a large flood does not deepen
			// the call stack.
			int p = todo.Pop(), py = p / w, px = p % w;
			int[] dx = { 1, -1, 0, 0 }, dy = { 0, 0, 1, -1 };
			for (int k = 0; k < 4; k++)
			{
				int nx = px + dx[k], ny = py + dy[k];
				// A cell is marked when it is pushed, so each cell is pushed at most once.
				if (nx < 0 || ny < 0 || nx >= w || ny >= h || m[ny, nx] || o[ny, nx]) continue;
				o[ny, nx] = true; todo.Push(ny * w + nx);
			}
		}
		return o;
	}

	/// <summary>Fills the holes: background pixels enclosed by the region join it.</summary>
	internal static bool RegionFill(FVCL.Data.CFvRegion* r)
	{
		Rectangle box = RegionBounds(r);
		if (box.IsEmpty) return true;
		bool[,] m = Mask(r, box), o = Outside(m);
		// A cell ends up set if it was in the region or the border fill never reached it. A ring
		// gets its inside filled, while a C shape whose gap reaches the box edge stays as it is.
		for (int y = 0; y < box.Height; y++) for (int x = 0; x < box.Width; x++) m[y, x] = m[y, x] || !o[y, x];
		FromMask(r, m, box);
		return true;
	}

	/// <summary>0 when the image can take a region (allocated), otherwise its error code.</summary>
	internal static int RegionCheckValidity(FVCL.Data.CFvImage* image)
	{
		if (image == null) return FVIL.ErrorCode.INVALID_PARAMETER;
		return image->Root == IntPtr.Zero ? FVIL.ErrorCode.HAVE_NOT_IMAGE : 0;
	}

	/// <summary>Sets the pixels of the region (inside the image) to density in every channel.</summary>
	internal static bool RegionDraw(FVCL.Data.CFvRegion* r, FVCL.Data.CFvImage* image, double density)
	{
		int st = RegionCheckValidity(image);
		if (st != 0) { r->Header.ErrorCode = st; return false; }
		int w = (int)NativeMethods.GetHorzSize(image), h = (int)NativeMethods.GetVertSize(image);
		// Only RGB24 and RGB32 are drawn as grey RGB. For them density is clamped to 0..255 and
		// truncated, so 300.7 gives 255 and 12.9 gives 12; other types get density unclamped.
		bool rgb = NativeMethods.GetImageType(image) == (uint)ImageType.RGB24 || NativeMethods.GetImageType(image) == (uint)ImageType.RGB32;
		int v8 = (int)Math.Max(0, Math.Min(255, density));
		for (int c = 0; c < (int)NativeMethods.GetChannel(image); c++)
		{
			CFviPixelScanner s = NativeMethods.GetPixelScanner(image, c, new Rectangle());
			for (int i = 0; i < r->Count; i++)
			{
				FVCL.Data.CFvRun run = r->Runs[i];
				if (run.y < 0 || run.y >= h) continue;
				for (int x = Math.Max(0, run.xs); x <= Math.Min(w - 1, run.xe); x++)
				{
					if (rgb) s.SetPixelRGB(x, run.y, Color.FromArgb(v8, v8, v8));
					else s.SetPixelD64(x, run.y, density);
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Pixels of the region with a neighbour outside it (4-way, or 8-way when connect8), split into
	/// those next to the outside background and those next to holes; in raster order.
	/// </summary>
	internal static void RegionBoundary(FVCL.Data.CFvRegion* r, bool connect8, List<PNT_T> ext, List<PNT_T> inner)
	{
		Rectangle box = RegionBounds(r);
		if (box.IsEmpty) return;
		// Growing the box by one on each side gives every region pixel all eight neighbours inside
		// the mask, and makes the outer ring background that Outside marks as exterior.
		box.Inflate(1, 1);
		bool[,] m = Mask(r, box), o = Outside(m);
		for (int y = 1; y < box.Height - 1; y++)
			for (int x = 1; x < box.Width - 1; x++)
			{
				if (!m[y, x]) continue;
				bool byOut = false, byHole = false;
				for (int dy = -1; dy <= 1; dy++)
					for (int dx = -1; dx <= 1; dx++)
					{
						// The loop skips the centre, skips diagonals unless connect8 is set, and
						// skips neighbours inside the region. A pixel that touches both kinds of
						// background goes into both lists.
						if ((dx == 0 && dy == 0) || (!connect8 && dx != 0 && dy != 0) || m[y + dy, x + dx]) continue;
						if (o[y + dy, x + dx]) byOut = true; else byHole = true;
					}
				PNT_T p = new PNT_T { x = x + box.X, y = y + box.Y };
				// Either list may be null, and then that kind of point is not collected.
				if (byOut) ext?.Add(p);
				if (byHole && inner != null) inner.Add(p);
			}
	}

	/// <summary>Convex hull (counter-clockwise in image coordinates) of the region's pixels.</summary>
	internal static List<PNT_T> RegionConvex(FVCL.Data.CFvRegion* r)
	{
		// Only the two ends of a run can be hull vertices, so each run adds xs and, when it
		// differs, xe.
		List<PNT_T> pts = new List<PNT_T>();
		for (int i = 0; i < r->Count; i++)
		{
			FVCL.Data.CFvRun run = r->Runs[i];
			pts.Add(new PNT_T { x = run.xs, y = run.y });
			if (run.xe != run.xs) pts.Add(new PNT_T { x = run.xe, y = run.y });
		}
		// Points are sorted by x and then y for the monotone chain. A zero cross product pops, so
		// collinear and repeated points drop out.
		pts.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));
		// Fewer than three points are returned sorted, without a hull pass.
		if (pts.Count < 3) return pts;
		// The cross product is computed in long, so large coordinate differences do not overflow
		// int.
		Func<PNT_T, PNT_T, PNT_T, long> cross = (o, a, b) => (long)(a.x - o.x) * (b.y - o.y) - (long)(a.y - o.y) * (b.x - o.x);
		PNT_T[] hull = new PNT_T[2 * pts.Count];
		int k = 0;
		for (int i = 0; i < pts.Count; i++)
		{
			while (k >= 2 && cross(hull[k - 2], hull[k - 1], pts[i]) <= 0) k--;
			hull[k++] = pts[i];
		}
		for (int i = pts.Count - 2, t = k + 1; i >= 0; i--)
		{
			while (k >= t && cross(hull[k - 2], hull[k - 1], pts[i]) <= 0) k--;
			hull[k++] = pts[i];
		}
		// The closing point repeats the first, so k-1 points are returned. Example: a filled 3x3
		// square at the origin gives (0,0), (2,0), (2,2), (0,2).
		return new List<PNT_T>(hull).GetRange(0, k - 1);
	}

	internal static object ReadXmlAttribute(XmlReader reader, string name, Type type) => Module1.ReadXmlElement(reader, name, type);
	internal static CFviRunLength ReadRunLength(XmlReader reader) => (CFviRunLength)new XmlSerializer(typeof(CFviRunLength)).Deserialize(reader);
	internal static void WriteXmlValue(XmlWriter writer, string name, object value) => Module1.WriteXmlElement(writer, name, value);
	internal static void WriteXmlValue(XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) => Module1.Serialize(writer, value, xs, ns);
}
