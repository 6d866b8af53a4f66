using System;

/// <summary>
/// Thunks of the filter records: image checks (0 or an FVIL error code) and parameter
/// getters and setters (a setter refuses a value out of range by returning false).
/// </summary>
internal unsafe partial class Module1
{
	internal static int inh(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ind(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imr(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imx(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imz(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int inb(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int inl(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ioc(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvGaussianFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvGaussian1DFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvGaussian2DFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int CFvHarrisFilter_CheckValidity(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ikh(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imh(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imk(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imp(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ijv(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int iiq(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int inu(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int iit(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int iiw(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int iof(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int ioi(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imn(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckScalar(src); }
	internal static int imv(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckInteger(src); }
	internal static int ijz(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
	internal static int ijf(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
	internal static int ioa(FVCL.Data.CFvImage* src) { return FVCL.Proc.CheckBinary(src); }
	internal static int img(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstScalar(dst); }
	internal static int imm(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstScalar(dst); }
	internal static int imj(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstScalar(dst); }
	internal static int iis(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }
	internal static int iiv(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }
	internal static int ioe(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }
	internal static int ioh(FVCL.Data.CFvImage* dst) { return FVCL.Proc.CheckDstBinary(dst); }

	internal static int ion(FVCL.Filter.CFvFilter* p) { return p->BorderMode; }
	internal static bool iom(FVCL.Filter.CFvFilter* p, int v) { if (!(v >= 0 && v <= 6)) return false; p->BorderMode = v; return true; }
	internal static double iol(FVCL.Filter.CFvFilter* p) { return p->BorderValue; }
	internal static bool iok(FVCL.Filter.CFvFilter* p, double v) { if (!(true)) return false; p->BorderValue = v; return true; }
	internal static int ing(FVCL.Filter.CFvSobelFilter* p) { return p->CalcMode; }
	internal static bool inf(FVCL.Filter.CFvSobelFilter* p, int v) { if (!(v >= 0 && v <= 3)) return false; p->CalcMode = v; return true; }
	internal static int ink(FVCL.Filter.CFvSolodelFilter* p) { return p->ObjectColor; }
	internal static bool inj(FVCL.Filter.CFvSolodelFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->ObjectColor = v; return true; }
	internal static int imu(FVCL.Filter.CFvRankFilter* p) { return p->Rank; }
	internal static bool imt(FVCL.Filter.CFvRankFilter* p, int v) { if (!(v >= 0 && v <= 8)) return false; p->Rank = v; return true; }
	internal static double CFvGaussianFilter_get_Sigma(FVCL.Filter.CFvGaussianFilter* p) { return p->Sigma; }
	internal static bool CFvGaussianFilter_put_Sigma(FVCL.Filter.CFvGaussianFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static int CFvGaussianFilter_get_ProcMode(FVCL.Filter.CFvGaussianFilter* p) { return p->ProcMode; }
	internal static bool CFvGaussianFilter_put_ProcMode(FVCL.Filter.CFvGaussianFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static double CFvGaussian1DFilter_get_Sigma(FVCL.Filter.CFvGaussian1DFilter* p) { return p->Sigma; }
	internal static bool CFvGaussian1DFilter_put_Sigma(FVCL.Filter.CFvGaussian1DFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static int CFvGaussian1DFilter_get_ProcMode(FVCL.Filter.CFvGaussian1DFilter* p) { return p->ProcMode; }
	internal static bool CFvGaussian1DFilter_put_ProcMode(FVCL.Filter.CFvGaussian1DFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static int CFvGaussian1DFilter_get_Derivative(FVCL.Filter.CFvGaussian1DFilter* p) { return p->Derivative; }
	internal static bool CFvGaussian1DFilter_put_Derivative(FVCL.Filter.CFvGaussian1DFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->Derivative = v; return true; }
	internal static int CFvGaussian1DFilter_get_DerivativeDirection(FVCL.Filter.CFvGaussian1DFilter* p) { return p->DerivativeDirection; }
	internal static bool CFvGaussian1DFilter_put_DerivativeDirection(FVCL.Filter.CFvGaussian1DFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->DerivativeDirection = v; return true; }
	internal static double CFvGaussian2DFilter_get_Sigma(FVCL.Filter.CFvGaussian2DFilter* p) { return p->Sigma; }
	internal static bool CFvGaussian2DFilter_put_Sigma(FVCL.Filter.CFvGaussian2DFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static int CFvGaussian2DFilter_get_ProcMode(FVCL.Filter.CFvGaussian2DFilter* p) { return p->ProcMode; }
	internal static bool CFvGaussian2DFilter_put_ProcMode(FVCL.Filter.CFvGaussian2DFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static int CFvGaussian2DFilter_get_DerivativeX(FVCL.Filter.CFvGaussian2DFilter* p) { return p->DerivativeX; }
	internal static bool CFvGaussian2DFilter_put_DerivativeX(FVCL.Filter.CFvGaussian2DFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->DerivativeX = v; return true; }
	internal static int CFvGaussian2DFilter_get_DerivativeY(FVCL.Filter.CFvGaussian2DFilter* p) { return p->DerivativeY; }
	internal static bool CFvGaussian2DFilter_put_DerivativeY(FVCL.Filter.CFvGaussian2DFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->DerivativeY = v; return true; }
	internal static double CFvHarrisFilter_get_Sigma(FVCL.Filter.CFvHarrisFilter* p) { return p->Sigma; }
	internal static bool CFvHarrisFilter_put_Sigma(FVCL.Filter.CFvHarrisFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static double CFvHarrisFilter_get_CoefficientK(FVCL.Filter.CFvHarrisFilter* p) { return p->CoefficientK; }
	internal static bool CFvHarrisFilter_put_CoefficientK(FVCL.Filter.CFvHarrisFilter* p, double v) { if (!(v >= 0)) return false; p->CoefficientK = v; return true; }
	internal static int iju(FVCL.Filter.CFvCannyEdge* p) { return p->ThresholdMode; }
	internal static bool ijt(FVCL.Filter.CFvCannyEdge* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ThresholdMode = v; return true; }
	internal static double ijs(FVCL.Filter.CFvCannyEdge* p) { return p->RatioThresholdL; }
	internal static bool ijr(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0 && v <= 1)) return false; p->RatioThresholdL = v; return true; }
	internal static double ijq(FVCL.Filter.CFvCannyEdge* p) { return p->RatioThresholdH; }
	internal static bool ijp(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0 && v <= 1)) return false; p->RatioThresholdH = v; return true; }
	internal static double ijo(FVCL.Filter.CFvCannyEdge* p) { return p->MagThresholdL; }
	internal static bool ijn(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0)) return false; p->MagThresholdL = v; return true; }
	internal static double ijm(FVCL.Filter.CFvCannyEdge* p) { return p->MagThresholdH; }
	internal static bool ijl(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v >= 0)) return false; p->MagThresholdH = v; return true; }
	internal static double ijk(FVCL.Filter.CFvCannyEdge* p) { return p->Sigma; }
	internal static bool ijj(FVCL.Filter.CFvCannyEdge* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static uint iji(FVCL.Filter.CFvCannyEdge* p) { return p->MinLength; }
	internal static bool ijh(FVCL.Filter.CFvCannyEdge* p, uint v) { if (!(true)) return false; p->MinLength = v; return true; }
	internal static int ijy(FVCL.Filter.CFvDistanceTransform* p) { return p->Mode; }
	internal static bool ijx(FVCL.Filter.CFvDistanceTransform* p, int v) { if (!(v >= 1 && v <= 4)) return false; p->Mode = v; return true; }
	internal static double ikg(FVCL.Filter.CFvDoGFilter* p) { return p->Sigma1; }
	internal static bool ikf(FVCL.Filter.CFvDoGFilter* p, double v) { if (!(v > 0)) return false; p->Sigma1 = v; return true; }
	internal static double ike(FVCL.Filter.CFvDoGFilter* p) { return p->Sigma2; }
	internal static bool ikd(FVCL.Filter.CFvDoGFilter* p, double v) { if (!(v > 0)) return false; p->Sigma2 = v; return true; }
	internal static int ikc(FVCL.Filter.CFvDoGFilter* p) { return p->ProcMode; }
	internal static bool ikb(FVCL.Filter.CFvDoGFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ProcMode = v; return true; }
	internal static double ins(FVCL.Filter.CFvStegerFilter* p) { return p->Sigma; }
	internal static bool inr(FVCL.Filter.CFvStegerFilter* p, double v) { if (!(v > 0)) return false; p->Sigma = v; return true; }
	internal static double inq(FVCL.Filter.CFvStegerFilter* p) { return p->Threshold; }
	internal static bool inp(FVCL.Filter.CFvStegerFilter* p, double v) { if (!(v >= 0)) return false; p->Threshold = v; return true; }
	internal static int ino(FVCL.Filter.CFvStegerFilter* p) { return p->LineMode; }
	internal static bool inn(FVCL.Filter.CFvStegerFilter* p, int v) { if (!(v >= 0 && v <= 2)) return false; p->LineMode = v; return true; }
	internal static int inz(FVCL.Filter.CFvThinningFilter* p) { return p->ObjectColor; }
	internal static bool iny(FVCL.Filter.CFvThinningFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ObjectColor = v; return true; }
	internal static int inx(FVCL.Filter.CFvThinningFilter* p) { return p->ThinningMode; }
	internal static bool inw(FVCL.Filter.CFvThinningFilter* p, int v) { if (!(v >= 0 && v <= 1)) return false; p->ThinningMode = v; return true; }
}
