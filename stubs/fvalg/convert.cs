// Stand-in for the fvalg native image library (fvalg*.dll): type, colour and layout
// conversions, shrinking, border copies and test patterns, computed in managed code.
// RGB images keep their colours as samples B, G, R (and A); planes of a multi-channel image
// are taken as R, G, B (and A).
using System;

namespace braderio
{
    public static partial class api
    {
        /// <summary>Colour samples per pixel of an RGB image, 0 for others.</summary>
        private static int CnvColors(int type)
        {
            return type == (int)f_imgtype.F_IMG_RGBTRIPLE ? 3 : type == (int)f_imgtype.F_IMG_RGBQUAD ? 4 : 0;
        }

        /// <summary>Sample index of plane k (R, G, B, A order) in an RGB pixel (B, G, R, A order).</summary>
        private static int CnvSample(int k)
        {
            return k < 3 ? 2 - k : k;
        }

        private static unsafe bool CnvSameSize(FIE_IMG* a, FIE_IMG* b)
        {
            return a->width == b->width && a->height == b->height;
        }

        /// <summary>Colour (R, G, B) of pixel (x, y): from an RGB image or from its first three channels.</summary>
        private static unsafe void CnvRgb(FIE_IMG* img, int x, int y, out double r, out double g, out double b)
        {
            if (CnvColors(img->type) > 0)
            {
                r = GetSample(img, 0, x, y, 2); g = GetSample(img, 0, x, y, 1); b = GetSample(img, 0, x, y, 0);
            }
            else
            {
                r = GetSample(img, 0, x, y, 0); g = GetSample(img, 1, x, y, 0); b = GetSample(img, 2, x, y, 0);
            }
        }

        private static unsafe bool CnvIsColor(FIE_IMG* img)
        {
            return CnvColors(img->type) > 0 || img->channels == 3;
        }

