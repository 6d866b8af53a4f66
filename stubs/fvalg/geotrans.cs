// Stand-in for the fvalg native library (fvalgmt.dll): geometric and polar transforms and the
// matrix estimations they use. Written in C#; the computation is done here.
using System;

namespace braderio
{
	public static unsafe partial class api
	{
		/// <summary>Checks a source/destination pair: both images, same type and channel count.</summary>
		internal static int geo_check(FHANDLE hsrc, FHANDLE hdst)
		{
			FIE_IMG* s = Img(hsrc), d = Img(hdst);
			if (s == null || d == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (s->type != d->type || s->channels != d->channels) return (int)f_err.F_ERR_INVALID_IMAGE;
			return 0;
		}

		/// <summary>Runs f on every channel and sample plane of a pair of images.</summary>
		internal static int geo_each(FHANDLE hsrc, FHANDLE hdst, Func<mplane, mplane, int> f)
		{
			int err = geo_check(hsrc, hdst);
			if (err != 0) return err;
			FIE_IMG* s = Img(hsrc);
			for (int c = 0; c < s->channels; c++)
				for (int k = 0; k < SamplesPerPixel(s->type); k++)
				{
					err = f(new mplane(hsrc, c, k), new mplane(hdst, c, k));
					if (err != 0) return err;
				}
			return 0;
		}

		/// <summary>
		/// Affine or projective transform; matrix is 3x3 row major, source to destination.
		/// </summary>
		public static int fnFIE_geotrans_perspective(FHANDLE hsrc, FHANDLE hdst, double[] matrix, int sampling, int clear)
		{
			if (matrix == null || matrix.Length < 9) return (int)f_err.F_ERR_INVALID_PARAM;
			if (!geo_sampling_ok(sampling)) return (int)f_err.F_ERR_INVALID_PARAM;
			return geo_each(hsrc, hdst, (s, d) => { fixed (double* m = matrix) return geo_transform(s, d, m, sampling, clear != 0); });
		}

		/// <summary>Affine transform: the last matrix row is taken as 0 0 1.</summary>
		public static int fnFIE_geotrans_affine(FHANDLE hsrc, FHANDLE hdst, double[] matrix, int sampling, int clear)
		{
			if (matrix == null || matrix.Length < 6) return (int)f_err.F_ERR_INVALID_PARAM;
			double[] m = { matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5], 0, 0, 1 };
			return fnFIE_geotrans_perspective(hsrc, hdst, m, sampling, clear);
		}

		public static int fnFIE_mirror(FHANDLE hsrc, FHANDLE hdst, int direction)
		{
			return geo_each(hsrc, hdst, (s, d) => geo_mirror(s, d, direction));
		}

		public static int fnFIE_transpose(FHANDLE hsrc, FHANDLE hdst)
		{
			return geo_each(hsrc, hdst, (s, d) => geo_transpose(s, d));
		}

		/// <summary>Warp by a 2-channel map (FLOAT or DOUBLE): channel 0 x, channel 1 y.</summary>
		public static int fnFIE_geotrans_warp(FHANDLE hsrc, FHANDLE hmap, FHANDLE hdst, int sampling, int clear)
		{
			int err = fnFIE_geotrans_warp_check_map(hmap);
			if (err != 0) return err;
			if (!geo_sampling_ok(sampling)) return (int)f_err.F_ERR_INVALID_PARAM;
			mplane mx = new mplane(hmap, 0), my = new mplane(hmap, 1);
			return geo_each(hsrc, hdst, (s, d) => geo_warp(s, mx, my, d, sampling, clear != 0));
		}

