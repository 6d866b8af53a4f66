/*
 * Gives typed, array-like access to a native block of F_GS_RESULT items held as a single IntPtr.
 * Memory comes from alloc through api.fnOAL_calloc and goes back through Dispose and
 * api.fnOAL_free. Between those calls, the operators, at, pt and the indexer compute element
 * addresses from the one stored pointer without tracking any length. Implicit conversions to and
 * from IntPtr let the wrapper pass straight to native calls.
 */
namespace braderio {
    using System;
    using System.Runtime.InteropServices;


    public struct F_GS_RESULT_PTR : IDisposable, IFvPtrIndexer<F_GS_RESULT> {
		/// <summary>
		/// The null address; comparing a wrapper with Zero or with IntPtr.Zero tells whether it
		/// points anywhere.
		/// </summary>
		public static readonly F_GS_RESULT_PTR Zero = new F_GS_RESULT_PTR(IntPtr.Zero);
		private IntPtr pointer;

		public static int/*!< サイズ */ Size {
			get { return IntPtr.Size; }
		}

		public static int/*!< アイテムのデータサイズ */ SizeOfItem {
			get { return Marshal.SizeOf(typeof(F_GS_RESULT)); }
		}

		public F_GS_RESULT_PTR(int/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_GS_RESULT_PTR(long/*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }
		public F_GS_RESULT_PTR(IntPtr/*!< ポインタ */ ptr) { pointer = ptr; }
		unsafe public F_GS_RESULT_PTR(void* /*!< ポインタ */ ptr) { pointer = new IntPtr(ptr); }

		public void Dispose() { free(); }

		public override bool Equals(object/*!< 比較データ */ src) {
			if (object.ReferenceEquals(src, null)) return false;

			if (!(src is F_GS_RESULT_PTR)) return false;

			return pointer == ((F_GS_RESULT_PTR)src)/*!< カスト済みの物 */.pointer;
		}

		/// <summary>
		/// Every instance hashes to 0. That keeps equal addresses on equal hashes, but it puts all
		/// wrappers into one bucket of a hash table.
		/// </summary>
		public override int GetHashCode() { return 0; }

		/// <summary>
		/// The result comes from Equals, so two wrappers are equal exactly when their addresses
		/// match.
		/// </summary>
		public static bool operator ==(F_GS_RESULT_PTR/*!< オペランド1 */ ope1, F_GS_RESULT_PTR/*!< オペランド2 */ ope2) {
			if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);

			return ope1.Equals(ope2);
		}
		public static bool operator !=(F_GS_RESULT_PTR/*!< オペランド1 */ ope1, F_GS_RESULT_PTR/*!< オペランド2 */ ope2) { return !(ope1 == ope2); }

		public static bool operator ==(F_GS_RESULT_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer == ope2; }
		public static bool operator !=(F_GS_RESULT_PTR/*!< オペランド1 */ ope1, IntPtr/*!< オペランド2 */ ope2) { return ope1.pointer != ope2; }

		public static bool operator ==(IntPtr/*!< オペランド1 */ ope1, F_GS_RESULT_PTR/*!< オペランド2 */ ope2) { return ope1 == ope2.pointer; }
		public static bool operator !=(IntPtr/*!< オペランド1 */ ope1, F_GS_RESULT_PTR/*!< オペランド2 */ ope2) { return ope1 != ope2.pointer; }

		/// <summary>
		/// IntPtr.ToInt32 throws OverflowException in a 64-bit process when the address does not
		/// fit in 32 bits; ToInt64 always succeeds.
		/// </summary>
		public Int32 ToInt32() { return pointer.ToInt32(); }
		public Int64 ToInt64() { return pointer.ToInt64(); }
		unsafe public void* ToPointer() { return pointer.ToPointer(); }

		public override string ToString() { return pointer.ToString(); }
		public string ToString(string format) { return pointer.ToString(format); }

		unsafe public static explicit operator int(F_GS_RESULT_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt32(); }
		public static explicit operator F_GS_RESULT_PTR(int/*!< カスト元データ */ src) { return new F_GS_RESULT_PTR(src); }
		unsafe public static explicit operator long(F_GS_RESULT_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToInt64(); }
		public static explicit operator F_GS_RESULT_PTR(long/*!< カスト元データ */ src) { return new F_GS_RESULT_PTR(src); }
		unsafe public static explicit operator void*(F_GS_RESULT_PTR/*!< カスト元データ */ src) { return ((IntPtr)src.pointer).ToPointer(); }
		unsafe public static explicit operator F_GS_RESULT_PTR(void* /*!< カスト元データ */ src) { return new F_GS_RESULT_PTR(src); }

