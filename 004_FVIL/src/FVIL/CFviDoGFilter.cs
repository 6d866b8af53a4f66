/*
 * Exposes a native difference-of-Gaussians filter as a one-source, one-destination filter derived
 * from CFviFilter, with Sigma1, Sigma2 and ProcMode held in the native object. Each parameter is
 * read and written through Module1 calls on the Body pointer, and a rejected value raises
 * INVALID_PARAMETER. Serialization, CopyFrom and Equals handle the three parameters after or
 * alongside the base state. Execute and Validate delegate to the base and rethrow with the base
 * error code and this class's method name.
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
public partial class CFviDoGFilter : CFviFilter
{
public const int SrcImageCount = 1;
public const int DstImageCount = 1;
internal void _Constructor()
{
ResizeSrcImages(1);
ResizeDstImages(1);
}
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviDoGFilter(IntPtr body) : base(body)
{
// Succeeded stays false if either resize throws, so the finally disposes the object before the
// exception leaves the constructor.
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
// The two sigmas and ProcMode are stored under their property names after the base data.
obj = this.Sigma1; info.AddValue("Sigma1", obj);
obj = this.Sigma2; info.AddValue("Sigma2", obj);
obj = this.ProcMode; info.AddValue("ProcMode", obj);
}
private void Reserved()
{
}
public override Object Clone()
{
CFviDoGFilter tclip = new CFviDoGFilter();
tclip.CopyFrom(this);
return tclip;
}
public override Object CopyFrom(object @object)
{
if (ReferenceEquals(@object, this))
return this;
// Base state is copied first; each of the three setters then re-checks its value natively and may
// throw INVALID_PARAMETER, leaving earlier values already copied.
base.CopyFrom(@object);
CFviDoGFilter tclip = (CFviDoGFilter)@object;
this.Sigma1 = tclip.Sigma1;
this.Sigma2 = tclip.Sigma2;
this.ProcMode = tclip.ProcMode;
return this;
}
public override Boolean Equals(object @object)
{
if (!GetType().IsInstanceOfType(@object))
return false;
CFviDoGFilter obj;
const Boolean Reference = false;
try
{
obj = (CFviDoGFilter)@object;
// Sigma1 and Sigma2 are compared exactly, so sigmas differing only by rounding count as different.
if (this.Sigma1 != obj.Sigma1)
return false;
if (this.Sigma2 != obj.Sigma2)
return false;
if (this.ProcMode != obj.ProcMode)
return false;
// The base comparison runs only after all three parameters match, and any exception in the try
// makes the result false.
if (!base.Equals(@object))
return false;
return true;
} catch (Exception) {
}
return Reference;
}
public override Int32 GetHashCode()
{
// Every instance hashes to 0, so equal filters always share a hash.
return 0;
}
public static Boolean operator ==(CFviDoGFilter ope1, CFviDoGFilter ope2)
{
if (ReferenceEquals(ope1, null))
return ReferenceEquals(ope2, null);
return ope1.Equals(ope2) ? true : false;
}
public static Boolean operator !=(CFviDoGFilter ope1, CFviDoGFilter ope2)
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
// The base error code is kept, and only the location text is replaced with this method's name.
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviDoGFilter::Execute");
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
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviDoGFilter::Validate");
}
}
public override void Validate()
{
try {
base.Validate();
} catch (CFviException ex) {
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviDoGFilter::Validate");
}
}
public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
{
// Passes the source image's native pointer to the DoG source check and returns its integer result
// unchanged.
return Module1.CheckDoGFilterSource(src._fvcl());
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviDoGFilter.Sigma1")]
public unsafe virtual double Sigma1
{
get { return Module1.GetSigma1((FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer()); }
set {
if (!Module1.SetSigma1((FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviDoGFilter::Sigma1::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviDoGFilter.Sigma2")]
public unsafe virtual double Sigma2
{
get { return Module1.GetSigma2((FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer()); }
set {
if (!Module1.SetSigma2((FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviDoGFilter::Sigma2::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviDoGFilter.ProcMode")]
public unsafe virtual ProcMode ProcMode
{
get { return (ProcMode)Module1.GetProcMode((FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer()); }
set {
// ProcMode crosses to the native side as its int value, and a false native result becomes
// INVALID_PARAMETER.
if (!Module1.SetProcMode((FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer(), (int)value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviDoGFilter::ProcMode::set");
}
}
internal unsafe FVCL.Filter.CFvDoGFilter* _fvcl() {return (FVCL.Filter.CFvDoGFilter*)this.Body.ToPointer();}
[HandleProcessCorruptedStateExceptions]
protected override void Dispose(Boolean A_0)
{
if (A_0) {
try {
}
finally
{
// The base dispose sits in a finally after an empty try, and the finalizer path calls
// base.Dispose(false) directly.
base.Dispose(true);
}
} else {
base.Dispose(false);
}
}
}
}
}
