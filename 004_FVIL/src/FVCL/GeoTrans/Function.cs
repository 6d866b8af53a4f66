using System;
using braderio;

namespace FVCL.GeoTrans
{
	/// <summary>Matrix helpers of FVIL.GeoTrans.Function.</summary>
	public static unsafe class Function
	{
		public static int CalcMatrixShift(double dx, double dy, Data.CFvMatrix* m)
		{
			double[] a = { 1, 0, dx, 0, 1, dy, 0, 0, 1 };
			return Geo.WriteMatrix(m, a) ? 0 : FVIL.ErrorCode.FAILED_TO_ALLOCATE;
		}

		public static int CalcMatrixScale(double sx, double sy, Data.CFvMatrix* m)
		{
			double[] a = { sx, 0, 0, 0, sy, 0, 0, 0, 1 };
			return Geo.WriteMatrix(m, a) ? 0 : FVIL.ErrorCode.FAILED_TO_ALLOCATE;
		}

		public static int AffineNPOINTS(Data.CFvMatrix* m, Data.CFvDPNT_T_ARRAY* src, Data.CFvDPNT_T_ARRAY* dst)
		{
			return Geo.MapPoints(m, src, dst, false);
		}

		public static int PerspectiveNPOINTS(Data.CFvMatrix* m, Data.CFvDPNT_T_ARRAY* src, Data.CFvDPNT_T_ARRAY* dst)
		{
			return Geo.MapPoints(m, src, dst, true);
		}

		public static int EstimateMatrixAffine(Data.CFvMatrix* m, Data.CFvDPNT_T_ARRAY* from, Data.CFvDPNT_T_ARRAY* to)
		{
			return Geo.Estimate(m, from, to, false);
		}

		public static int EstimateMatrixPerspective(Data.CFvMatrix* m, Data.CFvDPNT_T_ARRAY* from, Data.CFvDPNT_T_ARRAY* to)
		{
			return Geo.Estimate(m, from, to, true);
		}
	}

	internal static unsafe partial class Geo
	{
		internal static int MapPoints(Data.CFvMatrix* mat, Data.CFvDPNT_T_ARRAY* src, Data.CFvDPNT_T_ARRAY* dst, bool perspective)
		{
			double[] m = new double[9];
			if (src == null || dst == null || !ReadMatrix(mat, m, perspective)) return FVIL.ErrorCode.INVALID_PARAMETER;
			int n = Data.CFvDPNT_T_ARRAY.Count(src);
			if (!Data.CFvDPNT_T_ARRAY.Resize(dst, n)) return FVIL.ErrorCode.FAILED_TO_ALLOCATE;
			return Proc.Map(api.fnFIE_geotrans_points(m, Data.CFvDPNT_T_ARRAY.Items(src), Data.CFvDPNT_T_ARRAY.Items(dst), n, perspective ? 1 : 0));
		}

		internal static int Estimate(Data.CFvMatrix* mat, Data.CFvDPNT_T_ARRAY* from, Data.CFvDPNT_T_ARRAY* to, bool perspective)
		{
			if (mat == null || from == null || to == null) return FVIL.ErrorCode.INVALID_PARAMETER;
			int n = Data.CFvDPNT_T_ARRAY.Count(from);
			if (Data.CFvDPNT_T_ARRAY.Count(to) != n) return FVIL.ErrorCode.INVALID_PARAMETER;
			double[] m = new double[9];
			int st = api.fnFIE_geotrans_estimate_matrix(Data.CFvDPNT_T_ARRAY.Items(from), Data.CFvDPNT_T_ARRAY.Items(to), n, perspective ? 1 : 0, m);
			if (st != 0) return Proc.Map(st);
			return WriteMatrix(mat, m) ? 0 : FVIL.ErrorCode.FAILED_TO_ALLOCATE;
		}
	}
}
