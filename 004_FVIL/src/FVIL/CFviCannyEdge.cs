/*
 * Exposes a native Canny edge detector as a one-source, one-destination image parser. Its
 * threshold mode, ratio and magnitude thresholds, Sigma and MinLength are stored in the native
 * object and read and written through Module1 calls on the Body pointer. Serialization, CopyFrom
 * and Equals therefore all go through these properties, and each setter throws INVALID_PARAMETER
 * when the native call rejects a value. Execute and both Validate overloads delegate to the base
 * and rethrow with the base error code and this class's method name.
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
public partial class CFviCannyEdge : CFviImageParser
{
public const int SrcImageCount = 1;
public const int DstImageCount = 1;
/// <summary>
/// Sizes the source and destination lists to one entry each; the IntPtr constructor performs the
/// same two steps inline instead of calling this.
/// </summary>
internal void _Constructor()
{
ResizeSrcImages(1);
ResizeDstImages(1);
}
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviCannyEdge(IntPtr body) : base(body)
{
// Succeeded is set only after both resizes, so a throw from either leaves it false and the finally
// disposes the partly built object before the exception propagates.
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
// Each value is added under its property name after the base data, boxed into obj so AddValue
// records its runtime type.
obj = this.ThresholdMode; info.AddValue("ThresholdMode", obj);
obj = this.RatioThresholdL; info.AddValue("RatioThresholdL", obj);
obj = this.RatioThresholdH; info.AddValue("RatioThresholdH", obj);
obj = this.MagThresholdL; info.AddValue("MagThresholdL", obj);
obj = this.MagThresholdH; info.AddValue("MagThresholdH", obj);
obj = this.Sigma; info.AddValue("Sigma", obj);
obj = this.MinLength; info.AddValue("MinLength", obj);
}
private void Reserved()
{
}
public override Object Clone()
{
CFviCannyEdge tclip = new CFviCannyEdge();
tclip.CopyFrom(this);
return tclip;
}
public override Object CopyFrom(object @object)
{
if (ReferenceEquals(@object, this))
return this;
// Base state is copied first, then each parameter is assigned through its native setter, so every
// copied value passes the native check again.
base.CopyFrom(@object);
CFviCannyEdge tclip = (CFviCannyEdge)@object;
// A value the native object refuses throws INVALID_PARAMETER partway through, leaving the
// parameters assigned before it already copied.
this.ThresholdMode = tclip.ThresholdMode;
this.RatioThresholdL = tclip.RatioThresholdL;
this.RatioThresholdH = tclip.RatioThresholdH;
this.MagThresholdL = tclip.MagThresholdL;
this.MagThresholdH = tclip.MagThresholdH;
this.Sigma = tclip.Sigma;
this.MinLength = tclip.MinLength;
return this;
}
public override Boolean Equals(object @object)
{
if (!GetType().IsInstanceOfType(@object))
return false;
CFviCannyEdge obj;
const Boolean Reference = false;
// The cast and the property reads sit in this try, so any exception makes the objects compare
// unequal instead of propagating.
try
{
obj = (CFviCannyEdge)@object;
if (this.ThresholdMode != obj.ThresholdMode)
return false;
if (this.RatioThresholdL != obj.RatioThresholdL)
return false;
// The thresholds and Sigma are doubles compared exactly with !=, so values differing only by
// rounding make the objects unequal.
if (this.RatioThresholdH != obj.RatioThresholdH)
return false;
if (this.MagThresholdL != obj.MagThresholdL)
return false;
if (this.MagThresholdH != obj.MagThresholdH)
return false;
if (this.Sigma != obj.Sigma)
return false;
if (this.MinLength != obj.MinLength)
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
return 0;
}
public static Boolean operator ==(CFviCannyEdge ope1, CFviCannyEdge ope2)
{
// A null left operand equals only a null right operand; otherwise Equals decides, and it returns
// false when the right operand is null.
if (ReferenceEquals(ope1, null))
return ReferenceEquals(ope2, null);
return ope1.Equals(ope2) ? true : false;
}
public static Boolean operator !=(CFviCannyEdge ope1, CFviCannyEdge ope2)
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
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviCannyEdge::Execute");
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
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviCannyEdge::Validate");
}
}
public override void Validate()
{
try {
base.Validate();
} catch (CFviException ex) {
throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviCannyEdge::Validate");
}
}
public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
{
// Hands the source image's native pointer to the Canny source check and returns its integer result
// unchanged.
return Module1.CheckCannyEdgeSource(src._fvcl());
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.ThresholdMode")]
public unsafe virtual CannyEdgeThresholdMode ThresholdMode
{
// The native getter returns an int that is cast straight to CannyEdgeThresholdMode; the setter
// sends the enum's int value back.
get { return (CannyEdgeThresholdMode)Module1.GetThresholdMode((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
// A false return from the native setter becomes an INVALID_PARAMETER exception naming this
// property; the same pattern holds for every parameter setter below.
if (!Module1.SetThresholdMode((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), (int)value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::ThresholdMode::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.RatioThresholdL")]
public unsafe virtual double RatioThresholdL
{
get { return Module1.GetRatioThresholdL((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
if (!Module1.SetRatioThresholdL((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::RatioThresholdL::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.RatioThresholdH")]
public unsafe virtual double RatioThresholdH
{
get { return Module1.GetRatioThresholdH((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
if (!Module1.SetRatioThresholdH((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::RatioThresholdH::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.MagThresholdL")]
public unsafe virtual double MagThresholdL
{
get { return Module1.GetMagThresholdL((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
if (!Module1.SetMagThresholdL((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::MagThresholdL::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.MagThresholdH")]
public unsafe virtual double MagThresholdH
{
get { return Module1.GetMagThresholdH((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
if (!Module1.SetMagThresholdH((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::MagThresholdH::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.Sigma")]
public unsafe virtual double Sigma
{
get { return Module1.GetSigma((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
if (!Module1.SetSigma((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::Sigma::set");
}
}
[Category("Parameter")]
[CFviDescription("P:FVIL.Filter.CFviCannyEdge.MinLength")]
public unsafe virtual uint MinLength
{
// MinLength is unsigned, so only zero or larger lengths can reach the native setter.
get { return Module1.GetMinLength((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer()); }
set {
if (!Module1.SetMinLength((FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer(), value))
throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviCannyEdge::MinLength::set");
}
}
internal unsafe FVCL.Filter.CFvCannyEdge* _fvcl() {return (FVCL.Filter.CFvCannyEdge*)this.Body.ToPointer();}
[HandleProcessCorruptedStateExceptions]
protected override void Dispose(Boolean A_0)
{
if (A_0) {
// base.Dispose(true) sits in a finally after an empty try, so both the disposing path and the
// finalizer path end in the base class.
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
