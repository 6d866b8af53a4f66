/*
 * Hough transforms on raw edge arrays. Each call makes an empty output array, passes the edges,
 * the parameter object's native body and the output to a native routine, and throws a
 * CFviException on a nonzero status. LineHough has one form for integer and one for double edge
 * results. The GetSupportEdges forms here default the sort order to XSort.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FVCL.Edge;
using FVCL.Hough;
using FVIL.Edge;
using FVIL.Hough;
using DRAVELIN.Hough;
using braderio;

namespace FVIL.Hough
{
    public abstract partial class FunctionEx
    {
        public static unsafe HCD_CIRCLE_T_ARRAY CircleHough(
            DEDGE_T_ARRAY edges,
            CFviCircleHoughParam param,
            [MarshalAs(UnmanagedType.U1)] bool bRefine)
        {
            var hcd_CIRCLE_T_ARRAY = new HCD_CIRCLE_T_ARRAY();
            var body = param.Body;
            // A null param throws NullReferenceException on Body; the native routine reads the
            // parameters through this pointer.
            var param2 = (CFvCircleHoughParam*) (void*) body;
            // The native call fills the new circle array in place, and bRefine is passed through
            // unchanged.
            var num = FVCL.Hough.FunctionEx.CircleHough(edges._fvcl(), param2, hcd_CIRCLE_T_ARRAY._fvcl(), bRefine);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::Hough::FunctionEx::CircleHough");
            }

            return hcd_CIRCLE_T_ARRAY;
        }

        public static HCD_CIRCLE_T_ARRAY CircleHough(DEDGE_T_ARRAY edges, CFviCircleHoughParam param)
        {
            return CircleHough(edges, param, false);
        }

        public static unsafe F_LH_LINE_ARRAY LineHough(CFviEdgeResultI32 edges, CFviLineHoughParam param)
        {
            // Integer-coordinate edges; the D64 overload below follows the same steps and differs
            // only in the edge type.
            var f_LH_LINE_ARRAY = new F_LH_LINE_ARRAY();
            var body = param.Body;
            var param2 = (CFvLineHoughParam*) (void*) body;
            var num = FVCL.Hough.FunctionEx.LineHough(edges._fvcl(), param2, f_LH_LINE_ARRAY._fvcl());
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::Hough::FunctionEx::LineHough");
            }

            return f_LH_LINE_ARRAY;
        }

        public static unsafe F_LH_LINE_ARRAY LineHough(CFviEdgeResultD64 edges, CFviLineHoughParam param)
        {
            var f_LH_LINE_ARRAY = new F_LH_LINE_ARRAY();
            var body = param.Body;
            var param2 = (CFvLineHoughParam*) (void*) body;
            var num = FVCL.Hough.FunctionEx.LineHough(edges._fvcl(), param2, f_LH_LINE_ARRAY._fvcl());
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::Hough::FunctionEx::LineHough");
            }

            return f_LH_LINE_ARRAY;
        }

        public static CFviEdgeResultI32 GetSupportEdges(
            F_LH_LINE line,
            CFviEdgeResultI32 edges,
            int err_r,
            int err_q)
        {
            // XSort is passed by reference, so the callee may change it, but any updated value is
            // dropped when this method returns.
            var sortType = SortType.XSort;
            return GetSupportEdges(line, edges, err_r, err_q, ref sortType);
        }

        public static CFviEdgeResultD64 GetSupportEdges(F_LH_LINE line, CFviEdgeResultD64 edges, int err_r, int err_q)
        {
            var sortType = SortType.XSort;
            return GetSupportEdges(line, edges, err_r, err_q, ref sortType);
        }
    }
}
