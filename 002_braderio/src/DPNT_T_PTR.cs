/*
 * Uses a stored native address as a C pointer to DPNT_T. It supports indexed element access,
 * pointer arithmetic in whole elements, address comparisons, and conversions to and from IntPtr,
 * int, long and void*. Storage for a given number of DPNT_T comes from alloc via api.fnOAL_calloc.
 * It is released by Dispose via api.fnOAL_free, which also zeroes the field. As a value type, each
 * copy owns a separate address field, so disposing one copy leaves the others holding the released
 * address.
 */
using System;
using System.Runtime.InteropServices;

namespace braderio
{
    /// <summary>
    /// TYPEDEF : DPNT_T_PTR を DPNT_T* として代行する構造体です。
    /// 
    /// TYPEDEF_SOURCE :
    /// typedef DPNT_T *DPNT_T_PTR;
    /// </summary>
    public struct DPNT_T_PTR : IDisposable, IFvPtrIndexer<DPNT_T>
    {
        /// <summary>
        /// 保持しているポインタです。
        /// </summary>
        private IntPtr pointer;

        /// <summary>
        /// IntPtr のサイズを返却します。
        /// 
        /// EXTEND_SOURCE :
        /// return sizeof(void*);
        /// </summary>
        public static int Size => IntPtr.Size;

        /// <summary>
        /// DPNT_T のサイズを返却します。
        /// 
        /// EXTEND_SOURCE :
        /// return sizeof(DPNT_T);
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(DPNT_T));

