// Stand-in for the fvalg native image library (fvalg*.dll): table (LUT) conversion of UC8
// images, computed in managed code.
using System;

namespace braderio
{
    public static partial class api
    {
        /// <summary>dst = table[src] for every pixel of a UC8 image (256 entries).</summary>
        public static unsafe int fnFIE_lut_convert(FHANDLE hsrc, FHANDLE hdst, double[] table)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (table == null || table.Length < 256) return (int)f_err.F_ERR_INVALID_PARAM;
            if (src->type != (int)f_imgtype.F_IMG_UC8 || !FltScalar(dst->type)) return (int)f_err.F_ERR_INVALID_IMAGE;
            if (src->width != dst->width || src->height != dst->height || src->channels != dst->channels)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        SetSample(dst, c, x, y, 0, table[(int)GetSample(src, c, x, y, 0)]);
            return (int)f_err.F_ERR_NONE;
        }
    }
}
