/*
 * Wraps raw native addresses as typed array handles for four element types: F_DEDGE, F_EDGE,
 * F_FUZZY_BASE and F_FUZZY_SPEC, each with an identical struct. Each struct holds a single IntPtr.
 * It converts to and from int, long, void* and IntPtr, and its + and - move by whole elements of
 * its type. Memory comes from the static alloc, which calls api.fnOAL_calloc, and goes back
 * through Dispose, which calls api.fnOAL_free and zeroes the handle. Between those two calls, the
 * indexer, at and pt read and write elements directly in native memory, with no bounds check.
 */
using System;
using System.Runtime.InteropServices;
namespace braderio
{
	// *******************
	// F_DEDGE型のポインタ表現
	// *******************
	public struct F_DEDGE_PTR : IDisposable, IFvPtrIndexer<F_DEDGE>
	{
		/// <summary>
		/// The only state is the address of the first element of a native F_DEDGE array, or
		/// IntPtr.Zero when nothing is held. Every operator, indexer and conversion reads or copies
		/// this one value.
		/// </summary>
		private IntPtr	pointer;

		//-----------
		// static method }
		//-----------
		public static int	Size
		{
			// This is the size of the handle itself, 4 or 8 bytes depending on process bitness.
			// SizeOfItem is different: it is the marshaled size of one element.
			get	{	return Marshal.SizeOf( typeof(IntPtr));}
		}
		public static int	SizeOfItem
		{
			get	{	return Marshal.SizeOf( typeof(F_DEDGE));}
		}

