// Stand-in for the fvalg native image library (fvalg*.dll): memory, setup and image objects.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace braderio
{
    /// <summary>
    /// Header of an image object. An FHANDLE points to it; the channel addresses follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FIE_IMG
    {
        public int objtype;     // f_objtag: root or child
        public int type;        // f_imgtype
        public int channels;
        public int width;
        public int height;
        public int bitoffset;   // BIN: bit of pixel x = 0 within the first word
        public IntPtr step;     // elements per row (BIN: 32-bit words, RGBTRIPLE: bytes)
        public IntPtr parent;   // child: the image it views
        public int owns;        // root: pixels are freed with the object
        public int reserved;
        // IntPtr adrs[channels] follows
    }

    public static partial class api
    {
        private static readonly HashSet<IntPtr> s_objects = new HashSet<IntPtr>();

        public static IntPtr fnOAL_calloc(SIZE_T num, SIZE_T size)
        {
            long n = num.ToInt64(), s = size.ToInt64();
            if (n < 0 || s < 0 || (s != 0 && n > long.MaxValue / s)) return IntPtr.Zero;
            long bytes = Math.Max(1, n * s);
            IntPtr p;
            try { p = Marshal.AllocHGlobal(new IntPtr(bytes)); }
            catch (OutOfMemoryException) { return IntPtr.Zero; }
            Zero(p, bytes);
            return p;
        }

        public static void fnOAL_free(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero) Marshal.FreeHGlobal(ptr);
        }

        private static unsafe void Zero(IntPtr p, long bytes)
        {
            ulong* w = (ulong*)p;
            long i = 0;
            for (; i < bytes / 8; i++) w[i] = 0;
            for (i *= 8; i < bytes; i++) ((byte*)p)[i] = 0;
        }

        public static int fnFIE_setup()
        {
            return (int)f_err.F_ERR_NONE;
        }

        public static unsafe F_MODELVIEW_PTR fnFIE_modelview_alloc_param()
        {
            IntPtr p = fnOAL_calloc(1, sizeof(F_MODELVIEW));
            if (p == IntPtr.Zero) return F_MODELVIEW_PTR.Zero;
            F_MODELVIEW* mv = (F_MODELVIEW*)p;
            mv->scale_x = 1.0;
            mv->scale_y = 1.0;
            return p;
        }

        public static int fnFIE_modelview_free_param(F_MODELVIEW_PTR param)
        {
            if (param == IntPtr.Zero) return (int)f_err.F_ERR_INVALID_PARAM;
            fnOAL_free(param);
            return (int)f_err.F_ERR_NONE;
        }

        // ---- image objects ----

        /// <summary>Bytes of one element of the type; BIN gives 0, an unknown type -1.</summary>
        internal static int ElementSize(int type)
        {
            switch ((f_imgtype)type)
            {
                case f_imgtype.F_IMG_BIN: return 0;
                case f_imgtype.F_IMG_UC8: return 1;
                case f_imgtype.F_IMG_S16:
                case f_imgtype.F_IMG_US16: return 2;
                case f_imgtype.F_IMG_I32:
                case f_imgtype.F_IMG_UI32:
                case f_imgtype.F_IMG_FLOAT:
                case f_imgtype.F_IMG_RGBQUAD: return 4;
                case f_imgtype.F_IMG_DOUBLE:
                case f_imgtype.F_IMG_I64: return 8;
                case f_imgtype.F_IMG_RGBTRIPLE: return 3;
                default: return -1;
            }
        }

        /// <summary>Bytes from one row to the next.</summary>
        internal static long RowBytes(int type, long step)
        {
            if (type == (int)f_imgtype.F_IMG_BIN) return step * 4;
            if (type == (int)f_imgtype.F_IMG_RGBTRIPLE) return step;
            return step * ElementSize(type);
        }

        internal static unsafe FIE_IMG* Img(FHANDLE h)
        {
            IntPtr p = h;
            lock (s_objects)
            {
                return s_objects.Contains(p) ? (FIE_IMG*)p : null;
            }
        }

        internal static unsafe IntPtr* Adrs(FIE_IMG* img)
        {
            return (IntPtr*)(img + 1);
        }

        private static unsafe FIE_IMG* NewHeader(int objtype, int type, int ch, int width, int height, long step)
        {
            FIE_IMG* img = (FIE_IMG*)fnOAL_calloc(1, sizeof(FIE_IMG) + ch * IntPtr.Size);
            if (img == null) return null;
            img->objtype = objtype;
            img->type = type;
            img->channels = ch;
            img->width = width;
            img->height = height;
            img->step = new IntPtr(step);
            lock (s_objects) s_objects.Add((IntPtr)img);
            return img;
        }

        public static unsafe FHANDLE fnFIE_img_root_alloc(int type, int ch, int width, int height)
        {
            int es = ElementSize(type);
            if (es < 0 || ch < 1 || width < 1 || height < 1) return (FHANDLE)IntPtr.Zero;
            // Rows start on 4-byte boundaries.
            long step;
            if (es == 0) step = (width + 31) / 32;
            else if (es == 3) step = ((long)width * 3 + 3) / 4 * 4;
            else step = ((long)width * es + 3) / 4 * 4 / es;
            long bytes = RowBytes(type, step) * height;

            FIE_IMG* img = NewHeader((int)f_objtag.F_OBJID_IMG_ROOT, type, ch, width, height, step);
            if (img == null) return (FHANDLE)IntPtr.Zero;
            img->owns = 1;
            for (int c = 0; c < ch; c++)
            {
                Adrs(img)[c] = fnOAL_calloc(1, bytes);
                if (Adrs(img)[c] == IntPtr.Zero)
                {
                    fnFIE_free_object(new FHANDLE((IntPtr)img));
                    return (FHANDLE)IntPtr.Zero;
                }
            }
            return new FHANDLE((IntPtr)img);
        }

        public static unsafe FHANDLE fnFIE_img_root_import_alloc(IntPtr[] ch_adrs, int ch, int type, IntPtr step, int width, int height)
        {
            int es = ElementSize(type);
            if (ch_adrs == null || ch < 1 || ch_adrs.Length < ch || es < 0 || width < 1 || height < 1)
                return (FHANDLE)IntPtr.Zero;
            long minStep = es == 0 ? (width + 31) / 32 : es == 3 ? (long)width * 3 : width;
            if (step.ToInt64() < minStep) return (FHANDLE)IntPtr.Zero;
            for (int c = 0; c < ch; c++)
                if (ch_adrs[c] == IntPtr.Zero) return (FHANDLE)IntPtr.Zero;

            FIE_IMG* img = NewHeader((int)f_objtag.F_OBJID_IMG_ROOT, type, ch, width, height, step.ToInt64());
            if (img == null) return (FHANDLE)IntPtr.Zero;
            for (int c = 0; c < ch; c++) Adrs(img)[c] = ch_adrs[c];
            return new FHANDLE((IntPtr)img);
        }

        public static unsafe FHANDLE fnFIE_img_child_alloc(FHANDLE parent, int x, int y, int width, int height)
        {
            return ChildAlloc(parent, -1, x, y, width, height);
        }

        public static unsafe FHANDLE fnFIE_img_child_alloc_single_ch(FHANDLE parent, int ch, int x, int y, int width, int height)
        {
            return ChildAlloc(parent, ch, x, y, width, height);
        }

        /// <summary>A view of a region of parent: all channels (ch &lt; 0) or one.</summary>
        private static unsafe FHANDLE ChildAlloc(FHANDLE parent, int ch, int x, int y, int width, int height)
        {
            FIE_IMG* p = Img(parent);
            if (p == null || ch >= p->channels) return (FHANDLE)IntPtr.Zero;
            if (x < 0 || y < 0 || width < 1 || height < 1 || x + width > p->width || y + height > p->height)
                return (FHANDLE)IntPtr.Zero;

            int n = ch < 0 ? p->channels : 1;
            FIE_IMG* img = NewHeader((int)f_objtag.F_OBJID_IMG_CHILD, p->type, n, width, height, p->step.ToInt64());
            if (img == null) return (FHANDLE)IntPtr.Zero;
            img->parent = (IntPtr)p;

            long offset = y * RowBytes(p->type, p->step.ToInt64());
            if (p->type == (int)f_imgtype.F_IMG_BIN)
            {
                int bit = p->bitoffset + x;
                offset += bit / 32 * 4;
                img->bitoffset = bit % 32;
            }
            else
            {
                offset += (long)x * ElementSize(p->type);
            }
            for (int c = 0; c < n; c++)
                Adrs(img)[c] = new IntPtr(Adrs(p)[ch < 0 ? c : ch].ToInt64() + offset);
            return new FHANDLE((IntPtr)img);
        }

        public static unsafe int fnFIE_free_object(FHANDLE hobj)
        {
            FIE_IMG* img = Img(hobj);
            if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            lock (s_objects) s_objects.Remove((IntPtr)img);
            if (img->owns != 0)
                for (int c = 0; c < img->channels; c++) fnOAL_free(Adrs(img)[c]);
            fnOAL_free((IntPtr)img);
            return (int)f_err.F_ERR_NONE;
        }

        public static unsafe int fnFIE_get_objtype(FHANDLE hobj)
        {
            FIE_IMG* img = Img(hobj);
            return img == null ? (int)f_err.F_ERR_INVALID_OBJECT : img->objtype;
        }

        public static unsafe int fnFIE_img_get_width(FHANDLE himg)
        {
            FIE_IMG* img = Img(himg);
            return img == null ? (int)f_err.F_ERR_INVALID_OBJECT : img->width;
        }

        public static unsafe int fnFIE_img_get_height(FHANDLE himg)
        {
            FIE_IMG* img = Img(himg);
            return img == null ? (int)f_err.F_ERR_INVALID_OBJECT : img->height;
        }

        public static unsafe int fnFIE_img_get_channels(FHANDLE himg)
        {
            FIE_IMG* img = Img(himg);
            return img == null ? (int)f_err.F_ERR_INVALID_OBJECT : img->channels;
        }

        public static unsafe int fnFIE_img_get_type(FHANDLE himg)
        {
            FIE_IMG* img = Img(himg);
            return img == null ? (int)f_err.F_ERR_INVALID_OBJECT : img->type;
        }

        /// <summary>Row step in elements (BIN: 32-bit words; RGBTRIPLE: bytes); -1 on error.</summary>
        public static unsafe IntPtr fnFIE_img_get_step(FHANDLE himg)
        {
            FIE_IMG* img = Img(himg);
            return img == null ? new IntPtr(-1) : img->step;
        }

        /// <summary>Address of pixel (0,0) of channel ch; zero on error or for BIN images.</summary>
        public static unsafe IntPtr fnFIE_img_get_ch_adrs(FHANDLE himg, int ch)
        {
            FIE_IMG* img = Img(himg);
            if (img == null || ch < 0 || ch >= img->channels || img->type == (int)f_imgtype.F_IMG_BIN) return IntPtr.Zero;
            return Adrs(img)[ch];
        }

        /// <summary>Word address and bit of pixel (0,0) of a BIN channel.</summary>
        public static unsafe int fnFIE_img_get_ch_binadrs(FHANDLE himg, int ch, ref IntPtr adrs, ref int bitoffset)
        {
            FIE_IMG* img = Img(himg);
            if (img == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (img->type != (int)f_imgtype.F_IMG_BIN) return (int)f_err.F_ERR_INVALID_IMAGE;
            if (ch < 0 || ch >= img->channels) return (int)f_err.F_ERR_INVALID_PARAM;
            adrs = Adrs(img)[ch];
            bitoffset = img->bitoffset;
            return (int)f_err.F_ERR_NONE;
        }
    }
}
