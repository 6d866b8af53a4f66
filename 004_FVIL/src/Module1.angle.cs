// Angle thunk: the value of an angle record in degrees.
internal unsafe partial class Module1
{
	internal static double GetDegrees(FVCL.Data.CFvAngle* angle)
	{
		// Every caller builds a CFviAngle(degree) from it.
		return angle->Radian * 180.0 / System.Math.PI;
	}
}
