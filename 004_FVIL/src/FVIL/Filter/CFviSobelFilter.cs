/*
 * Wraps a native Sobel filter whose one setting, CalcMode, is read and written straight through
 * Module1 on the native object instead of a managed field. The native-body constructor sizes the
 * source and destination image lists to one entry each, and disposes the base if that fails.
 * Serialisation, CopyFrom and Equals each handle the base state and then CalcMode. Execute and
 * Validate rethrow base CFviExceptions with the same error code and this class's location string.
 * Setting CalcMode throws INVALID_PARAMETER when Module1 rejects the value.
 */
using FVIL.Data;
using FVCL.Filter;
using FVCL.Data;
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace FVIL.Filter
{
  [Serializable()]
  public partial class CFviSobelFilter : CFviFilter
  {
    /// <summary>
    /// The constructor resizes the base image lists to these single-entry counts.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    
    internal void _Constructor()
    {
      ResizeSrcImages( 1 );
      ResizeDstImages( 1 );
    }
    
    /// <summary>
    /// Casts Body to the native Sobel filter; both CalcMode accessors go through this pointer.
    /// </summary>
    internal unsafe CFvSobelFilter *_fvcl() =>
      ( CFvSobelFilter * ) this.Body.ToPointer();
    
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviSobelFilter( IntPtr body ) : base( body )
    {
      // If either resize throws, completeOK is still false and the finally block disposes the base
      // before the exception propagates.
      var completeOK = false;
      try
      {
        ResizeSrcImages( SrcImageCount );
        ResizeDstImages( DstImageCount );
        completeOK = true;
      }
      finally
      {
        if ( !completeOK ) {
          base.Dispose( true );
        }
      }
    }
    
    [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
    public override void GetObjectData(
      SerializationInfo info, StreamingContext context )
    {
      base.GetObjectData(info, context);
      // Stores CalcMode after the base entries, so a serialised Sobel filter carries its
      // calculation mode.
      info.AddValue( "CalcMode", this.CalcMode );
    }
    
    
    private void Class_Declaration()
    {
    }
    
    //-----Clone-----
    public override object Clone()
    {
      // Produces a new instance that receives the base state and CalcMode through CopyFrom.
      var ret = new CFviSobelFilter();
      ret.CopyFrom(this);
      return ret;
    }
    
    //-----CopyFrom-----
    public override object CopyFrom( object @object )
    {
      // Self-copy returns this immediately, so nothing is read and written back.
      if ( ReferenceEquals( @object, this ) )
        return this;
      
      base.CopyFrom(@object);
      
      var obj = (CFviSobelFilter ) @object; //< throw exception if fail cast
      
       // Goes through the CalcMode setter, so a mode that Module1 refuses makes CopyFrom throw
       // INVALID_PARAMETER.
       this.CalcMode = obj.CalcMode;
      return this;
    }
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object @object )
    {
      // Null and unrelated types are unequal; CalcMode is compared before the base state, and any
      // exception counts as unequal.
      if ( ! this.GetType().IsInstanceOfType( @object ) )
        return false;
      
      try {
        var obj = (CFviSobelFilter ) @object;
        
        if ( this.CalcMode != obj.CalcMode )
          return false;
        
        if ( ! base.Equals( @object ) )
          return false;
        
      } catch ( Exception ) {
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// All instances hash to 0, so the hash never disagrees with Equals when CalcMode changes.
    /// </summary>
    public override int GetHashCode() => 0;
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( CFviSobelFilter ope1, CFviSobelFilter ope2 )
    {
      if ( ReferenceEquals( ope1, null ) )
        return ReferenceEquals( ope2, null );
      return ope1.Equals( ope2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( CFviSobelFilter ope1, CFviSobelFilter ope2 ) =>
      ! ( ope1 == ope2 );
    
    //-----SavaToBody-----
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void SaveToBody()
    {
      base.SaveToBody();
    }
    
    //-----LoadFromBody-----
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public override void LoadFromBody()
    {
      base.LoadFromBody();
    }
    
    //-----Execute-----
    public override void Execute()
    {
      try {
        base.Execute();
      } catch ( CFviException e ) {
        // The base error code is kept and the location becomes this class's Execute.
        throw new CFviException( e.ErrorCode, "FVIL::Filter::CFviSobelFilter::Execute" );
      };
    } /* Execute */
    
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool IsValid() => base.IsValid();
    
    public override void Validate( int option )
    {
      CFviException ex;
      try {
        base.Validate( option );
        return;
      } catch ( CFviException e0 ) {
        ex = e0;
      }
      // Rethrown outside the catch with the captured error code, so the base code is preserved.
      throw new CFviException( ex.ErrorCode, "FVIL::Filter::CFviSobelFilter::Validate" );
    }
    
    public override void Validate()
    {
      CFviException ex;
      try {
        base.Validate();
        return;
      } catch ( CFviException e0 ) {
        ex = e0;
      }
      throw new CFviException( ex.ErrorCode, "FVIL::Filter::CFviSobelFilter::Validate" );
    }
    
    /// <summary>
    /// Passes the image's native pointer to Module1 and returns its integer result.
    /// </summary>
    public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) =>
      Module1.CheckSobelFilterSource( src._fvcl() );
    
    
    #region CalcMode プロパティ
    /// <summary>
    /// Specifies the calculation mode.
    /// </summary>
    /// <returns>Returns the calculation mode.</returns>
    [ CFviDescription( "P:FVIL.Filter.CFviSobelFilter.CalcMode" ) ]
    [ Category("Parameter") ]
    public virtual unsafe SobelCalcMode CalcMode
    {
      get
      {
        // Module1 returns the mode as an int, which is cast to SobelCalcMode without a range
        // check.
        return (SobelCalcMode)Module1.GetCalcMode( this._fvcl() );
      }
      set
      {
        bool stat;
        // The enum is passed as its int value; for example, (SobelCalcMode)99 reaches Module1
        // unchanged, and a false return becomes INVALID_PARAMETER.
        stat = Module1.SetCalcMode( this._fvcl(), (int) value );
        if ( !stat ) {
          throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviSobelFilter::CalcMode::set" );
        }
      }
    }
    #endregion
    
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // Both branches forward the disposing flag to the base.
      if ( A_0 ) {
        try {
        } finally {
          base.Dispose( true );
        }
      } else {
        base.Dispose( false );
      }
    } // Dispose
    
  } // CFviSobelFilter
} // FVIL.Filter
