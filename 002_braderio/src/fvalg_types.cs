/*
 * Value types that mirror records of the native image library, each laid out sequentially so it
 * can cross to native code field by field in declaration order. Several carry a static init that
 * assigns every field, which gives callers a one-expression way to build a fully set value. Box
 * and segment types nest the point types, and the integer variants hold scaled fixed-point numbers
 * that must be divided back before use. FHANDLE wraps a native object pointer and compares equal
 * to IntPtr values. The property-grid converters at the end add no behaviour to their base
 * classes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace braderio
{
    // Value types of the native library that the binding and its callers use.

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct PNT_T
    {
        /// <summary>
        /// Two consecutive 32-bit ints, so a PNT_T occupies 8 bytes in the native layout.
        /// </summary>
        public int x;
        public int y;

        /// <summary>
        /// The local r is declared without new, and C# only lets it be returned because every field
        /// is assigned first. A field added to the struct later must also be set here, or this no
        /// longer compiles.
        /// </summary>
        public static PNT_T init(int x, int y)
        {
            PNT_T r;
            r.x = x;
            r.y = y;
            return r;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct DPNT_T
    {
        public double x;
        public double y;

        public static DPNT_T init(double x, double y)
        {
            DPNT_T r;
            r.x = x;
            r.y = y;
            return r;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DPNT3_T
    {
        public double x;
        public double y;
        public double z;
    }

    /// <summary>
    /// Edge point; q is the direction in radians.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct DEDGE_T
    {
        public double x;
        public double y;
        /// <summary>
        /// Radians, unlike F_EDGE below, which stores its direction in whole degrees.
        /// </summary>
        public double q;

        public static DEDGE_T init(double x, double y, double q)
        {
            DEDGE_T r;
            r.x = x;
            r.y = y;
            r.q = q;
            return r;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct QEDGE_T
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// Edge point; q in whole degrees, mag in fixed point (x16384).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE
    {
        public int x;
        public int y;
        /// <summary>
        /// Whole degrees: a direction of π/2 radians as held in DEDGE_T or F_DEDGE is stored here
        /// as 90.
        /// </summary>
        public int q;
        /// <summary>
        /// Fixed point scaled by 16384: a value of 16384 stands for 1.0 and 8192 for 0.5, so divide
        /// by 16384.0 to get the real magnitude.
        /// </summary>
        public int mag;

        public static F_EDGE init(int x, int y, int q, int mag)
        {
            F_EDGE r;
            r.x = x;
            r.y = y;
            r.q = q;
            r.mag = mag;
            return r;
        }
    }

    /// <summary>
    /// Edge point; q in radians.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F_DEDGE
    {
        public double x;
        public double y;
        public double q;
        public double mag;

        public static F_DEDGE init(double x, double y, double q, double mag)
        {
            F_DEDGE r;
            r.x = x;
            r.y = y;
            r.q = q;
            r.mag = mag;
            return r;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BOX_T
    {
        public PNT_T st;
        public PNT_T ed;

        /// <summary>
        /// (x1, y1) goes into st and (x2, y2) into ed as given, with no reordering: init(10, 20, 5,
        /// 5) keeps st at (10, 20), so callers that need st to be the top-left corner must pass the
        /// corners in that order.
        /// </summary>
        public static BOX_T init(int x1, int y1, int x2, int y2)
        {
            BOX_T r;
            r.st = PNT_T.init(x1, y1);
            r.ed = PNT_T.init(x2, y2);
            return r;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBOX_T
    {
        public DPNT_T st;
        public DPNT_T ed;

        public static DBOX_T init(double x1, double y1, double x2, double y2)
        {
            DBOX_T r;
            r.st = DPNT_T.init(x1, y1);
            r.ed = DPNT_T.init(x2, y2);
            return r;
        }
    }

    /// <summary>
    /// Gray search result; x and y are scaled by 100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F_GS_RESULT
    {
        /// <summary>
        /// Scaled by 100: x = 1234 means 12.34, so divide by 100.0 before using it as a coordinate;
        /// score is not scaled here.
        /// </summary>
        public int x;
        public int y;
        public int score;
    }

    /// <summary>
    /// Pattern search result; q in degrees, s the scale.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F_SEARCH_RESULT
    {
        public double x;
        public double y;
        public double q;
        public double s;
        public double score;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct HCD_CIRCLE_T
    {
        public double xc;
        public double yc;
        public double r;
        public double score;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CIRCLE_T
    {
        public PNT_T ct;
        public int radius;
    }

    /// <summary>
    /// Line aX + bY + c = 0 found by the line Hough, with its angle q and vote score.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct F_LH_LINE
    {
        public double a;
        public double b;
        public double c;
        public double q;
        public double score;
    }

    /// <summary>
    /// Line in fixed point: a and b scaled by 65536, c by 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LINE
    {
        /// <summary>
        /// a and b are scaled by 65536 and c by 16: a = 65536 means 1.0 and c = 160 means 10.0, so
        /// each coefficient has its own divisor.
        /// </summary>
        public int a;
        public int b;
        public int c;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DLINE_T
    {
        public double a;
        public double b;
        public double c;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SGMT_T
    {
        public PNT_T st;
        public PNT_T ed;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DSGMT_T
    {
        public DPNT_T st;
        public DPNT_T ed;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_RUNLENGTH
    {
        public int xs;
        public int xe;
        public int y;

        public static F_RUNLENGTH init(int xs, int xe, int y)
        {
            F_RUNLENGTH r;
            r.xs = xs;
            r.xe = xe;
            r.y = y;
            return r;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct FCOMPLEX
    {
        public double real;
        public double image;
    }

    /// <summary>
    /// Fields run blue, green, red, reserved, so a 4-byte entry holds its bytes in B, G, R order,
    /// not R, G, B.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }

    /// <summary>
    /// Managed view of a colour chart record (P_COLOR_CHART in memory).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct F_COLOR_CHART
    {
        /// <summary>
        /// Marshalled inline as exactly 3 doubles, followed by 6 inline doubles for mat. A
        /// default-constructed value holds null arrays, which is why init allocates both at their
        /// declared lengths.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] color;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public double[] mat;
        public f_colorcheck_flag flag;

        public static F_COLOR_CHART init()
        {
            // new zeroes every field, so flag starts at the zero value of f_colorcheck_flag before
            // the two arrays are allocated.
            F_COLOR_CHART r = new F_COLOR_CHART();
            r.color = new double[3];
            r.mat = new double[6];
            return r;
        }
    }

    /// <summary>
    /// Filter kernel: p points to size_y rows of size_x doubles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F_FILTER_KERNEL_T
    {
        /// <summary>
        /// Address of size_y rows of size_x doubles in row order: element (i, j) is at byte offset
        /// (j * size_x + i) * 8, so a 3 x 3 kernel spans 72 bytes. The struct holds only the
        /// address.
        /// </summary>
        public IntPtr p;
        public int size_x;
        public int size_y;
        public double denom;
        public int anchor_x;
        public int anchor_y;
    }

    public partial struct F_FILTER_KERNEL_T_PTR
    {
        /// <summary>
        /// Each read dereferences pointer when the property is accessed, so it shows the native
        /// record's current value and keeps no copy.
        /// </summary>
        private unsafe IntPtr p => ((F_FILTER_KERNEL_T*)pointer)->p;
        private unsafe int size_x => ((F_FILTER_KERNEL_T*)pointer)->size_x;
    }

    /// <summary>
    /// These records are declared with a single int, so each has a managed size of 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE_CLUST { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_FUZZY_BASE { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_FUZZY_SPEC { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_GA_RANGE { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_MEASURE_FILTER_RANGE { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_NN_COND { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_ARRAY_INDEX { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE_SOBEL_PARAMS { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE_CORR_PARAMS { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE_SOBEL_MAX_PARAMS { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE_CORR_MAX_PARAMS { public int reserved; }

    [StructLayout(LayoutKind.Sequential)]
    public struct F_EDGE_GROOVE_PARAMS { public int reserved; }

    public struct TP_RESULT_BASE { }

    /// <summary>
    /// A pair of values.
    /// </summary>
    public struct ValuePair<T1, T2>
    {
        public T1 Value1;
        public T2 Value2;
    }

    /// <summary>
    /// Handle of an image object of the library (points to its object header).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FHANDLE
    {
        /// <summary>
        /// The only field, so an FHANDLE is pointer-sized and is marshalled to native code as the
        /// bare pointer.
        /// </summary>
        private IntPtr handle;

        public FHANDLE(IntPtr ptr)
        {
            handle = ptr;
        }

        public unsafe void* ToPointer() => handle.ToPointer();
        /// <summary>
        /// Only another FHANDLE can be equal: a boxed IntPtr holding the same address fails the
        /// type test and returns false, even though operator == accepts IntPtr operands.
        /// </summary>
        public override bool Equals(object obj) => obj is FHANDLE h && h.handle == handle;
        public override int GetHashCode() => handle.GetHashCode();

        public static bool operator ==(FHANDLE a, FHANDLE b) => a.handle == b.handle;
        public static bool operator !=(FHANDLE a, FHANDLE b) => a.handle != b.handle;
        /// <summary>
        /// These overloads let a handle be compared with IntPtr.Zero directly, in either operand
        /// order, without converting it first.
        /// </summary>
        public static bool operator ==(FHANDLE a, IntPtr b) => a.handle == b;
        public static bool operator !=(FHANDLE a, IntPtr b) => a.handle != b;
        public static bool operator ==(IntPtr a, FHANDLE b) => a == b.handle;
        public static bool operator !=(IntPtr a, FHANDLE b) => a != b.handle;

        /// <summary>
        /// Wrapping a pointer must be written out as a cast, but unwrapping is implicit, so an
        /// FHANDLE can be passed anywhere an IntPtr is expected.
        /// </summary>
        public static explicit operator FHANDLE(IntPtr src) => new FHANDLE(src);
        public static implicit operator IntPtr(FHANDLE src) => src.handle;
    }

    /// <summary>
    /// No overrides, so a property grid shows these values the way ExpandableObjectConverter does:
    /// as expandable lists of sub-properties.
    /// </summary>
    public class RGB24Converter : ExpandableObjectConverter { }

    public class RGB32Converter : ExpandableObjectConverter { }

    /// <summary>
    /// No overrides, so it converts only what the base TypeConverter handles, such as ToString
    /// output for a string target.
    /// </summary>
    public class SIZE_T_Converter : TypeConverter { }
}
