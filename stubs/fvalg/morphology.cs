// Stand-in for the fvalg native image library (fvalg*.dll): grey-level morphology with
// structure elements, hit-or-miss, thinning and thickening, computed in managed code.
// A structure element is a w x h array of cells (non-zero: on the element) with an anchor.
using System;

namespace braderio
{
    public static partial class api
    {
        private const int MOR_ERODE = 0, MOR_DILATE = 1, MOR_OPEN = 2, MOR_CLOSE = 3, MOR_TOPHAT = 4, MOR_BOTHAT = 5;
        private const int MOR_HMT = 0, MOR_THIN = 1, MOR_THICK = 2;

        /// <summary>
        /// Minimum (erosion) or maximum over the reflected element (dilation); pixels outside the
        /// image are left out.
        /// </summary>
        private static double[] MorExtreme(double[] p, int w, int h, byte[] se, int sw, int sh, int ax, int ay, bool dilate)
        {
            var o = new double[p.Length];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double e = dilate ? double.MinValue : double.MaxValue;
                    bool any = false;
                    for (int j = 0; j < sh; j++)
                        for (int i = 0; i < sw; i++)
                        {
                            if (se[j * sw + i] == 0) continue;
                            int dx = i - ax, dy = j - ay;
                            int xx = dilate ? x - dx : x + dx, yy = dilate ? y - dy : y + dy;
                            if (xx < 0 || yy < 0 || xx >= w || yy >= h) continue;
                            double v = p[yy * w + xx];
                            e = dilate ? Math.Max(e, v) : Math.Min(e, v);
                            any = true;
                        }
                    o[y * w + x] = any ? e : p[y * w + x];
                }
            return o;
        }

        private static double[] MorRepeat(double[] p, int w, int h, byte[] se, int sw, int sh, int ax, int ay, bool dilate, int n)
        {
            for (int k = 0; k < n; k++) p = MorExtreme(p, w, h, se, sw, sh, ax, ay, dilate);
            return p;
        }

        /// <summary>
        /// Erosion, dilation, opening, closing, top hat (src - opening) or bottom hat
        /// (closing - src) with the element, each erosion and dilation repeated iterations times.
        /// </summary>
        public static int fnFIE_morphology(FHANDLE hsrc, FHANDLE hdst, int op, byte[] se, int sw, int sh, int ax, int ay, int iterations)
        {
            if (se == null || sw < 1 || sh < 1 || se.Length < sw * sh || ax < 0 || ay < 0 || ax >= sw || ay >= sh)
                return (int)f_err.F_ERR_INVALID_PARAM;
            if (op < MOR_ERODE || op > MOR_BOTHAT || iterations < 1) return (int)f_err.F_ERR_INVALID_PARAM;
            return FltRun(hsrc, hdst, (int)f_border_mode.F_BORDER_ZERO, 0, (p, w, h) =>
            {
                switch (op)
                {
                    case MOR_ERODE: return MorRepeat(p, w, h, se, sw, sh, ax, ay, false, iterations);
                    case MOR_DILATE: return MorRepeat(p, w, h, se, sw, sh, ax, ay, true, iterations);
                }
                double[] open = MorRepeat(MorRepeat(p, w, h, se, sw, sh, ax, ay, false, iterations), w, h, se, sw, sh, ax, ay, true, iterations);
                double[] close = MorRepeat(MorRepeat(p, w, h, se, sw, sh, ax, ay, true, iterations), w, h, se, sw, sh, ax, ay, false, iterations);
                if (op == MOR_OPEN) return open;
                if (op == MOR_CLOSE) return close;
                var o = new double[p.Length];
                for (int i = 0; i < o.Length; i++) o[i] = op == MOR_TOPHAT ? p[i] - open[i] : close[i] - p[i];
                return o;
            });
        }

