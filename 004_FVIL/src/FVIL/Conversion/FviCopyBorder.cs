/*
 * Supplies a designer converter that offers BorderMode choices, and wraps a native copy-border
 * conversion with one source and one destination image. BorderLeft, BorderTop, BorderMode and
 * BorderValue are the conversion's settings. They travel together through GetObjectData, CopyFrom
 * and Equals. Construction sizes the image lists over a native body and releases that body if
 * setup fails. Execute rethrows with the native error code, while Validate reports every base
 * failure as NOT_SUPPORTED.
 */
using FVCL;
using FVCL.Conversion;
using FVCL.Data;
using FVIL.Data;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

using FVIL.Filter;
namespace FVIL.Conversion
{
  /// <summary>
  /// Built on BorderMode, so conversion to and from text follows that enum's member names.
  /// </summary>
  internal class CopyBorderModeConverter : EnumConverter
  {
    public CopyBorderModeConverter()
      : base( typeof( BorderMode ) )
    {
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool GetStandardValuesSupported( System.ComponentModel.ITypeDescriptorContext context )
    {
      // Tells a property grid to offer the list from GetStandardValues.
      return true;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool GetStandardValuesExclusive( System.ComponentModel.ITypeDescriptorContext context )
    {
      // Returning false lets a user enter a value that is not in the offered list.
      return false;
    }

    public override StandardValuesCollection GetStandardValues( System.ComponentModel.ITypeDescriptorContext context )
    {
      try
      {
        // Lists six modes in this fixed order, which is the order a drop-down shows them.
        BorderMode[] sampleModeArray = new BorderMode[] { BorderMode.Zero, BorderMode.Value, BorderMode.Continuous,
                                                          BorderMode.Repeat, BorderMode.Mirror1, BorderMode.Mirror2 };
        return new StandardValuesCollection( sampleModeArray );
      }
      catch( Exception )
      {
      }
      // Reached only if building the collection throws; a null result means no list is offered.
      return null;
    }
  }

  [Serializable]
  public partial class CFviCopyBorder : CFviConversion
  {
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;

    internal void _Constructor()
    {
      ResizeSrcImages( SrcImageCount );
      ResizeDstImages( DstImageCount );
    }

    internal unsafe FVCL.Conversion.CFvCopyBorder* _fvcl()
    {
      // Reinterprets Body as the native copy-border type; the pointer is meaningful only while
      // Body holds that object.
      return (FVCL.Conversion.CFvCopyBorder*)Body;
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviCopyBorder( IntPtr body )
      : base( body )
    {
      // flag stays false if _Constructor throws. The body is then freed and the exception
      // rethrown, and the finally block disposes the base.
      bool flag = false;
      try
      {
        _Constructor();
        flag = true;
      }
      catch( Exception e )
      {
        _free_body();
        throw (e);
      }
      finally
      {
        if( !flag )
          base.Dispose( true );
      }
    }

    [System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
    public override void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      base.GetObjectData( info, context );
      info.AddValue( "BorderLeft", BorderLeft );
      info.AddValue( "BorderTop", BorderTop );
      // BorderMode is written as the enum value itself under its property name.
      info.AddValue( "BorderMode", BorderMode );
      info.AddValue( "BorderValue", BorderValue );
    }

    private void Dtor()
    {
    }

    public override Object Clone()
    {
      CFviCopyBorder _object = new CFviCopyBorder();
      _object.CopyFrom( this );
      return _object;
    }

    public override Object CopyFrom( Object @object )
    {
      if( Object.ReferenceEquals( @object, this ) )
        return this;
      // A source of another type throws InvalidCastException here, before any state is copied.
      CFviCopyBorder src = (CFviCopyBorder)@object;
      base.CopyFrom( src );
      BorderLeft = src.BorderLeft;
      BorderTop = src.BorderTop;
      BorderMode = src.BorderMode;
      BorderValue = src.BorderValue;
      return this;
    }

    static public bool operator ==( CFviCopyBorder ope1, CFviCopyBorder ope2 )
    {
      // Null on both sides is equal, and a null left side against an object is not. Otherwise
      // Equals decides.
      if( Object.ReferenceEquals( ope1, null ) )
        return Object.ReferenceEquals( ope2, null );
      else
        return ope1.Equals( ope2 );
    }

    static public bool operator !=( CFviCopyBorder ope1, CFviCopyBorder ope2 )
    {
      return !(ope1 == ope2);
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( Object @object )
    {
      // Only this runtime type or a subtype passes, and null fails. The four settings are compared
      // before base state, and any exception yields false.
      if( !GetType().IsInstanceOfType( @object ) )
        return false;
      try
      {
        CFviCopyBorder ope1 = (CFviCopyBorder)@object;
        if( BorderLeft != ope1.BorderLeft )
          return false;
        if( BorderTop != ope1.BorderTop )
          return false;
        if( BorderMode != ope1.BorderMode )
          return false;
        if( BorderValue != ope1.BorderValue )
          return false;
        return base.Equals( @object );
      }
      catch( Exception )
      {
      }
      return false;
    }

    public override int GetHashCode()
    {
      // Every instance returns the same hash, so equal objects always agree on it.
      return 0;
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void SaveToBody()
    {
      base.SaveToBody();
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void LoadFromBody()
    {
      base.LoadFromBody();
    }

    public override void Execute()
    {
      try
      {
        base.Execute();
      }
      catch( CFviException e )
      {
        // The native error code is kept, with this class's Execute given as the location.
        throw new CFviException( e.ErrorCode, "FVIL::Conversion::CFviCopyBorder::Execute" );
      }
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool IsValid()
    {
      return base.IsValid();
    }

    public override void Validate( int option )
    {
      try
      {
        base.Validate( option );
      }
      catch( CFviException )
      {
        // Any CFviException from base validation becomes NOT_SUPPORTED, and the original code is
        // discarded.
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviCopyBorder::Validate" );
      }
    }

    public override void Validate()
    {
      try
      {
        base.Validate();
      }
      catch( CFviException )
      {
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviCopyBorder::Validate" );
      }
    }

    static public unsafe int CheckValidity( CFviImage src )
    {
      // Passes the image's native body to the native copy-border source check and returns its
      // integer result unchanged.
      return Module1.CheckCopyBorderSource( (FVCL.Data.CFvImage*)src.Body );
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // When true, Dtor runs (it is empty) and the base is always disposed through finally. When
      // false, only the base call is made.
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
