using System.Runtime.InteropServices;

namespace FVCL.CG
{
	/// <summary>Records of the CG objects: their values live in the managed arrays of the wrappers.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVectorize2dDP { public CFvObject Header; }

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvVectorize2dCone { public CFvObject Header; }

	[StructLayout(LayoutKind.Sequential)]
	public struct CFvPfitPoints { public CFvObject Header; }

	/// <summary>Similarity fit: (XcOrg, YcOrg) of the model maps to (Xc, Yc), rotated by Theta (radians) and scaled by Scale.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvPfitParam
	{
		public CFvObject Header;
		public double XcOrg, YcOrg, Xc, Yc, Theta, Scale;
	}

	/// <summary>A coordinate frame: origin (Xc, Yc), angle Theta (radians) and Scale.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvPfitCoord
	{
		public CFvObject Header;
		public double Xc, Yc, Theta, Scale;
	}
}
