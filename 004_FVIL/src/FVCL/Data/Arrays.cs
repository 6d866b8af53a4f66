using System;
using System.Runtime.InteropServices;

namespace FVCL
{
	/// <summary>
	/// The typed arrays' view of the array records (Records.cs layout): count of items, capacity
	/// (actual_count), the item buffer and whether the buffer is attached (not owned).
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvArray
	{
		[FieldOffset(0)] public CFvObject Header;
		[FieldOffset(16)] public int Count;
		[FieldOffset(20)] public int Capacity;
		[FieldOffset(32)] public byte* Adrs;
		[FieldOffset(40)] public sbyte Attach;
	}

	// The records of the arrays that have no two-letter record (same layout).
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct FLOAT_ARRAY { [FieldOffset(0)] public CFvArray Array; }
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct CFvDPNT_T_ARRAY { [FieldOffset(0)] public CFvArray Array; }
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public struct CArrayBody { [FieldOffset(0)] public CFvArray Array; }
}

namespace FVIL
{
	// The per-array interfaces (the IFviArray role).
	public interface IUCharArray : IFviArray { } // UCHAR_ARRAY
	public interface IShortArray : IFviArray { } // SHORT_ARRAY
	public interface IUShortArray : IFviArray { } // USHORT_ARRAY
	public interface IDoubleArray : IFviArray { } // DOUBLE_ARRAY
	public interface IFComplexArray : IFviArray { } // FCOMPLEX_ARRAY
	public interface IDedgeArray : IFviArray { } // DEDGE_T_ARRAY
	public interface IHcdCircleArray : IFviArray { } // HCD_CIRCLE_T_ARRAY
}

/// <summary>Thunks of the array records: allocation, size and buffer.</summary>
internal static unsafe class ArrayBody
{
	/// <summary>A record of type T; freeing it frees the buffer it owns.</summary>
	internal static IntPtr New<T>() where T : unmanaged
	{
		FVCL.Record.Register<T>(release: Release);
		return FVCL.Record.New<T>();
	}

	static void Release(IntPtr body)
	{
		FVCL.CFvArray* a = (FVCL.CFvArray*)body;
		if (a->Adrs != null && a->Attach == 0) Marshal.FreeHGlobal((IntPtr)a->Adrs);
		a->Adrs = null; a->Count = 0; a->Capacity = 0; a->Attach = 0;
	}

	/// <summary>Makes the record a view of count items at adrs (attach) or a copy of them.</summary>
	internal static void Attach(IntPtr body, IntPtr adrs, int count, int itemSize, bool attach)
	{
		Release(body);
		FVCL.CFvArray* a = (FVCL.CFvArray*)body;
		if (attach)
		{
			a->Adrs = (byte*)adrs; a->Count = count; a->Capacity = count; a->Attach = 1;
			return;
		}
		Resize(body, count, itemSize);
		Buffer.MemoryCopy((void*)adrs, a->Adrs, (long)count * itemSize, (long)count * itemSize);
	}

	internal static int Count(IntPtr body) => ((FVCL.CFvArray*)body)->Count;

	internal static IntPtr Address(IntPtr body) => (IntPtr)((FVCL.CFvArray*)body)->Adrs;

	/// <summary>Sets the count; kept items stay, new items are zero. Returns false for a negative count.</summary>
	internal static bool Resize(IntPtr body, int count, int itemSize)
	{
		FVCL.CFvArray* a = (FVCL.CFvArray*)body;
		if (count < 0) return false;
		if (count > a->Capacity || (a->Attach != 0 && count != a->Count))
		{
			// Grow into an owned buffer (an attached buffer is copied out first).
			int cap = Math.Max(count, a->Capacity * 2);
			byte* p = (byte*)Marshal.AllocHGlobal((IntPtr)((long)cap * itemSize));
			long keep = (long)Math.Min(a->Count, count) * itemSize;
			if (keep > 0) Buffer.MemoryCopy(a->Adrs, p, keep, keep);
			if (a->Adrs != null && a->Attach == 0) Marshal.FreeHGlobal((IntPtr)a->Adrs);
			a->Adrs = p; a->Capacity = cap; a->Attach = 0;
		}
		for (long i = (long)a->Count * itemSize; i < (long)count * itemSize; i++) a->Adrs[i] = 0;
		a->Count = count;
		return true;
	}

	/// <summary>Frees the items.</summary>
	internal static void Clear(IntPtr body) => Release(body);

	/// <summary>Copies the items of an enumerable (or array) into the record.</summary>
	internal static void CopyFrom<T>(IntPtr body, System.Collections.Generic.IEnumerable<T> src) where T : unmanaged
	{
		T[] items = System.Linq.Enumerable.ToArray(src);
		Resize(body, 0, sizeof(T));
		Resize(body, items.Length, sizeof(T));
		T* p = (T*)Address(body);
		for (int i = 0; i < items.Length; i++) p[i] = items[i];
	}
}
