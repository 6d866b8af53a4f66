/*
 * Wraps the native shift-average binarize conversion that the base class holds through its Body
 * pointer. It sets the conversion up with one source image and one destination image, and exposes
 * five parameters as properties that read and write the native object on each call. Each setter
 * forwards to a native setter and raises a CFviException with INVALID_PARAMETER when that setter
 * returns false. Serialization, cloning, CopyFrom and Equals all go through these properties, so
 * they see whatever the native object currently holds. Execute and Validate hand the work to the
 * base conversion and rethrow its exceptions with this class named as the location.
 */
namespace FVIL.Conversion {
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using FVIL.Data;
using FVIL.Filter;

/// <include file='CFviBinarizeShiftAverage_doc.xml' path='doc/type[@name="FVIL.Conversion.CFviBinarizeShiftAverage"]/*' />
[Serializable()]
public partial class CFviBinarizeShiftAverage : CFviConversion {

/// <summary>
/// Hides the base constant and matches the single source slot that the constructors allocate.
/// </summary>
public new const int SrcImageCount = 1;
public new const int DstImageCount = 1;

/// <summary>
/// Sizes the image lists to one source and one destination. The IntPtr constructor repeats these
/// two calls inline instead of calling this method.
/// </summary>
internal unsafe void _Constructor() {
	ResizeSrcImages(1);
	ResizeDstImages(1);
}

[EditorBrowsable(  EditorBrowsableState.Advanced )] 
public CFviBinarizeShiftAverage( IntPtr body ):base( body )
{
 // Stays false until both resizes succeed. If either one throws, the finally block calls
 // base.Dispose(true), so the partly built wrapper is torn down before the exception leaves the
 // constructor.
 var call_deactivate = false;
 try {
	ResizeSrcImages(1);
	ResizeDstImages(1);
 call_deactivate = true;} finally {if (!call_deactivate) {base.Dispose(true);}}
}

[ SecurityPermission(  SecurityAction.Demand ,SerializationFormatter=true ) ]
public override void GetObjectData(  SerializationInfo info,  StreamingContext context ) {
	// Base state is written first. Each parameter is then boxed and stored under its property
	// name, so a reader must use these same five keys.
	base.GetObjectData( info, context );
	var areaHorzSize = (Object)(AreaHorzSize); info.AddValue( "AreaHorzSize", areaHorzSize );
	var areaVertSize = (Object)(AreaVertSize); info.AddValue( "AreaVertSize", areaVertSize );
	var offset = (Object)(Offset); info.AddValue( "Offset", offset );
	var borderMode = (Object)(BorderMode); info.AddValue( "BorderMode", borderMode );
	var borderValue = (Object)(BorderValue); info.AddValue( "BorderValue", borderValue );
}

public override Object Clone() {
	// The fresh instance receives this object's base state and parameters through CopyFrom, so
	// Clone and CopyFrom always copy the same set of values.
	CFviBinarizeShiftAverage copy = new CFviBinarizeShiftAverage();
	copy.CopyFrom(this);
	return copy;
}

public override Object CopyFrom(  Object @object ) {
	// Copying onto itself returns at once, so the object never reads and writes the same native
	// object in one pass.
	if( ReferenceEquals( @object, this ) ) {return this;}
	// Base state is copied before the cast below. The cast throws InvalidCastException when the
	// argument is not this type.
	base.CopyFrom( @object );
	CFviBinarizeShiftAverage source = ( CFviBinarizeShiftAverage   ) (@object);
	// Each assignment goes through a setter. A value the native object rejects raises
	// CFviException and leaves the later parameters uncopied.
	AreaHorzSize = source.AreaHorzSize;
	AreaVertSize = source.AreaVertSize;
	Offset = source.Offset;
	BorderMode = source.BorderMode;
	BorderValue = source.BorderValue;
	return this;
}

[return:MarshalAs(UnmanagedType.U1)]
public override Boolean Equals(  Object @object ) {
 // IsInstanceOfType is false for null and for objects that are neither this runtime type nor a
 // subclass of it, so both cases return false without throwing.
 if( GetType().IsInstanceOfType( @object ) == false ) {return false;}
	CFviBinarizeShiftAverage other;
	// Any exception from the cast or from a native getter is caught and reported as not equal.
	try  {
		other = ( CFviBinarizeShiftAverage   ) (@object);
		// The class's own parameters are compared first and base state last, so a parameter
		// mismatch returns before base.Equals runs.
		if( (AreaHorzSize  !=  other.AreaHorzSize) == true ) {
			return false;
		}
		if( (AreaVertSize  !=  other.AreaVertSize) == true ) {
			return false;
		}
		if( (Offset  !=  other.Offset) == true ) {
			return false;
		}
		if( (BorderMode  !=  other.BorderMode) == true ) {
			return false;
		}
		// BorderValue is a double compared with !=, so two NaN values count as different and the
		// objects compare unequal.
		if( (BorderValue  !=  other.BorderValue) == true ) {
			return false;
		}
		return base.Equals( @object );
	}catch( Exception  )  {
		return false;
	}
}

public override Int32 GetHashCode() {
	// A constant hash stays consistent with Equals however the parameters change, because equal
	// objects always share a hash code.
	return 0;
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator ==(  CFviBinarizeShiftAverage ope1,  CFviBinarizeShiftAverage ope2  ) {
	// Two null operands are equal, and a null left operand is unequal to a non-null right one. A
	// null right operand reaches Equals, which returns false.
	if( ReferenceEquals( ope1, null ) ) {return ReferenceEquals( ope2, null );}
	return ope1.Equals( ope2 );
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator !=(  CFviBinarizeShiftAverage ope1,  CFviBinarizeShiftAverage ope2  ) {
	return !( ope1 == ope2 );
}

[EditorBrowsable(  EditorBrowsableState.Advanced )] 
public override void SaveToBody() {
	base.SaveToBody();
}

[EditorBrowsable(  EditorBrowsableState.Advanced )] 
public override void LoadFromBody() {
	base.LoadFromBody();
}

public  override void Execute() {
	try {
		// A failure keeps its error code but is rethrown with this class's Execute as the location
		// text. The original exception is not attached.
		base.Execute();
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviBinarizeShiftAverage::Execute" );}

}

[return:MarshalAs(UnmanagedType.U1)]
public  override Boolean IsValid() {
	return base.IsValid();
}

public  override void Validate(  int option ) {
	try {
		// Same rewrapping as Execute: the error code is kept and the location text names this
		// class's Validate.
		base.Validate( option );
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviBinarizeShiftAverage::Validate" );}

}

public  override void Validate() {
	try {
		base.Validate();
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviBinarizeShiftAverage::Validate" );}

}


static public unsafe Int32 CheckValidity(  CFviImage src ) {
	// Static check of a candidate source image on its own, returning the native routine's Int32
	// code without needing an instance of this class.
	return Module1.CheckBinarizeShiftAverageSource( src._fvcl() );
}
[CFviDescription( "P:FVIL.Conversion.CFviBinarizeShiftAverage.AreaHorzSize" )]
[Category("Parameter")]
virtual public unsafe int AreaHorzSize {
get {
	IntPtr body = Body;
	// Reads from the native object on every access, so the value always reflects the last
	// successful set.
	return Module1.GetAreaHorzSize( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() ) );
}
set {
	IntPtr body = Body;
	// A false return from the native setter means the value was refused. It is raised as
	// INVALID_PARAMETER, naming this property's setter.
	if(	Module1.SetAreaHorzSize( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() )  ,value	) == false  ) {
		throw new CFviException(  FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeShiftAverage::AreaHorzSize::set"  );
	}
}
}

[CFviDescription( "P:FVIL.Conversion.CFviBinarizeShiftAverage.AreaVertSize" )]
[Category("Parameter")]
virtual public unsafe int AreaVertSize {
get {
	IntPtr body = Body;
	return Module1.GetAreaVertSize( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() ) );
}
set {
	IntPtr body = Body;
	if(	Module1.SetAreaVertSize( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() )  ,value	) == false  ) {
		throw new CFviException(  FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeShiftAverage::AreaVertSize::set"  );
	}
}
}

[CFviDescription( "P:FVIL.Conversion.CFviBinarizeShiftAverage.Offset" )]
[Category("Parameter")]
virtual public unsafe int Offset {
get {
	IntPtr body = Body;
	return Module1.GetOffset( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() ) );
}
set {
	IntPtr body = Body;
	if(	Module1.SetOffset( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() )  ,value	) == false  ) {
		throw new CFviException(  FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeShiftAverage::Offset::set"  );
	}
}
}

[CFviDescription( "P:FVIL.Conversion.CFviBinarizeShiftAverage.BorderMode" )]
[Category("Parameter")]
virtual public unsafe BorderMode BorderMode {
get {
	IntPtr body = Body;
	// The native Int32 is cast to the enum without a range check, so a value with no name comes
	// back as an undefined BorderMode.
	return (BorderMode)Module1.GetBorderMode( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() ) );
}
set {
	IntPtr body = Body;
	// The enum is passed to the native setter as its underlying Int32, and a refusal raises
	// INVALID_PARAMETER as with the other parameters.
	if(	Module1.SetBorderMode( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() )  ,(Int32)(value)	) == false  ) {
		throw new CFviException(  FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeShiftAverage::BorderMode::set"  );
	}
}
}

[CFviDescription( "P:FVIL.Conversion.CFviBinarizeShiftAverage.BorderValue" )]
[Category("Parameter")]
virtual public unsafe double BorderValue {
get {
	IntPtr body = Body;
	return Module1.GetBorderValue( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() ) );
}
set {
	IntPtr body = Body;
	if(	Module1.SetBorderValue( (FVCL.Conversion.CFvBinarizeShiftAverage*)( body.ToPointer() )  ,value	) == false  ) {
		throw new CFviException(  FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeShiftAverage::BorderValue::set"  );
	}
}
}

internal unsafe FVCL.Conversion.CFvBinarizeShiftAverage* _fvcl() {
	IntPtr body = Body;
	// Reinterprets Body as the native object pointer. The result is only meaningful while that
	// body is alive.
	return (FVCL.Conversion.CFvBinarizeShiftAverage*)(body.ToPointer());
}

[HandleProcessCorruptedStateExceptions]
protected override void Dispose(  [MarshalAs(UnmanagedType.U1)] Boolean disposing ) {
 // The class has nothing of its own to release, so both paths pass the flag through to the base.
 // The true path does so from a finally block.
 if( disposing ) {
 try {
 } finally {
	base.Dispose( true );
 }
 } else {
 base.Dispose( false );
 }
 }
}
}
