/*
 * Wraps a native translation transform reached through Body with four parameters: horizontal
 * shift, vertical shift, a clear-background flag and a sampling mode. Each getter reads the native
 * object on every access and each setter writes to it. Serialization, CopyFrom and Equals go
 * through these properties in a fixed order, so a value rejected partway through CopyFrom leaves
 * the earlier ones already written. Unlike the rotation and scaling wrappers, it derives from
 * CFviGeoTrans directly. Its Execute and Validate rethrow base CFviException errors under this
 * class's location string.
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
#region CFviShift

[Serializable]
public partial class CFviShift : CFviGeoTrans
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
/// the exception keeps propagating.
/// </summary>
[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
public CFviShift( IntPtr body )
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
    Double shiftX = ShiftX;
    // Boxing the doubles and the flag selects the object overload of AddValue. SamplingMode needs
    // no cast because AddValue has no enum overload.
    info.AddValue( "ShiftX", (Object)shiftX );
    Double shiftY = ShiftY;
    info.AddValue( "ShiftY", (Object)shiftY );
    Boolean clearBackMode = ClearBackMode;
    info.AddValue( "ClearBackMode", (Object)clearBackMode );
    SamplingMode samplingMode = SamplingMode;
    info.AddValue( "SamplingMode", samplingMode );
} //GetObjectData()

#endregion

#region Methods of System.Object



public override Object Clone()
{
    // The new instance gets this object's state through CopyFrom.
    CFviShift copied = new CFviShift();
    copied.CopyFrom( this );
    return copied;
} //Clone()

public override Object CopyFrom( Object value )
{
    // Copying onto itself returns at once and skips redundant native calls.
    if ( ReferenceEquals( value, this ) ) return this;
    base.CopyFrom( value );
    // Throws InvalidCastException for a non-CFviShift value. The four parameters are then copied
    // in order through the setters, and each setter can throw INVALID_PARAMETER after the earlier
    // ones are already set.
    CFviShift source = ( CFviShift )value;
    ShiftX = source.ShiftX;
    ShiftY = source.ShiftY;
    ClearBackMode = source.ClearBackMode;
    SamplingMode = source.SamplingMode;
    return this;
} //CopyFrom()

[return: MarshalAs( UnmanagedType.U1 )]
public override bool Equals( Object value )
{
    // Gives false for null and for objects not of this instance's type or derived from it.
    if ( ! GetType().IsInstanceOfType( value ) ) return false;
    Boolean equal;
    try {
	CFviShift rhs = ( CFviShift )value;
	// Each parameter is compared in turn, with doubles compared exactly. The base is consulted
	// only when all four match, and any exception while reading them gives false.
	if ( ShiftX != rhs.ShiftX ) equal = false;
	else if ( ShiftY != rhs.ShiftY ) equal = false;
	else if ( ClearBackMode != rhs.ClearBackMode ) equal = false;
	else if ( SamplingMode != rhs.SamplingMode ) equal = false;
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
static public Boolean operator == ( CFviShift ope1, CFviShift ope2 )
{
    // Two nulls are equal. A null left operand never equals a non-null right one, and a null right
    // operand makes Equals return false.
    if ( ReferenceEquals( ope1, null ) ) return ReferenceEquals( ope2, null );
    return ope1.Equals( ope2 );
} //operator ==

[return: MarshalAs( UnmanagedType.U1 )]
static public Boolean operator != ( CFviShift ope1, CFviShift ope2 )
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
    // None of the four parameters lives in a managed field, so saving and loading are left to the
    // base.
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
    // Only CFviException is rewrapped, keeping its ErrorCode and this method's location but not
    // the original exception. Other exceptions pass through.
    try {
	base.Execute();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviShift::Execute" );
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
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviShift::Validate" );
    }
} //Validate()

public override void Validate()
{
    try {
	base.Validate();
    } catch ( CFviException ex ) {
	throw new CFviException( ex.ErrorCode, "FVIL::GeoTrans::CFviShift::Validate" );
    }
} //Validate()

////////////////////////////////////////////////////////////////////////////////
// Others
////////////////////////////////////////////////////////////////////////////////

static public Int32 CheckValidity( CFviImage src )
{
    unsafe {
	// Returns the native shift check code for the source image as it is, without throwing on
	// failure.
	return FvclNative.ShiftCheckValidity( src._fvcl() );
    }
} //CheckValidity()

#endregion

#region Public properties

////////////////////////////////////////////////////////////////////////////////
// Parameters (Category: Parameter)
////////////////////////////////////////////////////////////////////////////////

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviShift.ShiftX")]
public virtual Double ShiftX
{
    get {
	unsafe {
	    Double _result;
	    {
		IntPtr body = Body;
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		// Reads the native value on each call; nothing is cached.
		_result = FvclNative.ShiftGetShiftX( fvcl_this );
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
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		_result = FvclNative.ShiftSetShiftX( fvcl_this, dbl );
	    }
	    // A false return from the native setter means the value was rejected and becomes
	    // INVALID_PARAMETER.
	    if ( ! _result ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviShift::ShiftX::set" );
	}
    } //set
} //ShiftX

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviShift.ShiftY")]
public virtual Double ShiftY
{
    get {
	unsafe {
	    Double _result;
	    {
		IntPtr body = Body;
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		_result = FvclNative.ShiftGetShiftY( fvcl_this );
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
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		_result = FvclNative.ShiftSetShiftY( fvcl_this, dbl );
	    }
	    // Same rejection rule as ShiftX.
	    if ( ! _result ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviShift::ShiftY::set" );
	}
    } //set
} //ShiftY

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviShift.ClearBackMode")]
public virtual Boolean ClearBackMode
{
    [return: MarshalAs( UnmanagedType.U1 )]
    get {
	unsafe {
	    Boolean _result;
	    {
		IntPtr body = Body;
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		_result = FvclNative.ShiftGetClearBackMode( fvcl_this );
	    }
	    return _result;
	}
    } //get

    [param: MarshalAs( UnmanagedType.U1 )]
    set {
	unsafe {
	    Boolean _result;
	    {
		IntPtr body = Body;
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		// The managed bool goes straight to the native setter, and a false return becomes
		// INVALID_PARAMETER.
		_result = FvclNative.ShiftSetClearBackMode( fvcl_this, value );
	    }
	    if ( ! _result ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviShift::ClearBackMode::set" );
	}
    } //set
} //ClearBackMode

[CategoryAttribute("Parameter")]
[CFviDescriptionAttribute("P:FVIL.GeoTrans.CFviShift.SamplingMode")]
public virtual SamplingMode SamplingMode
{
    get {
	unsafe {
	    SamplingMode _result;
	    {
		IntPtr body = Body;
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		// The native Int32 is cast to SamplingMode without a range check, so a code with no
		// matching member comes back as that bare number.
		_result = ( SamplingMode )FvclNative.ShiftGetSamplingMode( fvcl_this );
	    }
	    return _result;
	}
    } //get

    set {
	unsafe {
	    Boolean _result;
	    {
		IntPtr body = Body;
		// Any Int32 reaches the native setter, including one from an undefined cast such as
		// (SamplingMode)99, and the native setter alone decides whether to accept it.
		Int32 _int = ( Int32 )value;
		CFvShift* fvcl_this = ( CFvShift* )body.ToPointer();
		_result = FvclNative.ShiftSetSamplingMode( fvcl_this, _int );
	    }
	    if ( ! _result ) throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GeoTrans::CFviShift::SamplingMode::set" );
	}
    } //set
} //SamplingMode

#endregion

#region Internal properties

/// <summary>
/// Reinterprets Body as the native shift pointer without a null check.
/// </summary>
internal unsafe FVCL.GeoTrans.CFvShift* _fvcl()
{
    IntPtr body = Body;
    return ( FVCL.GeoTrans.CFvShift* )body.ToPointer();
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
    // With true, base.Dispose runs in the finally of an empty try so a thread abort cannot cut it
    // short on .NET Framework. The false path calls the base directly.
    if ( A_0 ) try { } finally { base.Dispose( true ); }
    else base.Dispose( false );
} //Dispose()

#endregion
} //CFviShift

#endregion

} //namespace FVIL.GeoTrans
