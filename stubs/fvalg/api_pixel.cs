// Stand-in for the fvalg native image library (fvalg*.dll): pixel access, copy and point operations.
using System;

namespace braderio
{
    public static partial class api
    {
        /// <summary>Samples per pixel: 3 for RGBTRIPLE, 4 for RGBQUAD, else 1.</summary>
        internal static int SamplesPerPixel(int type)
        {
            if (type == (int)f_imgtype.F_IMG_RGBTRIPLE) return 3;
            if (type == (int)f_imgtype.F_IMG_RGBQUAD) return 4;
            return 1;
        }

        internal static unsafe double GetSample(FIE_IMG* img, int c, int x, int y, int s)
        {
            byte* row = (byte*)Adrs(img)[c] + y * RowBytes(img->type, img->step.ToInt64());
            switch ((f_imgtype)img->type)
            {
                case f_imgtype.F_IMG_BIN:
                    {
                        int bit = img->bitoffset + x;
                        return (((uint*)row)[bit / 32] >> (31 - bit % 32)) & 1u;
                    }
                case f_imgtype.F_IMG_UC8: return row[x];
                case f_imgtype.F_IMG_S16: return ((short*)row)[x];
                case f_imgtype.F_IMG_US16: return ((ushort*)row)[x];
                case f_imgtype.F_IMG_DOUBLE: return ((double*)row)[x];
                case f_imgtype.F_IMG_I32: return ((int*)row)[x];
                case f_imgtype.F_IMG_UI32: return ((uint*)row)[x];
                case f_imgtype.F_IMG_I64: return ((long*)row)[x];
                case f_imgtype.F_IMG_FLOAT: return ((float*)row)[x];
                case f_imgtype.F_IMG_RGBQUAD: return row[x * 4 + s];
                case f_imgtype.F_IMG_RGBTRIPLE: return row[x * 3 + s];
            }
            return 0;
        }

        /// <summary>Writes v rounded and saturated to the image type.</summary>
        internal static unsafe void SetSample(FIE_IMG* img, int c, int x, int y, int s, double v)
        {
            byte* row = (byte*)Adrs(img)[c] + y * RowBytes(img->type, img->step.ToInt64());
            switch ((f_imgtype)img->type)
            {
                case f_imgtype.F_IMG_BIN:
                    {
                        int bit = img->bitoffset + x;
                        uint* w = (uint*)row + bit / 32;
                        if (Sat(v, 0, 1) != 0) *w |= 1u << (31 - bit % 32);
                        else *w &= ~(1u << (31 - bit % 32));
                        return;
                    }
                case f_imgtype.F_IMG_UC8: row[x] = (byte)Sat(v, 0, 255); return;
                case f_imgtype.F_IMG_S16: ((short*)row)[x] = (short)Sat(v, short.MinValue, short.MaxValue); return;
                case f_imgtype.F_IMG_US16: ((ushort*)row)[x] = (ushort)Sat(v, 0, ushort.MaxValue); return;
                case f_imgtype.F_IMG_DOUBLE: ((double*)row)[x] = v; return;
                case f_imgtype.F_IMG_I32: ((int*)row)[x] = (int)Sat(v, int.MinValue, int.MaxValue); return;
                case f_imgtype.F_IMG_UI32: ((uint*)row)[x] = (uint)Sat(v, 0, uint.MaxValue); return;
                case f_imgtype.F_IMG_I64: ((long*)row)[x] = (long)Sat(v, long.MinValue, long.MaxValue); return;
                case f_imgtype.F_IMG_FLOAT: ((float*)row)[x] = (float)v; return;
                case f_imgtype.F_IMG_RGBQUAD: row[x * 4 + s] = (byte)Sat(v, 0, 255); return;
                case f_imgtype.F_IMG_RGBTRIPLE: row[x * 3 + s] = (byte)Sat(v, 0, 255); return;
            }
        }

        private static double Sat(double v, double min, double max)
        {
            if (double.IsNaN(v)) return 0;
            v = Math.Round(v, MidpointRounding.AwayFromZero);
            return v < min ? min : v > max ? max : v;
        }

