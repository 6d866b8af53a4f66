/*
 * Represents a native address as a C pointer to double, giving indexed reads and writes,
 * element-scaled pointer arithmetic, address equality, and conversions to and from IntPtr, int,
 * long and void*. alloc gets count × 8 bytes from api.fnOAL_calloc. Dispose hands that address to
 * api.fnOAL_free and then zeroes the field. The struct is a value type, so every copy keeps its
 * own address, and disposing one copy leaves the others pointing at the released block.
 */
using System;
using System.Runtime.InteropServices;

namespace braderio
{
    /// <summary>
    /// TYPEDEF : DOUBLE_PTR を double* として代行する構造体です。
    /// 
    /// TYPEDEF_SOURCE :
    /// typedef double *DOUBLE_PTR;
    /// </summary>
    public struct DOUBLE_PTR : IDisposable, IFvPtrIndexer<double>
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
        /// double のサイズを返却します。
        /// 
        /// EXTEND_SOURCE :
        /// return sizeof(double);
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(double));

        /// <summary>
        /// 32 ビットのアドレスから生成します。
        /// </summary>
        public DOUBLE_PTR(int ptr)
        {
            // The int is widened to the native width; negative values become sign-extended
            // addresses.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// 64 ビットのアドレスから生成します。
        /// </summary>
        public DOUBLE_PTR(long ptr)
        {
            // new IntPtr(long) throws OverflowException in a 32-bit process when the value is out
            // of 32-bit range.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// IntPtr から生成します。
        /// </summary>
        public DOUBLE_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }

        /// <summary>
        /// void* から生成します。
        /// </summary>
        public unsafe DOUBLE_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// 確保した領域を解放します。
        /// </summary>
        public void Dispose()
        {
            // Releases and clears the address in this copy only; repeating the call on the same
            // variable is harmless, because free ignores a zero pointer.
            free();
        }

        /// <summary>
        /// Compares stored addresses only; null or any object that is not a DOUBLE_PTR yields
        /// false.
        /// </summary>
        public override bool Equals(object src)
        {
            if (ReferenceEquals(src, null))
            {
                return false;
            }
            if (!(src is DOUBLE_PTR))
            {
                return false;
            }
            return pointer == ((DOUBLE_PTR)src).pointer;
        }

        public override int GetHashCode()
        {
            // All instances share one hash value, which is consistent with Equals because equal
            // addresses always produce it.
            return 0;
        }

        public static bool operator ==(DOUBLE_PTR ope1, DOUBLE_PTR ope2)
        {
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(DOUBLE_PTR ope1, DOUBLE_PTR ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Compares the held address directly with an IntPtr, which makes null tests against
        /// IntPtr.Zero direct.
        /// </summary>
        public static bool operator ==(DOUBLE_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        public static bool operator !=(DOUBLE_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }

        public static bool operator ==(IntPtr ope1, DOUBLE_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        public static bool operator !=(IntPtr ope1, DOUBLE_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }

        public int ToInt32()
        {
            // IntPtr.ToInt32 throws OverflowException in a 64-bit process if the address does not
            // fit in an int.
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

        public static explicit operator int(DOUBLE_PTR src)
        {
            return src.pointer.ToInt32();
        }

        public static explicit operator DOUBLE_PTR(int src)
        {
            return new DOUBLE_PTR(src);
        }

        public static explicit operator long(DOUBLE_PTR src)
        {
            return src.pointer.ToInt64();
        }

        public static explicit operator DOUBLE_PTR(long src)
        {
            return new DOUBLE_PTR(src);
        }

        public static unsafe explicit operator void*(DOUBLE_PTR src)
        {
            return src.pointer.ToPointer();
        }

        public static unsafe explicit operator DOUBLE_PTR(void* src)
        {
            return new DOUBLE_PTR(src);
        }

        /// <summary>
        /// Implicit in both directions, so a DOUBLE_PTR can be handed to any IntPtr parameter, and
        /// alloc's cast from the allocator result comes through here.
        /// </summary>
        public static implicit operator IntPtr(DOUBLE_PTR src)
        {
            return src.pointer;
        }

        public static implicit operator DOUBLE_PTR(IntPtr src)
        {
            return new DOUBLE_PTR(src);
        }

        public static unsafe DOUBLE_PTR operator +(DOUBLE_PTR src, int value)
        {
            // Because the addition is on a double*, value counts doubles: adding 3 advances the
            // address 3 × 8 = 24 bytes.
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() + value);
        }

        public static unsafe DOUBLE_PTR operator +(DOUBLE_PTR src, uint value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() + value);
        }

        public static unsafe DOUBLE_PTR operator +(DOUBLE_PTR src, long value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() + value);
        }

        public static unsafe DOUBLE_PTR operator +(DOUBLE_PTR src, ulong value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() + value);
        }

        public static unsafe DOUBLE_PTR operator +(DOUBLE_PTR src, SIZE_T value)
        {
            // The SIZE_T count is converted to int and then scaled by 8 bytes like the int
            // overload.
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() + (int)value);
        }

        public static unsafe DOUBLE_PTR operator -(DOUBLE_PTR src, int value)
        {
            // Moves back by whole doubles; subtracting 2 lowers the address by 16 bytes.
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() - value);
        }

        public static unsafe DOUBLE_PTR operator -(DOUBLE_PTR src, uint value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() - value);
        }

        public static unsafe DOUBLE_PTR operator -(DOUBLE_PTR src, long value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() - value);
        }

        public static unsafe DOUBLE_PTR operator -(DOUBLE_PTR src, ulong value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() - value);
        }

        public static unsafe DOUBLE_PTR operator -(DOUBLE_PTR src, SIZE_T value)
        {
            return new DOUBLE_PTR((double*)src.pointer.ToPointer() - (int)value);
        }

        /// <summary>
        /// double を指定数分確保します。
        /// </summary>
        public static DOUBLE_PTR alloc(int _num)
        {
            // Marshal.SizeOf(typeof(double)) is 8, the same figure SizeOfItem returns and the
            // stride the indexer uses.
            int size = Marshal.SizeOf(typeof(double));
            // The count and the element size are passed separately, so alloc(10) asks for 10 slots
            // of 8 bytes, 80 bytes in all.
            IntPtr ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
            return (DOUBLE_PTR)ptr;
        }

        private void free()
        {
            // A zero address is skipped, so a wrapper that was never allocated, or was already
            // freed, does nothing here.
            if (pointer != IntPtr.Zero)
            {
                api.fnOAL_free(pointer);
                // Resetting right after the free keeps a repeated Dispose on this same variable
                // from releasing the block twice.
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
        public unsafe DOUBLE_PTR at(int index)
        {
            // Produces a wrapper index doubles further on without reading memory; at(2) is 16
            // bytes past the current address.
            return new DOUBLE_PTR((double*)pointer.ToPointer() + index);
        }

        /// <summary>
        /// 指定要素のポインタを返却します。
        /// </summary>
        public unsafe double* pt(int index)
        {
            // Same offset as at, but as a raw double* that unsafe code can read or write through
            // directly.
            return (double*)pointer.ToPointer() + index;
        }

        /// <summary>
        /// 指定要素の値を取得または設定します。
        /// </summary>
        public unsafe double this[int index]
        {
            get
            {
                // Reads the double at that element, 8 × index bytes from the base; neither the
                // index nor a zero pointer is checked, so index must stay within the allocated
                // count.
                return ((double*)pointer.ToPointer())[index];
            }
            // Writes value into that slot in place.
            set
            {
                ((double*)pointer.ToPointer())[index] = value;
            }
        }

        /// <summary>
        /// NULL ポインタです。
        /// </summary>
        public static readonly DOUBLE_PTR Zero = new DOUBLE_PTR(IntPtr.Zero);
    }
}
