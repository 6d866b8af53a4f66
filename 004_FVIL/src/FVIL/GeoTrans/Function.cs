/*
 * Static geometric helpers. Each creates a fresh output object, hands its native pointer with the
 * inputs to the matching native routine, and turns any nonzero status into a CFviException
 * carrying that code and the method's location. The matrix builders produce a CFviMatrix for a
 * shift or a scale. The point mappers push a point array through an existing matrix, and the
 * estimators fit a matrix to two corresponding point arrays.
 */
using System.Runtime.CompilerServices;
using FVIL.Data;
using FVIL.GeoTrans;

namespace FVIL.GeoTrans
{
    public abstract class Function
    {
        public static unsafe CFviMatrix CalcMatrixShift(double dx, double dy)
        {
            // The result matrix is created here and filled in place by the native call; it is
            // returned only when the status is zero.
            CFviMatrix cFviMatrix = new CFviMatrix();
            var data = cFviMatrix._fvcl();
            var num = FVCL.GeoTrans.Function.CalcMatrixShift(dx, dy, data);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::GeoTrans::Function::CalcMatrixShift");
            }

            return cFviMatrix;
        }

        public static unsafe CFviMatrix CalcMatrixScale(double sx, double sy)
        {
            CFviMatrix cFviMatrix = new CFviMatrix();
            var data = cFviMatrix._fvcl();
            var num = FVCL.GeoTrans.Function.CalcMatrixScale(sx, sy, data);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::GeoTrans::Function::CalcMatrixScale");
            }

            return cFviMatrix;
        }

        public static unsafe DPNT_T_ARRAY AffineNPOINTS(CFviMatrix matrix, DPNT_T_ARRAY src)
        {
            var dpnt_T_ARRAY = new DPNT_T_ARRAY();
            var body = matrix.Body;
            // A null matrix argument fails with NullReferenceException on Body. This check covers
            // a matrix whose native body pointer is zero and reports it as INVALID_PARAMETER.
            var m = (FVCL.Data.CFvMatrix*) (void*) body;
            if (m == null)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::Function::AffineNPOINTS");
            }

            var src2 = src._fvcl();
            // The output array starts empty and is filled by the native call through this pointer.
            var dst = dpnt_T_ARRAY._fvcl();
            var num = FVCL.GeoTrans.Function.AffineNPOINTS(m, src2, dst);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::GeoTrans::Function::AffineNPOINTS");
            }

            return dpnt_T_ARRAY;
        }

        public static unsafe DPNT_T_ARRAY PerspectiveNPOINTS(CFviMatrix matrix, DPNT_T_ARRAY src)
        {
            var dpnt_T_ARRAY = new DPNT_T_ARRAY();
            var body = matrix.Body;
            // Same zero-body check as AffineNPOINTS, made before any point is mapped.
            var m = (FVCL.Data.CFvMatrix*) (void*) body;
            if (m == null)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::Function::PerspectiveNPOINTS");
            }

            var src2 = src._fvcl();
            var dst = dpnt_T_ARRAY._fvcl();
            var num = FVCL.GeoTrans.Function.PerspectiveNPOINTS(m, src2, dst);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::GeoTrans::Function::PerspectiveNPOINTS");
            }

            return dpnt_T_ARRAY;
        }

        public static unsafe CFviMatrix EstimateMatrixAffine(DPNT_T_ARRAY fromPoints, DPNT_T_ARRAY toPoints)
        {
            CFviMatrix cFviMatrix = new CFviMatrix();
            var body = cFviMatrix.Body;
            // Unlike the point mappers, the estimators pass the new matrix body on without a
            // zero-pointer check.
            var m = (FVCL.Data.CFvMatrix*) (void*) body;
            var from = fromPoints._fvcl();
            var to = toPoints._fvcl();
            // The native routine writes the fitted matrix into m, and its status code alone
            // decides between returning the matrix and throwing.
            var num = FVCL.GeoTrans.Function.EstimateMatrixAffine(m, from, to);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::GeoTrans::Function::EstimateMatrixAffine");
            }

            return cFviMatrix;
        }

        public static unsafe CFviMatrix EstimateMatrixPerspective(DPNT_T_ARRAY fromPoints, DPNT_T_ARRAY toPoints)
        {
            CFviMatrix cFviMatrix = new CFviMatrix();
            var body = cFviMatrix.Body;
            var m = (FVCL.Data.CFvMatrix*) (void*) body;
            var from = fromPoints._fvcl();
            var to = toPoints._fvcl();
            var num = FVCL.GeoTrans.Function.EstimateMatrixPerspective(m, from, to);
            if (num != 0)
            {
                throw new CFviException(num, "FVIL::GeoTrans::Function::EstimateMatrixPerspective");
            }

            return cFviMatrix;
        }
    }
}
