/*
 * Wraps raw native addresses of four element types in small value structs, so C# code can
 * allocate, index, step through and release arrays of those elements through the api allocator.
 * Each struct holds one IntPtr, and conversions to and from int, long, void* and IntPtr let the
 * same address pass between managed calls and unsafe code. Comparisons look only at that address.
 * A block comes from alloc with a count, is read and written through the indexer, at or pt, and is
 * released by Dispose, which hands the address to api.fnOAL_free and then clears the field of that
 * one variable.
 */
using System;
using System.Runtime.InteropServices;

namespace braderio
{
    #region 1st level function interface (Calling C API from CS) 2017/01/06

    #region ptr 各種ポインタの実装

    /// <summary>
    /// <c>F_NN_COND*</c>を操作するための構造体です。
    /// </summary>
    public struct F_NN_COND_PTR : IDisposable, IFvPtrIndexer<F_NN_COND>
    {
        /// <summary>ポインタです。</summary>
        private IntPtr pointer;

        /// <summary>
        /// Width of the stored address itself, 4 or 8 bytes depending on the process, not the size
        /// of an F_NN_COND element; SizeOfItem gives the element size.
        /// </summary>
        public static int Size { get { return IntPtr.Size; } }

        /// <summary>
        /// Marshaled size of one element as reported by Marshal.SizeOf, the same figure alloc
        /// multiplies by the count; the arithmetic operators and indexer step by the C# sizeof
        /// instead, so both sizes must agree for element offsets to land inside an allocated block.
        /// </summary>
        public static int SizeOfItem { get { return Marshal.SizeOf(typeof(F_NN_COND)); } }
        /// <summary>
        /// Builds from a 32-bit integer address; with the long, IntPtr and void* overloads, any
        /// address form can be wrapped without calling the allocator, and the wrapper keeps no
        /// record of whether it owns the memory.
        /// </summary>
        public F_NN_COND_PTR(int ptr) { pointer = new IntPtr(ptr); }
        public F_NN_COND_PTR(long ptr) { pointer = new IntPtr(ptr); }
        public F_NN_COND_PTR(IntPtr ptr) { pointer = ptr; }
        public unsafe F_NN_COND_PTR(void* ptr) { pointer = new IntPtr(ptr); }
        #region オブジェクト操作
        /// <summary>
        /// Releases through free, which skips a Zero address, so a second Dispose on the same
        /// variable does nothing. Because this is a struct, only the variable Dispose is called on
        /// is reset; copies made earlier still hold the released address.
        /// </summary>
        public void Dispose()
        {
            free();
        }
        #endregion
        #region 基本メンバオーバーライド

        public override string ToString() { return pointer.ToString(); }
        public string ToString(string format) { return pointer.ToString(format); }
        /// <summary>
        /// Equal only to another boxed F_NN_COND_PTR holding the same address; a null argument or
        /// any other type, including a bare IntPtr, gives false, although the IntPtr operators
        /// below compare such values directly.
        /// </summary>
        public override bool Equals(object src)
        {
            if (src == null) return false;
            if (src is F_NN_COND_PTR == false) return false;
            return pointer == ((F_NN_COND_PTR)src).pointer;
        }
        /// <summary>
        /// Every instance hashes to 0, so values that are Equal always share a hash code, and a
        /// hashed collection places all of them in one bucket.
        /// </summary>
        public override int GetHashCode() { return 0; }
        /// <summary>
        /// Delegates to Equals, so two wrappers are equal exactly when they hold the same address,
        /// whatever memory lies behind it.
        /// </summary>
        public static bool operator ==(F_NN_COND_PTR ope1, F_NN_COND_PTR ope2)
        {
            if ((object)ope1 == null) return (object)ope2 == null;
            return ope1.Equals(ope2);
        }
        public static bool operator !=(F_NN_COND_PTR ope1, F_NN_COND_PTR ope2) { return !(ope1 == ope2); }
        #endregion
        #region IntPtrメンバとの協調

