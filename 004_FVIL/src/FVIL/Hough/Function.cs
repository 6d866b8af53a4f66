/*
 * Adds Hough overloads that accept a CFviEdgeResult and forward it as IEnumerable<CFviEdgeData>.
 * It also adds CircleHough forms that default refinement to off. ToEdgeResult works the other way,
 * copying any edge sequence into a new CFviEdgeResult.
 */
using FVIL.Edge;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FVCL.Edge;
using FVCL.Hough;
using FVIL.Hough;
using DRAVELIN.Hough;

namespace FVIL.Hough
{
    public abstract partial class Function
    {
        public static CFviLineHoughResult LineHough(CFviEdgeResult edges, CFviLineHoughParam param)
        {
            // The cast makes overload resolution pick the IEnumerable<CFviEdgeData> form; without
            // it the call would bind to this same method and recurse without end.
            return LineHough((IEnumerable<CFviEdgeData>) edges, param);
        }

        public static List<CFviEdgeData> GetSupportEdges(
            CFviLineHoughData line,
            CFviEdgeResult edges,
            int err_r,
            int err_q,
            Enum sort_type)
        {
            return GetSupportEdges(line, (IEnumerable<CFviEdgeData>) edges, err_r, err_q, sort_type);
        }

        public static CFviLineHoughData RefineByLSM(
            CFviLineHoughData line,
            CFviEdgeResult edges,
            int err_r,
            int err_q)
        {
            return RefineByLSM(line, (IEnumerable<CFviEdgeData>) edges, err_r, err_q);
        }

        public static CFviCircleHoughResult CircleHough(IEnumerable<CFviEdgeData> edges, CFviCircleHoughParam param)
        {
            // Refinement stays off unless it is requested through a three-argument form.
            return CircleHough(edges, param, false);
        }

        public static CFviCircleHoughResult CircleHough(
            CFviEdgeResult edges,
            CFviCircleHoughParam param,
            [MarshalAs(UnmanagedType.U1)] bool bRefine)
        {
            return CircleHough((IEnumerable<CFviEdgeData>) edges, param, bRefine);
        }

        public static CFviCircleHoughResult CircleHough(CFviEdgeResult edges, CFviCircleHoughParam param)
        {
            return CircleHough(edges, param, false);
        }

        internal static unsafe CFviEdgeResult ToEdgeResult(IEnumerable<CFviEdgeData> edges)
        {
            // A null sequence is rejected with INVALID_PARAMETER and a message, before any result
            // object is made.
            if (ReferenceEquals(edges, null))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::Function::ToEdgeResult", "edges is null");
            }

            var cFviEdgeResult = new CFviEdgeResult();
            var body = cFviEdgeResult.Body;
            var cFvEdgeResult = (CFvEdgeResult*) (void*) body;
            try
            {
                // The sequence is first materialized into a List so CopyFrom receives a concrete
                // list; a CFviException from the copy is re-raised with its code kept and this
                // method's location.
                cFviEdgeResult.CopyFrom(new List<CFviEdgeData>(edges));
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Hough::Function::ToEdgeResult");
            }

            return cFviEdgeResult;
        }
    }
}
