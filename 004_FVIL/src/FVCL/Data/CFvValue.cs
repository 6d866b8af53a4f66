using System;
using System.Runtime.InteropServices;

namespace FVCL.Data
{
	/// <summary>Native point value: x and y at offsets 16 and 24.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvPoint
	{
		public CFvObject Header;
		public double X;
		public double Y;

		internal static void Init(CFvPoint* p) { p->Header.ClassId = Record.ClassId<CFvPoint>(); }
	}

	/// <summary>Native angle value (24 bytes, as embedded in the rectangle record), kept in radians.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvAngle
	{
		public CFvObject Header;
		public double Radian;

		/// <summary>The angle in degrees.</summary>
		public double Degree
		{
			get { return Radian * 180.0 / Math.PI; }
			set { Radian = value * Math.PI / 180.0; }
		}

		/// <summary>The angle in degrees (the name CFviArcEdge reads).</summary>
		public double CFvAngle_value
		{
			get { return Degree; }
			set { Degree = value; }
		}

		internal static void Init(CFvAngle* p) { p->Header.ClassId = Record.ClassId<CFvAngle>(); }
	}

	/// <summary>
	/// Native rectangle value (136 bytes): start point at 16 (x, y at 32, 40), end point at 48
	/// (64, 72), angle at 80, centre at 104 (120, 128).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvRectangle
	{
		public CFvObject Header;
		public CFvPoint St;
		public CFvPoint Ed;
		public CFvAngle Angle;
		public CFvPoint Center;

		internal static void Init(CFvRectangle* p)
		{
			p->Header.ClassId = Record.ClassId<CFvRectangle>();
			CFvPoint.Init(&p->St); CFvPoint.Init(&p->Ed); CFvAngle.Init(&p->Angle); CFvPoint.Init(&p->Center);
		}

		/// <summary>An upright rectangle from its start and end points.</summary>
		internal static void Set(CFvRectangle* p, double x1, double y1, double x2, double y2)
		{
			p->St.X = x1; p->St.Y = y1; p->Ed.X = x2; p->Ed.Y = y2; p->Angle.Radian = 0;
			p->Center.X = (x1 + x2) / 2; p->Center.Y = (y1 + y2) / 2;
		}
	}
}
