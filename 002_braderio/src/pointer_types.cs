using System;
using System.Runtime.InteropServices;

namespace braderio
{
	//ポインタを管理する構造体について--------------------------------------------------
	//. float*                            -> FLOAT_PTR
	//. F_COLOR_CHART*                    -> F_COLOR_CHART_PTR
	//. F_ARRAY_INDEX*                    -> F_ARRAY_INDEX_PTR
	//. FCOMPLEX*                         -> FCOMPLEX_PTR
	//------------------------------------------------------------------------------------

	//. float*    -> FLOAT_PTR----------------------------------------------------------------
	#region . float*  -> FLOAT_PTR
	/// <summary>
	/// float のポインタ
	/// </summary>
	public unsafe struct FLOAT_PTR : IDisposable, IFvPtrIndexer<float>
	{

		#region /// フィールド

		/// <summary>
		/// pointer
		/// </summary>
		private IntPtr pointer;

		#endregion

		#region /// コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public FLOAT_PTR(int ptr)
		{
			// An int address is sign-extended on a 64-bit process, so negative values become high
			// addresses.
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public FLOAT_PTR(long ptr)
		{
			// On a 32-bit process, new IntPtr(long) throws OverflowException when the value does
			// not fit.
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public FLOAT_PTR(nint ptr)
		{
			this.pointer = ptr;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public FLOAT_PTR(void* ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		#endregion

		#region /// プロパティ

		/// <summary>
		/// ポインタサイズを取得します。
		/// </summary>
		public static int Size { get { return IntPtr.Size; } }

		//. sizeof(float) -> int------------------------------------------------------------
		/// <summary>
		/// この型のバイトサイズを取得します。<br />
		/// C言語での sizeof (float) に相当します。
		/// </summary>
		public static int SizeOfItem
		{
			get
			{
				// Marshal.SizeOf(float) is 4, which matches the int-sized step used for indexing.
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof (float));
			}
		}
		//------------------------------------------------------------------------------------

		#endregion

		#region /// メソッド

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void Dispose()
		{
			// The struct is copied by value, so this clears only this copy. Other copies still
			// hold the address after it has been freed and must not be used or disposed again.
			this.free();
		}

		/// <summary>
		/// 同一性を判断します。
		/// </summary>
		/// <param name="src">比較対象</param>
		/// <returns>同一性見解</returns>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null))
			{
				return false;
			}
			if (!(src is FLOAT_PTR))
			{
				return false;
			}
			// Two handles are equal when they hold the same address, whatever their ownership or
			// whether the memory has been freed.
			return this.pointer == ((FLOAT_PTR)src).pointer;
		}

		/// <summary>
		/// ハッシュコードを取得します。(現在は 0 固定です。)
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// Every handle hashes to 0, which stays consistent with Equals. In hashed collections,
			// though, all handles share one bucket and lookups compare against every entry.
			return 0;
		}

		#endregion

		#region /// instance：演算-------------------------------------------------------------

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(FLOAT_PTR ope1, FLOAT_PTR ope2)
		{
			// A struct is boxed before ReferenceEquals, so this test is never true. The result
			// always comes from Equals, which compares addresses.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(FLOAT_PTR ope1, FLOAT_PTR ope2)
		{
			return !(ope1 == ope2);
		}
		#endregion

		#region  /// 演算-------------------------------------------------------------
		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(FLOAT_PTR ope1, nint ope2)
		{
			return ope1.pointer == ope2;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(FLOAT_PTR ope1, nint ope2)
		{
			return ope1.pointer != ope2;
		}

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(nint ope1, FLOAT_PTR ope2)
		{
			return ope1 == ope2.pointer;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(nint ope1, FLOAT_PTR ope2)
		{
			return ope1 != ope2.pointer;
		}

		#endregion

		#region /// 変換演算-----------------------------------------------------------

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <returns>int</returns>
		public int ToInt32()
		{
			// IntPtr.ToInt32 throws OverflowException on a 64-bit process when the address does
			// not fit in an int. Use ToInt64 there.
			return this.pointer.ToInt32();
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <returns>long</returns>
		public long ToInt64()
		{
			return this.pointer.ToInt64();
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <returns>ポインタ</returns>
		public void* ToPointer()
		{
			return this.pointer.ToPointer();
		}

		#endregion

		#region /// 変換

		/// <summary>
		/// 文字列に変換します。
		/// </summary>
		/// <returns>文字列</returns>
		public override string ToString()
		{
			return pointer.ToString();
		}

		/// <summary>
		/// 文字列(指定した書式)に変換します。
		/// </summary>
		/// <param name="format">書式</param>
		/// <returns>文字列</returns>
		public string ToString(string format)
		{
			return pointer.ToString(format);
		}
		#endregion

		#region /// 型変換(明示的)

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator int(FLOAT_PTR src)
		{
			// This conversion throws OverflowException on a 64-bit process for addresses above the
			// int range.
			return src.pointer.ToInt32();
		}

		/// <summary>
		/// int から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator FLOAT_PTR(int src)
		{
			return new FLOAT_PTR(src);
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator long(FLOAT_PTR src)
		{
			return src.pointer.ToInt64();
		}

		/// <summary>
		/// long から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator FLOAT_PTR(long src)
		{
			return new FLOAT_PTR(src);
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator void* (FLOAT_PTR src)
		{
			return src.pointer.ToPointer();
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator FLOAT_PTR(void* src)
		{
			return new FLOAT_PTR(src);
		}
		#endregion

		#region /// 型変換(黙示的)

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator nint(FLOAT_PTR src)
		{
			// The implicit conversions both ways let the +/- overloads return an nint and still
			// produce this type.
			return src.pointer;
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator FLOAT_PTR(nint src)
		{
			// Any nint converts to this type implicitly, so the result has the same ownership as
			// the source value, and calling Dispose on it frees that memory.
			return new FLOAT_PTR(src);
		}

		#endregion

		#region /// 加算・減算

		/// <summary>
		/// FLOAT_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator +(FLOAT_PTR src, int value)
		{
			// The step is counted in int-sized units, which are 4 bytes, the same as a float. For
			// example, base 1000 + 3 gives 1012.
			return new FLOAT_PTR((int*)src.pointer + value);
		}

		/// <summary>
		/// FLOAT_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator +(FLOAT_PTR src, uint value)
		{
			// The uint is widened to long before the multiply, so the product cannot overflow 32
			// bits. For example, 0x40000000 * 4 = 0x100000000 bytes.
			return src.pointer + (nint)((long)value * sizeof(int));
		}

		/// <summary>
		/// FLOAT_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator +(FLOAT_PTR src, long value)
		{
			// The product is computed in long and then converted to nint. On a 32-bit process the
			// high bits of a large result are not kept.
			return src.pointer + (nint)(value * sizeof(int));
		}

		/// <summary>
		/// FLOAT_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator +(FLOAT_PTR src, ulong value)
		{
			// Here the multiply is done in ulong and then converted to nint. Every + and -
			// overload of this type steps by the same 4 bytes per element.
			return src.pointer + (nint)(value * sizeof(int));
		}

		/// <summary>
		/// FLOAT_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator +(FLOAT_PTR src, SIZE_T value)
		{
			// The SIZE_T offset is converted to int before the pointer step, so the offset is
			// limited to the int range.
			return new FLOAT_PTR((int*)src.pointer + (int)value);
		}

		/// <summary>
		/// FLOAT_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator -(FLOAT_PTR src, int value)
		{
			// This steps back index * 4 bytes. A value larger than the distance to the start of
			// the block gives an address before the block.
			return new FLOAT_PTR((int*)src.pointer - value);
		}

		/// <summary>
		/// FLOAT_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator -(FLOAT_PTR src, uint value)
		{
			// The uint is widened to long before the multiply, which keeps the full byte count.
			return src.pointer - (nint)((long)value * sizeof(int));
		}

		/// <summary>
		/// FLOAT_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator -(FLOAT_PTR src, long value)
		{
			return src.pointer - (nint)(value * sizeof(int));
		}

		/// <summary>
		/// FLOAT_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator -(FLOAT_PTR src, ulong value)
		{
			return src.pointer - (nint)(value * sizeof(int));
		}

		/// <summary>
		/// FLOAT_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FLOAT_PTR operator -(FLOAT_PTR src, SIZE_T value)
		{
			// The SIZE_T offset is converted to int before the step, as in the + overload.
			return new FLOAT_PTR((int*)src.pointer - (int)value);
		}

		#endregion

		#region /// メモリ管理

		/// <summary>
		/// float 配列のメモリ確保
		/// </summary>
		/// <param name="_num">要素数</param>
		/// <returns>メモリ</returns>
		public static FLOAT_PTR alloc(int _num)
		{
			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(float));
			// This asks for _num elements of size bytes each. For example, _num = 10 with 4-byte
			// floats is 40 bytes. A failed allocation returns a zero pointer, which callers can
			// test with == Zero.
			nint p = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
			return (FLOAT_PTR)p;
		}

		/// <summary>
		/// メモリ開放
		/// </summary>
		private void free()
		{
			// A zero pointer is skipped, so disposing the same variable twice, or disposing Zero
			// or default, frees nothing.
			if (this.pointer != IntPtr.Zero)
			{
				// Memory is freed through the native library's own free. Use this only on blocks
				// from alloc or other native library allocations.
				api.fnOAL_free(this.pointer);
				// Clearing the field after the free makes a second Dispose on this same variable
				// do nothing.
				this.reset();
			}
		}

		/// <summary>
		/// ポインタの初期化
		/// </summary>
		private void reset()
		{
			this.pointer = IntPtr.Zero;
		}

		#endregion

		#region /// 配列アクセス

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public FLOAT_PTR at(int index)
		{
			// The result points into the same block and does not own it. Disposing it would free
			// from an interior address.
			return new FLOAT_PTR((int*)this.pointer + index);
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public float* pt(int index)
		{
			// The element address is computed as an int* and then reinterpreted as float*. Both
			// are 4 bytes, so index n is always n * 4 bytes past the base.
			return (float*)((int*)this.pointer + index);
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のデータ</returns>
		public float this[int index]
		{
			get
			{
				// This reads the float at byte offset index * 4. No bounds check is made, so the
				// caller must keep index within the allocated count.
				float* l = (float*)((int*)this.pointer + index);
				return *l;
			}
			set
			{
				// This writes at byte offset index * 4 with no bounds check. The caller keeps the
				// write inside the block.
				float* r = (float*)((int*)this.pointer + index);
				*r = value;
			}
		}

		#endregion

		#region /// フィールド(static)

		/// <summary>
		/// ゼロポインタ（ビット表現が 0 のポインタ）
		/// </summary>
		public static readonly FLOAT_PTR Zero = new FLOAT_PTR(System.IntPtr.Zero);

		#endregion

	}
	#endregion

	//. FCOMPLEX*    -> FCOMPLEX_PTR----------------------------------------------------------------
	#region . FCOMPLEX*  -> FCOMPLEX_PTR
	/// <summary>
	/// FCOMPLEXのポインタ
	/// </summary>
	public unsafe struct FCOMPLEX_PTR : IDisposable, IFvPtrIndexer<FCOMPLEX>
	{

		#region /// フィールド

		/// <summary>
		/// pointer
		/// </summary>
		private IntPtr pointer;

		#endregion

		#region /// コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public FCOMPLEX_PTR(int ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public FCOMPLEX_PTR(long ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public FCOMPLEX_PTR(nint ptr)
		{
			this.pointer = ptr;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public FCOMPLEX_PTR(void* ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		#endregion

		#region /// プロパティ

		/// <summary>
		/// ポインタサイズを取得します。
		/// </summary>
		public static int Size { get { return IntPtr.Size; } }

		//. sizeof(FCOMPLEX) -> int------------------------------------------------------------
		/// <summary>
		/// この型のバイトサイズを取得します。<br />
		/// C言語での sizeof (FCOMPLEX) に相当します。
		/// </summary>
		public static int SizeOfItem
		{
			get
			{
				// This is the marshaled size. The + and - operators use the unmanaged sizeof of
				// FCOMPLEX, so both sizes must agree.
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof (FCOMPLEX));
			}
		}
		//------------------------------------------------------------------------------------

		#endregion

		#region /// メソッド

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void Dispose()
		{
			this.free();
		}

		/// <summary>
		/// 同一性を判断します。
		/// </summary>
		/// <param name="src">比較対象</param>
		/// <returns>同一性見解</returns>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null))
			{
				return false;
			}
			if (!(src is FCOMPLEX_PTR))
			{
				return false;
			}
			return this.pointer == ((FCOMPLEX_PTR)src).pointer;
		}

		/// <summary>
		/// ハッシュコードを取得します。(現在は 0 固定です。)
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// The fixed hash keeps equal handles consistent with Equals, but all handles collide
			// in hash tables.
			return 0;
		}

		#endregion

		#region /// instance：演算-------------------------------------------------------------

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(FCOMPLEX_PTR ope1, FCOMPLEX_PTR ope2)
		{
			// Boxing means this null test is never true, so equality always compares the stored
			// addresses.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(FCOMPLEX_PTR ope1, FCOMPLEX_PTR ope2)
		{
			return !(ope1 == ope2);
		}
		#endregion

		#region  /// 演算-------------------------------------------------------------
		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(FCOMPLEX_PTR ope1, nint ope2)
		{
			return ope1.pointer == ope2;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(FCOMPLEX_PTR ope1, nint ope2)
		{
			return ope1.pointer != ope2;
		}

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(nint ope1, FCOMPLEX_PTR ope2)
		{
			return ope1 == ope2.pointer;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(nint ope1, FCOMPLEX_PTR ope2)
		{
			return ope1 != ope2.pointer;
		}

		#endregion

		#region /// 変換演算-----------------------------------------------------------

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <returns>int</returns>
		public int ToInt32()
		{
			return this.pointer.ToInt32();
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <returns>long</returns>
		public long ToInt64()
		{
			return this.pointer.ToInt64();
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <returns>ポインタ</returns>
		public void* ToPointer()
		{
			return this.pointer.ToPointer();
		}

		#endregion

		#region /// 変換

		/// <summary>
		/// 文字列に変換します。
		/// </summary>
		/// <returns>文字列</returns>
		public override string ToString()
		{
			return pointer.ToString();
		}

		/// <summary>
		/// 文字列(指定した書式)に変換します。
		/// </summary>
		/// <param name="format">書式</param>
		/// <returns>文字列</returns>
		public string ToString(string format)
		{
			return pointer.ToString(format);
		}
		#endregion

		#region /// 型変換(明示的)

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator int(FCOMPLEX_PTR src)
		{
			return src.pointer.ToInt32();
		}

		/// <summary>
		/// int から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator FCOMPLEX_PTR(int src)
		{
			return new FCOMPLEX_PTR(src);
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator long(FCOMPLEX_PTR src)
		{
			return src.pointer.ToInt64();
		}

		/// <summary>
		/// long から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator FCOMPLEX_PTR(long src)
		{
			return new FCOMPLEX_PTR(src);
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator void* (FCOMPLEX_PTR src)
		{
			return src.pointer.ToPointer();
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator FCOMPLEX_PTR(void* src)
		{
			return new FCOMPLEX_PTR(src);
		}
		#endregion

		#region /// 型変換(黙示的)

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator nint(FCOMPLEX_PTR src)
		{
			return src.pointer;
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator FCOMPLEX_PTR(nint src)
		{
			return new FCOMPLEX_PTR(src);
		}

		#endregion

		#region /// 加算・減算

		/// <summary>
		/// FCOMPLEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator +(FCOMPLEX_PTR src, int value)
		{
			return new FCOMPLEX_PTR((FCOMPLEX*)src.pointer + value);
		}

		/// <summary>
		/// FCOMPLEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator +(FCOMPLEX_PTR src, uint value)
		{
			// The uint is widened to long before it is multiplied by the element size.
			return src.pointer + (nint)(value * sizeof(FCOMPLEX));
		}

		/// <summary>
		/// FCOMPLEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator +(FCOMPLEX_PTR src, long value)
		{
			return src.pointer + (nint)(value * sizeof(FCOMPLEX));
		}

		/// <summary>
		/// FCOMPLEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator +(FCOMPLEX_PTR src, ulong value)
		{
			// The ulong is converted to long before the multiply. Values above long.MaxValue
			// become negative, so the step goes backward.
			return src.pointer + (nint)((long)value * sizeof(FCOMPLEX));
		}

		/// <summary>
		/// FCOMPLEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator +(FCOMPLEX_PTR src, SIZE_T value)
		{
			// The SIZE_T offset is converted to int, so it is limited to the int range.
			return new FCOMPLEX_PTR((FCOMPLEX*)src.pointer + (int)value);
		}

		/// <summary>
		/// FCOMPLEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator -(FCOMPLEX_PTR src, int value)
		{
			return new FCOMPLEX_PTR((FCOMPLEX*)src.pointer - value);
		}

		/// <summary>
		/// FCOMPLEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator -(FCOMPLEX_PTR src, uint value)
		{
			return src.pointer - (nint)(value * sizeof(FCOMPLEX));
		}

		/// <summary>
		/// FCOMPLEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator -(FCOMPLEX_PTR src, long value)
		{
			return src.pointer - (nint)(value * sizeof(FCOMPLEX));
		}

		/// <summary>
		/// FCOMPLEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator -(FCOMPLEX_PTR src, ulong value)
		{
			return src.pointer - (nint)((long)value * sizeof(FCOMPLEX));
		}

		/// <summary>
		/// FCOMPLEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static FCOMPLEX_PTR operator -(FCOMPLEX_PTR src, SIZE_T value)
		{
			return new FCOMPLEX_PTR((FCOMPLEX*)src.pointer - (int)value);
		}

		#endregion

		#region /// メモリ管理

		/// <summary>
		/// FCOMPLEX 配列のメモリ確保
		/// </summary>
		/// <param name="_num">要素数</param>
		/// <returns>メモリ</returns>
		public static FCOMPLEX_PTR alloc(int _num)
		{
			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(FCOMPLEX));
			// This asks for _num elements of the marshaled FCOMPLEX size. The caller owns the
			// result and releases it with Dispose.
			nint p = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
			return (FCOMPLEX_PTR)p;
		}

		/// <summary>
		/// メモリ開放
		/// </summary>
		private void free()
		{
			if (this.pointer != IntPtr.Zero)
			{
				// Use the native free only for memory the native library allocated. Blocks from
				// any other allocator must not be passed here.
				api.fnOAL_free(this.pointer);
				// Clearing the field stops a repeated Dispose on this variable from freeing the
				// block again.
				this.reset();
			}
		}

		/// <summary>
		/// ポインタの初期化
		/// </summary>
		private void reset()
		{
			this.pointer = IntPtr.Zero;
		}

		#endregion

		#region /// 配列アクセス

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public FCOMPLEX_PTR at(int index)
		{
			// The returned handle points into the same block. Only the handle returned by alloc
			// should be disposed.
			return new FCOMPLEX_PTR((FCOMPLEX*)this.pointer + index);
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public FCOMPLEX* pt(int index)
		{
			// The address moves forward by index * sizeof(FCOMPLEX) bytes. No bounds check is
			// made.
			return (FCOMPLEX*)this.pointer + index;
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のデータ</returns>
		public FCOMPLEX this[int index]
		{
			get
			{
				// The element is copied out by value, so changing the returned FCOMPLEX does not
				// change native memory. Write it back through the setter or through pt.
				FCOMPLEX* l = (FCOMPLEX*)this.pointer + index;
				return *l;
			}
			set
			{
				FCOMPLEX* r = (FCOMPLEX*)this.pointer + index;
				*r = value;
			}
		}

		#endregion

		#region /// フィールド(static)

		/// <summary>
		/// ゼロポインタ（ビット表現が 0 のポインタ）
		/// </summary>
		public static readonly FCOMPLEX_PTR Zero = new FCOMPLEX_PTR(System.IntPtr.Zero);

		#endregion

	}
	#endregion

	//. F_COLOR_CHART*    -> F_COLOR_CHART_PTR----------------------------------------------------------------
	#region . F_COLOR_CHART*  -> F_COLOR_CHART_PTR
	/// <summary>
	/// F_COLOR_CHARTのポインタ
	/// </summary>
	public unsafe struct F_COLOR_CHART_PTR : IDisposable, IFvPtrIndexer<F_COLOR_CHART>
	{

		#region /// フィールド

		/// <summary>
		/// pointer
		/// </summary>
		private IntPtr pointer;

		#endregion

		#region /// コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public F_COLOR_CHART_PTR(int ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public F_COLOR_CHART_PTR(long ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public F_COLOR_CHART_PTR(nint ptr)
		{
			this.pointer = ptr;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public F_COLOR_CHART_PTR(void* ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		#endregion

		#region /// プロパティ

		/// <summary>
		/// ポインタサイズを取得します。
		/// </summary>
		public static int Size { get { return IntPtr.Size; } }

		//. sizeof(P_COLOR_CHART) -> int------------------------------------------------------------
		/// <summary>
		/// この型のバイトサイズを取得します。<br />
		/// C言語での sizeof (P_COLOR_CHART) に相当します。
		/// </summary>
		public static int SizeOfItem
		{
			get
			{
				// This reports the size of the native record, P_COLOR_CHART.
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof (P_COLOR_CHART));
			}
		}
		//------------------------------------------------------------------------------------

		#endregion

		#region /// メソッド

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void Dispose()
		{
			this.free();
		}

		/// <summary>
		/// 同一性を判断します。
		/// </summary>
		/// <param name="src">比較対象</param>
		/// <returns>同一性見解</returns>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null))
			{
				return false;
			}
			if (!(src is F_COLOR_CHART_PTR))
			{
				return false;
			}
			return this.pointer == ((F_COLOR_CHART_PTR)src).pointer;
		}

		/// <summary>
		/// ハッシュコードを取得します。(現在は 0 固定です。)
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// The fixed hash keeps equal handles consistent with Equals, but all handles collide
			// in hash tables.
			return 0;
		}

		#endregion

		#region /// instance：演算-------------------------------------------------------------

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(F_COLOR_CHART_PTR ope1, F_COLOR_CHART_PTR ope2)
		{
			// Boxing means this null test is never true, so equality always compares the stored
			// addresses.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(F_COLOR_CHART_PTR ope1, F_COLOR_CHART_PTR ope2)
		{
			return !(ope1 == ope2);
		}
		#endregion

		#region  /// 演算-------------------------------------------------------------
		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(F_COLOR_CHART_PTR ope1, nint ope2)
		{
			return ope1.pointer == ope2;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(F_COLOR_CHART_PTR ope1, nint ope2)
		{
			return ope1.pointer != ope2;
		}

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(nint ope1, F_COLOR_CHART_PTR ope2)
		{
			return ope1 == ope2.pointer;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(nint ope1, F_COLOR_CHART_PTR ope2)
		{
			return ope1 != ope2.pointer;
		}

		#endregion

		#region /// 変換演算-----------------------------------------------------------

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <returns>int</returns>
		public int ToInt32()
		{
			return this.pointer.ToInt32();
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <returns>long</returns>
		public long ToInt64()
		{
			return this.pointer.ToInt64();
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <returns>ポインタ</returns>
		public void* ToPointer()
		{
			return this.pointer.ToPointer();
		}

		#endregion

		#region /// 変換

		/// <summary>
		/// 文字列に変換します。
		/// </summary>
		/// <returns>文字列</returns>
		public override string ToString()
		{
			return pointer.ToString();
		}

		/// <summary>
		/// 文字列(指定した書式)に変換します。
		/// </summary>
		/// <param name="format">書式</param>
		/// <returns>文字列</returns>
		public string ToString(string format)
		{
			return pointer.ToString(format);
		}
		#endregion

		#region /// 型変換(明示的)

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator int(F_COLOR_CHART_PTR src)
		{
			return src.pointer.ToInt32();
		}

		/// <summary>
		/// int から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator F_COLOR_CHART_PTR(int src)
		{
			return new F_COLOR_CHART_PTR(src);
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator long(F_COLOR_CHART_PTR src)
		{
			return src.pointer.ToInt64();
		}

		/// <summary>
		/// long から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator F_COLOR_CHART_PTR(long src)
		{
			return new F_COLOR_CHART_PTR(src);
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator void* (F_COLOR_CHART_PTR src)
		{
			return src.pointer.ToPointer();
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator F_COLOR_CHART_PTR(void* src)
		{
			return new F_COLOR_CHART_PTR(src);
		}
		#endregion

		#region /// 型変換(黙示的)

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator nint(F_COLOR_CHART_PTR src)
		{
			return src.pointer;
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator F_COLOR_CHART_PTR(nint src)
		{
			return new F_COLOR_CHART_PTR(src);
		}

		#endregion

		#region /// 加算・減算

		/// <summary>
		/// P_COLOR_CHART_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator +(F_COLOR_CHART_PTR src, int value)
		{
			// Steps are measured in P_COLOR_CHART records. Every + and - overload here must use
			// that same size, or it will land on a different element than the indexer.
			return new F_COLOR_CHART_PTR((P_COLOR_CHART*)src.pointer + value);
		}

		/// <summary>
		/// P_COLOR_CHART_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator +(F_COLOR_CHART_PTR src, uint value)
		{
			return src.pointer + (nint)(value * sizeof(P_COLOR_CHART));
		}

		/// <summary>
		/// P_COLOR_CHART_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator +(F_COLOR_CHART_PTR src, long value)
		{
			return src.pointer + (nint)(value * sizeof(P_COLOR_CHART));
		}

		/// <summary>
		/// P_COLOR_CHART_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator +(F_COLOR_CHART_PTR src, ulong value)
		{
			return src.pointer + (nint)((long)value * sizeof(P_COLOR_CHART));
		}

		/// <summary>
		/// P_COLOR_CHART_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator +(F_COLOR_CHART_PTR src, SIZE_T value)
		{
			return new F_COLOR_CHART_PTR((P_COLOR_CHART*)src.pointer + (int)value);
		}

		/// <summary>
		/// P_COLOR_CHART_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator -(F_COLOR_CHART_PTR src, int value)
		{
			return new F_COLOR_CHART_PTR((P_COLOR_CHART*)src.pointer - value);
		}

		/// <summary>
		/// P_COLOR_CHART_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator -(F_COLOR_CHART_PTR src, uint value)
		{
			return src.pointer - (nint)(value * sizeof(P_COLOR_CHART));
		}

		/// <summary>
		/// P_COLOR_CHART_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator -(F_COLOR_CHART_PTR src, long value)
		{
			return src.pointer - (nint)(value * sizeof(P_COLOR_CHART));
		}

		/// <summary>
		/// P_COLOR_CHART_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator -(F_COLOR_CHART_PTR src, ulong value)
		{
			return src.pointer - (nint)((long)value * sizeof(P_COLOR_CHART));
		}

		/// <summary>
		/// P_COLOR_CHART_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_COLOR_CHART_PTR operator -(F_COLOR_CHART_PTR src, SIZE_T value)
		{
			return new F_COLOR_CHART_PTR((P_COLOR_CHART*)src.pointer - (int)value);
		}

		#endregion

		#region /// メモリ管理

		/// <summary>
		/// F_COLOR_CHART 配列のメモリ確保
		/// </summary>
		/// <param name="_num">要素数</param>
		/// <returns>メモリ</returns>
		public static F_COLOR_CHART_PTR alloc(int _num)
		{
			// Sized by the native record that indexing and stepping use.
			int size = sizeof(P_COLOR_CHART);
			nint p = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
			return (F_COLOR_CHART_PTR)p;
		}

		/// <summary>
		/// メモリ開放
		/// </summary>
		private void free()
		{
			if (this.pointer != IntPtr.Zero)
			{
				// Only memory allocated through the native library may be released here.
				api.fnOAL_free(this.pointer);
				this.reset();
			}
		}

		/// <summary>
		/// ポインタの初期化
		/// </summary>
		private void reset()
		{
			this.pointer = IntPtr.Zero;
		}

		#endregion

		#region /// 配列アクセス

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public F_COLOR_CHART_PTR at(int index)
		{
			// The step uses sizeof(P_COLOR_CHART), the native record, and not F_COLOR_CHART. For
			// example, index 2 is 2 * sizeof(P_COLOR_CHART) bytes past the base address.
			P_COLOR_CHART* l = (P_COLOR_CHART*)this.pointer + index;
			// The result shares this block. Disposing it would free from an interior address.
			return new F_COLOR_CHART_PTR(l);
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のデータ</returns>
		public F_COLOR_CHART this[int index]
		{
			get
			{
				// The native array holds P_COLOR_CHART records, but callers see F_COLOR_CHART, so
				// each element is copied field by field. The getter returns a new object filled
				// from the native record, and changing that object does not change native memory.
				P_COLOR_CHART* l = (P_COLOR_CHART*)this.pointer + index;
				F_COLOR_CHART r = F_COLOR_CHART.init();
				r.color[0] = l->color0;
				r.color[1] = l->color1;
				r.color[2] = l->color2;
				r.mat[0] = l->mat0;
				r.mat[1] = l->mat1;
				r.mat[2] = l->mat2;
				r.mat[3] = l->mat3;
				r.mat[4] = l->mat4;
				r.mat[5] = l->mat5;
				// The flag is copied last. The field order here does not matter because the copy
				// does not depend on earlier fields.
				r.flag = l->flag;
				return r;
			}
			set
			{
				// This writes each field of value into the native record, so value.color needs at
				// least 3 entries and value.mat at least 6. Changing the layout of either type
				// means changing this copy and the getter above together.
				P_COLOR_CHART* r = (P_COLOR_CHART*)this.pointer + index;
				r->color0 = value.color[0];
				r->color1 = value.color[1];
				r->color2 = value.color[2];
				r->mat0 = value.mat[0];
				r->mat1 = value.mat[1];
				r->mat2 = value.mat[2];
				r->mat3 = value.mat[3];
				r->mat4 = value.mat[4];
				r->mat5 = value.mat[5];
				r->flag = value.flag;
			}
		}

		#endregion

		#region /// フィールド(static)

		/// <summary>
		/// ゼロポインタ（ビット表現が 0 のポインタ）
		/// </summary>
		public static readonly F_COLOR_CHART_PTR Zero = new F_COLOR_CHART_PTR(System.IntPtr.Zero);

		#endregion

	}
	#endregion

	//. F_ARRAY_INDEX*    -> F_ARRAY_INDEX_PTR----------------------------------------------------------------
	#region . F_ARRAY_INDEX*  -> F_ARRAY_INDEX_PTR
	/// <summary>
	/// F_ARRAY_INDEXのポインタ
	/// </summary>
	public unsafe struct F_ARRAY_INDEX_PTR : IDisposable, IFvPtrIndexer<F_ARRAY_INDEX>
	{

		#region /// フィールド

		/// <summary>
		/// pointer
		/// </summary>
		private IntPtr pointer;

		#endregion

		#region /// コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public F_ARRAY_INDEX_PTR(int ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタの値</param>
		public F_ARRAY_INDEX_PTR(long ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public F_ARRAY_INDEX_PTR(nint ptr)
		{
			this.pointer = ptr;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ptr">ポインタ</param>
		public F_ARRAY_INDEX_PTR(void* ptr)
		{
			this.pointer = new IntPtr(ptr);
		}

		#endregion

		#region /// プロパティ

		/// <summary>
		/// ポインタサイズを取得します。
		/// </summary>
		public static int Size { get { return IntPtr.Size; } }

		//. sizeof(F_ARRAY_INDEX) -> int------------------------------------------------------------
		/// <summary>
		/// この型のバイトサイズを取得します。<br />
		/// C言語での sizeof (F_ARRAY_INDEX) に相当します。
		/// </summary>
		public static int SizeOfItem
		{
			get
			{
				// This is the marshaled size. The + and - operators and the indexer use the
				// unmanaged sizeof, so both sizes must agree.
				return System.Runtime.InteropServices.Marshal.SizeOf(typeof (F_ARRAY_INDEX));
			}
		}
		//------------------------------------------------------------------------------------

		#endregion

		#region /// メソッド

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void Dispose()
		{
			this.free();
		}

		/// <summary>
		/// 同一性を判断します。
		/// </summary>
		/// <param name="src">比較対象</param>
		/// <returns>同一性見解</returns>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null))
			{
				return false;
			}
			if (!(src is F_ARRAY_INDEX_PTR))
			{
				return false;
			}
			return this.pointer == ((F_ARRAY_INDEX_PTR)src).pointer;
		}

		/// <summary>
		/// ハッシュコードを取得します。(現在は 0 固定です。)
		/// </summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			// The fixed hash keeps equal handles consistent with Equals, but all handles collide
			// in hash tables.
			return 0;
		}

		#endregion

		#region /// instance：演算-------------------------------------------------------------

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(F_ARRAY_INDEX_PTR ope1, F_ARRAY_INDEX_PTR ope2)
		{
			// Boxing means this null test is never true, so equality always compares the stored
			// addresses.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(F_ARRAY_INDEX_PTR ope1, F_ARRAY_INDEX_PTR ope2)
		{
			return !(ope1 == ope2);
		}
		#endregion

		#region  /// 演算-------------------------------------------------------------
		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(F_ARRAY_INDEX_PTR ope1, nint ope2)
		{
			return ope1.pointer == ope2;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(F_ARRAY_INDEX_PTR ope1, nint ope2)
		{
			return ope1.pointer != ope2;
		}

		/// <summary>
		/// 等価
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator ==(nint ope1, F_ARRAY_INDEX_PTR ope2)
		{
			return ope1 == ope2.pointer;
		}

		/// <summary>
		/// 不等
		/// </summary>
		/// <param name="ope1">左辺</param>
		/// <param name="ope2">右辺</param>
		/// <returns>結果</returns>
		public static bool operator !=(nint ope1, F_ARRAY_INDEX_PTR ope2)
		{
			return ope1 != ope2.pointer;
		}

		#endregion

		#region /// 変換演算-----------------------------------------------------------

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <returns>int</returns>
		public int ToInt32()
		{
			return this.pointer.ToInt32();
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <returns>long</returns>
		public long ToInt64()
		{
			return this.pointer.ToInt64();
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <returns>ポインタ</returns>
		public void* ToPointer()
		{
			return this.pointer.ToPointer();
		}

		#endregion

		#region /// 変換

		/// <summary>
		/// 文字列に変換します。
		/// </summary>
		/// <returns>文字列</returns>
		public override string ToString()
		{
			return pointer.ToString();
		}

		/// <summary>
		/// 文字列(指定した書式)に変換します。
		/// </summary>
		/// <param name="format">書式</param>
		/// <returns>文字列</returns>
		public string ToString(string format)
		{
			return pointer.ToString(format);
		}
		#endregion

		#region /// 型変換(明示的)

		/// <summary>
		/// int に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator int(F_ARRAY_INDEX_PTR src)
		{
			return src.pointer.ToInt32();
		}

		/// <summary>
		/// int から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator F_ARRAY_INDEX_PTR(int src)
		{
			return new F_ARRAY_INDEX_PTR(src);
		}

		/// <summary>
		/// long に変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator long(F_ARRAY_INDEX_PTR src)
		{
			return src.pointer.ToInt64();
		}

		/// <summary>
		/// long から変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator F_ARRAY_INDEX_PTR(long src)
		{
			return new F_ARRAY_INDEX_PTR(src);
		}

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator void* (F_ARRAY_INDEX_PTR src)
		{
			return src.pointer.ToPointer();
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static explicit operator F_ARRAY_INDEX_PTR(void* src)
		{
			return new F_ARRAY_INDEX_PTR(src);
		}
		#endregion

		#region /// 型変換(黙示的)

		/// <summary>
		/// ポインタに変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator nint(F_ARRAY_INDEX_PTR src)
		{
			return src.pointer;
		}

		/// <summary>
		/// ポインタから変換します。
		/// </summary>
		/// <param name="src">変換元</param>
		/// <returns>変換後のデータ</returns>
		public static implicit operator F_ARRAY_INDEX_PTR(nint src)
		{
			return new F_ARRAY_INDEX_PTR(src);
		}

		#endregion

		#region /// 加算・減算

		/// <summary>
		/// F_ARRAY_INDEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator +(F_ARRAY_INDEX_PTR src, int value)
		{
			return new F_ARRAY_INDEX_PTR((F_ARRAY_INDEX*)src.pointer + value);
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator +(F_ARRAY_INDEX_PTR src, uint value)
		{
			// The uint is widened to long before it is multiplied by the element size.
			return src.pointer + (nint)(value * sizeof(F_ARRAY_INDEX));
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator +(F_ARRAY_INDEX_PTR src, long value)
		{
			return src.pointer + (nint)(value * sizeof(F_ARRAY_INDEX));
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator +(F_ARRAY_INDEX_PTR src, ulong value)
		{
			return src.pointer + (nint)((long)value * sizeof(F_ARRAY_INDEX));
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR++
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">インクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator +(F_ARRAY_INDEX_PTR src, SIZE_T value)
		{
			// The SIZE_T offset is converted to int before the step.
			return new F_ARRAY_INDEX_PTR((F_ARRAY_INDEX*)src.pointer + (int)value);
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator -(F_ARRAY_INDEX_PTR src, int value)
		{
			return new F_ARRAY_INDEX_PTR((F_ARRAY_INDEX*)src.pointer - value);
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator -(F_ARRAY_INDEX_PTR src, uint value)
		{
			return src.pointer - (nint)(value * sizeof(F_ARRAY_INDEX));
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator -(F_ARRAY_INDEX_PTR src, long value)
		{
			return src.pointer - (nint)(value * sizeof(F_ARRAY_INDEX));
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator -(F_ARRAY_INDEX_PTR src, ulong value)
		{
			return src.pointer - (nint)((long)value * sizeof(F_ARRAY_INDEX));
		}

		/// <summary>
		/// F_ARRAY_INDEX_PTR--
		/// </summary>
		/// <param name="src">変換元</param>
		/// <param name="value">デクリメントする数</param>
		/// <returns>対象</returns>
		public static F_ARRAY_INDEX_PTR operator -(F_ARRAY_INDEX_PTR src, SIZE_T value)
		{
			return new F_ARRAY_INDEX_PTR((F_ARRAY_INDEX*)src.pointer - (int)value);
		}

		#endregion

		#region /// メモリ管理

		/// <summary>
		/// F_ARRAY_INDEX 配列のメモリ確保
		/// </summary>
		/// <param name="_num">要素数</param>
		/// <returns>メモリ</returns>
		public static F_ARRAY_INDEX_PTR alloc(int _num)
		{
			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(F_ARRAY_INDEX));
			// This asks for _num elements of the marshaled F_ARRAY_INDEX size. The caller must
			// call Dispose exactly once for the block.
			nint p = api.fnOAL_calloc((SIZE_T)_num, (SIZE_T)size);
			return (F_ARRAY_INDEX_PTR)p;
		}

		/// <summary>
		/// メモリ開放
		/// </summary>
		private void free()
		{
			if (this.pointer != IntPtr.Zero)
			{
				// Only memory allocated through the native library may be released here. After
				// Dispose, copies made earlier still hold the released address.
				api.fnOAL_free(this.pointer);
				this.reset();
			}
		}

		/// <summary>
		/// ポインタの初期化
		/// </summary>
		private void reset()
		{
			this.pointer = IntPtr.Zero;
		}

		#endregion

		#region /// 配列アクセス

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public F_ARRAY_INDEX_PTR at(int index)
		{
			// The returned handle points into the same block. Only the handle returned by alloc
			// should be disposed.
			return new F_ARRAY_INDEX_PTR((F_ARRAY_INDEX*)this.pointer + index);
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のアドレス</returns>
		public F_ARRAY_INDEX* pt(int index)
		{
			// This returns the raw address of element index with no bounds check. The address is
			// valid only until the block is freed.
			return (F_ARRAY_INDEX*)this.pointer + index;
		}

		/// <summary>
		/// アドレス配列にアクセスします。
		/// </summary>
		/// <param name="index">要素アドレス</param>
		/// <returns>対象のデータ</returns>
		public F_ARRAY_INDEX this[int index]
		{
			get
			{
				// The element is copied by value. Writes must go through the setter or through pt.
				F_ARRAY_INDEX* l = (F_ARRAY_INDEX*)this.pointer + index;
				return *l;
			}
			set
			{
				F_ARRAY_INDEX* r = (F_ARRAY_INDEX*)this.pointer + index;
				*r = value;
			}
		}

		#endregion

		#region /// フィールド(static)

		/// <summary>
		/// ゼロポインタ（ビット表現が 0 のポインタ）
		/// </summary>
		public static readonly F_ARRAY_INDEX_PTR Zero = new F_ARRAY_INDEX_PTR(System.IntPtr.Zero);

		#endregion

	}
	#endregion

}
