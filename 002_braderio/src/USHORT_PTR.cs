/*
 * Wraps a raw address as a value type that behaves like a C unsigned short pointer. It converts to
 * and from int, long, void* and IntPtr, moves by whole items rather than bytes, and reads and
 * writes ushort values in unmanaged memory through its indexer. alloc gets memory from
 * api.fnOAL_calloc, and Dispose hands it back through api.fnOAL_free, then clears the address held
 * by that one copy. Because the struct is copied by value, other copies keep the old address after
 * Dispose.
 */
using System;
using System.Linq;

using System.Runtime.InteropServices;

namespace braderio
{
  /// <summary>
  /// Contract for wrappers that read and write items through an integer item index.
  /// </summary>
  internal interface IFvPtrIndexer<ITEM_TYPE>
  {
    ITEM_TYPE this[int index] { get;set; }
  }


  // unsigned short * Wrapper
  public struct USHORT_PTR : IFvPtrIndexer<ushort> , IDisposable
  {
    // Zero
    public static readonly USHORT_PTR Zero = new USHORT_PTR(IntPtr.Zero);

    // Data Size
    public static int Size { get { return IntPtr.Size; } }
    /// <summary>
    /// Marshalled size of one ushort, 2 bytes; Size is instead the width of the address itself, 4
    /// or 8 bytes depending on the process.
    /// </summary>
    public static int SizeOfItem { get { return Marshal.SizeOf(typeof(ushort)); } }

    // Pointer
    private IntPtr pointer;

    // ctor
    public USHORT_PTR(int ptr)
    {
      // new IntPtr(int) sign-extends the value in a 64-bit process.
      this.pointer = new IntPtr(ptr);
    }

    // ctor
    public USHORT_PTR(long ptr)
    {
      // In a 32-bit process new IntPtr(long) throws OverflowException when the value does not fit
      // in 32 bits.
      this.pointer = new IntPtr(ptr);
    }

    // ctor
    public USHORT_PTR(IntPtr ptr)
    {
      this.pointer = ptr;
    }

    // ctor
    public unsafe USHORT_PTR(void* ptr)
    {
      this.pointer = new IntPtr(ptr);
    }

    #region IDisposable 

    //IDisposable
    public void Dispose()
    {
      this.free();
    }

    #endregion

    #region == for USHORT_PTR

    // Equals
    public override bool Equals(object src)
    {
      // A boxed null, or any object that is not a USHORT_PTR (for example an IntPtr or VOID_PTR
      // with the same address), is unequal.
      if (object.ReferenceEquals(src, null) == true) {
        return false;
      }

      if ((src is USHORT_PTR) == false) {
        return false;
      }

      return this.pointer == ((USHORT_PTR)src).pointer;
    }

    // HashCode
    public override int GetHashCode()
    {
      // Every instance hashes to 0, which stays consistent with Equals because equal addresses
      // always give equal hashes.
      return 0;
    }

    // == ope
    public static bool operator ==(USHORT_PTR ope1, USHORT_PTR ope2)
    {
      if (object.ReferenceEquals(ope1, null) == true) {
        return object.ReferenceEquals(ope2, null);
      }

      return ope1.Equals(ope2);
    }

    // != ope
    public static bool operator !=(USHORT_PTR ope1, USHORT_PTR ope2)
    {
      return !(ope1 == ope2);
    }

    // == ope
    public static bool operator ==(USHORT_PTR ope1, IntPtr ope2)
    {
      // Compares addresses directly, so a wrapper can be tested against IntPtr.Zero without first
      // converting it.
      return ope1.pointer == ope2;
    }
    // != ope
    public static bool operator !=(USHORT_PTR ope1, IntPtr ope2)
    {
      return ope1.pointer != ope2;
    }

    // == ope
    public static bool operator ==(IntPtr ope1, USHORT_PTR ope2)
    {
      return ope1 == ope2.pointer;
    }

    // != ope
    public static bool operator !=(IntPtr ope1, USHORT_PTR ope2)
    {
      return ope1 != ope2.pointer;
    }

    #endregion

    // Convert to Int32
    public int ToInt32()
    {
      // In a 64-bit process IntPtr.ToInt32 throws OverflowException when the address is outside
      // the int range.
      return this.pointer.ToInt32();
    }

    // Convert to Int64
    public long ToInt64()
    {
      return this.pointer.ToInt64();
    }

    // Convert to Pointer
    public unsafe void* ToPointer()
    {
      return this.pointer.ToPointer();
    }

    // Convert to string value
    public override string ToString()
    {
      return this.pointer.ToString();
    }

    // Convert to string value
    public string ToString(string format)
    {
      return this.pointer.ToString(format);
    }


