using System;
using System.Runtime.InteropServices;

namespace FVCL.Data
{
	/// <summary>
	/// Native rectangle value: start point at 16 (x, y at 32, 40), end point at 48 (64, 72),
	/// angle at 80, centre at 104 (120, 128).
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
