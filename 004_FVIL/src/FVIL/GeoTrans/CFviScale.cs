/*
 * Wraps a native scaling transform reached through Body and exposes horizontal and vertical
 * magnification as doubles. Each getter reads the native object on every access and each setter
 * writes to it. Serialization, CopyFrom and Equals all work through these two properties, so they
 * make native calls and can raise the setters' INVALID_PARAMETER. Execution and validation pass to
 * the affine base, and any CFviException is rethrown under this class's location string. The
 * constructor fixes the image lists at one source and two destinations.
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
#region CFviScale

[Serializable]
public partial class CFviScale : CFviAffine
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
/// If either resize throws, done stays false and the finally block disposes the base object while
/// the exception continues upward.
/// </summary>
[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
public CFviScale( IntPtr body )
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



[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
public override void GetObjectData( SerializationInfo info, StreamingContext context )
{
    base.GetObjectData( info, context );
    Double magnificationOfHorz = MagnificationOfHorz;
    // The cast to Object selects the AddValue(string, object) overload, so the magnification is
    // stored as a boxed double rather than through the typed double overload.
    info.AddValue( "MagnificationOfHorz", (Object)magnificationOfHorz );
    Double magnificationOfVert = MagnificationOfVert;
    info.AddValue( "MagnificationOfVert", (Object)magnificationOfVert );
} //GetObjectData()

#endregion

#region Methods of System.Object



public override Object Clone()
{
    // The fresh instance takes this object's state through CopyFrom.
    CFviScale copied = new CFviScale();
    copied.CopyFrom( this );
    return copied;
} //Clone()

public override Object CopyFrom( Object value )
{
    // Copying onto itself returns at once and skips redundant native calls.
    if ( ReferenceEquals( value, this ) ) return this;
    base.CopyFrom( value );
    // Throws InvalidCastException for a non-CFviScale value. The horizontal value is written
    // before the vertical one, so if the vertical one is rejected the horizontal one has already
    // changed.
    CFviScale source = ( CFviScale )value;
    MagnificationOfHorz = source.MagnificationOfHorz;
    MagnificationOfVert = source.MagnificationOfVert;
    return this;
} //CopyFrom()

[return: MarshalAs( UnmanagedType.U1 )]
public override bool Equals( Object value )
{
    // Gives false for null and for objects that are not of this instance's type or derived from
    // it.
    if ( ! GetType().IsInstanceOfType( value ) ) return false;
    Boolean equal;
    try {
	CFviScale rhs = ( CFviScale )value;
	// The magnifications are compared with exact double inequality, so 2.0 and 2.0000001 differ.
	// The base is compared only when both match, and any exception gives false.
	if ( MagnificationOfHorz != rhs.MagnificationOfHorz ) equal = false;
	else if ( MagnificationOfVert != rhs.MagnificationOfVert ) equal = false;
	else equal = base.Equals( value );
    } catch ( Exception ) {
	equal = false;
    }
    return equal;
} //Equals()

public override Int32 GetHashCode()
{
    // A constant hash keeps equal objects on equal codes whatever native state they hold.
    return 0;
}

#endregion

#region Operators

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator == ( CFviScale ope1, CFviScale ope2 )
{
    // Two nulls are equal. A null left operand against a non-null right one is unequal, and a null
    // right operand makes Equals return false.
    if ( ReferenceEquals( ope1, null ) ) return ReferenceEquals( ope2, null );
    return ope1.Equals( ope2 );
} //operator ==

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator != ( CFviScale ope1, CFviScale ope2 )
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
    // Neither magnification is held in a managed field, so saving and loading belong entirely to
    // the base.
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
	// Only CFviException is rewrapped, keeping its ErrorCode and dropping the original exception.
	// Other exceptions pass through.
	base.Execute();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviScale::Execute" );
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
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviScale::Validate" );
    }
} //Validate()

public override void Validate()
{
    try {
	base.Validate();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviScale::Validate" );
    }
} //Validate()

////////////////////////////////////////////////////////////////////////////////
// Others
////////////////////////////////////////////////////////////////////////////////

static public Int32 CheckValidity( CFviImage src )
{
    unsafe {
	// Returns the native scale check code for the source image as it is, without throwing on
	// failure.
	return FvclNative.ScaleCheckValidity( src._fvcl() );
    }
} //CheckValidity()

#endregion

#region Public properties

////////////////////////////////////////////////////////////////////////////////
// Parameters (Category: Parameter)
////////////////////////////////////////////////////////////////////////////////

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviScale.MagnificationOfHorz")]
public virtual Double MagnificationOfHorz
{
    get {
	unsafe {
	    Double _result;
	    {
		IntPtr body = Body;
		CFvScale* fvcl_this = ( CFvScale* )body.ToPointer();
		// Returns the native value directly; nothing is cached on the managed side.
		_result = FvclNative.ScaleGetMagnificationOfHorz( fvcl_this );
	    }
	    return _result;
	}
    } //get

    set {
	unsafe {
	    Boolean _result;
	    {
		IntPtr body = Body;
		Double dbl = value;
		CFvScale* fvcl_this = ( CFvScale* )body.ToPointer();
		_result = FvclNative.ScaleSetMagnificationOfHorz( fvcl_this, dbl );
	    }
	    // The native setter returning false means the value was rejected, and this becomes
	    // INVALID_PARAMETER.
	    if ( ! _result ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviScale::MagnificationOfHorz::set" );
	}
    } //set
} //MagnificationOfHorz

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviScale.MagnificationOfVert")]
public virtual Double MagnificationOfVert
{
    get {
	unsafe {
	    Double _result;
	    {
		IntPtr body = Body;
		CFvScale* fvcl_this = ( CFvScale* )body.ToPointer();
		_result = FvclNative.ScaleGetMagnificationOfVert( fvcl_this );
	    }
	    return _result;
	}
    } //get

    set {
	unsafe {
	    Boolean _result;
	    {
		IntPtr body = Body;
		Double dbl = value;
		CFvScale* fvcl_this = ( CFvScale* )body.ToPointer();
		_result = FvclNative.ScaleSetMagnificationOfVert( fvcl_this, dbl );
	    }
	    // Same rejection rule as the horizontal setter.
	    if ( ! _result ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviScale::MagnificationOfVert::set" );
	}
    } //set
} //MagnificationOfVert

#endregion

#region Internal properties

/// <summary>
/// Reinterprets Body as the native scale pointer without a null check.
/// </summary>
internal unsafe FVCL.GeoTrans.CFvScale* _fvcl()
{
    IntPtr body = Body;
    return ( FVCL.GeoTrans.CFvScale* )body.ToPointer();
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
} //CFviScale

#endregion

} //namespace FVIL.GeoTrans
