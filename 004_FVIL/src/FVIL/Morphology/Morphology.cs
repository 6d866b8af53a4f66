/*
 * Wraps six native morphology operations as managed classes derived from CFviMorphology: closing,
 * dilation, erosion, hit-or-miss, opening and thickening. Each class reaches its native object
 * through the Body pointer. Each IntPtr constructor hands a native body to the base and then sizes
 * the source and destination image lists to one each; if that sizing fails, the base is disposed
 * before the exception leaves. Execute and Validate forward to the base and rethrow a
 * CFviException tagged with the class's own location text. Hit-or-miss and thickening also carry
 * Constrain through copy, equality and serialization, and set up two structure elements together
 * at construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Morphology {
[Serializable]
public partial class CFviClosing : CFviMorphology {
    /// <summary>
    /// Fixed list sizes used by both _Constructor and the IntPtr constructor: one source image in,
    /// one destination image out.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;

#region Function members
#region _Constructor

    /// <summary>
    /// Sizes the image lists to the counts above; these are the same two steps the IntPtr
    /// constructor runs inline.
    /// </summary>
    internal void _Constructor() {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
    }

#endregion
#region Constructor

/// <summary>
/// Wraps an existing native body. _constructor_ turns true only after both resizes return. If
/// either resize throws, the finally disposes the base, so the half-built wrapper gives up its body
/// before the exception propagates. On success the finally does nothing.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviClosing(IntPtr body) : base(body) {
    bool _constructor_ = false;
    try {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
        _constructor_ = true;
    }
    finally {
        if (!_constructor_) {
            base.Dispose(true);
        }
    }
}

#endregion
#region Serialization

/// <summary>
/// Closing adds no serialized state of its own, so restoring is left wholly to the base;
/// GetObjectData below mirrors this.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
    base._Deserialize(info, context);
}

/// <summary>
/// Writes only what the base writes; the attribute demands serialization-formatter permission from
/// callers.
/// </summary>
[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
}

#endregion
#region CFviObject

    /// <summary>
    /// Creates a fresh closing through the parameterless constructor and copies this one's state
    /// into it, so Clone yields exactly what CopyFrom copies.
    /// </summary>
    public override object Clone() {
        Object obj = new CFviClosing();
        ((CFviClosing)obj).CopyFrom(this);
        return obj;
    }

    /// <summary>
    /// Copying from itself returns at once without touching state. obj must be a CFviClosing: the
    /// cast runs after base.CopyFrom, so a wrong type throws InvalidCastException with the base
    /// part already copied. Returns this for chaining.
    /// </summary>
    public override object CopyFrom(object obj) {
        if (object.ReferenceEquals(obj, this)) {
            return this;
        }
        base.CopyFrom(obj);
        CFviClosing _obj = (CFviClosing)obj;
        return this;
    }

    /// <summary>
    /// IsInstanceOfType is false for null and for unrelated types, so those give false without a
    /// cast; a type derived from this one passes. Any exception inside the try, from the cast or
    /// base.Equals, is swallowed and reported as not equal.
    /// </summary>
    public override bool Equals(object obj) {
        if (!this.GetType().IsInstanceOfType(obj)) {
            return false;
        }
        try {
            CFviClosing _obj = (CFviClosing)obj;
            return (base.Equals(obj));
        }
        catch (Exception) {}
        return false;
    }

    /// <summary>
    /// A constant hash stays consistent with Equals whatever state the base compares, since equal
    /// objects then always share a hash.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// Two null references are equal, while a null left side against a non-null right is not.
    /// Otherwise Equals decides, and it returns false for a null right side.
    /// </summary>
    public static bool operator ==(CFviClosing ope1, CFviClosing ope2)
    {
        if (object.ReferenceEquals(ope1, null)) {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(CFviClosing ope1, CFviClosing ope2)
    {
        return (!(ope1 == ope2));
    }

    /// <summary>
    /// Closing has no fields of its own to push to or pull from the native body, so both transfers
    /// belong to the base alone.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody() {
        base.SaveToBody();
    }


    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody() {
        base.LoadFromBody();
    }

    /// <summary>
    /// Only CFviException is caught. It is rethrown with the same ErrorCode but this class's
    /// location text, and the old exception is not kept. Other exception types pass up unchanged.
    /// </summary>
    public override void Execute() {
        try {
             base.Execute();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviClosing::Execute");
        }
    }

    /// <summary>
    /// Closing adds no checks; validity is whatever the base reports.
    /// </summary>
    public override bool IsValid() {
        return base.IsValid();
    }

    /// <summary>
    /// Same rethrow pattern as Execute. Both Validate overloads use one location string, so the
    /// message does not tell which overload failed.
    /// </summary>
    public override void Validate(int option) {
        try {
            base.Validate(option);
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviClosing::Validate");
        }
    }

    public override void Validate() {
        try {
            base.Validate();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviClosing::Validate");
        }
    }

#endregion
#region PropertyValidityCheck

    /// <summary>
    /// Static check that needs no instance. It passes the source image's native pointer from its
    /// _fvcl to Module1.CheckClosingSource and returns that int unchanged.
    /// </summary>
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src) { unsafe {
        return (Module1.CheckClosingSource(src._fvcl()));
    }
    }

#endregion
#region fvcl

    /// <summary>
    /// Reinterprets the address held in Body as a native closing object. Nothing here checks the
    /// target type, so it depends on the constructor having received a matching body.
    /// </summary>
    internal unsafe FVCL.Morphology.CFvClosing* _fvcl() { unsafe {
        return ((FVCL.Morphology.CFvClosing*)Body.ToPointer());
    }
    }

#endregion
#region Disposal

    /// <summary>
    /// Closing owns nothing extra, so both branches go to the base with the same flag. In the
    /// disposing branch the empty try places base.Dispose(true) in a finally.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            try {
            } finally { base.Dispose(true); }
        }
        else {
            base.Dispose(false);
        }
    }

#endregion
#endregion
}


[Serializable]
public partial class CFviDilation : CFviMorphology {
    /// <summary>
    /// One source and one destination image, as with the other single-input operators here.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;

#region Function members
#region _Constructor

    /// <summary>
    /// Same sizing the IntPtr constructor performs directly.
    /// </summary>
    internal void _Constructor() {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
    }

#endregion
#region Constructor

/// <summary>
/// If resizing throws, the finally disposes the base, because _constructor_ is set only after both
/// resizes succeed.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviDilation(IntPtr body) : base(body) {
    bool _constructor_ = false;
    try {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
        _constructor_ = true;
    }
    finally {
        if (!_constructor_) {
            base.Dispose(true);
        }
    }
}

#endregion
#region Serialization

/// <summary>
/// Dilation has no extra state; restoring is the base's job.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
    base._Deserialize(info, context);
}

[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
}

#endregion
#region CFviObject

    /// <summary>
    /// Every copied value comes from CopyFrom.
    /// </summary>
    public override object Clone() {
        Object obj = new CFviDilation();
        ((CFviDilation)obj).CopyFrom(this);
        return obj;
    }

    /// <summary>
    /// Same order as the closing copy: base state first, then the cast. A non-dilation argument
    /// therefore throws after the base copy.
    /// </summary>
    public override object CopyFrom(object obj) {
        if (object.ReferenceEquals(obj, this)) {
            return this;
        }
        base.CopyFrom(obj);
        CFviDilation _obj = (CFviDilation)obj;
        return this;
    }

    /// <summary>
    /// Non-instances, including null, give false. Otherwise base.Equals decides, and any exception
    /// counts as unequal.
    /// </summary>
    public override bool Equals(object obj) {
        if (!this.GetType().IsInstanceOfType(obj)) {
            return false;
        }
        try {
            CFviDilation _obj = (CFviDilation)obj;
            return (base.Equals(obj));
        }
        catch (Exception) {}
        return false;
    }

    /// <summary>
    /// Constant hash, consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// Null-safe on the left side; a null right side reaches Equals and gives false.
    /// </summary>
    public static bool operator ==(CFviDilation ope1, CFviDilation ope2)
    {
        if (object.ReferenceEquals(ope1, null)) {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(CFviDilation ope1, CFviDilation ope2)
    {
        return (!(ope1 == ope2));
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody() {
        base.SaveToBody();
    }


    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody() {
        base.LoadFromBody();
    }

    /// <summary>
    /// Rewraps a CFviException so its message names dilation while keeping ErrorCode.
    /// </summary>
    public override void Execute() {
        try {
             base.Execute();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviDilation::Execute");
        }
    }

    public override bool IsValid() {
        return base.IsValid();
    }

    /// <summary>
    /// Keeps the base error code; only the location text changes.
    /// </summary>
    public override void Validate(int option) {
        try {
            base.Validate(option);
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviDilation::Validate");
        }
    }

    public override void Validate() {
        try {
            base.Validate();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviDilation::Validate");
        }
    }

#endregion
#region PropertyValidityCheck

    /// <summary>
    /// Forwards the source's native pointer to Module1.CheckDilationSource and returns its int
    /// unchanged.
    /// </summary>
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src) { unsafe {
        return (Module1.CheckDilationSource(src._fvcl()));
    }
    }

#endregion
#region fvcl

    /// <summary>
    /// Unchecked cast of Body to the native dilation type.
    /// </summary>
    internal unsafe FVCL.Morphology.CFvDilation* _fvcl() { unsafe {
        return ((FVCL.Morphology.CFvDilation*)Body.ToPointer());
    }
    }

#endregion
#region Disposal

    /// <summary>
    /// Nothing of its own to free; both paths defer to the base and pass the flag along.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            try {
            } finally { base.Dispose(true); }
        }
        else {
            base.Dispose(false);
        }
    }

#endregion
#endregion
}


[Serializable]
public partial class CFviErosion : CFviMorphology {
    /// <summary>
    /// One source and one destination image.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;

#region Function members
#region _Constructor

    /// <summary>
    /// Same two resizes the IntPtr constructor runs.
    /// </summary>
    internal void _Constructor() {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
    }

#endregion
#region Constructor

/// <summary>
/// A resize failure leaves _constructor_ false, so the finally disposes the base before the
/// exception escapes.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviErosion(IntPtr body) : base(body) {
    bool _constructor_ = false;
    try {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
        _constructor_ = true;
    }
    finally {
        if (!_constructor_) {
            base.Dispose(true);
        }
    }
}

#endregion
#region Serialization

/// <summary>
/// No erosion-specific serialized state.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
    base._Deserialize(info, context);
}

[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
}

#endregion
#region CFviObject

    /// <summary>
    /// Copies via CopyFrom into a new instance from the parameterless constructor.
    /// </summary>
    public override object Clone() {
        Object obj = new CFviErosion();
        ((CFviErosion)obj).CopyFrom(this);
        return obj;
    }

    /// <summary>
    /// A self-copy returns early. The base copy happens before the cast, so a wrong argument type
    /// throws after partial copying.
    /// </summary>
    public override object CopyFrom(object obj) {
        if (object.ReferenceEquals(obj, this)) {
            return this;
        }
        base.CopyFrom(obj);
        CFviErosion _obj = (CFviErosion)obj;
        return this;
    }

    /// <summary>
    /// Null and unrelated types fail the instance check. A matching instance is compared by the
    /// base alone, and exceptions map to false.
    /// </summary>
    public override bool Equals(object obj) {
        if (!this.GetType().IsInstanceOfType(obj)) {
            return false;
        }
        try {
            CFviErosion _obj = (CFviErosion)obj;
            return (base.Equals(obj));
        }
        catch (Exception) {}
        return false;
    }

    /// <summary>
    /// Constant hash, valid for any Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// Both null gives true; left null with right non-null gives false.
    /// </summary>
    public static bool operator ==(CFviErosion ope1, CFviErosion ope2)
    {
        if (object.ReferenceEquals(ope1, null)) {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(CFviErosion ope1, CFviErosion ope2)
    {
        return (!(ope1 == ope2));
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody() {
        base.SaveToBody();
    }


    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody() {
        base.LoadFromBody();
    }

    /// <summary>
    /// Keeps ErrorCode and replaces the location with this class's name; non-CFviException errors
    /// pass through.
    /// </summary>
    public override void Execute() {
        try {
             base.Execute();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviErosion::Execute");
        }
    }

    public override bool IsValid() {
        return base.IsValid();
    }

    /// <summary>
    /// Same rewrap as Execute, with the error code preserved.
    /// </summary>
    public override void Validate(int option) {
        try {
            base.Validate(option);
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviErosion::Validate");
        }
    }

    public override void Validate() {
        try {
            base.Validate();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviErosion::Validate");
        }
    }

#endregion
#region PropertyValidityCheck

    /// <summary>
    /// Returns the int from Module1.CheckErosionSource for the source's native image pointer.
    /// </summary>
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src) { unsafe {
        return (Module1.CheckErosionSource(src._fvcl()));
    }
    }

#endregion
#region fvcl

    /// <summary>
    /// Body is reinterpreted as the native erosion object without any check.
    /// </summary>
    internal unsafe FVCL.Morphology.CFvErosion* _fvcl() { unsafe {
        return ((FVCL.Morphology.CFvErosion*)Body.ToPointer());
    }
    }

#endregion
#region Disposal

    /// <summary>
    /// Both branches delegate to the base with the same flag.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            try {
            } finally { base.Dispose(true); }
        }
        else {
            base.Dispose(false);
        }
    }

#endregion
#endregion
}


[Serializable]
public partial class CFviHitOrMiss : CFviMorphology {
    /// <summary>
    /// One source image in, one destination image out.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    /// <summary>
    /// _Constructor reads StructureElements[0] and [1], so the list must hold at least two entries
    /// by then.
    /// </summary>
    public const int StructureElementCount = 2;

#region Function members
#region _Constructor

    /// <summary>
    /// Sizes the image lists, then runs Function.Not over structure elements 0 and 1. In the IntPtr
    /// constructor this runs inside the guarded block, so a failure here also frees the body.
    /// </summary>
    internal void _Constructor() {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
        Function.Not(StructureElements[0], StructureElements[1]);
    }
#endregion
#region fvcl

    /// <summary>
    /// Reinterprets Body as the native hit-or-miss object, with no check of its real type.
    /// </summary>
    internal unsafe FVCL.Morphology.CFvHitOrMiss* _fvcl() { unsafe {
        return ((FVCL.Morphology.CFvHitOrMiss*)Body.ToPointer());
    }
    }

#endregion
#region Constructor

/// <summary>
/// Two cleanup layers run on failure. The inner catch calls _free_body and rethrows; since
/// _constructor_ is still false, the outer finally then runs base.Dispose(true). On success neither
/// runs.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviHitOrMiss(IntPtr body) : base(body) {
    bool _constructor_ = false;
    try {
        try {
            _Constructor();
        }
        catch (Exception e) {
            _free_body();
            throw e;
        }
        _constructor_ = true;
    }
    finally {
        if (!_constructor_) {
            base.Dispose(true);
        }
    }
}

#endregion
#region Serialization

/// <summary>
/// Adds Constrain under the key "Constrain" after the base data; anything reading it back must use
/// that same key.
/// </summary>
[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
    info.AddValue("Constrain", Constrain);
}

#endregion
#region CFviObject

    /// <summary>
    /// Constrain is copied too, because Clone goes through CopyFrom.
    /// </summary>
    public override object Clone() {
        Object obj = new CFviHitOrMiss();
        ((CFviHitOrMiss)obj).CopyFrom(this);
        return obj;
    }

    /// <summary>
    /// Here the cast comes first, so a wrong type throws InvalidCastException before anything is
    /// copied. Then the base state is copied, followed by Constrain.
    /// </summary>
    public override object CopyFrom(object obj) {
        if (object.ReferenceEquals(obj, this)) {
            return this;
        }
        CFviHitOrMiss _obj = (CFviHitOrMiss)obj;
        base.CopyFrom(_obj);
        Constrain = _obj.Constrain;
        return this;
    }

    /// <summary>
    /// Null handling: both null are equal, and a null left side with a non-null right side is not.
    /// </summary>
    public static bool operator ==(CFviHitOrMiss ope1, CFviHitOrMiss ope2)
    {
        if (object.ReferenceEquals(ope1, null)) {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviHitOrMiss ope1, CFviHitOrMiss ope2)
    {
        return (!(ope1 == ope2));
    }

    /// <summary>
    /// Constrain is compared before the base. For example, two objects alike in every base field
    /// but with different Constrain values are unequal without base.Equals being called. Exceptions
    /// still map to false.
    /// </summary>
    public override bool Equals(object obj) {
        if (!this.GetType().IsInstanceOfType(obj)) {
            return false;
        }
        try {
            CFviHitOrMiss _obj = (CFviHitOrMiss)obj;
            if (Constrain != _obj.Constrain) {
                return false;
            }
            return (base.Equals(_obj));
        }
        catch (Exception) {}
        return false;
    }

    /// <summary>
    /// A constant hash remains consistent even though Equals also compares Constrain.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// This override adds no step; transfer to the native body is the base's.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody() {
        base.SaveToBody();
    }


    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody() {
        base.LoadFromBody();
    }

    /// <summary>
    /// Keeps the base ErrorCode and tags the rethrow with the hit-or-miss location.
    /// </summary>
    public override void Execute() {
        try {
             base.Execute();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviHitOrMiss::Execute");
        }
    }

    public override bool IsValid() {
        return base.IsValid();
    }

    /// <summary>
    /// Unlike Execute, this discards the original code: any CFviException from the base comes back
    /// as NOT_SUPPORTED. The caller cannot tell from the code which check failed.
    /// </summary>
    public override void Validate(int option) {
        try {
            base.Validate(option);
        }
        catch (CFviException) {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED,
                "FVIL::Morphology::CFviHitOrMiss::Validate");
        }
    }

    /// <summary>
    /// Same mapping to NOT_SUPPORTED as the overload taking an option.
    /// </summary>
    public override void Validate() {
        try {
            base.Validate();
        }
        catch (CFviException) {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED,
                "FVIL::Morphology::CFviHitOrMiss::Validate");
        }
    }

#endregion
#region PropertyValidityCheck

    /// <summary>
    /// Casts src.Body straight to the native image type instead of using an accessor, then returns
    /// the int from Module1.CheckHitOrMissSource.
    /// </summary>
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src) { unsafe {
        return (Module1.CheckHitOrMissSource((FVCL.Data.CFvImage*)src.Body.ToPointer()));
    }
    }

#endregion
#region Disposal

    /// <summary>
    /// Both branches defer to the base with the flag passed along.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            try {
            } finally { base.Dispose(true); }
        }
        else {
            base.Dispose(false);
        }
    }

#endregion
#endregion
}


[Serializable]
public partial class CFviOpening : CFviMorphology {
    /// <summary>
    /// One source and one destination image.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;

#region Function members
#region _Constructor

    /// <summary>
    /// Same sizing as the IntPtr constructor.
    /// </summary>
    internal void _Constructor() {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
    }

#endregion
#region Constructor

/// <summary>
/// The finally disposes the base unless both resizes completed.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviOpening(IntPtr body) : base(body) {
    bool _constructor_ = false;
    try {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
        _constructor_ = true;
    }
    finally {
        if (!_constructor_) {
            base.Dispose(true);
        }
    }
}

#endregion
#region Serialization

/// <summary>
/// Opening adds nothing to serialize, so restoring is the base's alone.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
    base._Deserialize(info, context);
}

[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
}

#endregion
#region CFviObject

    /// <summary>
    /// A new instance filled by CopyFrom.
    /// </summary>
    public override object Clone() {
        Object obj = new CFviOpening();
        ((CFviOpening)obj).CopyFrom(this);
        return obj;
    }

    /// <summary>
    /// A self-copy returns early. The base copy runs before the cast, so a wrong type throws after
    /// partial copying.
    /// </summary>
    public override object CopyFrom(object obj) {
        if (object.ReferenceEquals(obj, this)) {
            return this;
        }
        base.CopyFrom(obj);
        CFviOpening _obj = (CFviOpening)obj;
        return this;
    }

    /// <summary>
    /// The instance check rejects null; the base compares the rest, and exceptions give false.
    /// </summary>
    public override bool Equals(object obj) {
        if (!this.GetType().IsInstanceOfType(obj)) {
            return false;
        }
        try {
            CFviOpening _obj = (CFviOpening)obj;
            return (base.Equals(obj));
        }
        catch (Exception) {}
        return false;
    }

    /// <summary>
    /// Constant hash, consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// Null-safe comparison that otherwise delegates to Equals.
    /// </summary>
    public static bool operator ==(CFviOpening ope1, CFviOpening ope2)
    {
        if (object.ReferenceEquals(ope1, null)) {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(CFviOpening ope1, CFviOpening ope2)
    {
        return (!(ope1 == ope2));
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody() {
        base.SaveToBody();
    }


    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody() {
        base.LoadFromBody();
    }

    /// <summary>
    /// Rewraps CFviException with the same ErrorCode and opening's location text.
    /// </summary>
    public override void Execute() {
        try {
             base.Execute();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviOpening::Execute");
        }
    }

    public override bool IsValid() {
        return base.IsValid();
    }

    /// <summary>
    /// Error code kept; only the location text changes.
    /// </summary>
    public override void Validate(int option) {
        try {
            base.Validate(option);
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviOpening::Validate");
        }
    }

    public override void Validate() {
        try {
            base.Validate();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviOpening::Validate");
        }
    }

#endregion
#region PropertyValidityCheck

    /// <summary>
    /// Returns Module1.CheckOpeningSource's int for the source's native image pointer.
    /// </summary>
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src) { unsafe {
        return (Module1.CheckOpeningSource(src._fvcl()));
    }
    }

#endregion
#region fvcl

    /// <summary>
    /// Unchecked reinterpretation of Body as the native opening object.
    /// </summary>
    internal unsafe FVCL.Morphology.CFvOpening* _fvcl() { unsafe {
        return ((FVCL.Morphology.CFvOpening*)Body.ToPointer());
    }
    }

#endregion
#region Disposal

    /// <summary>
    /// No own resources; both paths go to the base.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            try {
            } finally { base.Dispose(true); }
        }
        else {
            base.Dispose(false);
        }
    }

#endregion
#endregion
}


[Serializable]
public partial class CFviThickening : CFviMorphology {
    /// <summary>
    /// One source image in, one destination image out.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 1;
    /// <summary>
    /// Two structure elements, because _Constructor reads indices 0 and 1.
    /// </summary>
    public const int StructureElementCount = 2;

#region Function members
#region _Constructor

    /// <summary>
    /// Image lists are sized first, then Function.Not runs over structure elements 0 and 1,
    /// matching the hit-or-miss setup.
    /// </summary>
    internal void _Constructor() {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);
        Function.Not(StructureElements[0], StructureElements[1]);
    }
#endregion
#region fvcl

    /// <summary>
    /// Body is reinterpreted as the native thickening object without a type check.
    /// </summary>
    internal unsafe FVCL.Morphology.CFvThickening* _fvcl() { unsafe {
        return ((FVCL.Morphology.CFvThickening*)Body.ToPointer());
    }
    }

#endregion
#region Constructor

/// <summary>
/// On failure _free_body runs in the inner catch, then base.Dispose(true) in the finally, because
/// _constructor_ stays false.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Advanced)]
public CFviThickening(IntPtr body) : base(body) {
    bool _constructor_ = false;
    try {
        try {
            _Constructor();
        }
        catch (Exception e) {
            _free_body();
            throw e;
        }
        _constructor_ = true;
    }
    finally {
        if (!_constructor_) {
            base.Dispose(true);
        }
    }
}

#endregion
#region Serialization

/// <summary>
/// Constrain is stored under the key "Constrain" after the base data.
/// </summary>
[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
    info.AddValue("Constrain", Constrain);
}

#endregion
#region CFviObject

    /// <summary>
    /// Constrain reaches the clone through CopyFrom.
    /// </summary>
    public override object Clone() {
        Object obj = new CFviThickening();
        ((CFviThickening)obj).CopyFrom(this);
        return obj;
    }

    /// <summary>
    /// The cast runs first, so a wrong type fails before any copying. The base state follows, then
    /// Constrain.
    /// </summary>
    public override object CopyFrom(object obj) {
        if (object.ReferenceEquals(obj, this)) {
            return this;
        }
        CFviThickening _obj = (CFviThickening)obj;
        base.CopyFrom(_obj);
        Constrain = _obj.Constrain;
        return this;
    }

    /// <summary>
    /// Both null are equal; a null left side with a non-null right side is not.
    /// </summary>
    public static bool operator ==(CFviThickening ope1, CFviThickening ope2)
    {
        if (object.ReferenceEquals(ope1, null)) {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviThickening ope1, CFviThickening ope2)
    {
        return (!(ope1 == ope2));
    }

    /// <summary>
    /// A Constrain mismatch returns false before base.Equals runs; exceptions give false.
    /// </summary>
    public override bool Equals(object obj) {
        if (!this.GetType().IsInstanceOfType(obj)) {
            return false;
        }
        try {
            CFviThickening _obj = (CFviThickening)obj;
            if (Constrain != _obj.Constrain) {
                return false;
            }
            return (base.Equals(_obj));
        }
        catch (Exception) {}
        return false;
    }

    /// <summary>
    /// A constant hash stays valid alongside the Constrain comparison.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody() {
        base.SaveToBody();
    }


    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody() {
        base.LoadFromBody();
    }

    /// <summary>
    /// Keeps ErrorCode and names thickening as the location.
    /// </summary>
    public override void Execute() {
        try {
             base.Execute();
        }
        catch (CFviException e) {
            throw new CFviException(e.ErrorCode, "FVIL::Morphology::CFviThickening::Execute");
        }
    }

    public override bool IsValid() {
        return base.IsValid();
    }

    /// <summary>
    /// Any CFviException from the base becomes NOT_SUPPORTED, and the original code is dropped.
    /// </summary>
    public override void Validate(int option) {
        try {
            base.Validate(option);
        }
        catch (CFviException) {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED,
                "FVIL::Morphology::CFviThickening::Validate");
        }
    }

    /// <summary>
    /// Same NOT_SUPPORTED mapping as the overload taking an option.
    /// </summary>
    public override void Validate() {
        try {
            base.Validate();
        }
        catch (CFviException) {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED,
                "FVIL::Morphology::CFviThickening::Validate");
        }
    }

#endregion
#region PropertyValidityCheck

    /// <summary>
    /// Passes src.Body cast to the native image type to Module1.CheckThickeningSource and returns
    /// its int.
    /// </summary>
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src) { unsafe {
        return (Module1.CheckThickeningSource((FVCL.Data.CFvImage*)src.Body.ToPointer()));
    }
    }

#endregion
#region Disposal

    /// <summary>
    /// Both branches defer to the base with the same flag.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            try {
            } finally { base.Dispose(true); }
        }
        else {
            base.Dispose(false);
        }
    }

#endregion
#endregion
}


} // namespace FVIL.Morphology
