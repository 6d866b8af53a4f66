/*
 * Holds a list of fixed-size F_GS_RESULT records (x, y and score, 12 bytes each) in memory reached
 * through the native body, and exposes them as an enumerable, indexable, XML- and
 * binary-serializable collection. Element access goes through Address and the bounds-checked
 * indexer, while Count, Resize, CopyFrom and Clear maintain the storage. The query helpers Find,
 * GetRange, GetRegion and Split each build a new instance and leave this one unchanged. Sorting
 * has two stages: Ordering computes a destination rank for every element, and
 * Sort(IEnumerable<Int32>) scatters the elements into a new instance by those ranks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVIL.Data;
using braderio;

namespace FVIL.GS2
{
  /// <summary>
  /// GS2エンジンの探索結果を保持するクラスです。
  /// </summary>
  [Serializable]
  public partial class CFviGS2Result : CFviDataObject, IEnumerable<F_GS_RESULT>, IXmlSerializable
  {
    #region 定数定義
    /// <summary>
    /// データのIDを示します。
    /// </summary>
    public const int DataID = 1901;
    #endregion
    
    /// <summary>
    /// Reinterprets the Body handle as a pointer to the native result object, for code in this
    /// assembly that calls the engine directly.
    /// </summary>
    internal unsafe FVCL.GS2.CFvGS2Result* _fvcl()
    {
      return (FVCL.GS2.CFvGS2Result*)this.Body.ToPointer();
    }

    #region メソッド・トランザクション
    #region s_Constructor
    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    internal void _Constructor()
    { 
    }
    #endregion s_Constructor

    #region Constructor
    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    ///<param name="body">本体オブジェクトのアドレスを指定します。</param>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviGS2Result(IntPtr body): base(body)
    {
    }
    #endregion

    #region _ReadElement
    /// <summary>
    /// 指定された XmlReader の読み取りカーソルを現在のノードから次のノードに移動します。
    /// </summary>
    ///<param name="reader">XMLファイルを指定します。</param>
    [return: MarshalAs(UnmanagedType.U1)]protected virtual Boolean _ReadElement(XmlReader reader)
    {
      // 要素読込を行う。
      Int32 allocateOption;
      // AllocateOption is read before Item, the same order WriteXml emits, and it is assigned
      // before any items are loaded.
      allocateOption = (Int32)XmlFvRStream.FrReadElement(reader, "AllocateOption", typeof(Int32));
      AllocateOption = allocateOption;
      // When the next element is not Item, the stored items are left as they were and only
      // AllocateOption changes.
      if ("Item" == reader.Name)
      {
        if (reader.IsEmptyElement)
        {
          // An empty <Item/> element is consumed and the existing items are cleared, giving an
          // empty list.
          reader.ReadStartElement(reader.Name);
          Clear();
        }
        else
        {
          reader.ReadStartElement(reader.Name);
          List<F_GS_RESULT> items;
          F_GS_RESULT item;
          items = new List<F_GS_RESULT>();
          // A start tag followed directly by its end tag yields no items, so the loop is skipped
          // and CopyFrom receives an empty list.
          if (reader.NodeType != XmlNodeType.EndElement)
          {
            do
            { 
              // The loop depends on each read advancing the reader past one item element, and it
              // stops once Item's closing tag is reached.
              item = XmlFvRStream.FrReadElement(reader);
              items.Add(item);
            }
            while (reader.NodeType != XmlNodeType.EndElement);
          }
          // Items are gathered into a managed list first and handed to CopyFrom in a single call.
          CopyFrom(items);
          items.Clear();
          // Consumes Item's closing tag so the caller's ReadEndElement meets the wrapper's end
          // tag.
          reader.ReadEndElement();
        }
      }
      return true;
    }
    #endregion
    #endregion
    
    #region ISerializable" の実装 
    #region GetObjectData
    /// <summary>
    /// System.Runtime.Serialization.ISerializable を実装します。
    /// </summary>
    /// <param name="info">シリアライズに必要なデータが格納される System.Runtime.Serialization.SerializationInfo を指定します。</param>
    /// <param name="context">この直列化のターゲットのソースと宛先を記述する System.Runtime.Serialization.StreamingContext を指定します。</param>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // 既定の動作を行う。
      base.GetObjectData(info, context);
      // データをシリアライズする。
      F_GS_RESULT[] data;
      // Items are flattened into a managed array under the key Data, so the formatter serializes
      // plain struct values rather than native memory.
      data = this.ToArray();
      info.AddValue("Data", data);
    }
    #endregion
    #endregion

    #region IXmlSerializable の実装
    #region ReadXml
    /// <summary>
    /// オブジェクトの XML 表現からそのオブジェクトを生成します。
    /// </summary>
    /// <param name="reader">XML ストリームからオブジェクトを復元するために使用される XmlReader ストリーム。</param>
    public virtual void ReadXml(XmlReader reader)
    {
      // Steps into this object's wrapper element so that _ReadElement starts on the first child,
      // AllocateOption, and then steps out of it.
      reader.ReadStartElement();
      _ReadElement(reader);
      reader.ReadEndElement();
    }
    #endregion

    #region WriteXml
    /// <summary>
    /// オブジェクトをそのオブジェクトの XML 表現に変換します。
    /// </summary>
    /// <param name="writer">オブジェクトの XML 表現を書き込む XmlWriter ストリーム。</param>
    public virtual void WriteXml(XmlWriter writer)
    {
      // 要素書込を行う。
      XmlFvWStream.FrWriteElement(writer, "AllocateOption", AllocateOption);
      // All items are nested in one Item element, whose name _ReadElement checks on input; an
      // empty result still writes the element.
      writer.WriteStartElement("Item");
      foreach (F_GS_RESULT _item in (IEnumerable<F_GS_RESULT>)this)
      {
        XmlFvWStream.FrWriteElement(writer, _item, null, null);
      }
      writer.WriteEndElement();
    }
    #endregion
    
    #region GetSchema
    /// <summary>
    /// このメソッドの実装が防止されました。代わりに、ReadXml メソッドで XmlSchema を定義して返す必要があります。
    /// </summary>
    /// <returns>このメソッドは XmlSchema を返します</returns>
    public virtual XmlSchema GetSchema()
    {
      // No schema is supplied; ReadXml and WriteXml define the layout by themselves.
      return null;
    }
    #endregion

    #region _Destructor
    /// <summary>
    /// 保持しているデータを解放します。
    /// </summary>
    private void _Destructor()
    {
      // Clear is called only while a native body exists, because without a body there is no
      // storage to clear.
      if (this.Body != IntPtr.Zero)
      {
        Clear();
      }
    }
    #endregion
    #endregion トランザクション

    #region ICloneable" の実装
    #region Clone
    /// <summary>
    /// このオブジェクトと同じ型をもつ新しいオブジェクトを作成します。
    /// </summary>
    /// <returns>作成したインスタンスを返します。</returns>
    public override Object Clone() 
    {
      // インスタンスを生成する。
      CFviGS2Result clone;
      clone = new CFviGS2Result();
      clone.CopyFrom(this);
      return clone;
    }
    #endregion
    #endregion

    #region オペレータのオーバーライド
    #region " ==演算子 "
    /// <summary>
    /// インスタンスが等しいかどうかの判定
    /// </summary>
    /// <param name="ope1">指定された左辺のオペランドが等しい場合は True。それ以外の場合は False。</param>
    /// <param name="ope2">指定された右辺のオペランドが等しい場合は True。それ以外の場合は False。</param>
    /// <returns>インスタンスが等しいかどうかを返します。</returns>

    [return: MarshalAs(UnmanagedType.U1)]
    public static Boolean operator ==(CFviGS2Result ope1, CFviGS2Result ope2)
    {
      // ReferenceEquals is used so the null test does not recurse into this operator.
      if (Object.ReferenceEquals(ope1, null))
      {
        // ope1がnullの場合、ope2がnullであることで、等しい判定にしている。
        return Object.ReferenceEquals(ope2, null);
      }
      else
      {
        // A non-null left operand delegates to Equals, which decides how two results compare.
        return ope1.Equals(ope2);
      }
    }
    #endregion
    #region " !=演算子 "
    /// <summary>
    /// インスタンスが等しくないかどうかの判定
    /// </summary>
    /// <param name="ope1">指定された左辺のオペランドが等しくない場合は True。それ以外の場合は False。</param>
    /// <param name="ope2">指定された右辺のオペランドが等しくない場合は True。それ以外の場合は False。</param>
    /// <returns>インスタンスが等しくないかどうかを返します。</returns>

    [return: MarshalAs(UnmanagedType.U1)]
    public static Boolean operator !=(CFviGS2Result ope1, CFviGS2Result ope2)
    {
      // Defined as the negation of ==, so the two operators always agree.
      return !(ope1 == ope2);
    }
    #endregion
    #endregion
    #region GetHashCode
    /// <summary>
    /// オブジェクトのハッシュ関数
    /// </summary>
    /// <returns>ハッシュ値を返します。</returns>
#pragma warning disable 809
  public override Int32 GetHashCode()
    {
      // A constant hash puts every instance in the same bucket, which stays consistent with Equals
      // whatever Equals compares.
      return 0;
    }
#pragma warning restore 809
    #endregion

    #region 内部メソッド
    #region " SaveToBody "

    /// <summary>
    /// インスタンスの内容を本体オブジェクトに保存します。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
      // 既定の動作を行う。
      base.SaveToBody();
    }

    #endregion
    #region " LoadFromBody "

    /// <summary>
    /// 本体オブジェクトからインスタンスの内容を復元します。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
      // 既定の動作を行う。
      base.LoadFromBody();
    }
    #endregion
    #endregion

    #region メソッド・トランザクション

    #region GetDataID
    /// <summary>
    /// データのIDを取得します。
    /// </summary>
    /// <returns>データのIDを返します。</returns>
    public override Int32 GetDataID()
    {
      return CFviGS2Result.DataID;
    }
    #endregion

    #endregion トランザクション

    #region プロパティ定義
    
    #region " Size "
    /// <summary>
    /// 現在のサイズを取得します。
    /// </summary>

    [XmlIgnore]
    [CFviDescription("P:FVIL.GS2.CFviGS2Result.Size")]
    [Category("Parameter")]
    public virtual SIZE_T Size
    {
      get
      {
        SIZE_T sizeOfItem = this.SizeOfItem;
        // Total byte size of all items, computed in UInt32; for example, 5 items × 12 bytes = 60.
        return (SIZE_T)((UInt32)this.Count * (UInt32)sizeOfItem);
      }
    }
    #endregion
    #region " SizeOfItem "

    /// <summary>
    /// データサイズを取得します。
    /// </summary>
    [XmlIgnore]
    [CFviDescription("P:FVIL.GS2.CFviGS2Result.SizeOfItem")]
    [Category("Parameter")]
    public virtual SIZE_T SizeOfItem
    {
      get
      {
        // The fixed record size; GetStatistics relies on the same 12-byte stride, with Int32
        // fields at offsets 0, 4 and 8.
        return (SIZE_T)12u;
      }
    }

    #endregion
    #region " default "
    /// <summary>
    /// 指定されたインデックスの GS_RESULT 構造体の値を取得又は設定します。
    /// </summary>

    [XmlIgnore]
    [Browsable(false)]
    [ReadOnly(true)]
    public virtual F_GS_RESULT this[Int32 index]
    {
      get
      {
        // メソッドを実行する。
        Int32 count;
        count = this.Count;
        // Valid indexes run from 0 to Count - 1; any other index, including a negative one, raises
        // INVALID_PARAMETER before native memory is read.
        if (0 <= index && index < count)
        {
          F_GS_RESULT_PTR address;
          address = this.Address;
          return address[index];
        }
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::default::get");
      }
      set
      {
        // メソッドを実行する。
        Int32 count;
        count = this.Count;
        // Same bounds rule as the getter; an accepted value is written straight into native
        // storage.
        if (0 <= index && index < count)
        {
          F_GS_RESULT_PTR address;
          address = this.Address;
          address[index] = value;
        }
        else
        {
          throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::default::set");
        }
      }
    }
    #endregion
    #endregion

    #region メソッド定義
    #region GetEnumerator

    /// <summary>
    /// 要素を順番に走査しながら指定するための列挙子を返します。
    /// </summary>
    /// <returns>列挙子オブジェクトを返します。</returns>
    public virtual IEnumerator GetEnumerator()
    { 
      // The enumerator receives the Address and Count current at the moment it is created.
      return new CEnumerator(this.Address, this.Count);
    }

    #endregion
    #region GetEnumeratorExplicit

    /// <summary>
    /// 要素を順番に走査しながら指定するための列挙用インターフェースへの明示的実装を返します。
    /// </summary>
    /// <returns>列挙子オブジェクトを返します。</returns>
    public virtual IEnumerator<F_GS_RESULT> GetEnumeratorExplicit()
    {
	    return new CEnumerator(this.Address, this.Count);
    }

    /// <summary>
    /// 要素を順番に走査しながら指定するための列挙用インターフェースへの明示的実装を返します。
    /// </summary>
    /// <returns>列挙子オブジェクトを返します。</returns>
    IEnumerator<F_GS_RESULT> System.Collections.Generic.IEnumerable<F_GS_RESULT>.GetEnumerator()
    {
	    // The generic interface is routed through GetEnumeratorExplicit, so a subclass override of
	    // that virtual method also applies to foreach over IEnumerable<F_GS_RESULT>.
	    return this.GetEnumeratorExplicit();
    }

    #endregion
    #region ToList

    /// <summary>
    /// GS_RESULT構造体の配列をジェネリックリストに変換します。
    /// </summary>
    /// <returns>GS_RESULT構造体のジェネリックリストを返します。</returns>
    public virtual List<F_GS_RESULT> ToList()
    {
      Int32 _index;
      Int32 _count = this.Count;
      // Capacity is preset to Count; when Count is 0 an empty list is returned without reading any
      // element.
      List<F_GS_RESULT> _result = new List<F_GS_RESULT>(_count);
      _index = 0;
      if (0 < _count)
      {
        // Each element is read through the indexer, so every read is range-checked.
        do
        {
          F_GS_RESULT _item_1 = this[_index];
          _result.Add(_item_1);
        }
        while (++_index < _count);
      }
      return _result;
    }

    #endregion
    #region ToArray

    /// <summary>
    /// GS_RESULT構造体の配列を配列に変換します。
    /// </summary>
    /// <returns>GS_RESULT構造体の配列を返します。</returns>
    public virtual F_GS_RESULT[] ToArray()
    {
      Int32 _index;
      Int32 _count = this.Count;
      // The array length equals Count, so an empty collection yields a zero-length array.
      F_GS_RESULT[] _result = new F_GS_RESULT[_count];
      _index = 0;
      if (0 < _count)
      {
        do
        {
          F_GS_RESULT _item_1 = this[_index];
          _result[_index] = _item_1;
        }
        while (++_index < _count);
      }
      return _result;
    }

    #endregion
    #region ConvertFrom
    /// <summary>
    /// あるオブジェクトから、GS_RESULT構造体の配列にデータをコピーして返します。
    /// </summary>
    /// <param name="src">コピーするオブジェクトを指定します。</param>
    /// <returns>データ識別のMajorID、MinorIDを持ったFVIL型のオブジェクトを返します。それ以外は、nullを返します。</returns>
    public virtual Object ConvertFrom(Object src)
    {
      // Returns whatever CopyFrom returns for src.
      return this.CopyFrom(src);
    }
    #endregion
    #region AddRange
    /// <summary>
    /// オブジェクトの終わりに GS_RESULT構造体の配列の要素コレクションを追加します。
    /// </summary>
    /// <param name="src">GS_RESULT構造体の配列の要素コレクション。配列自体は null であってはなりません。</param>
    public virtual void AddRange(IEnumerable<F_GS_RESULT> src)
    {
      F_GS_RESULT_PTR _address;
      // When the collection is added to itself, it is first snapshotted to an array, because the
      // loop would otherwise read from the same storage that Resize has just grown.
      if (ReferenceEquals(src, this)) src = this.ToArray();
      Int32 _count = this.Count;
      // src is enumerated twice, once here for the count and again in the loop, so it must yield
      // the same items both times.
      Int32 _capacity = src.Count();
      // Storage grows to the old count plus the new items; for example, 4 + 3 = 7, and writing
      // begins at element 4. Address is read after Resize so that it refers to the resized
      // storage.
      this.Resize(_capacity + _count);
      _address = this.Address + _count;
      foreach (F_GS_RESULT _item in src)
      {
        _address[0] = _item;
        _address = _address + 1;
      }
    }
    #endregion
    #region FindIndex
    /// <summary>
    /// 指定された述語に一致する要素を検索します。
    /// </summary>
    /// <param name="match">要素を検索する条件を定義する述語。</param>
    /// <returns>条件に一致した要素のインデックスジェネリックコレクション。</returns>

    public virtual List<Int32> FindIndex(Predicate<F_GS_RESULT> match)
    {
      Int32 _count = this.Count;
      F_GS_RESULT_PTR _address = this.Address;
      List<Int32> _result = new List<Int32>(_count);
      // With no storage there are no matches, so an empty index list is returned.
      if (_address != IntPtr.Zero)
      {
        for (Int32 _index = 0; _index < _count; _index++)
        {
          F_GS_RESULT _item = _address[_index];
          if (match(_item))
          {
            _result.Add(_index);
          }
        }
      }
      return _result;
    }
    #endregion

    #region Find
    /// <summary>
    /// 指定された述語に一致する要素を検索し、一致したすべての要素を GS_RESULT構造体の配列として返します。
    /// </summary>
    /// <param name="match">要素を検索する条件を定義する述語。</param>
    /// <returns>一致した要素の配列。一致するものがない場合は空の配列を返します。</returns>
    public virtual CFviGS2Result Find(Predicate<F_GS_RESULT> match)
    {
      Int32 _count = this.Count;
      Int32 _found = 0;
      CFviGS2Result _result = new CFviGS2Result();
      // The result is first sized to Count as an upper bound, matches are packed to the front, and
      // it is then shrunk to the number found, for example 3 of 10.
      _result.Resize(_count);
      F_GS_RESULT_PTR _source = this.Address;
      F_GS_RESULT_PTR _destination = _result.Address;
      if (_source != IntPtr.Zero && 0 < _count)
      {
        for (Int32 _index = 0; _index < _count; _index++)
        {
          F_GS_RESULT _item = _source[_index];
          if (match(_item))
          {
            _destination[_found] = _item;
            _found = _found + 1;
          }
        }
      }
      _result.Resize(_found);
      return _result;
    }
    #endregion

    #region GetRange
    /// <summary>
    /// GS_RESULT構造体の配列から指定したインデックスの要素の部分配列を取得します。
    /// </summary>
    /// <param name="indexes">範囲を定義する要素のインデックスを指定します。</param>
    /// <returns>要素のコピー部分範囲 (指定した範囲内の要素を含む) を含む、GS_RESULT構造体の配列を返します。</returns>
    public virtual CFviGS2Result GetRange(IEnumerable<Int32> indexes)
    {
      CFviGS2Result _result;
      F_GS_RESULT_PTR _address;
      // indexes is enumerated twice, once for the size and once for the copy; each index passes
      // through the indexer, so an out-of-range index throws partway through the copy.
      Int32 _capacity = indexes.Count();
      _result = new CFviGS2Result();
      _result.Resize(_capacity);
      _address = _result.Address;
      foreach (Int32 _index in indexes)
      {
        _address[0] = this[_index];
        _address = _address + 1;
      }
      return _result;
    }

    /// <summary>
    /// 指定された開始インデックスと個数で GS_RESULT構造体の配列から要素の部分配列を取得します。
    /// </summary>
    /// <param name="index">開始インデックスを指定します。</param>
    /// <param name="count">取得する指定された範囲内の要素を含む配列内の要素の個数を指定します。</param>
    /// <returns>要素のコピー部分範囲 (指定した範囲内の要素を含む) を含む、GS_RESULT構造体の配列を返します。</returns>
    public virtual CFviGS2Result GetRange(Int32 index, Int32 count)
    {
      if (0 > count)
      {
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::GetRange");
      }
      // Equivalent to index + count <= Count; for example, with Count 10 and count 4, index 0 to 6
      // is accepted. With count 0, any index up to Count is accepted and an empty result is
      // returned.
      if (0 <= index && index < this.Count + (1 - count))
      {
        CFviGS2Result _range;
        CFviGS2Result _result = new CFviGS2Result();
        if (0 < count)
        {
          F_GS_RESULT_PTR _address = this.Address;
          // A temporary object is built from the address of element index and count, its contents
          // are copied into the result, and the temporary is then disposed.
          _range = new CFviGS2Result(_address.at(index), count, true);
          _result.CopyFrom(_range);
          if ((Object)_range != null)
          {
            ((IDisposable)_range).Dispose();
          }
        }
        return _result;
      }
      throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::GetRange");
    }

    /// <summary>  
    /// 指定された領域内にある GS_RESULT構造体の配列の要素を取得します。
    /// </summary>
    /// <param name="region">要素を抽出する領域 (矩形または領域) を指定します。</param>
    /// <returns>指定した領域内の要素を含む、GS_RESULT構造体の配列を返します。</returns>
    public virtual CFviGS2Result GetRegion(Object region)
    {
      // Rectangle bounds are inclusive at both ends, from St to Ed; x is tested first, and y only
      // when x is inside.
      if (typeof(CFviRectangle).IsInstanceOfType(region))
      {
        CFviRectangle _rectangle = (CFviRectangle)region;
        List<F_GS_RESULT> _items = new List<F_GS_RESULT>(this.Count);
        foreach (F_GS_RESULT _item in (IEnumerable<F_GS_RESULT>)this)
        {
          Double _x = _item.x;
          if (_rectangle.St.X <= _x && _x <= _rectangle.Ed.X)
          {
            Double _y = _item.y;
            if (_rectangle.St.Y <= _y && _y <= _rectangle.Ed.Y)
            {
              _items.Add(_item);
            }
          }
        }
        return new CFviGS2Result(_items);
      }
      else if (typeof(CFviRegion).IsInstanceOfType(region))
      {
        // Membership is decided by the region's Contains, called with each item's x and y.
        CFviRegion _region = (CFviRegion)region;
        List<F_GS_RESULT> _items = new List<F_GS_RESULT>(this.Count);
        foreach (F_GS_RESULT _item in (IEnumerable<F_GS_RESULT>)this)
        {
          if (_region.Contains(_item.x, _item.y))
          {
            _items.Add(_item);
          }
        }
        return new CFviGS2Result(_items);
      }
      // Any other region type raises NOT_SUPPORTED; so does null, because IsInstanceOfType(null)
      // is false.
      throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GS2::CFviGS2Result::GetRegion");
    }
    #endregion

    #region Ordering
    /// <summary>
    /// GS_RESULT構造体である要素を、キーを指定して、その要素のインデックスの新しい順序を順位付けして求めます。
    /// </summary>
    /// <param name="key">GS_RESULT構造体型のキーキーを指定します。</param>
    /// <param name="ascending">昇順または降順で並び替えを行う場合は、trueを指定します。降順は、falseを指定します。</param>
    /// <returns>ソートした順番の新しいポインターを指定した要素のインデックスジェネリックコレクションを返します。</returns>
    public virtual List<Int32> Ordering(String key, [MarshalAs(UnmanagedType.U1)]Boolean ascending)
    {
      // Keys are compared case-sensitively against x, y and score, and each key picks the
      // NativeMethods comparison for the chosen direction.
      if ("x" == key)
      {
        List<Int32> _ordinal;
        if (ascending)
        {
          _ordinal = this.Ordering(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareXAscending));
        }
        else
        {
          _ordinal = this.Ordering(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareXDescending));
        }
        return _ordinal;
      }
      else if ("y" == key)
      {
        List<Int32> _ordinal;
        if (ascending)
        {
          _ordinal = this.Ordering(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareYAscending));
        }
        else
        {
          _ordinal = this.Ordering(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareYDescending));
        }
        return _ordinal;
      }
      else if ("score" == key)
      {
        List<Int32> _ordinal;
        if (ascending)
        {
          _ordinal = this.Ordering(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareScoreAscending));
        }
        else
        {
          _ordinal = this.Ordering(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareScoreDescending));
        }
        return _ordinal;
      }
      // An unrecognised key raises INVALID_PARAMETER.
      throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::Ordering");
    }

    /// <summary>
    /// GS_RESULT構造体である要素を、比較メソッドの指定して、その要素のインデックスの新しい順序を順位付けして求めます。
    /// </summary>
    /// <param name="compare">GS_RESULT構造体の2つのオブジェクトを比較するデリゲートターゲットメソッドを指定します。</param>
    /// <returns>ソートした順番の新しいポインターを指定した要素のインデックスジェネリックコレクションを返します。</returns>
    public virtual List<Int32> Ordering(System.Comparison<F_GS_RESULT> compare)
    {
      Int32 _count = this.Count;
      List<Int32> _ordinal = new List<Int32>(_count);
      F_GS_RESULT_PTR _address = this.Address;
      // With no storage an empty list is returned, which Sort(ordinal) accepts only when Count is
      // also 0.
      if (_address != IntPtr.Zero)
      {
        for (Int32 _index = 0; _index < _count; _index++)
        {
          _ordinal.Add(0);
        }
        // Each pair is compared once, n(n-1)/2 calls in all, and whichever side compares greater
        // gains one rank; on a tie the right element gains, so equal items keep their relative
        // order. With a comparison that is positive when left.x exceeds right.x and x = [30, 10,
        // 20], the ranks come out as [2, 0, 1].
        for (Int32 _left = 0; _left < _count - 1; _left++)
        {
          for (Int32 _right = _left + 1; _right < _count; _right++)
          {
            F_GS_RESULT _rightItem = _address[_right];
            F_GS_RESULT _leftItem = _address[_left];
            if (compare(_leftItem, _rightItem) > 0)
            {
              _ordinal[_left] = _ordinal[_left] + 1;
            }
            else
            {
              _ordinal[_right] = _ordinal[_right] + 1;
            }
          }
        }
      }
      return _ordinal;
    }

    /// <summary>
    /// 指定した新しい順序に並び替えたGS_RESULT構造体要素呼出す。
    /// </summary>
    /// <param name="ordinal">GS_RESULT構造体の新しいポインターの順位を含むインデックスジェネリックコレクションを指定します。</param>
    /// <returns>指定した順番に並び替えたGS_RESULT構造体要素を返します。</returns>
    public virtual CFviGS2Result Sort(IEnumerable<Int32> ordinal)
    {
      CFviGS2Result _result;
      F_GS_RESULT_PTR _source;
      Int32 _count = ordinal.Count();
      // The ordinal must have exactly one entry per element, as Ordering produces.
      if (this.Count != _count)
      {
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::Sort");
      }
      _result = new CFviGS2Result();
      _result.Resize(_count);
      _source = this.Address;
      F_GS_RESULT_PTR _destination = _result.Address;
      foreach (Int32 _index in ordinal)
      {
        // The unsigned cast turns negative ranks into large values, so one test rejects both
        // values below 0 and values at or above Count.
        if ((UInt32)_index >= (UInt32)_count)
        {
          throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::Sort");
        }
        // Source element k goes to position ordinal[k]; with ordinal [2, 0, 1], the items 30, 10,
        // 20 land as 10, 20, 30.
        _destination[_index] = _source[0];
        _source = _source + 1;
      }
      return _result;
    }

    /// <summary>
    /// GS_RESULT構造体の配列をキーを指定して、ソートを行います。
    /// </summary>
    /// <param name="key">GS_RESULT構造体型のキーを指定します。</param>
    /// <param name="ascending">昇順または降順で並び替えを行う場合は、trueを指定します。降順は、falseを指定します。</param>
    /// <returns>指定した順番に並び替えたGS_RESULT構造体の配列を返します。</returns>
    public virtual CFviGS2Result Sort(String key, [MarshalAs(UnmanagedType.U1)]Boolean ascending)
    {
      // Same key rules as Ordering(String, Boolean); each branch returns a new sorted instance and
      // leaves this one unchanged.
      if ("x" == key)
      {
        CFviGS2Result _sorted;
        if (ascending)
        {
          _sorted = this.Sort(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareXAscending));
        }
        else
        {
          _sorted = this.Sort(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareXDescending));
        }
        return _sorted;
      }
      else if ("y" == key)
      {
        CFviGS2Result _sorted;
        if (ascending)
        {
          _sorted = this.Sort(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareYAscending));
        }
        else
        {
          _sorted = this.Sort(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareYDescending));
        }
        return _sorted;
      }
      else if ("score" == key)
      {
        CFviGS2Result _sorted;
        if (ascending)
        {
          _sorted = this.Sort(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareScoreAscending));
        }
        else
        {
          _sorted = this.Sort(new System.Comparison<F_GS_RESULT>(NativeMethods.CompareScoreDescending));
        }
        return _sorted;
      }
      throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::Sort");
    }

    /// <summary>
    /// GS_RESULT構造体の配列を、比較メソッドを指定して、ソートを行います。
    /// </summary>
    /// <param name="compare">GS_RESULT構造体の2つのオブジェクトを比較するデリゲートターゲットメソッドを指定します。</param>
    /// <returns>指定した順番に並び替えたGS_RESULT構造体の配列を返します。</returns>
    public virtual CFviGS2Result Sort(System.Comparison<F_GS_RESULT> compare)
    {
      List<Int32> _ordinal;
      // Ranks first, then scatters; for large results the quadratic pair count in Ordering
      // dominates the cost.
      _ordinal = this.Ordering(compare);
      return this.Sort(_ordinal);
    }
    #endregion

    #region Split

    /// <summary>
    /// 指定された要素のインデックスで区切ったGS_RESULT構造体の配列を２次元で返します。
    /// </summary>
    /// <param name="indexes">区切る要素のインデックスを指定します。</param>
    /// <returns>GS_RESULT構造体の配列を２次元で返します。</returns>
    public virtual List<CFviGS2Result> Split(IEnumerable<Int32> indexes)
    {
      Int32 _offset;
      List<Int32> _indexes;
      List<CFviGS2Result> _result = new List<CFviGS2Result>();
      _indexes = new List<Int32>(indexes);
      // Count is appended as the final bound so the tail after the last index is included, and the
      // bounds are sorted so callers may pass them in any order.
      _indexes.Add(this.Count);
      _indexes.Sort();
      _offset = 0;
      foreach (Int32 _bound in _indexes)
      {
        Int32 _length = _bound - _offset;
        if (_length > 0)
        {
          CFviGS2Result _range = this.GetRange(_offset, _length);
          _result.Add(_range);
        }
        // The element at each bound is itself skipped: Count 10 with indexes [3, 7] gives pieces
        // 0–2, 4–6 and 8–9. Duplicate or adjacent bounds give a length of 0 or less and add no
        // piece.
        _offset = _bound + 1;
      }
      return _result;
    }

    #endregion

    #region GetStatistics
    /// <summary>
    /// 指定されたフィールドの統計データを求めます。
    /// </summary>
    /// <param name="name">統計データを収集するフィールドの名前を指定します。</param>
    /// <returns>統計データが収集されたフィールドを返します。</returns>
    public virtual unsafe Statistics GetStatistics(String name)
    {
      Statistics _statistics = new Statistics();
      List<Double> _values = new List<Double>();
      F_GS_RESULT_PTR _address = this.Address;
      Byte* _pointer = (Byte*)_address.ToPointer();
      Int32 _count = this.Count;
      Int32 _offset;
      Double _scale;
      // The name selects a byte offset within the 12-byte record and a scale factor. Position.X
      // and Position.Y read the same fields as x and y, scaled by 0.01; for example, a stored 1234
      // becomes 12.34.
      if ("Position.X" == name)
      {
        _offset = 0;
        _scale = 0.01;
      }
      else if ("Position.Y" == name)
      {
        _offset = 4;
        _scale = 0.01;
      }
      else if ("x" == name)
      {
        _offset = 0;
        _scale = 1.0;
      }
      else if ("y" == name)
      {
        _offset = 4;
        _scale = 1.0;
      }
      else if ("score" == name)
      {
        _offset = 8;
        _scale = 1.0;
      }
      else
      {
        // An unknown name throws before any memory is read.
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::GetStatistics");
      }
      // Without storage, the statistics are returned without any call to Update.
      if (_pointer != null)
      {
        for (Int32 _index = 0; _index < _count; _index++)
        {
          // Each value is the Int32 at the record start plus the offset, multiplied by the scale.
          _values.Add(*(Int32*)(_pointer + _index * 12 + _offset) * _scale);
        }
        _statistics.Update(_values);
      }
      return _statistics;
    }

    #endregion
    #endregion メソッド

    #region リソースの解放
    /// <summary>
    /// リソース(ファイルやメモリーを指すポインターなど)を解放します。
    /// </summary>
    /// <param name="explicitly">解放するリソースが明示されているかどうか(アンマネージ リソースとマネージ リソース)を示す値。</param>

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean explicitly)
    {
      // Explicit disposal clears the items first, and the finally block makes sure the base is
      // disposed even if clearing throws. The finalizer path, with explicitly false, runs only the
      // base and does not touch the items.
      if (explicitly)
      {
        try
        {
          this._Destructor();
        }
        finally
        {
          // 自インスタンスを開放する。
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }
    #endregion
  }
}
