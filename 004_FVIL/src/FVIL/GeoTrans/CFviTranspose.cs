/*
 * Wraps a native transpose operation reached through Body that has no parameters of its own. Its
 * serialization, copying and equality therefore reduce to the CFviGeoTrans base. It works with one
 * source and one destination image, set by the constructor. Its Execute and both Validate
 * overloads rethrow any base CFviException under this class's location string.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using FVCL;
using FVCL.Data;
using FVCL.GeoTrans;

using FVIL.Data;

namespace FVIL.GeoTrans
{
#region CFviTranspose

[Serializable]
public partial class CFviTranspose : CFviGeoTrans
{
#region Constants

/// <summary>
/// One source image and one destination image, where the rotate, scale and shift wrappers set up
/// two destinations.
/// </summary>
public const Int32    SrcImageCount = 1;
public const Int32    DstImageCount = 1;

#endregion

#region Internals



/// <summary>
/// Applies the image-list sizes from the constants; the IntPtr constructor makes the same two calls
/// inline.
/// </summary>
internal void _Constructor()
{
    ResizeSrcImages( SrcImageCount );
    ResizeDstImages( DstImageCount );
}

#endregion

#region Constructor/Destructor

/// <summary>
/// If either resize throws, done stays false and the finally block disposes the base object before
/// the exception continues upward.
/// </summary>
[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
public CFviTranspose( IntPtr body )
:
base( body )
{
    Boolean done = false;
    try {
	ResizeSrcImages( SrcImageCount );
	ResizeDstImages( DstImageCount );
	done = true;
    } finally {
	if ( ! done ) base.Dispose( true );
    }
}

#endregion

#region Serialization/Deserialization

/// <summary>
/// There is no state of this class to restore, so deserialization is handled by the base.
/// </summary>
[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
protected override void
_Deserialize( SerializationInfo info, StreamingContext context )
{
    base._Deserialize( info, context );
}

/// <summary>
/// Nothing is added beyond the base data, which matches the base-only _Deserialize.
/// </summary>
[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
public override void GetObjectData( SerializationInfo info, StreamingContext context )
{
    base.GetObjectData( info, context );
}

#endregion

#region Methods of System.Object



public override Object Clone()
{
    // The new instance takes this object's state through CopyFrom.
    CFviTranspose copied = new CFviTranspose();
    copied.CopyFrom( this );
    return copied;
} //Clone()

public override Object CopyFrom( Object value )
{
    // Copying onto itself returns at once. Otherwise all copied state comes from base.CopyFrom.
    if ( ReferenceEquals( value, this ) ) return this;
    base.CopyFrom( value );
    CFviTranspose source = ( CFviTranspose )value;
    return this;
} //CopyFrom()

[return: MarshalAs( UnmanagedType.U1 )]
public override bool Equals( Object value )
{
    // Gives false for null or an object of an unrelated type. Otherwise the result is base.Equals,
    // and any exception there becomes false.
    if ( ! GetType().IsInstanceOfType( value ) ) return false;
    Boolean equal;
    try {
	CFviTranspose rhs = ( CFviTranspose )value;
	equal = base.Equals( value );
    } catch ( Exception ) {
	equal = false;
    }
    return equal;
} //Equals()

public override Int32 GetHashCode()
{
    // A constant hash keeps equal objects on equal codes.
    return 0;
}

#endregion

#region Operators

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator == ( CFviTranspose ope1, CFviTranspose ope2 )
{
    // Two nulls are equal. A null left operand never equals a non-null right one, and a null right
    // operand makes Equals return false.
    if ( ReferenceEquals( ope1, null ) ) return ReferenceEquals( ope2, null );
    return ope1.Equals( ope2 );
} //operator ==

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator != ( CFviTranspose ope1, CFviTranspose ope2 )
{
    return ! ( ope1 == ope2 );
} //operator !=

#endregion

#region Public methods

////////////////////////////////////////////////////////////////////////////////
// Settings & Gettings
////////////////////////////////////////////////////////////////////////////////

[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
public override void SaveToBody()
{
    // With no parameters of its own, saving to and loading from the body fall to the base.
    base.SaveToBody();
} //SaveToBody()

[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
public override void LoadFromBody()
{
    base.LoadFromBody();
} //LoadFromBody()

////////////////////////////////////////////////////////////////////////////////
// Execution & Validation
////////////////////////////////////////////////////////////////////////////////

public override void Execute()
{
    // Only CFviException is rewrapped, keeping its ErrorCode and dropping the original exception.
    // Other exceptions pass through.
    try {
	base.Execute();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviTranspose::Execute" );
    }
} //Execute()

[return: MarshalAs( UnmanagedType.U1 )]
public override Boolean IsValid()
{
    return base.IsValid();
} //IsValid()

/// <summary>
/// Rewraps exceptions the same way Execute does, with the Validate location string.
/// </summary>
public override void Validate( Int32 option )
{
    try {
	base.Validate( option );
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviTranspose::Validate" );
    }
} //Validate()

public override void Validate()
{
    try {
	base.Validate();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviTranspose::Validate" );
    }
} //Validate()

////////////////////////////////////////////////////////////////////////////////
// Others
////////////////////////////////////////////////////////////////////////////////

static public Int32 CheckValidity( CFviImage src )
{
    unsafe {
	// Returns the native transpose check code for the source image as it is, without throwing on
	// failure.
	return FvclNative.TransposeCheckValidity( src._fvcl() );
    }
} //CheckValidity()

#endregion

#region Internal properties

internal unsafe FVCL.GeoTrans.CFvTranspose* _fvcl()
{
    // Reinterprets Body as the native transpose pointer without a null check.
    IntPtr body = Body;
    return ( FVCL.GeoTrans.CFvTranspose* )body.ToPointer();
} //_fvcl()

#endregion

#region Private methods

#endregion

#region Destructors

////////////////////////////////////////////////////////////////////////////////
// Disposer
////////////////////////////////////////////////////////////////////////////////

[HandleProcessCorruptedStateExceptions]
protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] Boolean A_0 )
{
    // With true, base.Dispose runs in the finally of an empty try so a thread abort cannot
    // interrupt it on .NET Framework. The false path calls the base directly.
    if ( A_0 ) try { } finally { base.Dispose( true ); }
    else base.Dispose( false );
} //Dispose()

#endregion
} //CFviTranspose

#endregion

} //namespace FVIL.GeoTrans
