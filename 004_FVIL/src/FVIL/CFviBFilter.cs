/*
 * Wraps a native filter object, reached through the base class's Body pointer, as a one-source,
 * one-destination image operation. Its Color, Xdot, Ydot and Direct parameters are serialized,
 * copied and compared along with the base state. Execute and Validate delegate to the base class
 * and rethrow its failures labelled with this class's method names.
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
public partial class CFviBFilter : CFviImageParser
{
public const int SrcImageCount = 1;
public const int DstImageCount = 1;
internal void _Constructor()
{
ResizeSrcImages(1);
ResizeDstImages(1);
}
/// <summary>
/// Reinterprets Body as the native filter type; the pointer is only meaningful while the body it
/// refers to is alive.
/// </summary>
internal unsafe FVCL.Filter.CFvBFilter* _fvcl() {return (FVCL.Filter.CFvBFilter*)this.Body.ToPointer();}
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviBFilter(IntPtr body) : base(body)
{
// If _Constructor throws, the inner catch frees the body and rethrows, and because the flag is
// still false the finally also runs Dispose(true) before the exception leaves.
bool Succeeded = false;
try
{
try {
this._Constructor();
} catch (Exception ex) {
this._free_body();
throw ex;
}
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
obj = this.Color; info.AddValue("Color", obj);
obj = this.Xdot; info.AddValue("Xdot", obj);
obj = this.Ydot; info.AddValue("Ydot", obj);
obj = this.Direct; info.AddValue("Direct", obj);
}
private void Reserved()
{
}
public override Object Clone()
{
CFviBFilter tclip = new CFviBFilter();
tclip.CopyFrom(this);
return tclip;
}
public override Object CopyFrom(object @object)
{
// Copying onto itself returns at once, so no value is read from an object that is being
// overwritten.
if (ReferenceEquals(@object, this))
return this;
CFviBFilter tclip = (CFviBFilter)@object;
base.CopyFrom(tclip);
this.Color = tclip.Color;
this.Xdot = tclip.Xdot;
this.Ydot = tclip.Ydot;
this.Direct = tclip.Direct;
return this;
}
public static Boolean operator ==(CFviBFilter ope1, CFviBFilter ope2)
{
if (ReferenceEquals(ope1, null))
return ReferenceEquals(ope2, null);
return ope1.Equals(ope2) ? true : false;
}
public static Boolean operator !=(CFviBFilter ope1, CFviBFilter ope2)
{
return !(ope1 == ope2) ? true : false;
}
public override Boolean Equals(object @object)
{
// IsInstanceOfType is false for null and for objects that are neither this type nor a subclass of
// it, so those compare unequal before any cast.
if (!GetType().IsInstanceOfType(@object))
return false;
CFviBFilter obj;
const Boolean Reference = false;
try
{
obj = (CFviBFilter)@object;
if (this.Color != obj.Color)
return false;
if (this.Xdot != obj.Xdot)
return false;
if (this.Ydot != obj.Ydot)
return false;
if (this.Direct != obj.Direct)
return false;
if (!base.Equals(obj))
return false;
return true;
} catch (Exception) {
}
return Reference;
}
public override Int32 GetHashCode()
{
// Every instance hashes to 0, so objects that compare equal always share a hash even though Equals
// depends on settable parameters.
return 0;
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
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviBFilter::Execute");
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
// Any base failure surfaces as NOT_SUPPORTED, and the base error code is dropped, whereas Execute
// keeps it.
throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviBFilter::Validate");
}
}
public override void Validate()
{
try {
base.Validate();
} catch (CFviException ex) {
throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviBFilter::Validate");
}
}
public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
{
return Module1.CheckBFilterSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
}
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
