// Stand-in for the fvalg native library (fvalgmt.dll): 1-D edge measurement along a line and 2-D
// Sobel edge extraction. Written in C#; the computation is done here.
using System;
using System.Collections.Generic;

namespace braderio
{
	public static unsafe partial class api
	{
		/// <summary>
		/// Grey profile along the segment (x0,y0)-(x1,y1) of one channel, one sample every step
		/// pixels of length (bilinear), each the mean over width samples across the line. Returns
		/// the sample count in n (at most profile.Length).
		/// </summary>
		public static int fnFIE_edge1d_profile(FHANDLE himg, int ch, double x0, double y0, double x1, double y1, int width, double step, double[] profile, out int n)
		{
			n = 0;
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (ch < 0 || ch >= img->channels || width < 1 || !(step > 0) || profile == null) return (int)f_err.F_ERR_INVALID_PARAM;
			double dx = x1 - x0, dy = y1 - y0, len = Math.Sqrt(dx * dx + dy * dy);
			if (len < 1) return (int)f_err.F_ERR_INVALID_PARAM;
			double ux = dx / len, uy = dy / len;
			int count = Math.Min(profile.Length, (int)Math.Floor(len / step) + 1);
			mplane p = new mplane(himg, ch);
			for (int i = 0; i < count; i++)
			{
				double s = 0; int m = 0;
				for (int k = 0; k < width; k++)
				{
					double o = k - (width - 1) / 2.0, v;
					if (geo_sample(ref p, x0 + ux * i * step - uy * o, y0 + uy * i * step + ux * o, (int)f_sampling_mode.F_SAMPLING_BILINEAR, out v)) { s += v; m++; }
				}
				if (m == 0) return (int)f_err.F_ERR_INVALID_PARAM;
				profile[i] = s / m;
			}
			n = count;
			return 0;
		}

		/// <summary>
		/// Grey profile along the arc of centre (cx, cy) and radius r from angle q0 to q1
		/// (radians), one sample per pixel of arc length (bilinear). Returns the count in n.
		/// </summary>
		public static int fnFIE_edge1d_profile_arc(FHANDLE himg, int ch, double cx, double cy, double r, double q0, double q1, double[] profile, out int n)
		{
			n = 0;
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (ch < 0 || ch >= img->channels || !(r > 0) || profile == null) return (int)f_err.F_ERR_INVALID_PARAM;
			double len = Math.Abs(q1 - q0) * r, dir = q1 >= q0 ? 1 : -1;
			if (len < 1) return (int)f_err.F_ERR_INVALID_PARAM;
			int count = Math.Min(profile.Length, (int)Math.Floor(len) + 1);
			mplane p = new mplane(himg, ch);
			for (int i = 0; i < count; i++)
			{
				double q = q0 + dir * i / r, v;
				if (!geo_sample(ref p, cx + r * Math.Cos(q), cy + r * Math.Sin(q), (int)f_sampling_mode.F_SAMPLING_BILINEAR, out v)) return (int)f_err.F_ERR_INVALID_PARAM;
				profile[i] = v;
			}
			n = count;
			return 0;
		}

		/// <summary>
		/// Edges of a profile: the difference filter d[i] = mean(p[i+pf+1 .. i+pf+pl]) -
		/// mean(p[i-mf-ml .. i-mf-1]); peaks of |d| at least threshold and at least as large as
		/// every |d| within around samples, refined to sub-sample by a parabola. polarity 0 takes
		/// both signs, 1 only rising (d &gt; 0), 2 only falling. Gives position (in samples) and
		/// the signed filter value of each edge, in order along the profile.
		/// </summary>
		public static int fnFIE_edge1d_detect(double[] profile, int n, int mf, int ml, int pf, int pl, double threshold, int polarity, int around,
			List<double> positions, List<double> values)
		{
			if (profile == null || n > profile.Length || mf < 0 || pf < 0 || ml < 1 || pl < 1 || around < 1 || polarity < 0 || polarity > 2 || positions == null || values == null)
				return (int)f_err.F_ERR_INVALID_PARAM;
			positions.Clear(); values.Clear();
			double[] d = new double[n];
			int lo = mf + ml, hi = n - 1 - pf - pl;
			for (int i = lo; i <= hi; i++)
			{
				double a = 0, b = 0;
				for (int k = 1; k <= pl; k++) a += profile[i + pf + k];
				for (int k = 1; k <= ml; k++) b += profile[i - mf - k];
				d[i] = a / pl - b / ml;
			}
			for (int i = lo; i <= hi; i++)
			{
				double m = Math.Abs(d[i]);
				if (m < threshold || m == 0) continue;
				if ((polarity == 1 && d[i] < 0) || (polarity == 2 && d[i] > 0)) continue;
				bool peak = true;
				for (int k = -around; k <= around && peak; k++)
				{
					int j = i + k;
					if (k == 0 || j < lo || j > hi) continue;
					double mj = Math.Abs(d[j]);
					// ties go to the first sample of a plateau
					if (mj > m || (mj == m && k < 0)) peak = false;
				}
				if (!peak) continue;
				double off = 0;
				if (i > lo && i < hi)
				{
					double l = Math.Abs(d[i - 1]), r = Math.Abs(d[i + 1]), den = l - 2 * m + r;
					if (den < 0) off = 0.5 * (l - r) / den;
				}
				positions.Add(i + off);
				values.Add(d[i]);
			}
			return 0;
		}

