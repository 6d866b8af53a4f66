/*
 * Computes count, sum, sum of squares, minimum and maximum of a value sequence in one pass, and
 * stores them into a Statistics through a native FVCL.Statistics. The Of adapters turn managed
 * sequences, or a raw pointer with a count, into lazy double sequences. Because they use yield,
 * their argument checks run only when Compute starts enumerating.
 */
using System;
using System.Collections.Generic;

namespace FVIL
{
	/// <summary>Statistics of value sequences (FVIL.Statistics constructors and Compute).</summary>
	internal static partial class API
	{
		/// <summary>
		/// For 2, 4, 9: n = 3, sum = 15, sq = 4 + 16 + 81 = 101, min = 2, max = 9. An empty
		/// sequence passes n = 0 with min at double.MaxValue and max at double.MinValue.
		/// </summary>
		static unsafe void Compute(Statistics dst, IEnumerable<double> values)
		{
			FVCL.Statistics s = default(FVCL.Statistics);
			double n = 0, sum = 0, sq = 0, min = double.MaxValue, max = double.MinValue;
			foreach (double v in values)
			{
				n++; sum += v; sq += v * v;
				// A NaN fails both comparisons, so it leaves min and max alone but makes sum and
				// sq NaN.
				if (v < min) min = v;
				if (v > max) max = v;
			}
			s.Set(n, sum, sq, min, max);
			Statistics.copy_from_fvcl(dst, &s);
		}

		static IEnumerable<double> Of<T>(IEnumerable<T> datas, Func<T, double> f)
		{
			// As an iterator, this null check throws at Compute's first MoveNext, not when Of is
			// called.
			if (datas == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Statistics::Compute");
			foreach (T v in datas) yield return f(v);
		}

		static unsafe IEnumerable<double> Of(IntPtr p, int count, Func<IntPtr, int, double> f)
		{
			// A negative count throws. A null pointer is accepted only with count 0, which yields
			// nothing.
			if (count < 0 || (count > 0 && p == IntPtr.Zero)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Statistics::Compute");
			for (int i = 0; i < count; i++) yield return f(p, i);
		}

		internal static void ComputeStatistics(Statistics dst, IEnumerable<byte> datas) { Compute(dst, Of(datas, v => v)); }
		internal static void ComputeStatistics(Statistics dst, IEnumerable<ushort> datas) { Compute(dst, Of(datas, v => v)); }
		internal static void ComputeStatistics(Statistics dst, IEnumerable<uint> datas) { Compute(dst, Of(datas, v => v)); }
		internal static void ComputeStatistics(Statistics dst, IEnumerable<short> datas) { Compute(dst, Of(datas, v => v)); }
		internal static void ComputeStatistics(Statistics dst, IEnumerable<int> datas) { Compute(dst, Of(datas, v => v)); }
		internal static void ComputeStatistics(Statistics dst, IEnumerable<double> datas) { Compute(dst, Of(datas, v => v)); }
		/// <summary>
		/// Each lambda reads element i at the pointer's type width, so the caller must keep count
		/// elements readable until Compute returns.
		/// </summary>
		internal static unsafe void ComputeStatistics(Statistics dst, byte* datas, int count) { Compute(dst, Of((IntPtr)datas, count, (p, i) => ((byte*)p)[i])); }
		internal static unsafe void ComputeStatistics(Statistics dst, ushort* datas, int count) { Compute(dst, Of((IntPtr)datas, count, (p, i) => ((ushort*)p)[i])); }
		internal static unsafe void ComputeStatistics(Statistics dst, uint* datas, int count) { Compute(dst, Of((IntPtr)datas, count, (p, i) => ((uint*)p)[i])); }
		internal static unsafe void ComputeStatistics(Statistics dst, short* datas, int count) { Compute(dst, Of((IntPtr)datas, count, (p, i) => ((short*)p)[i])); }
		internal static unsafe void ComputeStatistics(Statistics dst, int* datas, int count) { Compute(dst, Of((IntPtr)datas, count, (p, i) => ((int*)p)[i])); }
		internal static unsafe void ComputeStatistics(Statistics dst, double* datas, int count) { Compute(dst, Of((IntPtr)datas, count, (p, i) => ((double*)p)[i])); }
	}
}
