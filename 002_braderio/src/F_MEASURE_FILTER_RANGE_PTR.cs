/*
 * Presents a native block of F_MEASURE_FILTER_RANGE items as a typed pointer over one IntPtr
 * field. A caller usually creates the block with alloc. The caller then reads and writes items
 * with the indexer, or gets item addresses with at, pt and the + and - operators, and finally
 * calls Dispose on one copy. The conversions to and from int, long, void* and IntPtr move the same
 * address between managed and native calls without changing it.
 */
namespace braderio {
    using System;
    using System.Runtime.InteropServices;


    public struct F_MEASURE_FILTER_RANGE_PTR : IDisposable, IFvPtrIndexer<F_MEASURE_FILTER_RANGE> {
		/// <summary>
		/// The null address. Comparing a wrapper with Zero, or with IntPtr.Zero, tells whether it
		/// points to anything.
		/// </summary>
		public static readonly F_MEASURE_FILTER_RANGE_PTR Zero = new F_MEASURE_FILTER_RANGE_PTR(IntPtr.Zero);
		private IntPtr pointer;

		public static int/*!< サイズ */ Size {
			get { return IntPtr.Size; }
		}

		/// <summary>
		/// alloc sizes the block with this marshaled size, while the operators and indexer step by
		/// sizeof. The two agree only for items whose in-memory layout has the same size as their
		/// marshaled layout.
		/// </summary>
		public static int/*!< アイテムのデータサイズ */ SizeOfItem {
			get { return Marshal.SizeOf(typeof(F_MEASURE_FILTER_RANGE)); }
		}