        /// <summary>
        /// Mixed comparisons with IntPtr compare the stored address directly, so a wrapper can be
        /// checked against IntPtr.Zero or a value returned by the api layer without converting it
        /// first.
        /// </summary>
        public static bool operator ==(F_NN_COND_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
        public static bool operator ==(IntPtr ope1, F_NN_COND_PTR ope2) { return ope1 == ope2.pointer; }
        public static bool operator !=(F_NN_COND_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
        public static bool operator !=(IntPtr ope1, F_NN_COND_PTR ope2) { return ope1 != ope2.pointer; }
        /// <summary>
        /// Uses IntPtr.ToInt32, which throws OverflowException in a 64-bit process when the address
        /// does not fit in 32 bits; ToInt64 below accepts every address.
        /// </summary>
        public int ToInt32() { return pointer.ToInt32(); }
        public long ToInt64() { return pointer.ToInt64(); }
        public unsafe void* ToPointer() { return pointer.ToPointer(); }
        #endregion
        #region 型変換
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator int(F_NN_COND_PTR src) { return src.pointer.ToInt32(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator F_NN_COND_PTR(int src) { return new F_NN_COND_PTR(src); }
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator long(F_NN_COND_PTR src) { return src.pointer.ToInt64(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator F_NN_COND_PTR(long src) { return new F_NN_COND_PTR(src); }
        /// <summary>這個ポインタをポインタに変換します。</summary>
        public static unsafe explicit operator void*(F_NN_COND_PTR src) { return src.pointer.ToPointer(); }
        /// <summary>指定されたポインタに対応するポインタを生成します。</summary>
        public static unsafe explicit operator F_NN_COND_PTR(void* src) { return new F_NN_COND_PTR(src); }
        /// <summary>這個ポインタを<c>IntPtr</c>型に変換します。</summary>
        public static implicit operator IntPtr(F_NN_COND_PTR src) { return src.pointer; }
        /// <summary>指定された<c>IntPtr</c>に対応するポインタを生成します。</summary>
        public static implicit operator F_NN_COND_PTR(IntPtr src) { return new F_NN_COND_PTR(src); }
        #endregion
        #region ポインタ算術メソッド
        /// <summary>
        /// Steps by whole elements through typed pointer arithmetic: with a 16-byte element at
        /// address 1000, adding 3 gives 1048.
        /// </summary>
        public static unsafe F_NN_COND_PTR operator +(F_NN_COND_PTR src, int value) { return new F_NN_COND_PTR(((F_NN_COND*)src.pointer.ToPointer()) + value); }
        /// <summary>
        /// Scales by hand on a byte pointer; uint times int is computed as long, so the count does
        /// not wrap in 32 bits before the byte offset is added.
        /// </summary>
        public static unsafe F_NN_COND_PTR operator +(F_NN_COND_PTR src, uint value) { return new F_NN_COND_PTR((byte*)src.pointer.ToPointer() + value * sizeof(F_NN_COND)); }
        public static unsafe F_NN_COND_PTR operator +(F_NN_COND_PTR src, long value) { return new F_NN_COND_PTR((byte*)src.pointer.ToPointer() + value * sizeof(F_NN_COND)); }
        /// <summary>
        /// The ulong count is cast to long before scaling, so the byte offset is a signed long like
        /// the long overload's.
        /// </summary>
        public static unsafe F_NN_COND_PTR operator +(F_NN_COND_PTR src, ulong value) { return new F_NN_COND_PTR((byte*)src.pointer.ToPointer() + (long)value * sizeof(F_NN_COND)); }
        /// <summary>
        /// SIZE_T is converted to int and then used as an element count, giving the same result as
        /// the int overload for counts within int range.
        /// </summary>
        public static unsafe F_NN_COND_PTR operator +(F_NN_COND_PTR src, SIZE_T value) { return new F_NN_COND_PTR(((F_NN_COND*)src.pointer.ToPointer()) + (int)value); }
        /// <summary>
        /// Mirrors addition: subtracting 2 from address 1048 with 16-byte elements gives 1016. The
        /// caller must keep the result within the allocated block, since nothing here checks it.
        /// </summary>
        public static unsafe F_NN_COND_PTR operator -(F_NN_COND_PTR src, int value) { return new F_NN_COND_PTR(((F_NN_COND*)src.pointer.ToPointer()) - value); }
        public static unsafe F_NN_COND_PTR operator -(F_NN_COND_PTR src, uint value) { return new F_NN_COND_PTR((byte*)src.pointer.ToPointer() - value * sizeof(F_NN_COND)); }
        public static unsafe F_NN_COND_PTR operator -(F_NN_COND_PTR src, long value) { return new F_NN_COND_PTR((byte*)src.pointer.ToPointer() - value * sizeof(F_NN_COND)); }
        public static unsafe F_NN_COND_PTR operator -(F_NN_COND_PTR src, ulong value) { return new F_NN_COND_PTR((byte*)src.pointer.ToPointer() - (long)value * sizeof(F_NN_COND)); }
        public static unsafe F_NN_COND_PTR operator -(F_NN_COND_PTR src, SIZE_T value) { return new F_NN_COND_PTR(((F_NN_COND*)src.pointer.ToPointer()) - (int)value); }
        #endregion
        #region IFvPtrInitializer 要素 + メソッド

        /// <summary>
        /// The null address; default(F_NN_COND_PTR) holds the same value, and free treats it as
        /// nothing to release.
        /// </summary>
        public static readonly F_NN_COND_PTR Zero = new F_NN_COND_PTR(IntPtr.Zero);
        /// <summary>
        /// Requests _num elements of SizeOfItem bytes each from api.fnOAL_calloc and wraps whatever
        /// address comes back; the caller then calls Dispose on one copy of the result to release
        /// it. For _num = 10 and a 24-byte element, the request is 10 by 24.
        /// </summary>
        public static F_NN_COND_PTR alloc(int _num)
        {
            int nsize = Marshal.SizeOf(typeof(F_NN_COND));
            // Count and size go to the allocator as separate SIZE_T arguments rather than as a
            // precomputed product.
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)nsize);
            return (F_NN_COND_PTR)ptr;
        }
        /// <summary>
        /// Only a non-Zero address is passed to api.fnOAL_free, and the field is cleared right
        /// after, so a later Dispose on the same variable finds Zero and returns.
        /// </summary>
        private void free()
        {
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                reset();
            }
        }
        private void reset() { this.pointer = IntPtr.Zero; }
        #endregion
        #region indexer

        /// <summary>
        /// Returns a new wrapper index elements past this one, pointing into the same block; index
        /// is not checked against the allocated count, so negative or too-large values give
        /// addresses outside it.
        /// </summary>
        public unsafe F_NN_COND_PTR at(int index)
        {
            return new F_NN_COND_PTR(((F_NN_COND*)pointer.ToPointer()) + index);
        }

        /// <summary>
        /// Raw element pointer at the same offset as at, for code that must change fields of an
        /// element in place rather than through a copy.
        /// </summary>
        public unsafe F_NN_COND* pt(int index)
        {
            return ((F_NN_COND*)pointer.ToPointer()) + index;
        }

        /// <summary>
        /// The getter returns a copy of the element, so changing a field of that copy leaves native
        /// memory untouched; write the whole element back through the setter or edit it through pt.
        /// </summary>
        public unsafe F_NN_COND this[int index] { get { return ((F_NN_COND*)pointer.ToPointer())[index]; } set { ((F_NN_COND*)pointer.ToPointer())[index] = value; } }
        #endregion
    }
    #endregion

    #endregion

    #region 1st level function interface (Calling C API from CS) 2017/01/06

    #region ptr 各種ポインタの実装

    /// <summary>
    /// <c>F_RUNLENGTH*</c>を操作するための構造体です。
    /// </summary>
    public struct F_RUNLENGTH_PTR : IDisposable, IFvPtrIndexer<F_RUNLENGTH>
    {
        /// <summary>ポインタです。</summary>
        private IntPtr pointer;

        /// <summary>
        /// Reports the pointer width, so an array of F_RUNLENGTH_PTR values needs Size bytes per
        /// entry, while an array of F_RUNLENGTH elements needs SizeOfItem bytes each.
        /// </summary>
        public static int Size { get { return IntPtr.Size; } }

        public static int SizeOfItem { get { return Marshal.SizeOf(typeof(F_RUNLENGTH)); } }
        public F_RUNLENGTH_PTR(int ptr) { pointer = new IntPtr(ptr); }
        /// <summary>
        /// A long address is accepted as given; in a 32-bit process the IntPtr constructor throws
        /// OverflowException when the value does not fit.
        /// </summary>
        public F_RUNLENGTH_PTR(long ptr) { pointer = new IntPtr(ptr); }
        public F_RUNLENGTH_PTR(IntPtr ptr) { pointer = ptr; }
        public unsafe F_RUNLENGTH_PTR(void* ptr) { pointer = new IntPtr(ptr); }
        #region オブジェクト操作
        /// <summary>
        /// Disposal is the only release path, since structs cannot have finalizers, so a block from
        /// alloc stays allocated until some copy of the wrapper is disposed.
        /// </summary>
        public void Dispose()
        {
            free();
        }
        #endregion
        #region 基本メンバオーバーライド

        public override string ToString() { return pointer.ToString(); }
        public string ToString(string format) { return pointer.ToString(format); }
        /// <summary>
        /// Equality is by address only: two wrappers over separate blocks with identical contents
        /// are unequal, and a wrapper built from the same integer address as another is equal to
        /// it.
        /// </summary>
        public override bool Equals(object src)
        {
            if (src == null) return false;
            if (src is F_RUNLENGTH_PTR == false) return false;
            return pointer == ((F_RUNLENGTH_PTR)src).pointer;
        }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(F_RUNLENGTH_PTR ope1, F_RUNLENGTH_PTR ope2)
        {
            if ((object)ope1 == null) return (object)ope2 == null;
            return ope1.Equals(ope2);
        }
        public static bool operator !=(F_RUNLENGTH_PTR ope1, F_RUNLENGTH_PTR ope2) { return !(ope1 == ope2); }
        #endregion
        #region IntPtrメンバとの協調

        /// <summary>
        /// These overloads bind when one side is a plain IntPtr, so a comparison such as ptr ==
        /// IntPtr.Zero avoids the implicit conversion and the Equals path.
        /// </summary>
        public static bool operator ==(F_RUNLENGTH_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
        public static bool operator ==(IntPtr ope1, F_RUNLENGTH_PTR ope2) { return ope1 == ope2.pointer; }
        public static bool operator !=(F_RUNLENGTH_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
        public static bool operator !=(IntPtr ope1, F_RUNLENGTH_PTR ope2) { return ope1 != ope2.pointer; }
        /// <summary>
        /// Gives the address as a signed 32-bit value; the explicit int conversion below calls the
        /// same method and shares its overflow on large 64-bit addresses.
        /// </summary>
        public int ToInt32() { return pointer.ToInt32(); }
        public long ToInt64() { return pointer.ToInt64(); }
        public unsafe void* ToPointer() { return pointer.ToPointer(); }
        #endregion
        #region 型変換
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator int(F_RUNLENGTH_PTR src) { return src.pointer.ToInt32(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator F_RUNLENGTH_PTR(int src) { return new F_RUNLENGTH_PTR(src); }
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator long(F_RUNLENGTH_PTR src) { return src.pointer.ToInt64(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator F_RUNLENGTH_PTR(long src) { return new F_RUNLENGTH_PTR(src); }
        /// <summary>這個ポインタをポインタに変換します。</summary>
        public static unsafe explicit operator void*(F_RUNLENGTH_PTR src) { return src.pointer.ToPointer(); }
        /// <summary>指定されたポインタに対応するポインタを生成します。</summary>
        public static unsafe explicit operator F_RUNLENGTH_PTR(void* src) { return new F_RUNLENGTH_PTR(src); }
        /// <summary>這個ポインタを<c>IntPtr</c>型に変換します。</summary>
        public static implicit operator IntPtr(F_RUNLENGTH_PTR src) { return src.pointer; }
        /// <summary>指定された<c>IntPtr</c>に対応するポインタを生成します。</summary>
        public static implicit operator F_RUNLENGTH_PTR(IntPtr src) { return new F_RUNLENGTH_PTR(src); }
        #endregion
        #region ポインタ算術メソッド
        /// <summary>
        /// Adding 0 returns a wrapper with the same address; adding n gives the address of element
        /// n counted from this one, just as at(n) does.
        /// </summary>
        public static unsafe F_RUNLENGTH_PTR operator +(F_RUNLENGTH_PTR src, int value) { return new F_RUNLENGTH_PTR(((F_RUNLENGTH*)src.pointer.ToPointer()) + value); }
        public static unsafe F_RUNLENGTH_PTR operator +(F_RUNLENGTH_PTR src, uint value) { return new F_RUNLENGTH_PTR((byte*)src.pointer.ToPointer() + value * sizeof(F_RUNLENGTH)); }
        public static unsafe F_RUNLENGTH_PTR operator +(F_RUNLENGTH_PTR src, long value) { return new F_RUNLENGTH_PTR((byte*)src.pointer.ToPointer() + value * sizeof(F_RUNLENGTH)); }
        public static unsafe F_RUNLENGTH_PTR operator +(F_RUNLENGTH_PTR src, ulong value) { return new F_RUNLENGTH_PTR((byte*)src.pointer.ToPointer() + (long)value * sizeof(F_RUNLENGTH)); }
        /// <summary>
        /// Accepts counts typed as SIZE_T, so a size from the api layer can be added without a cast
        /// at the call site; the value passes through an int conversion first.
        /// </summary>
        public static unsafe F_RUNLENGTH_PTR operator +(F_RUNLENGTH_PTR src, SIZE_T value) { return new F_RUNLENGTH_PTR(((F_RUNLENGTH*)src.pointer.ToPointer()) + (int)value); }
        public static unsafe F_RUNLENGTH_PTR operator -(F_RUNLENGTH_PTR src, int value) { return new F_RUNLENGTH_PTR(((F_RUNLENGTH*)src.pointer.ToPointer()) - value); }
        public static unsafe F_RUNLENGTH_PTR operator -(F_RUNLENGTH_PTR src, uint value) { return new F_RUNLENGTH_PTR((byte*)src.pointer.ToPointer() - value * sizeof(F_RUNLENGTH)); }
        public static unsafe F_RUNLENGTH_PTR operator -(F_RUNLENGTH_PTR src, long value) { return new F_RUNLENGTH_PTR((byte*)src.pointer.ToPointer() - value * sizeof(F_RUNLENGTH)); }
        public static unsafe F_RUNLENGTH_PTR operator -(F_RUNLENGTH_PTR src, ulong value) { return new F_RUNLENGTH_PTR((byte*)src.pointer.ToPointer() - (long)value * sizeof(F_RUNLENGTH)); }
        public static unsafe F_RUNLENGTH_PTR operator -(F_RUNLENGTH_PTR src, SIZE_T value) { return new F_RUNLENGTH_PTR(((F_RUNLENGTH*)src.pointer.ToPointer()) - (int)value); }
        #endregion
        #region IFvPtrInitializer 要素 + メソッド

        public static readonly F_RUNLENGTH_PTR Zero = new F_RUNLENGTH_PTR(IntPtr.Zero);
        /// <summary>
        /// Same allocation path as the other wrappers, sized by
        /// Marshal.SizeOf(typeof(F_RUNLENGTH)); the returned wrapper is the only holder of the base
        /// address until it is copied.
        /// </summary>
        public static F_RUNLENGTH_PTR alloc(int _num)
        {
            int nsize = Marshal.SizeOf(typeof(F_RUNLENGTH));
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)nsize);
            return (F_RUNLENGTH_PTR)ptr;
        }
        private void free()
        {
            // The Zero test lets Dispose run on wrappers that were never allocated, such as Zero
            // or default values.
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                reset();
            }
        }
        /// <summary>
        /// Clearing only this struct's field is what lets a second Dispose on the same variable
        /// pass the test above.
        /// </summary>
        private void reset() { this.pointer = IntPtr.Zero; }
        #endregion
        #region indexer

        /// <summary>
        /// Index is signed, so at(-1) addresses the element before this one; the returned wrapper
        /// can itself be indexed further.
        /// </summary>
        public unsafe F_RUNLENGTH_PTR at(int index)
        {
            return new F_RUNLENGTH_PTR(((F_RUNLENGTH*)pointer.ToPointer()) + index);
        }

        public unsafe F_RUNLENGTH* pt(int index)
        {
            return ((F_RUNLENGTH*)pointer.ToPointer()) + index;
        }

        /// <summary>
        /// Setting assigns the whole struct at index in native memory; both accessors need a
        /// non-Zero address inside a live block.
        /// </summary>
        public unsafe F_RUNLENGTH this[int index] { get { return ((F_RUNLENGTH*)pointer.ToPointer())[index]; } set { ((F_RUNLENGTH*)pointer.ToPointer())[index] = value; } }
        #endregion
    }
    #endregion

    #endregion

    #region 1st level function interface (Calling C API from CS) 2017/01/06

    #region ptr 各種ポインタの実装

    /// <summary>
    /// <c>F_SEARCH_RESULT*</c>を操作するための構造体です。
    /// </summary>
    public struct F_SEARCH_RESULT_PTR : IDisposable, IFvPtrIndexer<F_SEARCH_RESULT>
    {
        /// <summary>ポインタです。</summary>
        private IntPtr pointer;

        public static int Size { get { return IntPtr.Size; } }

        public static int SizeOfItem { get { return Marshal.SizeOf(typeof(F_SEARCH_RESULT)); } }
        /// <summary>
        /// An int address is sign-extended into IntPtr, so in a 64-bit process a negative value
        /// becomes a high address.
        /// </summary>
        public F_SEARCH_RESULT_PTR(int ptr) { pointer = new IntPtr(ptr); }
        public F_SEARCH_RESULT_PTR(long ptr) { pointer = new IntPtr(ptr); }
        public F_SEARCH_RESULT_PTR(IntPtr ptr) { pointer = ptr; }
        /// <summary>
        /// Takes any unmanaged pointer, so a typed F_SEARCH_RESULT* from pt can be wrapped again
        /// directly.
        /// </summary>
        public unsafe F_SEARCH_RESULT_PTR(void* ptr) { pointer = new IntPtr(ptr); }
        #region オブジェクト操作
        public void Dispose()
        {
            free();
        }
        #endregion
        #region 基本メンバオーバーライド

        /// <summary>
        /// Formats the numeric address as IntPtr does; the format overload passes strings such as
        /// "X" through, giving the address in hexadecimal.
        /// </summary>
        public override string ToString() { return pointer.ToString(); }
        public string ToString(string format) { return pointer.ToString(format); }
        public override bool Equals(object src)
        {
            if (src == null) return false;
            if (src is F_SEARCH_RESULT_PTR == false) return false;
            return pointer == ((F_SEARCH_RESULT_PTR)src).pointer;
        }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(F_SEARCH_RESULT_PTR ope1, F_SEARCH_RESULT_PTR ope2)
        {
            if ((object)ope1 == null) return (object)ope2 == null;
            return ope1.Equals(ope2);
        }
        public static bool operator !=(F_SEARCH_RESULT_PTR ope1, F_SEARCH_RESULT_PTR ope2) { return !(ope1 == ope2); }
        #endregion
        #region IntPtrメンバとの協調

        public static bool operator ==(F_SEARCH_RESULT_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
        public static bool operator ==(IntPtr ope1, F_SEARCH_RESULT_PTR ope2) { return ope1 == ope2.pointer; }
        public static bool operator !=(F_SEARCH_RESULT_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
        public static bool operator !=(IntPtr ope1, F_SEARCH_RESULT_PTR ope2) { return ope1 != ope2.pointer; }
        public int ToInt32() { return pointer.ToInt32(); }
        public long ToInt64() { return pointer.ToInt64(); }
        /// <summary>
        /// Returns the address as void*, the form that the typed arithmetic and indexer below cast
        /// to F_SEARCH_RESULT*.
        /// </summary>
        public unsafe void* ToPointer() { return pointer.ToPointer(); }
        #endregion
        #region 型変換
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator int(F_SEARCH_RESULT_PTR src) { return src.pointer.ToInt32(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator F_SEARCH_RESULT_PTR(int src) { return new F_SEARCH_RESULT_PTR(src); }
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator long(F_SEARCH_RESULT_PTR src) { return src.pointer.ToInt64(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator F_SEARCH_RESULT_PTR(long src) { return new F_SEARCH_RESULT_PTR(src); }
        /// <summary>這個ポインタをポインタに変換します。</summary>
        public static unsafe explicit operator void*(F_SEARCH_RESULT_PTR src) { return src.pointer.ToPointer(); }
        /// <summary>指定されたポインタに対応するポインタを生成します。</summary>
        public static unsafe explicit operator F_SEARCH_RESULT_PTR(void* src) { return new F_SEARCH_RESULT_PTR(src); }
        /// <summary>這個ポインタを<c>IntPtr</c>型に変換します。</summary>
        public static implicit operator IntPtr(F_SEARCH_RESULT_PTR src) { return src.pointer; }
        /// <summary>指定された<c>IntPtr</c>に対応するポインタを生成します。</summary>
        public static implicit operator F_SEARCH_RESULT_PTR(IntPtr src) { return new F_SEARCH_RESULT_PTR(src); }
        #endregion
        #region ポインタ算術メソッド
        public static unsafe F_SEARCH_RESULT_PTR operator +(F_SEARCH_RESULT_PTR src, int value) { return new F_SEARCH_RESULT_PTR(((F_SEARCH_RESULT*)src.pointer.ToPointer()) + value); }
        /// <summary>
        /// Byte-based step: with 12-byte elements at address 2000, adding 5u gives 2060, the same
        /// as adding the int 5.
        /// </summary>
        public static unsafe F_SEARCH_RESULT_PTR operator +(F_SEARCH_RESULT_PTR src, uint value) { return new F_SEARCH_RESULT_PTR((byte*)src.pointer.ToPointer() + value * sizeof(F_SEARCH_RESULT)); }
        public static unsafe F_SEARCH_RESULT_PTR operator +(F_SEARCH_RESULT_PTR src, long value) { return new F_SEARCH_RESULT_PTR((byte*)src.pointer.ToPointer() + value * sizeof(F_SEARCH_RESULT)); }
        public static unsafe F_SEARCH_RESULT_PTR operator +(F_SEARCH_RESULT_PTR src, ulong value) { return new F_SEARCH_RESULT_PTR((byte*)src.pointer.ToPointer() + (long)value * sizeof(F_SEARCH_RESULT)); }
        public static unsafe F_SEARCH_RESULT_PTR operator +(F_SEARCH_RESULT_PTR src, SIZE_T value) { return new F_SEARCH_RESULT_PTR(((F_SEARCH_RESULT*)src.pointer.ToPointer()) + (int)value); }
        /// <summary>
        /// Subtracts whole elements with typed pointer arithmetic; the result is not compared with
        /// the start of the block.
        /// </summary>
        public static unsafe F_SEARCH_RESULT_PTR operator -(F_SEARCH_RESULT_PTR src, int value) { return new F_SEARCH_RESULT_PTR(((F_SEARCH_RESULT*)src.pointer.ToPointer()) - value); }
        public static unsafe F_SEARCH_RESULT_PTR operator -(F_SEARCH_RESULT_PTR src, uint value) { return new F_SEARCH_RESULT_PTR((byte*)src.pointer.ToPointer() - value * sizeof(F_SEARCH_RESULT)); }
        public static unsafe F_SEARCH_RESULT_PTR operator -(F_SEARCH_RESULT_PTR src, long value) { return new F_SEARCH_RESULT_PTR((byte*)src.pointer.ToPointer() - value * sizeof(F_SEARCH_RESULT)); }
        public static unsafe F_SEARCH_RESULT_PTR operator -(F_SEARCH_RESULT_PTR src, ulong value) { return new F_SEARCH_RESULT_PTR((byte*)src.pointer.ToPointer() - (long)value * sizeof(F_SEARCH_RESULT)); }
        public static unsafe F_SEARCH_RESULT_PTR operator -(F_SEARCH_RESULT_PTR src, SIZE_T value) { return new F_SEARCH_RESULT_PTR(((F_SEARCH_RESULT*)src.pointer.ToPointer()) - (int)value); }
        #endregion
        #region IFvPtrInitializer 要素 + メソッド

        public static readonly F_SEARCH_RESULT_PTR Zero = new F_SEARCH_RESULT_PTR(IntPtr.Zero);
        /// <summary>
        /// Allocates _num contiguous F_SEARCH_RESULT elements; a count of 0 is still passed on, and
        /// what comes back for it depends on fnOAL_calloc.
        /// </summary>
        public static F_SEARCH_RESULT_PTR alloc(int _num)
        {
            int nsize = Marshal.SizeOf(typeof(F_SEARCH_RESULT));
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)nsize);
            return (F_SEARCH_RESULT_PTR)ptr;
        }
        private void free()
        {
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                reset();
            }
        }
        private void reset() { this.pointer = IntPtr.Zero; }
        #endregion
        #region indexer

        /// <summary>
        /// Element index as a wrapper, which lets part of the block be passed on to code that takes
        /// an F_SEARCH_RESULT_PTR.
        /// </summary>
        public unsafe F_SEARCH_RESULT_PTR at(int index)
        {
            return new F_SEARCH_RESULT_PTR(((F_SEARCH_RESULT*)pointer.ToPointer()) + index);
        }

        public unsafe F_SEARCH_RESULT* pt(int index)
        {
            return ((F_SEARCH_RESULT*)pointer.ToPointer()) + index;
        }

        /// <summary>
        /// Same element-indexed access as at and pt, but by value; with 12-byte elements, this[2]
        /// reads the bytes at offsets 24 through 35.
        /// </summary>
        public unsafe F_SEARCH_RESULT this[int index] { get { return ((F_SEARCH_RESULT*)pointer.ToPointer())[index]; } set { ((F_SEARCH_RESULT*)pointer.ToPointer())[index] = value; } }
        #endregion
    }
    #endregion

    #endregion

    #region 1st level function interface (Calling C API from CS) 2017/01/06

    #region ptr 各種ポインタの実装

    /// <summary>
    /// <c>HCD_CIRCLE_T*</c>を操作するための構造体です。
    /// </summary>
    public struct HCD_CIRCLE_T_PTR : IDisposable, IFvPtrIndexer<HCD_CIRCLE_T>
    {
        /// <summary>ポインタです。</summary>
        private IntPtr pointer;

        public static int Size { get { return IntPtr.Size; } }

        /// <summary>
        /// Element size used by alloc for HCD_CIRCLE_T; multiplied by a count it gives the byte
        /// length of a block, such as 160 for 8 elements of 20 bytes.
        /// </summary>
        public static int SizeOfItem { get { return Marshal.SizeOf(typeof(HCD_CIRCLE_T)); } }
        public HCD_CIRCLE_T_PTR(int ptr) { pointer = new IntPtr(ptr); }
        public HCD_CIRCLE_T_PTR(long ptr) { pointer = new IntPtr(ptr); }
        public HCD_CIRCLE_T_PTR(IntPtr ptr) { pointer = ptr; }
        public unsafe HCD_CIRCLE_T_PTR(void* ptr) { pointer = new IntPtr(ptr); }
        #region オブジェクト操作
        /// <summary>
        /// Calling Dispose on a boxed copy, such as through an IDisposable reference, clears only
        /// the box, leaving the original variable with the released address.
        /// </summary>
        public void Dispose()
        {
            free();
        }
        #endregion
        #region 基本メンバオーバーライド

        public override string ToString() { return pointer.ToString(); }
        public string ToString(string format) { return pointer.ToString(format); }
        public override bool Equals(object src)
        {
            if (src == null) return false;
            if (src is HCD_CIRCLE_T_PTR == false) return false;
            return pointer == ((HCD_CIRCLE_T_PTR)src).pointer;
        }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(HCD_CIRCLE_T_PTR ope1, HCD_CIRCLE_T_PTR ope2)
        {
            if ((object)ope1 == null) return (object)ope2 == null;
            return ope1.Equals(ope2);
        }
        public static bool operator !=(HCD_CIRCLE_T_PTR ope1, HCD_CIRCLE_T_PTR ope2) { return !(ope1 == ope2); }
        #endregion
        #region IntPtrメンバとの協調

        public static bool operator ==(HCD_CIRCLE_T_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
        public static bool operator ==(IntPtr ope1, HCD_CIRCLE_T_PTR ope2) { return ope1 == ope2.pointer; }
        public static bool operator !=(HCD_CIRCLE_T_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
        public static bool operator !=(IntPtr ope1, HCD_CIRCLE_T_PTR ope2) { return ope1 != ope2.pointer; }
        public int ToInt32() { return pointer.ToInt32(); }
        /// <summary>
        /// Full 64-bit address; the explicit long conversion returns the same value.
        /// </summary>
        public long ToInt64() { return pointer.ToInt64(); }
        public unsafe void* ToPointer() { return pointer.ToPointer(); }
        #endregion
        #region 型変換
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator int(HCD_CIRCLE_T_PTR src) { return src.pointer.ToInt32(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator HCD_CIRCLE_T_PTR(int src) { return new HCD_CIRCLE_T_PTR(src); }
        /// <summary>這個ポインタを整数型に変換します。</summary>
        public static explicit operator long(HCD_CIRCLE_T_PTR src) { return src.pointer.ToInt64(); }
        /// <summary>指定された整数に対応するポインタを生成します。</summary>
        public static explicit operator HCD_CIRCLE_T_PTR(long src) { return new HCD_CIRCLE_T_PTR(src); }
        /// <summary>這個ポインタをポインタに変換します。</summary>
        public static unsafe explicit operator void*(HCD_CIRCLE_T_PTR src) { return src.pointer.ToPointer(); }
        /// <summary>指定されたポインタに対応するポインタを生成します。</summary>
        public static unsafe explicit operator HCD_CIRCLE_T_PTR(void* src) { return new HCD_CIRCLE_T_PTR(src); }
        /// <summary>這個ポインタを<c>IntPtr</c>型に変換します。</summary>
        public static implicit operator IntPtr(HCD_CIRCLE_T_PTR src) { return src.pointer; }
        /// <summary>指定された<c>IntPtr</c>に対応するポインタを生成します。</summary>
        public static implicit operator HCD_CIRCLE_T_PTR(IntPtr src) { return new HCD_CIRCLE_T_PTR(src); }
        #endregion
        #region ポインタ算術メソッド
        public static unsafe HCD_CIRCLE_T_PTR operator +(HCD_CIRCLE_T_PTR src, int value) { return new HCD_CIRCLE_T_PTR(((HCD_CIRCLE_T*)src.pointer.ToPointer()) + value); }
        /// <summary>
        /// The uint, long and ulong counts are scaled by sizeof(HCD_CIRCLE_T) on a byte pointer, so
        /// they move as far as typed arithmetic would: 4 elements of 20 bytes move 80.
        /// </summary>
        public static unsafe HCD_CIRCLE_T_PTR operator +(HCD_CIRCLE_T_PTR src, uint value) { return new HCD_CIRCLE_T_PTR((byte*)src.pointer.ToPointer() + value * sizeof(HCD_CIRCLE_T)); }
        public static unsafe HCD_CIRCLE_T_PTR operator +(HCD_CIRCLE_T_PTR src, long value) { return new HCD_CIRCLE_T_PTR((byte*)src.pointer.ToPointer() + value * sizeof(HCD_CIRCLE_T)); }
        public static unsafe HCD_CIRCLE_T_PTR operator +(HCD_CIRCLE_T_PTR src, ulong value) { return new HCD_CIRCLE_T_PTR((byte*)src.pointer.ToPointer() + (long)value * sizeof(HCD_CIRCLE_T)); }
        public static unsafe HCD_CIRCLE_T_PTR operator +(HCD_CIRCLE_T_PTR src, SIZE_T value) { return new HCD_CIRCLE_T_PTR(((HCD_CIRCLE_T*)src.pointer.ToPointer()) + (int)value); }
        /// <summary>
        /// Negative int values reverse direction, so src - (-1) equals src + 1.
        /// </summary>
        public static unsafe HCD_CIRCLE_T_PTR operator -(HCD_CIRCLE_T_PTR src, int value) { return new HCD_CIRCLE_T_PTR(((HCD_CIRCLE_T*)src.pointer.ToPointer()) - value); }
        public static unsafe HCD_CIRCLE_T_PTR operator -(HCD_CIRCLE_T_PTR src, uint value) { return new HCD_CIRCLE_T_PTR((byte*)src.pointer.ToPointer() - value * sizeof(HCD_CIRCLE_T)); }
        public static unsafe HCD_CIRCLE_T_PTR operator -(HCD_CIRCLE_T_PTR src, long value) { return new HCD_CIRCLE_T_PTR((byte*)src.pointer.ToPointer() - value * sizeof(HCD_CIRCLE_T)); }
        public static unsafe HCD_CIRCLE_T_PTR operator -(HCD_CIRCLE_T_PTR src, ulong value) { return new HCD_CIRCLE_T_PTR((byte*)src.pointer.ToPointer() - (long)value * sizeof(HCD_CIRCLE_T)); }
        public static unsafe HCD_CIRCLE_T_PTR operator -(HCD_CIRCLE_T_PTR src, SIZE_T value) { return new HCD_CIRCLE_T_PTR(((HCD_CIRCLE_T*)src.pointer.ToPointer()) - (int)value); }
        #endregion
        #region IFvPtrInitializer 要素 + メソッド

        /// <summary>
        /// Shared read-only null value; comparing against it with == goes through Equals and the
        /// address check.
        /// </summary>
        public static readonly HCD_CIRCLE_T_PTR Zero = new HCD_CIRCLE_T_PTR(IntPtr.Zero);
        /// <summary>
        /// Wraps the allocator's address through the explicit conversion; an implicit conversion
        /// from IntPtr also exists, so the cast only marks the type change.
        /// </summary>
        public static HCD_CIRCLE_T_PTR alloc(int _num)
        {
            int nsize = Marshal.SizeOf(typeof(HCD_CIRCLE_T));
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)nsize);
            return (HCD_CIRCLE_T_PTR)ptr;
        }
        private void free()
        {
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                reset();
            }
        }
        private void reset() { this.pointer = IntPtr.Zero; }
        #endregion
        #region indexer

        /// <summary>
        /// The offset counts from this wrapper's address, so at on a wrapper that was already
        /// advanced starts from that element, not from the start of the block.
        /// </summary>
        public unsafe HCD_CIRCLE_T_PTR at(int index)
        {
            return new HCD_CIRCLE_T_PTR(((HCD_CIRCLE_T*)pointer.ToPointer()) + index);
        }

        /// <summary>
        /// Returns the element address as a typed pointer, which stays usable only while the block
        /// has not been released.
        /// </summary>
        public unsafe HCD_CIRCLE_T* pt(int index)
        {
            return ((HCD_CIRCLE_T*)pointer.ToPointer()) + index;
        }

        /// <summary>
        /// Both accessors dereference the stored address directly and need a live, non-Zero block;
        /// the index counts whole HCD_CIRCLE_T elements.
        /// </summary>
        public unsafe HCD_CIRCLE_T this[int index] { get { return ((HCD_CIRCLE_T*)pointer.ToPointer())[index]; } set { ((HCD_CIRCLE_T*)pointer.ToPointer())[index] = value; } }
        #endregion
    }
    #endregion

    #endregion
}