        /// <summary>
        /// 32 ビットのアドレスから生成します。
        /// </summary>
        public DPNT_T_PTR(int ptr)
        {
            // The int is widened to the native width, so negative values map to sign-extended
            // addresses.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// 64 ビットのアドレスから生成します。
        /// </summary>
        public DPNT_T_PTR(long ptr)
        {
            // new IntPtr(long) throws OverflowException in a 32-bit process when the value needs
            // more than 32 bits.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// IntPtr から生成します。
        /// </summary>
        public DPNT_T_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }

        /// <summary>
        /// void* から生成します。
        /// </summary>
        public unsafe DPNT_T_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// 確保した領域を解放します。
        /// </summary>
        public void Dispose()
        {
            // Frees and clears this copy's address only; a second Dispose on the same variable is
            // a no-op, as free passes over a zero pointer.
            free();
        }

        /// <summary>
        /// Wrappers are equal only when their addresses match; null, or any object other than a
        /// DPNT_T_PTR, returns false.
        /// </summary>
        public override bool Equals(object src)
        {
            if (ReferenceEquals(src, null))
            {
                return false;
            }
            if (!(src is DPNT_T_PTR))
            {
                return false;
            }
            return pointer == ((DPNT_T_PTR)src).pointer;
        }

        public override int GetHashCode()
        {
            // Every instance hashes to the same constant, so equal addresses always agree as
            // Equals demands.
            return 0;
        }

        public static bool operator ==(DPNT_T_PTR ope1, DPNT_T_PTR ope2)
        {
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(DPNT_T_PTR ope1, DPNT_T_PTR ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Compares the stored address directly with an IntPtr, letting callers check against
        /// IntPtr.Zero without wrapping it.
        /// </summary>
        public static bool operator ==(DPNT_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        public static bool operator !=(DPNT_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }

        public static bool operator ==(IntPtr ope1, DPNT_T_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        public static bool operator !=(IntPtr ope1, DPNT_T_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }

        public int ToInt32()
        {
            // IntPtr.ToInt32 throws OverflowException in a 64-bit process when the address exceeds
            // the int range.
            return pointer.ToInt32();
        }

        public long ToInt64()
        {
            return pointer.ToInt64();
        }

        public unsafe void* ToPointer()
        {
            return pointer.ToPointer();
        }

        public override string ToString()
        {
            return pointer.ToString();
        }

        public string ToString(string format)
        {
            return pointer.ToString(format);
        }

        public static explicit operator int(DPNT_T_PTR src)
        {
            return src.pointer.ToInt32();
        }

        public static explicit operator DPNT_T_PTR(int src)
        {
            return new DPNT_T_PTR(src);
        }

        public static explicit operator long(DPNT_T_PTR src)
        {
            return src.pointer.ToInt64();
        }

        public static explicit operator DPNT_T_PTR(long src)
        {
            return new DPNT_T_PTR(src);
        }

        public static unsafe explicit operator void*(DPNT_T_PTR src)
        {
            return src.pointer.ToPointer();
        }

        public static unsafe explicit operator DPNT_T_PTR(void* src)
        {
            return new DPNT_T_PTR(src);
        }

        /// <summary>
        /// Both directions are implicit, so a wrapper goes straight into IntPtr parameters, and
        /// alloc's cast of the allocator result uses the conversion from IntPtr.
        /// </summary>
        public static implicit operator IntPtr(DPNT_T_PTR src)
        {
            return src.pointer;
        }

        public static implicit operator DPNT_T_PTR(IntPtr src)
        {
            return new DPNT_T_PTR(src);
        }

        public static unsafe DPNT_T_PTR operator +(DPNT_T_PTR src, int value)
        {
            // The offset is applied to a typed DPNT_T pointer and so counts elements: if
            // SizeOfItem were 16, adding 3 would advance the address 48 bytes.
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DPNT_T_PTR operator +(DPNT_T_PTR src, uint value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DPNT_T_PTR operator +(DPNT_T_PTR src, long value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DPNT_T_PTR operator +(DPNT_T_PTR src, ulong value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DPNT_T_PTR operator +(DPNT_T_PTR src, SIZE_T value)
        {
            // The SIZE_T count is converted to int before being scaled by the element size.
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() + (int)value);
        }

        public static unsafe DPNT_T_PTR operator -(DPNT_T_PTR src, int value)
        {
            // Steps back by whole DPNT_T elements; subtracting 1 lowers the address by SizeOfItem
            // bytes.
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DPNT_T_PTR operator -(DPNT_T_PTR src, uint value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DPNT_T_PTR operator -(DPNT_T_PTR src, long value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DPNT_T_PTR operator -(DPNT_T_PTR src, ulong value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DPNT_T_PTR operator -(DPNT_T_PTR src, SIZE_T value)
        {
            return new DPNT_T_PTR((DPNT_T*)src.pointer.ToPointer() - (int)value);
        }

        /// <summary>
        /// DPNT_T を指定数分確保します。
        /// </summary>
        public static DPNT_T_PTR alloc(int _num)
        {
            // Marshal.SizeOf gives the unmanaged size of DPNT_T, matching SizeOfItem and the
            // stride used by the indexer and the arithmetic.
            int size = Marshal.SizeOf(typeof(DPNT_T));
            // The count and the element size are passed as two arguments; alloc(8) with a 16-byte
            // element requests 8 slots of 16 bytes.
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
            return (DPNT_T_PTR)ptr;
        }

        private void free()
        {
            // A zero address is skipped, so a wrapper that was never allocated, or was already
            // freed, is left as is.
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                // Zeroing the field once the block is freed stops a repeat Dispose on this same
                // variable from freeing it again.
                reset();
            }
        }

        private void reset()
        {
            pointer = IntPtr.Zero;
        }

        /// <summary>
        /// 指定要素の位置を返却します。
        /// </summary>
        public unsafe DPNT_T_PTR at(int index)
        {
            // Makes a new wrapper index elements away without touching memory, so at(2) equals
            // this + 2.
            return new DPNT_T_PTR((DPNT_T*)pointer.ToPointer() + index);
        }

        /// <summary>
        /// 指定要素のポインタを返却します。
        /// </summary>
        public unsafe DPNT_T* pt(int index)
        {
            // Gives the same element address as at, but as a raw DPNT_T* for unsafe code that
            // updates fields in place.
            return (DPNT_T*)pointer.ToPointer() + index;
        }

        /// <summary>
        /// 指定要素の値を取得または設定します。
        /// </summary>
        public unsafe DPNT_T this[int index]
        {
            get
            {
                // Copies out the DPNT_T stored at that element; neither the bounds nor a zero
                // pointer is checked, so index must lie within the allocated count.
                return ((DPNT_T*)pointer.ToPointer())[index];
            }
            // Replaces that element in place with a copy of value.
            set
            {
                ((DPNT_T*)pointer.ToPointer())[index] = value;
            }
        }

        /// <summary>
        /// NULL ポインタです。
        /// </summary>
        public static readonly DPNT_T_PTR Zero = new DPNT_T_PTR(IntPtr.Zero);
    }
}
