using System;
using System.Runtime.InteropServices;

namespace FVCL
{
	/// <summary>
	/// Native statistics block (FVIL.Statistics.copy_to_fvcl / copy_from_fvcl): count at 12,
	/// mean 16, min 24, max 32, sigma 40, sum 48, variance 56.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	public struct Statistics
	{
		[FieldOffset(12)] public int Count;
		[FieldOffset(16)] public double Mean;
		[FieldOffset(24)] public double Min;
		[FieldOffset(32)] public double Max;
		[FieldOffset(40)] public double Sigma;
		[FieldOffset(48)] public double Sum;
		[FieldOffset(56)] public double Variance;

		/// <summary>Fills from population sums of n values.</summary>
		internal void Set(double n, double sum, double sumsq, double min, double max)
		{
			Count = (int)n; Sum = sum;
			Mean = n > 0 ? sum / n : 0;
			Variance = n > 0 ? Math.Max(0, sumsq / n - Mean * Mean) : 0;
			Sigma = Math.Sqrt(Variance);
			Min = n > 0 ? min : 0; Max = n > 0 ? max : 0;
		}
	}
}
