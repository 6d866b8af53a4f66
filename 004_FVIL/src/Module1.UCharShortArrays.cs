/*
 * Manages unmanaged array structures by reading and writing raw fields at fixed byte offsets, and
 * fills managed SHORT_ARRAY and UCHAR_ARRAY objects from typed sequences. On a pp structure the
 * buffer pointer sits at offset 32, the count at 16, the allocated size at 20, the requested size
 * at 24 and an attach flag at 40. SetBuffer and Reallocate both call Release before storing a new
 * pointer, so a replaced owned buffer is freed first. The copy methods each accept one element
 * type and narrow every value with a cast into the destination element type.
 */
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














	/// <summary>
	/// Reports the single interface id that TryGetObject answers to; the two must stay equal, since TryGetObject
	/// accepts only 30.
	/// </summary>
	internal unsafe static int GetTypeId(CFvSHORT_ARRAY* a)
	{
		return 30;
	}

	/// <summary>
	/// When id matches, the same pointer a is written through val with no conversion. On any other
	/// id val is left untouched and false is returned, so callers must check the result before
	/// reading *val.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryGetObject(CFvSHORT_ARRAY* a, int id, void** val)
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


	internal unsafe static oh* GetArray(of* a)
	{
		// Reads the pointer stored at byte offset 16 of the of structure; GetArrayConst reads the same slot.
		return *(oh**)((byte*)a + 16);
	}

	internal unsafe static oh* GetArrayConst(of* a)
	{
		return *(oh**)((byte*)a + 16);
	}

	/// <summary>
	/// Adopts caller memory. A null pointer is refused only when count is nonzero, so (null, 0)
	/// empties the structure. With is_attach true, later Release calls leave the memory alone and
	/// the caller keeps ownership; with false, the next Release or SetBuffer passes it to Free.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetBuffer(pp* a, short* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
	{
		if ((IntPtr)adrs == IntPtr.Zero && count != 0)
		{
			return false;
		}
		// The current buffer is released first, so a buffer that was owned is freed rather than
		// leaked when it is replaced.
		Release(a);
		*(short**)((byte*)a + 32) = adrs;
		*(uint*)((byte*)a + 16) = count;
		*(bool*)((byte*)a + 40) = is_attach;
		// Release zeroed offset 20 and nothing here restores it, so after SetBuffer offset 16
		// holds count while offset 20 reads zero.
		return true;
	}

	/// <summary>
	/// Changes only the flag, not the pointer. Setting it true on a buffer obtained by Reallocate
	/// means Release will no longer free that buffer, and setting it false hands caller memory to
	/// Free.
	/// </summary>
	internal unsafe static void SetAttach(pp* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)a + 40) = value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAttach(pp* a)
	{
		return *((byte*)a + 40) != 0;
	}

	/// <summary>
	/// Sizes the buffer from the element count at offset 24, which must be set beforehand. Example:
	/// with offset 24 = 5 and an owned buffer present, the buffer is released, 5 elements are
	/// allocated, and offset 20 becomes 5; offset 16 is zero afterwards because Release cleared it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Reallocate(pp* a)
	{
		// Any existing buffer is released first; Release frees it only if it was not attached.
		if ((IntPtr)(*(short**)((byte*)a + 32)) != IntPtr.Zero)
		{
			Release(a);
		}
		// The element count to allocate is read from offset 24. With zero, no allocation happens
		// and the pointer stays null.
		uint num = *(uint*)((byte*)a + 24);
		if (num != 0)
		{
			// Each element is 2 bytes (a short), so 5 elements request 5 × 2 = 10 bytes.
			void* ptr = Calloc(num, 2);
			*(short**)((byte*)a + 32) = (short*)ptr;
			if (ptr == null)
			{
				// On allocation failure the pointer is left null and the value at offset 20 is not
				// updated, so it does not claim capacity that was never obtained.
				return false;
			}
		}
		*(uint*)((byte*)a + 20) = *(uint*)((byte*)a + 24);
		// Reached on success or when zero elements were requested; in the zero case offset 20
		// becomes 0 and the pointer stays null, yet true is returned.
		return true;
	}

	/// <summary>
	/// Called by SetBuffer and Reallocate before they store a new pointer. A second call in a row
	/// finds a null pointer, frees nothing, and only writes the same zeroes again.
	/// </summary>
	internal unsafe static void Release(pp* a)
	{
		// Memory is freed through Free only when the pointer is set and the attach flag is clear;
		// attached memory is just forgotten.
		void* ptr = *(void**)((byte*)a + 32);
		if ((IntPtr)ptr != IntPtr.Zero && *((byte*)a + 40) == 0)
		{
			// After this call the buffer pointer is null, both counts at offsets 20 and 20 are
			// zero, and the attach flag is cleared, whether or not anything was freed.
			Free(ptr);
		}
		*(void**)((byte*)a + 32) = null;
		*(uint*)((byte*)a + 16) = 0;
		*(uint*)((byte*)a + 20) = 0;
		*(bool*)((byte*)a + 40) = false;
	}

	/// <summary>
	/// Only offset 16 changes. The buffer contents and the value at offset 20 stay as they were, so
	/// removing the last element does not shrink the allocation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DecrementCount(pp* a)
	{
		var result = default(bool);
		// Shrinks the count at offset 16 by one. It does nothing and returns false when there is
		// no buffer or the count is already zero, so the count never wraps below zero.
		if ((IntPtr)(*(short**)((byte*)a + 32)) != IntPtr.Zero)
		{
			uint num = *(uint*)((byte*)a + 16);
			if (num != 0)
			{
				*(uint*)((byte*)a + 16) = num - 1;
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

	/// <summary>
	/// Reads offset 16, the same offset that SetBuffer writes the count to and DecrementCount
	/// lowers on a pp structure.
	/// </summary>
	internal unsafe static uint GetSpecifiedCount(oh* a)
	{
		return *(uint*)((byte*)a + 16);
	}

	/// <summary>
	/// Returns the count at offset 16 minus one, clamped at zero: a count of 5 gives 4, and a count
	/// of 0 gives 0 instead of wrapping to uint.MaxValue.
	/// </summary>
	internal unsafe static uint GetValidCount(oh* a)
	{
		var result = default(uint);
		uint num = *(uint*)((byte*)a + 16);
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = num - 1;
		}
		return result;
	}

	/// <summary>
	/// Reads offset 20, the offset Reallocate fills from the requested count; the og overload of
	/// GetArraySize reads offset 24 instead.
	/// </summary>
	internal unsafe static uint GetArraySize(oh* a)
	{
		return *(uint*)((byte*)a + 20);
	}

	/// <summary>
	/// Stores the new increase value at offset 28 and returns the value it was given.
	/// </summary>
	internal unsafe static uint SetIncrease(oh* a, uint uiIncrease)
	{
		*(uint*)((byte*)a + 28) = uiIncrease;
		return uiIncrease;
	}

	/// <summary>
	/// Returns whatever SetIncrease last stored, including zero, with no adjustment.
	/// </summary>
	internal unsafe static uint GetIncrease(oh* a)
	{
		return *(uint*)((byte*)a + 28);
	}

	/// <summary>
	/// For og the array pointer is at offset 16, as for of, but its size is read from offset 24
	/// rather than 20.
	/// </summary>
	internal unsafe static oh* GetArray(og* a)
	{
		return *(oh**)((byte*)a + 16);
	}

	internal unsafe static uint GetArraySize(og* a)
	{
		return *(uint*)((byte*)a + 24);
	}


	/// <summary>
	/// Returns false without touching dst when src is null or not an IEnumerable&lt;double&gt;. An
	/// empty sequence returns true with nothing written. Elements go to dst[0], dst[1], and onward
	/// in enumeration order. The finally block disposes the enumerator even if an indexer write
	/// throws.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyDoubleToShortArray(object src, SHORT_ARRAY dst)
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
					// Truncates toward zero, then keeps the low 16 bits. For example, 70000.9
					// becomes 70000, which wraps to 70000 − 65536 = 4464, and −1.7 becomes −1.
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

	/// <summary>
	/// Same pattern as the double version, but accepts only IEnumerable&lt;float&gt;.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopySingleToShortArray(object src, SHORT_ARRAY dst)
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
					// Same truncation and 16-bit wrap as for double: 40000.5f becomes 40000,
					// stored as −25536.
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
	internal static bool CopyUInt16ToShortArray(object src, SHORT_ARRAY dst)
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
					// Values above 32767 are reinterpreted as negative: 65535 is stored as −1.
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
	internal static bool CopyInt16ToShortArray(object src, SHORT_ARRAY dst)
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
					// No conversion is needed; each short is stored as is.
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
	internal static bool CopyUInt32ToShortArray(object src, SHORT_ARRAY dst)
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
					// Keeps only the low 16 bits: 65537 becomes 1 and 98304 becomes −32768.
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
	internal static bool CopyInt32ToShortArray(object src, SHORT_ARRAY dst)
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
					// Low 16 bits only: 40000 becomes −25536, and −70000 becomes −4464.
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
	internal static bool CopyByteToShortArray(object src, SHORT_ARRAY dst)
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
					// Widening conversion, so every byte value from 0 to 255 is stored exactly.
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
	internal static bool CopySByteToShortArray(object src, SHORT_ARRAY dst)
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
					// Widening keeps the sign: −5 stays −5.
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

	/// <summary>
	/// Fills a UCHAR_ARRAY the same way the short copies fill a SHORT_ARRAY. It returns false for a
	/// null or mismatched src, and otherwise true, writing from index 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyDoubleToUCharArray(object src, UCHAR_ARRAY dst)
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
					// Truncates to uint, then masks to the low 8 bits: 300.7 becomes 300, and 300
					// & 0xFF = 44.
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
	internal static bool CopySingleToUCharArray(object src, UCHAR_ARRAY dst)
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
					// Same as for double: 255.9f becomes 255, and 256.0f becomes 0.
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
	internal static bool CopyUInt16ToUCharArray(object src, UCHAR_ARRAY dst)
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
					// Keeps the low 8 bits only: 513 becomes 1.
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
	internal static bool CopyInt16ToUCharArray(object src, UCHAR_ARRAY dst)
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
					// Negative values wrap: −1 becomes 255, and 300 becomes 44.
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
	internal static bool CopyUInt32ToUCharArray(object src, UCHAR_ARRAY dst)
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
					// Keeps the low 8 bits: 256 becomes 0 and 257 becomes 1.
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
	internal static bool CopyInt32ToUCharArray(object src, UCHAR_ARRAY dst)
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
					// −1 becomes 255, and 1000 becomes 1000 − 3 × 256 = 232.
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
	internal static bool CopyByteToUCharArray(object src, UCHAR_ARRAY dst)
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
					// No conversion is needed; each byte is stored as is.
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
	internal static bool CopySByteToUCharArray(object src, UCHAR_ARRAY dst)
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
					// Reinterprets the sign bit: −128 becomes 128 and −1 becomes 255.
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
