/*
 * Fills FVIL array wrappers from managed sequences, manages native array structures through fixed
 * byte offsets, and converts many point-bearing types to PNT_T. Each Copy method accepts src only
 * when it implements IEnumerable of one element type. It then writes the elements in order to
 * dst[0], dst[1] and so on, and returns false without touching dst when the type does not match.
 * The unsafe helpers share one layout for the pn and CFvINT_ARRAY structures: buffer pointer at
 * offset 32, count at 16, size at 20, capacity at 24 and attach flag at 40. The pm structure keeps
 * its count at 16, size at 20 and increment at 28. SetBuffer and Reallocate call Release before
 * storing anything new, and Release frees the buffer only when the attach flag is 0. The ToPntT
 * overloads route most inputs through a CFviPoint, and the DPNT_T, F_DEDGE, F_EDGE and DEDGE_T
 * copy methods call them for each element.
 */
using FVCL;
using FVIL;
using FVIL.Data;
using FVIL.Edge;
using FVIL.FPM;
using FVIL.FPM2;
using FVIL.GS2;
using FVIL.GSearch;
using braderio;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：short型の配列→dst：FLOAT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyInt16ToFloatArray(object src, FVIL.FLOAT_ARRAY dst)
    {
        // IsInstanceOfType accepts any object implementing IEnumerable<short>, such as a short[]
        // or a List<short>. A null src or an int[] fails the test, so the method returns false and
        // dst is left exactly as it was.
        if ((typeof(System.Collections.Generic.IEnumerable<System.Int16>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<short> val;
            val = (System.Collections.Generic.IEnumerable<short>)(src);
            System.Collections.Generic.IEnumerator<short> enumerator;
            // nextIndex starts at 0 and rises by one per element, so the order of src becomes dst
            // order. dst must accept every index from 0 to the element count minus 1, because the
            // loop writes without checking any size.
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            // The try/finally disposes the enumerator even when a dst indexer write throws partway
            // through. Elements written before the throw stay in dst.
            try
            {
                // For example, src = new short[] { 5, -2, 7 } writes dst[0] = 5, dst[1] = -2 and
                // dst[2] = 7, then returns true. An empty src writes nothing but still returns
                // true.
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    short item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The short is handed to the indexer with no explicit cast, so this relies on
                    // an implicit conversion from short to the indexer's element type.
                    dst[index] = item;
                }
            }
            finally
            {
                // The null test is done before Dispose, so a null enumerator skips disposal
                // instead of throwing inside the finally block.
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            // true reports only that src had the expected element type. It says nothing about how
            // many elements were copied, which may be zero.
            return true;
        }
        // false is returned only when src is not an IEnumerable<short>, null included. No element
        // of dst is written on this path.
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：uint型の配列→dst：FLOAT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyUInt32ToFloatArray(object src, FVIL.FLOAT_ARRAY dst)
    {
        // Same pattern as the short version, but the type test accepts only IEnumerable<uint>
        // sources.
        if ((typeof(System.Collections.Generic.IEnumerable<System.UInt32>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<uint> val;
            val = (System.Collections.Generic.IEnumerable<uint>)(src);
            System.Collections.Generic.IEnumerator<uint> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    uint item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The uint is passed without a cast here, unlike the uint copy into INT_ARRAY,
                    // which narrows with (int).
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：int型の配列→dst：FLOAT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyInt32ToFloatArray(object src, FVIL.FLOAT_ARRAY dst)
    {
        // Accepts only IEnumerable<int> sources. Each value is written unchanged, in order,
        // starting at index 0.
        if ((typeof(System.Collections.Generic.IEnumerable<System.Int32>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<int> val;
            val = (System.Collections.Generic.IEnumerable<int>)(src);
            System.Collections.Generic.IEnumerator<int> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    int item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：byte型の配列→dst：FLOAT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyByteToFloatArray(object src, FVIL.FLOAT_ARRAY dst)
    {
        // Accepts only IEnumerable<byte> sources, so a byte[] from a file or stream read matches
        // this test.
        if ((typeof(System.Collections.Generic.IEnumerable<byte>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<byte> val;
            val = ((System.Collections.Generic.IEnumerable<byte>)(src));
            System.Collections.Generic.IEnumerator<byte> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    byte item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // Each byte from 0 to 255 widens without a cast, so 255 is written as 255.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：sbyte型の配列→dst：FLOAT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopySByteToFloatArray(object src, FVIL.FLOAT_ARRAY dst)
    {
        // Accepts only IEnumerable<sbyte> sources. A byte[] is a different generic argument, so it
        // does not take this path by way of the generic interface.
        if ((typeof(System.Collections.Generic.IEnumerable<sbyte>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<sbyte> val;
            val = ((System.Collections.Generic.IEnumerable<sbyte>)(src));
            System.Collections.Generic.IEnumerator<sbyte> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    sbyte item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The sign is kept through the implicit widening, so -128 is written as -128.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }









    /// <summary>
    /// オブジェクト識別子取得
    /// </summary>
    unsafe internal static int GetTypeId(FVCL.CFvHCD_CIRCLE_T_ARRAY* a)
    {
        // The constant 30 is the value that TryGetObject compares against. The overload for
        // FVCL.ea returns the same 30.
        return 30;
    }

    /// <summary>
    /// この構造体のオブジェクトの参照を取得
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="id">オブジェクト識別子</param>
    /// <param name="val">オブジェクトのアドレスが格納される変数アドレス</param>
    /// <returns>取得の成否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool TryGetObject(FVCL.CFvHCD_CIRCLE_T_ARRAY* a, int id, void** val)
    {
        // Only the id 30 matches. Any other id returns false and leaves *val unwritten, so the
        // caller's variable keeps its previous value.
        if ((30 != id))
        {
            return false;
        }
        (*val) = a;
        // The object's own address is written into val as a pointer.
        return true;
    }


    /// <summary>
    /// データ配列取得
    /// </summary>
    unsafe internal static FVCL.pm* GetArray(FVCL.pk* a)
    {
        // The data-array pointer is stored as a pointer at byte offset 16 of the structure.
        return ((FVCL.pm*)(*((void**)(((byte*)(a)) + 16))));
    }

    /// <summary>
    /// データ配列取得
    /// </summary>
    unsafe internal static FVCL.pm* GetArrayConst(FVCL.pk* a)
    {
        // Reads the same offset 16 as GetArray for FVCL.pk, so both calls give the same address
        // for the same a.
        return ((FVCL.pm*)(*((void**)(((byte*)(a)) + 16))));
    }

    /// <summary>
    /// データ配列とその要素数をセット
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="adrs">データ配列アドレス</param>
    /// <param name="count">配列要素数</param>
    /// <param name="is_attach">指定したデータ配列を解放対象外とするかの指定</param>
    /// <returns>指定の成否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool SetBuffer(FVCL.pn* a, HCD_CIRCLE_T* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
    {
        // A null adrs is rejected only when count is nonzero. A null adrs with count 0 goes on, so
        // the structure is emptied: pointer null, count 0, and the flag set to is_attach.
        if (((adrs == null)
                    && (count != 0)))
        {
            return false;
        }
        // Release must run before the new pointer is stored. Run afterwards, it would free or lose
        // the new adrs instead of the old buffer, and the previous owned buffer would be left
        // unfreed.
        Release(a);
        (*((void**)(((byte*)(a)) + 32))) = adrs;
        (*((int*)(((byte*)(a)) + 16))) = ((int)(count));
        (*((bool*)(((byte*)(a)) + 40))) = is_attach;
        // The count is stored at offset 16 and the size at offset 20 is left at 0 by Release. When
        // is_attach is true, a later Release will not free adrs, so the caller keeps ownership of
        // it.
        return true;
    }

    /// <summary>
    /// データ配列を解放対象外とするかの指定
    /// </summary>
    unsafe internal static void SetAttach(FVCL.pn* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (*((bool*)(((byte*)(a)) + 40))) = value;
    }

    /// <summary>
    /// データ配列を解放対象外とするかの取得
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool IsAttach(FVCL.pn* a)
    {
        // Any nonzero byte at offset 40 reads as attached, not only the value 1.
        return ((*(((byte*)(a)) + 40)) != 0);
    }

    /// <summary>
    /// 領域の再割り当て
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>結果</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool Reallocate(FVCL.pn* a)
    {
        // An existing buffer is released first, which also resets count and size to 0 and clears
        // the attach flag. A buffer that was attached is therefore dropped without being freed.
        if (((*((void**)(((byte*)(a)) + 32)))
                    != null))
        {
            Release(a);
        }
        void* p;
        // The capacity to allocate is read from offset 24. A value of 0 skips allocation and
        // leaves the buffer pointer at 0.
        uint uiMaxCount = ((uint)(*((int*)(((byte*)(a)) + 24))));
        // Worked case: a capacity of 10 at offset 24 calls Calloc(10, 32) and, on success, sets
        // the size at offset 20 to 10. A capacity of 0 skips Calloc and sets the size to 0,
        // returning true.
        if ((uiMaxCount != 0))
        {
            // The second argument is 32 here and 4 in the CFvINT_ARRAY version. The capacity is
            // passed as an unsigned value read from a signed int field.
            p = Calloc(uiMaxCount, 32);
            (*((void**)(((byte*)(a)) + 32))) = p;
            // The pointer is stored before this null check, so a failed allocation leaves the
            // stored pointer at null. The size at offset 20 then keeps the 0 set by Release.
            if ((p == null))
            {
                // On failure the capacity at offset 24 is untouched, so a later call tries the
                // same capacity again.
                return false;
            }
        }
        (*((int*)(((byte*)(a)) + 20))) = (*((int*)(((byte*)(a)) + 24)));
        // On success the array size at offset 20 equals the capacity at offset 24. The count at
        // offset 16 remains 0 from Release.
        return true;
    }

    /// <summary>
    /// 保有データ配列解放
    /// </summary>
    unsafe internal static void Release(FVCL.pn* a)
    {
        // The flag at offset 40 is read here, before it is cleared at the end. Reversing that
        // order would make an owned buffer be skipped, or an attached one be freed.
        void* buffer = (*((void**)(((byte*)(a)) + 32)));
        // The buffer is passed to Free only when it is non-null and the flag byte is exactly 0.
        // Any nonzero flag byte counts as attached, matching IsAttach.
        if (((buffer != null)
                    && ((*(((byte*)(a)) + 40)) == 0)))
        {
            // The pointer field is set to null right after this call, so a second Release reads
            // null and calls Free again for nothing.
            Free(buffer);
        }
        (*((void**)(((byte*)(a)) + 32))) = null;
        (*((int*)(((byte*)(a)) + 16))) = 0;
        (*((int*)(((byte*)(a)) + 20))) = 0;
        (*(((byte*)(a)) + 40)) = 0;
    }

    /// <summary>
    /// 有効データの個数を1つ減らす
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>成功:true</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool DecrementCount(FVCL.pn* a)
    {
        // A null buffer returns false even if the count field is nonzero, so the count is never
        // changed when no buffer is held.
        if (((*((void**)(((byte*)(a)) + 32)))
                    == null))
        {
            return false;
        }
        uint uiValidCount = ((uint)(*((int*)(((byte*)(a)) + 16))));
        // A zero count returns false instead of wrapping around. For example, a count of 3 becomes
        // 2 and returns true, while a count of 0 stays 0 and returns false.
        if ((uiValidCount == 0))
        {
            return false;
        }
        (*((int*)(((byte*)(a)) + 16))) = ((int)(uiValidCount - 1));
        // true means the count at offset 16 was lowered by exactly one. The buffer itself and the
        // size at offset 20 are not changed.
        return true;
    }

    /// <summary>
    /// 指定されている有効データの個数取得
    /// </summary>
    unsafe internal static uint GetSpecifiedCount(FVCL.pm* a)
    {
        // Returns the raw value at offset 16 with no adjustment. Compare this with GetValidCount.
        return ((uint)(*((int*)(((byte*)(a)) + 16))));
    }

    /// <summary>
    /// 現在の有効データの個数取得
    /// </summary>
    unsafe internal static uint GetValidCount(FVCL.pm* a)
    {
        // The raw count at offset 16 is read as unsigned, the same field that GetSpecifiedCount
        // returns.
        uint count = ((uint)(*((int*)(((byte*)(a)) + 16))));
        uint validCount;
        // The zero case is handled apart, so a stored 0 gives 0 instead of wrapping to the largest
        // uint.
        if ((count == 0))
        {
            validCount = 0;
        }
        else
        {
            // The reported valid count is one less than the stored value: a stored 5 gives 4, and
            // a stored 1 gives 0.
            validCount = (count - 1);
        }
        // Callers get GetSpecifiedCount minus one for any nonzero count. Code that mixes the two
        // must allow for that difference of one.
        return validCount;
    }

    /// <summary>
    /// 配列要素数取得
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>配列要素数</returns>
    unsafe internal static uint GetArraySize(FVCL.pm* a)
    {
        // The array size lives at offset 20. Reallocate sets it to the capacity and Release sets
        // it to 0.
        return ((uint)(*((int*)(((byte*)(a)) + 20))));
    }

    /// <summary>
    /// 保有バッファの増加個数設定
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="uiIncrease">増加個数</param>
    /// <returns>設定された個数</returns>
    unsafe internal static uint SetIncrease(FVCL.pm* a, uint uiIncrease)
    {
        (*((int*)(((byte*)(a)) + 28))) = ((int)(uiIncrease));
        // Returns the argument as given, not the value read back from offset 28.
        return uiIncrease;
    }

    /// <summary>
    /// 保有バッファの増加個数取得
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>増加個数</returns>
    unsafe internal static uint GetIncrease(FVCL.pm* a)
    {
        // Reads back the growth increment stored at offset 28 by SetIncrease.
        return ((uint)(*((int*)(((byte*)(a)) + 28))));
    }

    /// <summary>
    /// データ配列取得
    /// </summary>
    unsafe internal static FVCL.pm* GetArray(FVCL.pl* a)
    {
        // Reads the same offset 16 as the other GetArray overload, but for an FVCL.pl structure.
        return ((FVCL.pm*)(*((void**)(((byte*)(a)) + 16))));
    }

    /// <summary>
    /// 配列要素数取得
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>配列要素数</returns>
    unsafe internal static uint GetArraySize(FVCL.pl* a)
    {
        // The array size is at offset 20, laid out the same way as in FVCL.pm.
        return ((uint)(*((int*)(((byte*)(a)) + 20))));
    }


    /// <summary>
    /// XmlReaderを使用して、XMLデータを読み込む
    /// </summary>
    /// <param name="reader">XmlReaderオブジェクト</param>
    /// <returns>復元されたオブジェクト</returns>
    internal static braderio.HCD_CIRCLE_T ReadCircleXml(System.Xml.XmlReader reader)
    {
        // A new XmlSerializer for HCD_CIRCLE_T is built on every call. Deserialize reads from the
        // reader's current position and throws InvalidOperationException when the XML does not
        // match the type.
        System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(braderio.HCD_CIRCLE_T));
        // The object that Deserialize returns is cast straight to HCD_CIRCLE_T, with no check on
        // which element name was read.
        return ((braderio.HCD_CIRCLE_T)(s.Deserialize(reader)));
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：HCD_CIRCLE_T型の配列→dst：HCD_CIRCLE_T_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyToCircleArray(object src, FVIL.HCD_CIRCLE_T_ARRAY dst)
    {
        // Accepts only sequences of braderio.HCD_CIRCLE_T. A single HCD_CIRCLE_T that is not
        // itself such a sequence fails the test and returns false.
        if ((typeof(System.Collections.Generic.IEnumerable<braderio.HCD_CIRCLE_T>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<braderio.HCD_CIRCLE_T> val;
            val = ((System.Collections.Generic.IEnumerable<braderio.HCD_CIRCLE_T>)(src));
            System.Collections.Generic.IEnumerator<braderio.HCD_CIRCLE_T> enumerator;
            braderio.HCD_CIRCLE_T item;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    item = enumerator.Current;
                    int index;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // Each circle is written to the dst indexer as it is, with no conversion step,
                    // unlike the point copies that go through ToPntT.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：double型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyDoubleToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<double> sources. Each value is narrowed to int before it is
        // stored.
        if ((typeof(System.Collections.Generic.IEnumerable<System.Double>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<double> val;
            val = ((System.Collections.Generic.IEnumerable<double>)(src));
            System.Collections.Generic.IEnumerator<double> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    double item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The (int) cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
                    // NaN or values outside the int range give an unspecified result when the code
                    // is not compiled as checked.
                    dst[index] = ((int)(item));
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：float型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopySingleToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<float> sources, converted the same way as the double version.
        if ((typeof(System.Collections.Generic.IEnumerable<System.Single>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<float> val;
            val = ((System.Collections.Generic.IEnumerable<float>)(src));
            System.Collections.Generic.IEnumerator<float> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    float item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // Truncation toward zero applies here as well, so 1.5f becomes 1 and -0.5f
                    // becomes 0.
                    dst[index] = ((int)(item));
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：ushort型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyUInt16ToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<ushort> sources. Every ushort fits in an int, so no value
        // changes.
        if ((typeof(System.Collections.Generic.IEnumerable<System.UInt16>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<ushort> val;
            val = ((System.Collections.Generic.IEnumerable<ushort>)(src));
            System.Collections.Generic.IEnumerator<ushort> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    ushort item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The implicit widening keeps the value, so 65535 is stored as 65535.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：short型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyInt16ToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<short> sources for an INT_ARRAY target, the counterpart of
        // CopyInt16ToFloatArray.
        if ((typeof(System.Collections.Generic.IEnumerable<System.Int16>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<short> val;
            val = ((System.Collections.Generic.IEnumerable<short>)(src));
            System.Collections.Generic.IEnumerator<short> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    short item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The sign is kept in the widening, so -32768 is stored as -32768.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：uint型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyUInt32ToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<uint> sources, the one integer source in this group that needs
        // an explicit narrowing cast.
        if ((typeof(System.Collections.Generic.IEnumerable<System.UInt32>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<uint> val;
            val = ((System.Collections.Generic.IEnumerable<uint>)(src));
            System.Collections.Generic.IEnumerator<uint> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    uint item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // In an unchecked context the cast keeps the low 32 bits. For example,
                    // 3000000000 becomes -1294967296 and 4294967295 becomes -1, while values up to
                    // 2147483647 are unchanged.
                    dst[index] = ((int)(item));
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：int型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyInt32ToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<int> sources. Values are copied one to one with no conversion.
        if ((typeof(System.Collections.Generic.IEnumerable<System.Int32>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<int> val;
            val = ((System.Collections.Generic.IEnumerable<int>)(src));
            System.Collections.Generic.IEnumerator<int> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    int item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：byte型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyByteToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<byte> sources for an INT_ARRAY target.
        if ((typeof(System.Collections.Generic.IEnumerable<byte>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<byte> val;
            val = ((System.Collections.Generic.IEnumerable<byte>)(src));
            System.Collections.Generic.IEnumerator<byte> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    byte item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // Values 0 to 255 widen unchanged into the int elements.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：sbyte型の配列→dst：INT_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopySByteToIntArray(object src, FVIL.INT_ARRAY dst)
    {
        // Accepts only IEnumerable<sbyte> sources for an INT_ARRAY target.
        if ((typeof(System.Collections.Generic.IEnumerable<sbyte>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<sbyte> val;
            val = ((System.Collections.Generic.IEnumerable<sbyte>)(src));
            System.Collections.Generic.IEnumerator<sbyte> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    int index;
                    sbyte item = enumerator.Current;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // The sign is kept, so -1 is stored as -1 and not as 255.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 有効データの個数を1つ減らす
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>成功:true</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool DecrementCount(FVCL.CFvINT_ARRAY* a)
    {
        // Uses the same offsets as the FVCL.pn version: buffer at 32 and count at 16. A null
        // buffer returns false before the count is read.
        if (((*((void**)(((byte*)(a)) + 32)))
                    == null))
        {
            return false;
        }
        uint uiValidCount = ((uint)(*((int*)(((byte*)(a)) + 16))));
        // A count of 0 returns false and is left unchanged. A count of 1 becomes 0 and the call
        // returns true.
        if ((uiValidCount == 0))
        {
            return false;
        }
        (*((int*)(((byte*)(a)) + 16))) = ((int)(uiValidCount - 1));
        // Only the count at offset 16 changes. The size at offset 20 and the buffer contents stay
        // as they were.
        return true;
    }

    /// <summary>
    /// 領域の再割り当て
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <returns>結果</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool Reallocate(FVCL.CFvINT_ARRAY* a)
    {
        // Releasing first clears count, size and the attach flag. An attached int buffer is
        // therefore dropped without being freed, and the new block is always owned by the
        // structure.
        if (((*((void**)(((byte*)(a)) + 32)))
                    != null))
        {
            Release(a);
        }
        void* p;
        // The capacity at offset 24 is kept across Release, which does not reset it, so it drives
        // the new allocation.
        uint uiMaxCount = ((uint)(*((int*)(((byte*)(a)) + 24))));
        if ((uiMaxCount != 0))
        {
            // For example, a capacity of 100 calls Calloc(100, 4). On success the size at offset
            // 20 becomes 100, while the count at offset 16 stays 0.
            p = Calloc(uiMaxCount, 4);
            (*((void**)(((byte*)(a)) + 32))) = p;
            // The pointer is stored before this check, so a failed allocation leaves null at offset
            // 32 and the size stays 0.
            if ((p == null))
            {
                // Returning false leaves size and count at 0 from Release, so the structure reads
                // as empty.
                return false;
            }
        }
        (*((int*)(((byte*)(a)) + 20))) = (*((int*)(((byte*)(a)) + 24)));
        // On success the size at offset 20 equals the capacity read from offset 24.
        return true;
    }

    /// <summary>
    /// オブジェクト識別子取得
    /// </summary>
    unsafe internal static int GetTypeId(FVCL.ea* a)
    {
        // Returns the same constant 30 as the CFvHCD_CIRCLE_T_ARRAY overload, so TryGetObject for
        // both types accepts an id of 30.
        return 30;
    }

    /// <summary>
    /// この構造体のオブジェクトの参照を取得
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="id">オブジェクト識別子</param>
    /// <param name="val">オブジェクトのアドレスが格納される変数アドレス</param>
    /// <returns>取得の成否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool TryGetObject(FVCL.ea* a, int id, void** val)
    {
        // Any id other than 30 returns false without writing to *val.
        if ((30 != id))
        {
            return false;
        }
        (*val) = a;
        // On success *val holds a itself, so the caller gets back the same address it passed in.
        return true;
    }

    /// <summary>
    /// データ配列を解放対象外とするかの取得
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool IsAttach(FVCL.CFvINT_ARRAY* a)
    {
        // Any nonzero byte at offset 40 counts as attached.
        return ((*(((byte*)(a)) + 40)) != 0);
    }

    /// <summary>
    /// 保有データ配列解放
    /// </summary>
    unsafe internal static void Release(FVCL.CFvINT_ARRAY* a)
    {
        // The pointer is copied to a local before any field is reset, so Free receives the old
        // address even though offset 32 is set to null below.
        void* buffer = (*((void**)(((byte*)(a)) + 32)));
        // The flag byte is read before it is cleared at the end of the method. Clearing it first
        // would make every non-null buffer be freed, attached ones included.
        if (((buffer != null)
                    && ((*(((byte*)(a)) + 40)) == 0)))
        {
            // Only an owned buffer, meaning nonzero and not attached, is passed to Free.
            Free(buffer);
        }
        (*((void**)(((byte*)(a)) + 32))) = null;
        (*((int*)(((byte*)(a)) + 16))) = 0;
        (*((int*)(((byte*)(a)) + 20))) = 0;
        (*(((byte*)(a)) + 40)) = 0;
    }

    /// <summary>
    /// データ配列とその要素数をセット
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="adrs">データ配列アドレス</param>
    /// <param name="count">配列要素数</param>
    /// <param name="is_attach">指定したデータ配列を解放対象外とするかの指定</param>
    /// <returns>指定の成否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool SetBuffer(FVCL.CFvINT_ARRAY* a, int* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
    {
        // A null adrs with count 0 is allowed and leaves the structure empty. A null adrs with a
        // nonzero count is rejected before anything is changed.
        if (((adrs == null)
                    && (count != 0)))
        {
            return false;
        }
        // The old buffer is released before the new pointer is stored, so an owned previous buffer
        // is freed and not overwritten.
        Release(a);
        (*((void**)(((byte*)(a)) + 32))) = adrs;
        (*((int*)(((byte*)(a)) + 16))) = ((int)(count));
        (*((bool*)(((byte*)(a)) + 40))) = is_attach;
        // After success the count at offset 16 equals count and the size at offset 20 is 0 from
        // Release. With is_attach set, a later Release does not free adrs.
        return true;
    }

    /// <summary>
    /// データ配列を解放対象外とするかの指定
    /// </summary>
    unsafe internal static void SetAttach(FVCL.CFvINT_ARRAY* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (*((bool*)(((byte*)(a)) + 40))) = value;
    }


    /// <summary>
    /// Builds a default CFviPoint, fills it with CopyFrom from the DPNT_T, and converts that to
    /// PNT_T. How fractional coordinates are turned into PNT_T values is decided by CopyFrom and
    /// ToPNT_T.
    /// </summary>
    internal static braderio.PNT_T ToPntT(braderio.DPNT_T src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        // The result is taken from CopyFrom's return value, and val2 only supplies the default
        // starting point. Reading val2 afterwards would depend on whether CopyFrom changes it in
        // place.
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// Same route as the DPNT_T overload. Which fields of DEDGE_T become the point is decided by
    /// CopyFrom.
    /// </summary>
    internal static braderio.PNT_T ToPntT(braderio.DEDGE_T src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// F_DEDGE goes through the same CopyFrom and ToPNT_T path. CopyFDEdgeToPointArray calls this
    /// overload for each element.
    /// </summary>
    internal static braderio.PNT_T ToPntT(braderio.F_DEDGE src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// F_EDGE uses the same path. CopyFEdgeToPointArray calls this overload for each element.
    /// </summary>
    internal static braderio.PNT_T ToPntT(braderio.F_EDGE src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// Converts a search result to a point through CFviPoint.CopyFrom, using whichever position
    /// fields CopyFrom reads from F_SEARCH_RESULT.
    /// </summary>
    internal static braderio.PNT_T ToPntT(braderio.F_SEARCH_RESULT src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// Same path for F_GS_RESULT, by way of the CopyFrom overload that matches that type.
    /// </summary>
    internal static braderio.PNT_T ToPntT(braderio.F_GS_RESULT src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// System.Drawing.Point already holds int X and Y, so this overload skips CFviPoint and builds
    /// the PNT_T directly.
    /// </summary>
    internal static braderio.PNT_T ToPntT(System.Drawing.Point src)
    {
        // For example, Point(12, 34) gives the PNT_T that PNT_T.init(12, 34) returns.
        return braderio.PNT_T.init(src.X, src.Y);
    }

    /// <summary>
    /// PointF holds float coordinates, so it goes through CFviPoint.CopyFrom instead of PNT_T.init
    /// like the Point overload.
    /// </summary>
    internal static braderio.PNT_T ToPntT(System.Drawing.PointF src)
    {
        FVIL.Data.CFviPoint val1;
        FVIL.Data.CFviPoint val2;
        val2 = default(FVIL.Data.CFviPoint);
        val1 = val2.CopyFrom(src);

        return val1.ToPNT_T();
    }

    /// <summary>
    /// The CFviPoint is converted directly with no intermediate copy.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.Data.CFviPoint src)
    {
        return src.ToPNT_T();
    }

    /// <summary>
    /// Barcode data uses StartPos as its point, while the blob, QR and DM overloads use Center.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.Barcode.CFviBarcodeData src)
    {
        FVIL.Data.CFviPoint val = src.StartPos;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The blob's Center property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.Blob.CFviBlobData src)
    {
        FVIL.Data.CFviPoint val = src.Center;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The QR result's Center property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.QR.CFviQRData src)
    {
        FVIL.Data.CFviPoint val = src.Center;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The DM result's Center property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.DM.CFviDMData src)
    {
        FVIL.Data.CFviPoint val = src.Center;

        return val.ToPNT_T();
    }

    /// <summary>
    /// Edge data uses Position, as the FPM, FPM2, GSearch and GS2 overloads do.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.Edge.CFviEdgeData src)
    {
        FVIL.Data.CFviPoint val = src.Position;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The FPM result's Position property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.FPM.CFviFPMData src)
    {
        FVIL.Data.CFviPoint val = src.Position;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The FPM2 result's Position property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.FPM2.CFviFPM2Data src)
    {
        FVIL.Data.CFviPoint val = src.Position;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The GSearch result's Position property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.GSearch.CFviGSearchData src)
    {
        FVIL.Data.CFviPoint val = src.Position;

        return val.ToPNT_T();
    }

    /// <summary>
    /// The GS2 result's Position property supplies the point.
    /// </summary>
    internal static braderio.PNT_T ToPntT(FVIL.GS2.CFviGS2Data src)
    {
        FVIL.Data.CFviPoint val = src.Position;

        return val.ToPNT_T();
    }





    /// <summary>
    /// XmlReaderを使用して、XMLデータを読み込む
    /// </summary>
    /// <param name="reader">XmlReaderオブジェクト</param>
    /// <returns>復元されたオブジェクト</returns>
    internal static braderio.PNT_T ReadPointXml(System.Xml.XmlReader reader)
    {
        // Same approach as ReadCircleXml, but for PNT_T: a fresh serializer on each call, reading
        // from the reader's current position.
        System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(braderio.PNT_T));
        return ((braderio.PNT_T)(s.Deserialize(reader)));
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：PNT_T型の配列→dst：PNT_T_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyPntToPointArray(object src, FVIL.PNT_T_ARRAY dst)
    {
        // Accepts only IEnumerable<PNT_T> sources. Elements are stored as they are, with no ToPntT
        // call.
        if ((typeof(System.Collections.Generic.IEnumerable<braderio.PNT_T>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<braderio.PNT_T> val;
            val = ((System.Collections.Generic.IEnumerable<braderio.PNT_T>)(src));
            System.Collections.Generic.IEnumerator<braderio.PNT_T> enumerator;
            braderio.PNT_T item;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    item = enumerator.Current;
                    int index;
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // dst[0] gets the first point and each later point goes to the next index. An
                    // empty source still returns true.
                    dst[index] = item;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：DPNT_T型の配列→dst：PNT_T_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyDPntToPointArray(object src, FVIL.PNT_T_ARRAY dst)
    {
        // Accepts only IEnumerable<DPNT_T> sources. Each element is converted with ToPntT before
        // it is stored.
        if ((typeof(System.Collections.Generic.IEnumerable<braderio.DPNT_T>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<braderio.DPNT_T> val;
            val = ((System.Collections.Generic.IEnumerable<braderio.DPNT_T>)(src));
            System.Collections.Generic.IEnumerator<braderio.DPNT_T> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    braderio.DPNT_T item = enumerator.Current;
                    int index;
                    braderio.PNT_T point;
                    // Overload resolution picks ToPntT(DPNT_T) from the static type of item, so
                    // the conversion goes through CFviPoint.CopyFrom.
                    point = Module1.ToPntT(item);
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    // Conversion happens before nextIndex moves on. If ToPntT throws, that index
                    // is not written and the finally block still disposes the enumerator.
                    dst[index] = point;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：F_DEDGE型の配列→dst：PNT_T_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyFDEdgeToPointArray(object src, FVIL.PNT_T_ARRAY dst)
    {
        // Accepts only IEnumerable<F_DEDGE> sources, each converted with ToPntT(F_DEDGE).
        if ((typeof(System.Collections.Generic.IEnumerable<braderio.F_DEDGE>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<braderio.F_DEDGE> val;
            val = ((System.Collections.Generic.IEnumerable<braderio.F_DEDGE>)(src));
            System.Collections.Generic.IEnumerator<braderio.F_DEDGE> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    braderio.F_DEDGE item = enumerator.Current;
                    int index;
                    braderio.PNT_T point;
                    // The point comes from the F_DEDGE overload, which copies through a default
                    // CFviPoint.
                    point = Module1.ToPntT(item);
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    dst[index] = point;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：F_EDGE型の配列→dst：PNT_T_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyFEdgeToPointArray(object src, FVIL.PNT_T_ARRAY dst)
    {
        // Accepts only IEnumerable<F_EDGE> sources, each converted with ToPntT(F_EDGE).
        if ((typeof(System.Collections.Generic.IEnumerable<braderio.F_EDGE>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<braderio.F_EDGE> val;
            val = ((System.Collections.Generic.IEnumerable<braderio.F_EDGE>)(src));
            System.Collections.Generic.IEnumerator<braderio.F_EDGE> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    braderio.F_EDGE item = enumerator.Current;
                    int index;
                    braderio.PNT_T point;
                    // The point comes from the F_EDGE overload through CFviPoint.CopyFrom.
                    point = Module1.ToPntT(item);
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    dst[index] = point;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 配列→構造体配列の暗黙的型変換
    /// (src：DEDGE_T型の配列→dst：PNT_T_ARRAY型の構造体配列)
    /// </summary>
    /// <param name="src">変換元</param>
    /// <param name="dst">変換先</param>
    /// <returns>成功の可否</returns>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CopyDEdgeToPointArray(object src, FVIL.PNT_T_ARRAY dst)
    {
        // Accepts only IEnumerable<DEDGE_T> sources, each converted with ToPntT(DEDGE_T).
        if ((typeof(System.Collections.Generic.IEnumerable<braderio.DEDGE_T>).IsInstanceOfType(src)))
        {
            System.Collections.Generic.IEnumerable<braderio.DEDGE_T> val;
            val = ((System.Collections.Generic.IEnumerable<braderio.DEDGE_T>)(src));
            System.Collections.Generic.IEnumerator<braderio.DEDGE_T> enumerator;
            int nextIndex = 0;
            enumerator = val.GetEnumerator();
            try
            {
                for (; (enumerator.MoveNext()); )
                {
                    braderio.DEDGE_T item = enumerator.Current;
                    int index;
                    braderio.PNT_T point;
                    // The point comes from the DEDGE_T overload. Elements are stored in the order
                    // the source yields them, starting at index 0.
                    point = Module1.ToPntT(item);
                    index = nextIndex;
                    nextIndex = (nextIndex + 1);
                    dst[index] = point;
                }
            }
            finally
            {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 本クラスのオペレータ代入
    /// </summary>
    unsafe internal static FVCL.pl* Assign(FVCL.pl* a, FVCL.pl* ope)
    {
        (*((void**)(((byte*)(a)) + 16))) = (*((void**)(((byte*)(ope)) + 16)));
        (*((int*)(((byte*)(a)) + 24))) = (*((int*)(((byte*)(ope)) + 24)));
        // Only the array pointer and index at offsets 16 and 24 are copied, so a and ope end up sharing the
        // same array address. Nothing else is duplicated.
        return a;
    }
}
