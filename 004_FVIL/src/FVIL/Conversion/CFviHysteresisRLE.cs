/*
 * Wraps the native CFvHysteresisRLE conversion, set up with one source image and one destination
 * image, and carries three parameters, High, Low and NoiseEdge, through serialization, copying and
 * equality. Construction goes through _Constructor. If that fails, the native body is freed and
 * the base is disposed before the exception leaves. CopyFrom casts before touching base state, so
 * an argument of the wrong type changes nothing. Execute keeps the base error code, while both
 * Validate overloads report any base failure as INVALID_OBJECT.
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

/// <include file='CFviHysteresisRLE_doc.xml' path='doc/type[@name="FVIL.Conversion.CFviHysteresisRLE"]/*' />
[Serializable()]
public partial class CFviHysteresisRLE : CFviConversion {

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
/// Reinterprets Body as the native object pointer, which is valid only while that body is alive.
/// </summary>
internal unsafe FVCL.Conversion.CFvHysteresisRLE* _fvcl() {
	IntPtr body = Body;
	return (FVCL.Conversion.CFvHysteresisRLE*)(body.ToPointer());
}

[EditorBrowsable(  EditorBrowsableState.Advanced )] 
public CFviHysteresisRLE( IntPtr body ):base( body )
{
 // Two layers run on failure: the inner catch frees the body and rethrows, then the finally block
 // sees the flag still false and calls base.Dispose(true).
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
	// Stored after base state under each property's name, so a reader must use the keys High, Low
	// and NoiseEdge.
	var high = (Object)(High); info.AddValue( "High", high );
	var low = (Object)(Low); info.AddValue( "Low", low );
	var noiseEdge = (Object)(NoiseEdge); info.AddValue( "NoiseEdge", noiseEdge );
}

public override Object Clone() {
	// Clone builds a fresh instance and fills it through CopyFrom, so both copy the same values.
	CFviHysteresisRLE copy = new CFviHysteresisRLE();
	copy.CopyFrom(this);
	return copy;
}

public override Object CopyFrom(  Object @object ) {
	if( ReferenceEquals( @object, this ) ) {return this;}
	// The cast comes before base.CopyFrom, so an argument of another type throws
	// InvalidCastException with this object untouched.
	CFviHysteresisRLE source = ( CFviHysteresisRLE   ) (@object);
	base.CopyFrom( source );
	// Assigned through the setters in this order. A failure partway leaves the earlier values
	// copied and the later ones unchanged.
	High = source.High;
	Low = source.Low;
	NoiseEdge = source.NoiseEdge;
	return this;
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator ==(  CFviHysteresisRLE ope1,  CFviHysteresisRLE ope2  ) {
	// Two nulls are equal. A null right operand reaches Equals, which returns false.
	if( ReferenceEquals( ope1, null ) ) {return ReferenceEquals( ope2, null );}
	return ope1.Equals( ope2 );
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator !=(  CFviHysteresisRLE ope1,  CFviHysteresisRLE ope2  ) {
	return !( ope1 == ope2 );
}
[return:MarshalAs(UnmanagedType.U1)]
public override Boolean Equals(  Object @object ) {
 // Null and objects that are neither this runtime type nor a subclass of it return false here
 // without throwing.
 if( GetType().IsInstanceOfType( @object ) == false ) {return false;}
	CFviHysteresisRLE other;
	// Any exception while casting or reading a parameter is caught and treated as not equal.
	try  {
		other = ( CFviHysteresisRLE   ) (@object);
		if( (High  !=  other.High) == true ) {
			return false;
		}
		if( (Low  !=  other.Low) == true ) {
			return false;
		}
		if( (NoiseEdge  !=  other.NoiseEdge) == true ) {
			return false;
		}
		return base.Equals( @object );
	}catch( Exception  )  {
		return false;
	}
}

public override Int32 GetHashCode() {
	// A constant hash stays consistent with Equals, because equal objects always share it.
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
		// Keeps the base error code and replaces the location text with this class's Execute.
		base.Execute();
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviHysteresisRLE::Execute" );}

}

[return:MarshalAs(UnmanagedType.U1)]
public  override Boolean IsValid() {
	return base.IsValid();
}

public  override void Validate(  int option ) {
	try {
		// Any base validation failure is replaced by INVALID_OBJECT, so callers do not see the
		// original error code.
		base.Validate( option );
	}catch( CFviException  )  {throw new CFviException( FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Conversion::CFviHysteresisRLE::Validate" );}

}

public  override void Validate() {
	try {
		base.Validate();
	}catch( CFviException  )  {throw new CFviException( FVIL.ErrorCode.INVALID_OBJECT, "FVIL::Conversion::CFviHysteresisRLE::Validate" );}

}


static public unsafe Int32 CheckValidity(  CFviImage src ) {
	// Reads src.Body directly and casts it to the native image pointer. A null src throws
	// NullReferenceException here.
	IntPtr body = src.Body;
	return Module1.CheckHysteresisRLESource( (FVCL.Data.CFvImage*)( body.ToPointer() ) );
}

[HandleProcessCorruptedStateExceptions]
protected override void Dispose(  [MarshalAs(UnmanagedType.U1)] Boolean disposing ) {
 // Nothing of its own to release. Both paths pass the flag through to the base.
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
