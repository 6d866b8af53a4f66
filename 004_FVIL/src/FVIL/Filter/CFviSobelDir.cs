/*
 * Wraps a native Sobel-direction filter that adds no settings to its CFviFilter base and works on
 * one source image and one destination image. The native-body constructor runs _Constructor to
 * size the image lists. On failure it calls _free_body, disposes the base through the finally
 * block and rethrows. CopyFrom, Clone, Equals and serialisation check the type and then defer to
 * the base. Execute wraps base failures with the same code. Validate converts any base validation
 * failure into NOT_SUPPORTED.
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
  public partial class CFviSobelDir : CFviFilter
  {
    /// <summary>
    /// _Constructor sizes the base source and destination lists to these single entries.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    
    internal void _Constructor()
    {
      ResizeSrcImages( 1 );
      ResizeDstImages( 1 );
    }
    
    /// <summary>
    /// Casts Body to the native Sobel-direction filter; the pointer is only valid while Body is
    /// live.
    /// </summary>
    internal unsafe CFvSobelDir *_fvcl() =>
      ( CFvSobelDir * ) this.Body.ToPointer();
    
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviSobelDir( IntPtr body ) : base( body )
    {
      // When _Constructor throws, _free_body runs first, then the finally block disposes the base
      // because completeOK was never set.
      var completeOK = false;
      try {
        try {
          _Constructor();
        } catch ( Exception ex ) {
          _free_body();
          throw ex;
        }
        completeOK = true;
      }
      finally
      {
        if ( !completeOK ) {
          base.Dispose( true );
        }
      }
    }
    // CFviSobelDir
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    protected override void _Deserialize(
      SerializationInfo info, StreamingContext context )
    {
      // No extra fields are serialised by this class, so restoring the base state is all that is
      // needed.
      base._Deserialize(info, context);
   }
    
    [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
    public override void GetObjectData(
      SerializationInfo info, StreamingContext context )
    {
      base.GetObjectData(info, context);
    }
    
    
    private void Class_Declaration()
    {
    }
    
    //-----Clone-----
    public override object Clone()
    {
      // Creates a new instance and copies this one's base state into it through CopyFrom.
      var ret = new CFviSobelDir();
      ret.CopyFrom(this);
      return ret;
    }
    
    //-----CopyFrom-----
    public override object CopyFrom( object @object )
    {
      if ( ReferenceEquals( @object, this ) )
        return this;
      
      // The type is checked by the cast before the base copy, so a wrong argument causes no
      // partial copy.
      var obj = (CFviSobelDir ) @object; //< throw exception if fail cast
      
      base.CopyFrom(obj);
      
      return this;
    }
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( CFviSobelDir ope1, CFviSobelDir ope2 )
    {
      if ( ReferenceEquals( ope1, null ) )
        return ReferenceEquals( ope2, null );
      return ope1.Equals( ope2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( CFviSobelDir ope1, CFviSobelDir ope2 ) =>
      ! ( ope1 == ope2 );
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object @object )
    {
      // Null and unrelated types are unequal, derived types are accepted, and any exception during
      // comparison returns false.
      if ( ! this.GetType().IsInstanceOfType( @object ) )
        return false;
      
      try {
        var obj = (CFviSobelDir ) @object;
        
        if ( ! base.Equals( obj ) )
          return false;
        
      } catch ( Exception ) {
        return false;
      }
      return true;
    } // Equals
    
    
    /// <summary>
    /// All instances share hash 0, which keeps hashing consistent with Equals.
    /// </summary>
    public override int GetHashCode() => 0;
    
    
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
        // Keeps the error code from the base and reports this class's Execute as the location.
        throw new CFviException( e.ErrorCode, "FVIL::Filter::CFviSobelDir::Execute" );
      };
    } /* Execute */
    
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool IsValid() => base.IsValid();
    
    public override void Validate( int option )
    {
      try {
        base.Validate( option );
        return;
      } catch ( CFviException ) {
        // Any base validation failure surfaces as NOT_SUPPORTED, whatever code the base used.
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviSobelDir::Validate" );
      }
    }
    
    public override void Validate()
    {
      try {
        base.Validate();
        return;
      } catch ( CFviException ) {
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviSobelDir::Validate" );
      }
    }
    
    //-----CheckValidity-----
    
    public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) =>
      Module1.CheckSobelDirSource( ( CFvImage * ) src.Body.ToPointer() );
    
    
    
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // Passes the disposing flag to the base unchanged in both branches.
      if ( A_0 ) {
        try {
        } finally {
          base.Dispose( true );
        }
      } else {
        base.Dispose( false );
      }
    }
    // Dispose
    
  } // CFviSobelDir
} // FVIL.Filter
