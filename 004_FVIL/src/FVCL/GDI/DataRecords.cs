using System.Runtime.InteropServices;

namespace FVCL.Data
{
	/// <summary>Point record: X at 16, Y at 24 (where the figure and display code reads them).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvPoint
	{
		public CFvObject Header;
		public double X;
		public double Y;
	}

	/// <summary>Angle record, in radians.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvAngle
	{
		public CFvObject Header;
		public double Radian;
	}
}
