/*
 * Four value types wrap a raw IntPtr and treat it as a typed pointer into unmanaged memory holding
 * uint, short, byte or RGBQUAD items, with the same set of members repeated for each element type.
 * A block comes from the static alloc, which passes api.fnOAL_calloc a count and the element's
 * marshalled size. It goes back through Dispose, which calls api.fnOAL_free and zeroes the held
 * address. In between, callers move through the block with the + and - operators, at, pt or the
 * indexer, all of which scale an item index by the element size and none of which check bounds.
 * Conversions to and from int, long, void* and IntPtr let these wrappers go wherever plain
 * addresses are expected.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable IDE0060 // Removeing Unused Parameters
#pragma warning disable IDE0079 // Removing Evadable Warn Suppression
#pragma warning disable IDE0130 // Namespace Folder  does not match Folder Structure
#pragma warning disable IDE0161 // File-scoped Namespace Suggestion
#pragma warning disable IDE0221


namespace braderio {
    /// <summary>
    /// Holds the address of uint items. A copy of the struct shares the same address, and Dispose
    /// clears only the field of the copy it is called on, so the block must be freed through one
    /// copy only.
    /// </summary>
    public struct UINT_PTR : IDisposable, IFvPtrIndexer<uint> {
        /// <summary>
        /// The only state is the raw address, which is IntPtr.Zero when the wrapper is empty or has
        /// been disposed.
        /// </summary>
        private IntPtr pointer;
        public static readonly UINT_PTR Zero = new(IntPtr.Zero);
        /// <summary>
        /// This is the width of the address itself, 4 or 8 bytes depending on the process, not the
        /// size of an item.
        /// </summary>
        public static int Size { get => IntPtr.Size; }
        /// <summary>
        /// This is the marshalled size of one item, 4 for uint, and alloc uses the same value.
        /// </summary>
        public static int SizeOfItem { get => Marshal.SizeOf(typeof(uint)); }
        /// <summary>
        /// On a 64-bit process IntPtr(int) sign-extends, so a negative int gives an address with
        /// the high bits set.
        /// </summary>
        public UINT_PTR( int ptr ) { pointer = new IntPtr(ptr); }
        /// <summary>
        /// On a 32-bit process IntPtr(long) throws OverflowException when the value does not fit in
        /// 32 bits.
        /// </summary>
        public UINT_PTR( long ptr ) { pointer = new IntPtr(ptr); }
        public UINT_PTR( IntPtr ptr ) { pointer = ptr; }
        public unsafe UINT_PTR( void* ptr ) { pointer = new IntPtr(ptr); }
        /// <summary>
        /// Frees the block only if this copy still holds a non-zero address, so calling Dispose
        /// twice on the same variable frees the block once.
        /// </summary>
        public void Dispose() { free(); }
        /// <summary>
        /// Null and any other type, including a boxed IntPtr, compare unequal. Two UINT_PTR values
        /// are equal when their addresses match.
        /// </summary>
        public override bool Equals( object src ) {
            if ( object.ReferenceEquals(src, null) ) {
                return false;
            }
            if ( !( src is UINT_PTR ) ) {
                return false;
            }
            return this.pointer == ( ( UINT_PTR )src ).pointer;
        }
        /// <summary>
        /// Returns 0 for every value, which stays consistent with Equals because equal addresses
        /// always give equal hashes.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }
        /// <summary>
        /// ope1 is boxed for the ReferenceEquals test, and a boxed struct is not null, so the
        /// result comes from Equals, that is, from comparing the two addresses.
        /// </summary>
        public static bool operator ==( UINT_PTR ope1, UINT_PTR ope2 ) {
            if ( object.ReferenceEquals(ope1, null) ) {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        public static bool operator !=( UINT_PTR ope1, UINT_PTR ope2 ) {
            return !( ope1 == ope2 );
        }
        /// <summary>
        /// The mixed overloads compare the address directly, so p == IntPtr.Zero tells whether p
        /// points anywhere.
        /// </summary>
        public static bool operator ==( UINT_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer == ope2;
        }
        public static bool operator !=( UINT_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer != ope2;
        }
        public static bool operator ==( IntPtr ope1, UINT_PTR ope2 ) {
            return ope1 == ope2.pointer;
        }
        public static bool operator !=( IntPtr ope1, UINT_PTR ope2 ) {
            return ope1 != ope2.pointer;
        }
        /// <summary>
        /// On a 64-bit process IntPtr.ToInt32 throws OverflowException for an address beyond the
        /// 32-bit range, while ToInt64 always fits.
        /// </summary>
        public int ToInt32() {
            return this.pointer.ToInt32();
        }
        public long ToInt64() {
            return this.pointer.ToInt64();
        }
        public unsafe void* ToPointer() {
            return this.pointer.ToPointer();
        }
        public override string ToString() {
            return this.pointer.ToString();
        }
        public string ToString( string format ) {
            return this.pointer.ToString(format);
        }
        /// <summary>
        /// Behaves like ToInt32, including the overflow on 64-bit addresses.
        /// </summary>
        public static explicit operator int( UINT_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt32();
        }
        public static explicit operator UINT_PTR( int src ) {
            return new UINT_PTR(src);
        }
        public static explicit operator long( UINT_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt64();
        }
        public static explicit operator UINT_PTR( long src ) {
            return new UINT_PTR(src);
        }
        public static unsafe explicit operator void*( UINT_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToPointer();
        }
        public static unsafe explicit operator UINT_PTR( void* src ) {
            return new UINT_PTR(src);
        }
        /// <summary>
        /// The conversion is implicit in both directions, so the wrapper can be handed to or taken
        /// from APIs that use IntPtr without a cast.
        /// </summary>
        public static implicit operator IntPtr( UINT_PTR src ) {
            return src.pointer;
        }
        public static implicit operator UINT_PTR( IntPtr src ) {
            return new UINT_PTR(src);
        }
        /// <summary>
        /// The int overload scales by hand, adding value * 4 bytes to the IntPtr. For example,
        /// address 0x1000 plus 3 gives 0x100C.
        /// </summary>
        public static unsafe UINT_PTR operator +( UINT_PTR src, int value ) {
            return new UINT_PTR(src.pointer + ( value * sizeof(uint) ));
        }
        /// <summary>
        /// The uint, long and ulong overloads use uint* arithmetic, which scales by the item size
        /// itself and reaches the same address as the int overload for the same count.
        /// </summary>
        public static unsafe UINT_PTR operator +( UINT_PTR src, uint value ) {
            return new UINT_PTR(( uint* )src.pointer + value);
        }
        public static unsafe UINT_PTR operator +( UINT_PTR src, long value ) {
            return new UINT_PTR(( uint* )src.pointer + value);
        }
        public static unsafe UINT_PTR operator +( UINT_PTR src, ulong value ) {
            return new UINT_PTR(( uint* )src.pointer + value);
        }
        /// <summary>
        /// The SIZE_T count is first cast to int and then scaled by 4, so the count must fit in an
        /// int.
        /// </summary>
        public static unsafe UINT_PTR operator +( UINT_PTR src, SIZE_T value ) {
            return new UINT_PTR(src.pointer + ( ( int )value * sizeof(uint) ));
        }
        /// <summary>
        /// Subtraction mirrors addition, so 0x100C minus 3 items gives 0x1000.
        /// </summary>
        public static unsafe UINT_PTR operator -( UINT_PTR src, int value ) {
            return new UINT_PTR(src.pointer - ( value * sizeof(uint) ));
        }
        public static unsafe UINT_PTR operator -( UINT_PTR src, uint value ) {
            return new UINT_PTR(( uint* )src.pointer - value);
        }
        public static unsafe UINT_PTR operator -( UINT_PTR src, long value ) {
            return new UINT_PTR(( uint* )src.pointer - value);
        }
        public static unsafe UINT_PTR operator -( UINT_PTR src, ulong value ) {
            return new UINT_PTR(( uint* )src.pointer - value);
        }
        public static unsafe UINT_PTR operator -( UINT_PTR src, SIZE_T value ) {
            return new UINT_PTR(src.pointer - ( ( int )value * sizeof(uint) ));
        }
        /// <summary>
        /// Requests _num items of 4 bytes each and wraps the returned address as is, so a zero
        /// result shows up as a value equal to Zero. The caller owns the block and releases it with
        /// Dispose.
        /// </summary>
        public static UINT_PTR alloc( int _num ) {
            int siz = Marshal.SizeOf(typeof(uint));
            IntPtr ptr = api.fnOAL_calloc(( SIZE_T )_num, ( SIZE_T )siz);
            return ( UINT_PTR )ptr;
        }
        /// <summary>
        /// Resetting after the free keeps a later Dispose on the same variable from passing the
        /// address to fnOAL_free again.
        /// </summary>
        private void free() {
            if ( this.pointer != IntPtr.Zero ) {
                api.fnOAL_free(this.pointer);
                this.reset();
            }
        }
        private void reset() {
            this.pointer = IntPtr.Zero;
        }
        /// <summary>
        /// Returns a new wrapper index items further on over the same memory. For example, at(2) on
        /// 0x1000 gives 0x1008.
        /// </summary>
        public unsafe UINT_PTR at( int index ) {
            return new UINT_PTR(this.pointer + index * sizeof(uint));
        }
        /// <summary>
        /// Gives a raw pointer to item index, for passing to native code or for reading and writing
        /// in place.
        /// </summary>
        public unsafe uint* pt( int index ) {
            return ( uint* )( this.pointer + index * sizeof(uint) );
        }
        /// <summary>
        /// Reads or writes item index with no bounds check, so index must lie inside the allocated
        /// block, and a negative index reaches memory before the start.
        /// </summary>
        public unsafe uint this[int index] {
            get => *( ( uint* )this.pointer + index );
            set => *( ( uint* )this.pointer + index ) = value;
        }
    }

    /// <summary>
    /// Has the same members and rules as UINT_PTR, with 2-byte short items.
    /// </summary>
    public struct SHORT_PTR : IDisposable, IFvPtrIndexer<short> {
        private IntPtr pointer;
        public static readonly SHORT_PTR Zero = new(IntPtr.Zero);
        public static int Size { get => IntPtr.Size; }
        /// <summary>
        /// The size is 2 for short, so alloc(10) asks for 10 items of 2 bytes.
        /// </summary>
        public static int SizeOfItem { get => Marshal.SizeOf(typeof(short)); }
        public SHORT_PTR( int ptr ) { pointer = new IntPtr(ptr); }
        public SHORT_PTR( long ptr ) { pointer = new IntPtr(ptr); }
        public SHORT_PTR( IntPtr ptr ) { pointer = ptr; }
        public unsafe SHORT_PTR( void* ptr ) { pointer = new IntPtr(ptr); }
        public void Dispose() { free(); }
        public override bool Equals( object src ) {
            if ( object.ReferenceEquals(src, null) ) {
                return false;
            }
            if ( !( src is SHORT_PTR ) ) {
                return false;
            }
            return this.pointer == ( ( SHORT_PTR )src ).pointer;
        }
        /// <summary>
        /// The hash is constant for all values, matching Equals, which looks only at the address.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }
        /// <summary>
        /// Equality of two SHORT_PTR values reduces to Equals, which compares their addresses.
        /// </summary>
        public static bool operator ==( SHORT_PTR ope1, SHORT_PTR ope2 ) {
            if ( object.ReferenceEquals(ope1, null) ) {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        public static bool operator !=( SHORT_PTR ope1, SHORT_PTR ope2 ) {
            return !( ope1 == ope2 );
        }
        public static bool operator ==( SHORT_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer == ope2;
        }
        public static bool operator !=( SHORT_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer != ope2;
        }
        public static bool operator ==( IntPtr ope1, SHORT_PTR ope2 ) {
            return ope1 == ope2.pointer;
        }
        public static bool operator !=( IntPtr ope1, SHORT_PTR ope2 ) {
            return ope1 != ope2.pointer;
        }
        /// <summary>
        /// Throws OverflowException on a 64-bit process when the address does not fit in an int.
        /// </summary>
        public int ToInt32() {
            return this.pointer.ToInt32();
        }
        public long ToInt64() {
            return this.pointer.ToInt64();
        }
        public unsafe void* ToPointer() {
            return this.pointer.ToPointer();
        }
        public override string ToString() {
            return this.pointer.ToString();
        }
        public string ToString( string format ) {
            return this.pointer.ToString(format);
        }
        public static explicit operator int( SHORT_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt32();
        }
        public static explicit operator SHORT_PTR( int src ) {
            return new SHORT_PTR(src);
        }
        public static explicit operator long( SHORT_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt64();
        }
        public static explicit operator SHORT_PTR( long src ) {
            return new SHORT_PTR(src);
        }
        public static unsafe explicit operator void*( SHORT_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToPointer();
        }
        public static unsafe explicit operator SHORT_PTR( void* src ) {
            return new SHORT_PTR(src);
        }
        public static implicit operator IntPtr( SHORT_PTR src ) {
            return src.pointer;
        }
        public static implicit operator SHORT_PTR( IntPtr src ) {
            return new SHORT_PTR(src);
        }
        /// <summary>
        /// Offsets count items, not bytes. For example, 0x2000 plus 3 gives 0x2006, and the
        /// pointer-arithmetic overloads below reach the same address.
        /// </summary>
        public static unsafe SHORT_PTR operator +( SHORT_PTR src, int value ) {
            return new SHORT_PTR(src.pointer + ( value * sizeof(short) ));
        }
        public static unsafe SHORT_PTR operator +( SHORT_PTR src, uint value ) {
            return new SHORT_PTR(( short* )src.pointer + value);
        }
        public static unsafe SHORT_PTR operator +( SHORT_PTR src, long value ) {
            return new SHORT_PTR(( short* )src.pointer + value);
        }
        public static unsafe SHORT_PTR operator +( SHORT_PTR src, ulong value ) {
            return new SHORT_PTR(( short* )src.pointer + value);
        }
        /// <summary>
        /// The SIZE_T count goes through an int cast before being doubled into a byte offset.
        /// </summary>
        public static unsafe SHORT_PTR operator +( SHORT_PTR src, SIZE_T value ) {
            return new SHORT_PTR(src.pointer + ( ( int )value * sizeof(short) ));
        }
        /// <summary>
        /// 0x2006 minus 3 items lands back on 0x2000.
        /// </summary>
        public static unsafe SHORT_PTR operator -( SHORT_PTR src, int value ) {
            return new SHORT_PTR(src.pointer - ( value * sizeof(short) ));
        }
        public static unsafe SHORT_PTR operator -( SHORT_PTR src, uint value ) {
            return new SHORT_PTR(( short* )src.pointer - value);
        }
        public static unsafe SHORT_PTR operator -( SHORT_PTR src, long value ) {
            return new SHORT_PTR(( short* )src.pointer - value);
        }
        public static unsafe SHORT_PTR operator -( SHORT_PTR src, ulong value ) {
            return new SHORT_PTR(( short* )src.pointer - value);
        }
        public static unsafe SHORT_PTR operator -( SHORT_PTR src, SIZE_T value ) {
            return new SHORT_PTR(src.pointer - ( ( int )value * sizeof(short) ));
        }
        /// <summary>
        /// Asks fnOAL_calloc for _num items of 2 bytes and wraps the address it returns; the caller
        /// owns the block until Dispose.
        /// </summary>
        public static SHORT_PTR alloc( int _num ) {
            int siz = Marshal.SizeOf(typeof(short));
            IntPtr ptr = api.fnOAL_calloc(( SIZE_T )_num, ( SIZE_T )siz);
            return ( SHORT_PTR )ptr;
        }
        /// <summary>
        /// Releases only a non-zero address and then clears it, so repeated calls on one variable
        /// are harmless.
        /// </summary>
        private void free() {
            if ( this.pointer != IntPtr.Zero ) {
                api.fnOAL_free(this.pointer);
                this.reset();
            }
        }
        private void reset() {
            this.pointer = IntPtr.Zero;
        }
        /// <summary>
        /// For example, at(4) on 0x2000 gives a wrapper at 0x2008 over the same memory.
        /// </summary>
        public unsafe SHORT_PTR at( int index ) {
            return new SHORT_PTR(this.pointer + index * sizeof(short));
        }
        public unsafe short* pt( int index ) {
            return ( short* )( this.pointer + index * sizeof(short) );
        }
        /// <summary>
        /// Element access goes through short* with no bounds check, and index counts shorts, not
        /// bytes.
        /// </summary>
        public unsafe short this[int index] {
            get => *( ( short* )this.pointer + index );
            set => *( ( short* )this.pointer + index ) = value;
        }
    }

    /// <summary>
    /// Wraps a byte pointer. Its element size is 1, so item offsets and byte offsets are the same
    /// number, and it also adds a conversion to string.
    /// </summary>
    public struct UCHAR_PTR : IDisposable, IFvPtrIndexer<byte> {
        private IntPtr pointer;
        public static readonly UCHAR_PTR Zero = new(IntPtr.Zero);
        public static int Size { get => IntPtr.Size; }
        /// <summary>
        /// The size is 1 for byte.
        /// </summary>
        public static int SizeOfItem { get => Marshal.SizeOf(typeof(byte)); }
        public UCHAR_PTR( int ptr ) { pointer = new IntPtr(ptr); }
        public UCHAR_PTR( long ptr ) { pointer = new IntPtr(ptr); }
        public UCHAR_PTR( IntPtr ptr ) { pointer = ptr; }
        public unsafe UCHAR_PTR( void* ptr ) { pointer = new IntPtr(ptr); }
        public void Dispose() { free(); }
        public override bool Equals( object src ) {
            if ( object.ReferenceEquals(src, null) ) {
                return false;
            }
            if ( !( src is UCHAR_PTR ) ) {
                return false;
            }
            // Two UCHAR_PTR values are equal only when they hold the same address, not when the
            // bytes they point to match.
            return this.pointer == ( ( UCHAR_PTR )src ).pointer;
        }
        public override int GetHashCode() {
            return 0;
        }
        public static bool operator ==( UCHAR_PTR ope1, UCHAR_PTR ope2 ) {
            if ( object.ReferenceEquals(ope1, null) ) {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        public static bool operator !=( UCHAR_PTR ope1, UCHAR_PTR ope2 ) {
            return !( ope1 == ope2 );
        }
        public static bool operator ==( UCHAR_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer == ope2;
        }
        public static bool operator !=( UCHAR_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer != ope2;
        }
        public static bool operator ==( IntPtr ope1, UCHAR_PTR ope2 ) {
            return ope1 == ope2.pointer;
        }
        public static bool operator !=( IntPtr ope1, UCHAR_PTR ope2 ) {
            return ope1 != ope2.pointer;
        }
        public int ToInt32() {
            return this.pointer.ToInt32();
        }
        public long ToInt64() {
            return this.pointer.ToInt64();
        }
        public unsafe void* ToPointer() {
            return this.pointer.ToPointer();
        }
        public override string ToString() {
            return this.pointer.ToString();
        }
        public string ToString( string format ) {
            return this.pointer.ToString(format);
        }
        public static explicit operator int( UCHAR_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt32();
        }
        public static explicit operator UCHAR_PTR( int src ) {
            return new UCHAR_PTR(src);
        }
        public static explicit operator long( UCHAR_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt64();
        }
        public static explicit operator UCHAR_PTR( long src ) {
            return new UCHAR_PTR(src);
        }
        public static unsafe explicit operator void*( UCHAR_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToPointer();
        }
        public static unsafe explicit operator UCHAR_PTR( void* src ) {
            return new UCHAR_PTR(src);
        }
        public static implicit operator IntPtr( UCHAR_PTR src ) {
            return src.pointer;
        }
        public static implicit operator UCHAR_PTR( IntPtr src ) {
            return new UCHAR_PTR(src);
        }
        /// <summary>
        /// Reads bytes from the held address up to the first zero byte and builds a string from
        /// them, so the memory must contain a zero byte before the end of the block.
        /// </summary>
        public static unsafe explicit operator string( UCHAR_PTR src ) {
            return new string((sbyte*)(void*)src);
        }
        /// <summary>
        /// With 1-byte items, 0x3000 plus 5 gives 0x3005.
        /// </summary>
        public static unsafe UCHAR_PTR operator +( UCHAR_PTR src, int value ) {
            return new UCHAR_PTR(src.pointer + ( value * sizeof(byte) ));
        }
        /// <summary>
        /// Unlike the other wrappers, this uint overload casts to int and adds to the IntPtr
        /// instead of using byte* arithmetic, so the count must fit in an int.
        /// </summary>
        public static unsafe UCHAR_PTR operator +( UCHAR_PTR src, uint value ) {
            return new UCHAR_PTR(src.pointer + ( ( int )value * sizeof(byte) ));
        }
        /// <summary>
        /// The long and ulong offsets use byte* arithmetic, which moves one byte per unit.
        /// </summary>
        public static unsafe UCHAR_PTR operator +( UCHAR_PTR src, long value ) {
            return new UCHAR_PTR(( byte* )src.pointer + value);
        }
        public static unsafe UCHAR_PTR operator +( UCHAR_PTR src, ulong value ) {
            return new UCHAR_PTR(( byte* )src.pointer + value);
        }
        public static unsafe UCHAR_PTR operator +( UCHAR_PTR src, SIZE_T value ) {
            return new UCHAR_PTR(src.pointer + ( ( int )value * sizeof(byte) ));
        }
        public static unsafe UCHAR_PTR operator -( UCHAR_PTR src, int value ) {
            return new UCHAR_PTR(src.pointer - ( value * sizeof(byte) ));
        }
        /// <summary>
        /// Subtracting a uint also goes through an int cast.
        /// </summary>
        public static unsafe UCHAR_PTR operator -( UCHAR_PTR src, uint value ) {
            return new UCHAR_PTR(src.pointer - ( ( int )value * sizeof(byte) ));
        }
        public static unsafe UCHAR_PTR operator -( UCHAR_PTR src, long value ) {
            return new UCHAR_PTR(( byte* )src.pointer - value);
        }
        public static unsafe UCHAR_PTR operator -( UCHAR_PTR src, ulong value ) {
            return new UCHAR_PTR(( byte* )src.pointer - value);
        }
        public static unsafe UCHAR_PTR operator -( UCHAR_PTR src, SIZE_T value ) {
            return new UCHAR_PTR(src.pointer - ( ( int )value * sizeof(byte) ));
        }
        /// <summary>
        /// Here _num is a byte count, since each item is one byte.
        /// </summary>
        public static UCHAR_PTR alloc( int _num ) {
            int siz = Marshal.SizeOf(typeof(byte));
            IntPtr ptr = api.fnOAL_calloc(( SIZE_T )_num, ( SIZE_T )siz);
            return ( UCHAR_PTR )ptr;
        }
        private void free() {
            if ( this.pointer != IntPtr.Zero ) {
                api.fnOAL_free(this.pointer);
                this.reset();
            }
        }
        private void reset() {
            this.pointer = IntPtr.Zero;
        }
        /// <summary>
        /// at(index) moves index bytes from the held address.
        /// </summary>
        public unsafe UCHAR_PTR at( int index ) {
            return new UCHAR_PTR(this.pointer + index * sizeof(byte));
        }
        public unsafe byte* pt( int index ) {
            return ( byte* )( this.pointer + index * sizeof(byte) );
        }
        /// <summary>
        /// Gives single-byte access with no bounds check, so index must stay inside the block.
        /// </summary>
        public unsafe byte this[int index] {
            get => *( ( byte* )this.pointer + index );
            set => *( ( byte* )this.pointer + index ) = value;
        }
    }

    /// <summary>
    /// Points to RGBQUAD items. Pointer offsets are scaled by sizeof(RGBQUAD), while alloc sizes
    /// items with Marshal.SizeOf, and the two sizes must match for indexing to stay within a block
    /// from alloc.
    /// </summary>
    public struct RGBQUAD_PTR : IDisposable, IFvPtrIndexer<RGBQUAD> {
        private IntPtr pointer;
        public static readonly RGBQUAD_PTR Zero = new(IntPtr.Zero);
        public static int Size { get => IntPtr.Size; }
        /// <summary>
        /// This is the marshalled size of RGBQUAD, the item size that alloc passes to fnOAL_calloc.
        /// </summary>
        public static int SizeOfItem { get => Marshal.SizeOf(typeof(RGBQUAD)); }
        public RGBQUAD_PTR( int ptr ) { pointer = new IntPtr(ptr); }
        public RGBQUAD_PTR( long ptr ) { pointer = new IntPtr(ptr); }
        public RGBQUAD_PTR( IntPtr ptr ) { pointer = ptr; }
        public unsafe RGBQUAD_PTR( void* ptr ) { pointer = new IntPtr(ptr); }
        public void Dispose() { free(); }
        public override bool Equals( object src ) {
            if ( object.ReferenceEquals(src, null) ) {
                return false;
            }
            if ( !( src is RGBQUAD_PTR ) ) {
                return false;
            }
            // Compares addresses only; the RGBQUAD values stored there are not read.
            return this.pointer == ( ( RGBQUAD_PTR )src ).pointer;
        }
        public override int GetHashCode() {
            return 0;
        }
        public static bool operator ==( RGBQUAD_PTR ope1, RGBQUAD_PTR ope2 ) {
            if ( object.ReferenceEquals(ope1, null) ) {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        public static bool operator !=( RGBQUAD_PTR ope1, RGBQUAD_PTR ope2 ) {
            return !( ope1 == ope2 );
        }
        public static bool operator ==( RGBQUAD_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer == ope2;
        }
        public static bool operator !=( RGBQUAD_PTR ope1, IntPtr ope2 ) {
            return ope1.pointer != ope2;
        }
        public static bool operator ==( IntPtr ope1, RGBQUAD_PTR ope2 ) {
            return ope1 == ope2.pointer;
        }
        public static bool operator !=( IntPtr ope1, RGBQUAD_PTR ope2 ) {
            return ope1 != ope2.pointer;
        }
        public int ToInt32() {
            return this.pointer.ToInt32();
        }
        public long ToInt64() {
            return this.pointer.ToInt64();
        }
        public unsafe void* ToPointer() {
            return this.pointer.ToPointer();
        }
        public override string ToString() {
            return this.pointer.ToString();
        }
        public string ToString( string format ) {
            return this.pointer.ToString(format);
        }
        public static explicit operator int( RGBQUAD_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt32();
        }
        public static explicit operator RGBQUAD_PTR( int src ) {
            return new RGBQUAD_PTR(src);
        }
        public static explicit operator long( RGBQUAD_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToInt64();
        }
        public static explicit operator RGBQUAD_PTR( long src ) {
            return new RGBQUAD_PTR(src);
        }
        public static unsafe explicit operator void*( RGBQUAD_PTR src ) {
            return ( ( IntPtr )src.pointer ).ToPointer();
        }
        public static unsafe explicit operator RGBQUAD_PTR( void* src ) {
            return new RGBQUAD_PTR(src);
        }
        public static implicit operator IntPtr( RGBQUAD_PTR src ) {
            return src.pointer;
        }
        public static implicit operator RGBQUAD_PTR( IntPtr src ) {
            return new RGBQUAD_PTR(src);
        }
        /// <summary>
        /// Moves by value whole items, that is, value * sizeof(RGBQUAD) bytes added to the IntPtr.
        /// </summary>
        public static unsafe RGBQUAD_PTR operator +( RGBQUAD_PTR src, int value ) {
            return new RGBQUAD_PTR(src.pointer + ( value * sizeof(RGBQUAD) ));
        }
        public static unsafe RGBQUAD_PTR operator +( RGBQUAD_PTR src, uint value ) {
            // The typed-pointer overloads scale by sizeof(RGBQUAD) themselves, giving the same
            // address as the int overload.
            return new RGBQUAD_PTR(( RGBQUAD* )src.pointer + value);
        }
        public static unsafe RGBQUAD_PTR operator +( RGBQUAD_PTR src, long value ) {
            return new RGBQUAD_PTR(( RGBQUAD* )src.pointer + value);
        }
        public static unsafe RGBQUAD_PTR operator +( RGBQUAD_PTR src, ulong value ) {
            return new RGBQUAD_PTR(( RGBQUAD* )src.pointer + value);
        }
        /// <summary>
        /// The SIZE_T count is cast to int before it is scaled to bytes.
        /// </summary>
        public static unsafe RGBQUAD_PTR operator +( RGBQUAD_PTR src, SIZE_T value ) {
            return new RGBQUAD_PTR(src.pointer + ( ( int )value * sizeof(RGBQUAD) ));
        }
        public static unsafe RGBQUAD_PTR operator -( RGBQUAD_PTR src, int value ) {
            return new RGBQUAD_PTR(src.pointer - ( value * sizeof(RGBQUAD) ));
        }
        public static unsafe RGBQUAD_PTR operator -( RGBQUAD_PTR src, uint value ) {
            return new RGBQUAD_PTR(( RGBQUAD* )src.pointer - value);
        }
        public static unsafe RGBQUAD_PTR operator -( RGBQUAD_PTR src, long value ) {
            return new RGBQUAD_PTR(( RGBQUAD* )src.pointer - value);
        }
        public static unsafe RGBQUAD_PTR operator -( RGBQUAD_PTR src, ulong value ) {
            return new RGBQUAD_PTR(( RGBQUAD* )src.pointer - value);
        }
        public static unsafe RGBQUAD_PTR operator -( RGBQUAD_PTR src, SIZE_T value ) {
            return new RGBQUAD_PTR(src.pointer - ( ( int )value * sizeof(RGBQUAD) ));
        }
        /// <summary>
        /// Requests _num RGBQUAD-sized items from fnOAL_calloc; the returned block belongs to the
        /// caller until Dispose.
        /// </summary>
        public static RGBQUAD_PTR alloc( int _num ) {
            int siz = Marshal.SizeOf(typeof(RGBQUAD));
            IntPtr ptr = api.fnOAL_calloc(( SIZE_T )_num, ( SIZE_T )siz);
            return ( RGBQUAD_PTR )ptr;
        }
        /// <summary>
        /// Calls fnOAL_free only for a non-zero address, then zeroes this copy's field.
        /// </summary>
        private void free() {
            if ( this.pointer != IntPtr.Zero ) {
                api.fnOAL_free(this.pointer);
                this.reset();
            }
        }
        private void reset() {
            this.pointer = IntPtr.Zero;
        }
        /// <summary>
        /// For example, at(1) points one RGBQUAD past the held address.
        /// </summary>
        public unsafe RGBQUAD_PTR at( int index ) {
            return new RGBQUAD_PTR(this.pointer + index * sizeof(RGBQUAD));
        }
        /// <summary>
        /// Use this pointer to change fields of an item in place.
        /// </summary>
        public unsafe RGBQUAD* pt( int index ) {
            return ( RGBQUAD* )( this.pointer + index * sizeof(RGBQUAD) );
        }
        /// <summary>
        /// The getter returns a copy of the RGBQUAD, so changing a field of the result leaves
        /// memory unchanged. Write a whole item through the setter, or use pt(index).
        /// </summary>
        public unsafe RGBQUAD this[int index] {
            get => *( ( RGBQUAD* )this.pointer + index );
            set => *( ( RGBQUAD* )this.pointer + index ) = value;
        }
    }
}
