namespace braderio
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides a type that wraps an unsafe pointer to <see cref="F_EDGE_CLUST"/>.
    /// </summary>
    public struct F_EDGE_CLUST_PTR
    {
        private IntPtr pointer;

        /// <summary>
        /// Returns the size required by a <see cref="F_EDGE_CLUST_PTR"/>.
        /// </summary>
        public static int Size => IntPtr.Size;

        /// <summary>
        /// Returns the size of a single value on the memory block pointed to by a <see cref="F_EDGE_CLUST_PTR"/>.
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(F_EDGE_CLUST));


        /// <summary>
        /// Initializes a new instance of the <see cref="F_EDGE_CLUST_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_EDGE_CLUST_PTR"/>.</param>
        public F_EDGE_CLUST_PTR(int ptr)
        {
            // On a 64-bit process the int is widened, so this constructor can only express
            // addresses below 2^31.
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F_EDGE_CLUST_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_EDGE_CLUST_PTR"/>.</param>
        public F_EDGE_CLUST_PTR(long ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F_EDGE_CLUST_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_EDGE_CLUST_PTR"/>.</param>
        public F_EDGE_CLUST_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }       

        /// <summary>
        /// Initializes a new instance of the <see cref="T:F_EDGE_CLUST_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_EDGE_CLUST_PTR"/>.</param>
        public unsafe F_EDGE_CLUST_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }


        /// <summary>
        /// Returns a value indicating whether the specified <see cref="Object"/> is logically equivalent to the current instance.
        /// </summary>
        /// <param name="src">The value to be compared to the current instance.</param>
        /// <returns>
        /// <para><see langword="true"/> if the specified <see cref="Object"/> is an <see cref="F_EDGE_CLUST_PTR"/> type pointing to the same address as the current instance; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public override bool Equals(object src)
        {
            // A boxed null and any object of another type both compare unequal. Only the wrapped
            // address is compared, so two wrappers over the same block are equal.
            if (ReferenceEquals(src, null))
                return false;
            else if (!(src is F_EDGE_CLUST_PTR))
                return false;
            else
                return pointer == ((F_EDGE_CLUST_PTR)src).pointer;
        }

        /// <summary>
        /// Returns the hash code for the current instance, that equals 0.
        /// </summary>
        /// <returns>Returns the hash code for the current instance, that equals 0.</returns>
        public override int GetHashCode()
        {
            // 本来はこのような実装ではうまく働きませんが、
            // このヘルパークラスではこのような実装しかできないため妥協します。
            // ハッシュコードを使う必要はなさそうだったことだし…

            return 0;
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="F_EDGE_CLUST_PTR"/> type are equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="F_EDGE_CLUST_PTR"/> type are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(F_EDGE_CLUST_PTR ope1, F_EDGE_CLUST_PTR ope2)
        {
            // A struct argument is boxed separately for each ReferenceEquals call, so this test is
            // never true and equality always falls through to Equals. The same holds in the other
            // wrapper types.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            else
                return ope1.Equals(ope2);
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="F_EDGE_CLUST_PTR"/> type are not equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="F_EDGE_CLUST_PTR"/> type are not equal, that point to a different address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(F_EDGE_CLUST_PTR ope1, F_EDGE_CLUST_PTR ope2)
        {
            return !(ope1 == ope2);
        }



        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(F_EDGE_CLUST_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(F_EDGE_CLUST_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }


        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(IntPtr ope1, F_EDGE_CLUST_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(IntPtr ope1, F_EDGE_CLUST_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }


        /// <summary>
        /// Converts the pointer of the current instance to a 32-bit signed integer pointer.
        /// </summary>
        /// <returns>A 32-bit signed pointer equivalent to the value of the current instance.</returns>
        public int ToInt32() => pointer.ToInt32();

        /// <summary>
        /// Converts the pointer of the current instance to a 64-bit signed integer pointer.
        /// </summary>
        /// <returns>A 64-bit signed pointer equivalent to the value of the current instance.</returns>
        public long ToInt64() => pointer.ToInt64();

        /// <summary>
        /// Returns the pointer of the current instance.
        /// </summary>
        /// <returns>An unsafe pointer to <see cref="Void"/> type equivalent to the value of the current instance.</returns>
        public unsafe void* ToPointer() => pointer.ToPointer();

        /// <summary>
        /// Converts the numeric pointer of the current instance to its equivalent string representation.
        /// </summary>
        /// <returns>A string that contains the pointer as a decimal value.</returns>
        public override string ToString() => pointer.ToString();

        /// <summary>
        /// Converts the pointer of the current value to its equivalent string representation.
        /// </summary>
        /// <param name="format">A string that contains a numeric format specifier.</param>
        /// <returns>A string that contains the pointer formatted with the specified format.</returns>
        public string ToString(string format) => pointer.ToString(format);


        /// <summary>
        /// Returns the pointer of the current instance as a 32-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        public static explicit operator int(F_EDGE_CLUST_PTR src) => src.pointer.ToInt32();

        /// <summary>
        /// Converts the specified 32-bit signed pointer to a pointer to <see cref="F_EDGE_CLUST"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator F_EDGE_CLUST_PTR(int src) => new F_EDGE_CLUST_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a 64-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        /// <returns>64-bit signed integer representing the pointer of the current instance.</returns>
        public static explicit operator long(F_EDGE_CLUST_PTR src) => src.pointer.ToInt64();

        /// <summary>
        /// Converts the specified 64-bit signed pointer to a pointer to <see cref="F_EDGE_CLUST"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator F_EDGE_CLUST_PTR(long src) => new F_EDGE_CLUST_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a <see cref="Void"/> unsafe pointer.
        /// </summary>
        /// <param name="src">The instance to be cast to a <see cref="Void"/> type pointer.</param>
        public static unsafe explicit operator void*(F_EDGE_CLUST_PTR src) => src.pointer.ToPointer();

        /// <summary>
        /// Converts the specified pointer to <see cref="Void"/> type to a pointer to <see cref="F_EDGE_CLUST"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static unsafe explicit operator F_EDGE_CLUST_PTR(void* src) => new F_EDGE_CLUST_PTR(src);

        /// <summary>
        /// Implicitly returns the wrapped <see cref="IntPtr"/> value of the current instance.
        /// </summary>
        /// <param name="src">The instance to be cast.</param>
        /// <returns>An instance of <see cref="IntPtr"/> wrapped by the current instance.</returns>
        public static implicit operator IntPtr(F_EDGE_CLUST_PTR src) => src.pointer;

        /// <summary>
        /// Implicitly converts the specified <see cref="IntPtr"/> value into an instance of <see cref="F_EDGE_CLUST_PTR"/> type.
        /// </summary>
        /// <param name="src">The <see cref="IntPtr"/> value to be converted.</param>
        public static implicit operator F_EDGE_CLUST_PTR(IntPtr src) => new F_EDGE_CLUST_PTR(src);



        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 32-bit integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator +(F_EDGE_CLUST_PTR src, int value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 32-bit unsigned integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator +(F_EDGE_CLUST_PTR src, uint value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 64-bit integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator +(F_EDGE_CLUST_PTR src, long value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 64-bit unsigned integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator +(F_EDGE_CLUST_PTR src, ulong value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The <see cref="SIZE_T"/> value to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator +(F_EDGE_CLUST_PTR src, SIZE_T value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer + (int)value);

        /// <summary>
        /// Decrements the specified <see cref="F_EDGE_CLUST_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="F_EDGE_CLUST_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 32-bit integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator -(F_EDGE_CLUST_PTR src, int value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer - value);

        /// <summary>
        /// Decrements the specified <see cref="F_EDGE_CLUST_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="F_EDGE_CLUST_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 32-bit unsigned integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator -(F_EDGE_CLUST_PTR src, uint value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer - value);

        /// <summary>
        /// Decrements the specified <see cref="F_EDGE_CLUST_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="F_EDGE_CLUST_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 64-bit integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator -(F_EDGE_CLUST_PTR src, long value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer - value);

        /// <summary>
        /// Decrements the specified <see cref="F_EDGE_CLUST_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="F_EDGE_CLUST_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 64-bit unsigned integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator -(F_EDGE_CLUST_PTR src, ulong value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer - value);

        /// <summary>
        /// Decrements the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be decremented.</param>
        /// <param name="value">The <see cref="SIZE_T"/> value to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="F_EDGE_CLUST_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe F_EDGE_CLUST_PTR operator -(F_EDGE_CLUST_PTR src, SIZE_T value) => new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)src.pointer - (int)value);



        /// <summary>
        /// Allocates necessary memory as an array of specified number, and then returns the leading pointer.
        /// </summary>
        /// <param name="_num">The number of instances of <see cref="F_EDGE_CLUST"/> to be allocated.</param>
        /// <returns>A new instance of <see cref="F_EDGE_CLUST_PTR"/> that refers to the allocated memory.</returns>
        public static F_EDGE_CLUST_PTR alloc(int _num)
        {
            // The element size is the marshalled size of the structure, the same value reported by
            // SizeOfItem.
            int sizeInByte = Marshal.SizeOf(typeof(F_EDGE_CLUST));
            // The block is allocated with calloc, so every element starts zero-filled. A negative
            // _num becomes a huge unsigned count under unchecked, and a NULL result is returned as
            // is, with no exception.
            IntPtr result = api.fnOAL_calloc(unchecked((SIZE_T)_num), unchecked((SIZE_T)sizeInByte));
            return (F_EDGE_CLUST_PTR)result;
        }

        /// <summary>
        /// Resets the current instance wrapping a NULL pointer.
        /// </summary>
        private void reset()
        {
            // Only the local field is cleared; no memory is released here.
            pointer = IntPtr.Zero;
        }

        /// <summary>
        /// Returns a new pointer that points the address advanced by the number of instances specified by <paramref name="index"/> forward from the current instance.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="F_EDGE_CLUST"/> to be advanced.</param>
        /// <returns>An instance of <see cref="F_EDGE_CLUST_PTR"/> that refers the address advanced by the specified number forwarded from the current instance.</returns>
        public unsafe F_EDGE_CLUST_PTR at(int index)
        {
            // The offset is scaled by the marshalled element size, so index 3 advances 3 *
            // SizeOfItem bytes. No range check is made, and a negative index moves backwards.
            return new F_EDGE_CLUST_PTR((F_EDGE_CLUST*)this.pointer + index);
        }

        /// <summary>
        /// Returns a pointer to <see cref="F_EDGE_CLUST"/> type that points the address advanced by the number of instances specified by <paramref name="index"/> forward from the current instance.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="F_EDGE_CLUST"/> to be advanced.</param>
        /// <returns>An unsafe pointer to <see cref="F_EDGE_CLUST"/> type that refers the address advanced by the specified number forwarded from the current instance.</returns>
        public unsafe F_EDGE_CLUST* pt(int index)
        {
            // The offset is in elements, not bytes. The returned pointer is valid only while the
            // block is alive and index lies inside it.
            return (F_EDGE_CLUST*)this.pointer + index;
        }

        /// <summary>
        /// Gets or sets the value of <see cref="F_EDGE_CLUST"/> type that the current instance points to.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="F_EDGE_CLUST"/> to be shifted from the currently pointing value.</param>
        /// <returns>The value that the pointer points to.</returns>
        public unsafe F_EDGE_CLUST this[int index]
        {
            // Reads and writes copy the whole structure by value. Changing a field of the returned
            // value does not change native memory; the changed value must be assigned back through
            // the setter.
            get => ((F_EDGE_CLUST*)this.pointer)[index];
            set => ((F_EDGE_CLUST*)this.pointer)[index] = value;
        }

        /// <summary>
        /// An instance wrapping a NULL pointer.
        /// </summary>
        public static readonly F_EDGE_CLUST_PTR Zero = new F_EDGE_CLUST_PTR(IntPtr.Zero);

    }




    /// <summary>
    /// Provides a type that wraps a pointer to <see cref="F_FILTER_KERNEL_T"/> type.
    /// </summary>
    public partial struct F_FILTER_KERNEL_T_PTR : IDisposable
    {
        private IntPtr pointer;

        /// <summary>
        /// Returns the size required by a <see cref="F_FILTER_KERNEL_T_PTR"/>.
        /// </summary>
        public static int Size => IntPtr.Size;


        /// <summary>
        /// Returns the size of a single value on the memory block pointed to by a <see cref="F_FILTER_KERNEL_T_PTR"/>.
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(F_FILTER_KERNEL_T));


        /// <summary>
        /// Initializes a new instance of the <see cref="F_FILTER_KERNEL_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_FILTER_KERNEL_T_PTR"/>.</param>
        public F_FILTER_KERNEL_T_PTR(int ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F_FILTER_KERNEL_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_FILTER_KERNEL_T_PTR"/>.</param>
        public F_FILTER_KERNEL_T_PTR(long ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F_FILTER_KERNEL_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_FILTER_KERNEL_T_PTR"/>.</param>
        public F_FILTER_KERNEL_T_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }       

        /// <summary>
        /// Initializes a new instance of the <see cref="T:F_FILTER_KERNEL_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_FILTER_KERNEL_T_PTR"/>.</param>
        public unsafe F_FILTER_KERNEL_T_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="F_FILTER_KERNEL_T_PTR"/> type.
        /// </summary>
        public F_FILTER_KERNEL_T_PTR(int rows, int cols)
        {
            // The constructor stores whatever alloc returns. On allocation failure the new
            // instance wraps NULL rather than throwing.
            pointer = alloc(rows, cols).pointer;
        }


        /// <summary>
        /// Releases unmanaged resources used by the current instance.
        /// After this function calleD, all value and members of pointed to by the current instance are undefined.
        /// </summary>
        public void Dispose()
        {
            // Dispose frees both the coefficient buffer and the header, then nulls this instance.
            // Because the struct is copied by value, other copies still point at the released
            // memory.
            free();
        }


        /// <summary>
        /// Returns a value indicating whether the specified <see cref="Object"/> is logically equivalent to the current instance.
        /// </summary>
        /// <param name="src">The value to be compared to the current instance.</param>
        /// <returns>
        /// <para><see langword="true"/> if the specified <see cref="Object"/> is an <see cref="F_FILTER_KERNEL_T_PTR"/> type pointing to the same address as the current instance; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public override bool Equals(object src)
        {
            if (ReferenceEquals(src, null))
                return false;
            else if (!(src is F_FILTER_KERNEL_T_PTR))
                return false;
            else
                return pointer == ((F_FILTER_KERNEL_T_PTR)src).pointer;
        }

        /// <summary>
        /// Returns the hash code for the current instance, that equals 0.
        /// </summary>
        /// <returns>Returns the hash code for the current instance, that equals 0.</returns>
        public override int GetHashCode()
        {
            // 本来はこのような実装ではうまく働きませんが、
            // このヘルパークラスではこのような実装しかできないため妥協します。
            // ハッシュコードを使う必要はなさそうだったことだし…

            return 0;
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="F_FILTER_KERNEL_T_PTR"/> type are equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="F_FILTER_KERNEL_T_PTR"/> type are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(F_FILTER_KERNEL_T_PTR ope1, F_FILTER_KERNEL_T_PTR ope2)
        {
            // Boxing makes this branch unreachable for a struct, so comparison always reduces to
            // comparing the wrapped addresses.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            else
                return ope1.Equals(ope2);
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="F_FILTER_KERNEL_T_PTR"/> type are not equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="F_FILTER_KERNEL_T_PTR"/> type are not equal, that point to a different address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(F_FILTER_KERNEL_T_PTR ope1, F_FILTER_KERNEL_T_PTR ope2)
        {
            return !(ope1 == ope2);
        }



        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(F_FILTER_KERNEL_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(F_FILTER_KERNEL_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }


        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(IntPtr ope1, F_FILTER_KERNEL_T_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(IntPtr ope1, F_FILTER_KERNEL_T_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }


        /// <summary>
        /// Converts the pointer of the current instance to a 32-bit signed integer pointer.
        /// </summary>
        /// <returns>A 32-bit signed pointer equivalent to the value of the current instance.</returns>
        public int ToInt32() => pointer.ToInt32();

        /// <summary>
        /// Converts the pointer of the current instance to a 64-bit signed integer pointer.
        /// </summary>
        /// <returns>A 64-bit signed pointer equivalent to the value of the current instance.</returns>
        public long ToInt64() => pointer.ToInt64();

        /// <summary>
        /// Returns the pointer of the current instance.
        /// </summary>
        /// <returns>An unsafe pointer to <see cref="Void"/> type equivalent to the value of the current instance.</returns>
        public unsafe void* ToPointer() => pointer.ToPointer();

        /// <summary>
        /// Converts the numeric pointer of the current instance to its equivalent string representation.
        /// </summary>
        /// <returns>A string that contains the pointer as a decimal value.</returns>
        public override string ToString() => pointer.ToString();

        /// <summary>
        /// Converts the pointer of the current value to its equivalent string representation.
        /// </summary>
        /// <param name="format">A string that contains a numeric format specifier.</param>
        /// <returns>A string that contains the pointer formatted with the specified format.</returns>
        public string ToString(string format) => pointer.ToString(format);


        /// <summary>
        /// Returns the pointer of the current instance as a 32-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        public static explicit operator int(F_FILTER_KERNEL_T_PTR src) => src.pointer.ToInt32();

        /// <summary>
        /// Converts the specified 32-bit signed pointer to a pointer to <see cref="F_FILTER_KERNEL_T"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator F_FILTER_KERNEL_T_PTR(int src) => new F_FILTER_KERNEL_T_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a 64-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        /// <returns>64-bit signed integer representing the pointer of the current instance.</returns>
        public static explicit operator long(F_FILTER_KERNEL_T_PTR src) => src.pointer.ToInt64();

        /// <summary>
        /// Converts the specified 64-bit signed pointer to a pointer to <see cref="F_FILTER_KERNEL_T"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator F_FILTER_KERNEL_T_PTR(long src) => new F_FILTER_KERNEL_T_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a <see cref="Void"/> unsafe pointer.
        /// </summary>
        /// <param name="src">The instance to be cast to a <see cref="Void"/> type pointer.</param>
        public static unsafe explicit operator void*(F_FILTER_KERNEL_T_PTR src) => src.pointer.ToPointer();

        /// <summary>
        /// Converts the specified pointer to <see cref="Void"/> type to a pointer to <see cref="F_FILTER_KERNEL_T"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static unsafe explicit operator F_FILTER_KERNEL_T_PTR(void* src) => new F_FILTER_KERNEL_T_PTR(src);

        /// <summary>
        /// Implicitly returns the wrapped <see cref="IntPtr"/> value of the current instance.
        /// </summary>
        /// <param name="src">The instance to be cast.</param>
        /// <returns>An instance of <see cref="IntPtr"/> wrapped by the current instance.</returns>
        public static implicit operator IntPtr(F_FILTER_KERNEL_T_PTR src) => src.pointer;

        /// <summary>
        /// Implicitly converts the specified <see cref="IntPtr"/> value into an instance of <see cref="F_FILTER_KERNEL_T_PTR"/> type.
        /// </summary>
        /// <param name="src">The <see cref="IntPtr"/> value to be converted.</param>
        public static implicit operator F_FILTER_KERNEL_T_PTR(IntPtr src) => new F_FILTER_KERNEL_T_PTR(src);


        /// <summary>
        /// Allocates an instance of <see cref="F_FILTER_KERNEL_T"/> type, and then returns the leadding pointer.
        /// </summary>
        /// <returns>A new instance of <see cref="F_FILTER_KERNEL_T_PTR"/> type that refers to the alloacted memory.</returns>
        public static unsafe F_FILTER_KERNEL_T_PTR alloc(int rows, int cols)
        {
            // Starts as NULL so the catch block can call free() even if the first allocation never
            // happened.
            F_FILTER_KERNEL_T_PTR result = (F_FILTER_KERNEL_T_PTR)IntPtr.Zero;
            try
            {
                int sizeInByte = Marshal.SizeOf(typeof(F_FILTER_KERNEL_T));
                result = (F_FILTER_KERNEL_T_PTR)api.fnOAL_calloc(unchecked((SIZE_T)1), unchecked((SIZE_T)sizeInByte));
                // The header must exist before kern is dereferenced below.
                if (result.pointer == IntPtr.Zero) throw new FvException(f_err.F_ERR_NOMEMORY);

                // The kernel header lives in native memory, so it is filled through a raw pointer
                // rather than through a managed copy.
                F_FILTER_KERNEL_T* kern = (F_FILTER_KERNEL_T*)result.pointer;
                // The coefficient buffer holds rows * cols items of 8 bytes each, matching the
                // double elements the indexer reads. For rows = 3 and cols = 5 this is 15 items,
                // or 120 bytes. The product is computed in int before the cast, so very large
                // sizes wrap before reaching the allocator.
                kern->p = api.fnOAL_calloc(unchecked((SIZE_T)(rows * cols)), unchecked((SIZE_T)8));
                if (kern->p == IntPtr.Zero) throw new FvException(f_err.F_ERR_NOMEMORY);

                kern->size_x = cols;
                kern->size_y = rows;
                // A denominator of 1 leaves the coefficients unscaled until a caller changes it.
                kern->denom = 1;
                // Integer division puts the anchor at the centre for odd sizes and just past the
                // centre for even ones. For cols = 5 the anchor is 2; for cols = 4 it is also 2.
                kern->anchor_x = cols / 2;
                kern->anchor_y = rows / 2;

                return result;
            }
            catch(Exception)
            {
                // Any exception, including the out-of-memory one thrown above, ends here. free()
                // does nothing on a NULL pointer, so this is harmless when the header allocation
                // itself failed. When it runs, it releases whatever was already allocated.
                result.free();
                // Failure is reported only as a NULL result, never as an exception, so callers
                // must compare the result with Zero.
                return (F_FILTER_KERNEL_T_PTR)IntPtr.Zero;
            }
        }


        /// <summary>
        /// Releases the memory pointed to by the current pointer, and then resets the pointer wrapping a NULL.
        /// </summary>
        private unsafe void free()
        {
            // A NULL wrapper makes free, and therefore Dispose, a no-op. This is what lets Dispose
            // be called more than once on the same variable.
            if (pointer != IntPtr.Zero)
            {
                F_FILTER_KERNEL_T* ptr = (F_FILTER_KERNEL_T*)pointer;
                // The inner buffer is released first because its address is read from the header,
                // and the header becomes unreadable once it is freed.
                if (ptr->p != IntPtr.Zero)
                {
                    api.fnOAL_free(ptr->p);
                    // The inner pointer is cleared before the header is freed so the header never
                    // holds a dangling address while it is still reachable.
                    ptr->p = IntPtr.Zero;
                }

                api.fnOAL_free(pointer);
                // reset clears only this copy of the struct. Other copies of the same value still
                // hold the freed address, because the struct is copied by value.
                reset();
            }
        }

        /// <summary>
        /// Resets the current instance wrapping a NULL pointer.
        /// </summary>
        private void reset()
        {
            pointer = IntPtr.Zero;
        }



        /// <summary>
        /// Gets or sets the value of <see cref="double"/> type at the specified row and column of the kernel.
        /// </summary>
        /// <param name="r">The row index.</param>
        /// <param name="c">The column index.</param>
        /// <returns>The value at the specified position.</returns>
        public unsafe double this[int r, int c]
        {
            // The elements are stored row-major with size_x columns. For size_x = 5, element [1,
            // 2] is at offset 1 * 5 + 2 = 7. No bounds check is made, so r and c must lie inside
            // the allocated rows and cols.
            get => ((double*)p)[r * size_x + c];
            set => ((double*)p)[r * size_x + c] = value;
        }

        /// <summary>
        /// An instance wrapping a NULL pointer.
        /// </summary>
        public static readonly F_FILTER_KERNEL_T_PTR Zero = (F_FILTER_KERNEL_T_PTR)IntPtr.Zero;

    }


    public struct F_MODELVIEW_PTR : IDisposable
    {
        private IntPtr pointer;

        /// <summary>
        /// Returns the size required by a <see cref="F_MODELVIEW_PTR"/>.
        /// </summary>
        public static int Size => IntPtr.Size;


        /// <summary>
        /// Returns the size of a single value on the memory block pointed to by a <see cref="F_MODELVIEW_PTR"/>.
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(F_MODELVIEW));


        /// <summary>
        /// Initializes a new instance of the <see cref="F_MODELVIEW_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_MODELVIEW_PTR"/>.</param>
        public F_MODELVIEW_PTR(int ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F_MODELVIEW_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_MODELVIEW_PTR"/>.</param>
        public F_MODELVIEW_PTR(long ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F_MODELVIEW_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_MODELVIEW_PTR"/>.</param>
        public F_MODELVIEW_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }       

        /// <summary>
        /// Initializes a new instance of the <see cref="T:F_MODELVIEW_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="F_MODELVIEW_PTR"/>.</param>
        public unsafe F_MODELVIEW_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }


        /// <summary>
        /// Releases unmanaged resources used by the current instance.
        /// After this function calleD, all value and members of pointed to by the current instance are undefined.
        /// </summary>
        public void Dispose()
        {
            free();
        }


        /// <summary>
        /// Returns a value indicating whether the specified <see cref="Object"/> is logically equivalent to the current instance.
        /// </summary>
        /// <param name="src">The value to be compared to the current instance.</param>
        /// <returns>
        /// <para><see langword="true"/> if the specified <see cref="Object"/> is an <see cref="F_MODELVIEW_PTR"/> type pointing to the same address as the current instance; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public override bool Equals(object src)
        {
            if (ReferenceEquals(src, null))
                return false;
            else if (!(src is F_MODELVIEW_PTR))
                return false;
            else
                return pointer == ((F_MODELVIEW_PTR)src).pointer;
        }

        /// <summary>
        /// Returns the hash code for the current instance, that equals 0.
        /// </summary>
        /// <returns>Returns the hash code for the current instance, that equals 0.</returns>
        public override int GetHashCode()
        {
            // 本来はこのような実装ではうまく働きませんが、
            // このヘルパークラスではこのような実装しかできないため妥協します。
            // ハッシュコードを使う必要はなさそうだったことだし…

            return 0;
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="F_MODELVIEW_PTR"/> type are equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="F_MODELVIEW_PTR"/> type are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(F_MODELVIEW_PTR ope1, F_MODELVIEW_PTR ope2)
        {
            // Boxing makes this branch unreachable, so equality is always decided by the address
            // comparison in Equals.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            else
                return ope1.Equals(ope2);
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="F_MODELVIEW_PTR"/> type are not equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="F_MODELVIEW_PTR"/> type are not equal, that point to a different address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(F_MODELVIEW_PTR ope1, F_MODELVIEW_PTR ope2)
        {
            return !(ope1 == ope2);
        }



        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(F_MODELVIEW_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(F_MODELVIEW_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }


        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(IntPtr ope1, F_MODELVIEW_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(IntPtr ope1, F_MODELVIEW_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }


        /// <summary>
        /// Converts the pointer of the current instance to a 32-bit signed integer pointer.
        /// </summary>
        /// <returns>A 32-bit signed pointer equivalent to the value of the current instance.</returns>
        public int ToInt32() => pointer.ToInt32();

        /// <summary>
        /// Converts the pointer of the current instance to a 64-bit signed integer pointer.
        /// </summary>
        /// <returns>A 64-bit signed pointer equivalent to the value of the current instance.</returns>
        public long ToInt64() => pointer.ToInt64();

        /// <summary>
        /// Returns the pointer of the current instance.
        /// </summary>
        /// <returns>An unsafe pointer to <see cref="Void"/> type equivalent to the value of the current instance.</returns>
        public unsafe void* ToPointer() => pointer.ToPointer();

        /// <summary>
        /// Converts the numeric pointer of the current instance to its equivalent string representation.
        /// </summary>
        /// <returns>A string that contains the pointer as a decimal value.</returns>
        public override string ToString() => pointer.ToString();

        /// <summary>
        /// Converts the pointer of the current value to its equivalent string representation.
        /// </summary>
        /// <param name="format">A string that contains a numeric format specifier.</param>
        /// <returns>A string that contains the pointer formatted with the specified format.</returns>
        public string ToString(string format) => pointer.ToString(format);


        /// <summary>
        /// Returns the pointer of the current instance as a 32-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        public static explicit operator int(F_MODELVIEW_PTR src) => src.pointer.ToInt32();

        /// <summary>
        /// Converts the specified 32-bit signed pointer to a pointer to <see cref="F_MODELVIEW"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator F_MODELVIEW_PTR(int src) => new F_MODELVIEW_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a 64-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        /// <returns>64-bit signed integer representing the pointer of the current instance.</returns>
        public static explicit operator long(F_MODELVIEW_PTR src) => src.pointer.ToInt64();

        /// <summary>
        /// Converts the specified 64-bit signed pointer to a pointer to <see cref="F_MODELVIEW"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator F_MODELVIEW_PTR(long src) => new F_MODELVIEW_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a <see cref="Void"/> unsafe pointer.
        /// </summary>
        /// <param name="src">The instance to be cast to a <see cref="Void"/> type pointer.</param>
        public static unsafe explicit operator void*(F_MODELVIEW_PTR src) => src.pointer.ToPointer();

        /// <summary>
        /// Converts the specified pointer to <see cref="Void"/> type to a pointer to <see cref="F_MODELVIEW"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static unsafe explicit operator F_MODELVIEW_PTR(void* src) => new F_MODELVIEW_PTR(src);

        /// <summary>
        /// Implicitly returns the wrapped <see cref="IntPtr"/> value of the current instance.
        /// </summary>
        /// <param name="src">The instance to be cast.</param>
        /// <returns>An instance of <see cref="IntPtr"/> wrapped by the current instance.</returns>
        public static implicit operator IntPtr(F_MODELVIEW_PTR src) => src.pointer;

        /// <summary>
        /// Implicitly converts the specified <see cref="IntPtr"/> value into an instance of <see cref="F_MODELVIEW_PTR"/> type.
        /// </summary>
        /// <param name="src">The <see cref="IntPtr"/> value to be converted.</param>
        public static implicit operator F_MODELVIEW_PTR(IntPtr src) => new F_MODELVIEW_PTR(src);


#region Static methods

        /// <summary>
        /// Allocates an instance of <see cref="F_MODELVIEW"/> type, and then returns the leadding pointer.
        /// </summary>
        /// <returns>A new instance of <see cref="F_MODELVIEW_PTR"/> type that refers to the alloacted memory.</returns>
        public static F_MODELVIEW_PTR alloc()
        {
            // The block comes from fnFIE_modelview_alloc_param, so it must be released through the
            // matching fnFIE_modelview_free_param, never through fnOAL_free.
            return api.fnFIE_modelview_alloc_param();
        }


        /// <summary>
        /// Releases the memory pointed to by the current pointer, and then resets the pointer wrapping a NULL.
        /// </summary>
        private void free()
        {
            // A NULL wrapper is skipped, so Dispose on Zero or on an already freed instance does
            // nothing.
            if (pointer != IntPtr.Zero)
            {
                // The wrapper is passed by value here and converts implicitly to the native
                // pointer before being released.
                api.fnFIE_modelview_free_param(this);
                // Only this copy is reset to NULL; copies made earlier keep the old address.
                reset();
            }
        }
#endregion





        /// <summary>
        /// Resets the current instance wrapping a NULL pointer.
        /// </summary>
        private void reset()
        {
            // Only the field is cleared; the release itself happens in free.
            pointer = IntPtr.Zero;
        }

        /// <summary>
        /// Returns a new pointer that points the address advanced by the number of instances specified by <paramref name="index"/> forward from the current instance.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="F_MODELVIEW"/> to be advanced.</param>
        /// <returns>An instance of <see cref="F_MODELVIEW_PTR"/> that refers the address advanced by the specified number forwarded from the current instance.</returns>
        public unsafe F_MODELVIEW_PTR at(int index)
        {
            // The step is one F_MODELVIEW per index, and no range check is made.
            return new F_MODELVIEW_PTR((F_MODELVIEW*)this.pointer + index);
        }

        /// <summary>
        /// Returns a pointer to <see cref="F_MODELVIEW"/> type that points the address advanced by the number of instances specified by <paramref name="index"/> forward from the current instance.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="F_MODELVIEW"/> to be advanced.</param>
        /// <returns>An unsafe pointer to <see cref="F_MODELVIEW"/> type that refers the address advanced by the specified number forwarded from the current instance.</returns>
        public unsafe F_MODELVIEW* pt(int index)
        {
            return (F_MODELVIEW*)this.pointer + index;
        }

        /// <summary>
        /// Gets or sets the value of <see cref="F_MODELVIEW"/> type that the current instance points to.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="F_MODELVIEW"/> to be shifted from the currently pointing value.</param>
        /// <returns>The value that the pointer points to.</returns>
        public unsafe F_MODELVIEW this[int index]
        {
            // The value is copied out, so native memory changes only through the setter.
            get => ((F_MODELVIEW*)this.pointer)[index];
            set => ((F_MODELVIEW*)this.pointer)[index] = value;
        }

        /// <summary>
        /// An instance wrapping a NULL pointer.
        /// </summary>
        public static readonly F_MODELVIEW_PTR Zero = (F_MODELVIEW_PTR)IntPtr.Zero;
    }




    /// <summary>
    /// Provides a type that wraps an unsafe pointer to <see cref="BOX_T"/>.
    /// </summary>
    public struct BOX_T_PTR : IDisposable, IFvPtrIndexer<BOX_T>
    {
        private IntPtr pointer;

        /// <summary>
        /// Returns the size required by a <see cref="BOX_T_PTR"/>.
        /// </summary>
        public static int Size => IntPtr.Size;

        /// <summary>
        /// Returns the size of a single value on the memory block pointed to by a <see cref="BOX_T_PTR"/>.
        /// </summary>
        public static int SizeOfItem => Marshal.SizeOf(typeof(BOX_T));


        /// <summary>
        /// Initializes a new instance of the <see cref="BOX_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="BOX_T_PTR"/>.</param>
        public BOX_T_PTR(int ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOX_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="BOX_T_PTR"/>.</param>
        public BOX_T_PTR(long ptr)
        {
            pointer = new IntPtr(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOX_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="BOX_T_PTR"/>.</param>
        public BOX_T_PTR(IntPtr ptr)
        {
            pointer = ptr;
        }       

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BOX_T_PTR"/> type wrapping the specified pointer.
        /// </summary>
        /// <param name="ptr">The pointer to be wrapped by the new instance of <see cref="BOX_T_PTR"/>.</param>
        public unsafe BOX_T_PTR(void* ptr)
        {
            pointer = new IntPtr(ptr);
        }


        /// <summary>
        /// Releases unmanaged resources used by the current instance.
        /// After this function calleD, all value and members of pointed to by the current instance are undefined.
        /// </summary>
        public void Dispose()
        {
            free();
        }


        /// <summary>
        /// Returns a value indicating whether the specified <see cref="Object"/> is logically equivalent to the current instance.
        /// </summary>
        /// <param name="src">The value to be compared to the current instance.</param>
        /// <returns>
        /// <para><see langword="true"/> if the specified <see cref="Object"/> is an <see cref="BOX_T_PTR"/> type pointing to the same address as the current instance; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public override bool Equals(object src)
        {
            // Equality depends only on the wrapped address, not on the pointed-to contents.
            if (ReferenceEquals(src, null))
                return false;
            else if (!(src is BOX_T_PTR))
                return false;
            else
                return pointer == ((BOX_T_PTR)src).pointer;
        }

        /// <summary>
        /// Returns the hash code for the current instance, that equals 0.
        /// </summary>
        /// <returns>Returns the hash code for the current instance, that equals 0.</returns>
        public override int GetHashCode()
        {
            // 本来はこのような実装ではうまく働きませんが、
            // このヘルパークラスではこのような実装しかできないため妥協します。
            // ハッシュコードを使う必要はなさそうだったことだし…

            return 0;
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="BOX_T_PTR"/> type are equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="BOX_T_PTR"/> type are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(BOX_T_PTR ope1, BOX_T_PTR ope2)
        {
            // Boxing makes this branch unreachable, so equality is always decided by the address
            // comparison in Equals.
            if (ReferenceEquals(ope1, null))
                return ReferenceEquals(ope2, null);
            else
                return ope1.Equals(ope2);
        }

        /// <summary>
        /// Determines wheter two specified instances of <see cref="BOX_T_PTR"/> type are not equal.
        /// </summary>
        /// <param name="ope1">The first instance to be compared.</param>
        /// <param name="ope2">The second instance to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances of <see cref="BOX_T_PTR"/> type are not equal, that point to a different address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(BOX_T_PTR ope1, BOX_T_PTR ope2)
        {
            return !(ope1 == ope2);
        }



        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(BOX_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer == ope2;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(BOX_T_PTR ope1, IntPtr ope2)
        {
            return ope1.pointer != ope2;
        }


        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> are equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are equal, that point to the same address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator ==(IntPtr ope1, BOX_T_PTR ope2)
        {
            return ope1 == ope2.pointer;
        }

        /// <summary>
        /// Determines wheter two specified <see cref="IntPtr"/> value are not equal.
        /// </summary>
        /// <param name="ope1">The first value to be compared.</param>
        /// <param name="ope2">The second value to be compared.</param>
        /// <returns>
        /// <para><see langword="true"/> if two instances are not equal, that point to a different memory address; otherwise, <see langword="false"/>.</para>
        /// </returns>
        public static bool operator !=(IntPtr ope1, BOX_T_PTR ope2)
        {
            return ope1 != ope2.pointer;
        }


        /// <summary>
        /// Converts the pointer of the current instance to a 32-bit signed integer pointer.
        /// </summary>
        /// <returns>A 32-bit signed pointer equivalent to the value of the current instance.</returns>
        public int ToInt32() => pointer.ToInt32();

        /// <summary>
        /// Converts the pointer of the current instance to a 64-bit signed integer pointer.
        /// </summary>
        /// <returns>A 64-bit signed pointer equivalent to the value of the current instance.</returns>
        public long ToInt64() => pointer.ToInt64();

        /// <summary>
        /// Returns the pointer of the current instance.
        /// </summary>
        /// <returns>An unsafe pointer to <see cref="Void"/> type equivalent to the value of the current instance.</returns>
        public unsafe void* ToPointer() => pointer.ToPointer();

        /// <summary>
        /// Converts the numeric pointer of the current instance to its equivalent string representation.
        /// </summary>
        /// <returns>A string that contains the pointer as a decimal value.</returns>
        public override string ToString() => pointer.ToString();

        /// <summary>
        /// Converts the pointer of the current value to its equivalent string representation.
        /// </summary>
        /// <param name="format">A string that contains a numeric format specifier.</param>
        /// <returns>A string that contains the pointer formatted with the specified format.</returns>
        public string ToString(string format) => pointer.ToString(format);


        /// <summary>
        /// Returns the pointer of the current instance as a 32-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        public static explicit operator int(BOX_T_PTR src) => src.pointer.ToInt32();

        /// <summary>
        /// Converts the specified 32-bit signed pointer to a pointer to <see cref="BOX_T"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator BOX_T_PTR(int src) => new BOX_T_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a 64-bit signed integer.
        /// </summary>
        /// <param name="src">The instance to be cast to an integer.</param>
        /// <returns>64-bit signed integer representing the pointer of the current instance.</returns>
        public static explicit operator long(BOX_T_PTR src) => src.pointer.ToInt64();

        /// <summary>
        /// Converts the specified 64-bit signed pointer to a pointer to <see cref="BOX_T"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static explicit operator BOX_T_PTR(long src) => new BOX_T_PTR(src);

        /// <summary>
        /// Returns the pointer of the current instance as a <see cref="Void"/> unsafe pointer.
        /// </summary>
        /// <param name="src">The instance to be cast to a <see cref="Void"/> type pointer.</param>
        public static unsafe explicit operator void*(BOX_T_PTR src) => src.pointer.ToPointer();

        /// <summary>
        /// Converts the specified pointer to <see cref="Void"/> type to a pointer to <see cref="BOX_T"/> type.
        /// </summary>
        /// <param name="src">The pointer to be converted.</param>
        public static unsafe explicit operator BOX_T_PTR(void* src) => new BOX_T_PTR(src);

        /// <summary>
        /// Implicitly returns the wrapped <see cref="IntPtr"/> value of the current instance.
        /// </summary>
        /// <param name="src">The instance to be cast.</param>
        /// <returns>An instance of <see cref="IntPtr"/> wrapped by the current instance.</returns>
        public static implicit operator IntPtr(BOX_T_PTR src) => src.pointer;

        /// <summary>
        /// Implicitly converts the specified <see cref="IntPtr"/> value into an instance of <see cref="BOX_T_PTR"/> type.
        /// </summary>
        /// <param name="src">The <see cref="IntPtr"/> value to be converted.</param>
        public static implicit operator BOX_T_PTR(IntPtr src) => new BOX_T_PTR(src);



        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 32-bit integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator +(BOX_T_PTR src, int value) => new BOX_T_PTR((BOX_T*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 32-bit unsigned integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator +(BOX_T_PTR src, uint value) => new BOX_T_PTR((BOX_T*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 64-bit integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator +(BOX_T_PTR src, long value) => new BOX_T_PTR((BOX_T*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The 64-bit unsigned integer to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator +(BOX_T_PTR src, ulong value) => new BOX_T_PTR((BOX_T*)src.pointer + value);

        /// <summary>
        /// Increments the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be incremented.</param>
        /// <param name="value">The <see cref="SIZE_T"/> value to increment <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is incremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator +(BOX_T_PTR src, SIZE_T value) => new BOX_T_PTR((BOX_T*)src.pointer + (int)value);

        /// <summary>
        /// Decrements the specified <see cref="BOX_T_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="BOX_T_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 32-bit integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator -(BOX_T_PTR src, int value) => new BOX_T_PTR((BOX_T*)src.pointer - value);

        /// <summary>
        /// Decrements the specified <see cref="BOX_T_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="BOX_T_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 32-bit unsigned integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator -(BOX_T_PTR src, uint value) => new BOX_T_PTR((BOX_T*)src.pointer - value);

        /// <summary>
        /// Decrements the specified <see cref="BOX_T_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="BOX_T_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 64-bit integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator -(BOX_T_PTR src, long value) => new BOX_T_PTR((BOX_T*)src.pointer - value);

        /// <summary>
        /// Decrements the specified <see cref="BOX_T_PTR"/> pointer.
        /// </summary>
        /// <param name="src">The <see cref="BOX_T_PTR"/> pointer to be decremented.</param>
        /// <param name="value">The 64-bit unsigned integer to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator -(BOX_T_PTR src, ulong value) => new BOX_T_PTR((BOX_T*)src.pointer - value);

        /// <summary>
        /// Decrements the specified pointer.
        /// </summary>
        /// <param name="src">The pointer to be decremented.</param>
        /// <param name="value">The <see cref="SIZE_T"/> value to decrement <paramref name="src"/> pointer.</param>
        /// <returns>An <see cref="BOX_T_PTR"/> that value is decremented by this operator.</returns>
        public static unsafe BOX_T_PTR operator -(BOX_T_PTR src, SIZE_T value) => new BOX_T_PTR((BOX_T*)src.pointer - (int)value);

#region Static methods

        /// <summary>
        /// Allocates necessary memory as an array of specified number, and then returns the leading pointer.
        /// </summary>
        /// <param name="_num">The number of instances of <see cref="BOX_T"/> to be allocated.</param>
        /// <returns>A new instance of <see cref="BOX_T_PTR"/> that refers to the allocated memory.</returns>
        public static BOX_T_PTR alloc(int _num)
        {
            int sizeInByte = Marshal.SizeOf(typeof(BOX_T));
            // The block comes from calloc and is zero-filled. A NULL result is passed through
            // unchanged, so callers must compare it with Zero. A negative _num wraps to a large
            // unsigned count.
            IntPtr result = api.fnOAL_calloc(unchecked((SIZE_T)_num), unchecked((SIZE_T)sizeInByte));
            return (BOX_T_PTR)result;
        }
#endregion


        /// <summary>
        /// Releases the memory pointed to by the current pointer, and then resets the pointer wrapping a NULL.
        /// </summary>
        private void free()
        {
            if (pointer != IntPtr.Zero)
            {
                // The block is released with fnOAL_free, matching the fnOAL_calloc used in alloc.
                // Memory obtained from another allocator must not be wrapped and disposed here.
                api.fnOAL_free(pointer);
                // Only this copy is nulled; other copies of the struct keep the released address.
                reset();
            }
        }


        /// <summary>
        /// Resets the current instance wrapping a NULL pointer.
        /// </summary>
        private void reset()
        {
            pointer = IntPtr.Zero;
        }

        /// <summary>
        /// Returns a new pointer that points the address advanced by the number of instances specified by <paramref name="index"/> forward from the current instance.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="BOX_T"/> to be advanced.</param>
        /// <returns>An instance of <see cref="BOX_T_PTR"/> that refers the address advanced by the specified number forwarded from the current instance.</returns>
        public unsafe BOX_T_PTR at(int index)
        {
            // The step is one BOX_T per index, and no range check is made.
            return new BOX_T_PTR((BOX_T*)this.pointer + index);
        }

        /// <summary>
        /// Returns a pointer to <see cref="BOX_T"/> type that points the address advanced by the number of instances specified by <paramref name="index"/> forward from the current instance.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="BOX_T"/> to be advanced.</param>
        /// <returns>An unsafe pointer to <see cref="BOX_T"/> type that refers the address advanced by the specified number forwarded from the current instance.</returns>
        public unsafe BOX_T* pt(int index)
        {
            return (BOX_T*)this.pointer + index;
        }

        /// <summary>
        /// Gets or sets the value of <see cref="BOX_T"/> type that the current instance points to.
        /// </summary>
        /// <param name="index">The number of instances of <see cref="BOX_T"/> to be shifted from the currently pointing value.</param>
        /// <returns>The value that the pointer points to.</returns>
        public unsafe BOX_T this[int index]
        {
            // The value is copied out; changing a field of the result does not reach native memory
            // until it is assigned back.
            get => ((BOX_T*)this.pointer)[index];
            set => ((BOX_T*)this.pointer)[index] = value;
        }

        /// <summary>
        /// An instance wrapping a NULL pointer.
        /// </summary>
        public static readonly BOX_T_PTR Zero = new BOX_T_PTR(IntPtr.Zero);

    }


}
