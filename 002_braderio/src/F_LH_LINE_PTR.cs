/*
 * Holds the address of a native array of F_LH_LINE items and exposes it like a C pointer. The only
 * state is one IntPtr, created by alloc through api.fnOAL_calloc or taken from native code through
 * a conversion. That address is released once by Dispose. Reads, writes and offset calculations
 * all start from that address and do no range checks.
 */
namespace braderio {
    using System;
    using System.Runtime.InteropServices;


    public struct F_LH_LINE_PTR : IDisposable, IFvPtrIndexer<F_LH_LINE> {
		public static readonly F_LH_LINE_PTR Zero = new F_LH_LINE_PTR(IntPtr.Zero);
		private IntPtr pointer;

		public static int/*!< サイズ */ Size {
			get { return IntPtr.Size; }
		}

		public static int/*!< アイテムのデータサイズ */ SizeOfItem {
			get { return Marshal.SizeOf(typeof(F_LH_LINE)); }
		}

		public F_LH_LINE_PTR(int/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_LH_LINE_PTR(long/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_LH_LINE_PTR(IntPtr/*!< ポインタ */ ptr) { pointer = ptr; }
		unsafe public F_LH_LINE_PTR(void* /*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }

		/// <summary>
		/// Guarded by the non-zero check in free, so disposing Zero, or disposing the same variable
		/// twice, does nothing.
		/// </summary>
		public void Dispose() { free(); }

		/// <summary>
		/// Returns false for null and for any other type, including a boxed IntPtr; otherwise it
		/// compares the two addresses.
		/// </summary>
		public override bool Equals(object/*!< 比較データ */ src) {
			if (object.ReferenceEquals(src, null)) return false;

			if (!(src is F_LH_LINE_PTR)) return false;

			return pointer == ((F_LH_LINE_PTR)src)/*!< カスト済みの物 */.pointer;
		}

		public override int GetHashCode() { return 0; }

		public static bool operator ==(F_LH_LINE_PTR/*!< オペランド1 */ ope1, F_LH_LINE_PTR/*!< オペランド2 */ ope2) {
			if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);

			return ope1.Equals(ope2);
		}
		public static bool operator !=(F_LH_LINE_PTR/*!< オペランド1 */ ope1, F_LH_LINE_PTR/*!< オペランド2 */ ope2) { return !(ope1 == ope2); }

		/// <summary>
		/// Compares the stored address with a raw IntPtr directly, without boxing.
		/// </summary>
		public static bool operator ==(F_LH_LINE_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(F_LH_LINE_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer != ope2; }

		public static bool operator ==(IntPtr/*!< オペランド1 */ ope1, F_LH_LINE_PTR/*!< オペランド2 */ ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr/*!< オペランド1 */ ope1, F_LH_LINE_PTR/*!< オペランド2 */ ope2) { return ope1 != ope2.pointer; }

		public Int32 ToInt32() { return pointer.ToInt32(); }
		public Int64 ToInt64() { return pointer.ToInt64(); }
		unsafe public void* ToPointer() { return pointer.ToPointer(); }

		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }

		/// <summary>
		/// On a 64-bit process, converting to int throws OverflowException for an address above the
		/// 32-bit range; the long conversion does not.
		/// </summary>
		unsafe public static explicit operator int(F_LH_LINE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt32(); }
		public static explicit operator F_LH_LINE_PTR(int/*!< カスト元データ */ src) { return new F_LH_LINE_PTR(src); }
		unsafe public static explicit operator long(F_LH_LINE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt64(); }
		public static explicit operator F_LH_LINE_PTR(long/*!< カスト元データ */ src) { return new F_LH_LINE_PTR(src); }
		unsafe public static explicit operator void*(F_LH_LINE_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToPointer(); }
		unsafe public static explicit operator F_LH_LINE_PTR(void* /*!< カスト元データ */ src) { return new F_LH_LINE_PTR(src); }

		public static implicit operator IntPtr(F_LH_LINE_PTR/*!< カスト元データ */ src) { return src.pointer; }
		public static implicit operator F_LH_LINE_PTR(IntPtr/*!< カスト元データ */ src) { return new F_LH_LINE_PTR(src); }

		/// <summary>
		/// C# scales the offset by the item size, so with a 20-byte item, p + 2 moves 40 bytes.
		/// </summary>
		unsafe public static F_LH_LINE_PTR operator +(F_LH_LINE_PTR src/*!< ポインタ */, Int32 value/*!< 加算値 */) { return new F_LH_LINE_PTR(((F_LH_LINE*)src.pointer.ToPointer()) + value); }
		/// <summary>
		/// The uint count times sizeof is computed as long on a byte pointer, giving the same byte
		/// distance as the Int32 overload for the same count.
		/// </summary>
		unsafe public static F_LH_LINE_PTR operator +(F_LH_LINE_PTR src/*!< ポインタ */, UInt32 value/*!< 加算値 */) { return new F_LH_LINE_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_LH_LINE)); }
		unsafe public static F_LH_LINE_PTR operator +(F_LH_LINE_PTR src/*!< ポインタ */, Int64 value/*!< 加算値 */) { return new F_LH_LINE_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_LH_LINE)); }
		unsafe public static F_LH_LINE_PTR operator +(F_LH_LINE_PTR src/*!< ポインタ */, UInt64 value/*!< 加算値 */) { return new F_LH_LINE_PTR(((byte*)src.pointer.ToPointer()) + (Int64)value * sizeof(F_LH_LINE)); }
		unsafe public static F_LH_LINE_PTR operator +(F_LH_LINE_PTR src/*!< ポインタ */, SIZE_T value/*!< 加算値 */) { return new F_LH_LINE_PTR(((F_LH_LINE*)src.pointer.ToPointer()) + (int)value); }

		/// <summary>
		/// Mirrors the addition: the address moves back by value whole items.
		/// </summary>
		unsafe public static F_LH_LINE_PTR operator -(F_LH_LINE_PTR src/*!< ポインタ */, Int32 value/*!< 減算値 */) { return new F_LH_LINE_PTR(((F_LH_LINE*)src.pointer.ToPointer()) - value); }
		unsafe public static F_LH_LINE_PTR operator -(F_LH_LINE_PTR src/*!< ポインタ */, UInt32 value/*!< 減算値 */) { return new F_LH_LINE_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_LH_LINE)); }
		unsafe public static F_LH_LINE_PTR operator -(F_LH_LINE_PTR src/*!< ポインタ */, Int64 value/*!< 減算値 */) { return new F_LH_LINE_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_LH_LINE)); }
		unsafe public static F_LH_LINE_PTR operator -(F_LH_LINE_PTR src/*!< ポインタ */, UInt64 value/*!< 減算値 */) { return new F_LH_LINE_PTR(((byte*)src.pointer.ToPointer()) - (Int64)value * sizeof(F_LH_LINE)); }
		unsafe public static F_LH_LINE_PTR operator -(F_LH_LINE_PTR src/*!< ポインタ */, SIZE_T value/*!< 減算値 */) { return new F_LH_LINE_PTR(((F_LH_LINE*)src.pointer.ToPointer()) - (int)value); }

		/// <summary>
		/// Builds a block of _num items, each sized by Marshal.SizeOf. The returned wrapper owns it
		/// until Dispose is called.
		/// </summary>
		public static F_LH_LINE_PTR/*!< 確保したアドレス */ alloc(int/*!< アイテム数 */ _num) {
			Int32 _mSize = Marshal.SizeOf(typeof(F_LH_LINE));

			IntPtr _Ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_mSize);
			return (F_LH_LINE_PTR)_Ptr;
		}

		/// <summary>
		/// Passes the address to api.fnOAL_free and then zeroes this copy's field.
		/// </summary>
		private void free() {
			if (pointer != IntPtr.Zero) {
				api.fnOAL_free(pointer);
				reset();
			}
		}

		private void reset() {
			pointer = IntPtr.Zero;
		}

		unsafe public F_LH_LINE_PTR at(int index) { return new F_LH_LINE_PTR(((F_LH_LINE*)pointer.ToPointer()) + index); }

		unsafe public F_LH_LINE* pt(int index) { return ((F_LH_LINE*)pointer.ToPointer()) + index; }

		/// <summary>
		/// Reads or writes the item at index with no bounds check. The getter yields a copy, so
		/// changes reach native memory only through the setter or through pt.
		/// </summary>
		unsafe public F_LH_LINE this[int index/*!< ポインタの配列の添字, or 配列の添字 */] { get { return ((F_LH_LINE*)pointer.ToPointer())[index]; } set { ((F_LH_LINE*)pointer.ToPointer())[index] = value; } }
	}
}
