// Stand-in for the fvalg native image library (fvalg*.dll): photometric stereo (Woodham) and curvature.
using System;

namespace braderio
{
    public static partial class api
    {
        /// <summary>
        /// Slant and tilt (degrees) of the light direction v: slant from the z axis, tilt from
        /// the x axis towards y.
        /// </summary>
        private static unsafe int LightAngles(double vx, double vy, double vz, double* slant, double* tilt)
        {
            double len = Math.Sqrt(vx * vx + vy * vy + vz * vz);
            if (len == 0 || double.IsNaN(len)) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
            *slant = Math.Acos(vz / len) * 180.0 / Math.PI;
            *tilt = Math.Atan2(vy, vx) * 180.0 / Math.PI;
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Lights of a ring of the given radius at the given height, aimed at the origin: light i
        /// at initial_angle + i*360/n degrees (light_order 0) or - i*360/n (light_order 1).
        /// </summary>
        public static unsafe int fnFIE_ps_woodham_calc_light_ring(double height, double radius, double initial_angle, int light_order, DOUBLE_PTR slant, DOUBLE_PTR tilt, int n)
        {
            if (n < 1 || (light_order != 0 && light_order != 1) || slant == IntPtr.Zero || tilt == IntPtr.Zero)
                return (int)f_err.F_ERR_INVALID_PARAM;
            double sign = light_order == 0 ? 1 : -1;
            for (int i = 0; i < n; i++)
            {
                double q = (initial_angle + sign * i * 360.0 / n) * Math.PI / 180.0;
                int err = LightAngles(radius * Math.Cos(q), radius * Math.Sin(q), height,
                    (double*)(IntPtr)slant + i, (double*)(IntPtr)tilt + i);
                if (err != 0) return err;
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Lights at source[i] aimed at target[i].</summary>
        public static unsafe int fnFIE_ps_woodham_calc_light_from_pos(DPNT3_T[] source, DPNT3_T[] target, DOUBLE_PTR slant, DOUBLE_PTR tilt, int n)
        {
            if (n < 1 || source == null || target == null || source.Length < n || target.Length < n
                || slant == IntPtr.Zero || tilt == IntPtr.Zero)
                return (int)f_err.F_ERR_INVALID_PARAM;
            for (int i = 0; i < n; i++)
            {
                int err = LightAngles(source[i].x - target[i].x, source[i].y - target[i].y, source[i].z - target[i].z,
                    (double*)(IntPtr)slant + i, (double*)(IntPtr)tilt + i);
                if (err != 0) return err;
            }
            return (int)f_err.F_ERR_NONE;
        }

        private static bool IsFloatType(int type)
        {
            return type == (int)f_imgtype.F_IMG_FLOAT || type == (int)f_imgtype.F_IMG_DOUBLE;
        }

        /// <summary>
        /// Woodham photometric stereo: channel i of hsrc is lit by light i (slant/tilt in
        /// degrees). Per pixel the Lambertian least squares I = albedo * (L . n) over the N &gt;= 3
        /// lights gives the unit normal (3 channels x, y, z) and the albedo.
        /// </summary>
        public static unsafe int fnFIE_ps_woodham(FHANDLE hsrc, DOUBLE_PTR slant, DOUBLE_PTR tilt, FHANDLE hdst_normal, FHANDLE hdst_albedo)
        {
            FIE_IMG* src = Img(hsrc), nrm = Img(hdst_normal), alb = Img(hdst_albedo);
            if (src == null || nrm == null || alb == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (slant == IntPtr.Zero || tilt == IntPtr.Zero) return (int)f_err.F_ERR_INVALID_PARAM;
            int n = src->channels;
            if (n < 3) return (int)f_err.F_ERR_INVALID_PARAM;
            if (SamplesPerPixel(src->type) != 1 || !IsFloatType(nrm->type) || !IsFloatType(alb->type)
                || nrm->channels != 3 || alb->channels != 1)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            if (nrm->width != src->width || nrm->height != src->height || alb->width != src->width || alb->height != src->height)
                return (int)f_err.F_ERR_INVALID_IMAGE;

            // Light unit vectors L (n x 3) and the pseudo-inverse (L^T L)^-1 L^T (3 x n).
            double[,] l = new double[n, 3];
            double* s = (double*)(IntPtr)slant, t = (double*)(IntPtr)tilt;
            for (int i = 0; i < n; i++)
            {
                double sr = s[i] * Math.PI / 180.0, tr = t[i] * Math.PI / 180.0;
                l[i, 0] = Math.Sin(sr) * Math.Cos(tr);
                l[i, 1] = Math.Sin(sr) * Math.Sin(tr);
                l[i, 2] = Math.Cos(sr);
            }
            double[,] a = new double[3, 3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    for (int i = 0; i < n; i++) a[r, c] += l[i, r] * l[i, c];
            double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1])
                       - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0])
                       + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            if (Math.Abs(det) < 1e-12) return (int)f_err.F_ERR_CALC_IMPOSSIBLE;
            double[,] inv = new double[3, 3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                {
                    // Inverse via cofactors (the matrix is symmetric).
                    int r1 = (c + 1) % 3, r2 = (c + 2) % 3, c1 = (r + 1) % 3, c2 = (r + 2) % 3;
                    inv[r, c] = (a[r1, c1] * a[r2, c2] - a[r1, c2] * a[r2, c1]) / det;
                }
            double[,] m = new double[3, n];
            for (int r = 0; r < 3; r++)
                for (int i = 0; i < n; i++)
                    for (int k = 0; k < 3; k++) m[r, i] += inv[r, k] * l[i, k];

            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                {
                    double gx = 0, gy = 0, gz = 0;
                    for (int i = 0; i < n; i++)
                    {
                        double v = GetSample(src, i, x, y, 0);
                        gx += m[0, i] * v;
                        gy += m[1, i] * v;
                        gz += m[2, i] * v;
                    }
                    double rho = Math.Sqrt(gx * gx + gy * gy + gz * gz);
                    double k = rho > 0 ? 1.0 / rho : 0;
                    SetSample(nrm, 0, x, y, 0, gx * k);
                    SetSample(nrm, 1, x, y, 0, gy * k);
                    SetSample(nrm, 2, x, y, 0, gz * k);
                    SetSample(alb, 0, x, y, 0, rho);
                }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Curvature of a normal field (3 channels x, y, z). The normal derivatives are taken with
        /// matched filters: a derivative of a Gaussian of size sigma across, the Gaussian along.
        /// CALC_SCHEIMPFLUG gives the divergence dnx/dx + dny/dy (2/R on a sphere of radius R),
        /// F_CURVATURE_MEAN half of it, F_CURVATURE_GAUSSIAN the determinant of the derivatives.
        /// </summary>
        public static unsafe int fnFIE_ps_curvature(FHANDLE hsrc, FHANDLE hdst, double sigma, f_curvature_type type)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (!IsFloatType(src->type) || !IsFloatType(dst->type) || src->channels != 3 || dst->channels != 1
                || src->width != dst->width || src->height != dst->height)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            if (!(sigma > 0) || (type != f_curvature_type.F_CURVATURE_GAUSSIAN && type != f_curvature_type.F_CURVATURE_MEAN
                && type != f_curvature_type.CALC_SCHEIMPFLUG))
                return (int)f_err.F_ERR_INVALID_PARAM;

            // Kernels on -r..r: smoothing g(k) / sum g, derivative k g(k) / sum k^2 g(k)
            // (exact on a linear ramp), both scaled by g(1) so a small sigma does not underflow.
            int r = Math.Max(1, (int)Math.Ceiling(3 * sigma));
            double[] gs = new double[2 * r + 1], gd = new double[2 * r + 1];
            double ss = 0, sd = 0;
            for (int k = -r; k <= r; k++)
            {
                gs[k + r] = Math.Exp(-k * k / (2 * sigma * sigma));
                gd[k + r] = k == 0 ? 0 : k * Math.Exp(-(k * k - 1) / (2 * sigma * sigma));
                ss += gs[k + r];
                sd += k * gd[k + r];
            }
            for (int k = 0; k < gs.Length; k++) { gs[k] /= ss; gd[k] /= sd; }

            int w = src->width, h = src->height;
            double[] nx = new double[w * h], ny = new double[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    nx[y * w + x] = GetSample(src, 0, x, y, 0);
                    ny[y * w + x] = GetSample(src, 1, x, y, 0);
                }
            double[] a = Filter(nx, w, h, gd, gs);   // dnx/dx
            double[] d = Filter(ny, w, h, gs, gd);   // dny/dy
            double[] b = null, c = null;
            if (type == f_curvature_type.F_CURVATURE_GAUSSIAN)
            {
                b = Filter(nx, w, h, gs, gd);        // dnx/dy
                c = Filter(ny, w, h, gd, gs);        // dny/dx
            }
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = y * w + x;
                    double v;
                    if (type == f_curvature_type.F_CURVATURE_GAUSSIAN) v = a[i] * d[i] - b[i] * c[i];
                    else if (type == f_curvature_type.F_CURVATURE_MEAN) v = (a[i] + d[i]) / 2;
                    else v = a[i] + d[i];
                    SetSample(dst, 0, x, y, 0, v);
                }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Separable filter, kx along x then ky along y; borders repeat the edge pixel.</summary>
        private static double[] Filter(double[] src, int w, int h, double[] kx, double[] ky)
        {
            int rx = kx.Length / 2, ry = ky.Length / 2;
            double[] tmp = new double[w * h], dst = new double[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double v = 0;
                    for (int k = -rx; k <= rx; k++) v += kx[k + rx] * src[y * w + Math.Min(w - 1, Math.Max(0, x + k))];
                    tmp[y * w + x] = v;
                }
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double v = 0;
                    for (int k = -ry; k <= ry; k++) v += ky[k + ry] * tmp[Math.Min(h - 1, Math.Max(0, y + k)) * w + x];
                    dst[y * w + x] = v;
                }
            return dst;
        }
    }
}
