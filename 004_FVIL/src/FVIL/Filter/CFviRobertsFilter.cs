/*
 * Wraps a native Roberts filter object for the managed filter API and adds no parameters beyond
 * what CFviFilter holds. The constructor takes an existing native body and sizes the source and
 * destination image lists to one entry each, disposing the base if that fails. Cloning, copying,
 * equality, serialisation and body load/save all defer to the base class. Execute and Validate
 * also call the base, and rethrow any CFviException with the same error code but with this class's
 * location string. CheckValidity lets a caller test a source image before the filter runs.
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
  public partial class CFviRobertsFilter : CFviFilter
  {
    /// <summary>
    /// The constructor resizes the base image lists to these counts: one source and one destination
    /// image.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    
    internal void _Constructor()
    {
      ResizeSrcImages( 1 );
      ResizeDstImages( 1 );
    }
    
    /// <summary>
    /// Reinterprets Body as a pointer to the native Roberts filter, so the result is only
    /// meaningful while Body points at a live object.
    /// </summary>
    internal unsafe CFvRobertsFilter *_fvcl() =>
      ( CFvRobertsFilter * ) this.Body.ToPointer();
    
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviRobertsFilter( IntPtr body ) : base( body )
    {
      // If either resize throws, completeOK stays false, so the finally block disposes the base
      // and the exception still reaches the caller.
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
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    protected override void _Deserialize(
      SerializationInfo info, StreamingContext context )
    {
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
      // Builds a fresh instance and moves this filter's state into it through CopyFrom.
      var ret = new CFviRobertsFilter();
      ret.CopyFrom(this);
      return ret;
    }
    
    //-----CopyFrom-----
    public override object CopyFrom( object @object )
    {
      // Copying an instance onto itself does nothing and returns this.
      if ( ReferenceEquals( @object, this ) )
        return this;
      
      base.CopyFrom(@object);
      
      var obj = (CFviRobertsFilter ) @object; //< throw exception if fail cast
      
      return this;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object @object )
    {
      // IsInstanceOfType returns false for null, so a null argument is unequal, while instances of
      // derived types pass this check.
      if ( ! this.GetType().IsInstanceOfType( @object ) )
        return false;
      
      // Any exception from the cast or from the base comparison is reported as inequality rather
      // than thrown.
      try {
        var obj = (CFviRobertsFilter ) @object;
        
        if ( ! base.Equals( @object ) )
          return false;
        
      } catch ( Exception ) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Every instance hashes to 0, so equal instances always share a hash code, and hash-based
    /// collections decide every lookup through Equals.
    /// </summary>
    public override int GetHashCode() => 0;

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( CFviRobertsFilter ope1, CFviRobertsFilter ope2 )
    {
      // Two nulls are equal, and a null left operand is unequal to any non-null right one;
      // otherwise Equals decides.
      if ( ReferenceEquals( ope1, null ) )
        return ReferenceEquals( ope2, null );
      return ope1.Equals( ope2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( CFviRobertsFilter ope1, CFviRobertsFilter ope2 ) =>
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
        // The native error code is kept and only the location string changes, so callers can still
        // branch on ErrorCode.
        throw new CFviException( e.ErrorCode, "FVIL::Filter::CFviRobertsFilter::Execute" );
      };
    } /* Execute */
    
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool IsValid() => base.IsValid();
    
    public override void Validate( int option )
    {
      // The exception is captured and rethrown after the try block, and it carries the base error
      // code.
      CFviException ex;
      try {
        base.Validate( option );
        return;
      } catch ( CFviException e0 ) {
        ex = e0;
      }
      throw new CFviException( ex.ErrorCode, "FVIL::Filter::CFviRobertsFilter::Validate" );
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
      throw new CFviException( ex.ErrorCode, "FVIL::Filter::CFviRobertsFilter::Validate" );
    }
    
    /// <summary>
    /// Hands the image's native pointer to Module1 and returns its integer status unchanged.
    /// </summary>
    public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) =>
      Module1.CheckRobertsFilterSource( src._fvcl() );
    
    
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // Both branches pass the disposing flag through to the base unchanged.
      if ( A_0 ) {
        try {
        } finally {
          base.Dispose( true );
        }
      } else {
        base.Dispose( false );
      }
    }
    
  } // CFviRobertsFilter
} // FVIL.Filter
