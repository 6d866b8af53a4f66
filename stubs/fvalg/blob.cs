// Stand-in for the fvalg native library (fvalgmt.dll): blob analysis (labelling of both colours
// with dual connectivity, parent/child tree, features, boundary and convex hull). Written in C#;
// the computation is done here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace braderio
{
	public static unsafe partial class api
	{
		/// <summary>One labelled region: colour, its runs, moments and tree links.</summary>
		internal sealed class mblob
		{
			public int color, parent = -1, xmin = int.MaxValue, ymin = int.MaxValue, xmax = int.MinValue, ymax = int.MinValue;
			public double area, sx, sy, sxx, syy, sxy;
			public List<int> children = new List<int>();
			public List<F_RUNLENGTH> runs = new List<F_RUNLENGTH>();
			public int xAtYmin = int.MaxValue, xAtYmax = int.MinValue, yAtXmin = int.MinValue, yAtXmax = int.MaxValue;
		}

		/// <summary>A blob analysis result (the object a result handle stands for).</summary>
		internal sealed class mblobs
		{
			public List<mblob> blobs = new List<mblob>();
			public int neighborhood, width, height, refs = 1;
		}

		internal static mblobs measure_of(FHANDLE h)
		{
			IntPtr p = h;
			if (p == IntPtr.Zero) return null;
			try { return GCHandle.FromIntPtr(p).Target as mblobs; } catch (InvalidOperationException) { return null; }
		}

		/// <summary>Releases one holder of a blob analysis result; the last one frees it.</summary>
		public static int fnFIE_measure_free_result(FHANDLE h)
		{
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (--r.refs == 0) GCHandle.FromIntPtr(h).Free();
			return 0;
		}

		/// <summary>Adds a holder of a blob analysis result.</summary>
		public static int fnFIE_measure_add_ref(FHANDLE h)
		{
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			r.refs++;
			return 0;
		}

		/// <summary>
		/// Labels one channel of a BIN or UC8 image (non-zero = white). Objects of color (0
		/// black, 1 white) connect by neighborhood (4 or 8), the other colour by the dual one.
		/// Blob 0 is the background around the image; every other blob's parent is the blob
		/// that encloses it. Runs, blobs and rows are counted against maxRuns, maxBlobs and
		/// maxRows (0: no limit); on overflow the result keeps what fits when keep is set, is
		/// empty otherwise, and the overflow code is returned with it.
		/// </summary>
		public static int fnFIE_measure_blob(FHANDLE himg, int ch, int color, int neighborhood, int maxRuns, int maxBlobs, int maxRows, int keep, out FHANDLE result)
		{
			result = new FHANDLE(IntPtr.Zero);
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (img->type != (int)f_imgtype.F_IMG_BIN && img->type != (int)f_imgtype.F_IMG_UC8) return (int)f_err.F_ERR_INVALID_IMAGE;
			if (ch < 0 || ch >= img->channels || (color != 0 && color != 1) || (neighborhood != 4 && neighborhood != 8) || maxRuns < 0 || maxBlobs < 0 || maxRows < 0)
				return (int)f_err.F_ERR_INVALID_PARAM;
			mplane p = new mplane(himg, ch);
			int w = p.width + 2, h = p.height + 2;
			// padded label image: a frame of background (the colour that is not the object)
			int bg = 1 - color;
			byte[] v = new byte[w * h];
			for (int i = 0; i < v.Length; i++) v[i] = (byte)bg;
			for (int y = 0; y < p.height; y++)
				for (int x = 0; x < p.width; x++)
					v[(y + 1) * w + x + 1] = (byte)(p.Get(x, y) != 0 ? 1 : 0);
			int[] lab = new int[w * h];
			int[] uf = new int[16];
			int nl = 0;
			Func<int, int> find = null;
			find = a => { while (uf[a] != a) { uf[a] = uf[uf[a]]; a = uf[a]; } return a; };
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int i = y * w + x, c = v[i];
					bool eight = (c == color) == (neighborhood == 8);
					int l = 0;
					for (int k = 0; k < (eight ? 4 : 2); k++)
					{
						// left, up, then up-left and up-right for 8-connection
						int ox = k == 0 ? -1 : k == 1 ? 0 : k == 2 ? -1 : 1, oy = k == 0 ? 0 : -1;
						int nx = x + ox, ny = y + oy;
						if (nx < 0 || ny < 0 || nx >= w) continue;
						int j = ny * w + nx;
						if (v[j] != c) continue;
						int lj = find(lab[j]);
						if (l == 0) l = lj;
						else if (lj != l) { int a = Math.Min(l, lj), b = Math.Max(l, lj); uf[b] = a; l = a; }
					}
					if (l == 0)
					{
						nl++;
						if (nl >= uf.Length) Array.Resize(ref uf, uf.Length * 2);
						uf[nl] = nl; l = nl;
					}
					lab[i] = l;
				}
			// final labels in raster order of first pixel; label of (0,0) is the background blob 0
			int[] map = new int[nl + 1];
			for (int i = 0; i <= nl; i++) map[i] = -1;
			var res = new mblobs { neighborhood = neighborhood, width = p.width, height = p.height };
			int status = 0, runs = 0;
			bool full = false;
			for (int y = 0; y < h; y++)
			{
				int x = 0;
				while (x < w)
				{
					int l = find(lab[y * w + x]), xs = x;
					while (x + 1 < w && find(lab[y * w + x + 1]) == l) x++;
					int xe = x;
					x++;
					if (map[l] < 0)
					{
						if (maxBlobs > 0 && res.blobs.Count >= maxBlobs + 1) { status = (int)f_err.F_ERR_MEASURE_BLOB_OVERFLOW; full = true; continue; }
						map[l] = res.blobs.Count;
						var nb = new mblob { color = v[y * w + xs] };
						// parent: the blob left of the first pixel (the frame has none)
						if (res.blobs.Count > 0) nb.parent = xs > 0 ? map[find(lab[y * w + xs - 1])] : 0;
						res.blobs.Add(nb);
						if (nb.parent >= 0) res.blobs[nb.parent].children.Add(res.blobs.Count - 1);
					}
					int b = map[l];
					if (b < 0) continue;
					// coordinates of the image; the frame is not counted
					int iy = y - 1, ixs = Math.Max(xs - 1, 0), ixe = Math.Min(xe - 1, p.width - 1);
					if (iy < 0 || iy >= p.height || ixs > ixe) continue;
					if (maxRuns > 0 && runs >= maxRuns) { status = (int)f_err.F_ERR_MEASURE_RUN_OVERFLOW; full = true; continue; }
					runs++;
					mblob m = res.blobs[b];
					m.runs.Add(F_RUNLENGTH.init(ixs, ixe, iy));
					double n = ixe - ixs + 1, s1 = (ixs + ixe) * n / 2.0;
					double s2 = (double)ixe * (ixe + 1) * (2 * ixe + 1) / 6.0 - (double)(ixs - 1) * ixs * (2 * ixs - 1) / 6.0;
					m.area += n; m.sx += s1; m.sy += n * iy; m.sxx += s2; m.syy += n * iy * (double)iy; m.sxy += s1 * iy;
					if (iy < m.ymin) { m.ymin = iy; m.xAtYmin = ixs; }
					if (iy > m.ymax) { m.ymax = iy; m.xAtYmax = ixe; }
					if (iy == m.ymax && ixe > m.xAtYmax) m.xAtYmax = ixe;
					if (ixs < m.xmin || (ixs == m.xmin && iy > m.yAtXmin)) { if (ixs < m.xmin) m.yAtXmin = iy; else m.yAtXmin = Math.Max(m.yAtXmin, iy); m.xmin = ixs; }
					if (ixe > m.xmax || (ixe == m.xmax && iy < m.yAtXmax)) { if (ixe > m.xmax) m.yAtXmax = iy; else m.yAtXmax = Math.Min(m.yAtXmax, iy); m.xmax = ixe; }
				}
				if (maxRows > 0 && y >= maxRows + 1 && y < h - 1) { status = (int)f_err.F_ERR_MEASURE_ROW_OVERFLOW; full = true; break; }
			}
			if (full && keep == 0) res.blobs.Clear();
			result = new FHANDLE(GCHandle.ToIntPtr(GCHandle.Alloc(res)));
			return status;
		}

		public static int fnFIE_measure_get_count(FHANDLE h)
		{
			mblobs r = measure_of(h);
			return r == null ? -1 : r.blobs.Count;
		}

		/// <summary>Links of blob no: 0 parent, 1 first child, 2 next sibling, 3 previous sibling; -1 when there is none.</summary>
		public static int fnFIE_measure_get_link(FHANDLE h, int no, int which, out int link)
		{
			link = -1;
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (no < 0 || no >= r.blobs.Count || which < 0 || which > 3) return (int)f_err.F_ERR_INVALID_PARAM;
			mblob b = r.blobs[no];
			if (which == 0) link = b.parent;
			else if (which == 1) link = b.children.Count > 0 ? b.children[0] : -1;
			else if (b.parent >= 0)
			{
				List<int> sib = r.blobs[b.parent].children;
				int k = sib.IndexOf(no) + (which == 2 ? 1 : -1);
				link = k >= 0 && k < sib.Count ? sib[k] : -1;
			}
			return link < 0 ? (int)f_err.F_ERR_NODATA : 0;
		}

		/// <summary>A feature (f_measure_feature_type) of blob no.</summary>
		public static int fnFIE_measure_get_feature(FHANDLE h, int no, int feature, out double value)
		{
			value = 0;
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (no < 0 || no >= r.blobs.Count) return (int)f_err.F_ERR_INVALID_PARAM;
			mblob b = r.blobs[no];
			double cx = b.sx / b.area, cy = b.sy / b.area;
			double m20 = b.sxx / b.area - cx * cx, m02 = b.syy / b.area - cy * cy, m11 = b.sxy / b.area - cx * cy;
			double common = Math.Sqrt((m20 - m02) * (m20 - m02) + 4 * m11 * m11);
			switch ((f_measure_feature_type)feature)
			{
				case f_measure_feature_type.F_FEATURE_COLOR: value = b.color; break;
				case f_measure_feature_type.F_FEATURE_XMIN: value = b.xmin; break;
				case f_measure_feature_type.F_FEATURE_YMIN: value = b.ymin; break;
				case f_measure_feature_type.F_FEATURE_XMAX: value = b.xmax; break;
				case f_measure_feature_type.F_FEATURE_YMAX: value = b.ymax; break;
				case f_measure_feature_type.F_FEATURE_XMIN_AT_YMIN: value = b.xAtYmin; break;
				case f_measure_feature_type.F_FEATURE_XMAX_AT_YMAX: value = b.xAtYmax; break;
				case f_measure_feature_type.F_FEATURE_YMIN_AT_XMAX: value = b.yAtXmax; break;
				case f_measure_feature_type.F_FEATURE_YMAX_AT_XMIN: value = b.yAtXmin; break;
				case f_measure_feature_type.F_FEATURE_XDIFF: value = b.xmax - b.xmin + 1; break;
				case f_measure_feature_type.F_FEATURE_YDIFF: value = b.ymax - b.ymin + 1; break;
				case f_measure_feature_type.F_FEATURE_SUMX: value = b.sx; break;
				case f_measure_feature_type.F_FEATURE_SUMY: value = b.sy; break;
				case f_measure_feature_type.F_FEATURE_SUMX2: value = b.sxx; break;
				case f_measure_feature_type.F_FEATURE_SUMY2: value = b.syy; break;
				case f_measure_feature_type.F_FEATURE_SUMXY: value = b.sxy; break;
				case f_measure_feature_type.F_FEATURE_AREA: value = b.area; break;
				case f_measure_feature_type.F_FEATURE_CENTERX: value = cx; break;
				case f_measure_feature_type.F_FEATURE_CENTERY: value = cy; break;
				case f_measure_feature_type.F_FEATURE_RECT1AREA: value = (b.xmax - b.xmin + 1.0) * (b.ymax - b.ymin + 1.0); break;
				case f_measure_feature_type.F_FEATURE_MG20: value = m20 * b.area; break;
				case f_measure_feature_type.F_FEATURE_MG02: value = m02 * b.area; break;
				case f_measure_feature_type.F_FEATURE_MG11: value = m11 * b.area; break;
				// equivalent ellipse: same second moments (semi-axes 2 sqrt(eigenvalue))
				case f_measure_feature_type.F_FEATURE_MAJORAXIS: value = 2 * Math.Sqrt(Math.Max(0, (m20 + m02 + common) / 2)); break;
				case f_measure_feature_type.F_FEATURE_MINORAXIS: value = 2 * Math.Sqrt(Math.Max(0, (m20 + m02 - common) / 2)); break;
				case f_measure_feature_type.F_FEATURE_AXISTHETA: value = 0.5 * Math.Atan2(2 * m11, m20 - m02); break;
				case f_measure_feature_type.F_FEATURE_AXISRATIO:
					{
						double mi = Math.Sqrt(Math.Max(0, (m20 + m02 - common) / 2)), ma = Math.Sqrt(Math.Max(0, (m20 + m02 + common) / 2));
						value = ma > 0 ? mi / ma : 0; break;
					}
				case f_measure_feature_type.F_FEATURE_DIAMETER_EQUIDISK: value = 2 * Math.Sqrt(b.area / Math.PI); break;
				case f_measure_feature_type.F_FEATURE_DIAMETER_EQUICIRCLE: value = measure_perimeter(r, b) / Math.PI; break;
				case f_measure_feature_type.F_FEATURE_PERIM: value = measure_perimeter(r, b); break;
				case f_measure_feature_type.F_FEATURE_CIRCULARITY1: { double pe = measure_perimeter(r, b); value = pe > 0 ? 4 * Math.PI * b.area / (pe * pe) : 0; break; }
				case f_measure_feature_type.F_FEATURE_HOLES: value = b.children.Count; break;
				case f_measure_feature_type.F_FEATURE_HRATIO:
					{
						double ha = 0;
						foreach (int c in b.children) ha += r.blobs[c].area;
						value = ha / (b.area + ha); break;
					}
				case f_measure_feature_type.F_FEATURE_CONVEX_AREA: value = measure_polygon_area(measure_convex(b)); break;
				default: return (int)f_err.F_ERR_UNSUPPORTED;
			}
			return 0;
		}

		/// <summary>Runs of blob no (x start, x end, y).</summary>
		public static int fnFIE_measure_get_runs(FHANDLE h, int no, List<F_RUNLENGTH> runs)
		{
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (no < 0 || no >= r.blobs.Count || runs == null) return (int)f_err.F_ERR_INVALID_PARAM;
			runs.Clear(); runs.AddRange(r.blobs[no].runs);
			return 0;
		}

		/// <summary>
		/// Outer boundary of blob no: its border pixels in tracing order (clockwise on screen),
		/// starting at the first pixel in raster order; connection 4 or 8 (0: the blob's own).
		/// </summary>
		public static int fnFIE_measure_get_boundary(FHANDLE h, int no, int connection, List<PNT_T> points)
		{
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (no <= 0 || no >= r.blobs.Count || points == null || (connection != 0 && connection != 4 && connection != 8)) return (int)f_err.F_ERR_INVALID_PARAM;
			mblob b = r.blobs[no];
			if (connection == 0) connection = (b.color == 1) == (r.neighborhood == 8) ? 8 : 4;
			points.Clear();
			points.AddRange(measure_trace(b, connection));
			return 0;
		}

		/// <summary>Convex hull of the pixel centres of blob no, clockwise on screen.</summary>
		public static int fnFIE_measure_get_convex(FHANDLE h, int no, List<PNT_T> points)
		{
			mblobs r = measure_of(h);
			if (r == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (no <= 0 || no >= r.blobs.Count || points == null) return (int)f_err.F_ERR_INVALID_PARAM;
			points.Clear();
			points.AddRange(measure_convex(r.blobs[no]));
			return 0;
		}

		static bool measure_in(mblob b, HashSet<long> set, int x, int y) { return set.Contains(((long)y << 32) | (uint)x); }

		static HashSet<long> measure_pixels(mblob b)
		{
			var set = new HashSet<long>();
			foreach (F_RUNLENGTH run in b.runs)
				for (int x = run.xs; x <= run.xe; x++) set.Add(((long)run.y << 32) | (uint)x);
			return set;
		}

		/// <summary>Moore-neighbour tracing of the outer border.</summary>
		static List<PNT_T> measure_trace(mblob b, int connection)
		{
			var pts = new List<PNT_T>();
			var set = measure_pixels(b);
			F_RUNLENGTH first = b.runs[0];
			foreach (F_RUNLENGTH run in b.runs) if (run.y < first.y || (run.y == first.y && run.xs < first.xs)) first = run;
			int sx = first.xs, sy = first.y;
			// directions clockwise on screen starting east: E, SE, S, SW, W, NW, N, NE
			int[] dx = { 1, 1, 0, -1, -1, -1, 0, 1 }, dy = { 0, 1, 1, 1, 0, -1, -1, -1 };
			int step = connection == 8 ? 1 : 2;
			int x = sx, y = sy, dir = 6;
			pts.Add(PNT_T.init(x, y));
			for (int guard = 0; guard < 4 * set.Count + 8; guard++)
			{
				// start searching from the direction after backtracking
				int start = (dir + (connection == 8 ? 6 : 5)) % 8;
				if (connection == 4 && start % 2 == 1) start = (start + 1) % 8;
				int found = -1;
				for (int k = 0; k < 8; k += step)
				{
					int d = (start + k) % 8;
					if (measure_in(b, set, x + dx[d], y + dy[d])) { found = d; break; }
				}
				if (found < 0) break;
				x += dx[found]; y += dy[found]; dir = found;
				if (x == sx && y == sy) break;
				pts.Add(PNT_T.init(x, y));
			}
			return pts;
		}

		/// <summary>Length of the outer border: 1 per axis step, sqrt 2 per diagonal step.</summary>
		static double measure_perimeter(mblobs r, mblob b)
		{
			if (b.runs.Count == 0) return 0;
			List<PNT_T> pts = measure_trace(b, (b.color == 1) == (r.neighborhood == 8) ? 8 : 4);
			if (pts.Count == 1) return 0;
			double len = 0;
			for (int i = 0; i < pts.Count; i++)
			{
				PNT_T a = pts[i], c = pts[(i + 1) % pts.Count];
				len += (a.x != c.x && a.y != c.y) ? Math.Sqrt(2) : 1;
			}
			return len;
		}

		/// <summary>Convex hull (monotone chain) of the run end points.</summary>
		static List<PNT_T> measure_convex(mblob b)
		{
			var p = new List<PNT_T>();
			foreach (F_RUNLENGTH run in b.runs) { p.Add(PNT_T.init(run.xs, run.y)); if (run.xe != run.xs) p.Add(PNT_T.init(run.xe, run.y)); }
			p.Sort((u, v) => u.x != v.x ? u.x.CompareTo(v.x) : u.y.CompareTo(v.y));
			if (p.Count < 3) return p;
			var hull = new PNT_T[2 * p.Count];
			int k = 0;
			Func<PNT_T, PNT_T, PNT_T, long> cross = (o, a, c) => (long)(a.x - o.x) * (c.y - o.y) - (long)(a.y - o.y) * (c.x - o.x);
			for (int i = 0; i < p.Count; i++) { while (k >= 2 && cross(hull[k - 2], hull[k - 1], p[i]) <= 0) k--; hull[k++] = p[i]; }
			for (int i = p.Count - 2, t = k + 1; i >= 0; i--) { while (k >= t && cross(hull[k - 2], hull[k - 1], p[i]) <= 0) k--; hull[k++] = p[i]; }
			var res = new List<PNT_T>();
			for (int i = 0; i < k - 1; i++) res.Add(hull[i]);
			return res;
		}

		static double measure_polygon_area(List<PNT_T> p)
		{
			double a = 0;
			for (int i = 0; i < p.Count; i++) { PNT_T u = p[i], v = p[(i + 1) % p.Count]; a += (double)u.x * v.y - (double)v.x * u.y; }
			return Math.Abs(a) / 2;
		}
	}
}