		public F_MEASURE_FILTER_RANGE_PTR(int/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_MEASURE_FILTER_RANGE_PTR(long/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_MEASURE_FILTER_RANGE_PTR(IntPtr/*!< ポインタ */ ptr) { pointer = ptr; }
		unsafe public F_MEASURE_FILTER_RANGE_PTR(void* /*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }

		public void Dispose() { free(); }

		public override bool Equals(object/*!< 比較データ */ src) {
			if (object.ReferenceEquals(src, null)) return false;

			if (!(src is F_MEASURE_FILTER_RANGE_PTR)) return false;

			return pointer == ((F_MEASURE_FILTER_RANGE_PTR)src)/*!< カスト済みの物 */.pointer;
		}

		/// <summary>
		/// All instances hash to 0, which is consistent with Equals but gives no spread in hashed
		/// collections.
		/// </summary>
		public override int GetHashCode() { return 0; }

		/// <summary>
		/// Two wrappers are equal exactly when their addresses match, as decided by Equals.
		/// </summary>
		public static bool operator ==(F_MEASURE_FILTER_RANGE_PTR/*!< オペランド1 */ ope1, F_MEASURE_FILTER_RANGE_PTR/*!< オペランド2 */ ope2) {
			if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);

			return ope1.Equals(ope2);
		}
		public static bool operator !=(F_MEASURE_FILTER_RANGE_PTR/*!< オペランド1 */ ope1, F_MEASURE_FILTER_RANGE_PTR/*!< オペランド2 */ ope2) { return !(ope1 == ope2); }

		public static bool operator ==(F_MEASURE_FILTER_RANGE_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(F_MEASURE_FILTER_RANGE_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer != ope2; }

		public static bool operator ==(IntPtr/*!< オペランド1 */ ope1, F_MEASURE_FILTER_RANGE_PTR/*!< オペランド2 */ ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr/*!< オペランド1 */ ope1, F_MEASURE_FILTER_RANGE_PTR/*!< オペランド2 */ ope2) { return ope1 != ope2.pointer; }

		public Int32 ToInt32() { return pointer.ToInt32(); }
		public Int64 ToInt64() { return pointer.ToInt64(); }
		unsafe public void* ToPointer() { return pointer.ToPointer(); }

		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }

		/// <summary>
		/// Explicit conversions expose the raw address. The int form throws OverflowException when
		/// a 64-bit address does not fit in 32 bits.
		/// </summary>
		unsafe public static explicit operator int(F_MEASURE_FILTER_RANGE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt32(); }
		public static explicit operator F_MEASURE_FILTER_RANGE_PTR(int/*!< カスト元データ */ src) { return new F_MEASURE_FILTER_RANGE_PTR(src); }
		unsafe public static explicit operator long(F_MEASURE_FILTER_RANGE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt64(); }
		public static explicit operator F_MEASURE_FILTER_RANGE_PTR(long/*!< カスト元データ */ src) { return new F_MEASURE_FILTER_RANGE_PTR(src); }
		unsafe public static explicit operator void*(F_MEASURE_FILTER_RANGE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToPointer(); }
		unsafe public static explicit operator F_MEASURE_FILTER_RANGE_PTR(void* /*!< カスト元データ */ src) { return new F_MEASURE_FILTER_RANGE_PTR(src); }

		/// <summary>
		/// Implicit conversions let an IntPtr from native code become a wrapper, and the reverse,
		/// with no cast.
		/// </summary>
		public static implicit operator IntPtr(F_MEASURE_FILTER_RANGE_PTR/*!< カスト元データ */ src) { return src.pointer; }
		public static implicit operator F_MEASURE_FILTER_RANGE_PTR(IntPtr/*!< カスト元データ */ src) { return new F_MEASURE_FILTER_RANGE_PTR(src); }

		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator +(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, Int32 value/*!< 加算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((F_MEASURE_FILTER_RANGE*)src.pointer.ToPointer()) + value); }
		/// <summary>
		/// The byte distance is computed by hand. With an 8-byte item, p + 4u moves 32 bytes,
		/// because uint times int is evaluated as long.
		/// </summary>
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator +(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, UInt32 value/*!< 加算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_MEASURE_FILTER_RANGE)); }
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator +(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, Int64 value/*!< 加算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_MEASURE_FILTER_RANGE)); }
		/// <summary>
		/// The UInt64 count is cast to Int64 first, so counts above Int64.MaxValue become negative
		/// and move the address backwards.
		/// </summary>
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator +(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, UInt64 value/*!< 加算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((byte*)src.pointer.ToPointer()) + (Int64)value * sizeof(F_MEASURE_FILTER_RANGE)); }
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator +(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, SIZE_T value/*!< 加算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((F_MEASURE_FILTER_RANGE*)src.pointer.ToPointer()) + (int)value); }

		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator -(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, Int32 value/*!< 減算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((F_MEASURE_FILTER_RANGE*)src.pointer.ToPointer()) - value); }
		/// <summary>
		/// Moves back by value items through the same byte-pointer scaling as the UInt32 addition.
		/// </summary>
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator -(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, UInt32 value/*!< 減算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_MEASURE_FILTER_RANGE)); }
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator -(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, Int64 value/*!< 減算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_MEASURE_FILTER_RANGE)); }
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator -(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, UInt64 value/*!< 減算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((byte*)src.pointer.ToPointer()) - (Int64)value * sizeof(F_MEASURE_FILTER_RANGE)); }
		unsafe public static F_MEASURE_FILTER_RANGE_PTR operator -(F_MEASURE_FILTER_RANGE_PTR src/*!< ポインタ */, SIZE_T value/*!< 減算値 */) { return new F_MEASURE_FILTER_RANGE_PTR(((F_MEASURE_FILTER_RANGE*)src.pointer.ToPointer()) - (int)value); }

		/// <summary>
		/// Requests _num items through api.fnOAL_calloc and wraps the returned address unchanged.
		/// Release goes through Dispose on exactly one copy, since copies share the address.
		/// </summary>
		public static F_MEASURE_FILTER_RANGE_PTR/*!< 確保したアドレス */ alloc(int/*!< アイテム数 */ _num) {
			Int32 _mSize = Marshal.SizeOf(typeof(F_MEASURE_FILTER_RANGE));

			IntPtr _Ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_mSize);
			return (F_MEASURE_FILTER_RANGE_PTR)_Ptr;
		}

		private void free() {
			if (pointer != IntPtr.Zero) {
				api.fnOAL_free(pointer);
				reset();
			}
		}

		private void reset() {
			pointer = IntPtr.Zero;
		}

		/// <summary>
		/// Builds a wrapper index items away from this one without reading memory.
		/// </summary>
		unsafe public F_MEASURE_FILTER_RANGE_PTR at(int index) { return new F_MEASURE_FILTER_RANGE_PTR(((F_MEASURE_FILTER_RANGE*)pointer.ToPointer()) + index); }

		unsafe public F_MEASURE_FILTER_RANGE* pt(int index) { return ((F_MEASURE_FILTER_RANGE*)pointer.ToPointer()) + index; }

		/// <summary>
		/// Indexes with no bounds check, so index must stay within the count passed to alloc. The
		/// getter returns a copy of the item.
		/// </summary>
		unsafe public F_MEASURE_FILTER_RANGE this[int index/*!< ポインタの配列の添字, or 配列の添字 */] { get { return ((F_MEASURE_FILTER_RANGE*)pointer.ToPointer())[index]; } set { ((F_MEASURE_FILTER_RANGE*)pointer.ToPointer())[index] = value; } }
	}
}
