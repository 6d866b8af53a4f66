using System;
using System.Runtime.InteropServices;

namespace FVCL.Caliper
{
	/// <summary>
	/// Record of CFviAlignParam: the alignment parameters and the forward and backward matrices
	/// (3 x 3 homogeneous, records of the wrapper's CFviMatrix objects).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvAlignParam
	{
		public CFvObject Header;
		public int ReverseY;
		public double Angle;
		public double MoveX, MoveY;
		public double ScaleX, ScaleY;
		public Data.CFvMatrix* Forward;
		public Data.CFvMatrix* Backward;
	}
}

/// <summary>Thunks of CFviAlignParam.</summary>
internal static unsafe partial class NativeMethods
{
	/// <summary>
	/// Sets the parameters and the matrices: Forward = Move * Rotate(angle) * Scale * (ReverseY: y -> -y),
	/// mapping aligned coordinates to image coordinates; Backward is its inverse.
	/// </summary>
	internal static bool fviSetAlignParam(FVCL.Caliper.CFvAlignParam* p, int reverseY, double angle, double moveX, double moveY, double scaleX, double scaleY)
	{
		if (scaleX == 0 || scaleY == 0 || double.IsNaN(angle) || double.IsInfinity(angle))
		{
			p->Header.ErrorCode = FVIL.ErrorCode.INVALID_PARAMETER;
			return false;
		}
		p->ReverseY = reverseY != 0 ? 1 : 0;
		p->Angle = angle; p->MoveX = moveX; p->MoveY = moveY; p->ScaleX = scaleX; p->ScaleY = scaleY;
		return SetAlignMatrices(p);
	}

	/// <summary>Back to the identity alignment.</summary>
	internal static bool fviResetAlignParam(FVCL.Caliper.CFvAlignParam* p)
	{
		p->ReverseY = 0; p->Angle = 0; p->MoveX = p->MoveY = 0; p->ScaleX = p->ScaleY = 1;
		return SetAlignMatrices(p);
	}

	internal static int fviGetError(FVCL.CFvObject* p) { return p->ErrorCode; }

	static bool SetAlignMatrices(FVCL.Caliper.CFvAlignParam* p)
	{
		if (p->Forward == null || p->Backward == null)
		{
			p->Header.ErrorCode = FVIL.ErrorCode.NOT_ALLOCATED;
			return false;
		}
		double c = Math.Cos(p->Angle), s = Math.Sin(p->Angle), ry = p->ReverseY != 0 ? -1 : 1;
		double a = c * p->ScaleX, b = -s * p->ScaleY * ry, d = s * p->ScaleX, e = c * p->ScaleY * ry;
		double det = a * e - b * d;
		Fill(p->Forward, a, b, p->MoveX, d, e, p->MoveY);
		// inverse of [[a b tx][d e ty][0 0 1]]
		double ia = e / det, ib = -b / det, id = -d / det, ie = a / det;
		Fill(p->Backward, ia, ib, -(ia * p->MoveX + ib * p->MoveY), id, ie, -(id * p->MoveX + ie * p->MoveY));
		p->Header.ErrorCode = 0;
		return true;
	}

	static void Fill(FVCL.Data.CFvMatrix* m, double a, double b, double tx, double d, double e, double ty)
	{
		F.Resize(m, 3, 3);
		double* v = m->Data;
		v[0] = a; v[1] = b; v[2] = tx;
		v[3] = d; v[4] = e; v[5] = ty;
		v[6] = 0; v[7] = 0; v[8] = 1;
	}
}
