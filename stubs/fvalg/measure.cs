// Stand-in for the fvalg native library (fvalgmt.dll): pixel planes, statistics, projection,
// histogram. Written in C#; the computation is done here.
using System;

namespace braderio
{
	public static unsafe partial class api
	{
		/// <summary>
		/// One sample plane of an image object: channel c, sample s (RGB samples), with the
		/// image's size and type.
		/// </summary>
		internal struct mplane
		{
			public FIE_IMG* img;
			public int c, s, width, height, type;

			public mplane(FHANDLE h, int c = 0, int s = 0)
			{
				img = Img(h); this.c = c; this.s = s;
				width = img == null ? 0 : img->width; height = img == null ? 0 : img->height; type = img == null ? 0 : img->type;
			}

			public bool Valid { get { return img != null && c >= 0 && c < img->channels; } }
			public bool Inside(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height; }
			public double Get(int x, int y) { return GetSample(img, c, x, y, s); }
			/// <summary>Stores v rounded and saturated to the plane's type.</summary>
			public void Set(int x, int y, double v) { SetSample(img, c, x, y, s, v); }

			/// <summary>True for the integer types, whose values the histogram can bin.</summary>
			public bool IsInteger
			{
				get
				{
					return type != (int)f_imgtype.F_IMG_FLOAT && type != (int)f_imgtype.F_IMG_DOUBLE && type != (int)f_imgtype.F_IMG_I64;
				}
			}
		}

		/// <summary>
		/// Statistics of the pixels of one channel (ch &lt; 0: all channels): res[0..8] = count,
		/// sum, mean, min, max, variance (population), standard deviation, skewness, excess
		/// kurtosis. F_ERR_NODATA when there are no pixels.
		/// </summary>
		public static int fnFIE_statistics(FHANDLE himg, int ch, double[] res)
		{
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (res == null || res.Length < 9 || ch >= img->channels) return (int)f_err.F_ERR_INVALID_PARAM;
			long n = 0; double sum = 0, min = double.MaxValue, max = double.MinValue;
			int c0 = ch < 0 ? 0 : ch, c1 = ch < 0 ? img->channels : ch + 1, ns = SamplesPerPixel(img->type);
			for (int c = c0; c < c1; c++)
				for (int k = 0; k < ns; k++)
				{
					mplane p = new mplane(himg, c, k);
					for (int y = 0; y < p.height; y++)
						for (int x = 0; x < p.width; x++)
						{
							double v = p.Get(x, y);
							sum += v; n++;
							if (v < min) min = v;
							if (v > max) max = v;
						}
				}
			if (n == 0) return (int)f_err.F_ERR_NODATA;
			double mean = sum / n, m2 = 0, m3 = 0, m4 = 0;
			for (int c = c0; c < c1; c++)
				for (int k = 0; k < ns; k++)
				{
					mplane p = new mplane(himg, c, k);
					for (int y = 0; y < p.height; y++)
						for (int x = 0; x < p.width; x++)
						{
							double d = p.Get(x, y) - mean, d2 = d * d;
							m2 += d2; m3 += d2 * d; m4 += d2 * d2;
						}
				}
			m2 /= n; m3 /= n; m4 /= n;
			double sd = Math.Sqrt(m2);
			res[0] = n; res[1] = sum; res[2] = mean; res[3] = min; res[4] = max;
			res[5] = m2; res[6] = sd;
			res[7] = m2 > 0 ? m3 / (m2 * sd) : 0;
			res[8] = m2 > 0 ? m4 / (m2 * m2) - 3.0 : 0;
			return 0;
		}

		/// <summary>
		/// Projection of one channel: dir 0 gives one line per column (summing down the column),
		/// dir 1 one per row. Each array gets one value per line: pixel count, sum, sum of
		/// squares, min and max.
		/// </summary>
		public static int fnFIE_projection(FHANDLE himg, int ch, int dir, double[] count, double[] sum, double[] sumsq, double[] min, double[] max)
		{
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (ch < 0 || ch >= img->channels || (dir != 0 && dir != 1)) return (int)f_err.F_ERR_INVALID_PARAM;
			int n = dir == 0 ? img->width : img->height;
			if (count == null || sum == null || sumsq == null || min == null || max == null || count.Length < n || sum.Length < n || sumsq.Length < n || min.Length < n || max.Length < n)
				return (int)f_err.F_ERR_INVALID_PARAM;
			for (int i = 0; i < n; i++) { count[i] = 0; sum[i] = 0; sumsq[i] = 0; min[i] = double.MaxValue; max[i] = double.MinValue; }
			for (int k = 0; k < SamplesPerPixel(img->type); k++)
			{
				mplane p = new mplane(himg, ch, k);
				for (int y = 0; y < p.height; y++)
					for (int x = 0; x < p.width; x++)
					{
						double v = p.Get(x, y);
						int i = dir == 0 ? x : y;
						count[i]++; sum[i] += v; sumsq[i] += v * v;
						if (v < min[i]) min[i] = v;
						if (v > max[i]) max[i] = v;
					}
			}
			return 0;
		}

		/// <summary>
		/// Histogram of one channel of an integer image: bins[v - offset] counts the pixels of
		/// value v; values outside the bins are not counted.
		/// </summary>
		public static int fnFIE_histogram(FHANDLE himg, int ch, uint[] bins, long offset)
		{
			FIE_IMG* img = Img(himg);
			if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
			if (bins == null || ch < 0 || ch >= img->channels) return (int)f_err.F_ERR_INVALID_PARAM;
			mplane p = new mplane(himg, ch);
			if (!p.IsInteger) return (int)f_err.F_ERR_INVALID_IMAGE;
			for (int i = 0; i < bins.Length; i++) bins[i] = 0;
			for (int k = 0; k < SamplesPerPixel(img->type); k++)
			{
				p.s = k;
				for (int y = 0; y < p.height; y++)
					for (int x = 0; x < p.width; x++)
					{
						long i = (long)p.Get(x, y) - offset;
						if (i >= 0 && i < bins.Length) bins[i]++;
					}
			}
			return 0;
		}
	}
}
