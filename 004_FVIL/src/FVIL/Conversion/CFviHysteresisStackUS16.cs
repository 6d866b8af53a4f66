/*
 * Wraps the native CFvHysteresisStackUS16 conversion, set up with one source image and one
 * destination image, and carries two parameters, High and Low, through serialization, copying and
 * equality. Construction runs _Constructor. If that throws, the native body is freed and the base
 * is disposed before the exception propagates. CopyFrom casts before copying base state, so an
 * argument of the wrong type leaves this object unchanged. Execute keeps the base error code,
 * while Validate reports any base failure as INVALID_OBJECT.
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

/// <include file='CFviHysteresisStackUS16_doc.xml' path='doc/type[@name="FVIL.Conversion.CFviHysteresisStackUS16"]/*' />
[Serializable()]
public partial class CFviHysteresisStackUS16 : CFviConversion {

/// <summary>
/// Hides the base constant and matches the single source slot allocated in _Constructor.
/// </summary>
public new const int SrcImageCount = 1;
public new const int DstImageCount = 1;

/// <summary>
/// Called from the IntPtr constructor to size the image lists to one source and one destination.
/// </summary>
internal unsafe void _Constructor() {
	ResizeSrcImages(1);
	ResizeDstImages(1);
}

/// <summary>
/// Reinterprets Body as the native object pointer, which is valid only while that body lives.
/// </summary>
internal unsafe FVCL.Conversion.CFvHysteresisStackUS16* _fvcl() {
	IntPtr body = Body;
	return (FVCL.Conversion.CFvHysteresisStackUS16*)(body.ToPointer());
}

[EditorBrowsable(  EditorBrowsableState.Advanced )] 
public CFviHysteresisStackUS16( IntPtr body ):base( body )
{
 // On failure the inner catch frees the body and rethrows, and the finally block then calls
 // base.Dispose(true) because the flag was never set.
 var call_deactivate = false;
 try {
try {
	_Constructor();
 } catch( Exception  ex) {
 _free_body();
 throw ex;
}
 call_deactivate = true;} finally {if (!call_deactivate) {base.Dispose(true);}}
}

[ SecurityPermission(  SecurityAction.Demand ,SerializationFormatter=true ) ]
public override void GetObjectData(  SerializationInfo info,  StreamingContext context ) {
	base.GetObjectData( info, context );
	// Written after base state under the keys High and Low, which a reader must match.
	var high = (Object)(High); info.AddValue( "High", high );
	var low = (Object)(Low); info.AddValue( "Low", low );
}

public override Object Clone() {
	// Clone fills a fresh instance through CopyFrom, so both copy the same values.
	CFviHysteresisStackUS16 copy = new CFviHysteresisStackUS16();
	copy.CopyFrom(this);
	return copy;
}

public override Object CopyFrom(  Object @object ) {
	if( ReferenceEquals( @object, this ) ) {return this;}
	// The cast runs first, so an argument of another type throws InvalidCastException before any
	// base state is copied.
	CFviHysteresisStackUS16 source = ( CFviHysteresisStackUS16   ) (@object);
	base.CopyFrom( source );
	// High is set before Low. If the Low setter throws, High has already been copied.
	High = source.High;
	Low = source.Low;
	return this;
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator ==(  CFviHysteresisStackUS16 ope1,  CFviHysteresisStackUS16 ope2  ) {
	// Two nulls are equal. A null right operand reaches Equals, which returns false.
	if( ReferenceEquals( ope1, null ) ) {return ReferenceEquals( ope2, null );}
	return ope1.Equals( ope2 );
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator !=(  CFviHysteresisStackUS16 ope1,  CFviHysteresisStackUS16 ope2  ) {
	return !( ope1 == ope2 );
}
[return:MarshalAs(UnmanagedType.U1)]
public override Boolean Equals(  Object @object ) {
 // Null and objects that are neither this runtime type nor a subclass of it return false without
 // throwing.
 if( GetType().IsInstanceOfType( @object ) == false ) {return false;}
	CFviHysteresisStackUS16 other;
	// Exceptions from the cast or from reading a parameter are caught and reported as not equal.
	try  {
		other = ( CFviHysteresisStackUS16   ) (@object);
		if( (High  !=  other.High) == true ) {
			return false;
		}
		if( (Low  !=  other.Low) == true ) {
			return false;
		}
		return base.Equals( @object );
	}catch( Exception  )  {
		return false;
	}
}

public override Int32 GetHashCode() {
	// A constant hash is always consistent with Equals, because equal objects share it.
	return 0;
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
		// Keeps the base error code and names this class's Execute as the location.
		base.Execute();
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviHysteresisStackUS16::Execute" );}

}

[return:MarshalAs(UnmanagedType.U1)]
public  override Boolean IsValid() {
	return base.IsValid();
}

public  override void Validate(  int option ) {
	try {
		// Any base failure becomes INVALID_OBJECT, and the original error code is dropped.
		base.Validate( option );
	}catch( CFviException  )  {throw new CFviException( FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Conversion::CFviHysteresisStackUS16::Validate" );}

}

public  override void Validate() {
	try {
		base.Validate();
	}catch( CFviException  )  {throw new CFviException( FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Conversion::CFviHysteresisStackUS16::Validate" );}

}


static public unsafe Int32 CheckValidity(  CFviImage src ) {
	// Casts src.Body to the native image pointer directly. A null src throws
	// NullReferenceException here.
	IntPtr body = src.Body;
	return Module1.CheckHysteresisStackUS16Source( (FVCL.Data.CFvImage*)( body.ToPointer() ) );
}

[HandleProcessCorruptedStateExceptions]
protected override void Dispose(  [MarshalAs(UnmanagedType.U1)] Boolean disposing ) {
 // Nothing of its own to release. Both paths pass the flag to the base.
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
