/*
 * Wraps a raw untyped address as a value type that converts to and from int, long, void* and
 * IntPtr, and compares equal to other wrappers or IntPtr values holding the same address. It has
 * no indexer and no arithmetic, so it only carries the address. alloc takes an item count and an
 * item size and gets memory from api.fnOAL_calloc; Dispose frees that memory through
 * api.fnOAL_free and then clears the address held by that copy only.
 */
using System;
using System.Linq;


namespace braderio
{
  // void * Wrapper
  public struct VOID_PTR : IDisposable
  {
    // Zero
    public static readonly VOID_PTR Zero = new VOID_PTR(IntPtr.Zero);

    // Data Size
    public static int Size { get { return IntPtr.Size; } }


    // Pointer
    private IntPtr pointer;


    // ctor
    public VOID_PTR(int ptr)
    {
      // new IntPtr(int) sign-extends the value in a 64-bit process.
      this.pointer = new IntPtr(ptr);
    }

    // ctor
    public VOID_PTR(long ptr)
    {
      this.pointer = new IntPtr(ptr);
    }

    // ctor
    public VOID_PTR(IntPtr ptr)
    {
      this.pointer = ptr;
    }

    // ctor
    public unsafe VOID_PTR(void* ptr)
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

    #region == for VOID_PTR

    // Equals 
    public override bool Equals(object src)
    {
      // A boxed null, or any object that is not a VOID_PTR (such as an IntPtr holding the same
      // address), is unequal.
      if (object.ReferenceEquals(src, null) == true) {
        return false;
      }

      if ((src is VOID_PTR) == false) {
        return false;
      }

      return this.pointer == ((VOID_PTR)src).pointer;
    }

    // HashCode
    public override int GetHashCode()
    {
      // Every instance hashes to 0, which agrees with Equals because equal addresses always give
      // equal hashes.
      return 0;
    }

    // == ope
    public static bool operator ==(VOID_PTR ope1, VOID_PTR ope2)
    {
      if (object.ReferenceEquals(ope1, null) == true) {
        return object.ReferenceEquals(ope2, null);
      }

      return ope1.Equals(ope2);
    }

    // != ope
    public static bool operator !=(VOID_PTR ope1, VOID_PTR ope2)
    {
      return !(ope1 == ope2);
    }


    // == ope
    public static bool operator ==(VOID_PTR ope1, IntPtr ope2)
    {
      // Compares addresses directly, so a wrapper can be tested against IntPtr.Zero without
      // conversion.
      return ope1.pointer == ope2;
    }
    // != ope
    public static bool operator !=(VOID_PTR ope1, IntPtr ope2)
    {
      return ope1.pointer != ope2;
    }

    // == ope
    public static bool operator ==(IntPtr ope1, VOID_PTR ope2)
    {
      return ope1 == ope2.pointer;
    }

    // != ope
    public static bool operator !=(IntPtr ope1, VOID_PTR ope2)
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
    public static explicit operator int(VOID_PTR src)
    {
      return src.pointer.ToInt32();
    }
    // Cast from Int32
    public static explicit operator VOID_PTR(int src)
    {
      return new VOID_PTR(src);
    }

    // Cast to Int64
    public static explicit operator long(VOID_PTR src)
    {
      return src.pointer.ToInt64();
    }

    // Cast from Int64
    public static explicit operator VOID_PTR(long src)
    {
      return new VOID_PTR(src);
    }

    // Cast to void *
    public static unsafe explicit operator void *(VOID_PTR src)
    {
      return src.pointer.ToPointer();
    }

    // Cast from void *
    public static unsafe explicit operator VOID_PTR(void * src)
    {
      return new VOID_PTR(src);
    }


    // Cast to IntPtr
    public static implicit operator IntPtr(VOID_PTR src)
    {
      return src.pointer;
    }
    // Cast from IntPtr
    public static implicit operator VOID_PTR(IntPtr src)
    {
      return new VOID_PTR(src);
    }

    #endregion


    // Aloocate memory from unmanaged
    public static VOID_PTR alloc(int num, int size)
    {
      // Requests num items of size bytes each, so alloc(10, 8) asks for 80 bytes; the returned
      // address is wrapped without a zero check.
      IntPtr ptr = api.fnOAL_calloc((SIZE_T)num, (SIZE_T)size);

      return (VOID_PTR)ptr;
    }

    // Deallocate memory
    private void free()
    {
      // A zero address is skipped, and the field is cleared after freeing, so calling Dispose
      // twice on the same variable frees only once.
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

  }
}
