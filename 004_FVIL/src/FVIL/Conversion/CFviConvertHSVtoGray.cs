/*
 * Wraps a native HSV-to-gray conversion object, with one source and one destination image slot.
 * The constructor takes a native body pointer and sizes the image lists; if that setup fails, it
 * frees the body and disposes the base. HueBase, HueRange, SaturationL and SaturationH are handled
 * together by GetObjectData, CopyFrom and Equals, so a new setting has to be added to all three.
 * Execute and Validate run the base logic and rethrow failures under this class's location name.
 */
using FVCL;
using FVCL.Conversion;
using FVCL.Data;
using FVIL.Data;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace FVIL.Conversion
{
  [Serializable]
  public partial class CFviConvertHSVtoGray : CFviConversion
  {
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;

    /// <summary>
    /// Runs inside the constructor's guard, so an exception here triggers cleanup of the native
    /// body.
    /// </summary>
    internal void _Constructor()
    {
      ResizeSrcImages( SrcImageCount );
      ResizeDstImages( DstImageCount );
    }

    /// <summary>
    /// Reinterprets Body as the native conversion type; the pointer is meaningful only while Body
    /// holds that native object.
    /// </summary>
    internal unsafe FVCL.Conversion.CFvConvertHSVtoGray* _fvcl()
    {
      return (FVCL.Conversion.CFvConvertHSVtoGray*)Body;
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviConvertHSVtoGray( IntPtr body )
      : base( body )
    {
      // flag becomes true only after _Constructor returns. On failure the catch frees the body and
      // rethrows, and the finally block also disposes the base.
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
      info.AddValue( "HueBase", HueBase );
      info.AddValue( "HueRange", HueRange );
      info.AddValue( "SaturationL", SaturationL );
      info.AddValue( "SaturationH", SaturationH );
    }

    private void Dtor()
    {
    }

    public override Object Clone()
    {
      // Fills a fresh instance through CopyFrom, so the clone's settings match this one's.
      CFviConvertHSVtoGray _object = new CFviConvertHSVtoGray();
      _object.CopyFrom( this );
      return _object;
    }

    public override Object CopyFrom( Object @object )
    {
      if( Object.ReferenceEquals( @object, this ) )
        return this;
      // A source of any other type throws InvalidCastException here, before anything is copied.
      CFviConvertHSVtoGray src = (CFviConvertHSVtoGray)@object;
      base.CopyFrom( src );
      HueBase = src.HueBase;
      HueRange = src.HueRange;
      SaturationL = src.SaturationL;
      SaturationH = src.SaturationH;
      return this;
    }

    static public bool operator ==( CFviConvertHSVtoGray ope1, CFviConvertHSVtoGray ope2 )
    {
      // Two nulls are equal, and a null left side against an object gives false. Otherwise Equals
      // decides, and it returns false for a null right side.
      if( Object.ReferenceEquals( ope1, null ) )
        return Object.ReferenceEquals( ope2, null );
      else
        return ope1.Equals( ope2 );
    }

    static public bool operator !=( CFviConvertHSVtoGray ope1, CFviConvertHSVtoGray ope2 )
    {
      return !(ope1 == ope2);
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( Object @object )
    {
      // IsInstanceOfType is false for null and for unrelated types. The four settings are compared
      // before base state, and any exception during the comparison ends in false.
      if( !GetType().IsInstanceOfType( @object ) )
        return false;
      try
      {
        CFviConvertHSVtoGray ope1 = (CFviConvertHSVtoGray)@object;
        if( HueBase != ope1.HueBase )
          return false;
        if( HueRange != ope1.HueRange )
          return false;
        if( SaturationL != ope1.SaturationL )
          return false;
        if( SaturationH != ope1.SaturationH )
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
      // Every instance gets the same hash, so objects that compare equal also share a hash code.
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
        throw new CFviException( e.ErrorCode, "FVIL::Conversion::CFviConvertHSVtoGray::Execute" );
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
        // Any CFviException from base validation is reported as NOT_SUPPORTED, and its own error
        // code is dropped.
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviConvertHSVtoGray::Validate" );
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
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviConvertHSVtoGray::Validate" );
      }
    }

    static public unsafe int CheckValidity( CFviImage src )
    {
      // Passes the image's native body to the native source check and returns its integer result
      // unchanged.
      return Module1.CheckConvertHSVtoGraySource( (FVCL.Data.CFvImage*)src.Body );
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // When true, Dtor runs (it is empty) and the base is disposed in finally even if Dtor
      // throws. When false, the call is only passed on.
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
