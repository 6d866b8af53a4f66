/*
 * Holds a complex value as two doubles in native layout; FV builds one from its parts, and
 * Function copies one field by field into the engine's FCOMPLEX.
 */
using System.Runtime.InteropServices;

namespace FVCL.Complex
{
	/// <summary>A complex value of the native side (real, imaginary).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CFvComplex
	{
		public double Real;
		public double Imag;
	}
}

/// <summary>Complex-number thunks.</summary>
internal static partial class FV
{
	internal static FVCL.Complex.CFvComplex FcomplexFromCDouble(double r, double i)
	{
		FVCL.Complex.CFvComplex c;
		c.Real = r;
		c.Imag = i;
		return c;
	}
}

namespace FVIL.Complex
{
	public abstract partial class Function
	{
		static braderio.FCOMPLEX fvil_cast(FVCL.Complex.CFvComplex c)
		{
			braderio.FCOMPLEX r;
			r.real = c.Real;
			r.image = c.Imag;
			return r;
		}
	}
}
