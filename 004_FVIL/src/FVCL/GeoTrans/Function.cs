/*
 * Builds, applies and estimates 3x3 geometric matrices on FVCL matrix records. The shift and scale
 * helpers fill a nine-value array and store it through Geo.WriteMatrix. Each point-mapping and
 * estimation entry passes to Geo with a flag that picks the affine or perspective form, and Geo
 * does the native work. Each method returns 0 on success, or an FVIL error code.
 */
using System;
using braderio;

namespace FVCL.GeoTrans
{
	/// <summary>Matrix helpers of FVIL.GeoTrans.Function.</summary>
	public static unsafe class Function
	{
		public static int CalcMatrixShift(double dx, double dy, Data.CFvMatrix* m)
		{
			// Read row by row, the last column holds the shift, so (x, y, 1) maps to (x+dx, y+dy);
			// with dx=5 and dy=-2, (1,1) becomes (6,-1).
			double[] a = { 1, 0, dx, 0, 1, dy, 0, 0, 1 };
			return Geo.WriteMatrix(m, a) ? 0 : FVIL.ErrorCode.FAILED_TO_ALLOCATE;
		}

		public static int CalcMatrixScale(double sx, double sy, Data.CFvMatrix* m)
		{
			double[] a = { sx, 0, 0, 0, sy, 0, 0, 0, 1 };
			return Geo.WriteMatrix(m, a) ? 0 : FVIL.ErrorCode.FAILED_TO_ALLOCATE;
		}

		public static int AffineNPOINTS(Data.CFvMatrix* m, CFvDPNT_T_ARRAY* src, CFvDPNT_T_ARRAY* dst)
		{
			return Geo.MapPoints(m, src, dst, false);
		}

		public static int PerspectiveNPOINTS(Data.CFvMatrix* m, CFvDPNT_T_ARRAY* src, CFvDPNT_T_ARRAY* dst)
		{
			return Geo.MapPoints(m, src, dst, true);
		}

		public static int EstimateMatrixAffine(Data.CFvMatrix* m, CFvDPNT_T_ARRAY* from, CFvDPNT_T_ARRAY* to)
		{
			return Geo.Estimate(m, from, to, false);
		}

		public static int EstimateMatrixPerspective(Data.CFvMatrix* m, CFvDPNT_T_ARRAY* from, CFvDPNT_T_ARRAY* to)
		{
			return Geo.Estimate(m, from, to, true);
		}
	}

	internal static unsafe partial class Geo
	{
		internal static int MapPoints(Data.CFvMatrix* mat, CFvDPNT_T_ARRAY* src, CFvDPNT_T_ARRAY* dst, bool perspective)
		{
			double[] m = new double[9];
			if (src == null || dst == null || !ReadMatrix(mat, m, perspective)) return FVIL.ErrorCode.INVALID_PARAMETER;
			int n = ((CFvArray*)src)->Count;
			// dst is resized to src's count before the native call, so the native side has room
			// for all n mapped points.
			if (!ArrayBody.Resize((IntPtr)dst, n, sizeof(DPNT_T))) return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
			return Proc.Map(api.fnFIE_geotrans_points(m, (DPNT_T*)((CFvArray*)src)->Adrs, (DPNT_T*)((CFvArray*)dst)->Adrs, n, perspective ? 1 : 0));
		}

		internal static int Estimate(Data.CFvMatrix* mat, CFvDPNT_T_ARRAY* from, CFvDPNT_T_ARRAY* to, bool perspective)
		{
			if (mat == null || from == null || to == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			int n = ((CFvArray*)from)->Count;
			// Point pairs match by index, so unequal counts are rejected before any native call is
			// made.
			if (((CFvArray*)to)->Count != n) return FVIL.ErrorCode.INVALID_PARAMETER;
			double[] m = new double[9];
			int st = api.fnFIE_geotrans_estimate_matrix((DPNT_T*)((CFvArray*)from)->Adrs, (DPNT_T*)((CFvArray*)to)->Adrs, n, perspective ? 1 : 0, m);
			// On a native failure, mat is left as it was.
			if (st != 0) return Proc.Map(st);
			return WriteMatrix(mat, m) ? 0 : FVIL.ErrorCode.FAILED_TO_ALLOCATE;
		}
	}
}
