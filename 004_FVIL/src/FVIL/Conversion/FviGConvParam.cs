/*
 * Wraps a native gray-conversion parameter: a shape selector, two integer parameters, and a byte
 * table of Count entries read through the indexer. Shape, Aparam and Bparam read and write the
 * native body directly and throw INVALID_PARAMETER when the native setter rejects a value, which
 * leaves SaveToBody and LoadFromBody with nothing to sync. WriteXml emits AllocateOption, Shape,
 * Aparam and Bparam, then an Item list of table bytes, and ReadXml reads them back in that same
 * order. Enumeration, ToArray and ToList all walk indices 0 to Count-1, either through
 * CFvGConvParamEnumerator or through direct loops.
 */
using FVCL;
using FVCL.Conversion;
using FVCL.Data;
using FVIL.Data;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace FVIL.Conversion
{
  [Serializable]
  public partial class CFviGConvParam : CFviDataObject, IEnumerable<byte>, IXmlSerializable
  {
    public const int DataID = 1070;

    internal unsafe FVCL.Conversion.CFvGConvParam* _fvcl()
    {
      return (FVCL.Conversion.CFvGConvParam*)Body;
    }

    internal void _Constructor()
    {
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviGConvParam( IntPtr body )
      : base( body )
    {
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    protected virtual bool _ReadElement( XmlReader reader )
    {
      // Elements are read in the exact order WriteXml writes them, and both sides must change
      // together. Each value goes through its property setter, so a value the native side rejects
      // throws here.
      int Data_aparam = (int)Module1.ReadXmlElement( reader, "AllocateOption", typeof( int ) );
      AllocateOption = Data_aparam;
      GConvShape Data_shape = (GConvShape)Module1.ReadXmlElement( reader, "Shape", typeof( GConvShape ) );
      Shape = Data_shape;
      int Data_aparam2 = (int)Module1.ReadXmlElement( reader, "Aparam", typeof( int ) );
      Aparam = Data_aparam2;
      int Data_bparam = (int)Module1.ReadXmlElement( reader, "Bparam", typeof( int ) );
      Bparam = Data_bparam;
      // The table is optional. Without an Item element the current bytes stay as they are, and an
      // empty Item element is consumed without changing them.
      if( reader.Name == "Item" )
      {
        if( reader.IsEmptyElement )
          reader.ReadStartElement( reader.Name );
        else
        {
          reader.ReadStartElement( reader.Name );
          List<byte> Membeqr_data = new List<byte>();
          // Skips the loop when the Item start tag is followed directly by its end tag. Otherwise
          // each DeserializeByte call reads one byte until the closing tag.
          if( reader.NodeType != XmlNodeType.EndElement )
            do
            {
              Membeqr_data.Add( Module1.DeserializeByte( reader ) );
            }
            while( reader.NodeType != XmlNodeType.EndElement );
          // The collected bytes go to CopyFrom, after which the list is cleared and the closing
          // Item tag consumed.
          CopyFrom( Membeqr_data );
          Membeqr_data.Clear();
          reader.ReadEndElement();
        }
      }
      return true;
    }

    [System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
    public override void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      base.GetObjectData( info, context );
      // ToArray yields all Count table bytes, and they are stored as one array under "Data".
      byte[] array = this.ToArray();
      info.AddValue( "Data", array );
    }

    public virtual void ReadXml( XmlReader reader )
    {
      // Consumes the wrapper element's start tag, reads the members, then consumes its end tag.
      reader.ReadStartElement();
      _ReadElement( reader );
      reader.ReadEndElement();
    }

    public virtual void WriteXml( XmlWriter writer )
    {
      Module1.WriteXmlElement( writer, "AllocateOption", AllocateOption );
      Module1.WriteXmlElement( writer, "Shape", Shape );
      Module1.WriteXmlElement( writer, "Aparam", Aparam );
      Module1.WriteXmlElement( writer, "Bparam", Bparam );
      // Each table byte becomes a child of Item, 256 in all, because enumeration runs to Count.
      writer.WriteStartElement( "Item" );
      foreach( byte i in this )
      {
        Module1.Serialize( writer, i, null, null );
      }
      writer.WriteEndElement();
    }

    public virtual XmlSchema GetSchema()
    {
      // No schema is supplied, following the IXmlSerializable convention.
      return null;
    }

    [System.ComponentModel.ReadOnly( true )]
    [XmlIgnore]
    [System.ComponentModel.Category( "Parameter" )]
    [CFviDescription( "P:FVIL.Conversion.CFviGConvParam.Count" )]
    public virtual int Count
    {
      get
      {
        // Fixed at 256; this is the length used by ToArray, ToList and enumeration.
        return 256;
      }
    }

    [System.ComponentModel.Category( "Parameter" )]
    [CFviDescription( "P:FVIL.Conversion.CFviGConvParam.Shape" )]
    public virtual unsafe GConvShape Shape
    {
      get
      {
        return (GConvShape)Module1.GetShape( (FVCL.Conversion.CFvGConvParam*)Body );
      }
      set
      {
        // The native setter reports acceptance. A false result becomes INVALID_PARAMETER with the
        // rejected shape in the message.
        if( !Module1.SetShape( (FVCL.Conversion.CFvGConvParam*)Body, (int)value ) )
          throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGConvParam::Shape::set", String.Format( "value({0}) is not defined", value ) );
      }
    }

    [System.ComponentModel.Category( "Parameter" )]
    [CFviDescription( "P:FVIL.Conversion.CFviGConvParam.Aparam" )]
    public virtual unsafe int Aparam
    {
      get
      {
        return Module1.GetAparam( (FVCL.Conversion.CFvGConvParam*)Body );
      }
      set
      {
        // The native setter does the checking. On rejection, the message quotes the value and the
        // span 0~255.
        if( !Module1.SetAparam( (FVCL.Conversion.CFvGConvParam*)Body, value ) )
          throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGConvParam::Aparam::set", String.Format( "value={0} (0~255)", value ) );
      }
    }

    [System.ComponentModel.Category( "Parameter" )]
    [CFviDescription( "P:FVIL.Conversion.CFviGConvParam.Bparam" )]
    public virtual unsafe int Bparam
    {
      get
      {
        return Module1.GetBparam( (FVCL.Conversion.CFvGConvParam*)Body );
      }
      set
      {
        if( !Module1.SetBparam( (FVCL.Conversion.CFvGConvParam*)Body, value ) )
          throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGConvParam::Bparam::set", String.Format( "value={0} (0~255)", value ) );
      }
    }

    public virtual IEnumerator GetEnumerator()
    {
      // Both enumerators begin before index 0 and cover Count entries.
      return new CFvGConvParamEnumerator( this, Count );
    }

    public virtual IEnumerator<byte> GetEnumeratorExplicit()
    {
      return new CFvGConvParamEnumerator( this, Count );
    }

    IEnumerator<byte> IEnumerable<byte>.GetEnumerator()
    {
      return this.GetEnumeratorExplicit();
    }

    private void Dtor()
    {
    }

    public override int GetDataID()
    {
      return DataID;
    }

    public override Object Clone()
    {
      CFviGConvParam _object = new CFviGConvParam();
      _object.CopyFrom( this );
      return _object;
    }

    public virtual byte[] ToArray()
    {
      int index;
      // With Count 256, the loop copies indices 0 through 255. The 0 < Count guard stops the
      // do-while from reading index 0 if Count were zero.
      byte[] data = new byte[Count];
      index = 0;
      if( 0 < Count )
        do
        {
          data[index] = this[index];
          ++index;
        }
        while( index < Count );
      return data;
    }

    public virtual List<byte> ToList()
    {
      int index;
      // Same walk as ToArray, with the list's capacity preset to Count.
      List<byte> data = new List<byte>( Count );
      index = 0;
      if( 0 < Count )
        do
        {
          data.Add( this[index] );
          ++index;
        }
        while( index < Count );
      return data;
    }

    static public bool operator ==( CFviGConvParam ope1, CFviGConvParam ope2 )
    {
      if( Object.ReferenceEquals( ope1, null ) )
        return Object.ReferenceEquals( ope2, null );
      else
        return ope1.Equals( ope2 );
    }

    static public bool operator !=( CFviGConvParam ope1, CFviGConvParam ope2 )
    {
      return !(ope1 == ope2);
    }

    public override int GetHashCode()
    {
      return 0;
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void SaveToBody()
    {
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void LoadFromBody()
    {
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      if( A_0 )
      {
        try
        {
          Dtor();
        }
        finally
        {
          base.Dispose( true );
        }
      }
      else
      {
        base.Dispose( false );
      }
    }
  }
}

namespace FVIL
{
  /// <summary>
  /// Steps through a CFviGConvParam by index up to a fixed length and reads each byte through the
  /// parameter's indexer.
  /// </summary>
  internal class CFvGConvParamEnumerator : IEnumerator<byte>
  {
    public Conversion.CFviGConvParam Body;
    public int Length;
    public int Index;
    public CFvGConvParamEnumerator( Conversion.CFviGConvParam body, int length )
    {
      Body = body;
      Length = length;
      // Starts at -1 so that the first MoveNext lands on index 0.
      Index = -1;
    }

    private void Dtor()
    {
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public virtual bool MoveNext()
    {
      // Advances first, then checks bounds. With Length 256, successful calls land on 0 through
      // 255, and the 257th call returns false with Index at 256.
      int L = Index + 1;
      Index = L;
      if( 0 <= L && L < Length )
        return true;
      else
        return false;
    }

    public virtual void Reset()
    {
      {
        // Returns to -1 so enumeration can start again from index 0.
        Index = -1;
        return;
      }
    }

    [XmlIgnore]
    [System.ComponentModel.ReadOnly( true )]
    byte IEnumerator<byte>.Current
    {
      get
      {
        // Reads from Body at the current index on every access, and is meaningful only after
        // MoveNext has returned true.
        return Body[Index];
      }
    }

    [XmlIgnore]
    [System.ComponentModel.ReadOnly( true )]
    public virtual Object Current
    {
      get
      {
        // Same read as the typed Current, with the byte boxed as an object.
        return Body[Index];
      }
    }

    protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
    }

    public void Dispose()
    {
      // The overridable Dispose does nothing here, and finalization is then suppressed for this
      // enumerator.
      Dispose( true );
      GC.SuppressFinalize( this );
    }
  }
}
