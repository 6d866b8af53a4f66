// Stand-in for the fvalg native image library (fvalg*.dll): table (LUT) conversion of UC8 and
// US16 images, computed in managed code.
using System;

namespace braderio
{
    public static partial class api
    {
        /// <summary>dst = table[src] for every pixel of every channel of a UC8 or US16 image.</summary>
        public static int fnFIE_lut_convert(FHANDLE hsrc, FHANDLE hdst, double[] table)
        {
            return LutConvert(hsrc, hdst, c => table);
        }

        /// <summary>dst = tables[c][src] for every pixel of channel c of a UC8 or US16 image.</summary>
        public static int fnFIE_lut_convert_ch(FHANDLE hsrc, FHANDLE hdst, double[][] tables)
        {
            if (tables == null) return (int)f_err.F_ERR_INVALID_PARAM;
            return LutConvert(hsrc, hdst, c => c < tables.Length ? tables[c] : null);
        }

        /// <summary>
        /// Every channel needs a table that holds an entry for each value it has; otherwise
        /// F_ERR_INVALID_PARAM and the destination is left as it was.
        /// </summary>
        private static unsafe int LutConvert(FHANDLE hsrc, FHANDLE hdst, Func<int, double[]> tableOf)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if ((src->type != (int)f_imgtype.F_IMG_UC8 && src->type != (int)f_imgtype.F_IMG_US16) || !FltScalar(dst->type))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            if (src->width != dst->width || src->height != dst->height || src->channels != dst->channels)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src->channels; c++)
            {
                double[] table = tableOf(c);
                if (table == null) return (int)f_err.F_ERR_INVALID_PARAM;
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        if (GetSample(src, c, x, y, 0) >= table.Length) return (int)f_err.F_ERR_INVALID_PARAM;
            }
            for (int c = 0; c < src->channels; c++)
            {
                double[] table = tableOf(c);
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                        SetSample(dst, c, x, y, 0, table[(int)GetSample(src, c, x, y, 0)]);
            }
            return (int)f_err.F_ERR_NONE;
        }
    }
}
