/*
 * Wraps native image conversion filters: one abstract base and three concrete filters for
 * background removal, single-threshold binarization and band-threshold binarization, each driving
 * a native body reached through the Body pointer. The base adds no state and forwards
 * serialization, copying, equality and body synchronization to the image parser it extends. Each
 * concrete filter reserves one source and one destination image slot when it is built from a body.
 * The binarizers read and write their thresholds straight through native getters and setters.
 * Execute and Validate rethrow errors under the filter's own method name, and a static
 * CheckValidity asks the native side whether a given source image suits that filter.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using FVIL.Caliper;
using FVIL.Data;
namespace FVIL.Conversion {
[Serializable]
public abstract class CFviConversion : CFviImageParser {
  /// <summary>
  /// This layer has no fields of its own, so deserialization and GetObjectData only defer to the
  /// base.
  /// </summary>
  protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
    base._Deserialize(info, context);
  }
  [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public CFviConversion(IntPtr body) : base(body) {
  }
  /// <summary>
  /// Called from Dispose(true) before the base is disposed; it releases nothing.
  /// </summary>
  private void ReleaseMembers() {
  }
  /// <summary>
  /// The cast comes after base.CopyFrom, so a source that is not a CFviConversion throws
  /// InvalidCastException only once the base part has already been copied.
  /// </summary>
  public override object CopyFrom(object tv_object) {
    if(Object.ReferenceEquals(tv_object, this))
      return this;
    base.CopyFrom(tv_object);
    CFviConversion tv_o=(CFviConversion)tv_object;
    return this;
  }
  /// <summary>
  /// base.Equals is reached only when the argument is an instance of this object's runtime type; a
  /// failed cast or any exception from the base comparison yields false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public override bool Equals(object tv_object) {
    if(!GetType().IsInstanceOfType(tv_object))
      return false;
    try {
      CFviConversion tv_o=(CFviConversion)tv_object;
      return base.Equals(tv_object);
    } catch(Exception) {
    }
    return false;
  }
  public override int GetHashCode() {
    return 0;
  }
  /// <summary>
  /// Null handling: two nulls are equal, a null left operand never equals a non-null one, and
  /// otherwise Equals decides.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator==(CFviConversion ope1, CFviConversion ope2) {
    if(Object.ReferenceEquals(ope1, null))
      return Object.ReferenceEquals(ope2, null);
    else
      return ope1.Equals(ope2);
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator!=(CFviConversion ope1, CFviConversion ope2) {
    return !(ope1==ope2);
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void SaveToBody() {
    base.SaveToBody();
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void LoadFromBody() {
    base.LoadFromBody();
  }
  internal unsafe FVCL.Conversion.CFvConversion* _fvcl() {
    return (FVCL.Conversion.CFvConversion*)this.Body;
  }
  /// <summary>
  /// ReleaseMembers runs inside try so that base.Dispose(true) still runs in finally if it throws.
  /// </summary>
  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
    if(A_0) {
      try {
        ReleaseMembers();
      } finally {
        base.Dispose(true);
      }
    } else {
      base.Dispose(false);
    }
  }
}
[Serializable]
public partial class CFviBackgroundRemove : CFviConversion {
  public const int SrcImageCount=1;
  public const int DstImageCount=1;
  /// <summary>
  /// Reserves the single source slot and single destination slot that SrcImageCount and
  /// DstImageCount declare.
  /// </summary>
  internal void _Constructor() {
    ResizeSrcImages(1);
    ResizeDstImages(1);
  }
  internal unsafe FVCL.Conversion.CFvBackgroundRemove* _fvcl() {
    return (FVCL.Conversion.CFvBackgroundRemove*)this.Body;
  }
  /// <summary>
  /// Cleanup has two levels. If slot setup fails, _free_body runs and the exception is rethrown.
  /// The outer handler then disposes the base part and rethrows again, so both steps run on one
  /// failure.
  /// </summary>
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public CFviBackgroundRemove(IntPtr body) : base(body) {
    try {
      try {
        _Constructor();
      } catch(Exception) {
        _free_body();
        throw;
      }
    } catch(Exception) {
      base.Dispose(true);
      throw;
    }
  }
  /// <summary>
  /// HorzSize and VertSize are stored under their property names after the base data.
  /// </summary>
  [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
    {
      Object tv_this=this.HorzSize;
      info.AddValue("HorzSize", tv_this);
    }
    {
      Object tv_this=this.VertSize;
      info.AddValue("VertSize", tv_this);
    }
  }
  public override object Clone() {
    CFviBackgroundRemove tv_clone=new CFviBackgroundRemove();
    tv_clone.CopyFrom(this);
    return tv_clone;
  }
  /// <summary>
  /// Here the cast comes before base.CopyFrom, so a source of the wrong type throws before anything
  /// is copied.
  /// </summary>
  public override object CopyFrom(object tv_object) {
    if(Object.ReferenceEquals(tv_object, this))
      return this;
    CFviBackgroundRemove tv_o=(CFviBackgroundRemove)tv_object;
    base.CopyFrom(tv_o);
    // Both sizes are assigned through their setters after the base state has been copied.
    this.HorzSize=tv_o.HorzSize;
    this.VertSize=tv_o.VertSize;
    return this;
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator==(CFviBackgroundRemove ope1, CFviBackgroundRemove ope2) {
    if(Object.ReferenceEquals(ope1, null))
      return Object.ReferenceEquals(ope2, null);
    else
      return ope1.Equals(ope2);
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator!=(CFviBackgroundRemove ope1, CFviBackgroundRemove ope2) {
    return !(ope1==ope2);
  }
  /// <summary>
  /// The two sizes are compared first, and base.Equals runs only when both match; any exception
  /// along the way yields false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public override bool Equals(object tv_object) {
    if(!GetType().IsInstanceOfType(tv_object))
      return false;
    try {
      CFviBackgroundRemove tv_o=(CFviBackgroundRemove)tv_object;
      if(this.HorzSize!=tv_o.HorzSize)
        return false;
      if(this.VertSize!=tv_o.VertSize)
        return false;
      return base.Equals(tv_object);
    } catch(Exception) {
    }
    return false;
  }
  public override int GetHashCode() {
    return 0;
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void SaveToBody() {
    base.SaveToBody();
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void LoadFromBody() {
    base.LoadFromBody();
  }
  /// <summary>
  /// A CFviException from the base run is rethrown with the same error code and this method's name
  /// as location; the original message is not passed to the new exception.
  /// </summary>
  public override void Execute() {
    try {
      base.Execute();
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBackgroundRemove::Execute");
    }
  }
  [return: MarshalAs(UnmanagedType.U1)] public override bool IsValid() {
    return base.IsValid();
  }
  /// <summary>
  /// Unlike Execute, validation failures are rethrown with NOT_SUPPORTED whatever the original code
  /// was, so callers see only that code from this class.
  /// </summary>
  public override void Validate(int option) {
    try {
      base.Validate(option);
    } catch(CFviException) {
      throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviBackgroundRemove::Validate");
    }
  }
  public override void Validate() {
    try {
      base.Validate();
    } catch(CFviException) {
      throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviBackgroundRemove::Validate");
    }
  }
  /// <summary>
  /// Returns the native check's result code unchanged. src must not be null, because its Body is
  /// read directly.
  /// </summary>
  public static unsafe int CheckValidity(CFviImage src) {
    return NativeMethods.fviCheckBackgroundRemoveValidity((FVCL.Data.CFvImage*)src.Body);
  }
  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
    if(A_0) {
      try {
      } finally {
        base.Dispose(true);
      }
    } else {
      base.Dispose(false);
    }
  }
}
[Serializable]
public partial class CFviBinarize : CFviConversion {
  public const int SrcImageCount=1;
  public const int DstImageCount=1;
  internal void _Constructor() {
    ResizeSrcImages(1);
    ResizeDstImages(1);
  }
  /// <summary>
  /// Does the same slot setup as _Constructor, but inline. On failure only the base part is
  /// disposed before rethrowing; there is no separate _free_body step.
  /// </summary>
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public CFviBinarize(IntPtr body) : base(body) {
    try {
      ResizeSrcImages(1);
      ResizeDstImages(1);
    } catch(Exception) {
      base.Dispose(true);
      throw;
    }
  }
  [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
    {
      Object tv_this=this.Threshold;
      info.AddValue("Threshold", tv_this);
    }
  }
  public override object Clone() {
    CFviBinarize tv_clone=new CFviBinarize();
    tv_clone.CopyFrom(this);
    return tv_clone;
  }
  /// <summary>
  /// Threshold is written through its native setter, so if the native side rejects the copied
  /// value, CopyFrom throws CFviException with INVALID_PARAMETER.
  /// </summary>
  public override object CopyFrom(object tv_object) {
    if(Object.ReferenceEquals(tv_object, this))
      return this;
    base.CopyFrom(tv_object);
    CFviBinarize tv_o=(CFviBinarize)tv_object;
    this.Threshold=tv_o.Threshold;
    return this;
  }
  /// <summary>
  /// Threshold is read from each native body on every comparison; a NaN threshold on either side
  /// makes the result false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public override bool Equals(object tv_object) {
    if(!GetType().IsInstanceOfType(tv_object))
      return false;
    try {
      CFviBinarize tv_o=(CFviBinarize)tv_object;
      if(this.Threshold!=tv_o.Threshold)
        return false;
      return base.Equals(tv_object);
    } catch(Exception) {
    }
    return false;
  }
  public override int GetHashCode() {
    return 0;
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator==(CFviBinarize ope1, CFviBinarize ope2) {
    if(Object.ReferenceEquals(ope1, null))
      return Object.ReferenceEquals(ope2, null);
    else
      return ope1.Equals(ope2);
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator!=(CFviBinarize ope1, CFviBinarize ope2) {
    return !(ope1==ope2);
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void SaveToBody() {
    base.SaveToBody();
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void LoadFromBody() {
    base.LoadFromBody();
  }
  /// <summary>
  /// Keeps the native error code and replaces only the location with this class's Execute.
  /// </summary>
  public override void Execute() {
    try {
      base.Execute();
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBinarize::Execute");
    }
  }
  [return: MarshalAs(UnmanagedType.U1)] public override bool IsValid() {
    return base.IsValid();
  }
  /// <summary>
  /// Unlike background removal, validation errors keep their original code here; only the location
  /// is replaced.
  /// </summary>
  public override void Validate(int option) {
    try {
      base.Validate(option);
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBinarize::Validate");
    }
  }
  public override void Validate() {
    try {
      base.Validate();
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBinarize::Validate");
    }
  }
  /// <summary>
  /// Asks the native side whether src suits binarization, taking the pointer from src._fvcl(); a
  /// null src throws before the native call.
  /// </summary>
  public static unsafe int CheckValidity(CFviImage src) {
    return NativeMethods.fviCheckBinarizeValidity(src._fvcl());
  }
  /// <summary>
  /// No managed field backs Threshold: each get reads the native body and each set writes to it. A
  /// false return from the native setter is reported as INVALID_PARAMETER, not as the native error
  /// code.
  /// </summary>
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Conversion.CFviBinarize.Threshold")]
  public virtual unsafe double Threshold {
    get {
      return NativeMethods.fviGetBinarizeThreshold((FVCL.Conversion.CFvBinarize*)Body);
    }
    set {
      if(!NativeMethods.fviSetBinarizeThreshold((FVCL.Conversion.CFvBinarize*)Body, value))
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarize::Threshold::set");
    }
  }
  /// <summary>
  /// Typed view of the same Body pointer; the cast does no type check.
  /// </summary>
  internal unsafe FVCL.Conversion.CFvBinarize* _fvcl() {
    return (FVCL.Conversion.CFvBinarize*)this.Body;
  }
  /// <summary>
  /// Nothing of its own to release; the empty try only ensures base.Dispose(true) runs in finally.
  /// </summary>
  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
    if(A_0) {
      try {
      } finally {
        base.Dispose(true);
      }
    } else {
      base.Dispose(false);
    }
  }
}
[Serializable]
public partial class CFviBinarizeBandThreshold : CFviConversion {
  public const int SrcImageCount=1;
  public const int DstImageCount=1;
  internal void _Constructor() {
    ResizeSrcImages(1);
    ResizeDstImages(1);
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public CFviBinarizeBandThreshold(IntPtr body) : base(body) {
    try {
      ResizeSrcImages(1);
      ResizeDstImages(1);
    } catch(Exception) {
      base.Dispose(true);
      throw;
    }
  }
  [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
    {
      Object tv_this=this.ThresholdL;
      info.AddValue("ThresholdL", tv_this);
    }
    {
      Object tv_this=this.ThresholdH;
      info.AddValue("ThresholdH", tv_this);
    }
  }
  public override object Clone() {
    CFviBinarizeBandThreshold tv_clone=new CFviBinarizeBandThreshold();
    tv_clone.CopyFrom(this);
    return tv_clone;
  }
  /// <summary>
  /// ThresholdL is set before ThresholdH, and each goes straight to the native body. If the native
  /// setter rejects ThresholdH, the exception leaves the already written ThresholdL in place.
  /// </summary>
  public override object CopyFrom(object tv_object) {
    if(Object.ReferenceEquals(tv_object, this))
      return this;
    base.CopyFrom(tv_object);
    CFviBinarizeBandThreshold tv_o=(CFviBinarizeBandThreshold)tv_object;
    this.ThresholdL=tv_o.ThresholdL;
    this.ThresholdH=tv_o.ThresholdH;
    return this;
  }
  /// <summary>
  /// The lower bound is compared before the upper, both read live from the native bodies, and
  /// base.Equals runs only if both match.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public override bool Equals(object tv_object) {
    if(!GetType().IsInstanceOfType(tv_object))
      return false;
    try {
      CFviBinarizeBandThreshold tv_o=(CFviBinarizeBandThreshold)tv_object;
      if(this.ThresholdL!=tv_o.ThresholdL)
        return false;
      if(this.ThresholdH!=tv_o.ThresholdH)
        return false;
      return base.Equals(tv_object);
    } catch(Exception) {
    }
    return false;
  }
  public override int GetHashCode() {
    return 0;
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator==(CFviBinarizeBandThreshold ope1, CFviBinarizeBandThreshold ope2) {
    if(Object.ReferenceEquals(ope1, null))
      return Object.ReferenceEquals(ope2, null);
    else
      return ope1.Equals(ope2);
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator!=(CFviBinarizeBandThreshold ope1, CFviBinarizeBandThreshold ope2) {
    return !(ope1==ope2);
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void SaveToBody() {
    base.SaveToBody();
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public override void LoadFromBody() {
    base.LoadFromBody();
  }
  /// <summary>
  /// Rethrows with the same error code under this class's Execute name, dropping the original
  /// message.
  /// </summary>
  public override void Execute() {
    try {
      base.Execute();
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBinarizeBandThreshold::Execute");
    }
  }
  [return: MarshalAs(UnmanagedType.U1)] public override bool IsValid() {
    return base.IsValid();
  }
  /// <summary>
  /// Both Validate overloads keep the original error code and replace only the location.
  /// </summary>
  public override void Validate(int option) {
    try {
      base.Validate(option);
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBinarizeBandThreshold::Validate");
    }
  }
  public override void Validate() {
    try {
      base.Validate();
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Conversion::CFviBinarizeBandThreshold::Validate");
    }
  }
  /// <summary>
  /// Returns the native suitability result for src unchanged; src must be non-null.
  /// </summary>
  public static unsafe int CheckValidity(CFviImage src) {
    return NativeMethods.fviCheckBinarizeBandThresholdValidity(src._fvcl());
  }
  /// <summary>
  /// Lower bound of the band, held only in the native body; a value the native setter refuses
  /// raises INVALID_PARAMETER.
  /// </summary>
  [CFviDescription("P:FVIL.Conversion.CFviBinarizeBandThreshold.ThresholdL")] 
  [Category("Parameter")]
  public virtual unsafe double ThresholdL {
    get {
      return NativeMethods.fviGetBinarizeBandThresholdThresholdL((FVCL.Conversion.CFvBinarizeBandThreshold*)Body);
    }
    set {
      if(!NativeMethods.fviSetBinarizeBandThresholdThresholdL((FVCL.Conversion.CFvBinarizeBandThreshold*)Body, value))
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeBandThreshold::ThresholdL::set");
    }
  }
  /// <summary>
  /// Upper bound of the band, read and written through the native body exactly like ThresholdL.
  /// </summary>
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Conversion.CFviBinarizeBandThreshold.ThresholdH")]
  public virtual unsafe double ThresholdH {
    get {
      return NativeMethods.fviGetBinarizeBandThresholdThresholdH((FVCL.Conversion.CFvBinarizeBandThreshold*)Body);
    }
    set {
      if(!NativeMethods.fviSetBinarizeBandThresholdThresholdH((FVCL.Conversion.CFvBinarizeBandThreshold*)Body, value))
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeBandThreshold::ThresholdH::set");
    }
  }
  /// <summary>
  /// Typed view of the Body pointer for the band-threshold native calls; no type check is made.
  /// </summary>
  internal unsafe FVCL.Conversion.CFvBinarizeBandThreshold* _fvcl() {
    return (FVCL.Conversion.CFvBinarizeBandThreshold*)this.Body;
  }
  /// <summary>
  /// Dispose adds nothing here; both paths hand straight to the base, with true run from finally.
  /// </summary>
  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
    if(A_0) {
      try {
      } finally {
        base.Dispose(true);
      }
    } else {
      base.Dispose(false);
    }
  }
}
}
