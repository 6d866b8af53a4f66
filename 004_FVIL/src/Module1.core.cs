// CFvObject header thunks (CFviObject.ErrorCode, AllocateOption, DefaultAllocateOption) and the
// C heap calls (calloc, malloc, free) that the record code uses.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	internal static int GetErrorCode(FVCL.CFvObject* a)
	{
		return a->ErrorCode;
	}
	internal static void SetErrorCode(FVCL.CFvObject* a, int value)
	{
		a->ErrorCode = value;
	}
	internal static int GetAllocateOption(FVCL.CFvObject* a)
	{
		return a->AllocateOption;
	}
	/// <summary>Valid options are 0 and 1; false leaves the record unchanged.</summary>
	internal static bool SetAllocateOption(FVCL.CFvObject* a, int value)
	{
		if (value != 0 && value != 1) return false;
		a->AllocateOption = value;
		return true;
	}
	internal static int GetDefaultAllocateOption()
	{
		return FVCL.Record.DefaultAllocateOption;
	}
	internal static bool SetDefaultAllocateOption(int value)
	{
		if (value != 0 && value != 1) return false;
		FVCL.Record.DefaultAllocateOption = value;
		return true;
	}

	/// <summary>calloc: count * size zeroed bytes; null when that size cannot be had.</summary>
	internal static void* Calloc(uint count, uint size)
	{
		ulong bytes = (ulong)count * size;
		if (bytes > uint.MaxValue) return null;
		void* p = Malloc((uint)bytes);
		if (p != null)
		{
			byte* b = (byte*)p;
			for (ulong i = 0; i < bytes; i++) b[i] = 0;
		}
		return p;
	}
	/// <summary>malloc: size bytes; null when they cannot be had.</summary>
	internal static void* Malloc(uint size)
	{
		try
		{
			return (void*)Marshal.AllocHGlobal(new IntPtr(size));
		}
		catch (OutOfMemoryException)
		{
			return null;
		}
	}
	/// <summary>free: a block from Calloc or Malloc (null is ignored).</summary>
	internal static void Free(void* block)
	{
		if (block != null) Marshal.FreeHGlobal((IntPtr)block);
	}
}