    #region for Cast 

    // Cast to Int32
    public static explicit operator int(USHORT_PTR src)
    {
      return src.pointer.ToInt32();
    }
    // Cast from Int32
    public static explicit operator USHORT_PTR(int src)
    {
      return new USHORT_PTR(src);
    }

    // Cast to Int64
    public static explicit operator long(USHORT_PTR src)
    {
      return src.pointer.ToInt64();
    }

    // Cast from Int64
    public static explicit operator USHORT_PTR(long src)
    {
      return new USHORT_PTR(src);
    }

    // Cast to void *
    public static unsafe explicit operator void *(USHORT_PTR src)
    {
      return src.pointer.ToPointer();
    }

    // Cast from void *
    public static unsafe explicit operator USHORT_PTR(void * src)
    {
      return new USHORT_PTR(src);
    }


    // Cast to IntPtr
    public static implicit operator IntPtr(USHORT_PTR src)
    {
      return src.pointer;
    }
    // Cast from IntPtr
    public static implicit operator USHORT_PTR(IntPtr src)
    {
      return new USHORT_PTR(src);
    }

    #endregion


    #region for ope **
    /// <summary>
    /// Typed pointer arithmetic on ushort*: adding n moves the address by 2*n bytes, so base 0x1000
    /// + 3 gives 0x1006.
    /// </summary>
    public static unsafe USHORT_PTR operator +(USHORT_PTR src, int value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer + value));
    }
    public static unsafe USHORT_PTR operator +(USHORT_PTR src, uint value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer + value));
    }
    public static unsafe USHORT_PTR operator +(USHORT_PTR src, long value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer + value));
    }
    public static unsafe USHORT_PTR operator +(USHORT_PTR src, ulong value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer + value));
    }
    public static unsafe USHORT_PTR operator +(USHORT_PTR src, SIZE_T value)
    {
      // The SIZE_T offset is cast to int first and then scaled by 2 bytes, as in the other
      // overloads.
      return new USHORT_PTR(((ushort *)(void *)src.pointer + (int)value));
    }


    public static unsafe USHORT_PTR operator -(USHORT_PTR src, int value)
    {
      // Subtraction mirrors addition, so 0x1006 - 3 gives 0x1000.
      return new USHORT_PTR(((ushort *)(void *)src.pointer - value));
    }
    public static unsafe USHORT_PTR operator -(USHORT_PTR src, uint value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer - value));
    }
    public static unsafe USHORT_PTR operator -(USHORT_PTR src, long value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer - value));
    }
    public static unsafe USHORT_PTR operator -(USHORT_PTR src, ulong value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer - value));
    }
    public static unsafe USHORT_PTR operator -(USHORT_PTR src, SIZE_T value)
    {
      return new USHORT_PTR(((ushort *)(void *)src.pointer - (int)value));
    }
    #endregion


    // Aloocate memory from unmanaged
    public static USHORT_PTR alloc(int _num)
    {
      // Item size is 2, so the request is for _num items of 2 bytes; whatever address fnOAL_calloc
      // returns, including zero, is wrapped without a check.
      int itemSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(ushort));

      IntPtr tmp = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)itemSize);

      return (USHORT_PTR)tmp;
    }

    // Deallocate memory
    private void free()
    {
      // Skips a zero address, so Dispose on Zero is a no-op; clearing the field after freeing
      // means a second Dispose on the same variable does not free again.
      if (this.pointer != IntPtr.Zero) {
        api.fnOAL_free(this.pointer);

        this.reset();
      }
    }

    // Clear pointer value
    private void reset()
    {
      this.pointer = IntPtr.Zero;
    }


    // this[] for ponter
    public unsafe USHORT_PTR at(int index)
    {
      // Returns a new wrapper offset by index items and leaves this one unchanged; at(i) gives the
      // same address as this + i.
      return new USHORT_PTR(((ushort *)(void *)this.pointer + index));
    }

    // pt() corresponding to C++ operator *
    public unsafe ushort* pt(int index)
    {
      // Raw typed pointer to item index, for unsafe code that needs a ushort* directly.
      return (ushort*)(void*)this.pointer + index;
    }

    // this[] for ponter value
    public unsafe ushort this[int index]
    {
      get
      {
        // Reads the ushort at address + 2*index; there is no bounds check, so index must lie
        // inside the allocated item count.
        return *((ushort*)(void*)this.pointer + index);
      }

      // The write goes to unmanaged memory, not the struct, so it is visible through every copy
      // that holds the same address.
      set
      {
        *((ushort*)(void*)this.pointer + index) = value;
      }
    }

  }
}