        /// <summary>Gray = R red + G green + B blue, from an RGB or 3-channel image into a 1-channel image.</summary>
        public static unsafe int fnFIE_gray_scale(FHANDLE hsrc, FHANDLE hdst, double red, double green, double blue)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (!CnvIsColor(src) || CnvColors(dst->type) > 0 || dst->channels != 1 || !CnvSameSize(src, dst))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                {
                    CnvRgb(src, x, y, out double r, out double g, out double b);
                    SetSample(dst, 0, x, y, 0, r * red + g * green + b * blue);
                }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Type conversion with saturation: colour to one channel by the coefficients, one
        /// channel to colour by repeating it, otherwise value by value.
        /// </summary>
        public static unsafe int fnFIE_type_convert(FHANDLE hsrc, FHANDLE hdst, double red, double green, double blue)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (!CnvSameSize(src, dst)) return (int)f_err.F_ERR_INVALID_IMAGE;
            int sc = CnvColors(src->type), dc = CnvColors(dst->type);
            if (sc > 0 && dc == 0 && dst->channels == 1) return fnFIE_gray_scale(hsrc, hdst, red, green, blue);
            if (sc == 0 && dc > 0)
            {
                if (src->channels != 1) return (int)f_err.F_ERR_INVALID_IMAGE;
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                    {
                        double v = GetSample(src, 0, x, y, 0);
                        for (int k = 0; k < 3; k++) SetSample(dst, 0, x, y, k, v);
                        if (dc == 4) SetSample(dst, 0, x, y, 3, 255);
                    }
                return (int)f_err.F_ERR_NONE;
            }
            if (src->channels != dst->channels || sc != dc) return (int)f_err.F_ERR_INVALID_IMAGE;
            int samples = Math.Max(1, sc);
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        for (int k = 0; k < samples; k++)
                            SetSample(dst, c, x, y, k, GetSample(src, c, x, y, k));
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Planes R, G, B (and A) of a multi-channel image into one RGB image.</summary>
        public static unsafe int fnFIE_pack(FHANDLE hsrc, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            int dc = CnvColors(dst->type);
            if (dc == 0 || src->channels < 3 || !CnvSameSize(src, dst)) return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                    for (int k = 0; k < dc; k++)
                        SetSample(dst, 0, x, y, CnvSample(k), k < src->channels ? GetSample(src, k, x, y, 0) : 255);
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>An RGB image into planes R, G, B (and A) of a multi-channel image.</summary>
        public static unsafe int fnFIE_unpack(FHANDLE hsrc, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            int sc = CnvColors(src->type);
            if (sc == 0 || CnvColors(dst->type) > 0 || dst->channels < 3 || dst->channels > sc || !CnvSameSize(src, dst))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                    for (int k = 0; k < dst->channels; k++)
                        SetSample(dst, k, x, y, 0, GetSample(src, 0, x, y, CnvSample(k)));
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Each channel (or each colour R, G, B, A of an RGB image) into its own 1-channel image.</summary>
        public static unsafe int fnFIE_split(FHANDLE hsrc, FHANDLE[] hdst)
        {
            FIE_IMG* src = Img(hsrc);
            if (src == null || hdst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            int sc = CnvColors(src->type), n = sc > 0 ? sc : src->channels;
            if (hdst.Length < n) return (int)f_err.F_ERR_INVALID_PARAM;
            for (int k = 0; k < n; k++)
            {
                FIE_IMG* dst = Img(hdst[k]);
                if (dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
                if (dst->channels != 1 || CnvColors(dst->type) > 0 || !CnvSameSize(src, dst)) return (int)f_err.F_ERR_INVALID_IMAGE;
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        SetSample(dst, 0, x, y, 0, sc > 0 ? GetSample(src, 0, x, y, CnvSample(k)) : GetSample(src, k, x, y, 0));
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>1-channel images into the channels of one image (or the colours R, G, B, A of an RGB image).</summary>
        public static unsafe int fnFIE_combine(FHANDLE[] hsrc, FHANDLE hdst)
        {
            FIE_IMG* dst = Img(hdst);
            if (dst == null || hsrc == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            int dc = CnvColors(dst->type), n = dc > 0 ? Math.Min(dc, 3) : dst->channels;
            if (hsrc.Length < n || (dc == 0 && hsrc.Length != n)) return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int k = 0; k < hsrc.Length && k < Math.Max(n, dc); k++)
            {
                FIE_IMG* src = Img(hsrc[k]);
                if (src == null) return (int)f_err.F_ERR_INVALID_OBJECT;
                if (src->channels != 1 || !CnvSameSize(src, dst)) return (int)f_err.F_ERR_INVALID_IMAGE;
                for (int y = 0; y < dst->height; y++)
                    for (int x = 0; x < dst->width; x++)
                    {
                        double v = GetSample(src, 0, x, y, 0);
                        if (dc > 0) SetSample(dst, 0, x, y, CnvSample(k), v);
                        else SetSample(dst, k, x, y, 0, v);
                    }
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>One channel (gray repeated) or three channels (R, G, B) into an RGB image.</summary>
        public static unsafe int fnFIE_true_color(FHANDLE hsrc, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc);
            if (src == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            return src->channels >= 3 ? fnFIE_pack(hsrc, hdst) : fnFIE_type_convert(hsrc, hdst, 0, 0, 0);
        }

        /// <summary>
        /// Pseudo colour of a 1-channel image: its range [0, 255] (UC8) or [min, max] mapped
        /// from blue through cyan, green and yellow to red.
        /// </summary>
        public static unsafe int fnFIE_pseudo_color(FHANDLE hsrc, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (src->channels != 1 || CnvColors(src->type) > 0 || CnvColors(dst->type) == 0 || !CnvSameSize(src, dst))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            double lo = 0, hi = 255;
            if (src->type != (int)f_imgtype.F_IMG_UC8)
            {
                lo = double.MaxValue; hi = double.MinValue;
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                    {
                        double v = GetSample(src, 0, x, y, 0);
                        lo = Math.Min(lo, v); hi = Math.Max(hi, v);
                    }
            }
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                {
                    double t = hi > lo ? (GetSample(src, 0, x, y, 0) - lo) / (hi - lo) : 0;
                    double r = Math.Min(1, Math.Max(0, 4 * t - 2)), g = Math.Min(1, Math.Max(0, t < 0.5 ? 4 * t : 4 - 4 * t)), b = Math.Min(1, Math.Max(0, 2 - 4 * t));
                    SetSample(dst, 0, x, y, 2, 255 * r);
                    SetSample(dst, 0, x, y, 1, 255 * g);
                    SetSample(dst, 0, x, y, 0, 255 * b);
                    if (CnvColors(dst->type) == 4) SetSample(dst, 0, x, y, 3, 255);
                }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Hue (degrees), saturation and value (0 to 255) of an RGB colour.</summary>
        private static void CnvHsv(double r, double g, double b, out double h, out double s, out double v)
        {
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            v = max;
            s = max > 0 ? 255 * d / max : 0;
            if (d == 0) h = 0;
            else if (max == r) h = 60 * ((g - b) / d);
            else if (max == g) h = 60 * ((b - r) / d + 2);
            else h = 60 * ((r - g) / d + 4);
            if (h < 0) h += 360;
        }

        /// <summary>An RGB image into three planes H (degrees scaled to 0..255), S and V.</summary>
        public static unsafe int fnFIE_rgb_to_hsv(FHANDLE hsrc, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (CnvColors(src->type) == 0 || CnvColors(dst->type) > 0 || dst->channels != 3 || !CnvSameSize(src, dst))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                {
                    CnvRgb(src, x, y, out double r, out double g, out double b);
                    CnvHsv(r, g, b, out double h, out double s, out double v);
                    SetSample(dst, 0, x, y, 0, h * 256 / 360);
                    SetSample(dst, 1, x, y, 0, s);
                    SetSample(dst, 2, x, y, 0, v);
                }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// The value (V) of the pixels whose hue lies within hueRange degrees of hueBase and whose
        /// saturation lies in [satL, satH]; 0 elsewhere.
        /// </summary>
        public static unsafe int fnFIE_hsv_to_gray(FHANDLE hsrc, FHANDLE hdst, double hueBase, double hueRange, double satL, double satH)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (hueRange < 0 || satL > satH) return (int)f_err.F_ERR_INVALID_PARAM;
            if (CnvColors(src->type) == 0 || CnvColors(dst->type) > 0 || dst->channels != 1 || !CnvSameSize(src, dst))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                {
                    CnvRgb(src, x, y, out double r, out double g, out double b);
                    CnvHsv(r, g, b, out double h, out double s, out double v);
                    double dh = Math.Abs(h - hueBase) % 360;
                    if (dh > 180) dh = 360 - dh;
                    SetSample(dst, 0, x, y, 0, dh <= hueRange && s >= satL && s <= satH ? v : 0);
                }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Shrinks by an integer magnification: each pixel is the mean of its m x m block.</summary>
        public static unsafe int fnFIE_shrink(FHANDLE hsrc, FHANDLE hdst, int m)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (m < 1) return (int)f_err.F_ERR_INVALID_PARAM;
            if (src->channels != dst->channels || dst->width != src->width / m || dst->height != src->height / m
                || !FltScalar(src->type) || !FltScalar(dst->type))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < dst->height; y++)
                    for (int x = 0; x < dst->width; x++)
                    {
                        double sum = 0;
                        for (int j = 0; j < m; j++)
                            for (int i = 0; i < m; i++)
                                sum += GetSample(src, c, x * m + i, y * m + j, 0);
                        SetSample(dst, c, x, y, 0, sum / (m * m));
                    }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Copies the source into the destination at (left, top); the destination pixels outside
        /// it take the border mode's values.
        /// </summary>
        public static unsafe int fnFIE_copy_border(FHANDLE hsrc, FHANDLE hdst, int left, int top, int border, double bval)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (left < 0 || top < 0 || border <= (int)f_border_mode.F_BORDER_NONE || border > (int)f_border_mode.F_BORDER_MIRROR2)
                return (int)f_err.F_ERR_INVALID_PARAM;
            if (src->channels != dst->channels || !FltScalar(src->type) || !FltScalar(dst->type))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src->channels; c++)
            {
                double[] p = FltRead(src, c);
                for (int y = 0; y < dst->height; y++)
                    for (int x = 0; x < dst->width; x++)
                        SetSample(dst, c, x, y, 0, FltAt(p, src->width, src->height, x - left, y - top, border, bval));
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Chessboard of stepX x stepY cells shifted by (shiftX, shiftY): the cell holding the
        /// shifted origin is 0, its neighbours take the type's largest value (1 for float types).
        /// </summary>
        public static unsafe int fnFIE_chessboard(FHANDLE hdst, int stepX, int stepY, int shiftX, int shiftY)
        {
            FIE_IMG* dst = Img(hdst);
            if (dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (stepX < 1 || stepY < 1) return (int)f_err.F_ERR_INVALID_PARAM;
            if (!FltScalar(dst->type)) return (int)f_err.F_ERR_INVALID_IMAGE;
            TypeRange(dst->type, out double min, out double max);
            if (max > 65535) max = 255;
            for (int c = 0; c < dst->channels; c++)
                for (int y = 0; y < dst->height; y++)
                    for (int x = 0; x < dst->width; x++)
                    {
                        int cx = (int)Math.Floor((x - shiftX) / (double)stepX), cy = (int)Math.Floor((y - shiftY) / (double)stepY);
                        SetSample(dst, c, x, y, 0, ((cx + cy) & 1) == 0 ? 0 : max);
                    }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Jaehne test pattern (zone plate): M/2 (1 + cos(pi r^2 / (2 R))) with r the distance to
        /// the centre and R half the smaller side, so the frequency grows to the Nyquist limit at R.
        /// </summary>
        public static unsafe int fnFIE_jaehne(FHANDLE hdst)
        {
            FIE_IMG* dst = Img(hdst);
            if (dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (!FltScalar(dst->type)) return (int)f_err.F_ERR_INVALID_IMAGE;
            TypeRange(dst->type, out double min, out double max);
            if (max > 65535) max = 255;
            double cx = (dst->width - 1) / 2.0, cy = (dst->height - 1) / 2.0, rr = Math.Max(1, Math.Min(dst->width, dst->height) / 2.0);
            for (int c = 0; c < dst->channels; c++)
                for (int y = 0; y < dst->height; y++)
                    for (int x = 0; x < dst->width; x++)
                    {
                        double r2 = (x - cx) * (x - cx) + (y - cy) * (y - cy);
                        SetSample(dst, c, x, y, 0, max / 2 * (1 + Math.Cos(Math.PI * r2 / (2 * rr))));
                    }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Copies the pixels whose every channel c lies in [lo[c], hi[c]]; the other pixels
        /// become 0 (clearBack 1) or are left as they are (clearBack 0).
        /// </summary>
        public static unsafe int fnFIE_extract(FHANDLE hsrc, FHANDLE hdst, double[] lo, double[] hi, int clearBack)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (lo == null || hi == null || lo.Length < src->channels || hi.Length < src->channels) return (int)f_err.F_ERR_INVALID_PARAM;
            // a one-channel BIN destination takes the mask (1) of the pixels in range
            bool mask = dst->type == (int)f_imgtype.F_IMG_BIN && dst->channels == 1;
            if (!FltScalar(src->type) || !FltScalar(dst->type) || (src->channels != dst->channels && !mask) || !CnvSameSize(src, dst))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int y = 0; y < src->height; y++)
                for (int x = 0; x < src->width; x++)
                {
                    bool inside = true;
                    for (int c = 0; c < src->channels && inside; c++)
                    {
                        double v = GetSample(src, c, x, y, 0);
                        inside = v >= lo[c] && v <= hi[c];
                    }
                    if (!inside && clearBack == 0) continue;
                    if (mask) { SetSample(dst, 0, x, y, 0, inside ? 1 : 0); continue; }
                    for (int c = 0; c < src->channels; c++)
                        SetSample(dst, c, x, y, 0, inside ? GetSample(src, c, x, y, 0) : 0);
                }
            return (int)f_err.F_ERR_NONE;
        }
    }
}

