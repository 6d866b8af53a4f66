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
		/// Moments of the pixels of a plane (mask plane optional, non-zero = counted):
		/// average, variance (population), standard deviation, skewness, kurtosis (excess).
		/// Returns F_ERR_NODATA when no pixel is counted.
		/// </summary>
		internal static int measure_statistics(mplane src, mplane* mask, double* res5)
		{
			long n = 0; double s = 0;
			for (int y = 0; y < src.height; y++)
				for (int x = 0; x < src.width; x++)
					if (mask == null || mask->Get(x, y) != 0) { s += src.Get(x, y); n++; }
			if (n == 0) return (int)f_err.F_ERR_NODATA;
			double avg = s / n, m2 = 0, m3 = 0, m4 = 0;
			for (int y = 0; y < src.height; y++)
				for (int x = 0; x < src.width; x++)
					if (mask == null || mask->Get(x, y) != 0)
					{
						double d = src.Get(x, y) - avg, d2 = d * d;
						m2 += d2; m3 += d2 * d; m4 += d2 * d2;
					}
			m2 /= n; m3 /= n; m4 /= n;
			double sd = Math.Sqrt(m2);
			res5[0] = avg;
			res5[1] = m2;
			res5[2] = sd;
			res5[3] = m2 > 0 ? m3 / (m2 * sd) : 0;
			res5[4] = m2 > 0 ? m4 / (m2 * m2) - 3.0 : 0;
			return 0;
		}

		/// <summary>
		/// Projection of a plane: dir 0 sums each column (result width values), dir 1 each row
		/// (result height values). Gives the sum per line in sums and the count in counts.
		/// </summary>
		internal static int measure_projection(mplane src, int dir, double[] sums, double[] sqsums)
		{
			int n = dir == 0 ? src.width : src.height;
			if (sums.Length < n) return (int)f_err.F_ERR_INVALID_PARAM;
			for (int i = 0; i < n; i++) { sums[i] = 0; if (sqsums != null) sqsums[i] = 0; }
			for (int y = 0; y < src.height; y++)
				for (int x = 0; x < src.width; x++)
				{
					double v = src.Get(x, y);
					int i = dir == 0 ? x : y;
					sums[i] += v;
					if (sqsums != null) sqsums[i] += v * v;
				}
			return 0;
		}

		/// <summary>
		/// Histogram of an integer plane: bins[v - offset] counts the pixels of value v.
		/// </summary>
		internal static int measure_histogram(mplane src, uint[] bins, long offset)
		{
			if (!src.IsInteger) return (int)f_err.F_ERR_INVALID_IMAGE;
			for (int i = 0; i < bins.Length; i++) bins[i] = 0;
			for (int y = 0; y < src.height; y++)
				for (int x = 0; x < src.width; x++)
				{
					long i = (long)src.Get(x, y) - offset;
					if (i >= 0 && i < bins.Length) bins[i]++;
				}
			return 0;
		}
	}
}