        /// <summary>Value range of a type (float types: 0..1).</summary>
        private static void TypeRange(int type, out double min, out double max)
        {
            switch ((f_imgtype)type)
            {
                case f_imgtype.F_IMG_BIN: min = 0; max = 1; return;
                case f_imgtype.F_IMG_S16: min = short.MinValue; max = short.MaxValue; return;
                case f_imgtype.F_IMG_US16: min = 0; max = ushort.MaxValue; return;
                case f_imgtype.F_IMG_I32: min = int.MinValue; max = int.MaxValue; return;
                case f_imgtype.F_IMG_UI32: min = 0; max = uint.MaxValue; return;
                case f_imgtype.F_IMG_I64: min = long.MinValue; max = long.MaxValue; return;
                case f_imgtype.F_IMG_FLOAT:
                case f_imgtype.F_IMG_DOUBLE: min = 0; max = 1; return;
                default: min = 0; max = 255; return;
            }
        }

        /// <summary>Checks two images for validity, equal size and channels, and (if asked) equal type.</summary>
        private static unsafe int CheckPair(FIE_IMG* src, FIE_IMG* dst, bool sameType)
        {
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (src->width != dst->width || src->height != dst->height || src->channels != dst->channels)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            if (sameType ? src->type != dst->type : SamplesPerPixel(src->type) != SamplesPerPixel(dst->type))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            return (int)f_err.F_ERR_NONE;
        }

        public static unsafe int fnFIE_img_copy(FHANDLE hsrc, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            int err = CheckPair(src, dst, true);
            if (err != 0) return err;
            if (src->type == (int)f_imgtype.F_IMG_BIN)
                return fnFIE_img_copy_ex(hsrc, hdst, 0, 0, 1);
            long bytes = (long)src->width * ElementSize(src->type);
            long ss = RowBytes(src->type, src->step.ToInt64()), ds = RowBytes(dst->type, dst->step.ToInt64());
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    Buffer.MemoryCopy((byte*)Adrs(src)[c] + y * ss, (byte*)Adrs(dst)[c] + y * ds, bytes, bytes);
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// Copy into the destination type. mode 0: (src - offset) * scale; mode 1: the source
        /// min..max (over all channels) mapped onto the destination range. Saturated.
        /// </summary>
        public static unsafe int fnFIE_img_copy_ex(FHANDLE hsrc, FHANDLE hdst, int mode, double offset, double scale)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            int err = CheckPair(src, dst, false);
            if (err != 0) return err;
            int spp = SamplesPerPixel(src->type);
            if (mode == 1)
            {
                double lo = double.MaxValue, hi = double.MinValue;
                for (int c = 0; c < src->channels; c++)
                    for (int y = 0; y < src->height; y++)
                        for (int x = 0; x < src->width; x++)
                            for (int s = 0; s < spp; s++)
                            {
                                double v = GetSample(src, c, x, y, s);
                                if (v < lo) lo = v;
                                if (v > hi) hi = v;
                            }
                TypeRange(dst->type, out double dmin, out double dmax);
                offset = lo;
                scale = hi > lo ? (dmax - dmin) / (hi - lo) : 0;
                if (dmin != 0) offset -= dmin / (scale == 0 ? 1 : scale);
            }
            else if (mode != 0)
            {
                return (int)f_err.F_ERR_INVALID_PARAM;
            }
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        for (int s = 0; s < spp; s++)
                            SetSample(dst, c, x, y, s, (GetSample(src, c, x, y, s) - offset) * scale);
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>dst = max(src, value) per sample.</summary>
        public static unsafe int fnFIE_img_max_const(FHANDLE hsrc, double value, FHANDLE hdst)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            int err = CheckPair(src, dst, true);
            if (err != 0) return err;
            int spp = SamplesPerPixel(src->type);
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        for (int s = 0; s < spp; s++)
                            SetSample(dst, c, x, y, s, Math.Max(GetSample(src, c, x, y, s), value));
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>Sets every sample of every channel to value.</summary>
        public static unsafe int fnFIE_img_clear(FHANDLE himg, double value)
        {
            FIE_IMG* img = Img(himg);
            if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            int spp = SamplesPerPixel(img->type);
            for (int c = 0; c < img->channels; c++)
                for (int y = 0; y < img->height; y++)
                    for (int x = 0; x < img->width; x++)
                        for (int s = 0; s < spp; s++)
                            SetSample(img, c, x, y, s, value);
            return (int)f_err.F_ERR_NONE;
        }
    }
}
