/*
 * Wraps the native combine conversion, which takes sixteen source images and one destination image
 * and adds no parameters to the base conversion. Serialization, cloning, CopyFrom and Equals all
 * defer to the base class, so two instances compare by base state only. The deserializing
 * constructor creates a fresh native object and passes it through the IntPtr constructor, which
 * sizes the image lists, and only then restores base state from the stream. Execute and Validate
 * rethrow base exceptions with this class named as the location.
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

/// <include file='CFviCombine_doc.xml' path='doc/type[@name="FVIL.Conversion.CFviCombine"]/*' />
[Serializable()]
public partial class CFviCombine : CFviConversion {

/// <summary>
/// Sixteen source slots, matching the ResizeSrcImages(16) calls in the constructors.
/// </summary>
public new const int SrcImageCount = 16;
public new const int DstImageCount = 1;

internal unsafe void _Constructor() {
	ResizeSrcImages(16);
	ResizeDstImages(1);
}

[EditorBrowsable(  EditorBrowsableState.Advanced )] 
public CFviCombine( IntPtr body ):base( body )
{
 // Stays false until both resizes finish. Otherwise the finally block disposes the base before the
 // exception leaves.
 var call_deactivate = false;
 try {
	ResizeSrcImages(16);
	ResizeDstImages(1);
 call_deactivate = true;} finally {if (!call_deactivate) {base.Dispose(true);}}
}

/// <summary>
/// Creates a new native CFvCombine and chains to the IntPtr constructor, so the sixteen source
/// slots exist before _Deserialize reads into the object.
/// </summary>
[EditorBrowsable( EditorBrowsableState.Advanced )] 
protected CFviCombine( SerializationInfo info, StreamingContext context )
	:this( FVCL.Conversion.Conversions.Create<FVCL.Conversion.CFvCombine>() )
{
 // If _Deserialize throws, the virtual Dispose(true) tears the half-restored object down before
 // the exception escapes.
 var call_deactivate = false;
 try {
	_Deserialize( info, context );
 call_deactivate = true;} finally {if (!call_deactivate) {Dispose(true);}}
}

[EditorBrowsable( EditorBrowsableState.Advanced )] 
protected override void _Deserialize( SerializationInfo info, StreamingContext context ) {
	// Only base state is read back, which matches GetObjectData writing no keys of its own.
	base._Deserialize( info, context );
}

[ SecurityPermission(  SecurityAction.Demand ,SerializationFormatter=true ) ]
public override void GetObjectData(  SerializationInfo info,  StreamingContext context ) {
	base.GetObjectData( info, context );
}

public override Object Clone() {
	// Clone builds a fresh instance and fills it through CopyFrom, which here carries base state
	// only.
	CFviCombine copy = new CFviCombine();
	copy.CopyFrom(this);
	return copy;
}

public override Object CopyFrom(  Object @object ) {
	if( ReferenceEquals( @object, this ) ) {return this;}
	base.CopyFrom( @object );
	// The cast throws InvalidCastException for an argument of another type, after base state has
	// already been copied. No class-specific values follow it.
	CFviCombine source = ( CFviCombine   ) (@object);
	return this;
}

[return:MarshalAs(UnmanagedType.U1)]
public override Boolean Equals(  Object @object ) {
 // A null argument or one of an unrelated type fails this check and returns false without
 // throwing.
 if( GetType().IsInstanceOfType( @object ) == false ) {return false;}
	CFviCombine other;
	try  {
		other = ( CFviCombine   ) (@object);
		// With no parameters of its own, equality rests entirely on base state once the cast
		// succeeds.
		return base.Equals( @object );
	}catch( Exception  )  {
		return false;
	}
}

public override Int32 GetHashCode() {
	// A constant hash is always consistent with Equals, because equal objects share it.
	return 0;
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator ==(  CFviCombine ope1,  CFviCombine ope2  ) {
	// Two nulls are equal. A null right operand reaches Equals, which returns false.
	if( ReferenceEquals( ope1, null ) ) {return ReferenceEquals( ope2, null );}
	return ope1.Equals( ope2 );
}

[return:MarshalAs(UnmanagedType.U1)]
static public Boolean operator !=(  CFviCombine ope1,  CFviCombine ope2  ) {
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
		// Keeps the base error code and replaces the location text with this class's Execute.
		base.Execute();
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviCombine::Execute" );}

}

[return:MarshalAs(UnmanagedType.U1)]
public  override Boolean IsValid() {
	return base.IsValid();
}

public  override void Validate(  int option ) {
	try {
		// Keeps the base error code and names this class's Validate as the location.
		base.Validate( option );
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviCombine::Validate" );}

}

public  override void Validate() {
	try {
		base.Validate();
	}catch( CFviException ex )  {throw new CFviException( ex.ErrorCode, "FVIL::Conversion::CFviCombine::Validate" );}

}


static public unsafe Int32 CheckValidity(  CFviImage src ) {
	// Static check of one source image through the native routine, returning its Int32 code
	// without an instance.
	return Module1.CheckCombineSource( src._fvcl() );
}
internal unsafe FVCL.Conversion.CFvCombine* _fvcl() {
	IntPtr body = Body;
	// Reinterprets Body as the native combine pointer, which is valid only while the body lives.
	return (FVCL.Conversion.CFvCombine*)(body.ToPointer());
}

[HandleProcessCorruptedStateExceptions]
protected override void Dispose(  [MarshalAs(UnmanagedType.U1)] Boolean disposing ) {
 // Nothing of its own to free. Both paths forward the flag to the base.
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