		/// <summary>
		/// Lets the wrapper go wherever an IntPtr is expected, and lets an IntPtr returned by
		/// native code be assigned straight to it.
		/// </summary>
		public static implicit operator IntPtr(F_GS_RESULT_PTR/*!< カスト元データ */ src) { return src.pointer; }
		public static implicit operator F_GS_RESULT_PTR(IntPtr/*!< カスト元データ */ src) { return new F_GS_RESULT_PTR(src); }

		/// <summary>
		/// Typed pointer arithmetic counts the offset in items, so p + 3 moves 3 *
		/// sizeof(F_GS_RESULT) bytes.
		/// </summary>
		unsafe public static F_GS_RESULT_PTR operator +(F_GS_RESULT_PTR src/*!< ポインタ */, Int32 value/*!< 加算値 */) { return new F_GS_RESULT_PTR(((F_GS_RESULT*)src.pointer.ToPointer()) + value); }
		unsafe public static F_GS_RESULT_PTR operator +(F_GS_RESULT_PTR src/*!< ポインタ */, UInt32 value/*!< 加算値 */) { return new F_GS_RESULT_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_GS_RESULT)); }
		unsafe public static F_GS_RESULT_PTR operator +(F_GS_RESULT_PTR src/*!< ポインタ */, Int64 value/*!< 加算値 */) { return new F_GS_RESULT_PTR(((byte*)src.pointer.ToPointer()) + value * sizeof(F_GS_RESULT)); }
		unsafe public static F_GS_RESULT_PTR operator +(F_GS_RESULT_PTR src/*!< ポインタ */, UInt64 value/*!< 加算値 */) { return new F_GS_RESULT_PTR(((byte*)src.pointer.ToPointer()) + (Int64)value * sizeof(F_GS_RESULT)); }
		/// <summary>
		/// The count goes through SIZE_T's int conversion and then through typed arithmetic, so it
		/// steps in items just like the Int32 overload.
		/// </summary>
		unsafe public static F_GS_RESULT_PTR operator +(F_GS_RESULT_PTR src/*!< ポインタ */, SIZE_T value/*!< 加算値 */) { return new F_GS_RESULT_PTR(((F_GS_RESULT*)src.pointer.ToPointer()) + (int)value); }

		unsafe public static F_GS_RESULT_PTR operator -(F_GS_RESULT_PTR src/*!< ポインタ */, Int32 value/*!< 減算値 */) { return new F_GS_RESULT_PTR(((F_GS_RESULT*)src.pointer.ToPointer()) - value); }
		unsafe public static F_GS_RESULT_PTR operator -(F_GS_RESULT_PTR src/*!< ポインタ */, UInt32 value/*!< 減算値 */) { return new F_GS_RESULT_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_GS_RESULT)); }
		unsafe public static F_GS_RESULT_PTR operator -(F_GS_RESULT_PTR src/*!< ポインタ */, Int64 value/*!< 減算値 */) { return new F_GS_RESULT_PTR(((byte*)src.pointer.ToPointer()) - value * sizeof(F_GS_RESULT)); }
		unsafe public static F_GS_RESULT_PTR operator -(F_GS_RESULT_PTR src/*!< ポインタ */, UInt64 value/*!< 減算値 */) { return new F_GS_RESULT_PTR(((byte*)src.pointer.ToPointer()) - (Int64)value * sizeof(F_GS_RESULT)); }
		unsafe public static F_GS_RESULT_PTR operator -(F_GS_RESULT_PTR src/*!< ポインタ */, SIZE_T value/*!< 減算値 */) { return new F_GS_RESULT_PTR(((F_GS_RESULT*)src.pointer.ToPointer()) - (int)value); }

		public static F_GS_RESULT_PTR/*!< 確保したアドレス */ alloc(int/*!< アイテム数 */ _num) {
			Int32 _mSize = Marshal.SizeOf(typeof(F_GS_RESULT));

			IntPtr _Ptr = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)_mSize);
			return (F_GS_RESULT_PTR)_Ptr;
		}

		/// <summary>
		/// Clears the field only after a real release, so a zero wrapper is never passed to
		/// api.fnOAL_free.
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

		/// <summary>
		/// Returns a new wrapper index items away from this one without touching memory; a negative
		/// index moves backwards.
		/// </summary>
		unsafe public F_GS_RESULT_PTR at(int index) { return new F_GS_RESULT_PTR(((F_GS_RESULT*)pointer.ToPointer()) + index); }

		/// <summary>
		/// Returns a raw pointer to the item at index, which lets callers change single fields in
		/// place, something the copying indexer cannot do.
		/// </summary>
		unsafe public F_GS_RESULT* pt(int index) { return ((F_GS_RESULT*)pointer.ToPointer()) + index; }

		unsafe public F_GS_RESULT this[int index/*!< ポインタの配列の添字, or 配列の添字 */] { get { return ((F_GS_RESULT*)pointer.ToPointer())[index]; } set { ((F_GS_RESULT*)pointer.ToPointer())[index] = value; } }
	}
}
