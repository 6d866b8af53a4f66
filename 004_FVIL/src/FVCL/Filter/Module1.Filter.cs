/*
 * Connects the filter records to their image checks and to their parameter accessors. Each check
 * thunk passes the image pointer straight to one FVCL.Proc checker (CheckScalar, CheckInteger,
 * CheckBinary, CheckDstScalar or CheckDstBinary) and returns that code unchanged, so the checker a
 * thunk names is the only thing that decides which images a filter accepts. Getters read a field
 * through the record pointer. Setters test the new value first and write it only when the test
 * passes; otherwise they return false and leave the field as it was. Overloads that share a name,
 * such as GetSigma or SetObjectColor, are told apart only by the record pointer type.
 */
using System;

/// <summary>
/// Thunks of the filter records: image checks (0 or an FVIL error code) and parameter
/// getters and setters (a setter refuses a value out of range by returning false).
/// </summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// Scalar-source checks: each one forwards the source pointer to FVCL.Proc.CheckScalar and
	/// returns its code as is, with 0 for an accepted image. The thunks down to CheckNmsDirSource
	/// differ only in name, so moving a filter to another image rule means pointing its thunk at
	/// another checker.
	/// </summary>
	internal static int CheckSobelFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckSobelDirSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckPrewittSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckRobertsFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckRobinsonSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckSharpSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckSolodelFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckVarianceMxNSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	/// <summary>
	/// The Gaussian, Gaussian 1D, Gaussian 2D and Harris validity checks use the same scalar rule
	/// as the edge and noise checks around them, whatever their different naming style.
	/// </summary>
	internal static int CFvGaussianFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvGaussian1DFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvGaussian2DFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvHarrisFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckDoGFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckNmsSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckNmsCannySource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckNmsSimpleSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckCannyEdgeSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckAddNoiseUniformSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckStegerFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckAnyCrossSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckAnyCrossThresholdSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckZeroCrossSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckZeroCrossThresholdSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CheckNmsDirSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	/// <summary>
	/// The rank filter is the only source here checked with CheckInteger rather than CheckScalar.
	/// </summary>
	internal static int CheckRankFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckInteger(src); }
	/// <summary>
	/// The distance transform, B filter and thinning sources go through CheckBinary rather than a
	/// scalar rule.
	/// </summary>
	internal static int CheckDistanceTransformSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
	internal static int CheckBFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
	internal static int CheckThinningFilterSource(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
	/// <summary>
	/// Destination checks: the Nms thunks test the output with CheckDstScalar, while the cross
	/// thunks below use CheckDstBinary, so the two families need different destination kinds.
	/// </summary>
	internal static int CheckNmsDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstScalar(dst); }
	internal static int CheckNmsDirDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstScalar(dst); }
	internal static int CheckNmsCannyDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstScalar(dst); }
	/// <summary>
	/// The AnyCross and ZeroCross destinations, with or without threshold, go through
	/// CheckDstBinary, even though their sources above use the scalar rule.
	/// </summary>
	internal static int CheckAnyCrossDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }
	internal static int CheckAnyCrossThresholdDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }
	internal static int CheckZeroCrossDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }
	internal static int CheckZeroCrossThresholdDestination(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }

	/// <summary>
	/// Getters return the stored field with no check. p must point to a live record, because every
	/// thunk here dereferences it without a null test.
	/// </summary>
	internal static int GetBorderMode(FVCL.Filter.CFvFilter* p) { return p->BorderMode; }
	/// <summary>
	/// Border mode takes 0 to 6 inclusive. A value of 6 is stored, while 7 or -1 returns false and
	/// leaves BorderMode as it was.
	/// </summary>
	internal static bool SetBorderMode(FVCL.Filter.CFvFilter* p, int v) { if (!(v >= 0 && v <= 6)) return false; p->BorderMode = v; return true; }
	internal static double GetBorderValue(FVCL.Filter.CFvFilter* p) { return p->BorderValue; }
	/// <summary>
	/// The test is the constant true, so every double is stored, including NaN and the infinities.
	/// </summary>
	internal static bool SetBorderValue(FVCL.Filter.CFvFilter* p, double v) { if (!(true)) return false; p->BorderValue = v; return true; }
	internal static int GetCalcMode(FVCL.Filter.CFvSobelFilter* p) { return p->CalcMode; }
	/// <summary>
	/// Sobel calc mode takes 0 to 3; a refused value leaves the previous mode in force.
	/// </summary>
	internal static bool SetCalcMode(FVCL.Filter.CFvSobelFilter* p, int v) { if (!(v >= 0 && v <= 3)) return false; p->CalcMode = v; return true; }
	internal static int GetObjectColor(FVCL.Filter.CFvSolodelFilter* p) { return p->ObjectColor; }
	/// <summary>
	/// Solodel object colour allows 0, 1 or 2. That is one value more than the thinning filter's
	/// setter of the same name below, which is picked by pointer type.
	/// </summary>
	internal static bool SetObjectColor(FVCL.Filter.CFvSolodelFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->ObjectColor = v; return true; }
	internal static int GetRank(FVCL.Filter.CFvRankFilter* p) { return p->Rank; }
	/// <summary>
	/// Rank is kept within 0 to 8; for example, 8 is stored and 9 is refused.
	/// </summary>
	internal static bool SetRank(FVCL.Filter.CFvRankFilter* p, int v) { if (!(v >= 0 && v <= 8)) return false; p->Rank = v; return true; }
	internal static double CFvGaussianFilter_get_Sigma(FVCL.Filter.CFvGaussianFilter* p) { return p->Sigma; }
	/// <summary>
	/// Because the test is written as !(v &gt; 0), zero, negatives and NaN are all refused: with
	/// NaN the comparison is false, so the negation is true.
	/// </summary>
	internal static bool CFvGaussianFilter_put_Sigma(FVCL.Filter.CFvGaussianFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static int CFvGaussianFilter_get_ProcMode(FVCL.Filter.CFvGaussianFilter* p) { return p->ProcMode; }
	/// <summary>
	/// ProcMode is a two-value switch that accepts only 0 or 1.
	/// </summary>
	internal static bool CFvGaussianFilter_put_ProcMode(FVCL.Filter.CFvGaussianFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static double CFvGaussian1DFilter_get_Sigma(FVCL.Filter.CFvGaussian1DFilter* p) { return p->Sigma; }
	internal static bool CFvGaussian1DFilter_put_Sigma(FVCL.Filter.CFvGaussian1DFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static int CFvGaussian1DFilter_get_ProcMode(FVCL.Filter.CFvGaussian1DFilter* p) { return p->ProcMode; }
	internal static bool CFvGaussian1DFilter_put_ProcMode(FVCL.Filter.CFvGaussian1DFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static int CFvGaussian1DFilter_get_Derivative(FVCL.Filter.CFvGaussian1DFilter* p) { return p->Derivative; }
	/// <summary>
	/// Derivative order may be 0, 1 or 2. DerivativeDirection, set just below, is a separate choice
	/// of 0 or 1.
	/// </summary>
	internal static bool CFvGaussian1DFilter_put_Derivative(FVCL.Filter.CFvGaussian1DFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->Derivative = v; return true; }
	internal static int CFvGaussian1DFilter_get_DerivativeDirection(FVCL.Filter.CFvGaussian1DFilter* p) { return p->DerivativeDirection; }
	internal static bool CFvGaussian1DFilter_put_DerivativeDirection(FVCL.Filter.CFvGaussian1DFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->DerivativeDirection = v; return true; }
	internal static double CFvGaussian2DFilter_get_Sigma(FVCL.Filter.CFvGaussian2DFilter* p) { return p->Sigma; }
	internal static bool CFvGaussian2DFilter_put_Sigma(FVCL.Filter.CFvGaussian2DFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static int CFvGaussian2DFilter_get_ProcMode(FVCL.Filter.CFvGaussian2DFilter* p) { return p->ProcMode; }
	internal static bool CFvGaussian2DFilter_put_ProcMode(FVCL.Filter.CFvGaussian2DFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static int CFvGaussian2DFilter_get_DerivativeX(FVCL.Filter.CFvGaussian2DFilter* p) { return p->DerivativeX; }
	/// <summary>
	/// The X and Y derivative orders are checked separately, each in 0 to 2, so any pair such as
	/// (2, 0) or (1, 1) is accepted.
	/// </summary>
	internal static bool CFvGaussian2DFilter_put_DerivativeX(FVCL.Filter.CFvGaussian2DFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->DerivativeX = v; return true; }
	internal static int CFvGaussian2DFilter_get_DerivativeY(FVCL.Filter.CFvGaussian2DFilter* p) { return p->DerivativeY; }
	internal static bool CFvGaussian2DFilter_put_DerivativeY(FVCL.Filter.CFvGaussian2DFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->DerivativeY = v; return true; }
	internal static double CFvHarrisFilter_get_Sigma(FVCL.Filter.CFvHarrisFilter* p) { return p->Sigma; }
	internal static bool CFvHarrisFilter_put_Sigma(FVCL.Filter.CFvHarrisFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static double CFvHarrisFilter_get_CoefficientK(FVCL.Filter.CFvHarrisFilter* p) { return p->CoefficientK; }
	/// <summary>
	/// Unlike Sigma, CoefficientK accepts 0; only negatives and NaN are refused.
	/// </summary>
	internal static bool CFvHarrisFilter_put_CoefficientK(FVCL.Filter.CFvHarrisFilter* p, double v) { if (!(v >= 0)) return false; p->CoefficientK = v; return true; }
	internal static int GetThresholdMode(FVCL.Filter.CFvCannyEdge* p) { return p->ThresholdMode; }
	internal static bool SetThresholdMode(FVCL.Filter.CFvCannyEdge* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ThresholdMode = v; return true; }
	internal static double GetRatioThresholdL(FVCL.Filter.CFvCannyEdge* p) { return p->RatioThresholdL; }
	/// <summary>
	/// Both ratio thresholds must lie in [0, 1]. Each setter checks only its own value, so nothing
	/// here keeps RatioThresholdL at or below RatioThresholdH.
	/// </summary>
	internal static bool SetRatioThresholdL(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0 && v <= 1)) return false; p->RatioThresholdL = v; return true; }
	internal static double GetRatioThresholdH(FVCL.Filter.CFvCannyEdge* p) { return p->RatioThresholdH; }
	internal static bool SetRatioThresholdH(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0 && v <= 1)) return false; p->RatioThresholdH = v; return true; }
	internal static double GetMagThresholdL(FVCL.Filter.CFvCannyEdge* p) { return p->MagThresholdL; }
	/// <summary>
	/// Magnitude thresholds have no upper bound, only v &gt;= 0. As with the ratios, the low and
	/// high values are set independently.
	/// </summary>
	internal static bool SetMagThresholdL(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0)) return false; p->MagThresholdL = v; return true; }
	internal static double GetMagThresholdH(FVCL.Filter.CFvCannyEdge* p) { return p->MagThresholdH; }
	internal static bool SetMagThresholdH(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0)) return false; p->MagThresholdH = v; return true; }
	internal static double GetSigma(FVCL.Filter.CFvCannyEdge* p) { return p->Sigma; }
	/// <summary>
	/// This Sigma overload is chosen by the CFvCannyEdge pointer and shares the strict v &gt; 0
	/// rule of the other Sigma setters.
	/// </summary>
	internal static bool SetSigma(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static uint GetMinLength(FVCL.Filter.CFvCannyEdge* p) { return p->MinLength; }
	/// <summary>
	/// MinLength is unsigned and its test is the constant true, so every value from 0 upward is
	/// stored.
	/// </summary>
	internal static bool SetMinLength(FVCL.Filter.CFvCannyEdge* p, uint v) { if (!(true)) return false; p->MinLength = v; return true; }
	internal static int GetMode(FVCL.Filter.CFvDistanceTransform* p) { return p->Mode; }
	/// <summary>
	/// Distance transform mode starts at 1, not 0: the accepted range is 1 to 4, and 0 returns
	/// false.
	/// </summary>
	internal static bool SetMode(FVCL.Filter.CFvDistanceTransform* p, int v) { if (!(v >= 1 && v <= 4)) return false; p->Mode = v; return true; }
	internal static double GetSigma1(FVCL.Filter.CFvDoGFilter* p) { return p->Sigma1; }
	/// <summary>
	/// Sigma1 and Sigma2 each need v &gt; 0 on their own. Neither setter compares them, so their
	/// order is left to the caller.
	/// </summary>
	internal static bool SetSigma1(FVCL.Filter.CFvDoGFilter* p, double v) { if (!(v > 0)) return false; p->Sigma1 = v; return true; }
	internal static double GetSigma2(FVCL.Filter.CFvDoGFilter* p) { return p->Sigma2; }
	internal static bool SetSigma2(FVCL.Filter.CFvDoGFilter* p, double v) { if (!(v > 0)) return false; p->Sigma2 = v; return true; }
	internal static int GetProcMode(FVCL.Filter.CFvDoGFilter* p) { return p->ProcMode; }
	internal static bool SetProcMode(FVCL.Filter.CFvDoGFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static double GetSigma(FVCL.Filter.CFvStegerFilter* p) { return p->Sigma; }
	/// <summary>
	/// Steger Sigma and Threshold follow the same rules as Canny's: Sigma must be strictly
	/// positive, and Threshold must be zero or above.
	/// </summary>
	internal static bool SetSigma(FVCL.Filter.CFvStegerFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static double GetThreshold(FVCL.Filter.CFvStegerFilter* p) { return p->Threshold; }
	internal static bool SetThreshold(FVCL.Filter.CFvStegerFilter* p, double v) { if (!(v >= 0)) return false; p->Threshold = v; return true; }
	internal static int GetLineMode(FVCL.Filter.CFvStegerFilter* p) { return p->LineMode; }
	/// <summary>
	/// LineMode allows 0, 1 or 2.
	/// </summary>
	internal static bool SetLineMode(FVCL.Filter.CFvStegerFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->LineMode = v; return true; }
	internal static int GetObjectColor(FVCL.Filter.CFvThinningFilter* p) { return p->ObjectColor; }
	/// <summary>
	/// Thinning ObjectColor allows only 0 or 1, a narrower range than the Solodel setter of the
	/// same name.
	/// </summary>
	internal static bool SetObjectColor(FVCL.Filter.CFvThinningFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ObjectColor = v; return true; }
	internal static int GetThinningMode(FVCL.Filter.CFvThinningFilter* p) { return p->ThinningMode; }
	/// <summary>
	/// ThinningMode is 0 or 1; a refused value returns false and the field keeps its value.
	/// </summary>
	internal static bool SetThinningMode(FVCL.Filter.CFvThinningFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ThinningMode = v; return true; }
}
