// Stand-in for the fvalg native image library (fvalg*.dll): pixel arithmetic and logic between
// two images, with a constant and on one image, computed in managed code. Results saturate to
// the destination type; a mask image limits the work to its non-zero pixels.
using System;

namespace braderio
{
    public static partial class api
    {
        // Operation codes (the callers' FVCL.Operation.Op).
        private const int OP_ADD = 0, OP_SUB = 1, OP_DIFF = 2, OP_MUL = 3, OP_DIV = 4, OP_MAX = 5, OP_MIN = 6,
            OP_AND = 7, OP_OR = 8, OP_XOR = 9, OP_NAND = 10, OP_MASK = 11, OP_ABS = 20, OP_INVERT = 21, OP_NOT = 22, OP_SHIFT = 23;

        /// <summary>Bits of an integer type, 0 for others.</summary>
        private static int OpBits(int type)
        {
            switch ((f_imgtype)type)
            {
                case f_imgtype.F_IMG_BIN: return 1;
                case f_imgtype.F_IMG_UC8: return 8;
                case f_imgtype.F_IMG_S16: case f_imgtype.F_IMG_US16: return 16;
                case f_imgtype.F_IMG_I32: case f_imgtype.F_IMG_UI32: return 32;
                case f_imgtype.F_IMG_I64: return 64;
            }
            return 0;
        }

        /// <summary>a op b; the bitwise operations work on the bits of the destination type.</summary>
        private static double OpApply(int op, double a, double b, int type)
        {
            switch (op)
            {
                case OP_ADD: return a + b;
                case OP_SUB: return a - b;
                case OP_DIFF: return Math.Abs(a - b);
                case OP_MUL: return a * b;
                case OP_DIV: return b == 0 ? 0 : a / b;
                case OP_MAX: return Math.Max(a, b);
                case OP_MIN: return Math.Min(a, b);
                case OP_AND: return OpBitsOf((long)a & (long)b, type);
                case OP_OR: return OpBitsOf((long)a | (long)b, type);
                case OP_XOR: return OpBitsOf((long)a ^ (long)b, type);
                case OP_NAND: return OpBitsOf(~((long)a & (long)b), type);
            }
            return 0;
        }

        /// <summary>The low bits of v as a value of the type (sign-extended for signed types).</summary>
        private static double OpBitsOf(long v, int type)
        {
            int bits = OpBits(type);
            if (bits >= 64) return v;
            bool signed = type == (int)f_imgtype.F_IMG_S16 || type == (int)f_imgtype.F_IMG_I32;
            v &= (1L << bits) - 1;
            if (signed && (v & (1L << (bits - 1))) != 0) v -= 1L << bits;
            return v;
        }