		//-------------
		// constructor }
		//-------------
		public	F_DEDGE_PTR( int	ptr)	
		{	pointer = new IntPtr( ptr);}
		/// <summary>
		/// IntPtr's long constructor throws OverflowException in a 32-bit process when the value
		/// does not fit.
		/// </summary>
		public	F_DEDGE_PTR( long	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_DEDGE_PTR( IntPtr	ptr)
		{	pointer = ptr;}
		public unsafe	F_DEDGE_PTR( void*	ptr)	
		{	pointer = new IntPtr( ptr);}

		//-----------
		// destructor }
		//-----------
		public void	Dispose()
		{
			// Dispose releases memory through free and does nothing on a handle that is already
			// IntPtr.Zero. Because the struct is a value type, only the copy Dispose is called on
			// is zeroed; any other copy still holds the old address.
			this.free();
		}

		//----------
		// operator }
		//----------
		public override bool	Equals( object	src)
		{
			if( object.ReferenceEquals( src, null))
				return	false;
			
			// A boxed IntPtr is not an F_DEDGE_PTR, so Equals(object) returns false for it even at
			// the same address. Use the mixed == overloads below to compare against a raw IntPtr.
			if( !(src is F_DEDGE_PTR))
				return	false;

			return	this.pointer == ((F_DEDGE_PTR)src).pointer;
		}
		/// <summary>
		/// Returns 0 for every value, which still gives equal pointers equal hashes, as Equals
		/// requires.
		/// </summary>
		public override int	GetHashCode()
		{
			return	0;

		}
		/// <summary>
		/// The result comes from Equals, so two handles are equal when they wrap the same address;
		/// two zero handles are equal.
		/// </summary>
		public static bool	operator == ( F_DEDGE_PTR	ope1, F_DEDGE_PTR	ope2)
		{
			if( object.ReferenceEquals( ope1,  null))
				return	object.ReferenceEquals( ope2,  null);
			else
				return	ope1.Equals( ope2);
		}
		public static bool	operator != ( F_DEDGE_PTR	ope1, F_DEDGE_PTR	ope2)
		{
			return	!(ope1 == ope2);
		}
		/// <summary>
		/// The mixed overloads compare the wrapped address directly with a raw IntPtr. For example,
		/// ptr == IntPtr.Zero tests for an empty handle.
		/// </summary>
		public static bool	operator == ( F_DEDGE_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer == ope2;
		}
		public static bool	operator != ( F_DEDGE_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer != ope2;
		}
		public static bool	operator == ( IntPtr	ope1,	F_DEDGE_PTR	ope2)
		{
			return	ope1 == ope2.pointer;
		}
		public static bool	operator != ( IntPtr	ope1,	F_DEDGE_PTR	ope2)
		{
			return	ope1 != ope2.pointer;
		}

		//-------
		// method }
		//-------
		public int	ToInt32()
		{
			// IntPtr.ToInt32 throws OverflowException in a 64-bit process when the address is
			// above the int range.
			return	((System.IntPtr)this.pointer).ToInt32();
		}
		public long	ToInt64()
		{
			return	((System.IntPtr)this.pointer).ToInt64();
		}
		public unsafe void*	ToPointer()
		{
			return	((System.IntPtr)this.pointer).ToPointer();
		}
		public override string	ToString()
		{
			return	this.pointer.ToString();
		}
		public string	ToString(string format)
		{
			return	this.pointer.ToString( format);
		}

		//-------------
		// type cast method }
		//-------------
		public	static	explicit	operator int (F_DEDGE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt32();}
		public	static	explicit	operator F_DEDGE_PTR ( int src) 
		{	return	new F_DEDGE_PTR( src);}
		public	static	explicit	operator long (F_DEDGE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt64();}
		public	static	explicit	operator F_DEDGE_PTR ( long src) 
		{	return	new F_DEDGE_PTR( src);}
		public	static	unsafe	explicit	operator void* (F_DEDGE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToPointer();}
		public	static	unsafe	explicit	operator F_DEDGE_PTR ( void* src) 
		{	return	new F_DEDGE_PTR( src);}
		/// <summary>
		/// Implicit conversions in both directions let a handle go wherever an IntPtr is expected,
		/// such as the api calls below, and let an IntPtr from native code be stored without a
		/// cast. The int, long and void* conversions above stay explicit.
		/// </summary>
		public	static	implicit	operator IntPtr (F_DEDGE_PTR src) 
		{	return src.pointer;}
		public	static	implicit	operator F_DEDGE_PTR (IntPtr src) 
		{	return	new F_DEDGE_PTR( src);}

		//--------------------------
		// pointer calculate method }
		//--------------------------
		public	static	unsafe	F_DEDGE_PTR	operator + ( F_DEDGE_PTR src, int value)
		{
			// Arithmetic goes through a typed F_DEDGE pointer, so the offset counts elements, not
			// bytes. Adding 3 moves the address by 3 times the element size.
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer + value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator + ( F_DEDGE_PTR src, uint value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer + value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator + ( F_DEDGE_PTR src, long value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer + value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator + ( F_DEDGE_PTR src, ulong value)
		{
			// The ulong offset is cast to long before the pointer addition.
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer + (long)value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator + ( F_DEDGE_PTR src, SIZE_T value)
		{
			// SIZE_T is converted to int before scaling, so the offset is limited to the int
			// range.
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer + (int)value);
		}
		/// <summary>
		/// Subtraction mirrors the addition overloads and moves back by whole elements; for
		/// example, p + 2 - 2 gives back p's address.
		/// </summary>
		public	static	unsafe	F_DEDGE_PTR	operator - ( F_DEDGE_PTR src, int value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer - value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator - ( F_DEDGE_PTR src, uint value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer - value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator - ( F_DEDGE_PTR src, long value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer - value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator - ( F_DEDGE_PTR src, ulong value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer - (long)value);
		}
		public	static	unsafe	F_DEDGE_PTR	operator - ( F_DEDGE_PTR src, SIZE_T value)
		{
			return	new F_DEDGE_PTR((F_DEDGE*)src.pointer - (int)value);
		}

		//-----------------
		// allocate/free method }
		//-----------------
		public	static	F_DEDGE_PTR	alloc( int	_num)
		{
			// Bytes per element come from the marshaled layout of F_DEDGE. For example, with isz
			// of 24 and _num of 10, fnOAL_calloc is asked for 10 elements of 24 bytes each.
			int	isz = Marshal.SizeOf(typeof(F_DEDGE));
			IntPtr ptr = api.fnOAL_calloc( (SIZE_T)_num, (SIZE_T)isz);

			// The address fnOAL_calloc returns is wrapped unchanged. The caller holds it and must
			// release it with Dispose.
			return	(F_DEDGE_PTR)ptr;
		}
		private	void	free()
		{
			// An empty handle skips the native call entirely.
			if( pointer != IntPtr.Zero)
			{
				api.fnOAL_free( pointer);
				// Zeroing after the call makes a second Dispose on the same variable a no-op.
				this.reset();
			}
		}
		private	void	reset()
		{
			this.pointer = IntPtr.Zero;
		}

		//-------------
		// indexer access }
		//-------------
		public	unsafe	F_DEDGE_PTR	at( int index)
		{
			// Returns a new handle offset by index elements, the same as this + index. Nothing is
			// allocated, and the result points into the same memory.
			return	new F_DEDGE_PTR( (F_DEDGE*)this.pointer + index);
		}
		public	unsafe	F_DEDGE*	pt( int index)
		{
			// Returns a raw typed pointer to element index, so fields can be read or changed in
			// place.
			return	(F_DEDGE*)this.pointer + index;
		}
		public	unsafe	F_DEDGE		this[int index]
		{
			// The getter copies the element out of native memory, so changing a field of that copy
			// does not write back. To change an element, assign the whole struct through the
			// setter or work through pt.
			get	{	return	((F_DEDGE*)this.pointer)[index];}
			set	{	((F_DEDGE*)this.pointer)[index] = value;}
		}

		//------------------
		// static pointer }
		//------------------
		public	static	readonly	F_DEDGE_PTR	Zero = new F_DEDGE_PTR( IntPtr.Zero);
	}
	// *******************
	// F_EDGE型のポインタ表現
	// *******************
	public struct F_EDGE_PTR : IDisposable, IFvPtrIndexer<F_EDGE>
	{
		/// <summary>
		/// One address into a native F_EDGE array, or IntPtr.Zero when the handle is empty.
		/// </summary>
		private IntPtr	pointer;

		//-----------
		// static method }
		//-----------
		public static int	Size
		{
			get	{	return Marshal.SizeOf( typeof(IntPtr));}
		}
		public static int	SizeOfItem
		{
			// The marshaled size of one F_EDGE; alloc uses the same figure for each element.
			get	{	return Marshal.SizeOf( typeof(F_EDGE));}
		}

		//-------------
		// constructor }
		//-------------
		public	F_EDGE_PTR( int	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_EDGE_PTR( long	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_EDGE_PTR( IntPtr	ptr)
		{	pointer = ptr;}
		/// <summary>
		/// Wraps an unmanaged pointer as it is, for callers already in unsafe code.
		/// </summary>
		public unsafe	F_EDGE_PTR( void*	ptr)	
		{	pointer = new IntPtr( ptr);}

		//-----------
		// destructor }
		//-----------
		public void	Dispose()
		{
			// Releases the memory through free and zeroes only this copy of the struct.
			this.free();
		}

		//----------
		// operator }
		//----------
		public override bool	Equals( object	src)
		{
			if( object.ReferenceEquals( src, null))
				return	false;
			
			if( !(src is F_EDGE_PTR))
				return	false;

			// Compares addresses only; the F_EDGE contents at those addresses are never read.
			return	this.pointer == ((F_EDGE_PTR)src).pointer;
		}
		public override int	GetHashCode()
		{
			return	0;

		}
		public static bool	operator == ( F_EDGE_PTR	ope1, F_EDGE_PTR	ope2)
		{
			if( object.ReferenceEquals( ope1,  null))
				return	object.ReferenceEquals( ope2,  null);
			else
				return	ope1.Equals( ope2);
		}
		public static bool	operator != ( F_EDGE_PTR	ope1, F_EDGE_PTR	ope2)
		{
			// Defined as the negation of ==, so the two operators always agree.
			return	!(ope1 == ope2);
		}
		public static bool	operator == ( F_EDGE_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer == ope2;
		}
		public static bool	operator != ( F_EDGE_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer != ope2;
		}
		public static bool	operator == ( IntPtr	ope1,	F_EDGE_PTR	ope2)
		{
			return	ope1 == ope2.pointer;
		}
		public static bool	operator != ( IntPtr	ope1,	F_EDGE_PTR	ope2)
		{
			return	ope1 != ope2.pointer;
		}

		//-------
		// method }
		//-------
		public int	ToInt32()
		{
			return	((System.IntPtr)this.pointer).ToInt32();
		}
		public long	ToInt64()
		{
			// Returns the full address as a long, without truncation in either a 32-bit or a
			// 64-bit process.
			return	((System.IntPtr)this.pointer).ToInt64();
		}
		public unsafe void*	ToPointer()
		{
			return	((System.IntPtr)this.pointer).ToPointer();
		}
		public override string	ToString()
		{
			// Formats the address the way IntPtr does, in decimal. The overload below takes a
			// format string such as "X" for hexadecimal.
			return	this.pointer.ToString();
		}
		public string	ToString(string format)
		{
			return	this.pointer.ToString( format);
		}

		//-------------
		// type cast method }
		//-------------
		public	static	explicit	operator int (F_EDGE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt32();}
		public	static	explicit	operator F_EDGE_PTR ( int src) 
		{	return	new F_EDGE_PTR( src);}
		public	static	explicit	operator long (F_EDGE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt64();}
		public	static	explicit	operator F_EDGE_PTR ( long src) 
		{	return	new F_EDGE_PTR( src);}
		public	static	unsafe	explicit	operator void* (F_EDGE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToPointer();}
		public	static	unsafe	explicit	operator F_EDGE_PTR ( void* src) 
		{	return	new F_EDGE_PTR( src);}
		/// <summary>
		/// Converting to IntPtr hands over the address only; the native memory stays with whoever
		/// releases it.
		/// </summary>
		public	static	implicit	operator IntPtr (F_EDGE_PTR src) 
		{	return src.pointer;}
		public	static	implicit	operator F_EDGE_PTR (IntPtr src) 
		{	return	new F_EDGE_PTR( src);}

		//--------------------------
		// pointer calculate method }
		//--------------------------
		public	static	unsafe	F_EDGE_PTR	operator + ( F_EDGE_PTR src, int value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer + value);
		}
		public	static	unsafe	F_EDGE_PTR	operator + ( F_EDGE_PTR src, uint value)
		{
			// A uint offset is added to the typed pointer directly and still counts F_EDGE
			// elements.
			return	new F_EDGE_PTR((F_EDGE*)src.pointer + value);
		}
		public	static	unsafe	F_EDGE_PTR	operator + ( F_EDGE_PTR src, long value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer + value);
		}
		public	static	unsafe	F_EDGE_PTR	operator + ( F_EDGE_PTR src, ulong value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer + (long)value);
		}
		public	static	unsafe	F_EDGE_PTR	operator + ( F_EDGE_PTR src, SIZE_T value)
		{
			// A SIZE_T offset is narrowed to int before scaling by the element size.
			return	new F_EDGE_PTR((F_EDGE*)src.pointer + (int)value);
		}
		public	static	unsafe	F_EDGE_PTR	operator - ( F_EDGE_PTR src, int value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer - value);
		}
		public	static	unsafe	F_EDGE_PTR	operator - ( F_EDGE_PTR src, uint value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer - value);
		}
		public	static	unsafe	F_EDGE_PTR	operator - ( F_EDGE_PTR src, long value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer - value);
		}
		public	static	unsafe	F_EDGE_PTR	operator - ( F_EDGE_PTR src, ulong value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer - (long)value);
		}
		public	static	unsafe	F_EDGE_PTR	operator - ( F_EDGE_PTR src, SIZE_T value)
		{
			return	new F_EDGE_PTR((F_EDGE*)src.pointer - (int)value);
		}

		//-----------------
		// allocate/free method }
		//-----------------
		public	static	F_EDGE_PTR	alloc( int	_num)
		{
			// _num elements of this size are requested, with _num cast to SIZE_T exactly as given.
			int	isz = Marshal.SizeOf(typeof(F_EDGE));
			IntPtr ptr = api.fnOAL_calloc( (SIZE_T)_num, (SIZE_T)isz);

			return	(F_EDGE_PTR)ptr;
		}
		private	void	free()
		{
			// A zero handle leaves fnOAL_free uncalled.
			if( pointer != IntPtr.Zero)
			{
				api.fnOAL_free( pointer);
				this.reset();
			}
		}
		private	void	reset()
		{
			this.pointer = IntPtr.Zero;
		}

		//-------------
		// indexer access }
		//-------------
		public	unsafe	F_EDGE_PTR	at( int index)
		{
			// Counts index elements from this handle's address; a negative index moves before it.
			return	new F_EDGE_PTR( (F_EDGE*)this.pointer + index);
		}
		public	unsafe	F_EDGE*	pt( int index)
		{
			return	(F_EDGE*)this.pointer + index;
		}
		public	unsafe	F_EDGE		this[int index]
		{
			// Reads a whole F_EDGE by value from native memory at the element offset.
			get	{	return	((F_EDGE*)this.pointer)[index];}
			// Overwrites every field of element index at once with the given struct.
			set	{	((F_EDGE*)this.pointer)[index] = value;}
		}

		//------------------
		// static pointer }
		//------------------
		public	static	readonly	F_EDGE_PTR	Zero = new F_EDGE_PTR( IntPtr.Zero);
	}
	// *******************
	// F_FUZZY_BASE型のポインタ表現
	// *******************
	public struct F_FUZZY_BASE_PTR : IDisposable, IFvPtrIndexer<F_FUZZY_BASE>
	{
		/// <summary>
		/// The address of a native F_FUZZY_BASE array, or IntPtr.Zero when the handle is empty.
		/// </summary>
		private IntPtr	pointer;

