using System.Runtime.InteropServices;

namespace FVCL.Data
{
	// Geometry records read by the Module1 converters, at the offsets those read (after the
	// common header; points and angles are the records of CFvValue.cs).

	/// <summary>Line aX + bY + c = 0: a, b, c at 16, 24, 32.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvLine
	{
		public CFvObject Header;
		public double A;
		public double B;
		public double C;
	}

	/// <summary>Segment: start point at 16 (x, y at 32, 40), end point at 48 (64, 72).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvLineSegment
	{
		public CFvObject Header;
		public CFvPoint St;
		public CFvPoint Ed;
	}

	/// <summary>Circle: centre at 16 (x, y at 32, 40), radius at 48.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvCircle
	{
		public CFvObject Header;
		public CFvPoint Center;
		public double Radius;
	}

	/// <summary>Ellipse: centre at 16 (x, y at 32, 40), axes at 48 and 56, angle at 64.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvEllipse
	{
		public CFvObject Header;
		public CFvPoint Center;
		public double AxisX;
		public double AxisY;
		public CFvAngle Angle;
	}

	/// <summary>Run: x start, x end and y at 16, 20, 24.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvRunLength
	{
		public CFvObject Header;
		public int Xs;
		public int Xe;
		public int Y;
	}
}
