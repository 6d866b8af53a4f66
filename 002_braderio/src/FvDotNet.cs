/*
 * Four value types each wrap one raw address to an unmanaged array whose elements are int, PNT_T,
 * RGB24 or RGB32, and all four have the same members except for the element type. A block is
 * obtained from the static alloc, which asks api.fnOAL_calloc for a count and an element size, and
 * is handed back through Dispose, which calls api.fnOAL_free and zeroes the wrapper. Between those
 * calls, element reads, writes and address arithmetic go through unsafe casts of the stored
 * address, so every offset is counted in elements rather than bytes. Implicit conversions to and
 * from IntPtr let these wrappers pass straight to interop calls. No length is stored, so callers
 * must track the element count themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace braderio
{
	/// <summary>
	/// Typed pointer to int elements; the struct holds only the address, so copying it copies the
	/// address, not the data it points to.
	/// </summary>
	public struct INT_PTR : IDisposable, IFvPtrIndexer<int>
	{
		/// <summary>
		/// Width of the address itself (4 or 8 bytes depending on the process), not the width of an
		/// element.
		/// </summary>
		static public int Size { get { return System.IntPtr.Size; } }
		/// <summary>
		/// Marshaled byte size of one element; alloc uses the same Marshal.SizeOf value, so a block
		/// from alloc(n) spans n * SizeOfItem bytes.
		/// </summary>
		static public int SizeOfItem { get { return System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)); } }
		/// <summary>
		/// Null address; a default-constructed INT_PTR also compares equal to it because both hold
		/// IntPtr.Zero.
		/// </summary>
		static public readonly INT_PTR Zero = new INT_PTR(System.IntPtr.Zero);
		
		/// <summary>
		/// The only instance state; every member reads or replaces this one address.
		/// </summary>
		private System.IntPtr pointer ;
		public INT_PTR(int ptr) { pointer = new System.IntPtr(ptr); }
		/// <summary>
		/// In a 32-bit process IntPtr(long) throws OverflowException when the value does not fit in
		/// 32 bits.
		/// </summary>
		public INT_PTR(long ptr) { pointer = new System.IntPtr(ptr); }
		public INT_PTR(System.IntPtr ptr) { pointer = ptr; }
		public unsafe INT_PTR(void* ptr) { pointer = new System.IntPtr(ptr); }
		/// <summary>
		/// Releases the block only through this copy: free zeroes this instance's field, but any
		/// other copy of the struct still holds the old address.
		/// </summary>
		public void Dispose() { free(); }
		/// <summary>
		/// Boxing and the type test mean only another INT_PTR can be equal; an IntPtr with the same
		/// address passed here as object returns false, while the dedicated IntPtr operators below
		/// do compare it.
		/// </summary>
		public override bool Equals(object src) {
			if (System.Object.ReferenceEquals(src, null))
				return false;
			if (!(src is INT_PTR))
				return false;
			return (pointer == ((INT_PTR)src).pointer);
		}
		/// <summary>
		/// A constant keeps hashing consistent with Equals, at the cost that every INT_PTR lands on
		/// the same hash code.
		/// </summary>
		public override int GetHashCode() { return 0; }
		/// <summary>
		/// Equality is by address alone, delegated to Equals.
		/// </summary>
		public static bool operator ==(INT_PTR ope1, INT_PTR ope2) {
			if (System.Object.ReferenceEquals(ope1, null))
				return System.Object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		public static bool operator !=(INT_PTR ope1, INT_PTR ope2) { return !(ope1 == ope2); }
		/// <summary>
		/// These overloads compare directly against a raw IntPtr, so a wrapper can be tested
		/// against IntPtr.Zero without a cast.
		/// </summary>
		public static bool operator ==(INT_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(INT_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
		public static bool operator ==(IntPtr ope1, INT_PTR ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr ope1, INT_PTR ope2) { return ope1 != ope2.pointer; }
		/// <summary>
		/// IntPtr.ToInt32 throws OverflowException in a 64-bit process when the address exceeds 32
		/// bits; ToInt64 does not.
		/// </summary>
		public int ToInt32() { return pointer.ToInt32(); }
		public long ToInt64() { return pointer.ToInt64(); }
		public unsafe void* ToPointer() { return pointer.ToPointer(); }
		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }
		// explicit
		public static explicit operator int(INT_PTR src) { return src.pointer.ToInt32(); }
		/// <summary>
		/// Turning an integer into an address is explicit, so a plain number never becomes a
		/// pointer by accident.
		/// </summary>
		public static explicit operator INT_PTR(int src) { return new INT_PTR(src); }
		public static explicit operator long(INT_PTR src) { return src.pointer.ToInt64(); }
		public static explicit operator INT_PTR(long src) { return new INT_PTR(src); }
		public static unsafe explicit operator void* (INT_PTR src) { return src.pointer.ToPointer(); }
		public static unsafe explicit operator INT_PTR(void* src) { return new INT_PTR(src); }
		// implicit
		public static implicit operator IntPtr(INT_PTR src) { return src.pointer; }
		/// <summary>
		/// Any IntPtr converts silently, so a wrapper of the wrong element type can be built from
		/// an untyped address with no check.
		/// </summary>
		public static implicit operator INT_PTR(IntPtr src) { return new INT_PTR(src); }
		// operators
		public static unsafe INT_PTR operator + (INT_PTR src, int value) { return new INT_PTR(((int*)src.pointer) + value); }
		/// <summary>
		/// Like the int overload above, the offset is scaled by the element size through pointer
		/// arithmetic; for example an INT_PTR at address 0x1000 plus 3 gives 0x1000 + 3 * 4 =
		/// 0x100C.
		/// </summary>
		public static unsafe INT_PTR operator + (INT_PTR src, uint value) { return new INT_PTR(((int*)src.pointer) + value); }
		public static unsafe INT_PTR operator + (INT_PTR src, long value) { return new INT_PTR(((int*)src.pointer) + value); }
		public static unsafe INT_PTR operator + (INT_PTR src, ulong value) { return new INT_PTR(((int*)src.pointer) + value); }
		/// <summary>
		/// The SIZE_T offset goes through SIZE_T's explicit int conversion before scaling, so the
		/// usable offset is whatever that conversion yields as an int.
		/// </summary>
		public static unsafe INT_PTR operator + (INT_PTR src, SIZE_T value) { return new INT_PTR(((int*)src.pointer) + (int)value); }
		/// <summary>
		/// Subtraction moves back by whole elements; an INT_PTR at 0x100C minus 3 returns to
		/// 0x1000.
		/// </summary>
		public static unsafe INT_PTR operator - (INT_PTR src, int value) { return new INT_PTR(((int*)src.pointer) - value); }
		public static unsafe INT_PTR operator - (INT_PTR src, uint value) { return new INT_PTR(((int*)src.pointer) - value); }
		public static unsafe INT_PTR operator - (INT_PTR src, long value) { return new INT_PTR(((int*)src.pointer) - value); }
		public static unsafe INT_PTR operator - (INT_PTR src, ulong value) { return new INT_PTR(((int*)src.pointer) - value); }
		public static unsafe INT_PTR operator - (INT_PTR src, SIZE_T value) { return new INT_PTR(((int*)src.pointer) - (int)value); }
		/// <summary>
		/// Returns a new wrapper one int further on; used as p++ the variable is reassigned to it,
		/// and no other pointer type here has this operator.
		/// </summary>
		public static unsafe INT_PTR operator ++ (INT_PTR src) { return new INT_PTR(((int*)src.pointer) + 1); }
		// static functions	
		public static INT_PTR alloc(int _num) {
			// The element size passed to the allocator comes from Marshal.SizeOf, matching
			// SizeOfItem.
			int _sizeOf = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
			// The allocator's result is wrapped as is with no check, so a zero address comes back
			// unchanged as INT_PTR.Zero.
			IntPtr tmp1 = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_sizeOf);
			return (INT_PTR)tmp1;
		}
		// member functions
		private void free() {
			// The zero check makes a second Dispose on the same copy do nothing, and disposing
			// Zero or a default value never calls the allocator's free.
			if (pointer != System.IntPtr.Zero) {
				api.fnOAL_free(pointer);
				// Zeroing after the free keeps this copy from passing the same address to
				// api.fnOAL_free again.
				this.reset();
			}
		}
		private void reset() {
			pointer = System.IntPtr.Zero;
		}
		/// <summary>
		/// Offset by index elements without dereferencing, returned wrapped so further arithmetic
		/// and indexing still work.
		/// </summary>
		public unsafe INT_PTR at(int index) { return new INT_PTR(((int*)pointer) + index); }
		/// <summary>
		/// Same address as at(index) but as a raw int*, for code that needs a native pointer.
		/// </summary>
		public unsafe int* pt(int index) { return ((int*)pointer) + index; }
		/// <summary>
		/// Reads and writes straight through memory with no bounds or null check; index must lie
		/// within the count given to alloc, and negative values reach memory before the start.
		/// </summary>
		public unsafe int this[int index] {
			get { return ((int*)pointer)[index]; }
			set { ((int*)pointer)[index] = value; }
		}
	}

	/// <summary>
	/// Same layout and rules as INT_PTR, with PNT_T as the element; arithmetic and indexing step by
	/// the size of one PNT_T.
	/// </summary>
	public struct PNT_T_PTR : IDisposable, IFvPtrIndexer<PNT_T>
	{
		static public int Size { get { return System.IntPtr.Size; } }
		/// <summary>
		/// Marshaled size of one PNT_T, the unit alloc multiplies by the requested count.
		/// </summary>
		static public int SizeOfItem { get { return System.Runtime.InteropServices.Marshal.SizeOf(typeof(PNT_T)); } }
		static public readonly PNT_T_PTR Zero = new PNT_T_PTR(System.IntPtr.Zero);
		
		private System.IntPtr pointer ;
		public PNT_T_PTR(int ptr) { pointer = new System.IntPtr(ptr); }
		public PNT_T_PTR(long ptr) { pointer = new System.IntPtr(ptr); }
		/// <summary>
		/// Wraps an existing address without taking a copy of the memory it points to.
		/// </summary>
		public PNT_T_PTR(System.IntPtr ptr) { pointer = ptr; }
		public unsafe PNT_T_PTR(void* ptr) { pointer = new System.IntPtr(ptr); }
		/// <summary>
		/// Frees via api.fnOAL_free only when the address is non-zero, then zeroes this copy alone.
		/// </summary>
		public void Dispose() { free(); }
		public override bool Equals(object src) {
			if (System.Object.ReferenceEquals(src, null))
				return false;
			if (!(src is PNT_T_PTR))
				return false;
			return (pointer == ((PNT_T_PTR)src).pointer);
		}
		public override int GetHashCode() { return 0; }
		public static bool operator ==(PNT_T_PTR ope1, PNT_T_PTR ope2) {
			if (System.Object.ReferenceEquals(ope1, null))
				return System.Object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		public static bool operator !=(PNT_T_PTR ope1, PNT_T_PTR ope2) { return !(ope1 == ope2); }
		public static bool operator ==(PNT_T_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(PNT_T_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
		public static bool operator ==(IntPtr ope1, PNT_T_PTR ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr ope1, PNT_T_PTR ope2) { return ope1 != ope2.pointer; }
		public int ToInt32() { return pointer.ToInt32(); }
		public long ToInt64() { return pointer.ToInt64(); }
		public unsafe void* ToPointer() { return pointer.ToPointer(); }
		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }
		// explicit
		public static explicit operator int(PNT_T_PTR src) { return src.pointer.ToInt32(); }
		public static explicit operator PNT_T_PTR(int src) { return new PNT_T_PTR(src); }
		public static explicit operator long(PNT_T_PTR src) { return src.pointer.ToInt64(); }
		public static explicit operator PNT_T_PTR(long src) { return new PNT_T_PTR(src); }
		public static unsafe explicit operator void* (PNT_T_PTR src) { return src.pointer.ToPointer(); }
		public static unsafe explicit operator PNT_T_PTR(void* src) { return new PNT_T_PTR(src); }
		// implicit
		public static implicit operator IntPtr(PNT_T_PTR src) { return src.pointer; }
		public static implicit operator PNT_T_PTR(IntPtr src) { return new PNT_T_PTR(src); }
		// operators
		public static unsafe PNT_T_PTR operator + (PNT_T_PTR src, int value) { return new PNT_T_PTR(((PNT_T*)src.pointer) + value); }
		/// <summary>
		/// Offsets in all these overloads are PNT_T elements, so p + 2 lies 2 * sizeof(PNT_T) bytes
		/// past p.
		/// </summary>
		public static unsafe PNT_T_PTR operator + (PNT_T_PTR src, uint value) { return new PNT_T_PTR(((PNT_T*)src.pointer) + value); }
		public static unsafe PNT_T_PTR operator + (PNT_T_PTR src, long value) { return new PNT_T_PTR(((PNT_T*)src.pointer) + value); }
		public static unsafe PNT_T_PTR operator + (PNT_T_PTR src, ulong value) { return new PNT_T_PTR(((PNT_T*)src.pointer) + value); }
		/// <summary>
		/// The SIZE_T offset is converted to int first, as in the other pointer types.
		/// </summary>
		public static unsafe PNT_T_PTR operator + (PNT_T_PTR src, SIZE_T value) { return new PNT_T_PTR(((PNT_T*)src.pointer) + (int)value); }
		public static unsafe PNT_T_PTR operator - (PNT_T_PTR src, int value) { return new PNT_T_PTR(((PNT_T*)src.pointer) - value); }
		public static unsafe PNT_T_PTR operator - (PNT_T_PTR src, uint value) { return new PNT_T_PTR(((PNT_T*)src.pointer) - value); }
		public static unsafe PNT_T_PTR operator - (PNT_T_PTR src, long value) { return new PNT_T_PTR(((PNT_T*)src.pointer) - value); }
		public static unsafe PNT_T_PTR operator - (PNT_T_PTR src, ulong value) { return new PNT_T_PTR(((PNT_T*)src.pointer) - value); }
		public static unsafe PNT_T_PTR operator - (PNT_T_PTR src, SIZE_T value) { return new PNT_T_PTR(((PNT_T*)src.pointer) - (int)value); }
		// static functions	
		public static PNT_T_PTR alloc(int _num) {
			// Byte size per element comes from Marshal.SizeOf, so alloc(n) asks for n elements of
			// that size.
			int _sizeOf = System.Runtime.InteropServices.Marshal.SizeOf(typeof(PNT_T));
			IntPtr tmp1 = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_sizeOf);
			return (PNT_T_PTR)tmp1;
		}
		// member functions
		private void free() {
			// A zero address skips the free, which makes repeated Dispose on one copy do nothing.
			if (pointer != System.IntPtr.Zero) {
				api.fnOAL_free(pointer);
				this.reset();
			}
		}
		private void reset() {
			pointer = System.IntPtr.Zero;
		}
		/// <summary>
		/// Returns the address of element index as a new PNT_T_PTR; nothing is read.
		/// </summary>
		public unsafe PNT_T_PTR at(int index) { return new PNT_T_PTR(((PNT_T*)pointer) + index); }
		public unsafe PNT_T* pt(int index) { return ((PNT_T*)pointer) + index; }
		/// <summary>
		/// Copies a whole PNT_T in or out of unmanaged memory; no bounds are checked against the
		/// allocated count.
		/// </summary>
		public unsafe PNT_T this[int index] {
			get { return ((PNT_T*)pointer)[index]; }
			set { ((PNT_T*)pointer)[index] = value; }
		}
	}

	/// <summary>
	/// Same layout and rules as INT_PTR, with RGB24 as the element; offsets count whole RGB24
	/// values.
	/// </summary>
	public struct RGB24_PTR : IDisposable, IFvPtrIndexer<RGB24>
	{
		static public int Size { get { return System.IntPtr.Size; } }
		/// <summary>
		/// Marshaled size of one RGB24, the unit alloc uses when sizing a block.
		/// </summary>
		static public int SizeOfItem { get { return System.Runtime.InteropServices.Marshal.SizeOf(typeof(RGB24)); } }
		static public readonly RGB24_PTR Zero = new RGB24_PTR(System.IntPtr.Zero);
		
		private System.IntPtr pointer ;
		public RGB24_PTR(int ptr) { pointer = new System.IntPtr(ptr); }
		public RGB24_PTR(long ptr) { pointer = new System.IntPtr(ptr); }
		public RGB24_PTR(System.IntPtr ptr) { pointer = ptr; }
		/// <summary>
		/// Accepts a raw native pointer, for example one returned by pt, and stores it unchanged.
		/// </summary>
		public unsafe RGB24_PTR(void* ptr) { pointer = new System.IntPtr(ptr); }
		public void Dispose() { free(); }
		public override bool Equals(object src) {
			if (System.Object.ReferenceEquals(src, null))
				return false;
			if (!(src is RGB24_PTR))
				return false;
			// Two RGB24_PTR values are equal only when they hold the same address; the pixel data
			// is never compared.
			return (pointer == ((RGB24_PTR)src).pointer);
		}
		public override int GetHashCode() { return 0; }
		public static bool operator ==(RGB24_PTR ope1, RGB24_PTR ope2) {
			if (System.Object.ReferenceEquals(ope1, null))
				return System.Object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		public static bool operator !=(RGB24_PTR ope1, RGB24_PTR ope2) { return !(ope1 == ope2); }
		public static bool operator ==(RGB24_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(RGB24_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
		public static bool operator ==(IntPtr ope1, RGB24_PTR ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr ope1, RGB24_PTR ope2) { return ope1 != ope2.pointer; }
		public int ToInt32() { return pointer.ToInt32(); }
		public long ToInt64() { return pointer.ToInt64(); }
		public unsafe void* ToPointer() { return pointer.ToPointer(); }
		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }
		// explicit
		public static explicit operator int(RGB24_PTR src) { return src.pointer.ToInt32(); }
		public static explicit operator RGB24_PTR(int src) { return new RGB24_PTR(src); }
		public static explicit operator long(RGB24_PTR src) { return src.pointer.ToInt64(); }
		public static explicit operator RGB24_PTR(long src) { return new RGB24_PTR(src); }
		public static unsafe explicit operator void* (RGB24_PTR src) { return src.pointer.ToPointer(); }
		public static unsafe explicit operator RGB24_PTR(void* src) { return new RGB24_PTR(src); }
		// implicit
		public static implicit operator IntPtr(RGB24_PTR src) { return src.pointer; }
		public static implicit operator RGB24_PTR(IntPtr src) { return new RGB24_PTR(src); }
		// operators
		public static unsafe RGB24_PTR operator + (RGB24_PTR src, int value) { return new RGB24_PTR(((RGB24*)src.pointer) + value); }
		/// <summary>
		/// The unsigned and long overloads scale the same way as the int one, one RGB24 per step.
		/// </summary>
		public static unsafe RGB24_PTR operator + (RGB24_PTR src, uint value) { return new RGB24_PTR(((RGB24*)src.pointer) + value); }
		public static unsafe RGB24_PTR operator + (RGB24_PTR src, long value) { return new RGB24_PTR(((RGB24*)src.pointer) + value); }
		public static unsafe RGB24_PTR operator + (RGB24_PTR src, ulong value) { return new RGB24_PTR(((RGB24*)src.pointer) + value); }
		public static unsafe RGB24_PTR operator + (RGB24_PTR src, SIZE_T value) { return new RGB24_PTR(((RGB24*)src.pointer) + (int)value); }
		public static unsafe RGB24_PTR operator - (RGB24_PTR src, int value) { return new RGB24_PTR(((RGB24*)src.pointer) - value); }
		public static unsafe RGB24_PTR operator - (RGB24_PTR src, uint value) { return new RGB24_PTR(((RGB24*)src.pointer) - value); }
		public static unsafe RGB24_PTR operator - (RGB24_PTR src, long value) { return new RGB24_PTR(((RGB24*)src.pointer) - value); }
		public static unsafe RGB24_PTR operator - (RGB24_PTR src, ulong value) { return new RGB24_PTR(((RGB24*)src.pointer) - value); }
		public static unsafe RGB24_PTR operator - (RGB24_PTR src, SIZE_T value) { return new RGB24_PTR(((RGB24*)src.pointer) - (int)value); }
		// static functions	
		public static RGB24_PTR alloc(int _num) {
			// The element count and Marshal.SizeOf(RGB24) are passed separately to the allocator,
			// which receives both as SIZE_T.
			int _sizeOf = System.Runtime.InteropServices.Marshal.SizeOf(typeof(RGB24));
			IntPtr tmp1 = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_sizeOf);
			return (RGB24_PTR)tmp1;
		}
		// member functions
		private void free() {
			if (pointer != System.IntPtr.Zero) {
				// Releases only non-zero addresses, then zeroes this copy so it cannot free the
				// block twice.
				api.fnOAL_free(pointer);
				this.reset();
			}
		}
		private void reset() {
			pointer = System.IntPtr.Zero;
		}
		public unsafe RGB24_PTR at(int index) { return new RGB24_PTR(((RGB24*)pointer) + index); }
		/// <summary>
		/// Returns a raw RGB24* to element index, letting callers update fields of one element in
		/// place.
		/// </summary>
		public unsafe RGB24* pt(int index) { return ((RGB24*)pointer) + index; }
		/// <summary>
		/// Reads or writes a whole RGB24 at the given element; no bounds or null checks are made.
		/// </summary>
		public unsafe RGB24 this[int index] {
			get { return ((RGB24*)pointer)[index]; }
			set { ((RGB24*)pointer)[index] = value; }
		}
	}

	/// <summary>
	/// Same layout and rules as INT_PTR, with RGB32 as the element; offsets count whole RGB32
	/// values.
	/// </summary>
	public struct RGB32_PTR : IDisposable, IFvPtrIndexer<RGB32>
	{
		static public int Size { get { return System.IntPtr.Size; } }
		/// <summary>
		/// Marshaled size of one RGB32, the unit both alloc and SizeOfItem rely on.
		/// </summary>
		static public int SizeOfItem { get { return System.Runtime.InteropServices.Marshal.SizeOf(typeof(RGB32)); } }
		static public readonly RGB32_PTR Zero = new RGB32_PTR(System.IntPtr.Zero);
		
		private System.IntPtr pointer ;
		public RGB32_PTR(int ptr) { pointer = new System.IntPtr(ptr); }
		public RGB32_PTR(long ptr) { pointer = new System.IntPtr(ptr); }
		public RGB32_PTR(System.IntPtr ptr) { pointer = ptr; }
		public unsafe RGB32_PTR(void* ptr) { pointer = new System.IntPtr(ptr); }
		public void Dispose() { free(); }
		public override bool Equals(object src) {
			if (System.Object.ReferenceEquals(src, null))
				return false;
			if (!(src is RGB32_PTR))
				return false;
			return (pointer == ((RGB32_PTR)src).pointer);
		}
		/// <summary>
		/// Every RGB32_PTR hashes to 0, which stays consistent with address-based Equals.
		/// </summary>
		public override int GetHashCode() { return 0; }
		public static bool operator ==(RGB32_PTR ope1, RGB32_PTR ope2) {
			if (System.Object.ReferenceEquals(ope1, null))
				return System.Object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		public static bool operator !=(RGB32_PTR ope1, RGB32_PTR ope2) { return !(ope1 == ope2); }
		public static bool operator ==(RGB32_PTR ope1, IntPtr ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(RGB32_PTR ope1, IntPtr ope2) { return ope1.pointer != ope2; }
		public static bool operator ==(IntPtr ope1, RGB32_PTR ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr ope1, RGB32_PTR ope2) { return ope1 != ope2.pointer; }
		public int ToInt32() { return pointer.ToInt32(); }
		public long ToInt64() { return pointer.ToInt64(); }
		public unsafe void* ToPointer() { return pointer.ToPointer(); }
		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }
		// explicit
		public static explicit operator int(RGB32_PTR src) { return src.pointer.ToInt32(); }
		public static explicit operator RGB32_PTR(int src) { return new RGB32_PTR(src); }
		public static explicit operator long(RGB32_PTR src) { return src.pointer.ToInt64(); }
		public static explicit operator RGB32_PTR(long src) { return new RGB32_PTR(src); }
		public static unsafe explicit operator void* (RGB32_PTR src) { return src.pointer.ToPointer(); }
		public static unsafe explicit operator RGB32_PTR(void* src) { return new RGB32_PTR(src); }
		// implicit
		public static implicit operator IntPtr(RGB32_PTR src) { return src.pointer; }
		/// <summary>
		/// Any IntPtr, including one of another element type, becomes an RGB32_PTR without a cast.
		/// </summary>
		public static implicit operator RGB32_PTR(IntPtr src) { return new RGB32_PTR(src); }
		// operators
		public static unsafe RGB32_PTR operator + (RGB32_PTR src, int value) { return new RGB32_PTR(((RGB32*)src.pointer) + value); }
		/// <summary>
		/// Each step of the offset moves one RGB32 forward, so p + 1 is sizeof(RGB32) bytes past p.
		/// </summary>
		public static unsafe RGB32_PTR operator + (RGB32_PTR src, uint value) { return new RGB32_PTR(((RGB32*)src.pointer) + value); }
		public static unsafe RGB32_PTR operator + (RGB32_PTR src, long value) { return new RGB32_PTR(((RGB32*)src.pointer) + value); }
		public static unsafe RGB32_PTR operator + (RGB32_PTR src, ulong value) { return new RGB32_PTR(((RGB32*)src.pointer) + value); }
		public static unsafe RGB32_PTR operator + (RGB32_PTR src, SIZE_T value) { return new RGB32_PTR(((RGB32*)src.pointer) + (int)value); }
		public static unsafe RGB32_PTR operator - (RGB32_PTR src, int value) { return new RGB32_PTR(((RGB32*)src.pointer) - value); }
		public static unsafe RGB32_PTR operator - (RGB32_PTR src, uint value) { return new RGB32_PTR(((RGB32*)src.pointer) - value); }
		public static unsafe RGB32_PTR operator - (RGB32_PTR src, long value) { return new RGB32_PTR(((RGB32*)src.pointer) - value); }
		public static unsafe RGB32_PTR operator - (RGB32_PTR src, ulong value) { return new RGB32_PTR(((RGB32*)src.pointer) - value); }
		/// <summary>
		/// The SIZE_T offset is turned into an int before stepping back, as in the other
		/// subtraction overloads.
		/// </summary>
		public static unsafe RGB32_PTR operator - (RGB32_PTR src, SIZE_T value) { return new RGB32_PTR(((RGB32*)src.pointer) - (int)value); }
		// static functions	
		public static RGB32_PTR alloc(int _num) {
			// Block size is requested as a count of RGB32 elements of the marshaled size.
			int _sizeOf = System.Runtime.InteropServices.Marshal.SizeOf(typeof(RGB32));
			IntPtr tmp1 = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_sizeOf);
			return (RGB32_PTR)tmp1;
		}
		// member functions
		private void free() {
			// The zero check skips the free for Zero and for a copy that was already disposed.
			if (pointer != System.IntPtr.Zero) {
				api.fnOAL_free(pointer);
				this.reset();
			}
		}
		private void reset() {
			pointer = System.IntPtr.Zero;
		}
		/// <summary>
		/// Builds a new wrapper at element index; the original wrapper is left unchanged.
		/// </summary>
		public unsafe RGB32_PTR at(int index) { return new RGB32_PTR(((RGB32*)pointer) + index); }
		public unsafe RGB32* pt(int index) { return ((RGB32*)pointer) + index; }
		/// <summary>
		/// Element access goes straight through the RGB32 pointer, so an index past the allocated
		/// count reads or overwrites neighbouring memory.
		/// </summary>
		public unsafe RGB32 this[int index] {
			get { return ((RGB32*)pointer)[index]; }
			set { ((RGB32*)pointer)[index] = value; }
		}
	}

}
