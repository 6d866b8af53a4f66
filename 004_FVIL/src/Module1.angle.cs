// Angle thunk: the radian value of an angle record.
internal unsafe partial class Module1
{
	internal static double hgk(FVCL.Data.CFvAngle* angle)
	{
		return angle->Radian;
	}
}