        /// <summary>Grey hit-or-miss of one element pair: min over hit minus max over miss, at least 0.</summary>
        private static double[] MorHmt(double[] p, int w, int h, byte[] hit, byte[] miss, int sw, int sh, int ax, int ay, bool constrain)
        {
            double[] lo = MorExtreme(p, w, h, hit, sw, sh, ax, ay, false);
            var o = new double[p.Length];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double hi = double.MinValue;
                    bool fits = true;
                    for (int j = 0; j < sh && fits; j++)
                        for (int i = 0; i < sw; i++)
                        {
                            if (miss[j * sw + i] == 0) continue;
                            int xx = x + i - ax, yy = y + j - ay;
                            // A miss cell outside the image counts as background.
                            if (xx < 0 || yy < 0 || xx >= w || yy >= h) continue;
                            hi = Math.Max(hi, p[yy * w + xx]);
                        }
                    for (int j = 0; j < sh && fits; j++)
                        for (int i = 0; i < sw; i++)
                        {
                            if (hit[j * sw + i] == 0) continue;
                            int xx = x + i - ax, yy = y + j - ay;
                            if (xx < 0 || yy < 0 || xx >= w || yy >= h) { fits = false; break; }
                        }
                    int k = y * w + x;
                    double v = fits ? lo[k] - (hi == double.MinValue ? 0 : hi) : 0;
                    if (constrain && p[k] != lo[k]) v = 0;
                    o[k] = Math.Max(0, v);
                }
            return o;
        }

        /// <summary>
        /// Hit-or-miss transform (op 0), thinning (1: object pixels where an element pair fits
        /// are removed) or thickening (2: the dual, background pixels where a pair fits the
        /// background are added) with one or more element pairs applied in turn; thinning and
        /// thickening repeat iterations times (0: until nothing changes). Objects are the
        /// non-zero pixels.
        /// </summary>
        public static int fnFIE_hit_or_miss(FHANDLE hsrc, FHANDLE hdst, int op, byte[][] hits, byte[][] misses, int sw, int sh, int ax, int ay, int constrain, int iterations)
        {
            if (hits == null || misses == null || hits.Length == 0 || hits.Length != misses.Length || sw < 1 || sh < 1)
                return (int)f_err.F_ERR_INVALID_PARAM;
            for (int k = 0; k < hits.Length; k++)
                if (hits[k] == null || misses[k] == null || hits[k].Length < sw * sh || misses[k].Length < sw * sh) return (int)f_err.F_ERR_INVALID_PARAM;
            if (op < MOR_HMT || op > MOR_THICK || iterations < 0 || ax < 0 || ay < 0 || ax >= sw || ay >= sh) return (int)f_err.F_ERR_INVALID_PARAM;
            return FltRun(hsrc, hdst, (int)f_border_mode.F_BORDER_ZERO, 0, (p, w, h) =>
            {
                if (op == MOR_HMT) return MorHmt(p, w, h, hits[0], misses[0], sw, sh, ax, ay, constrain != 0);
                double on = 0;
                foreach (double v in p) on = Math.Max(on, v);
                if (on == 0) on = 255;
                // Thickening is thinning of the background.
                var b = new double[p.Length];
                for (int i = 0; i < b.Length; i++) b[i] = (p[i] != 0) == (op == MOR_THIN) ? 1 : 0;
                int limit = iterations == 0 ? 10000 : iterations;
                for (int it = 0; it < limit; it++)
                {
                    bool changed = false;
                    for (int k = 0; k < hits.Length; k++)
                    {
                        double[] fit = MorHmt(b, w, h, hits[k], misses[k], sw, sh, ax, ay, false);
                        for (int i = 0; i < b.Length; i++)
                            if (fit[i] > 0 && b[i] != 0) { b[i] = 0; changed = true; }
                    }
                    if (!changed) break;
                }
                var o = new double[p.Length];
                for (int i = 0; i < o.Length; i++)
                {
                    bool obj = (b[i] != 0) == (op == MOR_THIN);
                    o[i] = obj ? (p[i] != 0 ? p[i] : on) : 0;
                }
                return o;
            });
        }
    }
}
