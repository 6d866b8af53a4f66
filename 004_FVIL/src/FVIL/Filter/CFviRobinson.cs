/*
 * Wraps a native Robinson filter and exposes its Denom and CalcMode settings to serialisation,
 * copying and equality on top of the CFviFilter base. Construction from a native body runs
 * _Constructor to size the source and destination image lists to one entry each. If that fails,
 * _free_body runs and the base is then disposed. CopyFrom and Equals check the argument's type
 * first, then handle base state and the two parameters. Validate turns every base CFviException
 * into NOT_SUPPORTED, while Execute keeps the base error code.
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
  public partial class CFviRobinson : CFviFilter
  {
    /// <summary>
    /// One source and one destination image; _Constructor resizes the base lists to these counts.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    
    internal void _Constructor()
    {
      ResizeSrcImages( 1 );
      ResizeDstImages( 1 );
    }
    
    /// <summary>
    /// Valid only while Body points at a live native Robinson object.
    /// </summary>
    internal unsafe CFvRobinson *_fvcl() =>
      ( CFvRobinson * ) this.Body.ToPointer();
    
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviRobinson( IntPtr body ) : base( body )
    {
      // On failure, _free_body runs and the exception is rethrown; completeOK is still false, so
      // the finally block then also disposes the base.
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
    // CFviRobinson
    
    [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
    public override void GetObjectData(
      SerializationInfo info, StreamingContext context )
    {
      base.GetObjectData(info, context);
      // Denom is boxed explicitly, and CalcMode is stored under its own key next to the base
      // class's entries.
      info.AddValue( "Denom", (object) (this.Denom) );
      info.AddValue( "CalcMode", this.CalcMode );
    }
    
    
    private void Class_Declaration()
    {
    }
    
    //-----Clone-----
    public override object Clone()
    {
      // Creates a new instance and copies the base state, Denom and CalcMode into it via CopyFrom.
      var ret = new CFviRobinson();
      ret.CopyFrom(this);
      return ret;
    }
    
    //-----CopyFrom-----
    public override object CopyFrom( object @object )
    {
      if ( ReferenceEquals( @object, this ) )
        return this;
      
      // The cast comes before any copying, so an argument of the wrong type throws
      // InvalidCastException and leaves this instance untouched.
      var obj = (CFviRobinson ) @object; //< throw exception if fail cast
      
      base.CopyFrom(obj);
      
      this.Denom = obj.Denom;
      this.CalcMode = obj.CalcMode;
      return this;
    }
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( CFviRobinson ope1, CFviRobinson ope2 )
    {
      if ( ReferenceEquals( ope1, null ) )
        return ReferenceEquals( ope2, null );
      return ope1.Equals( ope2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( CFviRobinson ope1, CFviRobinson ope2 ) =>
      ! ( ope1 == ope2 );
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object @object )
    {
      // A null argument or one of an unrelated type is unequal, and derived types pass.
      if ( ! this.GetType().IsInstanceOfType( @object ) )
        return false;
      
      try {
        var obj = (CFviRobinson ) @object;
        
        // Two filters are equal only if Denom, CalcMode and the base state all match; the first
        // difference returns false, and any exception also counts as unequal.
        if ( this.Denom != obj.Denom )
          return false;
        
        if ( this.CalcMode != obj.CalcMode )
          return false;
        
        if ( ! base.Equals( obj ) )
          return false;
        
      } catch ( Exception ) {
        return false;
      }
      return true;
    } // Equals
    
    
    /// <summary>
    /// Every instance hashes to 0, which stays consistent with Equals whatever the parameter values
    /// are.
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
        // Only the location string is replaced; the base error code is preserved.
        throw new CFviException( e.ErrorCode, "FVIL::Filter::CFviRobinson::Execute" );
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
        // Whatever code the base reported, callers of this class see NOT_SUPPORTED.
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviRobinson::Validate" );
      }
    }
    
    public override void Validate()
    {
      try {
        base.Validate();
        return;
      } catch ( CFviException ) {
        throw new CFviException( FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviRobinson::Validate" );
      }
    }
    
    //-----CheckValidity-----
    
    public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) =>
      Module1.CheckRobinsonSource( src._fvcl() );
    
    
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool A_0 )
    {
      // Forwards the disposing flag to the base in both branches.
      if ( A_0 ) {
        try {
        } finally {
          base.Dispose( true );
        }
      } else {
        base.Dispose( false );
      }
    }
  } // CFviRobinson
} // FVIL.Filter
