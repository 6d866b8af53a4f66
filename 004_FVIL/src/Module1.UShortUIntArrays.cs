/*
 * Copies managed sequences of numeric values into FVIL uint and ushort arrays one element at a
 * time, and reads and writes the header fields of native array records through fixed byte offsets.
 * The array records handled here are read at the same offsets: a count at 16, a capacity at 20, a
 * requested size at 24, an increase at 28, a buffer pointer at 32 and an attached flag at 40.
 * Wrapper records hold a container pointer at 16 and a length at 24. Allocate, Attach, Release and
 * RemoveLast keep these fields consistent: Attach always calls Release first, and Allocate does so
 * whenever a buffer is held, so an owned buffer is freed before its pointer is replaced. The
 * remaining helpers map an image type and channel count to layout info, build a point from two
 * doubles, and fill a statistics object from a raw buffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

internal partial class Module1
{
    /// <summary>
    /// Returns false and leaves dst untouched when src is not an IEnumerable&lt;double&gt;.
    /// Otherwise the n-th element of the sequence goes to dst[n], starting at 0, so dst's indexer
    /// must accept every index up to the sequence length minus one. An empty sequence still returns
    /// true with nothing written.
    /// </summary>
    internal static bool CopyDoublesToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<double>)
        {
            int index = 0;
            foreach (double current in (IEnumerable<double>)src)
            {
                // The cast truncates toward zero, so 3.7 becomes 3.
                dst[index] = (uint)current;
                index++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same contract as the double variant, for float sequences.
    /// </summary>
    internal static bool CopyFloatsToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<float>)
        {
            int index = 0;
            foreach (float current in (IEnumerable<float>)src)
            {
                // The float is widened to double and then truncated, so 2.5f becomes 2.
                dst[index] = (uint)(double)current;
                index++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The bool result reports only whether src matched the element type, not how many elements
    /// were written. Each ushort widens to uint without loss.
    /// </summary>
    internal static bool CopyUShortsToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<ushort>)
        {
            int index = 0;
            foreach (ushort current in (IEnumerable<ushort>)src)
            {
                dst[index] = current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyShortsToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<short>)
        {
            int index = 0;
            foreach (short current in (IEnumerable<short>)src)
            {
                // The short is sign-extended, so -1 becomes 4294967295.
                dst[index] = (uint)current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyUIntsToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<uint>)
        {
            int index = 0;
            foreach (uint current in (IEnumerable<uint>)src)
            {
                dst[index] = current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyIntsToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<int>)
        {
            int index = 0;
            foreach (int current in (IEnumerable<int>)src)
            {
                // The bit pattern is kept unchanged, so -1 becomes 4294967295.
                dst[index] = (uint)current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyBytesToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<byte>)
        {
            int index = 0;
            foreach (byte current in (IEnumerable<byte>)src)
            {
                dst[index] = current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopySBytesToUIntArray(object src, FVIL.UINT_ARRAY dst)
    {
        if (src is IEnumerable<sbyte>)
        {
            int index = 0;
            foreach (sbyte current in (IEnumerable<sbyte>)src)
            {
                // The sbyte is sign-extended, so -2 becomes 4294967294.
                dst[index] = (uint)current;
                index++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fails when no buffer is held or the count is already 0. Otherwise only the count at offset
    /// 16 is lowered, for example from 3 to 2. The buffer and capacity are left as they are, and
    /// the removed value stays in memory.
    /// </summary>
    internal static unsafe bool RemoveLast(FVCL.gm* array)
    {
        if (*(void**)((byte*)array + 32) == null)
        {
            return false;
        }
        uint count = (uint)*(int*)((byte*)array + 16);
        if (count == 0u)
        {
            return false;
        }
        *(int*)((byte*)array + 16) = (int)count - 1;
        return true;
    }

    /// <summary>
    /// Sizes the buffer from the field at offset 24 and records that size as capacity at offset 20.
    /// Any buffer already held is released first, which also resets count and the attached flag.
    /// </summary>
    internal static unsafe bool Allocate(FVCL.gm* array)
    {
        if (*(void**)((byte*)array + 32) != null)
        {
            Release(array);
        }
        // A size of 0 skips allocation and still returns true with capacity 0. When no buffer was
        // held, Release was not called, so count and flag keep their current values.
        uint size = (uint)*(int*)((byte*)array + 24);
        if (size != 0u)
        {
            // Allocates size elements of 4 bytes each, zero-filled. The pointer is stored before
            // the null check, so on failure offset 32 holds null and capacity is left at 0 by the
            // earlier Release.
            void* buffer = Calloc(size, 4u);
            *(void**)((byte*)array + 32) = buffer;
            if (buffer == null)
            {
                return false;
            }
        }
        *(int*)((byte*)array + 20) = *(int*)((byte*)array + 24);
        return true;
    }

    /// <summary>
    /// Stores the value at offset 28 and returns the argument unchanged. The int cast keeps the
    /// bits, so GetIncrease gives back the same uint even above int.MaxValue.
    /// </summary>
    internal static unsafe uint SetIncrease(FVCL.gc* container, uint uiIncrease)
    {
        *(int*)((byte*)container + 28) = (int)uiIncrease;
        return uiIncrease;
    }

    internal static unsafe uint GetIncrease(FVCL.gc* container)
    {
        return (uint)*(int*)((byte*)container + 28);
    }

    /// <summary>
    /// Returns the constant 30 whatever obj holds. The USHORT and pr overloads in this file return
    /// the same value.
    /// </summary>
    internal static unsafe int GetTypeId(FVCL.CFvUINT_ARRAY* obj)
    {
        return 30;
    }

    /// <summary>
    /// Succeeds only for the id 30 that GetTypeId reports, and then writes obj itself into val.
    /// </summary>
    internal static unsafe bool QueryType(FVCL.CFvUINT_ARRAY* obj, int id, void** val)
    {
        // For any other id, *val is left unwritten.
        if (30 != id)
        {
            return false;
        }
        *val = obj;
        return true;
    }

    /// <summary>
    /// A count of 5 gives 4. Counts of 0 and 1 both give 0, so GetCount is needed to tell an empty
    /// container from one holding a single element.
    /// </summary>
    internal static unsafe uint GetLastIndex(FVCL.gc* container)
    {
        uint count = (uint)*(int*)((byte*)container + 16);
        return count == 0u ? 0u : count - 1u;
    }

    /// <summary>
    /// Only reads the pointer stored at offset 16 of the wrapper. GetContainerRef returns the
    /// identical value, and neither call copies anything.
    /// </summary>
    internal static unsafe FVCL.gc* GetContainer(FVCL.ga* wrapper)
    {
        return (FVCL.gc*)*(void**)((byte*)wrapper + 16);
    }

    internal static unsafe FVCL.gc* GetContainerRef(FVCL.ga* wrapper)
    {
        return (FVCL.gc*)*(void**)((byte*)wrapper + 16);
    }

    internal static unsafe FVCL.gc* GetContainer(FVCL.gb* wrapper)
    {
        return (FVCL.gc*)*(void**)((byte*)wrapper + 16);
    }

    /// <summary>
    /// The int at offset 24 is reinterpreted as uint, so its bits are unchanged.
    /// </summary>
    internal static unsafe uint GetLength(FVCL.gb* wrapper)
    {
        return (uint)*(int*)((byte*)wrapper + 24);
    }

    /// <summary>
    /// Any nonzero byte at offset 40 counts as attached.
    /// </summary>
    internal static unsafe bool IsAttached(FVCL.gm* array)
    {
        return *((byte*)array + 40) != 0;
    }

    /// <summary>
    /// Frees the buffer only when the attached flag at offset 40 is clear, so memory given through
    /// Attach with is_attach true is left to its owner. Afterwards pointer, count, capacity and
    /// flag are always zero, so a second call does nothing.
    /// </summary>
    internal static unsafe void Release(FVCL.gm* array)
    {
        void* buffer = *(void**)((byte*)array + 32);
        if (buffer != null && *((byte*)array + 40) == 0)
        {
            Free(buffer);
        }
        *(void**)((byte*)array + 32) = null;
        *(int*)((byte*)array + 16) = 0;
        *(int*)((byte*)array + 20) = 0;
        *(sbyte*)((byte*)array + 40) = 0;
    }

    /// <summary>
    /// Rejects only a null address paired with a nonzero count; null with count 0 yields an empty
    /// array. Capacity stays 0 because Release zeroed it and Attach does not set it. With is_attach
    /// false, the array now owns adrs, and a later Release passes it to Free.
    /// </summary>
    internal static unsafe bool Attach(FVCL.gm* array, uint* adrs, uint count, bool is_attach)
    {
        if (adrs == null && count != 0u)
        {
            return false;
        }
        Release(array);
        *(void**)((byte*)array + 32) = adrs;
        *(int*)((byte*)array + 16) = (int)count;
        *(bool*)((byte*)array + 40) = is_attach;
        return true;
    }

    /// <summary>
    /// Changes ownership without touching the buffer. Clearing the flag on memory given with
    /// is_attach true makes the next Release free that memory.
    /// </summary>
    internal static unsafe void SetAttached(FVCL.gm* array, bool value)
    {
        *(bool*)((byte*)array + 40) = value;
    }

    /// <summary>
    /// Capacity is the value Allocate copied from the requested size. Attach and Release leave it
    /// at 0.
    /// </summary>
    internal static unsafe uint GetCapacity(FVCL.gc* container)
    {
        return (uint)*(int*)((byte*)container + 20);
    }

    internal static unsafe uint GetCount(FVCL.gc* container)
    {
        return (uint)*(int*)((byte*)container + 16);
    }

    /// <summary>
    /// Reports the same id 30 as the uint array overload.
    /// </summary>
    internal static unsafe int GetTypeId(FVCL.CFvUSHORT_ARRAY* obj)
    {
        return 30;
    }

    /// <summary>
    /// Same check as the uint overload: only id 30 succeeds, and it writes obj itself into val.
    /// </summary>
    internal static unsafe bool QueryType(FVCL.CFvUSHORT_ARRAY* obj, int id, void** val)
    {
        if (30 != id)
        {
            return false;
        }
        *val = obj;
        return true;
    }

    /// <summary>
    /// Reads the container pointer at offset 16. GetContainerRef below returns the same value.
    /// </summary>
    internal static unsafe FVCL.oe* GetContainer(FVCL.oc* wrapper)
    {
        return (FVCL.oe*)*(void**)((byte*)wrapper + 16);
    }

    internal static unsafe FVCL.oe* GetContainerRef(FVCL.oc* wrapper)
    {
        return (FVCL.oe*)*(void**)((byte*)wrapper + 16);
    }

    /// <summary>
    /// ushort variant of Attach; the same ownership rule applies through the flag at offset 40.
    /// </summary>
    internal static unsafe bool Attach(FVCL.pq* array, ushort* adrs, uint count, bool is_attach)
    {
        if (adrs == null && count != 0u)
        {
            return false;
        }
        // Any buffer this array owns is freed before the new address is stored.
        Release(array);
        *(void**)((byte*)array + 32) = adrs;
        *(int*)((byte*)array + 16) = (int)count;
        *(bool*)((byte*)array + 40) = is_attach;
        return true;
    }

    internal static unsafe void SetAttached(FVCL.pq* array, bool value)
    {
        *(bool*)((byte*)array + 40) = value;
    }

    internal static unsafe bool IsAttached(FVCL.pq* array)
    {
        return *((byte*)array + 40) != 0;
    }

    /// <summary>
    /// Follows the same steps as the uint overload with 2-byte elements, so size 10 allocates 20
    /// zeroed bytes.
    /// </summary>
    internal static unsafe bool Allocate(FVCL.pq* array)
    {
        if (*(void**)((byte*)array + 32) != null)
        {
            Release(array);
        }
        uint size = (uint)*(int*)((byte*)array + 24);
        if (size != 0u)
        {
            void* buffer = Calloc(size, 2u);
            *(void**)((byte*)array + 32) = buffer;
            if (buffer == null)
            {
                return false;
            }
        }
        *(int*)((byte*)array + 20) = *(int*)((byte*)array + 24);
        return true;
    }

    /// <summary>
    /// Frees only when the flag at 40 is clear, then zeroes pointer, count, capacity and flag, so a
    /// repeated call does nothing.
    /// </summary>
    internal static unsafe void Release(FVCL.pq* array)
    {
        void* buffer = *(void**)((byte*)array + 32);
        if (buffer != null && *((byte*)array + 40) == 0)
        {
            Free(buffer);
        }
        *(void**)((byte*)array + 32) = null;
        *(int*)((byte*)array + 16) = 0;
        *(int*)((byte*)array + 20) = 0;
        *(sbyte*)((byte*)array + 40) = 0;
    }

    /// <summary>
    /// Lowers the count by one only when a buffer exists and the count is nonzero. The element
    /// memory is kept.
    /// </summary>
    internal static unsafe bool RemoveLast(FVCL.pq* array)
    {
        if (*(void**)((byte*)array + 32) == null)
        {
            return false;
        }
        uint count = (uint)*(int*)((byte*)array + 16);
        if (count == 0u)
        {
            return false;
        }
        *(int*)((byte*)array + 16) = (int)count - 1;
        return true;
    }

    internal static unsafe uint GetCount(FVCL.oe* container)
    {
        return (uint)*(int*)((byte*)container + 16);
    }

    /// <summary>
    /// Counts 0 and 1 both return 0.
    /// </summary>
    internal static unsafe uint GetLastIndex(FVCL.oe* container)
    {
        uint count = (uint)*(int*)((byte*)container + 16);
        return count == 0u ? 0u : count - 1u;
    }

    internal static unsafe uint GetCapacity(FVCL.oe* container)
    {
        return (uint)*(int*)((byte*)container + 20);
    }

    /// <summary>
    /// Stores at offset 28 and returns the argument, exactly like the other SetIncrease overloads.
    /// </summary>
    internal static unsafe uint SetIncrease(FVCL.oe* container, uint uiIncrease)
    {
        *(int*)((byte*)container + 28) = (int)uiIncrease;
        return uiIncrease;
    }

    internal static unsafe uint GetIncrease(FVCL.oe* container)
    {
        return (uint)*(int*)((byte*)container + 28);
    }

    internal static unsafe FVCL.oe* GetContainer(FVCL.od* wrapper)
    {
        return (FVCL.oe*)*(void**)((byte*)wrapper + 16);
    }

    /// <summary>
    /// Length is read from offset 24 of the wrapper, separately from the container's own count.
    /// </summary>
    internal static unsafe uint GetLength(FVCL.od* wrapper)
    {
        return (uint)*(int*)((byte*)wrapper + 24);
    }

    /// <summary>
    /// A new XmlSerializer is built on each call. The reader must be positioned on an element that
    /// holds a ushort, and Deserialize reports malformed input by throwing
    /// InvalidOperationException.
    /// </summary>
    internal static ushort ReadUShort(XmlReader reader)
    {
        return (ushort)new XmlSerializer(typeof(ushort)).Deserialize(reader);
    }

    /// <summary>
    /// Same contract as the uint copies: false for a non-matching sequence, otherwise writes dst[0]
    /// onward.
    /// </summary>
    internal static bool CopyDoublesToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<double>)
        {
            int index = 0;
            foreach (double current in (IEnumerable<double>)src)
            {
                // After truncation only the low 16 bits are kept, so 70000.0 becomes 70000 & 65535
                // = 4464.
                dst[index] = (ushort)((uint)current & 65535U);
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyFloatsToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<float>)
        {
            int index = 0;
            foreach (float current in (IEnumerable<float>)src)
            {
                // The float is widened to double, truncated and masked, so 70000f also becomes
                // 4464.
                dst[index] = (ushort)((uint)(double)current & 65535U);
                index++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Values are copied unchanged.
    /// </summary>
    internal static bool CopyUShortsToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<ushort>)
        {
            int index = 0;
            foreach (ushort current in (IEnumerable<ushort>)src)
            {
                dst[index] = current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyShortsToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<short>)
        {
            int index = 0;
            foreach (short current in (IEnumerable<short>)src)
            {
                // The bits are reinterpreted, so -1 becomes 65535.
                dst[index] = (ushort)current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyUIntsToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<uint>)
        {
            int index = 0;
            foreach (uint current in (IEnumerable<uint>)src)
            {
                // The high bits are dropped, so 70000 becomes 4464.
                dst[index] = (ushort)current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyIntsToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<int>)
        {
            int index = 0;
            foreach (int current in (IEnumerable<int>)src)
            {
                // The value is reduced to 16 bits, so -1 becomes 65535 and 70000 becomes 4464.
                dst[index] = (ushort)current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopyBytesToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<byte>)
        {
            int index = 0;
            foreach (byte current in (IEnumerable<byte>)src)
            {
                dst[index] = current;
                index++;
            }
            return true;
        }
        return false;
    }

    internal static bool CopySBytesToUShortArray(object src, FVIL.USHORT_ARRAY dst)
    {
        if (src is IEnumerable<sbyte>)
        {
            int index = 0;
            foreach (sbyte current in (IEnumerable<sbyte>)src)
            {
                // The sbyte is sign-extended and cut to 16 bits, so -1 becomes 65535.
                dst[index] = (ushort)current;
                index++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the same id 30 as the uint and ushort array overloads.
    /// </summary>
    internal static unsafe int GetTypeId(FVCL.pr* obj)
    {
        return 30;
    }

    /// <summary>
    /// Succeeds only for id 30 and writes obj itself into val.
    /// </summary>
    internal static unsafe bool QueryType(FVCL.pr* obj, int id, void** val)
    {
        if (30 != id)
        {
            return false;
        }
        *val = obj;
        return true;
    }

    internal static unsafe FVCL.bv* GetContainer(FVCL.ps* wrapper)
    {
        return (FVCL.bv*)*(void**)((byte*)wrapper + 16);
    }

    internal static unsafe FVCL.bv* GetContainerRef(FVCL.ps* wrapper)
    {
        return (FVCL.bv*)*(void**)((byte*)wrapper + 16);
    }

    /// <summary>
    /// Handles char buffers with the same rules as the other Attach overloads: null with a nonzero
    /// count fails, and ownership follows is_attach.
    /// </summary>
    internal static unsafe bool Attach(FVCL.CFvCHAR_ARRAY* array, char* adrs, uint count, bool is_attach)
    {
        if (adrs == null && count != 0u)
        {
            return false;
        }
        Release(array);
        *(void**)((byte*)array + 32) = adrs;
        *(int*)((byte*)array + 16) = (int)count;
        *(bool*)((byte*)array + 40) = is_attach;
        return true;
    }

    internal static unsafe void SetAttached(FVCL.CFvCHAR_ARRAY* array, bool value)
    {
        *(bool*)((byte*)array + 40) = value;
    }

    internal static unsafe bool IsAttached(FVCL.CFvCHAR_ARRAY* array)
    {
        return *((byte*)array + 40) != 0;
    }

    /// <summary>
    /// Allocates 2 bytes per char, so size 8 gives 16 zeroed bytes and capacity 8 on success.
    /// </summary>
    internal static unsafe bool Allocate(FVCL.CFvCHAR_ARRAY* array)
    {
        if (*(void**)((byte*)array + 32) != null)
        {
            Release(array);
        }
        uint size = (uint)*(int*)((byte*)array + 24);
        if (size != 0u)
        {
            void* buffer = Calloc(size, 2u);
            *(void**)((byte*)array + 32) = buffer;
            if (buffer == null)
            {
                return false;
            }
        }
        *(int*)((byte*)array + 20) = *(int*)((byte*)array + 24);
        return true;
    }

    /// <summary>
    /// Frees only an unattached buffer, then zeroes pointer, count, capacity and flag.
    /// </summary>
    internal static unsafe void Release(FVCL.CFvCHAR_ARRAY* array)
    {
        void* buffer = *(void**)((byte*)array + 32);
        if (buffer != null && *((byte*)array + 40) == 0)
        {
            Free(buffer);
        }
        *(void**)((byte*)array + 32) = null;
        *(int*)((byte*)array + 16) = 0;
        *(int*)((byte*)array + 20) = 0;
        *(sbyte*)((byte*)array + 40) = 0;
    }

    /// <summary>
    /// Fails on a missing buffer or a zero count. Otherwise only the count at 16 is lowered.
    /// </summary>
    internal static unsafe bool RemoveLast(FVCL.CFvCHAR_ARRAY* array)
    {
        if (*(void**)((byte*)array + 32) == null)
        {
            return false;
        }
        uint count = (uint)*(int*)((byte*)array + 16);
        if (count == 0u)
        {
            return false;
        }
        *(int*)((byte*)array + 16) = (int)count - 1;
        return true;
    }

    internal static unsafe FVCL.bv* GetContainer(FVCL.pt* wrapper)
    {
        return (FVCL.bv*)*(void**)((byte*)wrapper + 16);
    }

    /// <summary>
    /// Reads the length at offset 24 of the wrapper.
    /// </summary>
    internal static unsafe uint GetLength(FVCL.pt* wrapper)
    {
        return (uint)*(int*)((byte*)wrapper + 24);
    }

    /// <summary>
    /// Copies the fields at offsets 16 and 24 only; no container data is duplicated.
    /// </summary>
    internal static unsafe FVCL.pt* CopyFrom(FVCL.pt* wrapper, FVCL.pt* ope)
    {
        *(void**)((byte*)wrapper + 16) = *(void**)((byte*)ope + 16);
        *(int*)((byte*)wrapper + 24) = *(int*)((byte*)ope + 24);
        // Returns wrapper so calls can be chained. Afterwards both wrappers point to the same
        // container.
        return wrapper;
    }

    internal static unsafe uint GetCount(FVCL.bv* container)
    {
        return (uint)*(int*)((byte*)container + 16);
    }

    /// <summary>
    /// Counts 0 and 1 both return 0.
    /// </summary>
    internal static unsafe uint GetLastIndex(FVCL.bv* container)
    {
        uint count = (uint)*(int*)((byte*)container + 16);
        return count == 0u ? 0u : count - 1u;
    }

    internal static unsafe uint GetCapacity(FVCL.bv* container)
    {
        return (uint)*(int*)((byte*)container + 20);
    }

    /// <summary>
    /// Stores at offset 28 and returns the argument unchanged.
    /// </summary>
    internal static unsafe uint SetIncrease(FVCL.bv* container, uint uiIncrease)
    {
        *(int*)((byte*)container + 28) = (int)uiIncrease;
        return uiIncrease;
    }

    internal static unsafe uint GetIncrease(FVCL.bv* container)
    {
        return (uint)*(int*)((byte*)container + 28);
    }

    /// <summary>
    /// Picks the layout only from type and channel. Types not listed in the switch fall through to
    /// the initial GRAY.
    /// </summary>
    internal static FVIL.ImageInfo GetImageInfo(FVIL.ImageType type, int channel)
    {
        FVIL.ImageInfo info = FVIL.ImageInfo.GRAY;
        switch (type)
        {
            case FVIL.ImageType.IL_GRAY:
            case FVIL.ImageType.IL_GRAYF:
            case FVIL.ImageType.IL_GRAYI:
            case FVIL.ImageType.IL_GRAYS:
            case FVIL.ImageType.IL_LABEL:
            case FVIL.ImageType.IL_SHORT_LABEL:
                info = FVIL.ImageInfo.GRAY;
                break;

            case FVIL.ImageType.IL_COLOR:
            case FVIL.ImageType.IL_COLORF:
            case FVIL.ImageType.IL_COLORS:
                // Channel 3 selects PLANE. Any other value, such as 1 or 4, selects INTER.
                info = ((channel == 3) ? FVIL.ImageInfo.PLANE : FVIL.ImageInfo.INTER);
                break;

            case FVIL.ImageType.IL_RBG:
            case FVIL.ImageType.IL_RBGF:
                info = FVIL.ImageInfo.RGB;
                break;
        }

        return info;
    }

    internal static unsafe FVIL.Data.CFviPoint ToPoint(FVCL.Data.CFvPoint* src)
    {
        // The doubles at offsets 16 and 24 become the first and second constructor arguments.
        return new FVIL.Data.CFviPoint(*(double*)((byte*)src + 16), *(double*)((byte*)src + 24));
    }

    /// <summary>
    /// Reset runs first, so a count of 0 or less leaves src in its reset state. Otherwise datas
    /// must point to at least count readable values.
    /// </summary>
    internal static unsafe void CalcStatistics(FVIL.Statistics src, double* datas, int count)
    {
        src.Reset();
        if (count > 0)
        {
            // Starting min and max at the opposite extremes lets the first value replace both.
            double min = double.MaxValue;
            double max = double.MinValue;
            double sum = 0.0;
            double sumOfSquares = 0.0;
            for (int i = 0; i < count; i++)
            {
                double value = datas[i];
                if (min > value)
                {
                    min = value;
                }
                if (max < value)
                {
                    max = value;
                }
                sum = value + sum;
                sumOfSquares = value * value + sumOfSquares;
            }

            src.Count = count;
            src.Sum = sum;
            double n = count;
            src.Mean = sum / n;
            src.Min = min;
            src.Max = max;
            // This is the population variance, mean of squares minus squared mean. For 2, 4 and 6:
            // sum 12, mean 4, sum of squares 56, 56/3 - 16 ≈ 2.667, sigma ≈ 1.633.
            src.Variance = sumOfSquares / n - src.Mean * src.Mean;
            src.Sigma = Math.Sqrt(src.Variance);
        }
    }

    /// <summary>
    /// Same algorithm as the double overload. Each int converts to double exactly.
    /// </summary>
    internal static unsafe void CalcStatistics(FVIL.Statistics src, int* datas, int count)
    {
        src.Reset();
        if (count > 0)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            double sum = 0.0;
            double sumOfSquares = 0.0;
            for (int i = 0; i < count; i++)
            {
                double value = datas[i];
                if (min > value)
                {
                    min = value;
                }
                if (max < value)
                {
                    max = value;
                }
                sum = value + sum;
                sumOfSquares = value * value + sumOfSquares;
            }

            src.Count = count;
            src.Sum = sum;
            double n = count;
            src.Mean = sum / n;
            src.Min = min;
            src.Max = max;
            src.Variance = sumOfSquares / n - src.Mean * src.Mean;
            src.Sigma = Math.Sqrt(src.Variance);
        }
    }

    /// <summary>
    /// Same algorithm; each short converts to double exactly.
    /// </summary>
    internal static unsafe void CalcStatistics(FVIL.Statistics src, short* datas, int count)
    {
        src.Reset();
        if (count > 0)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            double sum = 0.0;
            double sumOfSquares = 0.0;
            for (int i = 0; i < count; i++)
            {
                double value = datas[i];
                if (min > value)
                {
                    min = value;
                }
                if (max < value)
                {
                    max = value;
                }
                sum = value + sum;
                sumOfSquares = value * value + sumOfSquares;
            }

            src.Count = count;
            src.Sum = sum;
            double n = count;
            src.Mean = sum / n;
            src.Min = min;
            src.Max = max;
            src.Variance = sumOfSquares / n - src.Mean * src.Mean;
            src.Sigma = Math.Sqrt(src.Variance);
        }
    }

    /// <summary>
    /// Same algorithm; every uint up to 4294967295 converts to double exactly.
    /// </summary>
    internal static unsafe void CalcStatistics(FVIL.Statistics src, uint* datas, int count)
    {
        src.Reset();
        if (count > 0)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            double sum = 0.0;
            double sumOfSquares = 0.0;
            for (int i = 0; i < count; i++)
            {
                double value = datas[i];
                if (min > value)
                {
                    min = value;
                }
                if (max < value)
                {
                    max = value;
                }
                sum = value + sum;
                sumOfSquares = value * value + sumOfSquares;
            }

            src.Count = count;
            src.Sum = sum;
            double n = count;
            src.Mean = sum / n;
            src.Min = min;
            src.Max = max;
            src.Variance = sumOfSquares / n - src.Mean * src.Mean;
            src.Sigma = Math.Sqrt(src.Variance);
        }
    }
}
