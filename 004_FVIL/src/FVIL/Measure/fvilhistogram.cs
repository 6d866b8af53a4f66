/*
 * Wraps native measurement objects for histograms and projections so callers can use them as
 * managed data objects. Each wrapper keeps only a Body handle and reinterprets it as a pointer to
 * the matching FVCL structure whenever it reads or writes a value. CFviHistogram owns a
 * CFviHistogramResult and keeps the managed reference and the native link in step through its
 * Result setter. Both result classes read items through their indexers or enumerators, then copy
 * them out to arrays, lists, binary serialization or XML. XML reading must follow the element
 * order that WriteXml emits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using FVCL;
using Boolean = System.Boolean;
using Byte = System.Byte;
using SByte = System.SByte;
using Int16 = System.Int16;
using UInt16 = System.UInt16;
using Int32 = System.Int32;
using UInt32 = System.UInt32;
using Int64 = System.Int64;
using UInt64 = System.UInt64;
using Char = System.Char;
using String = System.String;
using IntPtr = System.IntPtr;
using Array = System.Array;
using FVIL.Data;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVIL;

namespace FVIL.Measure
{
  [Serializable]
  public partial class CFviHistogramResult : FVIL.Data.CFviDataObject,
    IEnumerable<uint>, IXmlSerializable
  {
    /// <summary>
    /// Returned by GetDataID; hides the base DataID so this type reports its own identifier.
    /// </summary>
    public new const int DataID = 1000;

    /// <summary>
    /// Reinterprets the Body handle as a native histogram result pointer, with no null check.
    /// Callers such as CFviHistogram.Result pass this pointer on to native code.
    /// </summary>
    internal unsafe FVCL.Measure.CFvHistogramResult* _fvcl()
    {
      byte* position = (byte*)Body;
      return (FVCL.Measure.CFvHistogramResult*)position;
    }

    //--------------------------------------------------------------------------
    // Allocate FVCL object

    internal new void _Constructor()
    {}

    //--------------------------------------------------------------------------
    // Constructor

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviHistogramResult(IntPtr body)
      : base(body)
    {}

    //--------------------------------------------------------------------------
    // Xml serialization

    protected virtual bool _ReadElement(XmlReader reader)
    {
      // AllocateOption is read and applied first because WriteXml writes it first and the reader
      // only moves forward.
      int allocate = (int)Module1.ReadXmlElement(reader, "AllocateOption", typeof(int));
      AllocateOption = allocate;

      // If the next element is not Item, nothing more is read and the object keeps its current
      // values.
      if (reader.Name == "Item")
      {
        // An empty Item element is consumed and the existing values are cleared.
        if (reader.IsEmptyElement)
        {
          // Reads past the self-closing tag so the outer ReadEndElement in ReadXml lands on the
          // parent's end tag.
          reader.ReadStartElement(reader.Name);
          Clear();
        } // if
        else
        {
          // Values go into a temporary list first, so the object's contents are replaced in one
          // CopyFrom call rather than one item at a time.
          reader.ReadStartElement(reader.Name);
          List<uint> container = new List<uint>();

          // An Item element that has a start and end tag but no children yields an empty list, and
          // CopyFrom then receives zero values.
          if (reader.NodeType != XmlNodeType.EndElement)
          {
            // Each DeserializeUInt call is expected to consume one child element. The loop stops
            // only when the reader reaches Item's end tag.
            do
              container.Add(Module1.DeserializeUInt(reader));
            while (reader.NodeType != XmlNodeType.EndElement);
          } // if

          // Replaces the current contents with the parsed values. For example, children 5, 0 and
          // 12 give Count 3 afterwards.
          CopyFrom(container);

          // Empties the temporary list once CopyFrom has returned.
          container.Clear();
          //--------------------------------
          reader.ReadEndElement();
        } // else
      } // if
      // Always returns true, even when Item was absent.
      return true;
    }

    /// <summary>
    /// Writes the base fields first and then the whole histogram as a uint array under the key
    /// "Data".
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      // Snapshot taken through the indexer, so it holds Count values as they stand at the moment
      // of serialization.
      uint[] _array = ToArray();
      info.AddValue("Data", _array);
    }

    //--------------------------------------------------------------------------
    // Serialization

    public virtual void ReadXml(XmlReader reader)
    {
      // Consumes the wrapper element's start tag, then the inner elements, then its end tag.
      // _ReadElement must therefore leave the reader on that end tag.
      reader.ReadStartElement();
      _ReadElement(reader);
      reader.ReadEndElement();
    }

    //--------------------------------------------------------------------------

    public virtual void WriteXml(XmlWriter writer)
    {
      // The order AllocateOption then Item must match _ReadElement. Reordering either side breaks
      // round trips.
      Module1.WriteXmlElement(writer, "AllocateOption", AllocateOption);

      // Item is always written, even with no values, so reading back an empty histogram takes the
      // IsEmptyElement branch and calls Clear.
      writer.WriteStartElement("Item");
      // Enumerates through CFviHistogramResultEnumerator, which captures Count once when the loop
      // begins.
      foreach (uint _element in this)
        Module1.Serialize(writer, _element, null, null);
      writer.WriteEndElement();
    }

    public virtual XmlSchema GetSchema()
    {
      return null;
    }

    //--------------------------------------------------------------------------

    private void ReleaseItems()
    {
      // A zero Body means there is no native object, so there is nothing to clear.
      if (Body == IntPtr.Zero)
      {}
      else
      {
        Clear();
      } // else
    }

    //--------------------------------------------------------------------------
    // Get data id

    public override int GetDataID()
    {
      return DataID;
    }

    //--------------------------------------------------------------------------
    // Clone

    public override object Clone()
    {
      // The copy starts from a new instance and takes its contents through CopyFrom.
      CFviHistogramResult _object = new CFviHistogramResult();
      _object.CopyFrom(this);
      return _object;
    }

    //--------------------------------------------------------------------------
    // Equals operator

    public static bool operator == (CFviHistogramResult ope1, CFviHistogramResult ope2)
    {
      // Two null references compare equal and null never equals an instance. Otherwise the result
      // depends on the instance's Equals.
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    public static bool operator != (CFviHistogramResult ope1, CFviHistogramResult ope2)
    {
      return !(ope1 == ope2);
    }

    //--------------------------------------------------------------------------
    // Hash code

    public override Int32 GetHashCode()
    {
      // A constant hash stays consistent with Equals however the contents change, but every
      // instance falls into the same hash bucket.
      return 0;
    }

    //--------------------------------------------------------------------------
    // Save and load

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {}
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {}

    //--------------------------------------------------------------------------
    // Enumerator

    public virtual IEnumerator GetEnumerator()
    {
      // Passes the current Count to the enumerator. Items added or removed during enumeration do
      // not change how many steps it takes.
      return new FVIL.CFviHistogramResultEnumerator(this, Count);
    }
    public virtual IEnumerator<uint> GetEnumeratorExplicit()
    {
      return new FVIL.CFviHistogramResultEnumerator(this, Count);
    }
    IEnumerator<uint> IEnumerable<uint>.GetEnumerator()
    {
      return GetEnumeratorExplicit();
    }

    //--------------------------------------------------------------------------
    // ToArray functions

    public virtual uint[] ToArray()
    {
      // Count is read again on each loop test, while the array size is fixed from the first read.
      uint[] _array = new uint[Count];
      for (int _index = 0; _index < Count; _index++)
        _array[_index] = this[_index];
      return _array;
    }

    //--------------------------------------------------------------------------
    // ToList functions

    public virtual List<uint> ToList()
    {
      List<uint> _list = new List<uint>(Count);
      for (int _index = 0; _index < Count; _index++)
        _list.Add(this[_index]);
      return _list;
    }

    //--------------------------------------------------------------------------
    // Dispose

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool A_0)
    {
      // Only the explicit dispose path clears the items. The finalizer path goes straight to the
      // base class.
      if (A_0)
      {
        // The finally block makes sure the base releases its resources even if clearing the items
        // throws.
        try
        {
          ReleaseItems();
        } // try
        finally
        {
          base.Dispose(true);
        } // finally
      } // if
      else
      {
        // Finalizer path: managed members are not touched here.
        base.Dispose(false);
      } // else
    }

    //-------------------------------------------------------------------------
  }
}

namespace FVIL
{
  /// <summary>
  /// Steps over a CFviHistogramResult by index and reads each value live from the result's indexer.
  /// </summary>
  internal class CFviHistogramResultEnumerator : IEnumerator<uint>
  {
    /// <summary>
    /// Holds a managed reference to the result, which keeps it alive for as long as the enumerator
    /// exists.
    /// </summary>
    public Measure.CFviHistogramResult Body;
    /// <summary>
    /// Number of steps, fixed when the enumerator is created.
    /// </summary>
    public int Length;
    /// <summary>
    /// Starts at -1, so the first MoveNext moves to index 0.
    /// </summary>
    public int Index;

    public CFviHistogramResultEnumerator(Measure.CFviHistogramResult body, int length)
    {
      Body = body;
      Length = length;
      Index = -1;
    }

    public virtual bool MoveNext()
    {
      // Increments Index before testing it. With Length 3, calls return true at indexes 0, 1 and 2
      // and false at 3. Later calls keep incrementing and keep returning false.
      int _1 = Index += 1;
      return 0 <= _1 && _1 < Length;
    }

    /// <summary>
    /// Puts the enumerator back before the first item, so the next MoveNext starts again at index
    /// 0.
    /// </summary>
    public virtual void Reset()
    {
      Index = -1;
    }

    //-------- IEnumerator
    [XmlIgnore]
    [ReadOnly(true)]
    uint IEnumerator<uint>.Current
    {
      get
      {
        // Reads the current value on each access, so a change to the result between MoveNext and
        // Current is visible here.
        return Body[Index];
      }
    }

    [ReadOnly(true)]
    [XmlIgnore]
    public virtual object Current
    {
      get
      {
        return Body[Index];
      }
    }

    //--------------------------------------------------------------------------
    // Dispose

    protected virtual void Dispose(bool A_0)
    {
    }
    /// <summary>
    /// Disposing releases nothing, because the enumerator owns no native resource. It only
    /// suppresses finalization.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}


namespace FVIL.Measure
{
  [Serializable]
  public partial class CFviHistogram : CFviImageParser
  {
    /// <summary>
    /// Hides the base counts: one source image and no destination images. _Constructor sizes the
    /// image lists to these values.
    /// </summary>
    public new const int SrcImageCount = 1;
    public new const int DstImageCount = 0;

    /// <summary>
    /// Backing field for Result. Assign through the Result property so the native object is
    /// relinked as well.
    /// </summary>
    protected CFviHistogramResult m_Result;

    // コンストラクタ
    internal new void _Constructor()
    {
      // Sizes the source and destination image lists before a result is created and attached.
      ResizeSrcImages(SrcImageCount);
      ResizeDstImages(DstImageCount);
      // Going through the setter passes the new result's native pointer to Module1.SetResult.
      Result = new CFviHistogramResult();
    }

    /// <summary>
    /// If _Constructor throws, _fviok stays false and the finally block disposes the base before
    /// the exception propagates.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviHistogram(IntPtr body)
      : base(body)
    {
      bool _fviok = false;
      try
      {
        _Constructor();

        _fviok = true;
      } // try
      finally
      {
        if (!_fviok)
          base.Dispose(true);
      } // finally
    }

    //--------------------------------------------------------------------------

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Stores Channel and the Result object after the base fields. The Result is stored as an
      // object, so its own GetObjectData supplies its data.
      base.GetObjectData(info, context);

      object _Channel = Channel;
      info.AddValue("Channel", _Channel);
      object _ = Result;
      info.AddValue("Result", _);
    }

    public override object Clone()
    {
      CFviHistogram _object = new CFviHistogram();
      _object.CopyFrom(this);
      return _object;
    }
    /// <summary>
    /// Copying onto itself returns at once. A source of another type fails at the cast only after
    /// base.CopyFrom has already run.
    /// </summary>
    public override object CopyFrom(object @object)
    {
      if (ReferenceEquals(@object, this))
        return this;
      base.CopyFrom(@object);
      // Result
      CFviHistogram _object = (CFviHistogram)@object;
      // The return value is assigned back through the setter, so the native link follows whatever
      // object Module1.CopyHistogramResult returns.
      Result = Module1.CopyHistogramResult(_object.Result, Result);
      Channel = _object.Channel;
      return this;
    }
    /// <summary>
    /// The type test accepts the same runtime type or a subclass and rejects null. a.Equals(b) can
    /// therefore be true while b.Equals(a) is false when b derives from a.
    /// </summary>
    public override bool Equals(object @object)
    {
      if (!GetType().IsInstanceOfType(@object))
        return false;

      try
      {
        CFviHistogram _object = (CFviHistogram)@object;
        // Uses CFviHistogramResult's == operator, so two null results count as equal.
        if (Result != _object.Result)
          return false;
        if (Channel != _object.Channel)
          return false;
        return base.Equals(@object);
      } // try
      catch (Exception)
      {
        // Any exception during the comparison, for example from a native accessor, is reported as
        // inequality rather than thrown.
        return false;
      } // catch
    }
    public override Int32 GetHashCode()
    {
      return 0;
    }

    public static bool operator == (CFviHistogram ope1, CFviHistogram ope2)
    {
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    public static bool operator != (CFviHistogram ope1, CFviHistogram ope2)
    {
      return !(ope1 == ope2);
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

    public override void Execute()
    {
      try
      {
        base.Execute();
      } // try
      catch (CFviException ex)
      {
        // Keeps the base error code and replaces the location text with this method's name.
        throw new CFviException(ex.ErrorCode, "FVIL::Measure::CFviHistogram::Execute");
      } // catch
    }
    public override bool IsValid()
    {
      return base.IsValid();
    }

    /// <summary>
    /// Unlike Execute, both Validate overloads drop the base error code and always report
    /// NOT_SUPPORTED.
    /// </summary>
    public override void Validate(Int32 option)
    {
      try
      {
        base.Validate(option);
      } // try
      catch (CFviException)
      {
        throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Measure::CFviHistogram::Validate");
      } // catch
    }
    public override void Validate()
    {
      try
      {
        base.Validate();
      } // try
      catch (CFviException)
      {
        throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Measure::CFviHistogram::Validate");
      } // catch
    }

    public static unsafe int CheckValidity(CFviImage src)
    {
      // Passes the image's native pointer without a check, so a null src raises
      // NullReferenceException.
      return Module1.CheckHistogramSource(src._fvcl());
    }

    //--------------------------------------------------------------------------

    //-------- Parameter

    [CFviDescription("P:FVIL.Measure.CFviHistogram.Channel")]
    [Category("Parameter")]
    public virtual unsafe uint Channel
    {
      get
      {
        byte* _this = (byte*)Body;
        return Module1.GetChannel((FVCL.Measure.CFvHistogram*)_this);
      }
      // Throws INVALID_PARAMETER whenever Module1.SetChannel returns false. The caller gets no
      // detail on why the value was rejected.
      set
      {
        byte* _this = (byte*)Body;
        if (!Module1.SetChannel((FVCL.Measure.CFvHistogram*)_this, value))
          throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Measure::CFviHistogram::Channel::set");
      }
    }

    //-------- Out

    [XmlIgnore]
    [ReadOnly(true)]
    [CFviDescription("P:FVIL.Measure.CFviHistogram.Result")]
    [Category("OUT")]
    public virtual unsafe CFviHistogramResult Result
    {
      get
      {
        return m_Result;
      }
      set
      {
        // The managed field is set before the native call, so if that call throws, the two can
        // disagree.
        m_Result = value;
        byte* _this = (byte*)Body;
        // A null result is passed as a null native pointer and is not dereferenced.
        if (ReferenceEquals(value, null))
          Module1.SetResult((FVCL.Measure.CFvHistogram*)_this, null);
        else
          Module1.SetResult((FVCL.Measure.CFvHistogram*)_this, value._fvcl());
      }
    }

    //--------------------------------------------------------------------------

    // Get unmanaged FVCL object
    internal unsafe FVCL.Measure.CFvHistogram* _fvcl()
    {
      byte* position = (byte*)Body;
      return (FVCL.Measure.CFvHistogram*)position;
    }

    //--------------------------------------------------------------------------
    // Dispose

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool A_0)
    {
      // Both branches only forward to the base. m_Result is not disposed here.
      if (A_0)
      {
        base.Dispose(true);
      } // if
      else
      {
        base.Dispose(false);
      } // else
    }
  }


  ////////////////////////////////////////////////////////////////////////////////
  //-- CFviProjectionResult --------------------------------------------------//
  ////////////////////////////////////////////////////////////////////////////////

  internal partial class CFviProjectionResultEnumerator : IEnumerator<Statistics>
  {
    /// <summary>
    /// Raw native pointer rather than a managed reference, so the enumerator does not keep the
    /// CFviProjectionResult wrapper alive.
    /// </summary>
    public unsafe FVCL.Measure.CFvProjectionResult* Body;
    public Int32 Index;

    /// <summary>
    /// Index starts at -1, the position before the first item, just as in the histogram enumerator.
    /// </summary>
    public unsafe CFviProjectionResultEnumerator(FVCL.Measure.CFvProjectionResult* body)
    {
      Body = body;
      Index = -1;
    }

    public virtual void Reset()
    {
      Index = -1;
    }

    //--------------------------------------------------------------------------
    // Dispose

    protected virtual unsafe void Dispose(bool A_0)
    {
      if (A_0)
      {
        // Clears the pointer on explicit disposal so that later use no longer reaches the native
        // result.
        Body = null;
      } // if
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  //----------------------------------------------------------------------------

  [Serializable]
  public partial class CFviProjectionResult : FVIL.Data.CFviDataObject,
    IEnumerable<Statistics>, IXmlSerializable
  {
    /// <summary>
    /// Identifier returned by GetDataID, distinct from the histogram result's 1000.
    /// </summary>
    public new const int DataID = 1001;

    /// <summary>
    /// Reinterprets Body as the native projection result. The Window setter and the enumerators
    /// rely on this cast.
    /// </summary>
    internal unsafe FVCL.Measure.CFvProjectionResult* _fvcl()
    {
      byte* position = (byte*)Body;
      return (FVCL.Measure.CFvProjectionResult*)position;
    }

    //--------------------------------------------------------------------------
    // Allocate FVCL object

    internal new void _Constructor()
    {
    }

    //--------------------------------------------------------------------------
    // Constructor

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviProjectionResult(IntPtr body)
      : base(body)
    {
    }

    //--------------------------------------------------------------------------
    // Xml serialization

    protected virtual bool _ReadElement(XmlReader reader)
    {
      // Each field is read only when its element name matches, in the order AllocateOption,
      // Window, Direction, Item. An element out of that order is skipped by these checks.
      int Allocate;
      Data.CFviRectangle win;
      // AllocateOption
      Allocate = (int)Module1.ReadXmlElement(reader, "AllocateOption", typeof(int));
      // Applied before Window, Direction and the items, matching WriteXml's order.
      AllocateOption = Allocate;
      // Window
      if (reader.Name == "Window")
      {
        // The rectangle goes through the Window setter, which hands it to
        // FVCL.Measure.Meas.SetWindow.
        win = Module1.ReadXmlRectangle(reader, "Window");
        Window = win;
      } // if
      // Direction
      if (reader.Name == "Direction")
        Direction = Module1.DeserializeMeasureDirection(reader);
      // Item
      if (reader.Name == "Item")
      {
        // An empty Item element clears the existing items rather than leaving them in place.
        if (reader.IsEmptyElement)
        {
          reader.ReadStartElement(reader.Name);
          Clear();
        } // if
        else
        {
          reader.ReadStartElement(reader.Name);
          List<Statistics> container = new List<Statistics>();

          // Children are read until Item's end tag. An Item element with an end tag but no
          // children leaves the list empty.
          if (reader.NodeType != XmlNodeType.EndElement)
          {
            do
              container.Add(Module1.DeserializeStatistics(reader));
            while (reader.NodeType != XmlNodeType.EndElement);
          } // if

          // Replaces all items at once with the parsed Statistics values.
          CopyFrom(container);
          container.Clear();
          //--------------------------------
          reader.ReadEndElement();
        } // else
      } // if
      // Always returns true, whichever optional elements were present.
      return true;
    }

    /// <summary>
    /// Stores Window, Direction and every item as an array after the base fields.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      Data.CFviRectangle win = Window;
      info.AddValue("Window", win);
      object dir = Direction;
      info.AddValue("Direction", dir);
      // Snapshot of the current items at serialization time.
      Statistics[] _array = ToArray();
      info.AddValue("Data", _array);
    }

    //--------------------------------------------------------------------------
    // Serialization

    public virtual void ReadXml(XmlReader reader)
    {
      // Same wrapper handling as the histogram result: start tag, inner elements, end tag.
      reader.ReadStartElement();
      _ReadElement(reader);
      reader.ReadEndElement();
    }

    //--------------------------------------------------------------------------

    public virtual void WriteXml(XmlWriter writer)
    {
      // Window and Direction are always written, so the optional checks in _ReadElement succeed
      // when reading back this writer's output.
      Module1.WriteXmlElement(writer, "AllocateOption", AllocateOption);
      Data.CFviRectangle win = Window;
      Module1.WriteXmlElement(writer, "Window", win);
      Module1.WriteXmlElement(writer, "Direction", Direction);

      // Item is written even when empty, which makes reading back call Clear.
      writer.WriteStartElement("Item");
      foreach (Statistics _element in this)
        Module1.Serialize(writer, _element, null, null);
      writer.WriteEndElement();
    }

    public virtual XmlSchema GetSchema()
    {
      return null;
    }

    //--------------------------------------------------------------------------

    private void ReleaseItems()
    {
      // Clearing is skipped when there is no native object behind Body.
      if (Body == IntPtr.Zero)
      {
      } // if
      else
      {
        Clear();
      } // else
    }

    //--------------------------------------------------------------------------
    // Get data id

    public override int GetDataID()
    {
      return DataID;
    }

    //--------------------------------------------------------------------------
    // Clone

    public override object Clone()
    {
      // The copy starts from a new instance and takes its contents through CopyFrom.
      CFviProjectionResult _object = new CFviProjectionResult();
      _object.CopyFrom(this);
      return _object;
    }

    //--------------------------------------------------------------------------
    // Equals operator

    public static bool operator == (CFviProjectionResult ope1, CFviProjectionResult ope2)
    {
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    public static bool operator != (CFviProjectionResult ope1, CFviProjectionResult ope2)
    {
      return !(ope1 == ope2);
    }

    //--------------------------------------------------------------------------
    // Hash code

    public override Int32 GetHashCode()
    {
      // A constant hash stays consistent with Equals at the cost of a single hash bucket.
      return 0;
    }

    //--------------------------------------------------------------------------
    // Save and load

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
    }

    //-------- Parameter

    [CFviDescription("P:FVIL.Measure.CFviProjectionResult.Window")]
    [Category("Parameter")]
    public virtual unsafe FVIL.Data.CFviRectangle Window
    {
      get
      {
        byte* _this = (byte*)Body;
        // Converts from the address of the Window field inside the native structure, so each get
        // builds a new rectangle from the current native value.
        return Module1.MeasureToFviRectangle(&((FVCL.Measure.CFvProjectionResult*)_this)->Window);
      }
      set
      {
        // Writes through _fvcl(), the same pointer the getter reinterprets directly.
        FVCL.Measure.Meas.SetWindow(_fvcl(), value);
      }
    }

    [Category("Parameter")]
    [CFviDescription("P:FVIL.Measure.CFviProjectionResult.Direction")]
    public virtual unsafe FVIL.Measure.Direction Direction
    {
      get
      {
        byte* position = (byte*)Body;
        // Direction is a raw 32-bit integer field; the setter writes any value without a
        // range check.
        return (FVIL.Measure.Direction)((FVCL.Measure.CFvProjectionResult*)position)->Direction;
      }
      set
      {
        // Stores the enum's integer value straight into the native field, with no call into native
        // code.
        byte* position = (byte*)Body;
        ((FVCL.Measure.CFvProjectionResult*)position)->Direction = (int)value;
      }
    }

    //-------- Enumerator

    public virtual unsafe IEnumerator GetEnumerator()
    {
      // Each call builds a new enumerator over the same native pointer, so separate loops do not
      // share a position.
      byte* position = (byte*)Body;
      return new CFviProjectionResultEnumerator((FVCL.Measure.CFvProjectionResult*) position);
    }
    public virtual unsafe IEnumerator<Statistics> GetEnumeratorExplicit()
    {
      byte* position = (byte*)Body;
      return new CFviProjectionResultEnumerator((FVCL.Measure.CFvProjectionResult*) position);
    }
    IEnumerator<Statistics> IEnumerable<Statistics>.GetEnumerator()
    {
      return GetEnumeratorExplicit();
    }

    //--------------------------------------------------------------------------
    // Dispose

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool A_0)
    {
      // The explicit path clears the items, and the finally block makes sure base disposal still
      // runs if that fails.
      if (A_0)
      {
        try
        {
          ReleaseItems();
        } // try
        finally
        {
          base.Dispose(true);
        } // finally
      } // if
      else
      {
        base.Dispose(false);
      } // else
    }

    //--------------------------------------------------------------------------
  }
}
