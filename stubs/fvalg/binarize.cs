// Stand-in for the fvalg native image library (fvalg*.dll): binarization with fixed, automatic
// (discrimination, Kittler, P-tile, edge-weighted), local (shift average, Niblack, Sauvola) and
// hysteresis thresholds, and background removal, computed in managed code.
using System;
using System.Collections.Generic;

namespace braderio
{
    public static partial class api
    {
        /// <summary>Value of an "on" pixel: 1 in BIN images, 255 otherwise.</summary>
        private static unsafe double BinOn(FIE_IMG* img)
        {
            return img->type == (int)f_imgtype.F_IMG_BIN ? 1 : 255;
        }

        /// <summary>Writes on/off per pixel of every channel, decided by on(channel, plane, index).</summary>
        private static unsafe int BinRun(FHANDLE hsrc, FHANDLE hdst, Func<int, double[], int, int, bool[]> on)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (!FltScalar(src->type) || !FltScalar(dst->type)) return (int)f_err.F_ERR_INVALID_IMAGE;
            if (src->width != dst->width || src->height != dst->height || src->channels != dst->channels)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            double v1 = BinOn(dst);
            for (int c = 0; c < src->channels; c++)
            {
                bool[] b = on(c, FltRead(src, c), src->width, src->height);
                if (b == null) return (int)f_err.F_ERR_INVALID_PARAM;
                var o = new double[b.Length];
                for (int i = 0; i < o.Length; i++) o[i] = b[i] ? v1 : 0;
                FltWrite(dst, c, o, (int)f_border_mode.F_BORDER_ZERO, 0, 0, 0, 0);
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Binarizes: on where lo &lt;= value &lt;= hi.</summary>
        public static int fnFIE_binarize(FHANDLE hsrc, FHANDLE hdst, double lo, double hi)
        {
            if (lo > hi) return (int)f_err.F_ERR_INVALID_PARAM;
            return BinRun(hsrc, hdst, (c, p, w, h) =>
            {
                var b = new bool[p.Length];
                for (int i = 0; i < b.Length; i++) b[i] = p[i] >= lo && p[i] <= hi;
                return b;
            });
        }

        /// <summary>Binarizes each channel c: on where value &gt;= thresholds[c].</summary>
        public static int fnFIE_binarize_channels(FHANDLE hsrc, FHANDLE hdst, int[] thresholds)
        {
            return BinRun(hsrc, hdst, (c, p, w, h) =>
            {
                if (thresholds == null || c >= thresholds.Length) return null;
                var b = new bool[p.Length];
                for (int i = 0; i < b.Length; i++) b[i] = p[i] >= thresholds[c];
                return b;
            });
        }

        /// <summary>Histogram of channel c of a UC8 or US16 image; null for other types.</summary>
        private static unsafe long[] BinHistogram(FHANDLE himg, int c)
        {
            FIE_IMG* img = Img(himg);
            if (img == null || c < 0 || c >= img->channels) return null;
            int max = EnhMax(img->type);
            if (max == 0) return null;
            var hist = new long[max + 1];
            for (int y = 0; y < img->height; y++)
                for (int x = 0; x < img->width; x++)
                    hist[(int)GetSample(img, c, x, y, 0)]++;
            return hist;
        }

        /// <summary>
        /// Discriminant (Otsu) threshold of channel c: the level t that maximises the
        /// between-class variance of the classes below t and from t up. Negative: an error.
        /// </summary>
        public static int fnFIE_threshold_discrimination(FHANDLE hsrc, int c)
        {
            long[] hist = BinHistogram(hsrc, c);
            if (hist == null) return (int)f_err.F_ERR_INVALID_IMAGE;
            double n = 0, sum = 0;
            for (int v = 0; v < hist.Length; v++) { n += hist[v]; sum += (double)v * hist[v]; }
            double w0 = 0, s0 = 0, best = -1;
            int t = 0;
            for (int v = 0; v < hist.Length - 1; v++)
            {
                w0 += hist[v]; s0 += (double)v * hist[v];
                double w1 = n - w0;
                if (w0 == 0 || w1 == 0) continue;
                double m0 = s0 / w0, m1 = (sum - s0) / w1;
                double between = w0 * w1 * (m0 - m1) * (m0 - m1);
                if (between > best) { best = between; t = v + 1; }
            }
            return t;
        }

        /// <summary>
        /// Minimum-error (Kittler-Illingworth) threshold of channel c: the level t that minimises
        /// the classification error of two normal classes below t and from t up.
        /// </summary>
        public static int fnFIE_threshold_kittler(FHANDLE hsrc, int c)
        {
            long[] hist = BinHistogram(hsrc, c);
            if (hist == null) return (int)f_err.F_ERR_INVALID_IMAGE;
            double n = 0, sum = 0, sq = 0;
            for (int v = 0; v < hist.Length; v++) { n += hist[v]; sum += (double)v * hist[v]; sq += (double)v * v * hist[v]; }
            double w0 = 0, s0 = 0, q0 = 0, best = double.MaxValue;
            int t = 0;
            for (int v = 0; v < hist.Length - 1; v++)
            {
                w0 += hist[v]; s0 += (double)v * hist[v]; q0 += (double)v * v * hist[v];
                double w1 = n - w0;
                if (w0 == 0 || w1 == 0) continue;
                double m0 = s0 / w0, m1 = (sum - s0) / w1;
                double v0 = q0 / w0 - m0 * m0, v1 = (sq - q0) / w1 - m1 * m1;
                if (v0 <= 0 || v1 <= 0) continue;
                double p0 = w0 / n, p1 = w1 / n;
                double j = p0 * Math.Log(v0) + p1 * Math.Log(v1) - 2 * (p0 * Math.Log(p0) + p1 * Math.Log(p1));
                if (j < best) { best = j; t = v + 1; }
            }
            if (best == double.MaxValue) return fnFIE_threshold_discrimination(hsrc, c);
            return t;
        }

        /// <summary>
        /// P-tile threshold of channel c: the level t such that the fraction of pixels below t
        /// (the black area) is closest to rate percent.
        /// </summary>
        public static int fnFIE_threshold_ptile(FHANDLE hsrc, int c, double rate)
        {
            if (!(rate >= 0 && rate <= 100)) return (int)f_err.F_ERR_INVALID_PARAM;
            long[] hist = BinHistogram(hsrc, c);
            if (hist == null) return (int)f_err.F_ERR_INVALID_IMAGE;
            double n = 0;
            foreach (long h in hist) n += h;
            double want = rate / 100 * n, below = 0, bestDiff = double.MaxValue;
            int t = 0;
            for (int v = 0; v <= hist.Length; v++)
            {
                double diff = Math.Abs(below - want);
                if (diff < bestDiff) { bestDiff = diff; t = v; }
                if (v < hist.Length) below += hist[v];
            }
            return t;
        }

        /// <summary>
        /// Edge-weighted threshold of channel c: the mean level of the factor percent of the
        /// pixels with the largest Sobel gradient (mode 0) or |Laplacian| (mode 1).
        /// </summary>
        public static unsafe int fnFIE_threshold_edge(FHANDLE hsrc, int c, int factor, int mode)
        {
            if (factor < 1 || factor > 100 || mode < 0 || mode > 1) return (int)f_err.F_ERR_INVALID_PARAM;
            FIE_IMG* img = Img(hsrc);
            if (img == null || c < 0 || c >= img->channels) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (EnhMax(img->type) == 0) return (int)f_err.F_ERR_INVALID_IMAGE;
            int w = img->width, h = img->height, border = (int)f_border_mode.F_BORDER_CONTINUOUS;
            double[] p = FltRead(img, c);
            double[] e = FltMap3x3(p, w, h, border, 0, n => mode == 0 ? FltGrad(n, 2, 3)
                : Math.Abs(n[1] + n[3] + n[5] + n[7] - 4 * n[4]));
            var idx = new int[p.Length];
            for (int i = 0; i < idx.Length; i++) idx[i] = i;
            Array.Sort(idx, (a, b) => e[b].CompareTo(e[a]));
            int count = Math.Max(1, (int)Math.Round(p.Length * factor / 100.0));
            double sum = 0;
            for (int i = 0; i < count; i++) sum += p[idx[i]];
            return (int)Math.Round(sum / count, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Local thresholds from the mean m and standard deviation s of a horz x vert window:
        /// mode 0 (shift average) m + k, mode 1 (Niblack) m + k s, mode 2 (Sauvola)
        /// m (1 + k (s / r - 1)); on where the value is at least the threshold.
        /// </summary>
        public static int fnFIE_binarize_local(FHANDLE hsrc, FHANDLE hdst, int mode, int horz, int vert, double k, double r, int border, double bval)
        {
            if (horz < 1 || vert < 1 || mode < 0 || mode > 2 || (mode == 2 && !(r > 0))) return (int)f_err.F_ERR_INVALID_PARAM;
            if (border < 0 || border > (int)f_border_mode.F_BORDER_MIRROR2) return (int)f_err.F_ERR_INVALID_PARAM;
            double[] kx = new double[horz], ky = new double[vert];
            for (int i = 0; i < horz; i++) kx[i] = 1.0 / horz;
            for (int i = 0; i < vert; i++) ky[i] = 1.0 / vert;
            int wb = border == (int)f_border_mode.F_BORDER_NONE ? (int)f_border_mode.F_BORDER_CONTINUOUS : border;
            return BinRun(hsrc, hdst, (c, p, w, h) =>
            {
                double[] m = FltSep(p, w, h, kx, ky, wb, bval);
                double[] sq = new double[p.Length];
                for (int i = 0; i < sq.Length; i++) sq[i] = p[i] * p[i];
                double[] m2 = FltSep(sq, w, h, kx, ky, wb, bval * bval);
                var b = new bool[p.Length];
                for (int i = 0; i < b.Length; i++)
                {
                    double s = Math.Sqrt(Math.Max(0, m2[i] - m[i] * m[i]));
                    double t = mode == 0 ? m[i] + k : mode == 1 ? m[i] + k * s : m[i] * (1 + k * (s / r - 1));
                    b[i] = p[i] >= t;
                }
                return b;
            });
        }

        /// <summary>
        /// Hysteresis binarization: pixels at or above high, and pixels at or above low
        /// 8-connected to them; connected pieces of fewer than minPixels pixels are dropped.
        /// </summary>
        public static int fnFIE_hysteresis(FHANDLE hsrc, FHANDLE hdst, double low, double high, int minPixels)
        {
            if (low > high || minPixels < 0) return (int)f_err.F_ERR_INVALID_PARAM;
            return BinRun(hsrc, hdst, (c, p, w, h) =>
            {
                var b = new bool[p.Length];
                var seen = new bool[p.Length];
                var piece = new List<int>();
                for (int i = 0; i < p.Length; i++)
                {
                    if (seen[i] || p[i] < high) continue;
                    FltPiece8(i, w, h, seen, q => p[q] >= low, piece);
                    if (piece.Count >= minPixels) foreach (int j in piece) b[j] = true;
                }
                return b;
            });
        }

        /// <summary>
        /// Background removal (white top-hat): the value minus the grey opening (minimum then
        /// maximum over a horz x vert window).
        /// </summary>
        public static int fnFIE_background_remove(FHANDLE hsrc, FHANDLE hdst, int horz, int vert)
        {
            if (horz < 1 || vert < 1) return (int)f_err.F_ERR_INVALID_PARAM;
            int border = (int)f_border_mode.F_BORDER_CONTINUOUS;
            return FltRun(hsrc, hdst, border, 0, (p, w, h) =>
            {
                double[] open = BinExtreme(BinExtreme(p, w, h, horz, vert, false), w, h, horz, vert, true);
                var o = new double[p.Length];
                for (int i = 0; i < o.Length; i++) o[i] = p[i] - open[i];
                return o;
            });
        }

        /// <summary>Minimum (max false) or maximum (max true) over a centred window.</summary>
        private static double[] BinExtreme(double[] p, int w, int h, int horz, int vert, bool max)
        {
            var o = new double[p.Length];
            int ax = horz / 2, ay = vert / 2, border = (int)f_border_mode.F_BORDER_CONTINUOUS;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double e = max ? double.MinValue : double.MaxValue;
                    for (int j = 0; j < vert; j++)
                        for (int i = 0; i < horz; i++)
                        {
                            double v = FltAt(p, w, h, x + i - ax, y + j - ay, border, 0);
                            e = max ? Math.Max(e, v) : Math.Min(e, v);
                        }
                    o[y * w + x] = e;
                }
            return o;
        }
    }
}
