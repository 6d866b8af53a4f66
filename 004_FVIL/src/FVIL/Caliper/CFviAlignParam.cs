/*
 * Holds the settings of one alignment (a Y flip flag, an angle, X and Y moves, X and Y scales, and
 * a forward and a backward matrix) as managed fields beside a native body object. SetParam and
 * ResetParam run the native alignment routine on that body and then call LoadFromBody to pull the
 * result back into the managed object. Serialization, copying and equality all walk the same eight
 * properties in the same order. The two matrices are created by _Constructor, and their setters
 * copy into them rather than replacing them.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVIL.Data;
namespace FVIL.Caliper {
[Serializable]
public partial class CFviAlignParam : CFviDataObject, IFviFileAccess {
  /// <summary>
  /// Type tag that GetDataID returns for every instance of this class.
  /// </summary>
  public const int DataID = 1030;
  private System.Boolean m_ReverseY;
  private CFviAngle m_Angle;
  private System.Double m_MoveX;
  private System.Double m_MoveY;
  private System.Double m_ScaleX;
  private System.Double m_ScaleY;
  /// <summary>
  /// The Forward and Backward setters call CopyFrom on these objects, so both must exist before any
  /// setter runs; _Constructor creates them.
  /// </summary>
  protected CFviMatrix m_Forward;
  protected CFviMatrix m_Backward;
  internal void _Constructor() {
    m_Forward=new CFviMatrix();
    m_Backward=new CFviMatrix();
  }
  [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  public CFviAlignParam(IntPtr body) : base(body) {
    // If building the matrices throws, the base part is disposed before the exception is rethrown.
    try {
      _Constructor();
    } catch(Exception) {
      base.Dispose(true);
      throw;
    }
  }
  [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    // Each property is stored under its own name after the base data; Forward and Backward are
    // stored as the matrix objects returned by their getters.
    base.GetObjectData(info, context);
    {
      Object tv_this=this.ReverseY;
      info.AddValue("ReverseY", tv_this);
    }
    {
      CFviAngle tv_this=this.Angle;
      info.AddValue("Angle", tv_this);
    }
    {
      Object tv_this=this.MoveX;
      info.AddValue("MoveX", tv_this);
    }
    {
      Object tv_this=this.MoveY;
      info.AddValue("MoveY", tv_this);
    }
    {
      Object tv_this=this.ScaleX;
      info.AddValue("ScaleX", tv_this);
    }
    {
      Object tv_this=this.ScaleY;
      info.AddValue("ScaleY", tv_this);
    }
    {
      Object tv_this=this.Forward;
      info.AddValue("Forward", tv_this);
    }
    {
      Object tv_this=this.Backward;
      info.AddValue("Backward", tv_this);
    }
  }
  public override int GetDataID() {
    return DataID;
  }
  public override object Clone() {
    CFviAlignParam tv_clone=new CFviAlignParam();
    tv_clone.CopyFrom(this);
    return tv_clone;
  }
  /// <summary>
  /// Copying onto itself returns at once. base.CopyFrom runs before the cast, so a source that is
  /// not a CFviAlignParam fails at the cast only after the base part has been copied.
  /// </summary>
  public override object CopyFrom(object tv_object) {
    if(Object.ReferenceEquals(tv_object, this))
      return this;
    base.CopyFrom(tv_object);
    CFviAlignParam tv_o=(CFviAlignParam)tv_object;
    this.ReverseY=tv_o.ReverseY;
    CFviAngle tv_foo2=tv_o.Angle;
    this.Angle=tv_foo2;
    this.MoveX=tv_o.MoveX;
    this.MoveY=tv_o.MoveY;
    this.ScaleX=tv_o.ScaleX;
    this.ScaleY=tv_o.ScaleY;
    // The matrix setters copy the source's values into this object's own matrices, so the copy
    // holds no matrix of the source.
    this.Forward=tv_o.Forward;
    this.Backward=tv_o.Backward;
    return this;
  }
  /// <summary>
  /// Two nulls are equal and a null on the left equals only a null on the right; otherwise Equals
  /// decides, and it returns false for a null argument.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator==(CFviAlignParam ope1, CFviAlignParam ope2) {
    if(Object.ReferenceEquals(ope1, null))
      return Object.ReferenceEquals(ope2, null);
    else
      return ope1.Equals(ope2);
  }
  [return: MarshalAs(UnmanagedType.U1)] public static bool operator!=(CFviAlignParam ope1, CFviAlignParam ope2) {
    return !(ope1==ope2);
  }
  /// <summary>
  /// A null or unrelated argument fails the IsInstanceOfType test; an instance of a derived type
  /// passes it.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)] public override bool Equals(object tv_object) {
    if(!GetType().IsInstanceOfType(tv_object))
      return false;
    // Any exception thrown while comparing yields false. Doubles are compared with !=, so a NaN in
    // a move or scale field makes even an instance compared with itself unequal.
    try {
      CFviAlignParam tv_o=(CFviAlignParam)tv_object;
      if(this.ReverseY!=tv_o.ReverseY)
        return false;
      CFviAngle tv_foo2=tv_o.Angle;
      if(this.Angle!=tv_foo2)
        return false;
      if(this.MoveX!=tv_o.MoveX)
        return false;
      if(this.MoveY!=tv_o.MoveY)
        return false;
      if(this.ScaleX!=tv_o.ScaleX)
        return false;
      if(this.ScaleY!=tv_o.ScaleY)
        return false;
      if(this.Forward!=tv_o.Forward)
        return false;
      if(this.Backward!=tv_o.Backward)
        return false;
      return base.Equals(tv_object);
    } catch(Exception) {
    }
    return false;
  }
  /// <summary>
  /// The constant hash keeps instances that compare equal hashing alike however their fields change
  /// later.
  /// </summary>
  public override int GetHashCode() {
    return 0;
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.Angle")]
  public virtual bool ReverseY {
    [return: MarshalAs(UnmanagedType.U1)] get {
      return this.m_ReverseY;
    }
    [param: MarshalAs(UnmanagedType.U1)] set {
      this.m_ReverseY=value;
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.Angle")]
  public virtual CFviAngle Angle {
    get {
      return this.m_Angle;
    }
    set {
      this.m_Angle=value;
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.MoveX")]
  public virtual double MoveX {
    get {
      return this.m_MoveX;
    }
    set {
      this.m_MoveX=value;
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.MoveY")]
  public virtual double MoveY {
    get {
      return this.m_MoveY;
    }
    set {
      this.m_MoveY=value;
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.ScaleX")]
  public virtual double ScaleX {
    get {
      return this.m_ScaleX;
    }
    set {
      this.m_ScaleX=value;
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.ScaleY")]
  public virtual double ScaleY {
    get {
      return this.m_ScaleY;
    }
    set {
      this.m_ScaleY=value;
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.Forward")]
  public virtual CFviMatrix Forward {
    get {
      return this.m_Forward;
    }
    set {
      this.m_Forward.CopyFrom(value);
    }
  }
  [Category("Parameter")] 
  [CFviDescription("P:FVIL.Caliper.CFviAlignParam.Backward")]
  public virtual CFviMatrix Backward {
    get {
      return this.m_Backward;
    }
    set {
      this.m_Backward.CopyFrom(value);
    }
  }
  /// <summary>
  /// SaveToBody runs first, so the native call starts from the current managed state; a failure
  /// there is rethrown with this method's name and the original message. reverse_y is passed as 1
  /// or 0 and the angle in radians. A false native return throws with the error code read from the
  /// body, and on success LoadFromBody pulls the native result back.
  /// </summary>
  public virtual unsafe void SetParam([    MarshalAs(UnmanagedType.U1)]System.Boolean reverse_y, CFviAngle angle, System.Double move_x, System.Double move_y, System.Double scale_x, System.Double scale_y) {
    try {
      this.SaveToBody();
    } catch(CFviException tgt) {
      throw new CFviException(tgt.ErrorCode, "FVIL::Caliper::CFviAlignParam::SetParam", tgt.Message);
    }
    if(!NativeMethods.fviSetAlignParam((FVCL.Caliper.CFvAlignParam*)this.Body, reverse_y ? 1 : 0, angle.Radian, move_x, move_y, scale_x, scale_y))
      throw new CFviException(NativeMethods.fviGetError((FVCL.CFvObject*)this.Body), "FVIL::Caliper::CFviAlignParam::SetParam");
    this.LoadFromBody();
  }
  /// <summary>
  /// Unlike SetParam, no SaveToBody precedes the native reset, so managed edits are not pushed
  /// first. LoadFromBody then reloads from the reset body.
  /// </summary>
  public virtual unsafe void ResetParam() {
    if(!NativeMethods.fviResetAlignParam((FVCL.Caliper.CFvAlignParam*)this.Body))
      throw new CFviException(NativeMethods.fviGetError((FVCL.CFvObject*)this.Body), "FVIL::Caliper::CFviAlignParam::ResetParam");
    this.LoadFromBody();
  }
  /// <summary>
  /// Typed view of the pointer held in Body; the cast does not check the native object's actual
  /// type.
  /// </summary>
  internal unsafe FVCL.Caliper.CFvAlignParam* _fvcl() {
    return (FVCL.Caliper.CFvAlignParam*)this.Body;
  }
  /// <summary>
  /// The empty try only guarantees that base.Dispose(true) runs in finally; the finalizer path
  /// passes false straight through.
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
