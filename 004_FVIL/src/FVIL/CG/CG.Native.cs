using System;
using System.Collections.Generic;
using braderio;

namespace FVIL.CG
{
	public partial class CFviVectorize2dDP
	{
		public CFviVectorize2dDP() : this(FVCL.Record.New<FVCL.CG.CFvVectorize2dDP>()) { }

		/// <summary>Empties the points and indexes.</summary>
		public virtual void Clear() { m_Points.Clear(); m_Indexes.Clear(); }

		/// <summary>
		/// Vectorizes a contour (Douglas-Peucker): Points receives the kept contour points and
		/// Indexes their positions in the contour; no contour point is farther than tolerance
		/// from the polyline. A closed contour is treated as a loop.
		/// </summary>
		public virtual void Execute(PNT_T_ARRAY contour, double tolerance, bool closed)
		{
			Function.Vectorize(contour, m_Points, m_Indexes, idx => api.fnFIE_cg_vectorize_dp(Function.ToArray(contour), tolerance, closed, idx), "FVIL::CG::CFviVectorize2dDP::Execute");
		}
	}

	public partial class CFviVectorize2dCone
	{
		public CFviVectorize2dCone() : this(FVCL.Record.New<FVCL.CG.CFvVectorize2dCone>()) { }

		public virtual void Clear() { m_Points.Clear(); m_Indexes.Clear(); }

		/// <summary>
		/// Vectorizes an open contour by cone intersection: each segment runs as far as all the
		/// points it covers stay within tolerance of it. Points and Indexes as for the DP method.
		/// </summary>
		public virtual void Execute(PNT_T_ARRAY contour, double tolerance)
		{
			Function.Vectorize(contour, m_Points, m_Indexes, idx => api.fnFIE_cg_vectorize_cone(Function.ToArray(contour), tolerance, idx), "FVIL::CG::CFviVectorize2dCone::Execute");
		}
	}

	public partial class CFviPfitParam
	{
		public CFviPfitParam() : this(FVCL.Record.New<FVCL.CG.CFvPfitParam>()) { Scale = 1; }
	}

	public partial class CFviPfitCoord
	{
		public CFviPfitCoord() : this(FVCL.Record.New<FVCL.CG.CFvPfitCoord>()) { Scale = 1; }
	}

	public partial class CFviPfitPoints
	{
		public CFviPfitPoints() : this(FVCL.Record.New<FVCL.CG.CFvPfitPoints>()) { }

		public virtual void Clear() { m_Points.Clear(); m_Errors.Clear(); }
	}

	public abstract partial class Function
	{
		internal static PNT_T[] ToArray(PNT_T_ARRAY a)
		{
			var r = new PNT_T[a.Count];
			for (int i = 0; i < r.Length; i++) r[i] = a.Address[i];
			return r;
		}

		static DPNT_T[] ToArray(DPNT_T_ARRAY a)
		{
			var r = new DPNT_T[a.Count];
			for (int i = 0; i < r.Length; i++) r[i] = a.Address[i];
			return r;
		}

		internal static void Vectorize(PNT_T_ARRAY contour, PNT_T_ARRAY points, UINT_ARRAY indexes, Func<List<int>, int> run, string where)
		{
			if (ReferenceEquals(contour, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, where);
			var idx = new List<int>();
			int err = run(idx);
			if (err != 0) throw new CFviException(err == (int)f_err.F_ERR_INVALID_PARAM ? FVIL.ErrorCode.INVALID_PARAMETER : FVIL.ErrorCode.FAILED_TO_EXECUTE, where);
			var pts = new List<PNT_T>(idx.Count);
			var ui = new List<uint>(idx.Count);
			PNT_T_PTR src = contour.Address;
			foreach (int i in idx) { pts.Add(src[i]); ui.Add((uint)i); }
			points.CopyFrom(pts);
			indexes.CopyFrom(ui);
		}

		/// <summary>
		/// Fits the measured points to the model points with a similarity transform: measured ≈
		/// (Xc, Yc) + Scale * R(Theta) * (model - (XcOrg, YcOrg)), where (XcOrg, YcOrg) is the
		/// model's centroid. fitted (may be null) receives the model points carried over and the
		/// distance of each from its measured point.
		/// </summary>
		public static void Pfit(DPNT_T_ARRAY model, DPNT_T_ARRAY measured, CFviPfitParam param, CFviPfitPoints fitted)
		{
			const string where = "FVIL::CG::Function::Pfit";
			if (ReferenceEquals(model, null) || ReferenceEquals(measured, null) || ReferenceEquals(param, null))
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, where);
			DPNT_T[] a = ToArray(model), b = ToArray(measured);
			if (a.Length != b.Length) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, where);
			double xo = 0, yo = 0;
			foreach (var p in a) { xo += p.x; yo += p.y; }
			if (a.Length > 0) { xo /= a.Length; yo /= a.Length; }
			var errors = new double[a.Length];
			var pts = new DPNT_T[a.Length];
			double xc, yc, theta, scale;
			int err = api.fnFIE_pfit_similarity(a, b, xo, yo, out xc, out yc, out theta, out scale, errors, pts);
			if (err == (int)f_err.F_ERR_CALC_IMPOSSIBLE) throw new CFviException(FVIL.ErrorCode.NOT_CALCULABLE, where);
			if (err != 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, where);
			param.XcOrg = xo; param.YcOrg = yo; param.Xc = xc; param.Yc = yc; param.Theta = theta; param.Scale = scale;
			if (!ReferenceEquals(fitted, null))
			{
				fitted.Points.CopyFrom(pts);
				fitted.Errors.CopyFrom(errors);
			}
		}

		/// <summary>Carries a point of the model frame into the measured frame with the fitted parameters.</summary>
		public static DPNT_T Transform(CFviPfitParam param, DPNT_T point)
		{
			double c = System.Math.Cos(param.Theta) * param.Scale, s = System.Math.Sin(param.Theta) * param.Scale;
			double dx = point.x - param.XcOrg, dy = point.y - param.YcOrg;
			return DPNT_T.init(param.Xc + c * dx - s * dy, param.Yc + s * dx + c * dy);
		}
	}
}
