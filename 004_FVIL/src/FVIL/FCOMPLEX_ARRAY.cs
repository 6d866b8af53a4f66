/*
 * Wraps a native buffer of 16-byte complex values, each a double real part followed by a double
 * imaginary part, as a managed collection with indexing, enumeration, binary and XML
 * serialization, and query helpers. Most helpers read or write elements through the raw Address
 * pointer and bound their work by Count. Searching, range, sorting and splitting helpers build a
 * new FCOMPLEX_ARRAY, size it with Resize, then fill it through its Address. Sorting is done in
 * two stages: Ordering computes a rank for every element, and Sort(ranks) places each element at
 * its rank. FCOMPLEX_ITERATOR walks a pointer and a length taken when the enumerator is created.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.ComponentModel;
using braderio;
using System.Xml.Serialization;
using System.Linq;
using FVCL;

using System.Collections;
using System.Collections.Generic;

namespace FVIL
{
    [Serializable] 
    public partial class FCOMPLEX_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<FCOMPLEX>, IFviCopyable, IFComplexArray
    {
        /// <summary>
        /// Reinterprets the Body handle as a pointer to the native array structure, for code that
        /// needs direct access to it.
        /// </summary>
        internal unsafe CFvFCOMPLEX_ARRAY* _fvcl() {
            return (CFvFCOMPLEX_ARRAY*)(this.Body).ToPointer();
        }

        internal void _Constructor()
        {
        }

        /// <summary>
        /// 本体ポインタを直接指定するコンストラクタ
        /// </summary>
        // <param name="body">本体ポインタ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public FCOMPLEX_ARRAY(IntPtr body) : base(body)
        {
        }

        /// <summary>
        /// IXmlSerializable.ReadXml 内で自分の要素部分を読むためのメソッド
        /// </summary>
        /// <param name="reader"></param>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(System.Xml.XmlReader reader)
        {
            // Reads the AllocateOption element, then an optional Item element holding the values,
            // matching the order WriteXml produces.
            System.Collections.Generic.List<FCOMPLEX> items;
            FCOMPLEX item;
            int option;
            var optionName = "AllocateOption";
            option = (int)Module1.ReadXmlElement(reader, optionName, typeof(int));
            {
                AllocateOption = option;
            }
            // If the current node is not named Item, no element data is read and the existing
            // contents are left unchanged.
            if (reader.Name == "Item")
            {
                // A non-empty Item element is read value by value until its end tag, and the
                // collected list replaces the array contents in a single CopyFrom.
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement(reader.Name);
                    items = new System.Collections.Generic.List<FCOMPLEX>();
                    // An Item element with only whitespace is positioned straight on its end tag,
                    // so the loop is skipped and CopyFrom receives an empty list.
                    if (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                    {
                        do
                        {
                            item = Module1.DeserializeComplex(reader);
                            items.Add(item);
                        } while (reader.NodeType != System.Xml.XmlNodeType.EndElement);
                    }
                    this.CopyFrom(items);
                    items.Clear();
                    reader.ReadEndElement();
                }
                else
                {
                    // An empty <Item/> element still has to be consumed, and it means zero
                    // elements, so the array is cleared.
                    reader.ReadStartElement(reader.Name);
                    this.Clear();
                }
            }
            // Always returns true; failures inside the reads surface only as exceptions.
            return true;
        }

        /// <summary>
        /// ISerializable.GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The element values are stored as a managed array under the name Data, after whatever
            // the base class adds.
            base.GetObjectData(info, context);
            FCOMPLEX[] items = this.ToArray();
            info.AddValue("Data", items);
        }


        /// <summary>
        /// IXmlSerializable.ReadXml
        /// </summary>
        /// <param name="reader"></param>
        public virtual void ReadXml(System.Xml.XmlReader reader)
        {
            // Consumes the wrapper start tag, reads the body, then consumes the matching end tag,
            // so the reader ends just past this object's element.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// IXmlSerializable.WriteXml
        /// </summary>
        /// <param name="writer"></param>
        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes the same two parts that _ReadElement expects, in the same order:
            // AllocateOption first, then one Item element holding every value.
            Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
            writer.WriteStartElement("Item");
            // Goes through the generic interface, so the typed FCOMPLEX_ITERATOR is used and the
            // enumerator is disposed in the finally block.
            System.Collections.Generic.IEnumerator<FCOMPLEX> enumerator = ((System.Collections.Generic.IEnumerable<FCOMPLEX>)this).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    FCOMPLEX item = enumerator.Current;
                    Module1.Serialize(writer, item, null, null);
                }
            }
            finally
            {
                if (enumerator != null) enumerator.Dispose();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// IXmlSerializable.GetSchema
        /// </summary>
        /// <returns></returns>
        public virtual System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Clears the contents only while a native body is attached; with a zero Body there is
        /// nothing to clear.
        /// </summary>
        private void ReleaseBody()
        {
            if (Body != IntPtr.Zero) this.Clear();
        }

        /// <summary>
        /// オーバーライドメソッド
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // The clone is a separate instance that gets the values through CopyFrom, not a second
            // reference to this object's Body.
            var clone = new FCOMPLEX_ARRAY();
            clone.CopyFrom(this);
            return clone;
        }
        public override int GetHashCode()
        {
            // Every instance returns the same hash code, so the value never changes when the
            // contents change.
            return 0;
        }

        /// <summary>
        /// メモリ領域を構造体ポインタのオブジェクトに置き換えて上書きするためのメソッド.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }
        #region 演算子の多重定義
        /// <summary>
        /// Two null references compare equal, and a null compared with a non-null is false;
        /// otherwise the result comes from Equals on the left operand.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(FCOMPLEX_ARRAY ope1, FCOMPLEX_ARRAY ope2) {
            if (System.Object.ReferenceEquals(ope1, null))
            {
                return System.Object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(FCOMPLEX_ARRAY ope1, FCOMPLEX_ARRAY ope2) { return !(ope1 == ope2); }
        #endregion

        /// <summary>
        /// Item
        /// FCOMPLEX 型の要素のうちパラメーター index で指定した要素
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual FCOMPLEX this[int index]
        {
            // Both accessors check the index against the current Count before touching memory. An
            // index of -1, or one equal to Count, throws an INVALID_PARAMETER CFviException
            // instead of reading or writing outside the buffer.
            get 
            {
                int count = this.Count;
                if (0 <= index && index < count)
                {
                    var address = this.Address;
                    return address[index];
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::default::get");
                }
            }
            set
            {
                int count = this.Count;
                if (0 <= index && index < count)
                {
                    var address = this.Address;
                    address[index] = value;
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::default::set");
                }
            }
        }

        /// <summary>
        /// 列挙子取得メソッド（IEnumerator）
        /// </summary>
        /// <returns>列挙子</returns>
        public virtual IEnumerator GetEnumerator()
        {
            // Count and Address are read when the enumerator is created, so an enumerator keeps
            // the length it started with.
            return new FCOMPLEX_ITERATOR(Address, Count);
        }

        /// <summary>
        /// 列挙子取得メソッド（IEnumerator(FCOMPLEX)）
        /// </summary>
        /// <returns>列挙子</returns>
        public virtual System.Collections.Generic.IEnumerator<FCOMPLEX> GetEnumeratorExplicit()
        {
            return new FCOMPLEX_ITERATOR(Address, Count);
        }
        /// <summary>
        /// Explicit generic implementation that forwards to GetEnumeratorExplicit, so foreach over
        /// the typed interface gets FCOMPLEX values without boxing.
        /// </summary>
        System.Collections.Generic.IEnumerator<FCOMPLEX> System.Collections.Generic.IEnumerable<FCOMPLEX>.GetEnumerator()
        {
            return GetEnumeratorExplicit();
        }

        /// <summary>
        /// Size
        /// 数組のサイズ
        /// </summary>
        [ReadOnly(true)][XmlIgnore]
        [CFviDescription("P:FVIL.FCOMPLEX_ARRAY.Size")]
        public virtual SIZE_T Size {
            // Multiplies Count by the 16-byte item size in unsigned arithmetic; for example, 5
            // elements give 80.
            get {
                var itemSize = this.SizeOfItem;
                return (SIZE_T)((uint)this.Count * (uint)itemSize);
            }
        }

        /// <summary>
        /// SizeOfItem
        /// 要素１つあたりのサイズ
        /// </summary>
        [ReadOnly(true)][XmlIgnore]
        [CFviDescription("P:FVIL.FCOMPLEX_ARRAY.SizeOfItem")]
        public virtual SIZE_T SizeOfItem {
            get {
                // Fixed at 16 bytes for a double real part plus a double imaginary part;
                // GetStatistics relies on this same layout.
                return (SIZE_T)16u;
            }
        }

        /// <summary>
        /// 配列をジェネリックリストに変換する.
        /// </summary>
        /// <returns>System.Collections.Generic.List《FCOMPLEX》</returns>
        public virtual System.Collections.Generic.List<FCOMPLEX> ToList()
        {
            // Copies element by element through the bounds-checked indexer into a list whose
            // capacity is preset to Count; an empty array gives an empty list.
            int i;
            int count = this.Count;
            var list = new System.Collections.Generic.List<FCOMPLEX>(count);
            i = 0;
            if (0 < count)
            {
                do
                {
                    FCOMPLEX item = this[i];
                    list.Add(item);
                    i = i + 1;
                } while (i < count);
            }
            return list;
        }

        /// <summary>
        /// ジェネリック配列に変換する.
        /// </summary>
        public virtual FCOMPLEX[] ToArray()
        {
            // Same copy as ToList, but into an array of exactly Count elements; GetObjectData and
            // AddRange rely on it for a snapshot.
            int i;
            int count = this.Count;
            var array = new FCOMPLEX[count];
            i = 0;
            if (0 < count)
            {
                do
                {
                    FCOMPLEX item = this[i];
                    array[i] = item;
                    i = i + 1;
                } while (i < count);
            }
            return array;
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="src"></param>
        public virtual Object ConvertFrom(Object src) {
            return CopyFrom(src);
        }

        /// <summary>
        /// AddRange
        /// 与えられた FCOMPLEX_ARRAY を元のバッファーの領域に追加する
        /// </summary>
        /// <param name="src">追加する System.Collections.Generic.IEnumerable《FCOMPLEX》 オブジェクト </param> 
        public virtual void AddRange(System.Collections.Generic.IEnumerable<FCOMPLEX> src) {
            // Appends the values after the existing ones. The source is enumerated twice, once by
            // Count() to size the buffer and again to copy.
            System.Collections.Generic.IEnumerator<FCOMPLEX> enumerator;
            FCOMPLEX item;
            FCOMPLEX_PTR dst;
            int oldCount;
            // When the array is appended to itself, a snapshot is taken first, because Resize
            // changes the Count and buffer that the source enumeration would be reading.
            if (ReferenceEquals(src, this)) src = this.ToArray();
            oldCount = this.Count;
            var addCount = src.Count();
            Resize(addCount + oldCount);
            // Address is read only after Resize, so the write pointer refers to the enlarged
            // buffer, starting just past the old elements.
            FCOMPLEX_PTR head = Address;
            dst = head + oldCount;
            enumerator = src.GetEnumerator();
            try 
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;
                    dst[0] = item;
                    dst = dst + 1;
                }
            }
            finally 
            {
                if (enumerator != null) enumerator.Dispose();
            }        
        }

        /// <summary>
        /// 条件に一致する要素のインデックスのリスト
        /// </summary>
        /// <param name="match">条件</param>
        /// <returns>
        ///    条件にマッチする要素のインデックスのリスト
        /// </returns>
        public virtual System.Collections.Generic.List<int> FindIndex(Predicate<FCOMPLEX> match)
        {
            // Returns the positions, in ascending order, of every element that satisfies match. A
            // null Address or zero Count gives an empty list.
            int i;
            int count = this.Count;
            FCOMPLEX_PTR current, head;
            var result = new System.Collections.Generic.List<int>(count);
            head = this.Address;
            current = head;
            if (head != IntPtr.Zero)
            {
                i = 0;
                if (0 < count)
                {
                    do
                    {
                        FCOMPLEX item = current[0];
                        if (match(item))
                        {
                            result.Add(i);
                        }
                        i = i + 1; current = current + 1;
                    } while (i < count);
                }
            }
            return result;
        }

        /// <summary>
        /// 与えられた検索条件と一致する要素を動的配列で返す.
        /// </summary>
        /// <param name="match">検索条件</param>
        /// <returns>検索結果</returns>
        public virtual FCOMPLEX_ARRAY Find(Predicate<FCOMPLEX> match)
        {
            int remaining;
            FCOMPLEX_ARRAY result;
            FCOMPLEX_PTR src;
            int found;
            int count = this.Count;
            found = 0;
            // The result is first sized to hold every element, filled from its start with the
            // matches in their original order, then shrunk to the number found. For example, 5
            // elements with 2 matches end as a 2-element array.
            result = new FCOMPLEX_ARRAY();
            result.Resize(count);
            src = this.Address;
            FCOMPLEX_PTR dst = result.Address;
            // match is called exactly once per element; with a null Address or zero Count the
            // result is resized to zero.
            if (src != IntPtr.Zero && 0 < count)
            {
                remaining = count;
                do
                {
                    FCOMPLEX item = src[0];
                    if (match(item))
                    {
                        dst[0] = src[0];
                        dst = dst + 1; found = found + 1;
                    }
                    src = src + 1; remaining = remaining - 1;
                } while (remaining > 0);
            }
            result.Resize(found);
            return result;
        }

        /// <summary>
        /// インデックスを指定して新しいインスタンスを返す
        /// </summary>
        /// <param name="indexes">
        ///   FVIL.FCOMPLEX_ARRAY の要素のインデックスを格納した
        ///   System.Collections.Generic.IEnumerable《int》 リスト
        /// </param>
        /// <returns>指定したインデックスの要素の配列</returns>
        public virtual FCOMPLEX_ARRAY GetRange(System.Collections.Generic.IEnumerable<int> indexes)
        {
            // Builds a new array holding the values at the given indexes, in the order listed.
            // Duplicates are allowed, and any out-of-range index throws through the indexer.
            int count;
            System.Collections.Generic.IEnumerator<int> enumerator;
            FCOMPLEX_ARRAY result;
            FCOMPLEX_PTR dst;
            FCOMPLEX item;
            count = indexes.Count();
            result = new FCOMPLEX_ARRAY();
            result.Resize(count);
            dst = result.Address;
            enumerator = indexes.GetEnumerator();
            try 
            {
                while (enumerator.MoveNext())
                {
                    int index = enumerator.Current;
                    item = this[index];
                    dst[0] = item;
                    dst = dst + 1;
                }
            }
            finally 
            {
                if (enumerator != null) enumerator.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 指定したインデックスから所定の個数のインデックスの連続した要素の FVIL.FCOMPLEX_ARRAY を返す
        /// </summary>
        /// <param name="index">インデックス</param> <param name="count">個数</param>
        /// <returns>FVIL.FCOMPLEX_ARRAY</returns>
        public virtual FCOMPLEX_ARRAY GetRange(int index, int count)
        {
            // The second check accepts index only when index + count <= Count. For example, with
            // Count 10, index 8 and count 2 pass, while index 9 and count 2 throw.
            if (count < 0)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::GetRange");
            }
            if (index < 0 || this.Count + (1 - count) <= index)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::GetRange");
            }
            var result = new FCOMPLEX_ARRAY();
            // For count zero an empty array is returned. Otherwise a temporary FCOMPLEX_ARRAY
            // built from the pointer at index and the count is copied into result and then
            // disposed, so the caller receives only result.
            if (0 < count)
            {
                FCOMPLEX_ARRAY view;
                FCOMPLEX_PTR head = this.Address;
                var start = head.at(index);
                view = new FCOMPLEX_ARRAY(start, count, true);
                result.CopyFrom(view);
                if (view != null) ((System.IDisposable)view).Dispose();
            }
            return result;
        }

        /// <summary>
        /// 要素の順位のリストを返す
        /// </summary>
        /// <param name="key">'real' or 'image'</param>
        /// <param name="ascending">昇順なら true. 降順なら false </param>
        /// <returns>
        ///   System.Collections.Generic.List《int》
        ///   要素の順位のリスト
        /// </returns>
        public virtual System.Collections.Generic.List<int> Ordering(String key, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // The key must be exactly "real" or "image", case-sensitive; each one picks an
            // ascending or descending comparer, and any other key throws INVALID_PARAMETER.
            if (key == "real")
            {
                if (ascending)
                {
                    return this.Ordering(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByRealAscending));
                }
                else
                {
                    return this.Ordering(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByRealDescending));
                }
            }
            if (key == "image")
            {
                if (ascending)
                {
                    return this.Ordering(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByImageAscending));
                }
                else
                {
                    return this.Ordering(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByImageDescending));
                }
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::Ordering");
        }

        /// <summary>
        /// 要素の順位のリストを返す
        /// </summary>
        /// <param name="compare">大小比較を行う関数</param>
        /// <returns>
        ///   System.Collections.Generic.List《int》
        ///   要素の順位のリスト
        /// </returns>
        public virtual System.Collections.Generic.List<int> Ordering(System.Comparison<FCOMPLEX> compare)
        {
            // Computes each element's rank by comparing every pair once, n(n-1)/2 calls to
            // compare. In each pair the element that compares greater gets one more point, and on
            // a tie the later element gets the point, so consistent comparers yield a permutation
            // of 0..Count-1.
            int i;
            int count = this.Count;
            int j;
            var ranks = new System.Collections.Generic.List<int>(count);
            int remaining;
            FCOMPLEX_PTR head;
            FCOMPLEX left;
            FCOMPLEX right;
            head = this.Address;
            FCOMPLEX_PTR items = head;
            if (head != IntPtr.Zero)
            {
                if (0 < count)
                {
                    remaining = count;
                    do
                    {
                        // Every rank starts at zero. With a null Address the list stays empty,
                        // which Sort(ranks) then rejects unless Count is also zero.
                        ranks.Add(0);
                        remaining = remaining - 1;
                    } while (remaining > 0);
                }
                i = 0;
                if (0 < count - 1)
                {
                    do
                    {
                        j = i + 1;
                        if (i + 1 < count)
                        {
                            do
                            {
                                right = items[j];
                                left = items[i];
                                // Example with a comparer that is positive when left is greater,
                                // on real parts 3, 1, 2: pair (0,1) and pair (0,2) each add to
                                // rank 0, and pair (1,2) adds to rank 2, giving ranks 2, 0, 1.
                                if (compare(left, right) > 0)
                                {
                                    ranks[i] = ranks[i] + 1;
                                }
                                else
                                {
                                    ranks[j] = ranks[j] + 1;
                                }
                                j = j + 1;
                            } while (j < count);
                        }
                        i = i + 1;
                    } while (i < count - 1);
                }
            }
            return ranks;
        }

        /// <summary>
        /// 引数で与えた順で並び替えた FVIL.FCOMPLEX_ARRAY を新たに生成して返す
        /// </summary>
        /// <param name="ordinal">順位のリスト</param>
        /// <returns>並び替えられた FVIL.FCOMPLEX_ARRAY</returns>
        public virtual FCOMPLEX_ARRAY Sort(System.Collections.Generic.IEnumerable<int> ordinal)
        {
            // Builds a new array that places element i at the position given by the i-th rank. The
            // number of ranks must equal Count.
            System.Collections.Generic.IEnumerator<int> enumerator;
            FCOMPLEX_ARRAY result;
            FCOMPLEX_PTR src;
            FCOMPLEX item;
            int position;
            int count = ordinal.Count();
            if (this.Count != count)
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::Sort");
            }
            result = new FCOMPLEX_ARRAY();
            result.Resize(count);
            src = this.Address;
            FCOMPLEX_PTR dst = result.Address;
            enumerator = ordinal.GetEnumerator();
            try 
            {
                while (enumerator.MoveNext())
                {
                    position = enumerator.Current;
                    // The unsigned comparison rejects negative ranks and ranks of Count or more in
                    // a single test.
                    if ((uint)position >= (uint)count)
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::Sort");
                    }
                    item = src[0];
                    // Writes by rank rather than in order, so the ranks must be a permutation of
                    // 0..Count-1; a duplicate rank leaves another slot untouched and an
                    // out-of-range rank throws code 11.
                    dst[position] = item;
                    src = src + 1;
                }
            }
            finally 
            {
                if (enumerator != null) enumerator.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 要素の任意の項目を大きいもから順、もしくは小さいものから順に並び替えた FVIL.FCOMPLEX_ARRAY を新たに生成して返す
        /// </summary>
        /// <param name="key">'real' or 'image'</param> <param name="ascending">昇順なら true. 降順なら false</param>
        /// <returns>並び替えられた FVIL.FCOMPLEX_ARRAY</returns>
        public virtual FCOMPLEX_ARRAY Sort(String key, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // Uses the same key rules as Ordering(key), but returns the reordered array instead of
            // the ranks.
            if (key == "real")
            {
                if (ascending)
                {
                    return this.Sort(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByRealAscending));
                }
                else
                {
                    return this.Sort(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByRealDescending));
                }
            }
            if (key == "image")
            {
                if (ascending)
                {
                    return this.Sort(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByImageAscending));
                }
                else
                {
                    return this.Sort(new System.Comparison<FCOMPLEX>(Module1.CompareComplexByImageDescending));
                }
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::Sort");
        }

        /// <summary>
        /// compare に従って並び替えた FVIL.FCOMPLEX_ARRAY を新たに生成して返す
        /// </summary>
        /// <param name="compare">大小比較を行う関数</param>
        /// <returns>並び替えられた FVIL.FCOMPLEX_ARRAY</returns>
        public virtual FCOMPLEX_ARRAY Sort(System.Comparison<FCOMPLEX> compare) 
        {
            // Continuing the Ordering example, ranks 2, 0, 1 place 3 at position 2, 1 at position
            // 0 and 2 at position 1, giving 1, 2, 3.
            var ranks = this.Ordering(compare);
            return this.Sort(ranks);
        }

        /// <summary>
        /// 要素を指定したインデックスで分割した FVIL.FCOMPLEX_ARRAY のリストを返す
        /// </summary>
        /// <param name="indexes">インデックスのリスト</param>
        /// <returns>System.Collections.Generic.List《FVIL.FCOMPLEX_ARRAY》</returns>
        public virtual System.Collections.Generic.List<FCOMPLEX_ARRAY> Split(System.Collections.Generic.IEnumerable<int> indexes) {
            // Cuts the array at each given index, and the element at a cut index belongs to
            // neither part. Count is added as a final bound and the bounds are sorted, so the
            // indexes may come in any order.
            int start;
            System.Collections.Generic.List<int> bounds;
            int length;
            int bound;
            var result = new System.Collections.Generic.List<FCOMPLEX_ARRAY>();
            bounds = new System.Collections.Generic.List<int>(indexes);
            bounds.Add(this.Count);
            bounds.Sort();
            start = 0;
            FCOMPLEX_ARRAY part;
            System.Collections.Generic.List<int>.Enumerator enumerator = bounds.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    bound = enumerator.Current;
                    // Example with Count 10 and cuts at 7 and 3: the bounds become 3, 7, 10,
                    // giving parts 0..2, 4..6 and 8..9. Empty or negative lengths, such as those
                    // from duplicate or adjacent cuts, produce no part.
                    length = bound - start;
                    if (length > 0)
                    {
                        part = this.GetRange(start, length);
                        result.Add(part);
                    }
                    start = bound + 1;
                } while (enumerator.MoveNext());
            }
            return result;
        }

        /// <summary>
        /// 要素の統計量を返す
        /// </summary>
        /// <param name="name">'real' or 'image'</param>
        /// <returns>
        ///   FVIL.Statistics
        ///   Sum         要素の合計
        ///   Count       要素数
        ///   Average     要素の平均
        ///   TotalSquare 各要素の平均との差を２乗したものの合計
        ///   Variance    要素の分散
        ///   Deviation   標準偏差
        ///   Max         要素の最大値
        ///   Min         要素の最小値
        /// </returns>
        public virtual unsafe Statistics GetStatistics(String name) {
            // Collects either the real parts or the imaginary parts as doubles and passes them to
            // Statistics.Update. The name must be exactly "real" or "image", and any other name
            // throws.
            fvcomplex* current;
            int count;
            Statistics statistics;
            System.Collections.Generic.List<Double> values;
            int remaining;
            fvcomplex* imagePart;
            statistics = new Statistics();
            values = new System.Collections.Generic.List<Double>();
            FCOMPLEX_PTR head = this.Address;
            current = (fvcomplex*)head.ToPointer();
            count = this.Count;
            if (name == "real")
            {
                // With a null Address, Update is never called and a freshly constructed Statistics
                // is returned.
                if (current != null)
                {
                    if (0 < count)
                    {
                        remaining = count;
                        do
                        {
                            // The real part is read as a double at offset 0 of each element, and
                            // the pointer advances by the 16-byte element size.
                            values.Add((*(Double*)(current)));
                            current = (fvcomplex*)((Byte*)current + 16);
                            remaining = remaining - 1;
                        } while (remaining > 0);
                    }
                    statistics.Update(values);
                }
                return statistics;
            }
            if (name == "image")
            {
                if (current != null)
                {
                    if (0 < count)
                    {
                        // The imaginary part sits 8 bytes into each element, so reading starts at
                        // offset 8 and then steps 16 bytes per element.
                        imagePart = (fvcomplex*)((Byte*)current + 8);
                        remaining = count;
                        do
                        {
                            values.Add((*(Double*)(imagePart)));
                            imagePart = (fvcomplex*)((Byte*)imagePart + 16);
                            remaining = remaining - 1;
                        } while (remaining > 0);
                    }
                    statistics.Update(values);
                }
                return statistics;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FCOMPLEX_ARRAY::GetStatistics");
        }

        /// <summary>
        /// CFviObject の使用リソースの解放を行う
        /// </summary>
        /// <param name="disposing">マネージオブジェクトを解放する場合は True</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // When called from Dispose, the contents are cleared first, and base.Dispose(true)
            // still runs in the finally block if clearing throws. On the finalizer path only the
            // base cleanup runs.
            if (disposing)
            {
                try 
                { 
                    ReleaseBody();
                } 
                finally 
                { 
                    base.Dispose (true); 
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    /// <summary>
    /// FCOMPLEX 型の配列用イテレーター.
    /// </summary>
    internal class FCOMPLEX_ITERATOR: System.Collections.Generic.IEnumerator<FCOMPLEX>
    {
        /// <summary>
        /// Element pointer taken from the array when the enumerator was created; elements are read
        /// from it directly.
        /// </summary>
        public FCOMPLEX_PTR Body;

        /// <summary>
        /// Number of elements the enumerator will visit, fixed at creation.
        /// </summary>
        public int Length;

        /// <summary>
        /// Current position; -1 means before the first element, as the enumerator contract requires
        /// before the first MoveNext.
        /// </summary>
        public int Index;

        public FCOMPLEX_ITERATOR(FCOMPLEX_PTR body, int length)
        {
            Body = body;
            Length = length;
            Index = -1;
        }

        /// <summary>
        /// 次に移動する.
        /// </summary>
        /// <return> false: 最後の要素から移動した.</return>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Increments before testing, so the first call moves to index 0. For a length of 3,
            // the calls return true, true, true, then false, and later calls keep returning false.
            int next = (this.Index = this.Index + 1);
            int valid;
            if (0 <= next && next < this.Length)
            {
                valid = 1;
            }
            else
            {
                valid = 0;
            }
            return valid != 0;
        }

        /// <summary>
        /// 最初の要素以前の未定義位置に先頭位置を戻す.
        /// </summary>
        public virtual void Reset()
        {
            // Returning to -1 makes the next MoveNext start again at element 0.
            this.Index = -1;
        }

        /// <summary>
        /// 現在位置にある FCOMPLEX 型の要素.
        /// FCOMPLEX Current { get; }
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        FCOMPLEX System.Collections.Generic.IEnumerator<FCOMPLEX>.Current
        {
            get
            {
                // Reads Body at the current Index without a range check, so it is meaningful only
                // after MoveNext has returned true.
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// 現在位置にある要素.
        /// Object Current { get; }
        /// </summary>
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual System.Object Current
        {
            get
            {
                // Same read as the typed Current; the FCOMPLEX value is boxed to satisfy the
                // non-generic interface.
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// オブジェクトの終了処理.
        /// </summary>
        /// <param name="disposing">プロパティの解放の場合には True</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// オブジェクトの終了処理.
        /// </summary>
        public void Dispose()
        {
            // The enumerator holds no resources of its own; this only follows the dispose pattern
            // and suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