		/// <summary>
		/// 2-D Sobel edges of one channel: gradient magnitude (Euclidean norm of the Sobel
		/// responses / 8, or with magMode 1 the sum of their absolute values / 8), kept where it
		/// is at least threshold and a maximum over nms samples each way along the gradient;
		/// positions refined along the gradient by a parabola. Each edge is x, y, direction q
		/// (radians, of the gradient, from dark to bright) and magnitude. With hmag (not zero,
		/// same size) the magnitude is written there too.
		/// </summary>
		public static int fnFIE_edge2d_sobel(FHANDLE himg, int ch, double threshold, int magMode, int nms, FHANDLE hmag, List<F_DEDGE> edges)
		{
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (ch < 0 || ch >= img->channels || edges == null || threshold < 0 || nms < 1 || magMode < 0 || magMode > 1) return (int)f_err.F_ERR_INVALID_PARAM;
			mplane p = new mplane(himg, ch);
			int w = p.width, h = p.height;
			double[] gx = new double[w * h], gy = new double[w * h], mag = new double[w * h];
			for (int y = 1; y < h - 1; y++)
				for (int x = 1; x < w - 1; x++)
				{
					double a = p.Get(x - 1, y - 1), b = p.Get(x, y - 1), c = p.Get(x + 1, y - 1);
					double d = p.Get(x - 1, y), f = p.Get(x + 1, y);
					double g = p.Get(x - 1, y + 1), hh = p.Get(x, y + 1), k = p.Get(x + 1, y + 1);
					double sx = (c + 2 * f + k) - (a + 2 * d + g), sy = (g + 2 * hh + k) - (a + 2 * b + c);
					int i = y * w + x;
					gx[i] = sx / 8; gy[i] = sy / 8;
					mag[i] = magMode == 0 ? Math.Sqrt(gx[i] * gx[i] + gy[i] * gy[i]) : Math.Abs(gx[i]) + Math.Abs(gy[i]);
				}
			return edge2d_pick(w, h, gx, gy, mag, threshold, nms, hmag, edges);
		}

