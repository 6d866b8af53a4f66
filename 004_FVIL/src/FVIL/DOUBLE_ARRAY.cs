/*
 * Presents a native buffer of doubles, reached through Body and Address, as a managed collection
 * with bounds-checked indexing, enumeration, XML and binary serialization, and search, slicing,
 * sorting and splitting helpers. Most methods read Count and Address once, then walk the buffer
 * with a DOUBLE_PTR. Methods that return a new array create it empty, size it with Resize, and
 * fill it through its own Address. Sorting takes two steps: Ordering works out a destination rank
 * for each element, and Sort(IEnumerable<int>) moves each value to its rank. WriteXml and
 * _ReadElement must agree on element order, with AllocateOption before Item. DoubleArrayEnumerator
 * walks a pointer and a length captured when it is created.
 */
namespace FVIL
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;
  using System.Runtime.Serialization;
  using System.Security.Permissions;
  using System.Windows.Forms;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;
  using FVCL;
  using braderio;
  
  [Serializable]
  public partial class DOUBLE_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<double>, IFviCopyable, IDoubleArray
  {
    /// <summary>
    /// Reinterprets the Body handle as a pointer to the native array structure.
    /// </summary>
    internal unsafe CFvDOUBLE_ARRAY* _fvcl()
    {
      return (CFvDOUBLE_ARRAY*) Body.ToPointer();
    }
    
    internal void _Constructor()
    {
    }
    
    /// <summary>
    /// Wraps an existing native body handle, which is passed straight to the base class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public DOUBLE_ARRAY(IntPtr body) :
      base(body)
    {
    }
    
    /// <summary>
    /// AllocateOption is read first, matching the order WriteXml uses. When the Item element is
    /// missing the contents stay as they were; an empty one clears them.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    protected virtual bool _ReadElement(XmlReader reader)
    {
      List<double> V_0;
      string V_1 = "AllocateOption";
      int V_2 = (int)Module1.ReadXmlElement(reader, V_1, typeof(int));
      AllocateOption = V_2;
      if (reader.Name == "Item") {
        if (reader.IsEmptyElement) {
          reader.ReadStartElement(reader.Name);
          Clear();
        } else {
          reader.ReadStartElement(reader.Name);
          V_0 = new List<double>();
          // Values are read one after another until the closing Item tag; each DeserializeDouble
          // call is expected to move the reader past one value.
          if (reader.NodeType != XmlNodeType.EndElement) {
            do {
              V_0.Add(Module1.DeserializeDouble(reader));
            } while (reader.NodeType != XmlNodeType.EndElement);
          }
          // All values are gathered into a list first and then copied in one step, so the native
          // contents are replaced together.
          CopyFrom(V_0);
          V_0.Clear();
          reader.ReadEndElement();
        }
      }
      return true;
    }

    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The base state is stored first, then the values are added as a double[] under "Data".
      base.GetObjectData(info, context);
      var V_0 = ToArray();
      info.AddValue("Data", V_0);
    }

    public virtual void ReadXml(XmlReader reader)
    {
      // Consumes the wrapping element around the fields that _ReadElement reads, then its closing
      // tag.
      reader.ReadStartElement();
      this._ReadElement(reader);
      reader.ReadEndElement();
    }

    public virtual void WriteXml(XmlWriter writer)
    {
      // Writes fields in the same order _ReadElement reads them: AllocateOption first, then one
      // Item element that holds every value in index order.
      Module1.WriteXmlElement(writer, "AllocateOption", AllocateOption);
      writer.WriteStartElement("Item");
      using (var enumerator = ((IEnumerable<double>)this).GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          var v = enumerator.Current;
          Module1.Serialize(writer, v, null, null);
        }
      }
      writer.WriteEndElement();
    }

    public virtual XmlSchema GetSchema()
    {
      return null;
    }

    private void ReleaseBody()
    {
      // Clearing is skipped when there is no native body to act on.
      if (Body != IntPtr.Zero)
      {
        Clear();
      }
    }

    public virtual Object Clone()
    {
      // Starts from a new empty array and copies this one's contents into it, so the clone has its
      // own storage.
      DOUBLE_ARRAY V_0 = new DOUBLE_ARRAY();
      V_0.CopyFrom(this);
      return V_0;
    }
    
    public override int GetHashCode()
    {
      return 0;
    }
    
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
    
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(DOUBLE_ARRAY ope1, DOUBLE_ARRAY ope2)
    {
      // Two null references are equal, and a null left operand equals only null; otherwise the
      // comparison goes to Equals.
      if (ReferenceEquals(ope1, null))
      {
        return ReferenceEquals(ope2, null);
      }
      return ope1.Equals(ope2);
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(DOUBLE_ARRAY ope1, DOUBLE_ARRAY ope2)
    {
      return !(ope1 == ope2);
    }
    
    [XmlIgnore]
    [Browsable(false)]
    [ReadOnly(true)]
    public virtual double this[int index]
    {
      get
      {
        // Count is read once; an index outside 0..Count-1, for example 5 in a five-element array,
        // throws INVALID_PARAMETER instead of touching native memory.
        int V_0 = Count;
        if (0 <= index) {
          if (index < V_0) {
            DOUBLE_PTR V_1 = Address;
            return V_1[index];
          }
        }
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::default::get");
      }
      set
      {
        int V_0 = Count;
        if (0 <= index) {
          if (index < V_0) {
            DOUBLE_PTR V_1 = Address;
            V_1[index] = value;
            return;
          }
        }
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::default::set");
      }
    }
    
    public virtual IEnumerator GetEnumerator()
    {
      // The enumerator captures Address and Count at this moment and does not see later resizes.
      return new DoubleArrayEnumerator(Address, Count);
    }
    
    public virtual IEnumerator<double> GetEnumeratorExplicit()
    {
      return new DoubleArrayEnumerator(Address, Count);
    }
    
    IEnumerator<double> IEnumerable<double>.GetEnumerator()
    {
      return this.GetEnumeratorExplicit();
    }
    
    [XmlIgnore]
    [ReadOnly(true)]
    [CFviDescription("P:FVIL.DOUBLE_ARRAY.Size")]
    public virtual SIZE_T Size
    {
      get
      {
        var V_0 = SizeOfItem;
        // Total bytes are Count times the 8-byte item size in unsigned arithmetic; for example, 10
        // items give 80.
        return (SIZE_T) ((uint) Count * (uint) V_0);
      }
    }
    
    [XmlIgnore]
    [ReadOnly(true)]
    [CFviDescription("P:FVIL.DOUBLE_ARRAY.SizeOfItem")]
    public virtual SIZE_T SizeOfItem
    {
      get
      {
        return (SIZE_T) 8u;
      }
    }

    public virtual List<double> ToList()
    {
      int V_0;
      var V_1 = Count;
      List<double> V_2 = new List<double>(V_1);
      V_0 = 0;
      if (0 < V_1) {
        do {
          // Each element goes through the bounds-checked indexer.
          V_2.Add(this[V_0]);
          V_0 = (V_0 + 1);
        } while (V_0 < V_1);
      }
      return V_2;
    }

    public virtual double[] ToArray()
    {
      int V_0;
      var V_1 = Count;
      double[] V_2 = new double[V_1];
      V_0 = 0;
      if (0 < V_1) {
        do {
          V_2[V_0] = this[V_0];
          V_0 = (V_0 + 1);
        } while (V_0 < V_1);
      }
      return V_2;
    }

    public virtual object ConvertFrom(object src)
    {
      return CopyFrom(src);
    }
    
    public virtual void AddRange(IEnumerable<double> src)
    {
      DOUBLE_PTR V_0;
      DOUBLE_PTR V_1;
      // When the source is this array, it is first copied to a managed array, so the values read
      // below come from a fixed snapshot rather than from storage that Resize and the writes
      // change.
      if (ReferenceEquals(src, this)) src = ToArray();
      int V_3 = Count;
      // The source count is taken before resizing so the buffer grows once; new values are then
      // written from the old end, at Address plus the old Count.
      var V_4 = Module1.CountItems(src);
      Resize(V_4 + V_3);
      V_1 = (Address + V_3);
      using (var enumerator = src.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          var v = enumerator.Current;
          V_1[0] = v;
          V_0 = V_1 + 1;
          V_1 = V_0;
        }
      }
    }
    
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        try
        {
          // ReleaseBody runs only on explicit disposal, and the finally block makes sure base
          // disposal still runs if clearing throws.
          ReleaseBody();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }
    
    public virtual List<int> FindIndex(Predicate<double> match)
    {
      int V_0;
      var V_1 = Count;
      List<int> V_2 = new List<int>(V_1);
      var V_3 = Address;
      var V_4 = V_3;
      // A null buffer yields an empty list; otherwise the indexes of matching values are returned
      // in ascending order.
      if (V_3 != IntPtr.Zero) {
        V_0 = 0;
        if (0 < V_1) {
          do {
            if (match(V_4[0])) {
              V_2.Add(V_0);
            }
            V_0 = (V_0 + 1);
            V_4 = (V_4 + 1);
          } while (V_0 < V_1);
        }
      }
      return V_2;
    }

    public virtual DOUBLE_ARRAY Find(Predicate<double> match)
    {
      DOUBLE_PTR V_0;
      DOUBLE_PTR V_1;
      DOUBLE_PTR V_2;
      int V_3;
      int V_5;
      double V_6;
      var V_7 = Count;
      V_3 = 0;
      var V_8 = new DOUBLE_ARRAY();
      // The result is sized for the worst case, where every element matches, filled with matches
      // in order, and then shrunk to the number actually found.
      V_8.Resize(V_7);
      V_1 = Address;
      V_2 = V_8.Address;
      if (V_1 != IntPtr.Zero && 0 < V_7) {
        V_5 = V_7;
        do {
          V_6 = V_1[0];
          if (match(V_6)) {
            V_2[0] = V_6;
            V_0 = V_2 + 1;
            V_2 = V_0;
            V_3 = (V_3 + 1);
          }
          V_1 = (V_1 + 1);
          V_5--;
        } while (V_5 != 0);
      }
      V_8.Resize(V_3);
      return V_8;
    }

    public virtual DOUBLE_ARRAY GetRange(IEnumerable<int> indexes)
    {
      DOUBLE_PTR V_0;
      DOUBLE_PTR V_1;
      var V_4 = Module1.CountItems(indexes);
      var V_5 = new DOUBLE_ARRAY();
      V_5.Resize(V_4);
      V_1 = V_5.Address;
      using (var enumerator = indexes.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          var v = enumerator.Current;
          // Each index goes through the bounds-checked indexer, so an out-of-range index throws;
          // indexes may repeat and appear in any order.
          V_1[0] = this[v];
          V_0 = V_1 + 1;
          V_1 = V_0;
        }
      }
      return V_5;
    }
    
    public virtual DOUBLE_ARRAY GetRange(int index, int count)
    {
      DOUBLE_ARRAY V_1;
      if ((0 > count)) {
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::GetRange");
      }
      if ((0 <= index)) {
        // This amounts to index + count <= Count: with Count 5 and count 2, index may be 0 to 3.
        // With count 0, index may equal Count, and the result is empty.
        if (index < (Count + (1 - count))) {
          DOUBLE_ARRAY V_0 = new DOUBLE_ARRAY();
          if (0 < count) {
            var V_3 = Address;
            // A temporary array is built over the source memory starting at index; its contents
            // are copied into the new array V_0, and then it is disposed.
            V_1 = new DOUBLE_ARRAY(V_3.at(index), count, true);
            V_0.CopyFrom(V_1);
            if (ReferenceEquals(V_1, null) == false) {
              ((IDisposable)V_1).Dispose();
            }
          }
          return V_0;
        }
      }
      throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::GetRange");
    }

    public virtual List<int> Ordering([MarshalAs(UnmanagedType.U1)] bool ascending)
    {
      if (ascending) {
        return Ordering(new Comparison<double>(compare_asc));
      } else {
        return Ordering(new Comparison<double>(compare_des));
      }
    }
    
    /// <summary>
    /// Builds a rank for each element by comparing every pair i&lt;j: the element judged greater
    /// gets one more rank, and on a tie the later element does. For ascending [3,1,2] the ranks are
    /// [2,0,1]. Equal values keep their original order, and the cost grows with the square of
    /// Count.
    /// </summary>
    public virtual List<int> Ordering(Comparison<double> compare)
    {
      int V_0;
      int V_1;
      int V_7;
      int V_8;
      var V_9 = Count;
      var V_10 = new List<int>(V_9);
      int V_11;
      var V_12 = Address;
      var V_15 = V_12;
      if (V_12 != IntPtr.Zero) {
        if (0 < V_9) {
          V_11 = V_9;
          do {
            // Every rank starts at zero before the pairwise counts are added.
            V_10.Add(0);
            V_11--;
          } while (V_11 != 0);
        }
        V_0 = 0;
        if (0 < V_9 - 1) {
          do {
            V_1 = (V_0 + 1);
            if (V_1 < V_9) {
              do {
                if (compare(V_15[V_0], V_15[V_1]) > 0) {
                  V_8 = (V_10[V_0] + 1);
                  V_10[V_0] = V_8;
                } else {
                  V_7 = (V_10[V_1] + 1);
                  V_10[V_1] = V_7;
                }
                V_1 = (V_1 + 1);
              } while (V_1 < V_9);
            }
            V_0 = (V_0 + 1);
          } while (V_0 < (V_9 - 1));
        }
      }
      return V_10;
    }
    
    public virtual DOUBLE_ARRAY Sort(IEnumerable<int> ordinal)
    {
      DOUBLE_PTR V_0;
      DOUBLE_PTR V_1;
      int V_3;
      DOUBLE_PTR V_5;
      DOUBLE_PTR V_6;
      var V_7 = Module1.CountItems(ordinal);
      // The ordinal list must hold exactly Count entries, one destination slot per source element.
      if ((Count != V_7)) {
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::Sort");
      }
      var V_8 = new DOUBLE_ARRAY();
      V_8.Resize(V_7);
      V_1 = Address;
      V_5 = V_8.Address;
      using (var enumerator = ordinal.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          V_3 = enumerator.Current;
          // The unsigned cast rejects negative slots and slots of Count or more in one test; for
          // example, -1 becomes a value far above any count.
          if ((uint)V_3 >= (uint)V_7) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::Sort");
          // Scatters the values: source element i goes to slot ordinal[i]. With ranks [2,0,1] and
          // values [3,1,2], the result is [1,2,3].
          V_5[V_3] = V_1[0];
          V_0 = V_1 + 1;
          V_6 = V_0;
          V_1 = V_0;
        }
      }
      return V_8;
    }

    public virtual DOUBLE_ARRAY Sort([MarshalAs(UnmanagedType.U1)] bool ascending)
    {
      Comparison<double> V_0;
      if (ascending) {
        V_0 = compare_asc;
      } else {
        V_0 = compare_des;
      }
      var V_1 = Ordering(V_0);
      return Sort(V_1);
    }

    public virtual DOUBLE_ARRAY Sort(Comparison<double> compare)
    {
      var V_0 = Ordering(compare);
      return Sort(V_0);
    }

    public virtual List<DOUBLE_ARRAY> Split(IEnumerable<int> indexes)
    {
      int V_1;
      List<int> V_2;
      int V_3;
      int V_4;
      var V_5 = new List<DOUBLE_ARRAY>();
      // Count is appended as a final boundary and the list is sorted, so the given indexes can
      // come in any order.
      V_2 = new List<int>(indexes);
      V_2.Add(Count);
      V_2.Sort();
      V_1 = 0;
      DOUBLE_ARRAY V_6;
      var V_7 = V_2.GetEnumerator();
      if (V_7.MoveNext()) {
        do {
          V_4 = V_7.Current;
          // Each boundary index marks an element that is left out of the result. With Count 6 and
          // indexes {2}, the pieces are [0..1] and [3..5]. Pieces of zero or negative length, such
          // as those from adjacent or repeated indexes, are skipped.
          V_3 = V_4 - V_1;
          if (V_3 > 0) {
            V_6 = GetRange(V_1, V_3);
            V_5.Add(V_6);
          }
          V_1 = V_4 + 1;
        } while (V_7.MoveNext());
      }
      return V_5;
    }

    public virtual Statistics GetStatistics()
    {
      // Statistics are computed over the current native buffer and its count.
      return new Statistics(Address, Count);
    }
    
    private static int compare_asc(double ope1, double ope2)
    {
      return ope1.CompareTo(ope2);
    }
    
    private static int compare_des(double ope1, double ope2)
    {
      var V_0 = ope1;
      // Negating the ascending comparison gives descending order, so Ordering ranks larger values
      // first.
      return -V_0.CompareTo(ope2);
    }
  }
  
  /// <summary>
  /// Walks a raw double pointer with a fixed length; Index is -1 before the first MoveNext.
  /// </summary>
  internal class DoubleArrayEnumerator : IEnumerator<double>
  {
    public DOUBLE_PTR Body;
    public int Length;
    public int Index;
    public DoubleArrayEnumerator(DOUBLE_PTR body, int length)
    {
      Body = body;
      Length = length;
      Index = -1;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
      // Index advances on every call, so once it passes Length, every later call keeps returning
      // false.
      var V_0 = Index + 1;
      Index = V_0;
      if (0 <= V_0) {
        if (V_0 < Length) {
          return true;
        }
      }
      return false;
    }
    
    public virtual void Reset()
    {
      Index = -1;
    }
    
    [XmlIgnore]
    [ReadOnly(true)]
    double IEnumerator<double>.Current
    {
      get
      {
        // Reads the element at Index directly from the captured pointer.
        return Body[Index];
      }
    }
    
    [XmlIgnore]
    [ReadOnly(true)]
    public virtual object Current
    {
      get
      {
        return Body[Index];
      }
    }
    
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
    }
    
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
