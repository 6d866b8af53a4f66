/*
 * Copies managed collections into FVIL array objects, and manages pointer-based array records
 * through their fields adrs, count, actual_count, alloc_count, attach and uiIncrease. Each Copy
 * method tests the source's runtime type, then fills dst from index 0 in enumeration order. The
 * pointer helpers share one lifecycle. Reallocate releases any old buffer and requests alloc_count
 * elements through Calloc. SetBuffer releases the old buffer and installs one from the caller, and
 * the attach flag decides whether a later Release hands it to Free. The file ends with comparison
 * routines that order F_LH_LINE values by a single field in either direction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using braderio;

internal partial class Module1
{
    #region DPNT

    // DPNT_T_ARRAY配列にコレクションの内容を渡す (CFviQRDataのコレクション)
    internal static bool CopyQrDataToDPntArray(Object src, FVIL.DPNT_T_ARRAY dst) {
        // The runtime type test decides the whole outcome: an object that does not enumerate
        // CFviQRData, null included, makes the method return false and leaves dst untouched.
        if (typeof(IEnumerable<FVIL.QR.CFviQRData>).IsInstanceOfType(src)) {
            var it = (IEnumerable<FVIL.QR.CFviQRData>)src;
            // idx starts at 0 and advances once per item, so the number of slots written equals
            // the number of items the source yields.
            int idx = 0;
            // Each item is converted by ToDpntT before it is stored, in the order the source
            // enumerates them.
            foreach (var item in it) dst[idx++] = ToDpntT(item);
            // True means only that the type matched; an empty source also returns true with
            // nothing written.
            return true;
        }
        return false;
    }

    // DPNT_T_ARRAY配列にコレクションの内容を渡す (CFviDMDataのコレクション)
    internal static bool CopyDmDataToDPntArray(Object src, FVIL.DPNT_T_ARRAY dst) {
        // Same pattern as the QR copier, for CFviDMData; each item goes through the ToDpntT
        // overload for that element type.
        if (typeof(IEnumerable<FVIL.DM.CFviDMData>).IsInstanceOfType(src)) {
            var it = (IEnumerable<FVIL.DM.CFviDMData>)src;
            int idx = 0;
            foreach (var item in it) dst[idx++] = ToDpntT(item);
            return true;
        }
        return false;
    }

    // DPNT_T_ARRAY配列にコレクションの内容を渡す (CFviFPMDataのコレクション)
    internal static bool CopyFpmDataToDPntArray(Object src, FVIL.DPNT_T_ARRAY dst) {
        // Same pattern again, for CFviFPMData elements.
        if (typeof(IEnumerable<FVIL.FPM.CFviFPMData>).IsInstanceOfType(src)) {
            var it = (IEnumerable<FVIL.FPM.CFviFPMData>)src;
            int idx = 0;
            foreach (var item in it) dst[idx++] = ToDpntT(item);
            return true;
        }
        return false;
    }

    // DPNT_T_ARRAY配列にコレクションの内容を渡す (CFviFPM2Dataのコレクション)
    internal static bool CopyFpm2DataToDPntArray(Object src, FVIL.DPNT_T_ARRAY dst) {
        // Same pattern, for CFviFPM2Data elements.
        if (typeof(IEnumerable<FVIL.FPM2.CFviFPM2Data>).IsInstanceOfType(src)) {
            var it = (IEnumerable<FVIL.FPM2.CFviFPM2Data>)src;
            int idx = 0;
            foreach (var item in it) dst[idx++] = ToDpntT(item);
            return true;
        }
        return false;
    }

    // DPNT_T_ARRAY配列にコレクションの内容を渡す (CFviGSearchDataのコレクション)
    internal static bool CopyGSearchDataToDPntArray(Object src, FVIL.DPNT_T_ARRAY dst) {
        // Same pattern, for CFviGSearchData elements.
        if (typeof(IEnumerable<FVIL.GSearch.CFviGSearchData>).IsInstanceOfType(src)) {
            var it = (IEnumerable<FVIL.GSearch.CFviGSearchData>)src;
            int idx = 0;
            foreach (var item in it) dst[idx++] = ToDpntT(item);
            return true;
        }
        return false;
    }

    // DPNT_T_ARRAY配列にコレクションの内容を渡す (CFviGS2Dataのコレクション)
    internal static bool CopyGs2DataToDPntArray(Object src, FVIL.DPNT_T_ARRAY dst) {
        // Same pattern, for CFviGS2Data elements.
        if (typeof(IEnumerable<FVIL.GS2.CFviGS2Data>).IsInstanceOfType(src)) {
            var it = (IEnumerable<FVIL.GS2.CFviGS2Data>)src;
            int idx = 0;
            foreach (var item in it) dst[idx++] = ToDpntT(item);
            return true;
        }
        return false;
    }

    // DPNT_T_ARRAYオブジェクトにMoveNextメソッド
    unsafe internal static bool DecrementCount(FVCL.gj* a) {
        // A record with no buffer cannot be stepped, so false is returned before count is read.
        if (((*a).adrs == null)) return false;
        // count is read as unsigned, and the zero check below keeps the subtraction from wrapping:
        // with count 3 a call stores 2 and returns true, while at 0 it returns false and leaves
        // the field as it is.
        UInt32 count = (UInt32)((*a).count);
        if ((count == 0)) return false;
        (*a).count = (int)((count - 1));
        return true;
    }

    // DPNT_T_ARRAYオブジェクトのResetメソッド
    unsafe internal static bool Reallocate(FVCL.gj* a) {
        // An existing buffer goes through Release first, which also clears count, actual_count and
        // attach, so an attached buffer is dropped without being freed.
        if ((*a).adrs != null) Release(a);
        UInt32 alloc_count = (UInt32)((*a).alloc_count);
        // With alloc_count zero no memory is requested and adrs stays null, yet the call still
        // succeeds with actual_count set to zero.
        if ((alloc_count != 0)) {
            // Calloc receives the item count and the item size, 16 bytes per element here; for
            // example, 10 items request 160 bytes.
            void* adrs = Calloc(alloc_count, 16);
            (*a).adrs = adrs;
            // On allocation failure false comes back before actual_count is set, so it keeps the
            // zero Release gave it, or its earlier value if there was no buffer to release.
            if (adrs == null) return false;
        }
        (*a).actual_count = (*a).alloc_count;
        return true;
    }

    // 増分値をセット
    unsafe internal static UInt32 SetIncrease(FVCL.ft* a, UInt32 uiIncrease) {
        (*a).uiIncrease = (int)(uiIncrease);
        // The value is stored as int, and GetIncrease casts it back to unsigned, so even numbers
        // above Int32.MaxValue survive the round trip; the argument is returned, not the stored
        // field.
        return uiIncrease;
    }

    // 増分値を取得
    unsafe internal static UInt32 GetIncrease(FVCL.ft* a) {
        return (UInt32)((*a).uiIncrease);
    }

    // GetClassIDメソッド
    unsafe internal static int GetTypeId(FVCL.fq* a) {
        // The pointer is never read; every record of this type reports 30, the same constant
        // TryGetObject accepts.
        return 30;
    }

    // GetInterfaceメソッド
    unsafe internal static bool TryGetObject(FVCL.fq* a, int id, void** val) {
        // Only id 30 is accepted, and then val receives the record's own address; on any other id
        // val is not written.
        if ((30 != id)) return false;
        (*val) = a;
        return true;
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetValidCount(FVCL.ft* a) {
        UInt32 count = (UInt32)((*a).count);
        // One less than the stored count, clamped at zero: count 5 gives 4, and count 1 and count
        // 0 both give 0.
        return ((count == 0) ? 0 : ((count - 1)));
    }

    // &演算子
    unsafe internal static FVCL.ft* GetArray(FVCL.fr* a) {
        // Reinterprets the field read from the record as a pointer to FVCL.ft; the address is
        // passed through unchanged.
        return (FVCL.ft*)((*a).v);
    }

    // &演算子
    unsafe internal static FVCL.ft* GetArrayConst(FVCL.fr* a) {
        // Returns the same address as GetArray for this record type.
        return (FVCL.ft*)((*a).v);
    }

    // &演算子
    unsafe internal static FVCL.ft* GetArray(FVCL.fs* a) {
        return (FVCL.ft*)((*a).v);
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.fs* a) {
        // Reports actual_count, not count.
        return (UInt32)((*a).actual_count);
    }

    // IsAttachメソッド
    unsafe internal static bool IsAttach(FVCL.gj* a) {
        // Any nonzero attach byte counts as attached; SetBuffer and SetAttach store only 1 or 0.
        return ((*a).attach != 0);
    }

    // DPNT_T_ARRAYのメモリ解放
    unsafe internal static void Release(FVCL.gj* a) {
        // Memory is released only when it was allocated here; an attached buffer belongs to its
        // caller and is never passed to Free, yet every field is still reset so the array ends
        // empty and detached.
        void* adrs = (*a).adrs;
        if (adrs != null && (*a).attach == 0) Free(adrs);
        (*a).adrs = null;
        (*a).count = 0;
        (*a).actual_count = 0;
        (*a).attach = 0;
    }

    // パブリックメモリを付け替える
    unsafe internal static bool SetBuffer(FVCL.gj* a, DPNT_T* adrs, UInt32 count, bool is_attach) {
        // A null buffer is accepted only with count zero, which leaves the record empty; null with
        // a nonzero count is refused before Release runs, so the old buffer stays in place.
        if (adrs == null && (count != 0)) return false;
        // The previous buffer is released first, and is freed only if it was not attached; after
        // this call actual_count stays at the zero Release left, while count holds the new count.
        Release(a);
        (*a).adrs = adrs;
        (*a).count = (int)(count);
        (*a).attach = (sbyte)((is_attach ? 1 : 0));
        return true;
    }

    // AttachAdrs内部変数
    unsafe internal static void SetAttach(FVCL.gj* a, bool value) {
        (*a).attach = (sbyte)((value ? 1 : 0));
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.ft* a) {
        return (UInt32)((*a).actual_count);
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetSpecifiedCount(FVCL.ft* a) {
        // Returns the raw count, without the minus-one adjustment GetValidCount applies.
        return (UInt32)((*a).count);
    }












    #endregion

    #region F_LH_LINE

    // GetClassIDメソッド
    unsafe internal static int GetTypeId(FVCL.mc* a) {
        // F_LH_LINE records use the same constant identifier as the DPNT records above.
        return 30;
    }

    // GetInterfaceメソッド
    unsafe internal static bool TryGetObject(FVCL.mc* a, int id, void** val) {
        // As with DPNT, only id 30 yields the record's address through val.
        if ((30 != id)) return false;
        (*val) = a;
        return true;
    }


    // &演算子
    unsafe internal static FVCL.pa* GetArray(FVCL.oy* a) {
        // Reinterprets the record's field as a pointer to FVCL.pa; GetArrayConst returns the same
        // address.
        return (FVCL.pa*)((*a).v);
    }

    // &演算子
    unsafe internal static FVCL.pa* GetArrayConst(FVCL.oy* a) {
        return (FVCL.pa*)((*a).v);
    }

    // F_LH_LINE_ARRAYパブリックメモリを付け替える
    unsafe internal static bool SetBuffer(FVCL.CFvF_LH_LINE_ARRAY* a, F_LH_LINE* adrs, UInt32 count, bool is_attach) {
        // Same rules as the DPNT SetBuffer: null with a nonzero count is refused, otherwise the
        // old buffer is released and the new pointer, count and attach flag are stored.
        if (adrs == null && (count != 0)) return false;
        Release(a);
        (*a).adrs = adrs;
        (*a).count = (int)(count);
        (*a).attach = (sbyte)((is_attach ? 1 : 0));
        return true;
    }

    // AttachAdrs内部変数
    unsafe internal static void SetAttach(FVCL.CFvF_LH_LINE_ARRAY* a, bool value) {
        (*a).attach = (sbyte)((value ? 1 : 0));
    }

    // IsAttachメソッド
    unsafe internal static bool IsAttach(FVCL.CFvF_LH_LINE_ARRAY* a) {
        return ((*a).attach != 0);
    }

    // F_LH_LINE_ARRAYのメモリを用意する
    unsafe internal static bool Reallocate(FVCL.CFvF_LH_LINE_ARRAY* a) {
        if ((*a).adrs != null) Release(a);
        UInt32 alloc_count = (UInt32)((*a).alloc_count);
        if ((alloc_count != 0)) {
            // Each F_LH_LINE element is requested as 40 bytes, so 10 lines ask Calloc for 400
            // bytes.
            void* adrs = Calloc(alloc_count, 40);
            (*a).adrs = adrs;
            if (adrs == null) return false;
        }
        (*a).actual_count = (*a).alloc_count;
        return true;
    }

    // F_LH_LINE_ARRAYのメモリ解放
    unsafe internal static void Release(FVCL.CFvF_LH_LINE_ARRAY* a) {
        void* adrs = (*a).adrs;
        // An attached line buffer is never freed here; only memory allocated by Reallocate is passed to
        // Free.
        if (adrs != null && (*a).attach == 0) Free(adrs);
        (*a).adrs = null;
        (*a).count = 0;
        (*a).actual_count = 0;
        (*a).attach = 0;
    }

    // MoveNextメソッド
    unsafe internal static bool DecrementCount(FVCL.CFvF_LH_LINE_ARRAY* a) {
        // Without a buffer the count is not stepped.
        if (((*a).adrs == null)) return false;
        UInt32 count = (UInt32)((*a).count);
        // Zero stays zero and false is returned, so count never wraps past zero.
        if ((count == 0)) return false;
        (*a).count = (int)((count - 1));
        return true;
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetSpecifiedCount(FVCL.pa* a) {
        return (UInt32)((*a).count);
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetValidCount(FVCL.pa* a) {
        UInt32 count = (UInt32)((*a).count);
        // Example: count 1 yields 0, and count 0 also yields 0.
        return ((count == 0) ? 0 : ((count - 1)));
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.pa* a) {
        return (UInt32)((*a).actual_count);
    }

    // 増分値をセット
    unsafe internal static UInt32 SetIncrease(FVCL.pa* a, UInt32 uiIncrease) {
        (*a).uiIncrease = (int)(uiIncrease);
        return uiIncrease;
    }

    // 増分値を取得
    unsafe internal static UInt32 GetIncrease(FVCL.pa* a) {
        return (UInt32)((*a).uiIncrease);
    }

    // &演算子
    unsafe internal static FVCL.pa* GetArray(FVCL.oz* a) {
        return (FVCL.pa*)((*a).v);
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.oz* a) {
        return (UInt32)((*a).actual_count);
    }

    // F_LH_LINE_ARRAY::operator=
    unsafe internal static FVCL.oz* Assign(FVCL.oz* a, FVCL.oz* ope) {
        (*a).v = (*ope).v;
        (*a).actual_count = (*ope).actual_count;
        // Only v and actual_count are copied from ope, and the other fields of a keep their
        // values; returning a lets assignments be chained.
        return a;
    }

    // XMLからクラスを読み込む
    internal static braderio.F_LH_LINE DeserializeLhLine(System.Xml.XmlReader reader) {
        // A new XmlSerializer for F_LH_LINE is built on each call and reads one element from the
        // reader's current position.
        var xs = new System.Xml.Serialization.XmlSerializer(typeof(braderio.F_LH_LINE));
        return (braderio.F_LH_LINE)xs.Deserialize(reader);
    }

    // F_LH_LINE_ARRAY配列にコレクションの内容を渡す
    internal static bool CopyToLhLineArray(Object src, FVIL.F_LH_LINE_ARRAY dst) {
        if (typeof(IEnumerable<braderio.F_LH_LINE>).IsInstanceOfType(src)) {
            var it = (IEnumerable<braderio.F_LH_LINE>)src;
            int idx = 0;
            // Items are stored as they come, with no conversion step, unlike the DPNT copiers that
            // call ToDpntT.
            foreach (var item in it) dst[idx++] = item;
            return true;
        }
        return false;
    }

    #endregion

    #region FCOMPLEX





    #endregion

    #region FCOMPLEX_ARRAY

    // GetClassIDメソッド
    unsafe internal static int GetTypeId(FVCL.CFvFCOMPLEX_ARRAY* a) {
        // Complex arrays report the same constant identifier as the other record kinds here.
        return 30;
    }

    // GetInterfaceメソッド
    unsafe internal static bool TryGetObject(FVCL.CFvFCOMPLEX_ARRAY* a, int id, void** val) {
        if ((30 != id)) return false;
        (*val) = a;
        return true;
    }


    // &演算子
    unsafe internal static FVCL.pe* GetArray(FVCL.pc* a) {
        return (FVCL.pe*)((*a).v);
    }

    // &演算子
    unsafe internal static FVCL.pe* GetArrayConst(FVCL.pc* a) {
        return (FVCL.pe*)((*a).v);
    }

    // FCOMPLEX_ARRAYパブリックメモリを付け替える
    unsafe internal static bool SetBuffer(FVCL.pf* a, FCOMPLEX* adrs, UInt32 count, bool is_attach) {
        // A null buffer with a nonzero count is refused before the old buffer is released.
        if (adrs == null && (count != 0)) return false;
        Release(a);
        (*a).adrs = adrs;
        (*a).count = (int)(count);
        (*a).attach = (sbyte)((is_attach ? 1 : 0));
        return true;
    }

    // AttachAdrs内部変数
    unsafe internal static void SetAttach(FVCL.pf* a, bool value) {
        (*a).attach = (sbyte)((value ? 1 : 0));
    }

    // IsAttachメソッド
    unsafe internal static bool IsAttach(FVCL.pf* a) {
        return ((*a).attach != 0);
    }

    // FCOMPLEX_ARRAYのメモリを用意する
    unsafe internal static bool Reallocate(FVCL.pf* a) {
        if ((*a).adrs != null) Release(a);
        UInt32 alloc_count = (UInt32)((*a).alloc_count);
        if ((alloc_count != 0)) {
            // FCOMPLEX elements are requested as 16 bytes each, so 8 elements ask for 128 bytes.
            void* adrs = Calloc(alloc_count, 16);
            (*a).adrs = adrs;
            if (adrs == null) return false;
        }
        (*a).actual_count = (*a).alloc_count;
        return true;
    }

    // FCOMPLEX_ARRAYのメモリ解放
    unsafe internal static void Release(FVCL.pf* a) {
        void* adrs = (*a).adrs;
        // An attached complex buffer is never passed to Free, but all fields are reset anyway.
        if (adrs != null && (*a).attach == 0) Free(adrs);
        (*a).adrs = null;
        (*a).count = 0;
        (*a).actual_count = 0;
        (*a).attach = 0;
    }

    // MoveNextメソッド
    unsafe internal static bool DecrementCount(FVCL.pf* a) {
        if (((*a).adrs == null)) return false;
        UInt32 count = (UInt32)((*a).count);
        // The zero check keeps the unsigned subtraction from wrapping.
        if ((count == 0)) return false;
        (*a).count = (int)((count - 1));
        return true;
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetSpecifiedCount(FVCL.pe* a) {
        return (UInt32)((*a).count);
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetValidCount(FVCL.pe* a) {
        UInt32 count = (UInt32)((*a).count);
        // Clamped at zero, as for the other record types.
        return ((count == 0) ? 0 : ((count - 1)));
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.pe* a) {
        return (UInt32)((*a).actual_count);
    }

    // 増分値をセット
    unsafe internal static UInt32 SetIncrease(FVCL.pe* a, UInt32 uiIncrease) {
        (*a).uiIncrease = (int)(uiIncrease);
        return uiIncrease;
    }

    // 増分値を取得
    unsafe internal static UInt32 GetIncrease(FVCL.pe* a) {
        return (UInt32)((*a).uiIncrease);
    }

    // &演算子
    unsafe internal static FVCL.pe* GetArray(FVCL.pd* a) {
        return (FVCL.pe*)((*a).v);
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.pd* a) {
        return (UInt32)((*a).actual_count);
    }

    // FCOMPLEX_ARRAY::operator=
    unsafe internal static FVCL.pd* Assign(FVCL.pd* a, FVCL.pd* ope) {
        (*a).v = (*ope).v;
        (*a).actual_count = (*ope).actual_count;
        // Like the F_LH_LINE assignment, only v and actual_count are copied before a is returned.
        return a;
    }


    // FCOMPLEX_ARRAY配列にコレクションの内容を渡す
    internal static bool CopyToComplexArray(Object src, FVIL.FCOMPLEX_ARRAY dst) {
        if (typeof(IEnumerable<braderio.FCOMPLEX>).IsInstanceOfType(src)) {
            var it = (IEnumerable<braderio.FCOMPLEX>)src;
            int idx = 0;
            // Each FCOMPLEX is stored directly, in enumeration order from index 0.
            foreach (var item in it) dst[idx++] = item;
            return true;
        }
        return false;
    }

    #endregion

    #region FLOAT_ARRAY

    // GetClassIDメソッド
    unsafe internal static int GetTypeId(FVCL.pi* a) {
        return 30;
    }

    // GetInterfaceメソッド
    unsafe internal static bool TryGetObject(FVCL.pi* a, int id, void** val) {
        // Float arrays accept only id 30 and then return their own address through val.
        if ((30 != id)) return false;
        (*val) = a;
        return true;
    }


    // &演算子
    unsafe internal static FVCL.ok* GetArray(FVCL.oi* a) {
        return (FVCL.ok*)((*a).v);
    }

    // &演算子
    unsafe internal static FVCL.ok* GetArrayConst(FVCL.oi* a) {
        return (FVCL.ok*)((*a).v);
    }

    // FLOAT_ARRAYパブリックメモリを付け替える
    unsafe internal static bool SetBuffer(FVCL.pj* a, float* adrs, UInt32 count, bool is_attach) {
        // Same refusal rule as the other SetBuffer overloads: null together with a nonzero count.
        if (adrs == null && (count != 0)) return false;
        Release(a);
        (*a).adrs = adrs;
        (*a).count = (int)(count);
        (*a).attach = (sbyte)((is_attach ? 1 : 0));
        return true;
    }

    // AttachAdrs内部変数
    unsafe internal static void SetAttach(FVCL.pj* a, bool value) {
        (*a).attach = (sbyte)((value ? 1 : 0));
    }

    // IsAttachメソッド
    unsafe internal static bool IsAttach(FVCL.pj* a) {
        return ((*a).attach != 0);
    }

    // FLOAT_ARRAYのメモリを用意する
    unsafe internal static bool Reallocate(FVCL.pj* a) {
        if ((*a).adrs != null) Release(a);
        UInt32 alloc_count = (UInt32)((*a).alloc_count);
        if ((alloc_count != 0)) {
            // Float elements are requested as 4 bytes each: 256 elements ask Calloc for 1024
            // bytes.
            void* adrs = Calloc(alloc_count, 4);
            (*a).adrs = adrs;
            if (adrs == null) return false;
        }
        (*a).actual_count = (*a).alloc_count;
        return true;
    }

    // FLOAT_ARRAYのメモリ解放
    unsafe internal static void Release(FVCL.pj* a) {
        void* adrs = (*a).adrs;
        // Only buffers that were not attached are handed to Free.
        if (adrs != null && (*a).attach == 0) Free(adrs);
        (*a).adrs = null;
        (*a).count = 0;
        (*a).actual_count = 0;
        (*a).attach = 0;
    }

    // MoveNextメソッド
    unsafe internal static bool DecrementCount(FVCL.pj* a) {
        if (((*a).adrs == null)) return false;
        UInt32 count = (UInt32)((*a).count);
        // count is left unchanged when it is already zero.
        if ((count == 0)) return false;
        (*a).count = (int)((count - 1));
        return true;
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetSpecifiedCount(FVCL.ok* a) {
        return (UInt32)((*a).count);
    }

    // GetCount メソッド
    unsafe internal static UInt32 GetValidCount(FVCL.ok* a) {
        UInt32 count = (UInt32)((*a).count);
        // count 2 gives 1; count 0 gives 0 rather than wrapping.
        return ((count == 0) ? 0 : ((count - 1)));
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.ok* a) {
        return (UInt32)((*a).actual_count);
    }

    // 増分値をセット
    unsafe internal static UInt32 SetIncrease(FVCL.ok* a, UInt32 uiIncrease) {
        (*a).uiIncrease = (int)(uiIncrease);
        return uiIncrease;
    }

    // 増分値を取得
    unsafe internal static UInt32 GetIncrease(FVCL.ok* a) {
        return (UInt32)((*a).uiIncrease);
    }

    // &演算子
    unsafe internal static FVCL.ok* GetArray(FVCL.oj* a) {
        return (FVCL.ok*)((*a).v);
    }

    // GetActualCount メソッド
    unsafe internal static UInt32 GetArraySize(FVCL.oj* a) {
        return (UInt32)((*a).actual_count);
    }

    // XMLから値を読み込む
    internal static float DeserializeFloat(System.Xml.XmlReader reader) {
        var xs = new System.Xml.Serialization.XmlSerializer(typeof(float));
        // Reads one float from the reader's current element; the unboxing cast expects the
        // serializer to return a float.
        return (float)xs.Deserialize(reader);
    }

    // FLOAT_ARRAY配列にコレクションの内容を渡す (Float型)
    internal static bool CopySingleToFloatArray(Object src, FVIL.FLOAT_ARRAY dst) {
        if (typeof(IEnumerable<Single>).IsInstanceOfType(src)) {
            var it = (IEnumerable<Single>)src;
            int idx = 0;
            // Each Single is stored directly into the next slot.
            foreach (var item in it) dst[idx++] = item;
            return true;
        }
        return false;
    }

    // FLOAT_ARRAY配列にコレクションの内容を渡す (UInt16型)
    internal static bool CopyUInt16ToFloatArray(Object src, FVIL.FLOAT_ARRAY dst) {
        // The type test is exact on the element type, so an IEnumerable of Int16 or Int32 does not
        // match and false is returned.
        if (typeof(IEnumerable<UInt16>).IsInstanceOfType(src)) {
            var it = (IEnumerable<UInt16>)src;
            int idx = 0;
            // Each UInt16 is assigned as it is, and the indexer's element type decides the
            // conversion.
            foreach (var item in it) dst[idx++] = item;
            return true;
        }
        return false;
    }

    #endregion
    // 比較ルーチン Xで昇順
    internal static int CompareHoughLineByAAscending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Orders by field a from smallest to largest using that field's CompareTo; the signature
        // fits a Comparison of F_LH_LINE, as List.Sort takes.
        return ope1.a.CompareTo(ope2.a);
    }
    // 比較ルーチン Xで降順
    internal static int CompareHoughLineByADescending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Swapping the operands reverses the order without negating the result, so a descending
        // sort puts the largest a first.
        return ope2.a.CompareTo(ope1.a);
    }
    // 比較ルーチン Yで昇順
    internal static int CompareHoughLineByBAscending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Ascending order on field b.
        return ope1.b.CompareTo(ope2.b);
    }
    // 比較ルーチン Yで降順
    internal static int CompareHoughLineByBDescending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Swapped operands give descending order on b.
        return ope2.b.CompareTo(ope1.b);
    }
    // 比較ルーチン Zで昇順
    internal static int CompareHoughLineByCAscending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Ascending order on field c.
        return ope1.c.CompareTo(ope2.c);
    }
    // 比較ルーチン Zで降順
    internal static int CompareHoughLineByCDescending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Descending order on c, again by swapping the operands.
        return ope2.c.CompareTo(ope1.c);
    }
    // 比較ルーチン q昇順
    internal static int CompareHoughLineByQAscending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Ascending order on field q.
        return ope1.q.CompareTo(ope2.q);
    }
    // 比較ルーチン q降順
    internal static int CompareHoughLineByQDescending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Descending order on q.
        return ope2.q.CompareTo(ope1.q);
    }
    // 比較ルーチン score昇順
    internal static int CompareHoughLineByScoreAscending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Ascending order on score, so the lowest score sorts first.
        return ope1.score.CompareTo(ope2.score);
    }
    // 比較ルーチン score降順
    internal static int CompareHoughLineByScoreDescending(braderio.F_LH_LINE ope1, braderio.F_LH_LINE ope2) {
        // Descending order on score, so the highest score sorts first.
        return ope2.score.CompareTo(ope1.score);
    }
}
