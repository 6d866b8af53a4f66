/*
 * Wraps a native enhance conversion from one source image to one destination image, driven by a
 * CFviGConvParam. The constructor gets the parameter object out of the native enhance body and
 * keeps one wrapper over it in m_Param for the object's lifetime. Assigning Param copies values
 * into that wrapper instead of replacing it. SaveToBody and LoadFromBody reach the parameter after
 * the base. Execute and Validate keep the native error code and substitute this class's location.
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
  public partial class CFviEnhance : CFviConversion
  {
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    /// <summary>
    /// Views the parameter inside this object's native body; the setter writes into this same
    /// wrapper.
    /// </summary>
    protected CFviGConvParam m_Param;

    unsafe internal void _Constructor()
    {
      ResizeSrcImages( SrcImageCount );
      ResizeDstImages( DstImageCount );
      CFviGConvParam param;
      {
        // GetParam returns the address of the parameter held by the enhance body, and the wrapper
        // is built around that address without a copy.
        IntPtr T_body = new IntPtr( Module1.GetParam( _fvcl() ) );
        param = new CFviGConvParam( T_body );
      }
      m_Param = param;
      // The wrapper is marked DenyDisposeBody because its body belongs to the enhance object, not
      // to the wrapper.
      param.DenyDisposeBody = true;
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviEnhance( IntPtr body )
      : base( body )
    {
      // If _Constructor throws, flag stays false and the base is disposed before the exception
      // leaves the constructor.
      bool flag = false;
      try
      {
        _Constructor();
        flag = true;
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
      CFviGConvParam Data_param = Param;
      // The parameter is stored as one object under "Param" and relies on CFviGConvParam's own
      // serialization.
      info.AddValue( "Param", Data_param );
    }

    private void Dtor()
    {
    }

    public override Object Clone()
    {
      CFviEnhance _object = new CFviEnhance();
      _object.CopyFrom( this );
      return _object;
    }

    public override Object CopyFrom( Object @object )
    {
      if( Object.ReferenceEquals( @object, this ) )
        return this;
      // Base state is copied before the cast. A source of another type therefore throws only after
      // its base part has been copied.
      base.CopyFrom( @object );
      CFviEnhance src = (CFviEnhance)@object;
      Param = src.Param;
      return this;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( Object @object )
    {
      if( !GetType().IsInstanceOfType( @object ) )
        return false;
      try
      {
        CFviEnhance T_ope1 = (CFviEnhance)@object;
        // This uses CFviGConvParam's != operator, which defers to that type's Equals.
        if( Param != T_ope1.Param )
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
      return 0;
    }

    static public bool operator ==( CFviEnhance ope1, CFviEnhance ope2 )
    {
      if( Object.ReferenceEquals( ope1, null ) )
        return Object.ReferenceEquals( ope2, null );
      else
        return ope1.Equals( ope2 );
    }

    static public bool operator !=( CFviEnhance ope1, CFviEnhance ope2 )
    {
      return !(ope1 == ope2);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
      base.SaveToBody();
      // After the base state is synced, the parameter wrapper is synced as well; LoadFromBody
      // follows the same order.
      Param.SaveToBody();
    }

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void LoadFromBody()
    {
      base.LoadFromBody();
      Param.LoadFromBody();
    }

    public override void Execute()
    {
      try
      {
        base.Execute();
      }
      catch( CFviException e )
      {
        throw new CFviException( e.ErrorCode, "FVIL::Conversion::CFviEnhance::Execute" );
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
      catch( CFviException e )
      {
        // The native error code is kept and only the location text changes.
        throw new CFviException( e.ErrorCode, "FVIL::Conversion::CFviEnhance::Validate" );
      }
    }

    public override void Validate()
    {
      try
      {
        base.Validate();
      }
      catch( CFviException e )
      {
        throw new CFviException( e.ErrorCode, "FVIL::Conversion::CFviEnhance::Validate" );
      }
    }

    static public unsafe int CheckValidity( CFviImage src )
    {
      // Runs the native enhance source check on the image's typed native pointer and returns the
      // integer result as is.
      return Module1.CheckEnhanceSource( src._fvcl() );
    }

    [System.ComponentModel.Category( "Parameter" )]
    [CFviDescription( "P:FVIL.Conversion.CFviEnhance.Param" )]
    public virtual CFviGConvParam Param
    {
      get
      {
        return m_Param;
      }
      set
      {
        // Copies into the existing wrapper, so m_Param stays tied to this object's native
        // parameter.
        m_Param.CopyFrom( value );
      }
    }

    unsafe internal FVCL.Conversion.CFvEnhance* _fvcl()
    {
      return (FVCL.Conversion.CFvEnhance*)Body;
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
}  // namespace FVIL::Conversion