		//-----------
		// static method }
		//-----------
		public static int	Size
		{
			get	{	return Marshal.SizeOf( typeof(IntPtr));}
		}
		public static int	SizeOfItem
		{
			get	{	return Marshal.SizeOf( typeof(F_FUZZY_BASE));}
		}

		//-------------
		// constructor }
		//-------------
		public	F_FUZZY_BASE_PTR( int	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_FUZZY_BASE_PTR( long	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_FUZZY_BASE_PTR( IntPtr	ptr)
		{	pointer = ptr;}
		public unsafe	F_FUZZY_BASE_PTR( void*	ptr)	
		{	pointer = new IntPtr( ptr);}

		//-----------
		// destructor }
		//-----------
		public void	Dispose()
		{
			// After this call, this variable compares equal to Zero.
			this.free();
		}

		//----------
		// operator }
		//----------
		public override bool	Equals( object	src)
		{
			if( object.ReferenceEquals( src, null))
				return	false;
			
			if( !(src is F_FUZZY_BASE_PTR))
				return	false;

			// Unboxes src and compares the two wrapped addresses.
			return	this.pointer == ((F_FUZZY_BASE_PTR)src).pointer;
		}
		public override int	GetHashCode()
		{
			return	0;

		}
		public static bool	operator == ( F_FUZZY_BASE_PTR	ope1, F_FUZZY_BASE_PTR	ope2)
		{
			if( object.ReferenceEquals( ope1,  null))
				return	object.ReferenceEquals( ope2,  null);
			else
				return	ope1.Equals( ope2);
		}
		public static bool	operator != ( F_FUZZY_BASE_PTR	ope1, F_FUZZY_BASE_PTR	ope2)
		{
			return	!(ope1 == ope2);
		}
		public static bool	operator == ( F_FUZZY_BASE_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer == ope2;
		}
		public static bool	operator != ( F_FUZZY_BASE_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer != ope2;
		}
		public static bool	operator == ( IntPtr	ope1,	F_FUZZY_BASE_PTR	ope2)
		{
			return	ope1 == ope2.pointer;
		}
		public static bool	operator != ( IntPtr	ope1,	F_FUZZY_BASE_PTR	ope2)
		{
			return	ope1 != ope2.pointer;
		}

		//-------
		// method }
		//-------
		public int	ToInt32()
		{
			return	((System.IntPtr)this.pointer).ToInt32();
		}
		public long	ToInt64()
		{
			return	((System.IntPtr)this.pointer).ToInt64();
		}
		public unsafe void*	ToPointer()
		{
			// Returns the address as an untyped pointer; callers cast it to F_FUZZY_BASE* or use
			// pt.
			return	((System.IntPtr)this.pointer).ToPointer();
		}
		public override string	ToString()
		{
			return	this.pointer.ToString();
		}
		public string	ToString(string format)
		{
			return	this.pointer.ToString( format);
		}

		//-------------
		// type cast method }
		//-------------
		public	static	explicit	operator int (F_FUZZY_BASE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt32();}
		public	static	explicit	operator F_FUZZY_BASE_PTR ( int src) 
		{	return	new F_FUZZY_BASE_PTR( src);}
		public	static	explicit	operator long (F_FUZZY_BASE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt64();}
		public	static	explicit	operator F_FUZZY_BASE_PTR ( long src) 
		{	return	new F_FUZZY_BASE_PTR( src);}
		public	static	unsafe	explicit	operator void* (F_FUZZY_BASE_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToPointer();}
		public	static	unsafe	explicit	operator F_FUZZY_BASE_PTR ( void* src) 
		{	return	new F_FUZZY_BASE_PTR( src);}
		public	static	implicit	operator IntPtr (F_FUZZY_BASE_PTR src) 
		{	return src.pointer;}
		public	static	implicit	operator F_FUZZY_BASE_PTR (IntPtr src) 
		{	return	new F_FUZZY_BASE_PTR( src);}

		//--------------------------
		// pointer calculate method }
		//--------------------------
		public	static	unsafe	F_FUZZY_BASE_PTR	operator + ( F_FUZZY_BASE_PTR src, int value)
		{
			// The offset is scaled by the size of F_FUZZY_BASE. For example, + 1 moves one whole
			// element.
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer + value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator + ( F_FUZZY_BASE_PTR src, uint value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer + value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator + ( F_FUZZY_BASE_PTR src, long value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer + value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator + ( F_FUZZY_BASE_PTR src, ulong value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer + (long)value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator + ( F_FUZZY_BASE_PTR src, SIZE_T value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer + (int)value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator - ( F_FUZZY_BASE_PTR src, int value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer - value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator - ( F_FUZZY_BASE_PTR src, uint value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer - value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator - ( F_FUZZY_BASE_PTR src, long value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer - value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator - ( F_FUZZY_BASE_PTR src, ulong value)
		{
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer - (long)value);
		}
		public	static	unsafe	F_FUZZY_BASE_PTR	operator - ( F_FUZZY_BASE_PTR src, SIZE_T value)
		{
			// A SIZE_T offset is converted to int, then the pointer moves back by that many
			// elements.
			return	new F_FUZZY_BASE_PTR((F_FUZZY_BASE*)src.pointer - (int)value);
		}

		//-----------------
		// allocate/free method }
		//-----------------
		public	static	F_FUZZY_BASE_PTR	alloc( int	_num)
		{
			int	isz = Marshal.SizeOf(typeof(F_FUZZY_BASE));
			// Allocation size is _num times the marshaled size of F_FUZZY_BASE, passed as two
			// separate SIZE_T arguments.
			IntPtr ptr = api.fnOAL_calloc( (SIZE_T)_num, (SIZE_T)isz);

			return	(F_FUZZY_BASE_PTR)ptr;
		}
		private	void	free()
		{
			if( pointer != IntPtr.Zero)
			{
				api.fnOAL_free( pointer);
				// Zeroing here keeps a repeated Dispose from passing the address to fnOAL_free
				// again.
				this.reset();
			}
		}
		private	void	reset()
		{
			this.pointer = IntPtr.Zero;
		}

		//-------------
		// indexer access }
		//-------------
		public	unsafe	F_FUZZY_BASE_PTR	at( int index)
		{
			return	new F_FUZZY_BASE_PTR( (F_FUZZY_BASE*)this.pointer + index);
		}
		public	unsafe	F_FUZZY_BASE*	pt( int index)
		{
			// Returns a raw pointer, so a field assignment through it changes native memory
			// directly, unlike assigning a field of an indexer result.
			return	(F_FUZZY_BASE*)this.pointer + index;
		}
		public	unsafe	F_FUZZY_BASE		this[int index]
		{
			get	{	return	((F_FUZZY_BASE*)this.pointer)[index];}
			set	{	((F_FUZZY_BASE*)this.pointer)[index] = value;}
		}

		//------------------
		// static pointer }
		//------------------
		public	static	readonly	F_FUZZY_BASE_PTR	Zero = new F_FUZZY_BASE_PTR( IntPtr.Zero);
	}
	// *******************
	// F_FUZZY_SPEC型のポインタ表現
	// *******************
	public struct F_FUZZY_SPEC_PTR : IDisposable, IFvPtrIndexer<F_FUZZY_SPEC>
	{
		/// <summary>
		/// The address of a native F_FUZZY_SPEC array, or IntPtr.Zero when the handle is empty.
		/// </summary>
		private IntPtr	pointer;

		//-----------
		// static method }
		//-----------
		public static int	Size
		{
			get	{	return Marshal.SizeOf( typeof(IntPtr));}
		}
		public static int	SizeOfItem
		{
			// The marshaled size of F_FUZZY_SPEC; pointer arithmetic below scales by the element
			// type instead.
			get	{	return Marshal.SizeOf( typeof(F_FUZZY_SPEC));}
		}

		//-------------
		// constructor }
		//-------------
		public	F_FUZZY_SPEC_PTR( int	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_FUZZY_SPEC_PTR( long	ptr)	
		{	pointer = new IntPtr( ptr);}
		public	F_FUZZY_SPEC_PTR( IntPtr	ptr)
		{	pointer = ptr;}
		public unsafe	F_FUZZY_SPEC_PTR( void*	ptr)	
		{	pointer = new IntPtr( ptr);}

		//-----------
		// destructor }
		//-----------
		public void	Dispose()
		{
			this.free();
		}

		//----------
		// operator }
		//----------
		public override bool	Equals( object	src)
		{
			// A null argument returns false without any type test.
			if( object.ReferenceEquals( src, null))
				return	false;
			
			if( !(src is F_FUZZY_SPEC_PTR))
				return	false;

			return	this.pointer == ((F_FUZZY_SPEC_PTR)src).pointer;
		}
		public override int	GetHashCode()
		{
			return	0;

		}
		public static bool	operator == ( F_FUZZY_SPEC_PTR	ope1, F_FUZZY_SPEC_PTR	ope2)
		{
			if( object.ReferenceEquals( ope1,  null))
				return	object.ReferenceEquals( ope2,  null);
			else
				return	ope1.Equals( ope2);
		}
		public static bool	operator != ( F_FUZZY_SPEC_PTR	ope1, F_FUZZY_SPEC_PTR	ope2)
		{
			return	!(ope1 == ope2);
		}
		public static bool	operator == ( F_FUZZY_SPEC_PTR	ope1,	IntPtr	ope2)
		{
			// True when the handle holds exactly the given raw address.
			return	 ope1.pointer == ope2;
		}
		public static bool	operator != ( F_FUZZY_SPEC_PTR	ope1,	IntPtr	ope2)
		{
			return	 ope1.pointer != ope2;
		}
		public static bool	operator == ( IntPtr	ope1,	F_FUZZY_SPEC_PTR	ope2)
		{
			return	ope1 == ope2.pointer;
		}
		public static bool	operator != ( IntPtr	ope1,	F_FUZZY_SPEC_PTR	ope2)
		{
			return	ope1 != ope2.pointer;
		}

		//-------
		// method }
		//-------
		public int	ToInt32()
		{
			return	((System.IntPtr)this.pointer).ToInt32();
		}
		public long	ToInt64()
		{
			return	((System.IntPtr)this.pointer).ToInt64();
		}
		public unsafe void*	ToPointer()
		{
			return	((System.IntPtr)this.pointer).ToPointer();
		}
		public override string	ToString()
		{
			return	this.pointer.ToString();
		}
		public string	ToString(string format)
		{
			return	this.pointer.ToString( format);
		}

		//-------------
		// type cast method }
		//-------------
		public	static	explicit	operator int (F_FUZZY_SPEC_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt32();}
		/// <summary>
		/// Builds a handle from an int address; the conversion is explicit because any integer is
		/// accepted as an address.
		/// </summary>
		public	static	explicit	operator F_FUZZY_SPEC_PTR ( int src) 
		{	return	new F_FUZZY_SPEC_PTR( src);}
		public	static	explicit	operator long (F_FUZZY_SPEC_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToInt64();}
		public	static	explicit	operator F_FUZZY_SPEC_PTR ( long src) 
		{	return	new F_FUZZY_SPEC_PTR( src);}
		public	static	unsafe	explicit	operator void* (F_FUZZY_SPEC_PTR src) 
		{	return	((System.IntPtr)src.pointer).ToPointer();}
		public	static	unsafe	explicit	operator F_FUZZY_SPEC_PTR ( void* src) 
		{	return	new F_FUZZY_SPEC_PTR( src);}
		public	static	implicit	operator IntPtr (F_FUZZY_SPEC_PTR src) 
		{	return src.pointer;}
		public	static	implicit	operator F_FUZZY_SPEC_PTR (IntPtr src) 
		{	return	new F_FUZZY_SPEC_PTR( src);}

		//--------------------------
		// pointer calculate method }
		//--------------------------
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator + ( F_FUZZY_SPEC_PTR src, int value)
		{
			// The result lies index elements past src. Nothing checks it against the allocated
			// range.
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer + value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator + ( F_FUZZY_SPEC_PTR src, uint value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer + value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator + ( F_FUZZY_SPEC_PTR src, long value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer + value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator + ( F_FUZZY_SPEC_PTR src, ulong value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer + (long)value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator + ( F_FUZZY_SPEC_PTR src, SIZE_T value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer + (int)value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator - ( F_FUZZY_SPEC_PTR src, int value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer - value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator - ( F_FUZZY_SPEC_PTR src, uint value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer - value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator - ( F_FUZZY_SPEC_PTR src, long value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer - value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator - ( F_FUZZY_SPEC_PTR src, ulong value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer - (long)value);
		}
		public	static	unsafe	F_FUZZY_SPEC_PTR	operator - ( F_FUZZY_SPEC_PTR src, SIZE_T value)
		{
			return	new F_FUZZY_SPEC_PTR((F_FUZZY_SPEC*)src.pointer - (int)value);
		}

		//-----------------
		// allocate/free method }
		//-----------------
		public	static	F_FUZZY_SPEC_PTR	alloc( int	_num)
		{
			int	isz = Marshal.SizeOf(typeof(F_FUZZY_SPEC));
			// The returned address is wrapped by the explicit IntPtr-to-handle conversion below.
			IntPtr ptr = api.fnOAL_calloc( (SIZE_T)_num, (SIZE_T)isz);

			return	(F_FUZZY_SPEC_PTR)ptr;
		}
		private	void	free()
		{
			// A handle equal to IntPtr.Zero is left as it is.
			if( pointer != IntPtr.Zero)
			{
				api.fnOAL_free( pointer);
				this.reset();
			}
		}
		private	void	reset()
		{
			this.pointer = IntPtr.Zero;
		}

		//-------------
		// indexer access }
		//-------------
		public	unsafe	F_FUZZY_SPEC_PTR	at( int index)
		{
			// Returns a handle to element index that shares memory with this one, so disposing
			// either one frees the whole array from this address.
			return	new F_FUZZY_SPEC_PTR( (F_FUZZY_SPEC*)this.pointer + index);
		}
		public	unsafe	F_FUZZY_SPEC*	pt( int index)
		{
			return	(F_FUZZY_SPEC*)this.pointer + index;
		}
		public	unsafe	F_FUZZY_SPEC		this[int index]
		{
			// Returns a copy of the F_FUZZY_SPEC at the element offset.
			get	{	return	((F_FUZZY_SPEC*)this.pointer)[index];}
			// Writes the whole struct into native memory at element index.
			set	{	((F_FUZZY_SPEC*)this.pointer)[index] = value;}
		}

		//------------------
		// static pointer }
		//------------------
		public	static	readonly	F_FUZZY_SPEC_PTR	Zero = new F_FUZZY_SPEC_PTR( IntPtr.Zero);
	}
}
