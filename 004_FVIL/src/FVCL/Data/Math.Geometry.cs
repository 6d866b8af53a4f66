using FVIL.Data;

namespace FVIL
{
	// Members of FVIL.Math that callers in the FVIL namespaces use in place of System.Math.
	public abstract partial class Math
	{
		/// <summary>point turned by angle about center.</summary>
		public static CFviPoint Rotate(CFviPoint point, CFviPoint center, CFviAngle angle)
		{
			double c = System.Math.Cos(angle.Radian), s = System.Math.Sin(angle.Radian);
			double dx = point.X - center.X, dy = point.Y - center.Y;
			return new CFviPoint(center.X + dx * c - dy * s, center.Y + dx * s + dy * c);
		}

		public static double Abs(double value) => System.Math.Abs(value);
		public static float Abs(float value) => System.Math.Abs(value);
		public static int Abs(int value) => System.Math.Abs(value);
		public static long Abs(long value) => System.Math.Abs(value);
	}
}
