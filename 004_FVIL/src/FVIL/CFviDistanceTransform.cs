/*
 * Wraps a native distance transform as a one-source, one-destination image parser with a single
 * Mode parameter held in the native object. Mode is read and written through Module1 calls on the
 * Body pointer. Serialization, CopyFrom and Equals all reach the parameter through that property.
 * Execute and Validate delegate to the base and rethrow failures with the base error code and this
 * class's method name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
namespace FVIL
{
namespace Filter
{
[Serializable]
public partial class CFviDistanceTransform : CFviImageParser
{
public const int SrcImageCount = 1;
public const int DstImageCount = 1;
internal void _Constructor()
{
ResizeSrcImages(1);
ResizeDstImages(1);
}
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviDistanceTransform(IntPtr body) : base(body)
{
// The flag becomes true only after both resizes, so a throw from either triggers Dispose(true) in
// the finally before the exception propagates.
bool Succeeded = false;
try
{
ResizeSrcImages(1);
ResizeDstImages(1);
Succeeded = true;
}
finally
{
if (!Succeeded)
this.Dispose(true);
}
}
[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
base.GetObjectData(info, context);
object obj;
// Only Mode is added beyond the base data, under the key "Mode".
obj = this.Mode; info.AddValue("Mode", obj);
}
private void Reserved()
{
}
public override Object Clone()
{
CFviDistanceTransform tclip = new CFviDistanceTransform();
tclip.CopyFrom(this);
return tclip;
}
public override Object CopyFrom(object @object)
{
if (ReferenceEquals(@object, this))
return this;
// Base state is copied before Mode, and Mode's setter throws INVALID_PARAMETER if the native
// object refuses the copied value.
base.CopyFrom(@object);
CFviDistanceTransform tclip = (CFviDistanceTransform)@object;
this.Mode = tclip.Mode;
return this;
}
public override Boolean Equals(object @object)
{
if (!GetType().IsInstanceOfType(@object))
return false;
const Boolean Reference = false;
try
{
// The cast is inside the try, so any exception while comparing makes the result false.
CFviDistanceTransform obj = (CFviDistanceTransform)@object;
if (this.Mode != obj.Mode)
return false;
if (!base.Equals(@object))
return false;
return true;
} catch (Exception) {
}
return Reference;
}
public override Int32 GetHashCode()
{
// All instances hash to 0, which keeps equal objects on the same hash regardless of their Mode.
return 0;
}
public static Boolean operator ==(CFviDistanceTransform ope1, CFviDistanceTransform ope2)
{
if (ReferenceEquals(ope1, null))
return ReferenceEquals(ope2, null);
return ope1.Equals(ope2) ? true : false;
}
public static Boolean operator !=(CFviDistanceTransform ope1, CFviDistanceTransform ope2)
{
return !(ope1 == ope2) ? true : false;
}
[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void SaveToBody()
{
base.SaveToBody();
}
[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void LoadFromBody()
{
base.LoadFromBody();
}
public override void Execute()
{
try {
base.Execute();
} catch (CFviException ex) {
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviDistanceTransform::Execute");
}
}
public override Boolean IsValid()
{
return base.IsValid();
}
public override void Validate(int option)
{
try {
base.Validate(option);
} catch (CFviException ex){
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviDistanceTransform::Validate");
}
}
public override void Validate()
{
try {
base.Validate();
} catch (CFviException ex) {
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviDistanceTransform::Validate");
}
}
public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
{
// Passes the source image's native pointer to the distance-transform source check and returns its
// integer result as is.
return Module1.CheckDistanceTransformSource(src._fvcl());
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviDistanceTransform.Mode")]
public unsafe virtual DistanceTransformMode Mode
{
// The native int is cast to DistanceTransformMode on read, and the setter turns a false native
// result into INVALID_PARAMETER.
get { return (DistanceTransformMode)Module1.GetMode((FVCL.Filter.CFvDistanceTransform*)this.Body.ToPointer()); }
set {
if (!Module1.SetMode((FVCL.Filter.CFvDistanceTransform*)this.Body.ToPointer(), (int)value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviDistanceTransform::Mode::set");
}
}
internal unsafe FVCL.Filter.CFvDistanceTransform* _fvcl() {return (FVCL.Filter.CFvDistanceTransform*)this.Body.ToPointer();}
[HandleProcessCorruptedStateExceptions]
protected override void Dispose(Boolean A_0)
{
if (A_0) {
try {
}
finally
{
base.Dispose(true);
}
} else {
base.Dispose(false);
}
}
}
}
}
