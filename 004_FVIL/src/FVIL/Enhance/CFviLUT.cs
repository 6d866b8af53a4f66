using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing;
using FVIL;
using FVIL.Data;

namespace FVIL.Enhance
{
	/// <summary>
	/// 整数ルックアップテーブルクラス<para/>
	/// Integer look-up table.<para/>
	/// </summary>
	[Serializable]
	public partial class CFviLUT : CFviDataObject, IEnumerable<int>, IXmlSerializable
	{
		/// <summary>
		/// 本体オブジェクトの ID <para/>
		/// Identifier of the body object.<para/>
		/// </summary>
		public const int DataID = 1080;

		// FVCL pointer cast
		internal unsafe FVCL.Enhance.CFvLUT* _fvcl()
		{
			// Body is the native object this wrapper owns, and every native call reinterprets it
			// through this cast.
			return (FVCL.Enhance.CFvLUT*)Body;
		}

		// Constructor
		internal void _Constructor()
		{
		}

		/// <summary>
		/// 本体ポインタから指定されたクラスオブジェクトを生成する<para/>
		/// Create an object by specifying a void pointer to the body object.<para/>
		/// この関数は EditorBrowsable属性 Advanced です。
		/// 開発時に他の候補と混同しないように、IntelliSenseリストやオブジェクトハンドラ リストに表示されません。
		/// This function is EditorBrowsable Advanced. It is not displayed in the IntelliSense list or object handler list
		/// in order not to get confused with other candidates at the time of development.
		/// </summary>
		/// <param name="body">本体ポインタ <para/> Void pointer</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviLUT(IntPtr body) : base(body)
		{
			this._Constructor();
			try
			{
			}
			catch(Exception e)
			{
				_free_body();
				throw e;
			}
		}

		// XML elements reader
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			List<int> i;

			// AllocateOption is read first, so WriteXml must keep writing it before the Item
			// element.
			this.AllocateOption = (Int32)_get_xmltext(reader, "AllocateOption", typeof(Int32));

			if (reader.Name == ("Item"))
			{
				if (reader.IsEmptyElement)
				{
					// An empty Item element clears the current contents.
					reader.ReadStartElement(reader.Name);
					Clear();
				}
				else
				{
					reader.ReadStartElement(reader.Name);
					i = new List<int>();
					// Each read consumes one value and advances the reader, so the loop stops at
					// the Item end tag. An Item holding no values ends the same way.
					if (reader.NodeType != XmlNodeType.EndElement) do i.Add((int)_get_xmltext(reader)); while (reader.NodeType != XmlNodeType.EndElement);
					// CopyFrom replaces the table with the values read, so the table size follows
					// the element count.
					this.CopyFrom(i);
					i.Clear();
					reader.ReadEndElement();
				}
			}

			return true;
		}

		// シリアライザーにオブジェクトデータを出力
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Object o_data;

