/*
 * Wraps one native address and treats it as the start of an array of F_GA_RANGE items, in the
 * manner of a typed C pointer. alloc gets the block from api.fnOAL_calloc. The indexer, at and pt
 * reach items by element offset, and the arithmetic operators move the address by whole items.
 * Dispose hands the block to api.fnOAL_free. The struct is copied by value, so every copy holds
 * the same address, and only the disposed copy is cleared afterwards.
 */
namespace braderio {
    using System;
    using System.Runtime.InteropServices;


    public struct F_GA_RANGE_PTR : IDisposable, IFvPtrIndexer<F_GA_RANGE> {
		public static readonly F_GA_RANGE_PTR Zero = new F_GA_RANGE_PTR(IntPtr.Zero);
		private IntPtr pointer;

		/// <summary>
		/// Size of the wrapper itself, equal to the platform pointer width of 4 or 8 bytes. It is
		/// not the size of an item; SizeOfItem gives that.
		/// </summary>
		public static int/*!< サイズ */ Size {
			get { return IntPtr.Size; }
		}

		public static int/*!< アイテムのデータサイズ */ SizeOfItem {
			get { return Marshal.SizeOf(typeof(F_GA_RANGE)); }
		}

		public F_GA_RANGE_PTR(int/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_GA_RANGE_PTR(long/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_GA_RANGE_PTR(IntPtr/*!< ポインタ */ ptr) { pointer = ptr; }
		unsafe public F_GA_RANGE_PTR(void* /*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }

		/// <summary>
		/// Frees the block only when the address is non-zero and then sets it to zero, so a second
		/// Dispose on the same variable does nothing. Copies taken before the call still hold the
		/// released address.
		/// </summary>
		public void Dispose() { free(); }

		/// <summary>
		/// Equal only to another boxed F_GA_RANGE_PTR with the same address. A boxed IntPtr gives
		/// false even when the addresses match; the mixed operators below handle that comparison.
		/// </summary>
		public override bool Equals(object/*!< 比較データ */ src) {
			if (object.ReferenceEquals(src, null)) return false;

			if (!(src is F_GA_RANGE_PTR)) return false;

			return pointer == ((F_GA_RANGE_PTR)src)/*!< カスト済みの物 */.pointer;
		}

		public override int GetHashCode() { return 0; }

		public static bool operator ==(F_GA_RANGE_PTR/*!< オペランド1 */ ope1, F_GA_RANGE_PTR/*!< オペランド2 */ ope2) {
			if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);

			return ope1.Equals(ope2);
		}
		public static bool operator !=(F_GA_RANGE_PTR/*!< オペランド1 */ ope1, F_GA_RANGE_PTR/*!< オペランド2 */ ope2) { return !(ope1 == ope2); }

		public static bool operator ==(F_GA_RANGE_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(F_GA_RANGE_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer != ope2; }

		public static bool operator ==(IntPtr/*!< オペランド1 */ ope1, F_GA_RANGE_PTR/*!< オペランド2 */ ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr/*!< オペランド1 */ ope1, F_GA_RANGE_PTR/*!< オペランド2 */ ope2) { return ope1 != ope2.pointer; }

		public Int32 ToInt32() { return pointer.ToInt32(); }
		public Int64 ToInt64() { return pointer.ToInt64(); }
		unsafe public void* ToPointer() { return pointer.ToPointer(); }

		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }

		unsafe public static explicit operator int(F_GA_RANGE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt32(); }
		public static explicit operator F_GA_RANGE_PTR(int/*!< カスト元データ */ src) { return new F_GA_RANGE_PTR(src); }
		unsafe public static explicit operator long(F_GA_RANGE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt64(); }
		public static explicit operator F_GA_RANGE_PTR(long/*!< カスト元データ */ src) { return new F_GA_RANGE_PTR(src); }
		unsafe public static explicit operator void*(F_GA_RANGE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToPointer(); }
		unsafe public static explicit operator F_GA_RANGE_PTR(void* /*!< カスト元データ */ src) { return new F_GA_RANGE_PTR(src); }

		public static implicit operator IntPtr(F_GA_RANGE_PTR/*!< カスト元データ */ src) { return src.pointer; }
		public static implicit operator F_GA_RANGE_PTR(IntPtr/*!< カスト元データ */ src) { return new F_GA_RANGE_PTR(src); }

		unsafe public static F_GA_RANGE_PTR operator +(F_GA_RANGE_PTR src/*!< ポインタ */, Int32 value/*!< 加算値 */) { return new F_GA_RANGE_PTR(((F_GA_RANGE*)src.pointer.ToPointer()) + value); }
		/// <summary>
		/// Scales by hand on a byte pointer. C# computes uint times int as long, so with a 12-byte
		/// item, p + 5u moves 60 bytes.
		/// </summary>
		unsafe public static F_GA_RANGE_PTR operator +(F_GA_RANGE_PTR src/*!< ポインタ */, UInt32 value/*!< 加算値 */) { return new F_GA_RANGE_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_GA_RANGE)); }
		unsafe public static F_GA_RANGE_PTR operator +(F_GA_RANGE_PTR src/*!< ポインタ */, Int64 value/*!< 加算値 */) { return new F_GA_RANGE_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_GA_RANGE)); }
		/// <summary>
		/// The unsigned count is cast to Int64 before scaling, so values above Int64.MaxValue turn
		/// negative and move the address backwards.
		/// </summary>
		unsafe public static F_GA_RANGE_PTR operator +(F_GA_RANGE_PTR src/*!< ポインタ */, UInt64 value/*!< 加算値 */) { return new F_GA_RANGE_PTR(((byte*)src.pointer.ToPointer()) + (Int64)value * sizeof(F_GA_RANGE)); }
		unsafe public static F_GA_RANGE_PTR operator +(F_GA_RANGE_PTR src/*!< ポインタ */, SIZE_T value/*!< 加算値 */) { return new F_GA_RANGE_PTR(((F_GA_RANGE*)src.pointer.ToPointer()) + (int)value); }

		unsafe public static F_GA_RANGE_PTR operator -(F_GA_RANGE_PTR src/*!< ポインタ */, Int32 value/*!< 減算値 */) { return new F_GA_RANGE_PTR(((F_GA_RANGE*)src.pointer.ToPointer()) - value); }
		unsafe public static F_GA_RANGE_PTR operator -(F_GA_RANGE_PTR src/*!< ポインタ */, UInt32 value/*!< 減算値 */) { return new F_GA_RANGE_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_GA_RANGE)); }
		unsafe public static F_GA_RANGE_PTR operator -(F_GA_RANGE_PTR src/*!< ポインタ */, Int64 value/*!< 減算値 */) { return new F_GA_RANGE_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_GA_RANGE)); }
		unsafe public static F_GA_RANGE_PTR operator -(F_GA_RANGE_PTR src/*!< ポインタ */, UInt64 value/*!< 減算値 */) { return new F_GA_RANGE_PTR(((byte*)src.pointer.ToPointer()) - (Int64)value * sizeof(F_GA_RANGE)); }
		unsafe public static F_GA_RANGE_PTR operator -(F_GA_RANGE_PTR src/*!< ポインタ */, SIZE_T value/*!< 減算値 */) { return new F_GA_RANGE_PTR(((F_GA_RANGE*)src.pointer.ToPointer()) - (int)value); }

		/// <summary>
		/// Asks api.fnOAL_calloc for _num items of the marshaled item size and wraps whatever
		/// address it returns. The block is handed back later through Dispose on one copy of the
		/// result.
		/// </summary>
		public static F_GA_RANGE_PTR/*!< 確保したアドレス */ alloc(int/*!< アイテム数 */ _num) {
			Int32 _mSize = Marshal.SizeOf(typeof(F_GA_RANGE));

			IntPtr _Ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_mSize);
			return (F_GA_RANGE_PTR)_Ptr;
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

		unsafe public F_GA_RANGE_PTR at(int index) { return new F_GA_RANGE_PTR(((F_GA_RANGE*)pointer.ToPointer()) + index); }

		unsafe public F_GA_RANGE* pt(int index) { return ((F_GA_RANGE*)pointer.ToPointer()) + index; }

		/// <summary>
		/// Reads or writes a copy of the item at index with no bounds check, so index must lie
		/// inside the count given to alloc. Because the getter yields a copy, changing one field
		/// means writing the whole item back or going through pt.
		/// </summary>
		unsafe public F_GA_RANGE this[int index/*!< ポインタの配列の添字, or 配列の添字 */] { get { return ((F_GA_RANGE*)pointer.ToPointer())[index]; } set { ((F_GA_RANGE*)pointer.ToPointer())[index] = value; } }
	}
}
