/*
 * Wraps a native rotation transform reached through Body and exposes its angle, axis and shift as
 * properties. Each getter reads the native object on every access and each setter writes to it, so
 * the managed side holds no copy of the parameters. Serialization, CopyFrom, Clone and Equals all
 * work through those properties, so each one becomes a series of native get or set calls. Execute
 * and both Validate overloads pass to the affine base and rethrow any CFviException under this
 * class's location string. The constructor fixes the image lists at one source and two
 * destinations before the object is used.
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
#region CFviRotate

[Serializable]
public partial class CFviRotate : CFviAffine
{
#region Constants

/// <summary>
/// Sizes handed to ResizeSrcImages and ResizeDstImages: one source image and two destination
/// images.
/// </summary>
public const Int32    SrcImageCount = 1;
public const Int32    DstImageCount = 2;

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
/// Wraps an existing native body. If either resize throws, done stays false and the finally block
/// disposes the base object while the exception keeps propagating, so no half-built wrapper is left
/// holding the body.
/// </summary>
[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
public CFviRotate( IntPtr body )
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
/// Base data is written first. The three parameters are then read from the native body through
/// their getters and stored under the names Angle, Axis and Shift.
/// </summary>
[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
public override void GetObjectData( SerializationInfo info, StreamingContext context )
{
    base.GetObjectData( info, context );
    CFviAngle angle = Angle;
    info.AddValue( "Angle", angle );
    CFviPoint axis = Axis;
    info.AddValue( "Axis", axis );
    CFviPoint shift = Shift;
    info.AddValue( "Shift", shift );
} //GetObjectData()

#endregion

#region Methods of System.Object



public override Object Clone()
{
    // The new instance gets this object's state through CopyFrom, so cloning and copying follow
    // the same path.
    CFviRotate copied = new CFviRotate();
    copied.CopyFrom( this );
    return copied;
} //Clone()

public override Object CopyFrom( Object value )
{
    // Copying onto itself returns at once and skips a round of native get and set calls.
    if ( ReferenceEquals( value, this ) ) return this;
    base.CopyFrom( value );
    // Throws InvalidCastException for a value that is not a CFviRotate. The parameters then go
    // through the setters one at a time, and any setter can throw INVALID_PARAMETER after the
    // earlier ones have already been written.
    CFviRotate source = ( CFviRotate )value;
    Angle = source.Angle;
    Axis = source.Axis;
    Shift = source.Shift;
    return this;
} //CopyFrom()

[return: MarshalAs( UnmanagedType.U1 )]
public override bool Equals( Object value )
{
    // Gives false for null and for objects whose type is neither this instance's type nor derived
    // from it.
    if ( ! GetType().IsInstanceOfType( value ) ) return false;
    Boolean equal;
    try {
	CFviRotate rhs = ( CFviRotate )value;
	// The parameters are compared first, and the base state is compared only when all three match.
	// Any exception raised while reading them becomes false instead of leaving Equals.
	if ( Angle != rhs.Angle ) equal = false;
	else if ( Axis != rhs.Axis ) equal = false;
	else if ( Shift != rhs.Shift ) equal = false;
	else equal = base.Equals( value );
    } catch ( Exception ) {
	equal = false;
    }
    return equal;
} //Equals()

public override Int32 GetHashCode()
{
    // A constant hash keeps equal objects on equal codes even though Equals depends on native
    // state that can change after the object is stored.
    return 0;
}

#endregion

#region Operators

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator == ( CFviRotate ope1, CFviRotate ope2 )
{
    // Two nulls are equal, and a null left operand never equals a non-null right one. A null right
    // operand reaches Equals, which returns false.
    if ( ReferenceEquals( ope1, null ) ) return ReferenceEquals( ope2, null );
    return ope1.Equals( ope2 );
} //operator ==

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator != ( CFviRotate ope1, CFviRotate ope2 )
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
    // No parameters of this class are cached in managed fields, so saving to and loading from the
    // body are left to the base.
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
    try {
	// Only CFviException is caught. It is replaced by a new exception with the same ErrorCode and
	// this method's location, without the original as inner exception. Other exception types pass
	// through unchanged.
	base.Execute();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviRotate::Execute" );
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
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviRotate::Validate" );
    }
} //Validate()

public override void Validate()
{
    try {
	base.Validate();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviRotate::Validate" );
    }
} //Validate()

////////////////////////////////////////////////////////////////////////////////
// Others
////////////////////////////////////////////////////////////////////////////////

static public Int32 CheckValidity( CFviImage src )
{
    unsafe {
	// Static check on a source image that needs no instance. It passes the image's native pointer
	// to the rotation check and returns the Int32 code as it is, without throwing on failure.
	return FvclNative.RotateCheckValidity( src._fvcl() );
    }
} //CheckValidity()

#endregion

#region Public properties

////////////////////////////////////////////////////////////////////////////////
// Parameters (Category: Parameter)
////////////////////////////////////////////////////////////////////////////////

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviRotate.Angle")]
public virtual CFviAngle Angle
{
    get {
	unsafe {
	    CFviAngle _result;
	    {
		IntPtr body = Body;
		CFvRotate* fvcl_this = ( CFvRotate* )body.ToPointer();
		FVCL.Data.CFvAngle* fvcl_result;
		fvcl_result = FvclNative.RotateGetAngle( fvcl_this );
		// The native angle becomes a double wrapped in a new CFviAngle, so changing the returned
		// object does not change the transform; assign the property instead.
		_result = new CFviAngle( FvclNative.AngleToDouble( fvcl_result ) );
	    }
	    return _result;
	}
    } //get
    set {
	unsafe {
	    // Only value.Degree is sent. A false return from the native setter becomes
	    // INVALID_PARAMETER.
	    if ( ! FvclNative.RotateSetAngle( _fvcl(), value.Degree ) ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviRotate::Angle::set" );
	}
    } //set
} //Angle

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviRotate.Axis")]
public virtual CFviPoint Axis
{
    get {
	unsafe {
	    CFviPoint _result;
	    {
		IntPtr body = Body;
		CFvRotate* fvcl_this = ( CFvRotate* )body.ToPointer();
		FVCL.Data.CFvPoint* fvcl_result;
		fvcl_result = FvclNative.RotateGetAxis( fvcl_this );
		// The two CFviPoint constructor arguments are the doubles read at byte offsets 16 and 24
		// of the returned native point. These offsets must follow that native layout.
		_result = new CFviPoint( *( Double* )( ( Byte* )fvcl_result + 16 ), *( Double* )( ( Byte* )fvcl_result + 24 ) );
	    }
	    return _result;
	}
    } //get
    set {
	unsafe {
	    if ( ! FvclNative.RotateSetAxis( _fvcl(), value.X, value.Y ) ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviRotate::Axis::set" );
	}
    } //set
} //Axis

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviRotate.Shift")]
public virtual CFviPoint Shift
{
    get {
	unsafe {
	    CFviPoint _result;
	    {
		IntPtr body = Body;
		CFvRotate* fvcl_this = ( CFvRotate* )body.ToPointer();
		FVCL.Data.CFvPoint* fvcl_result;
		fvcl_result = FvclNative.RotateGetShift( fvcl_this );
		// Reads the native shift point the same way as the Axis getter.
		_result = new CFviPoint( *( Double* )( ( Byte* )fvcl_result + 16 ), *( Double* )( ( Byte* )fvcl_result + 24 ) );
	    }
	    return _result;
	}
    } //get
    set {
	unsafe {
	    if ( ! FvclNative.RotateSetShift( _fvcl(), value.X, value.Y ) ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviRotate::Shift::set" );
	}
    } //set
} //Shift

#endregion

#region Internal properties

/// <summary>
/// Reinterprets Body as the native rotation pointer without a null check. The setters use it, and
/// the getters repeat the same cast inline.
/// </summary>
internal unsafe FVCL.GeoTrans.CFvRotate* _fvcl()
{
    IntPtr body = Body;
    return ( FVCL.GeoTrans.CFvRotate* )body.ToPointer();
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
    // With true, base.Dispose runs inside the finally of an empty try, which on .NET Framework
    // keeps a thread abort from interrupting the release. The false path calls the base directly.
    if ( A_0 ) try { } finally { base.Dispose( true ); }
    else base.Dispose( false );
} //Dispose()

#endregion
} //CFviRotate

#endregion

} //namespace FVIL.GeoTrans