			base.GetObjectData(info, context);
			o_data = this.ToArray();
			// The table is stored as a plain int array under "Data", independent of the native
			// buffer.
			info.AddValue("Data", o_data);
		}

		#region IXmlSerializable メンバ

		/// <summary>
		/// XmlReader による逆シリアライズ<para/>
		/// Deserialization using XmlReader.<para/>
		/// </summary>
		/// <param name="reader"> XmlReaderオブジェクト <para/> XmlReader object.</param>
		public virtual void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// XmlWriter によるシリアライズ<para/>
		/// Serialization using XmlWriter.<para/>
		/// </summary>
		/// <param name="writer"> 書き込み対象の XML ストリームを表す XmlWriter。<para/>XmlWriter representing the destination XML stream.</param>
		public virtual void WriteXml(XmlWriter writer)
		{
			_set_xmltext(writer, "AllocateOption", this.AllocateOption);

			writer.WriteStartElement("Item");
			foreach (int i in this)
			{
				_set_xmltext(writer, i, null, null);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// スキーマを作成<para/>
		/// Create a schema.<para/>
		/// </summary>
		public virtual XmlSchema GetSchema()
		{
			return(null);
		}
		#endregion

		#region 変換関数 / Conversion functions

		// 全領域を消去
		private void _Clear()
		{
			// With no native body there is nothing to clear, so disposal of an unattached wrapper
			// does no native work.
			if (this.Body != IntPtr.Zero) this.Clear();
		}
		
		/// <summary>
		/// 複製を行う<para/>
		/// object を複製する操作。<para/>
		/// </summary>
		/// <returns>新たに複製されたオブジェクトの参照</returns>
		public override object Clone()
		{
			CFviLUT o = new CFviLUT();
			o.CopyFrom(this);
			return o;
		}
		#endregion

		#region 演算子 / Operator

		/// <summary>
		/// 同値演算<para/>
		/// 二つのオブジェクトが同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviLUTオブジェクト<para/>Object CFviLUT</param>
		/// <param name="ope2"> CFviLUTオブジェクト<para/>Object CFviLUT</param>
		/// <returns> 判定結果<para/>
		/// Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviLUT ope1, CFviLUT ope2)
		{
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		
		/// <summary>
		/// 非同値演算<para/>
		/// 二つのオブジェクトが非同値かを調べる。
		/// </summary>
		/// <param name="ope1"> CFviLUTオブジェクト<para/>Object CFviLUT</param>
		/// <param name="ope2"> CFviLUTオブジェクト<para/>Object CFviLUT</param>
		/// <returns> 判定結果<para/>
		/// Result of judgement</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviLUT ope1, CFviLUT ope2)
		{
			return !(ope1 == ope2) ? true : false;
		}

		/// <summary>
		/// ハッシュ関数<para/>
		/// ハッシュ値を計算する関数
		/// </summary>
		/// <returns>計算されたハッシュ値を返す</returns>
		public override int GetHashCode()
		{
			// A constant hash keeps equal objects on equal hashes whatever Equals compares, at the
			// cost of every instance sharing one bucket.
			return 0;
		}
		#endregion

		#region シリアライズ前処理 & デシリアライズ後処理 / Preprocessing for serialization & Postprocessing for deserializing

		/// <summary>
		/// C++やC#側のデータを展開する<para/>
		/// オブジェクトの埋め込みデータを生成する。<para/>
		/// ※ 埋込みデータ自体はCFviDataObject.FreeEmbeddedData関数で自動的に解放される。
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		/// <summary>
		/// C++やC#側に展開されたデータを本オブジェクトの管理領域に移す<para/>
		/// オブジェクトの埋め込みデータを解釈して後処理を行う。<para/>
		/// SaveToBody の反対の処理を行う。
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		/// <summary>
		/// DataID を返す
		/// </summary>
		/// <returns>DataID</returns>
		public override int GetDataID()
		{
			return DataID;
		}
		#endregion

	#region const function for access

		/// <summary>
		/// インデックス ゲッター<para/>
		/// インデックスを指定し、そのインデックス位置の要素を取得する。<para/>
		/// </summary>
		/// <param name="index">要素位置 <para/> Element index</param> 
		/// <exception cref="CFviException">
		/// ・指定されたインデックス位置が在庫範囲外。<para/>
		/// Acquisition failure due to excess / deficiency of index.</exception>
		[Browsable(false)]
		[ReadOnly(true)]
		[XmlIgnore]
		public virtual int this[int index]
		{
			get
			{
				// Valid indices are 0 to Count - 1. Anything else, including negatives, throws
				// instead of touching native memory.
				int i = this.Count;
				if (0 <= index && index < i)
				{
					braderio.INT_PTR p = this.Address;
					return p[index];
				}
				else throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_INDEXOUTOFRANGE, "FVIL::Enhance::CFviLUT::default::get");
			}
			set
			{
				int i = this.Count;
				if (0 <= index && index < i)
				{
					braderio.INT_PTR p = this.Address;
					p[index] = value;
				}
				else throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_INDEXOUTOFRANGE, "FVIL::Enhance::CFviLUT::default::set");
			}
		}

		/// <summary>
		/// 列挙数を取得する<para/>
		/// IEnumerable のメンバ関数。
		/// </summary>
		/// <returns>IEnumerator</returns>
		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator walks the native buffer directly, so the table must not be resized or
			// disposed during enumeration.
			return new CFviLUT.CLUTEnumerator(this.Address, this.Count);
		}

		/// <summary>
		/// 列挙数を取得する<para/>
		/// IEnumerable のメンバ関数。
		/// </summary>
		/// <returns>IEnumerator</returns>
		public virtual IEnumerator<int> GetEnumeratorExplicit()
		{
			return new CFviLUT.CLUTEnumerator(this.Address, this.Count);
		}

		// IEnumerable.GetEnumerator（ジェネリック版）
		IEnumerator<int> IEnumerable<int>.GetEnumerator()
		{
			return this.GetEnumeratorExplicit();
		}
		#endregion

	#region data properties of CFviDataObject class

		/// <summary>
		/// 有効なサイズ<para/>
		/// 有効な領域のサイズを取得します。<para/>
		/// </summary>
		[Category("Parameter")]
		[ReadOnly(true)]
		[XmlIgnore]
		[CFviDescription("P:FVIL.Enhance.CFviLUT.Size")]
		public virtual braderio.SIZE_T Size
		{
			get
			{
				braderio.SIZE_T i;

				i = this.SizeOfItem;
				// Byte size is Count times 4. For example, 256 entries give 1024 bytes.
				return (braderio.SIZE_T)((uint)this.Count * (uint)i);
			}
		}

		/// <summary>
		/// 要素 1 個のサイズ<para/>
		/// バッファ内要素一つが占めるバイトサイズを取得します。<para/>
		/// </summary>
		[Category("Parameter")]
		[ReadOnly(true)]
		[XmlIgnore]
		[CFviDescription("P:FVIL.Enhance.CFviLUT.SizeOfItem")]
		public virtual braderio.SIZE_T SizeOfItem
		{
			get
			{
				return (braderio.SIZE_T)4u;
			}
		}
		#endregion

	#region each methods

		/// <summary>
		/// 配列化を行う<para/>
		/// オブジェクトのデータを .NETの配列に変換した場合の新しいオブジェクトを生成する。</summary>
		/// <returns>新しい配列</returns>
		public virtual int[] ToArray()
		{
			int i;
			int[] a = new int[this.Count];
			i = 0;
			// The do-while is guarded so an empty table returns an empty array.
			if (0 < this.Count) do { a[i] = this[i]; i++; } while (i < this.Count);
			return a;
		}

		/// <summary>
		/// リスト化を行う<para/>
		/// オブジェクトのデータを List に変換した場合の新しいオブジェクトを生成する。</summary>
		/// <returns>新しいリスト</returns>
		public virtual List<int> ToList()
		{
			int i;
			List<int> l = new List<int>(this.Count);
			i = 0;
			if (0 < this.Count) do { l.Add(this[i]); i++; } while (i < this.Count);
			return l;
		}

		/// <summary>
		/// 追加する
		/// </summary>
		/// <param name="src">追加対象 <para/> Target to add to</param>
		/// <exception cref="CFviException">
		/// ・メモリ不足<para/>OutOfMemory.
		/// </exception>
		public virtual void AddRange(IEnumerable<int> src)
		{
			IEnumerator<int> e;
			braderio.INT_PTR p;
			braderio.INT_PTR q;
			int n;
			int i;
			int v;

			n = this.Count;
			// The table is grown once to the old count plus the source count. The enumerator then
			// writes past the old end, so the source must yield exactly that many items.
			if (src == this) src = this.ToArray();
			i = src._count();
			this.Resize((uint)(i + n));
			q = this.Address + n;
			e = src.GetEnumerator();
			try
			{
				while (e.MoveNext())
				{
					v = e.Current;
					q[0] = v;
					p = q + 1; q = p;
				}
			}
			finally
			{
				if (e != null) e.Dispose();
			}
		}

		/// <summary>
		/// 指定された条件に一致する要素のインデックスリストを取得する
		/// </summary>
		/// <param name="match">述語 <para/> Predicate</param> 
		/// <returns> Found index list. This function does not return NULL.</returns>
		public virtual List<int> FindIndex(Predicate<int> match)
		{
			int i;
			int n;
			braderio.INT_PTR p;
			braderio.INT_PTR p0;
			List<int> l;

			n = this.Count;
			l = new List<int>(n);
			p0 = this.Address;
			p = p0;
			// A table with no buffer yields an empty list, never null.
			if (p0 != IntPtr.Zero)
			{
				i = 0;
				if (0 < n) do
				{
					if (match(p[0])) { l.Add(i); }
					i++;
					p++;
				}
				while (i < n);
			}
			return l;
		}

		/// <summary>
		/// 指定された条件に一致する要素を取得する
		/// </summary>
		/// <param name="match">述語 <para/> Predicate</param> 
		/// <returns> Found objects. This function does not return NULL.</returns>
		public virtual CFviLUT Find(Predicate<int> match)
		{
			CFviLUT t;
			int i;
			braderio.INT_PTR p;
			braderio.INT_PTR q;
			int n;
			int a;

			n = this.Count;
			a = 0;
			t = new CFviLUT();
			// The result is first sized for the worst case, where every element matches, then
			// trimmed to the match count. For example, 10 elements with 3 matches give Resize(10),
			// then Resize(3).
			t.Resize((uint)n);

			p = this.Address;
			q = t.Address;

			if (p != IntPtr.Zero && 0 < n)
			{
				i = n;
				do
				{
					if(match(p[0])) { q[0] = p[0]; q++; a++; }
					p++;
					i--;
				}
				while(i != 0);
			}
			
			t.Resize((uint)a);
			return t;
		}

		/// <summary>
		/// インデックスリストから新しいオブジェクトを生成する
		/// </summary>
		/// <param name="indexes">作成したいインデックスリスト<para/>Index list to create</param> 
		/// <returns>Newly created object.</returns>
		/// <exception cref="CFviException">
		/// ・メモリ不足<para/>OutOfMemory.<para/>
		/// ・インデックスリストのインデックスが在庫数以上<para/>The index in the index list is greater than the stock number.<para/>
		/// （FVIL::Enhance::CFviLUT::GetRange）
		/// </exception>
		public virtual CFviLUT GetRange(IEnumerable<int> indexes)
		{
			IEnumerator<int> e;
			CFviLUT t;
			braderio.INT_PTR p;
			braderio.INT_PTR q;
			int i;
			int n;

			n = indexes._count();
			t = new CFviLUT();
			t.Resize((uint)n);
			q = t.Address;
			e = indexes.GetEnumerator();
			try
			{
				while (e.MoveNext())
				{
					i = e.Current;
					// The indexer range-checks each requested index, so an out-of-range index
					// throws partway through the copy.
					q[0] = this[i];
					p = q + 1; q = p;
				}
			}
			finally
			{
				if (e != null) e.Dispose();
			}
			return t;
		}

		/// <summary>
		/// 指定した開始位置・個数からオブジェクトを生成する
		/// </summary>
		/// <param name="index">GetRange対象先頭の要素インデックス</param>
		/// <param name="count">取得する数</param>
		/// <returns>生成されたオブジェクト</returns>
		/// <exception cref="CFviException">
		/// ・メモリ不足<para/>OutOfMemory.<para/>
		/// ・インデックスリストのインデックスが在庫数以上<para/>The index in the index list is greater than the stock number.<para/>
		/// （FVIL::Enhance::CFviLUT::GetRange）
		/// </exception>
		public virtual CFviLUT GetRange(int index, int count)
		{
			if (0 > count) throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_INDEXOUTOFRANGE, "FVIL::Enhance::CFviLUT::GetRange");
			// This accepts index + count <= Count. For example, with Count 10 and count 3, index
			// may be 0 to 7. With count 0, index must still be below Count + 1.
			if (0 <= index && index < this.Count + (1 - count))
			{
				braderio.INT_PTR p;
				CFviLUT a;
				CFviLUT t = new CFviLUT();
				if (0 < count)
				{
					p = this.Address;
					// This is a temporary view over this table's memory at the given offset. Its
					// contents are copied out, then the view is disposed before returning.
					a = new CFviLUT((IntPtr)p.at(index), (uint)count, true);
					t.CopyFrom(a);
					if((object)a != null) a.Dispose();
				}
				return t;
			}
			else throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_INDEXOUTOFRANGE, "FVIL::Enhance::CFviLUT::GetRange");
		}

		/// <summary>
		/// 計算で得られた順序に並ぶインデックスリストを取得する
		/// </summary>
		/// <param name="ascending">ソート条件の昇降順フラグ <para/> Flag for ascending / decreasing order of sorting condition</param> 
		/// <returns> Return an index list. This function not return NULL.</returns>
		public virtual List<int> Ordering([MarshalAs(UnmanagedType.U1)]bool ascending)
		{
			List<int> l;
			if (ascending) l = this.Ordering(compare_asc);
			else l = this.Ordering(compare_des);
			return l;
		}

		/// <summary>
		/// 計算で得られた順序に並ぶインデックスリストを取得する
		/// </summary>
		/// <param name="compare"> ソート条件<para/> Sort condition</param>
		/// <returns> Return an index list. This function not return NULL</returns>
		public virtual List<int> Ordering(Comparison<int> compare)
		{
			int i;
			int j;
			int k;
			int n;
			int c;
			List<int> l;
			braderio.INT_PTR p;
			braderio.INT_PTR q;

			n = this.Count;
			l = new List<int>(n);
			p = this.Address;
			q = p;
			if(p != IntPtr.Zero)
			{
				// Every rank starts at zero, one slot per element.
				if(0 < n) { k = n; do l.Add(0); while(--k != 0); }

				// Rank each element by pairwise comparison.
				i = 0;
				if(0 < n - 1) do
				{
					c = i + 1;
					if(i + 1 < n) do
					{
						// Each pair is compared once, and the element judged greater gains a rank.
						// A tie ranks the later element higher, so ranks stay unique. For example,
						// ascending on {30,10,20} gives {2,0,1}. The cost is O(n²) comparisons.
						if (compare(q[i], q[c]) > 0)
						{
							j = l[i] + 1;
							l[i] = j;
						}
						else
						{
							j = l[c] + 1;
							l[c] = j;
						}
						c++;
					}
					while(c < n);
					i++;
				}
				while(i < n - 1);
			}
			return l;
		}

		/// <summary>
		/// ソートが行われた新しいオブジェクトを生成する
		/// </summary>
		/// <param name="ordinal">ソート基準となるインデックスリスト<para/>Index list as a sort base</param>
		/// <returns>ソートされた新しいオブジェクト<para/>New sorted object</returns>
		public virtual CFviLUT Sort(IEnumerable<int> ordinal)
		{
			IEnumerator<int> e;
			CFviLUT t;
			braderio.INT_PTR p;
			braderio.INT_PTR q;
			braderio.INT_PTR r;
			int i;
			int n;
			

			n = ordinal._count();
			// The ordering must have one entry per element, or the scatter below would leave gaps.
			if (this.Count != n) throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_INDEXOUTOFRANGE, "FVIL::Enhance::CFviLUT::Sort");

			t = new CFviLUT();
			t.Resize((uint)n);

			p = this.Address;
			r = t.Address;
			e = ordinal.GetEnumerator();
			try
			{
				while (e.MoveNext())
				{
					i = e.Current;
					if ((uint)i >= (uint)n) throw new CFviException(FVIL.ErrorCode.CFVIL_ERROR_INDEXOUTOFRANGE, "FVIL::Enhance::CFviLUT::Sort");
					// Element k is placed at position ordinal[k]. The ordinal is a destination
					// rank list, as produced by Ordering, not a list of source indices.
					r[i] = p[0];
					q = p + 1; p = q;
				}
			}
			finally
			{
				if (e != null) e.Dispose();
			}
			return t;
		}

		/// <summary>
		/// 並び替えが行われた新しいオブジェクトを生成する
		/// </summary>
		/// <param name="ascending"> ソート条件の昇降順フラグ <para/> Flag for ascending / decreasing order of sorting condition</param>
		/// <returns>ソートされた新しいオブジェクト<para/>New sorted object</returns>
		public virtual CFviLUT Sort([MarshalAs(UnmanagedType.U1)]bool ascending)
		{
			Comparison<int> c;
			List<int> l;
			CFviLUT t;
			if (ascending) c = compare_asc;
			else c = compare_des;
			l = this.Ordering(c);
			t = this.Sort(l);
			return t;
		}

		/// <summary>
		/// 並び替えが行われた新しいオブジェクトを生成する
		/// </summary>
		/// <param name="compare"> ソート条件<para/> Sort condition</param>
		/// <returns>ソートされた新しいオブジェクト<para/>New sorted object</returns>
		public virtual CFviLUT Sort(Comparison<int> compare)
		{
			List<int> l = this.Ordering(compare);
			return this.Sort(l);
		}

		/// <summary>
		/// 指定したインデックスリストで分割する（インデックスリストはソートされた物であること）<para/>
		/// </summary>
		/// <param name="indexes">分割点のインデックスリスト<br/>Index list of division points</param> 
		/// <returns>分割された新しいオブジェクトのリスト<br/>New object list divided</returns>
		public virtual List<CFviLUT> Split(IEnumerable<int> indexes)
		{
			int b;
			List<int> l;
			int i;
			int n;
			List<CFviLUT> a;
			n = this.Count;
			a = new List<CFviLUT>();
			// Count is appended as a final cut so the tail after the last split point is kept.
			// Sorting lets unsorted or duplicate points still work.
			l = new List<int>(indexes); l.Add(n); l.Sort();
			b = 0;
			foreach (int q in l)
			{
				// The element at each split point is dropped, not kept. For example, with 10
				// elements and split {3}, the pieces are 0..2 and 4..9.
				i = q - b;
				// Empty pieces, such as those from adjacent or duplicate points, are skipped.
				if (i > 0)
				{
					CFviLUT t = this.GetRange(b, i);
					a.Add(t);
				}
				b = q + 1;
			}
			return a;
		}

		/// <summary>
		/// 基本統計量を求める
		/// </summary>
		/// <returns>基本統計量 <para/> Basic statistics</returns>
		public virtual Statistics GetStatistics()
		{
			Statistics o;
			// Statistics reads the native buffer, so the table must stay alive while it is used.
			o = new Statistics(this.Address, this.Count);
			return o;
		}
		#endregion

	#region hide function

		private static int compare_asc(int ope1, int ope2)
		{
			return ope1.CompareTo(ope2);
		}

		private static int compare_des(int ope1, int ope2)
		{
			// Negating CompareTo gives descending order. CompareTo returns only -1, 0 or 1 for
			// int, so the negation cannot overflow.
			return -ope1.CompareTo(ope2);
		}
	#endregion

		// Disposable
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
		{
			if(A_0)
			{
				// managed and unmanaged
				// （ファイナライザからは絶対に呼ばれないモード）
				try
				{
					// The table contents are cleared before the base release. The finally block
					// still releases the body if clearing throws.
					this._Clear();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// unmanaged only
				base.Dispose(false);
			}
		}
	}
}