		public static int fnFIE_geotrans_warp_check_map(FHANDLE hmap)
		{
			FIE_IMG* m = Img(hmap);
			if (m == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if ((m->type != (int)f_imgtype.F_IMG_DOUBLE && m->type != (int)f_imgtype.F_IMG_FLOAT) || m->channels != 2)
				return (int)f_err.F_ERR_INVALID_IMAGE;
			return 0;
		}

		/// <summary>Polar transform; see geo_polar. Angles in radians.</summary>
		public static int fnFIE_polar_trans(FHANDLE hsrc, FHANDLE hdst, double ox, double oy, double bx, double by,
			double radius, double start, double range, int coord, int invert, int sampling, int clear)
		{
			if (!geo_sampling_ok(sampling)) return (int)f_err.F_ERR_INVALID_PARAM;
			return geo_each(hsrc, hdst, (s, d) => geo_polar(s, d, ox, oy, bx, by, radius, start, range, coord, invert != 0, sampling, clear != 0));
		}

		/// <summary>Estimates a 3x3 matrix from point pairs (affine: 3 or more, perspective: 4 or more).</summary>
		public static int fnFIE_geotrans_estimate_matrix(DPNT_T* from, DPNT_T* to, int num, int perspective, double[] matrix)
		{
			if (from == null || to == null || matrix == null || matrix.Length < 9) return (int)f_err.F_ERR_INVALID_PARAM;
			fixed (double* m = matrix)
				return perspective != 0 ? geo_estimate_perspective((double*)from, (double*)to, num, m) : geo_estimate_affine((double*)from, (double*)to, num, m);
		}

		/// <summary>Maps points through a 3x3 matrix (with projective division when perspective).</summary>
		public static int fnFIE_geotrans_points(double[] matrix, DPNT_T* src, DPNT_T* dst, int num, int perspective)
		{
			if (matrix == null || matrix.Length < 9 || (num > 0 && (src == null || dst == null))) return (int)f_err.F_ERR_INVALID_PARAM;
			fixed (double* m = matrix) return geo_apply_points(m, (double*)src, (double*)dst, num, perspective != 0);
		}

		static bool geo_sampling_ok(int mode)
		{
			return mode == 1 || mode == 2 || mode == 4 || mode == 8 || mode == 16 || mode == 32;
		}

		/// <summary>
		/// Samples plane p at (x, y) (pixel centres on integer coordinates) with an f_sampling_mode.
		/// Returns false when the point lies outside the plane.
		/// </summary>
		internal static bool geo_sample(ref mplane p, double x, double y, int mode, out double v)
		{
			v = 0;
			if (x < -0.5 || y < -0.5 || x > p.width - 0.5 || y > p.height - 0.5) return false;
			if (mode == (int)f_sampling_mode.F_SAMPLING_NN || p.type == (int)f_imgtype.F_IMG_BIN)
			{
				int ix = geo_clamp((int)Math.Floor(x + 0.5), p.width), iy = geo_clamp((int)Math.Floor(y + 0.5), p.height);
				v = p.Get(ix, iy);
				return true;
			}
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			double fx = x - x0, fy = y - y0;
			if (mode == (int)f_sampling_mode.F_SAMPLING_CUBIC || mode == (int)f_sampling_mode.F_SAMPLING_LANCZOS)
			{
				int r = mode == (int)f_sampling_mode.F_SAMPLING_CUBIC ? 2 : 3;
				double s = 0, ws = 0;
				for (int j = -r + 1; j <= r; j++)
				{
					double wy = mode == (int)f_sampling_mode.F_SAMPLING_CUBIC ? geo_cubic(j - fy) : geo_lanczos(j - fy, 3);
					int yy = geo_clamp(y0 + j, p.height);
					for (int i = -r + 1; i <= r; i++)
					{
						double wx = mode == (int)f_sampling_mode.F_SAMPLING_CUBIC ? geo_cubic(i - fx) : geo_lanczos(i - fx, 3);
						s += wx * wy * p.Get(geo_clamp(x0 + i, p.width), yy);
						ws += wx * wy;
					}
				}
				v = ws != 0 ? s / ws : 0;
				return true;
			}
			// Bilinear (also used for the super and adaptive modes).
			int xa = geo_clamp(x0, p.width), xb = geo_clamp(x0 + 1, p.width), ya = geo_clamp(y0, p.height), yb = geo_clamp(y0 + 1, p.height);
			v = (p.Get(xa, ya) * (1 - fx) + p.Get(xb, ya) * fx) * (1 - fy) + (p.Get(xa, yb) * (1 - fx) + p.Get(xb, yb) * fx) * fy;
			return true;
		}

		static int geo_clamp(int i, int n) { return i < 0 ? 0 : (i >= n ? n - 1 : i); }

		static double geo_cubic(double t)
		{
			const double a = -0.5;
			t = Math.Abs(t);
			if (t <= 1) return (a + 2) * t * t * t - (a + 3) * t * t + 1;
			if (t < 2) return a * t * t * t - 5 * a * t * t + 8 * a * t - 4 * a;
			return 0;
		}

		static double geo_lanczos(double t, int a)
		{
			if (t == 0) return 1;
			if (Math.Abs(t) >= a) return 0;
			double pt = Math.PI * t;
			return a * Math.Sin(pt) * Math.Sin(pt / a) / (pt * pt);
		}

		/// <summary>
		/// Projective transform of src into dst: m (3x3, row major) maps source coordinates to
		/// destination coordinates. With clear, destination pixels whose source lies outside are
		/// set to 0; without, they are left as they are.
		/// </summary>
		internal static int geo_transform(mplane src, mplane dst, double* m, int sampling, bool clear)
		{
			double* inv = stackalloc double[9];
			if (!geo_invert3(m, inv)) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
			for (int y = 0; y < dst.height; y++)
				for (int x = 0; x < dst.width; x++)
				{
					double w = inv[6] * x + inv[7] * y + inv[8];
					double v = 0;
					bool ok = w != 0 && geo_sample(ref src, (inv[0] * x + inv[1] * y + inv[2]) / w, (inv[3] * x + inv[4] * y + inv[5]) / w, sampling, out v);
					if (ok) dst.Set(x, y, v);
					else if (clear) dst.Set(x, y, 0);
				}
			return 0;
		}

		/// <summary>Mirror: dir 0 flips left-right, 1 top-bottom, 2 both.</summary>
		internal static int geo_mirror(mplane src, mplane dst, int dir)
		{
			if (dir < 0 || dir > 2) return (int)f_err.F_ERR_INVALID_PARAM;
			for (int y = 0; y < dst.height && y < src.height; y++)
				for (int x = 0; x < dst.width && x < src.width; x++)
				{
					int sx = dir != 1 ? src.width - 1 - x : x, sy = dir != 0 ? src.height - 1 - y : y;
					dst.Set(x, y, src.Get(sx, sy));
				}
			return 0;
		}

		internal static int geo_transpose(mplane src, mplane dst)
		{
			for (int y = 0; y < dst.height && y < src.width; y++)
				for (int x = 0; x < dst.width && x < src.height; x++)
					dst.Set(x, y, src.Get(y, x));
			return 0;
		}

		/// <summary>Warp by a map: mapx/mapy give for each destination pixel its source point.</summary>
		internal static int geo_warp(mplane src, mplane mapx, mplane mapy, mplane dst, int sampling, bool clear)
		{
			for (int y = 0; y < dst.height && y < mapx.height; y++)
				for (int x = 0; x < dst.width && x < mapx.width; x++)
				{
					double v;
					if (geo_sample(ref src, mapx.Get(x, y), mapy.Get(x, y), sampling, out v)) dst.Set(x, y, v);
					else if (clear) dst.Set(x, y, 0);
				}
			return 0;
		}

		/// <summary>
		/// Polar unwrap (or, with invert, the inverse). The band has the angle along one axis and
		/// the radius along the other; coord (1 upper, 2 lower, 3 left, 4 right) says on which side
		/// of the band the inner radius lies. Band pixel (u, v): radius = r0 + across, angle =
		/// start + along * range / n_along (radians). ox, oy: centre in the ring image; bx, by:
		/// origin of the band in the band image.
		/// </summary>
		internal static int geo_polar(mplane src, mplane dst, double ox, double oy, double bx, double by,
			double r0, double start, double range, int coord, bool invert, int sampling, bool clear)
		{
			if (coord < 1 || coord > 4) return (int)f_err.F_ERR_INVALID_PARAM;
			mplane band = invert ? src : dst;
			bool horz = coord == 1 || coord == 2;
			int nAlong = horz ? band.width : band.height, nAcross = horz ? band.height : band.width;
			if (nAlong <= 0 || nAcross <= 0 || range == 0) return (int)f_err.F_ERR_INVALID_PARAM;
			double step = range / nAlong;
			if (!invert)
			{
				for (int v = 0; v < dst.height; v++)
					for (int u = 0; u < dst.width; u++)
					{
						double along, across;
						geo_band_coords(u - bx, v - by, coord, nAcross, out along, out across);
						double q = start + along * step, r = r0 + across, val;
						if (geo_sample(ref src, ox + r * Math.Cos(q), oy + r * Math.Sin(q), sampling, out val)) dst.Set(u, v, val);
						else if (clear) dst.Set(u, v, 0);
					}
				return 0;
			}
			for (int y = 0; y < dst.height; y++)
				for (int x = 0; x < dst.width; x++)
				{
					double dx = x - ox, dy = y - oy, r = Math.Sqrt(dx * dx + dy * dy);
					double q = Math.Atan2(dy, dx) - start, full = 2 * Math.PI;
					if (range > 0) { q %= full; if (q < 0) q += full; }
					else { q %= full; if (q > 0) q -= full; }
					double along = q / step, across = r - r0, u, v, val;
					switch (coord)
					{
						case 1: u = along; v = across; break;
						case 2: u = along; v = nAcross - 1 - across; break;
						case 3: u = across; v = along; break;
						default: u = nAcross - 1 - across; v = along; break;
					}
					if (geo_sample(ref src, u + bx, v + by, sampling, out val)) dst.Set(x, y, val);
					else if (clear) dst.Set(x, y, 0);
				}
			return 0;
		}

		static void geo_band_coords(double u, double v, int coord, int nAcross, out double along, out double across)
		{
			switch (coord)
			{
				case 1: along = u; across = v; break;
				case 2: along = u; across = nAcross - 1 - v; break;
				case 3: along = v; across = u; break;
				default: along = v; across = nAcross - 1 - u; break;
			}
		}

		internal static bool geo_invert3(double* m, double* inv)
		{
			double det = m[0] * (m[4] * m[8] - m[5] * m[7]) - m[1] * (m[3] * m[8] - m[5] * m[6]) + m[2] * (m[3] * m[7] - m[4] * m[6]);
			if (Math.Abs(det) < 1e-300) return false;
			inv[0] = (m[4] * m[8] - m[5] * m[7]) / det;
			inv[1] = (m[2] * m[7] - m[1] * m[8]) / det;
			inv[2] = (m[1] * m[5] - m[2] * m[4]) / det;
			inv[3] = (m[5] * m[6] - m[3] * m[8]) / det;
			inv[4] = (m[0] * m[8] - m[2] * m[6]) / det;
			inv[5] = (m[2] * m[3] - m[0] * m[5]) / det;
			inv[6] = (m[3] * m[7] - m[4] * m[6]) / det;
			inv[7] = (m[1] * m[6] - m[0] * m[7]) / det;
			inv[8] = (m[0] * m[4] - m[1] * m[3]) / det;
			return true;
		}

		/// <summary>
		/// Least-squares affine matrix (3x3, last row 0 0 1) mapping from[i] to to[i]; xy pairs.
		/// Needs at least 3 pairs not on one line.
		/// </summary>
		internal static int geo_estimate_affine(double* from, double* to, int n, double* m)
		{
			if (n < 3) return (int)f_err.F_ERR_INVALID_PARAM;
			double[,] a = new double[3, 3];
			double[] bx = new double[3], by = new double[3];
			double* r = stackalloc double[3];
			for (int i = 0; i < n; i++)
			{
				r[0] = from[2 * i]; r[1] = from[2 * i + 1]; r[2] = 1;
				for (int j = 0; j < 3; j++)
				{
					for (int k = 0; k < 3; k++) a[j, k] += r[j] * r[k];
					bx[j] += r[j] * to[2 * i];
					by[j] += r[j] * to[2 * i + 1];
				}
			}
			double[] px = geo_solve((double[,])a.Clone(), bx), py = geo_solve(a, by);
			if (px == null || py == null) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
			m[0] = px[0]; m[1] = px[1]; m[2] = px[2];
			m[3] = py[0]; m[4] = py[1]; m[5] = py[2];
			m[6] = 0; m[7] = 0; m[8] = 1;
			return 0;
		}

		/// <summary>Least-squares projective matrix (m[8] = 1) from at least 4 point pairs.</summary>
		internal static int geo_estimate_perspective(double* from, double* to, int n, double* m)
		{
			if (n < 4) return (int)f_err.F_ERR_INVALID_PARAM;
			double[,] a = new double[8, 8];
			double[] b = new double[8];
			double* r = stackalloc double[8];
			for (int i = 0; i < n; i++)
			{
				double x = from[2 * i], y = from[2 * i + 1], u = to[2 * i], v = to[2 * i + 1];
				for (int e = 0; e < 2; e++)
				{
					double t;
					if (e == 0) { r[0] = x; r[1] = y; r[2] = 1; r[3] = 0; r[4] = 0; r[5] = 0; r[6] = -x * u; r[7] = -y * u; t = u; }
					else { r[0] = 0; r[1] = 0; r[2] = 0; r[3] = x; r[4] = y; r[5] = 1; r[6] = -x * v; r[7] = -y * v; t = v; }
					for (int j = 0; j < 8; j++)
					{
						for (int k = 0; k < 8; k++) a[j, k] += r[j] * r[k];
						b[j] += r[j] * t;
					}
				}
			}
			double[] p = geo_solve(a, b);
			if (p == null) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
			for (int i = 0; i < 8; i++) m[i] = p[i];
			m[8] = 1;
			return 0;
		}

		/// <summary>Applies a 3x3 matrix to n points (xy pairs), with projective division.</summary>
		internal static int geo_apply_points(double* m, double* src, double* dst, int n, bool perspective)
		{
			for (int i = 0; i < n; i++)
			{
				double x = src[2 * i], y = src[2 * i + 1];
				double w = perspective ? m[6] * x + m[7] * y + m[8] : 1;
				if (w == 0) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
				dst[2 * i] = (m[0] * x + m[1] * y + m[2]) / w;
				dst[2 * i + 1] = (m[3] * x + m[4] * y + m[5]) / w;
			}
			return 0;
		}

		/// <summary>Gaussian elimination with partial pivoting; null when singular.</summary>
		internal static double[] geo_solve(double[,] a, double[] b)
		{
			int n = b.Length;
			b = (double[])b.Clone();
			for (int c = 0; c < n; c++)
			{
				int p = c;
				for (int r = c + 1; r < n; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
				if (Math.Abs(a[p, c]) < 1e-12) return null;
				if (p != c)
				{
					for (int k = 0; k < n; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
					double tb = b[c]; b[c] = b[p]; b[p] = tb;
				}
				for (int r = c + 1; r < n; r++)
				{
					double f = a[r, c] / a[c, c];
					if (f == 0) continue;
					for (int k = c; k < n; k++) a[r, k] -= f * a[c, k];
					b[r] -= f * b[c];
				}
			}
			double[] x = new double[n];
			for (int r = n - 1; r >= 0; r--)
			{
				double s = b[r];
				for (int k = r + 1; k < n; k++) s -= a[r, k] * x[k];
				x[r] = s / a[r, r];
			}
			return x;
		}
	}
}
