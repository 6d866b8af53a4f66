/*
 * Treats a raw native address as a C pointer to DBOX_T. It provides typed element access, pointer
 * arithmetic scaled by the element size, comparisons, and conversions to and from IntPtr, int,
 * long and void*. Memory comes from alloc, which asks api.fnOAL_calloc for a count of
 * SizeOfItem-byte elements. It goes back through Dispose, which passes the address to
 * api.fnOAL_free and zeroes the field. Being a value type, each copy holds its own address, so
 * disposing one copy leaves the other copies holding the freed address.
 */
using System;
using System.Runtime.InteropServices;

namespace braderio
{
    /// <summary>
    /// TYPEDEF : DBOX_T_PTR を DBOX_T* として代行する構造体です。
    /// 
    /// TYPEDEF_SOURCE :
    /// typedef DBOX_T *DBOX_T_PTR;
    /// </summary>
    public struct DBOX_T_PTR : IDisposable, IFvPtrIndexer<DBOX_T>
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
        /// DBOX_T のサイズを返却します。
        /// 
        /// EXTEND_SOURCE :
        /// return sizeof(DBOX_T);
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(DBOX_T));

        /// <summary>
        /// 32 ビットのアドレスから生成します。
        /// </summary>
        public DBOX_T_PTR(int ptr)
        {
            // The int is widened to the native width, so a negative value becomes a sign-extended
            // address.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// 64 ビットのアドレスから生成します。
        /// </summary>
        public DBOX_T_PTR(long ptr)
        {
            // new IntPtr(long) throws OverflowException in a 32-bit process when the value does
            // not fit in 32 bits.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// IntPtr から生成します。
        /// </summary>
        public DBOX_T_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }

        /// <summary>
        /// void* から生成します。
        /// </summary>
        public unsafe DBOX_T_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// 確保した領域を解放します。
        /// </summary>
        public void Dispose()
        {
            // Frees and clears only the address in this copy; a second Dispose on the same
            // variable does nothing because free skips a zero pointer.
            free();
        }

        /// <summary>
        /// Equality is by address alone, and any object that is not a DBOX_T_PTR, null included,
        /// compares unequal.
        /// </summary>
        public override bool Equals(object src)
        {
            if (ReferenceEquals(src, null))
            {
                return false;
            }
            if (!(src is DBOX_T_PTR))
            {
                return false;
            }
            return pointer == ((DBOX_T_PTR)src).pointer;
        }

        public override int GetHashCode()
        {
            // Every instance returns the same hash, which stays consistent with Equals because
            // equal addresses always share it.
            return 0;
        }

        public static bool operator ==(DBOX_T_PTR ope1, DBOX_T_PTR ope2)
        {
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(DBOX_T_PTR ope1, DBOX_T_PTR ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Compares the stored address directly with an IntPtr, so callers can test against
        /// IntPtr.Zero without building a wrapper.
        /// </summary>
        public static bool operator ==(DBOX_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        public static bool operator !=(DBOX_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }

        public static bool operator ==(IntPtr ope1, DBOX_T_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        public static bool operator !=(IntPtr ope1, DBOX_T_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }

        public int ToInt32()
        {
            // IntPtr.ToInt32 throws OverflowException in a 64-bit process when the address does
            // not fit in 32 bits.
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

        public static explicit operator int(DBOX_T_PTR src)
        {
            return src.pointer.ToInt32();
        }

        public static explicit operator DBOX_T_PTR(int src)
        {
            return new DBOX_T_PTR(src);
        }

        public static explicit operator long(DBOX_T_PTR src)
        {
            return src.pointer.ToInt64();
        }

        public static explicit operator DBOX_T_PTR(long src)
        {
            return new DBOX_T_PTR(src);
        }

        public static unsafe explicit operator void*(DBOX_T_PTR src)
        {
            return src.pointer.ToPointer();
        }

        public static unsafe explicit operator DBOX_T_PTR(void* src)
        {
            return new DBOX_T_PTR(src);
        }

        /// <summary>
        /// Both IntPtr conversions are implicit, so a wrapper can go wherever an IntPtr is
        /// expected, and the cast in alloc passes through here.
        /// </summary>
        public static implicit operator IntPtr(DBOX_T_PTR src)
        {
            return src.pointer;
        }

        public static implicit operator DBOX_T_PTR(IntPtr src)
        {
            return new DBOX_T_PTR(src);
        }

        public static unsafe DBOX_T_PTR operator +(DBOX_T_PTR src, int value)
        {
            // The addition is done on a typed DBOX_T pointer, so the offset counts elements, not
            // bytes: if SizeOfItem were 16, adding 2 would move the address 32 bytes.
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DBOX_T_PTR operator +(DBOX_T_PTR src, uint value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DBOX_T_PTR operator +(DBOX_T_PTR src, long value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DBOX_T_PTR operator +(DBOX_T_PTR src, ulong value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() + value);
        }

        public static unsafe DBOX_T_PTR operator +(DBOX_T_PTR src, SIZE_T value)
        {
            // The SIZE_T count is converted to int before the element-scaled addition.
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() + (int)value);
        }

        public static unsafe DBOX_T_PTR operator -(DBOX_T_PTR src, int value)
        {
            // Steps back by whole elements, mirroring operator +; subtracting 1 lowers the address
            // by SizeOfItem bytes.
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DBOX_T_PTR operator -(DBOX_T_PTR src, uint value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DBOX_T_PTR operator -(DBOX_T_PTR src, long value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DBOX_T_PTR operator -(DBOX_T_PTR src, ulong value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() - value);
        }

        public static unsafe DBOX_T_PTR operator -(DBOX_T_PTR src, SIZE_T value)
        {
            return new DBOX_T_PTR((DBOX_T*)src.pointer.ToPointer() - (int)value);
        }

        /// <summary>
        /// DBOX_T を指定数分確保します。
        /// </summary>
        public static DBOX_T_PTR alloc(int _num)
        {
            // Marshal.SizeOf gives the unmanaged size of DBOX_T, the same figure SizeOfItem
            // reports, so each slot matches what the indexer and arithmetic step over.
            int size = Marshal.SizeOf(typeof(DBOX_T));
            // The count and the element size are passed separately; alloc(10) with a 16-byte
            // element asks for 10 slots of 16 bytes.
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
            return (DBOX_T_PTR)ptr;
        }

        private void free()
        {
            // A zero address is skipped, so freeing an unallocated or already freed wrapper is a
            // no-op.
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                // Clearing the field after freeing stops a later Dispose on this same variable
                // from freeing the address again.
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
        public unsafe DBOX_T_PTR at(int index)
        {
            // Builds a new wrapper offset by index elements without touching memory, so at(3)
            // equals this + 3.
            return new DBOX_T_PTR((DBOX_T*)pointer.ToPointer() + index);
        }

        /// <summary>
        /// 指定要素のポインタを返却します。
        /// </summary>
        public unsafe DBOX_T* pt(int index)
        {
            // Same element offset as at, but returned as a raw DBOX_T* so unsafe code can work on
            // fields in place.
            return (DBOX_T*)pointer.ToPointer() + index;
        }

        /// <summary>
        /// 指定要素の値を取得または設定します。
        /// </summary>
        public unsafe DBOX_T this[int index]
        {
            get
            {
                // Copies the whole DBOX_T at that element out of unmanaged memory; no bounds or
                // null check is made, so index must lie within the allocated count.
                return ((DBOX_T*)pointer.ToPointer())[index];
            }
            // Overwrites the element in place with a copy of value.
            set
            {
                ((DBOX_T*)pointer.ToPointer())[index] = value;
            }
        }

        /// <summary>
        /// NULL ポインタです。
        /// </summary>
        public static readonly DBOX_T_PTR Zero = new DBOX_T_PTR(IntPtr.Zero);
    }
}
