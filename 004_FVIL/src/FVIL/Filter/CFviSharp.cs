/*
 * Wraps a native sharpening filter that has no parameters beyond its CFviFilter base, with one
 * source image and one destination image. The native-body constructor calls _Constructor to size
 * the image lists. If that throws, it frees the body through _free_body, disposes the base and
 * rethrows. Copy, clone, equality, serialisation and body load/save all go to the base after a
 * type check. Execute keeps the base error code with this class's location string. Validate
 * reports NOT_SUPPORTED for any base validation failure.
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
  public partial class CFviSharp : CFviFilter
  {
    /// <summary>
    /// These counts match the single-entry lists that _Constructor creates.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    
    internal void _Constructor()
    {
      ResizeSrcImages( 1 );
      ResizeDstImages( 1 );
    }
    
    /// <summary>
    /// Casts Body to the native sharpen filter type, so it is only usable while that native object
    /// exists.
    /// </summary>
    internal unsafe CFvSharp *_fvcl() =>
      ( CFvSharp * ) this.Body.ToPointer();
    
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviSharp( IntPtr body ) : base( body )
    {
      // completeOK becomes true only after _Constructor returns; any failure leads to _free_body
      // and then base.Dispose(true) in the finally block.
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
    // CFviSharp
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    protected override void _Deserialize(
      SerializationInfo info, StreamingContext context )
    {
      // Deserialisation relies entirely on the base because this filter writes no extra values in
      // GetObjectData.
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
      // Returns a new instance whose base state has been copied from this one.
      var ret = new CFviSharp();
      ret.CopyFrom(this);
      return ret;
    }
    
    //-----CopyFrom-----
    public override object CopyFrom( object @object )
    {
      if ( ReferenceEquals( @object, this ) )
        return this;
      
      // The cast runs before base.CopyFrom, so a wrongly typed argument fails before any state is
      // copied.
      var obj = (CFviSharp ) @object; //< throw exception if fail cast
      
      base.CopyFrom(obj);
      
      return this;
    }
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( CFviSharp ope1, CFviSharp ope2 )
    {
      if ( ReferenceEquals( ope1, null ) )
        return ReferenceEquals( ope2, null );
      return ope1.Equals( ope2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( CFviSharp ope1, CFviSharp ope2 ) =>
      ! ( ope1 == ope2 );
    
    /// <summary>
    /// The type check turns null into false; a failed cast or a base comparison that throws also
    /// yields false.
    /// </summary>
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object @object )
    {
      if ( ! this.GetType().IsInstanceOfType( @object ) )
        return false;
      
      try {
        var obj = (CFviSharp ) @object;
        
        if ( ! base.Equals( obj ) )
          return false;
        
      } catch ( Exception ) {
        return false;
      }
      return true;
    } // Equals
    
    
    /// <summary>
    /// A constant hash of 0 keeps equal instances hashing alike.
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
        // Wraps the base failure with this class's Execute location and keeps its error code.
        throw new CFviException( e.ErrorCode, "FVIL::Filter::CFviSharp::Execute" );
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
        // The base error code is dropped and replaced by NOT_SUPPORTED.
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviSharp::Validate" );
      }
    }
    
    public override void Validate()
    {
      try {
        base.Validate();
        return;
      } catch ( CFviException ) {
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviSharp::Validate" );
      }
    }
    
    //-----CheckValidity-----
    
    public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) =>
      Module1.CheckSharpSource( ( CFvImage * ) src.Body.ToPointer() );
    
    
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // Disposal is handed to the base with the same flag either way.
      if ( A_0 ) {
        try {
        } finally {
          base.Dispose( true );
        }
      } else {
        base.Dispose( false );
      }
    } // Dispose
    
  } // CFviSharp
} // FVIL.Filter
