using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVCL;
using FVIL;
using FVIL.Barcode;
using FVIL.Blob;
using FVIL.Data;
using FVIL.DM;
using FVIL.Edge;
using FVIL.FPM;
using FVIL.FPM2;
using FVIL.GS2;
using FVIL.GSearch;
using FVIL.QR;

internal partial class Module1
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmm(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<F_SEARCH_RESULT>)
		{
			IEnumerable<F_SEARCH_RESULT> enumerable = (IEnumerable<F_SEARCH_RESULT>)src;
			int num = 0;
			IEnumerator<F_SEARCH_RESULT> enumerator = null;
			try
			{
				// The enumerator is disposed in finally, so it is released even if gmf or the dst
				// indexer throws partway through; elements written before the throw remain in dst.
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					F_SEARCH_RESULT current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmn(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<F_GS_RESULT>)
		{
			IEnumerable<F_GS_RESULT> enumerable = (IEnumerable<F_GS_RESULT>)src;
			int num = 0;
			IEnumerator<F_GS_RESULT> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					F_GS_RESULT current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmo(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<Point>)
		{
			IEnumerable<Point> enumerable = (IEnumerable<Point>)src;
			int num = 0;
			IEnumerator<Point> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Point current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmp(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<PointF>)
		{
			IEnumerable<PointF> enumerable = (IEnumerable<PointF>)src;
			int num = 0;
			IEnumerator<PointF> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					PointF current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmq(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviPoint>)
		{
			IEnumerable<CFviPoint> enumerable = (IEnumerable<CFviPoint>)src;
			int num = 0;
			IEnumerator<CFviPoint> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					CFviPoint current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmr(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviBarcodeData>)
		{
			IEnumerable<CFviBarcodeData> enumerable = (IEnumerable<CFviBarcodeData>)src;
			int num = 0;
			IEnumerator<CFviBarcodeData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gms(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviEdgeData>)
		{
			IEnumerable<CFviEdgeData> enumerable = (IEnumerable<CFviEdgeData>)src;
			int num = 0;
			IEnumerator<CFviEdgeData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmt(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviBlobData>)
		{
			IEnumerable<CFviBlobData> enumerable = (IEnumerable<CFviBlobData>)src;
			int num = 0;
			IEnumerator<CFviBlobData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmu(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviQRData>)
		{
			IEnumerable<CFviQRData> enumerable = (IEnumerable<CFviQRData>)src;
			int num = 0;
			IEnumerator<CFviQRData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmv(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviDMData>)
		{
			IEnumerable<CFviDMData> enumerable = (IEnumerable<CFviDMData>)src;
			int num = 0;
			IEnumerator<CFviDMData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmw(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviFPMData>)
		{
			IEnumerable<CFviFPMData> enumerable = (IEnumerable<CFviFPMData>)src;
			int num = 0;
			IEnumerator<CFviFPMData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmx(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviFPM2Data>)
		{
			IEnumerable<CFviFPM2Data> enumerable = (IEnumerable<CFviFPM2Data>)src;
			int num = 0;
			IEnumerator<CFviFPM2Data> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmy(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviGSearchData>)
		{
			IEnumerable<CFviGSearchData> enumerable = (IEnumerable<CFviGSearchData>)src;
			int num = 0;
			IEnumerator<CFviGSearchData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmz(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviGS2Data>)
		{
			IEnumerable<CFviGS2Data> enumerable = (IEnumerable<CFviGS2Data>)src;
			int num = 0;
			IEnumerator<CFviGS2Data> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Reports the single interface id that gnd answers to; the two must stay equal, since gnd
	/// accepts only 30.
	/// </summary>
	internal unsafe static int gnc(ma* a)
	{
		return 30;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gnd(ma* a, int id, void** val)
	{
		var result = default(bool);
		if (id == 30)
		{
			*val = a;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static ma* gne(ma* a, ma* ope)
	{
		// Delegates to goh on the same pointers reinterpreted as of*, then returns a so the call
		// can be chained like an assignment operator.
		goh((of*)a, (of*)ope);
		return a;
	}

	internal unsafe static oh* gnx(of* a)
	{
		// Reads the pointer stored at byte offset 12 of the of structure; krw reads the same slot.
		return *(oh**)((byte*)a + 12);
	}

	internal unsafe static oh* krw(of* a)
	{
		return *(oh**)((byte*)a + 12);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gop(pp* a, short* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
	{
		if ((IntPtr)adrs == IntPtr.Zero && count != 0)
		{
			return false;
		}
		// The current buffer is released first, so a buffer that was owned is freed rather than
		// leaked when it is replaced.
		got(a);
		*(short**)((byte*)a + 28) = adrs;
		*(uint*)((byte*)a + 12) = count;
		*(bool*)((byte*)a + 32) = is_attach;
		return true;
	}

	internal unsafe static void gor(pp* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)a + 32) = value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gor(pp* a)
	{
		return *((byte*)a + 32) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gos(pp* a)
	{
		// Any existing buffer is released first; got frees it only if it was not attached.
		if ((IntPtr)(*(short**)((byte*)a + 28)) != IntPtr.Zero)
		{
			got(a);
		}
		// The element count to allocate is read from offset 20. With zero, no allocation happens
		// and the pointer stays null.
		uint num = *(uint*)((byte*)a + 20);
		if (num != 0)
		{
			// Each element is 2 bytes (a short), so 5 elements request 5 × 2 = 10 bytes.
			void* ptr = hcz(num, 2);
			*(short**)((byte*)a + 28) = (short*)ptr;
			if (ptr == null)
			{
				// On allocation failure the pointer is left null and the value at offset 16 is not
				// updated, so it does not claim capacity that was never obtained.
				return false;
			}
		}
		*(uint*)((byte*)a + 16) = *(uint*)((byte*)a + 20);
		return true;
	}

	internal unsafe static void got(pp* a)
	{
		// Memory is freed through hed only when the pointer is set and the attach flag is clear;
		// attached memory is just forgotten.
		void* ptr = *(void**)((byte*)a + 28);
		if ((IntPtr)ptr != IntPtr.Zero && *((byte*)a + 32) == 0)
		{
			// After this call the buffer pointer is null, both counts at offsets 12 and 16 are
			// zero, and the attach flag is cleared, whether or not anything was freed.
			hed(ptr);
		}
		*(void**)((byte*)a + 28) = null;
		*(uint*)((byte*)a + 12) = 0;
		*(uint*)((byte*)a + 16) = 0;
		*(bool*)((byte*)a + 32) = false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool goy(pp* a)
	{
		var result = default(bool);
		// Shrinks the count at offset 12 by one. It does nothing and returns false when there is
		// no buffer or the count is already zero, so the count never wraps below zero.
		if ((IntPtr)(*(short**)((byte*)a + 28)) != IntPtr.Zero)
		{
			uint num = *(uint*)((byte*)a + 12);
			if (num != 0)
			{
				*(uint*)((byte*)a + 12) = num - 1;
				result = true;
			}
			else
			{
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static uint gpe(oh* a)
	{
		return *(uint*)((byte*)a + 12);
	}

	/// <summary>
	/// Returns the count at offset 12 minus one, clamped at zero: a count of 5 gives 4, and a count
	/// of 0 gives 0 instead of wrapping to uint.MaxValue.
	/// </summary>
	internal unsafe static uint gpf(oh* a)
	{
		var result = default(uint);
		uint num = *(uint*)((byte*)a + 12);
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = (uint)(num - 1);
		}
		return result;
	}

	internal unsafe static uint gpg(oh* a)
	{
		return *(uint*)((byte*)a + 16);
	}

	/// <summary>
	/// Stores the new increase value at offset 24 and returns the value it was given.
	/// </summary>
	internal unsafe static uint gph(oh* a, uint uiIncrease)
	{
		*(uint*)((byte*)a + 24) = uiIncrease;
		return uiIncrease;
	}

	internal unsafe static uint gpi(oh* a)
	{
		return *(uint*)((byte*)a + 24);
	}

	internal unsafe static oh* gpj(og* a)
	{
		return *(oh**)((byte*)a + 12);
	}

	internal unsafe static uint gpk(og* a)
	{
		return *(uint*)((byte*)a + 16);
	}


	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpp(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<double>)
		{
			IEnumerable<double> enumerable = (IEnumerable<double>)src;
			int num = 0;
			IEnumerator<double> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					double current = enumerator.Current;
					dst[num] = (short)(int)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpq(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<float>)
		{
			IEnumerable<float> enumerable = (IEnumerable<float>)src;
			int num = 0;
			IEnumerator<float> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					float current = enumerator.Current;
					dst[num] = (short)(int)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpr(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<ushort>)
		{
			IEnumerable<ushort> enumerable = (IEnumerable<ushort>)src;
			int num = 0;
			IEnumerator<ushort> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					ushort current = enumerator.Current;
					dst[num] = (short)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gps(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<short>)
		{
			IEnumerable<short> enumerable = (IEnumerable<short>)src;
			int num = 0;
			IEnumerator<short> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					short current = enumerator.Current;
					dst[num] = (short)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpt(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<uint>)
		{
			IEnumerable<uint> enumerable = (IEnumerable<uint>)src;
			int num = 0;
			IEnumerator<uint> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					uint current = enumerator.Current;
					dst[num] = (short)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpu(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<int>)
		{
			IEnumerable<int> enumerable = (IEnumerable<int>)src;
			int num = 0;
			IEnumerator<int> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					dst[num] = (short)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpv(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<byte>)
		{
			IEnumerable<byte> enumerable = (IEnumerable<byte>)src;
			int num = 0;
			IEnumerator<byte> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					byte current = enumerator.Current;
					dst[num] = current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpw(object src, SHORT_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<sbyte>)
		{
			IEnumerable<sbyte> enumerable = (IEnumerable<sbyte>)src;
			int num = 0;
			IEnumerator<sbyte> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					sbyte current = enumerator.Current;
					dst[num] = current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpx(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<double>)
		{
			IEnumerable<double> enumerable = (IEnumerable<double>)src;
			int num = 0;
			IEnumerator<double> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					double current = enumerator.Current;
					dst[num] = (byte)((uint)current & 0xFF);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpy(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<float>)
		{
			IEnumerable<float> enumerable = (IEnumerable<float>)src;
			int num = 0;
			IEnumerator<float> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					float current = enumerator.Current;
					dst[num] = (byte)((uint)current & 0xFF);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpz(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<ushort>)
		{
			IEnumerable<ushort> enumerable = (IEnumerable<ushort>)src;
			int num = 0;
			IEnumerator<ushort> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					ushort current = enumerator.Current;
					dst[num] = (byte)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gqa(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<short>)
		{
			IEnumerable<short> enumerable = (IEnumerable<short>)src;
			int num = 0;
			IEnumerator<short> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					short current = enumerator.Current;
					dst[num] = (byte)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gqb(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<uint>)
		{
			IEnumerable<uint> enumerable = (IEnumerable<uint>)src;
			int num = 0;
			IEnumerator<uint> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					uint current = enumerator.Current;
					dst[num] = (byte)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gqc(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<int>)
		{
			IEnumerable<int> enumerable = (IEnumerable<int>)src;
			int num = 0;
			IEnumerator<int> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					dst[num] = (byte)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gqd(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<byte>)
		{
			IEnumerable<byte> enumerable = (IEnumerable<byte>)src;
			int num = 0;
			IEnumerator<byte> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					byte current = enumerator.Current;
					dst[num] = current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gqe(object src, UCHAR_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<sbyte>)
		{
			IEnumerable<sbyte> enumerable = (IEnumerable<sbyte>)src;
			int num = 0;
			IEnumerator<sbyte> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					sbyte current = enumerator.Current;
					dst[num] = (byte)current;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
}