        /// <summary>Checks the destination (and mask) against a source of w x h x ch.</summary>
        private static unsafe int OpCheck(FIE_IMG* src, FIE_IMG* dst, FHANDLE hmask, out FIE_IMG* mask)
        {
            mask = null;
            if (src == null || dst == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (!FltScalar(src->type) || !FltScalar(dst->type)) return (int)f_err.F_ERR_INVALID_IMAGE;
            if (src->width != dst->width || src->height != dst->height || src->channels != dst->channels)
                return (int)f_err.F_ERR_INVALID_IMAGE;
            if (hmask != IntPtr.Zero)
            {
                mask = Img(hmask);
                if (mask == null) return (int)f_err.F_ERR_INVALID_OBJECT;
                if (mask->width != src->width || mask->height != src->height || !FltScalar(mask->type))
                    return (int)f_err.F_ERR_INVALID_IMAGE;
            }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// dst = src1 op src2 pixel by pixel (division by 0 gives 0). OP_MASK copies src1 where
        /// src2 is non-zero and elsewhere writes 0 (clearBack 1) or leaves dst (clearBack 0).
        /// </summary>
        public static unsafe int fnFIE_img_arith(FHANDLE hsrc1, FHANDLE hsrc2, FHANDLE hdst, int op, FHANDLE hmask, int clearBack)
        {
            FIE_IMG* src1 = Img(hsrc1), src2 = Img(hsrc2), dst = Img(hdst);
            int st = OpCheck(src1, dst, hmask, out FIE_IMG* mask);
            if (st != 0) return st;
            if (src2 == null) return (int)f_err.F_ERR_INVALID_OBJECT;
            if (src2->width != src1->width || src2->height != src1->height || src2->channels != src1->channels || !FltScalar(src2->type))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            if (op < OP_ADD || op > OP_MASK) return (int)f_err.F_ERR_INVALID_PARAM;
            int bits = OpBits(dst->type);
            if (op >= OP_AND && op <= OP_NAND && (bits == 0 || OpBits(src1->type) == 0 || OpBits(src2->type) == 0))
                return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src1->channels; c++)
                for (int y = 0; y < src1->height; y++)
                    for (int x = 0; x < src1->width; x++)
                    {
                        if (mask != null && GetSample(mask, 0, x, y, 0) == 0) continue;
                        double a = GetSample(src1, c, x, y, 0), b = GetSample(src2, c, x, y, 0);
                        if (op == OP_MASK)
                        {
                            if (b != 0) SetSample(dst, c, x, y, 0, a);
                            else if (clearBack != 0) SetSample(dst, c, x, y, 0, 0);
                            continue;
                        }
                        SetSample(dst, c, x, y, 0, OpApply(op, a, b, dst->type));
                    }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>dst = src op value (value op src with swap); division by 0 gives 0.</summary>
        public static unsafe int fnFIE_img_arith_const(FHANDLE hsrc, double value, FHANDLE hdst, int op, int swap, FHANDLE hmask)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            int st = OpCheck(src, dst, hmask, out FIE_IMG* mask);
            if (st != 0) return st;
            if (op < OP_ADD || op > OP_NAND) return (int)f_err.F_ERR_INVALID_PARAM;
            int bits = OpBits(dst->type);
            if (op >= OP_AND && op <= OP_NAND && (bits == 0 || OpBits(src->type) == 0)) return (int)f_err.F_ERR_INVALID_IMAGE;
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                    {
                        if (mask != null && GetSample(mask, 0, x, y, 0) == 0) continue;
                        double a = GetSample(src, c, x, y, 0);
                        SetSample(dst, c, x, y, 0, swap != 0 ? OpApply(op, value, a, dst->type) : OpApply(op, a, value, dst->type));
                    }
            return (int)f_err.F_ERR_NONE;
        }

        /// <summary>
        /// One-image operations: |src|, inversion (min + max - src of the source type; -src for
        /// float types), bitwise not, and shifts by amount bits (left when positive, saturated).
        /// </summary>
        public static unsafe int fnFIE_img_unary(FHANDLE hsrc, FHANDLE hdst, int op, int amount)
        {
            FIE_IMG* src = Img(hsrc), dst = Img(hdst);
            int st = OpCheck(src, dst, default(FHANDLE), out FIE_IMG* mask);
            if (st != 0) return st;
            if (op < OP_ABS || op > OP_SHIFT || amount < -63 || amount > 63) return (int)f_err.F_ERR_INVALID_PARAM;
            int bits = OpBits(src->type);
            if ((op == OP_NOT || op == OP_SHIFT) && bits == 0) return (int)f_err.F_ERR_INVALID_IMAGE;
            TypeRange(src->type, out double min, out double max);
            bool isFloat = bits == 0;
            for (int c = 0; c < src->channels; c++)
                for (int y = 0; y < src->height; y++)
                    for (int x = 0; x < src->width; x++)
                    {
                        double a = GetSample(src, c, x, y, 0), v;
                        switch (op)
                        {
                            case OP_ABS: v = Math.Abs(a); break;
                            case OP_INVERT: v = isFloat ? -a : min + max - a; break;
                            case OP_NOT: v = OpBitsOf(~(long)a, src->type); break;
                            default: v = amount >= 0 ? a * Math.Pow(2, amount) : Math.Floor(a / Math.Pow(2, -amount)); break;
                        }
                        SetSample(dst, c, x, y, 0, v);
                    }
            return (int)f_err.F_ERR_NONE;
        }
    }
}