		/// <summary>
		/// 2-D correlation edges of one channel: across the Sobel gradient at each pixel a
		/// profile of rw samples (mean of rh lines along the edge) is correlated with a sigmoid
		/// step of slope k; the score is the correlation * 100 where the profile's variance is
		/// at least varThreshold. Edges as fnFIE_edge2d_sobel with the score as magnitude.
		/// </summary>
		public static int fnFIE_edge2d_correlation(FHANDLE himg, int ch, double threshold, int nms, int rw, int rh, double k, double varThreshold, FHANDLE hmag, List<F_DEDGE> edges)
		{
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (ch < 0 || ch >= img->channels || edges == null || threshold < 0 || nms < 1 || rw < 2 || rh < 1 || !(k > 0) || varThreshold < 0)
				return (int)f_err.F_ERR_INVALID_PARAM;
			mplane p = new mplane(himg, ch);
			int w = p.width, h = p.height;
			double[] gx = new double[w * h], gy = new double[w * h], mag = new double[w * h];
			double[] tpl = new double[rw], prof = new double[rw];
			double tm = 0;
			for (int t = 0; t < rw; t++) { tpl[t] = 1 / (1 + Math.Exp(-k * (t - (rw - 1) / 2.0))); tm += tpl[t]; }
			tm /= rw;
			for (int y = 1; y < h - 1; y++)
				for (int x = 1; x < w - 1; x++)
				{
					double a = p.Get(x - 1, y - 1), b = p.Get(x, y - 1), c = p.Get(x + 1, y - 1);
					double d = p.Get(x - 1, y), f = p.Get(x + 1, y);
					double g = p.Get(x - 1, y + 1), hh = p.Get(x, y + 1), kk = p.Get(x + 1, y + 1);
					double sx = (c + 2 * f + kk) - (a + 2 * d + g), sy = (g + 2 * hh + kk) - (a + 2 * b + c);
					int i = y * w + x;
					gx[i] = sx; gy[i] = sy;
					double n = Math.Sqrt(sx * sx + sy * sy);
					if (n == 0) continue;
					double ux = sx / n, uy = sy / n, pm = 0;
					bool ok = true;
					for (int t = 0; t < rw && ok; t++)
					{
						double s = 0, v;
						for (int j = 0; j < rh; j++)
						{
							double o = t - (rw - 1) / 2.0, q = j - (rh - 1) / 2.0;
							if (!geo_sample(ref p, x + ux * o - uy * q, y + uy * o + ux * q, (int)f_sampling_mode.F_SAMPLING_BILINEAR, out v)) { ok = false; break; }
							s += v;
						}
						prof[t] = s / rh; pm += prof[t];
					}
					if (!ok) continue;
					pm /= rw;
					double sxy = 0, sxx = 0, syy = 0;
					for (int t = 0; t < rw; t++) { sxy += (prof[t] - pm) * (tpl[t] - tm); sxx += (prof[t] - pm) * (prof[t] - pm); syy += (tpl[t] - tm) * (tpl[t] - tm); }
					if (sxx / rw < varThreshold || sxx == 0) continue;
					mag[i] = Math.Max(0, 100 * sxy / Math.Sqrt(sxx * syy));
				}
			return edge2d_pick(w, h, gx, gy, mag, threshold, nms, hmag, edges);
		}

		/// <summary>Keeps the maxima along the gradient (nms samples each way) at least threshold.</summary>
		static int edge2d_pick(int w, int h, double[] gx, double[] gy, double[] mag, double threshold, int nms, FHANDLE hmag, List<F_DEDGE> edges)
		{
			FIE_IMG* mi = ((IntPtr)hmag) == IntPtr.Zero ? null : Img(hmag);
			if (((IntPtr)hmag) != IntPtr.Zero && (mi == null || mi->width != w || mi->height != h)) return (int)f_err.F_ERR_INVALID_IMAGE;
			edges.Clear();
			for (int y = 1; y < h - 1; y++)
				for (int x = 1; x < w - 1; x++)
				{
					int i = y * w + x;
					double m = mag[i];
					if (mi != null) SetSample(mi, 0, x, y, 0, m);
					if (m < threshold || m == 0) continue;
					double gn = Math.Sqrt(gx[i] * gx[i] + gy[i] * gy[i]);
					if (gn == 0) continue;
					double ux = gx[i] / gn, uy = gy[i] / gn;
					bool peak = true;
					for (int s = 1; s <= nms && peak; s++)
					{
						double mp = edge_interp(mag, w, h, x + s * ux, y + s * uy), mn = edge_interp(mag, w, h, x - s * ux, y - s * uy);
						if (mp > m || mn > m || (s == 1 && mp == m)) peak = false;
					}
					if (!peak) continue;
					double m1 = edge_interp(mag, w, h, x + ux, y + uy), m0 = edge_interp(mag, w, h, x - ux, y - uy);
					double den = m0 - 2 * m + m1, off = den < 0 ? 0.5 * (m0 - m1) / den : 0;
					edges.Add(F_DEDGE.init(x + off * ux, y + off * uy, Math.Atan2(gy[i], gx[i]), m));
				}
			return 0;
		}

		static double edge_interp(double[] a, int w, int h, double x, double y)
		{
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			if (x0 < 0 || y0 < 0 || x0 + 1 >= w || y0 + 1 >= h) return 0;
			double fx = x - x0, fy = y - y0;
			return (a[y0 * w + x0] * (1 - fx) + a[y0 * w + x0 + 1] * fx) * (1 - fy) + (a[(y0 + 1) * w + x0] * (1 - fx) + a[(y0 + 1) * w + x0 + 1] * fx) * fy;
		}
	}
}
