/// <summary>Numeric helpers behind FVIL.Math.</summary>
internal static class NativeMath
{
	/// <summary>
	/// IsEqual uses these absolute tolerances: doubles within 1e-9 and floats within 1e-5 count as
	/// equal, so 0.1f + 0.2f equals 0.3f.
	/// </summary>
	const double EPSd = 1.0e-9;
	const float EPSf = 0.00001f;

	/// <summary>Nearest integer, halves away from zero.</summary>
	internal static int Round(double value) => (int)System.Math.Round(value, System.MidpointRounding.AwayFromZero);

	internal static double DegToRad(double degree) => degree * System.Math.PI / 180.0;

	internal static double RadToDeg(double radian) => radian * 180.0 / System.Math.PI;

	internal static bool IsEqual(float a, float b) => System.Math.Abs(a - b) < EPSf;

	internal static bool IsEqual(double a, double b) => System.Math.Abs(a - b) < EPSd;
}
