using System;
using System.Runtime.InteropServices;

namespace FVCL.Data
{
	/// <summary>Native point value: x and y at offsets 16 and 24.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvPoint
	{
		public CFvObject Header;
		public double X;
		public double Y;
	}

	/// <summary>Native angle value in radians (40 bytes, as embedded in the rectangle record).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvAngle
	{
		public CFvObject Header;
		public double Radian;
		public double Reserved0;
		public double Reserved1;
	}

	/// <summary>
	/// Native rectangle value (136 bytes): start point at 16 (x, y at 32, 40), end point at 48
	/// (64, 72), angle at 80, centre at 104 (120, 128).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvRectangle
	{
		public CFvObject Header;
		public CFvPoint St;
		public CFvPoint Ed;
		public CFvAngle Angle;
		public CFvPoint Center;
	}
}
