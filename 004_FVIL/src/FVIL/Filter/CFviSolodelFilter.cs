/*
 * Wraps a native Solodel filter whose only setting, ObjectColor, lives in the native object and is
 * reached through Module1. The native-body constructor gives the filter one source image and one
 * destination image, and it disposes the base if sizing the lists fails. GetObjectData, CopyFrom
 * and Equals extend the base behaviour with ObjectColor. Execute and Validate pass base failures
 * on with their original error code and this class's location string. Assigning an ObjectColor
 * that Module1 rejects throws INVALID_PARAMETER, including when the value comes from CopyFrom.
 */
using FVIL.Data;
using FVCL.Filter;
using FVCL.Data;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace FVIL.Filter
{
  [Serializable()]
  public partial class CFviSolodelFilter : CFviFilter
  {
    /// <summary>
    /// The constructor resizes the base image lists to one entry each, matching these counts.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    
    internal void _Constructor()
    {
      ResizeSrcImages( 1 );
      ResizeDstImages( 1 );
    }
    
    /// <summary>
    /// Casts Body to the native Solodel filter; the ObjectColor accessors depend on it staying
    /// valid.
    /// </summary>
    internal unsafe CFvSolodelFilter *_fvcl() =>
      ( CFvSolodelFilter * ) this.Body.ToPointer();
    
    
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public CFviSolodelFilter( IntPtr body ) : base( body )
    {
      // completeOK is only set after both resizes succeed; otherwise the finally block disposes
      // the base and the exception continues upward.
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
      // Adds ObjectColor to the base's serialised entries so the object or background choice is
      // kept.
      info.AddValue( "ObjectColor", this.ObjectColor );
    }
    
    
    private void Class_Declaration()
    {
    }
    
    //-----Clone-----
    public override object Clone()
    {
      // Creates a new instance and copies the base state and ObjectColor into it through CopyFrom.
      var ret = new CFviSolodelFilter();
      ret.CopyFrom(this);
      return ret;
    }
    
    //-----CopyFrom-----
    public override object CopyFrom( object @object )
    {
      // Copying onto itself returns this without touching the native state.
      if ( ReferenceEquals( @object, this ) )
        return this;
      
      base.CopyFrom(@object);
      
      var obj = (CFviSolodelFilter ) @object; //< throw exception if fail cast
      
       // Assigning through the setter means a colour rejected by Module1 throws INVALID_PARAMETER
       // during the copy.
       this.ObjectColor = obj.ObjectColor;
      return this;
    }
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object @object )
    {
      // Null and unrelated types are unequal, and derived types pass the check.
      if ( ! this.GetType().IsInstanceOfType( @object ) )
        return false;
      
      try {
        var obj = (CFviSolodelFilter ) @object;
        
        // ObjectColor is compared before the base state; the first mismatch or any exception
        // returns false.
        if ( this.ObjectColor != obj.ObjectColor )
          return false;
        
        if ( ! base.Equals( @object ) )
          return false;
        
      } catch ( Exception ) {
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// A constant 0 hash stays consistent with Equals whatever the ObjectColor value is.
    /// </summary>
    public override int GetHashCode() => 0;
    
    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( CFviSolodelFilter ope1, CFviSolodelFilter ope2 )
    {
      if ( ReferenceEquals( ope1, null ) )
        return ReferenceEquals( ope2, null );
      return ope1.Equals( ope2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( CFviSolodelFilter ope1, CFviSolodelFilter ope2 ) =>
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
        // Keeps the base error code and names this class's Execute as the location.
        throw new CFviException( e.ErrorCode, "FVIL::Filter::CFviSolodelFilter::Execute" );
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
      // Thrown after the catch with the captured code, so callers see the base reason with this
      // class's location.
      throw new CFviException( ex.ErrorCode, "FVIL::Filter::CFviSolodelFilter::Validate" );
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
      throw new CFviException( ex.ErrorCode, "FVIL::Filter::CFviSolodelFilter::Validate" );
    }
    
    /// <summary>
    /// Passes the source image's native pointer to Module1 and returns the integer status
    /// unchanged.
    /// </summary>
    public static unsafe int CheckValidity( FVIL.Data.CFviImage src ) =>
      Module1.CheckSolodelFilterSource( src._fvcl() );
    
    
    #region ObjectColor プロパティ
    /// <summary>
    /// Object/Background Color
    /// </summary>
    /// <returns>Returns the Object/Background Color</returns>
    [ Category("Parameter") ]
    [ CFviDescription( "P:FVIL.Filter.CFviSolodelFilter.ObjectColor" ) ]
    public virtual unsafe ObjectColor ObjectColor
    {
      get
      {
        // The int from Module1 is cast to ObjectColor with no check that it names a defined
        // member.
        return (ObjectColor)Module1.GetObjectColor( this._fvcl() );
      }
      set
      {
        bool stat;
        // The enum goes to Module1 as its int value, and a false result is turned into
        // INVALID_PARAMETER.
        stat = Module1.SetObjectColor( this._fvcl(), (int) value );
        if ( !stat ) {
          throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviSolodelFilter::ObjectColor::set" );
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
      // The disposing flag reaches the base unchanged on both paths.
      if ( A_0 ) {
        try {
        } finally {
          base.Dispose( true );
        }
      } else {
        base.Dispose( false );
      }
    } // Dispose
  } // CFviSolodelFilter
} // FVIL.Filter
