// Stand-in for the fvalg native image library (fvalg*.dll): gamma, histogram equalisation and
// normalisation of UC8 and US16 images, computed in managed code.
using System;

namespace braderio
{
    public static partial class api
    {
        /// <summary>Largest value of UC8 (255) or US16 (65535) images; 0 for other types.</summary>
        private static int EnhMax(int type)
        {
            return type == (int)f_imgtype.F_IMG_UC8 ? 255 : type == (int)f_imgtype.F_IMG_US16 ? 65535 : 0;
        }

        /// <summary>Applies a table of max+1 entries to every pixel of every channel.</summary>
        private static unsafe int EnhTable(FHANDLE hsrc, FHANDLE hdst, Func<int[], double[]> table)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            int max = EnhMax(src->type);
            if (max == 0 || src->type != dst->type) return (int)f_err.F_ERR_INVALID_IMAGE;
            if (src->width != dst->width || src->height != dst->height || src->channels != dst->channels)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src->channels; c++)
            {
                var hist = new int[max + 1];
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        hist[(int)GetSample(src, c, x, y, 0)]++;
                double[] t = table(hist);
                if (t == null) return (int)f_err.F_ERR_INVALID_PARAM;
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        SetSample(dst, c, x, y, 0, t[(int)GetSample(src, c, x, y, 0)]);
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Gamma conversion: out = M (in / M)^(1 / gamma), M the type's largest value.</summary>
        public static int fnFIE_gamma_convert(FHANDLE hsrc, FHANDLE hdst, double gamma)
        {
            if (!(gamma > 0)) return (int)f_err.F_ERR_INVALID_PARAM;
            return EnhTable(hsrc, hdst, hist =>
            {
                int max = hist.Length - 1;
                var t = new double[max + 1];
                for (int v = 0; v <= max; v++) t[v] = max * Math.Pow((double)v / max, 1 / gamma);
                return t;
            });
        }

        /// <summary>
        /// Histogram equalisation: out = M (cdf(in) - cdf_min) / (N - cdf_min), cdf_min the count
        /// of the darkest level present.
        /// </summary>
        public static int fnFIE_hist_equalize(FHANDLE hsrc, FHANDLE hdst)
        {
            return EnhTable(hsrc, hdst, hist =>
            {
                int max = hist.Length - 1;
                long n = 0, cmin = -1, c = 0;
                foreach (int h in hist) n += h;
                var t = new double[max + 1];
                for (int v = 0; v <= max; v++)
                {
                    c += hist[v];
                    if (cmin < 0 && hist[v] > 0) cmin = hist[v];
                    t[v] = n == cmin || cmin < 0 ? v : max * (double)(c - cmin) / (n - cmin);
                }
                return t;
            });
        }

        /// <summary>
        /// Histogram normalisation: the levels lo and hi below and above which a fraction
        /// threshold (0 to 0.5) of the pixels lies are mapped linearly to min and max.
        /// </summary>
        public static int fnFIE_hist_normalize(FHANDLE hsrc, FHANDLE hdst, double threshold, double min, double max)
        {
            if (threshold < 0 || threshold >= 0.5 || min > max) return (int)f_err.F_ERR_INVALID_PARAM;
            return EnhTable(hsrc, hdst, hist =>
            {
                int top = hist.Length - 1;
                long n = 0;
                foreach (int h in hist) n += h;
                double cut = threshold * n;
                int lo = 0, hi = top;
                long c = 0;
                for (lo = 0; lo < top; lo++) { c += hist[lo]; if (c > cut) break; }
                c = 0;
                for (hi = top; hi > 0; hi--) { c += hist[hi]; if (c > cut) break; }
                var t = new double[top + 1];
                for (int v = 0; v <= top; v++)
                    t[v] = hi <= lo ? min : v <= lo ? min : v >= hi ? max : min + (max - min) * (v - lo) / (double)(hi - lo);
                return t;
            });
        }
    }
}
