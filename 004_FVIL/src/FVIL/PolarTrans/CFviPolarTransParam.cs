/*
 * Describes the sector to unwrap: the origin in the source image, the size of the cut-out
 * rectangle and where the origin lands in the output. It also holds the radius, the start and
 * range angles and the output coordinate mode. Every value is stored in the native parameter
 * object reached through Body, so each getter reads it live. Each setter writes at once and throws
 * CFviException with INVALID_PARAMETER when the native side rejects the value. That is why
 * SaveToBody and LoadFromBody are empty and why copying and comparison walk the eight properties
 * in turn.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVIL.Data;
namespace FVIL.PolarTrans
{
  /// <summary>展開パラメータを表すクラスです。</summary>
  /// <remarks>
  /// 変換元画像から切り出される矩形のことを切り出し矩形とよびます。<br/>
  /// 切り出し矩形から作られる画像を変換先画像とよびます。<br/>
  /// 中心座標とは、中心を原点として切り出し矩形の座標を考えたときの座標のことです。<br/>
  /// </remarks>
  [Serializable]
  public partial class CFviPolarTransParam : CFviDataObject
  {
  /// <summary>クラスを識別するためのIDです。</summary>
    public const int DataID = 1700;

  #region Statics.

    /// <summary>
    /// Eight values are added after the base data, each read from the native body at call time.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("OriginIn", this.OriginIn);
      info.AddValue("Width", this.Width);
      info.AddValue("Height", this.Height);
      info.AddValue("OriginOut", this.OriginOut);
      info.AddValue("Radius", this.Radius);
      info.AddValue("StartAngle", this.StartAngle);
      info.AddValue("RangeAngle", this.RangeAngle);
      info.AddValue("CoordinateMode", this.CoordinateMode);
    }
  /// <summary>内部実体を作成する。</summary>
    internal void _Constructor()
    {
           }
  /// <summary>コンストラクタ。</summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public CFviPolarTransParam(IntPtr body) : base(body) { }
  #endregion

  #region Destructors.
    private unsafe void _Destructor()
    { }
  #endregion
  #region Functions.
  #region Class identification.
    /// <summary>クラスを識別するためのIDを返します。</summary>
    public override int GetDataID()
    {
      // Returns the fixed class identifier 1700.
      return DataID;
    }
  #endregion
  #region Copy functions.
    /// <summary>パラメータのコピーを作成する。</summary>
    public override object Clone()
    {
      // Builds a new instance and copies all eight values into it through CopyFrom.
      CFviPolarTransParam newObj = new CFviPolarTransParam();
      newObj.CopyFrom(this);
      return newObj;
    }

    /// <summary>パラメータをコピーする。</summary>
    public override object CopyFrom(object @object)
    {
      // Copying onto itself returns immediately.
      if (ReferenceEquals(@object, this))
        return this;

      base.CopyFrom(@object);
      // The cast throws InvalidCastException for any other type, after base.CopyFrom has already
      // run.
      CFviPolarTransParam _object = (CFviPolarTransParam)@object;
      // Each assignment is a native write. A rejected value throws and leaves the copy only partly
      // done.
      this.OriginIn = _object.OriginIn;
      this.Width = _object.Width;
      this.Height = _object.Height;
      this.OriginOut = _object.OriginOut;
      this.Radius = _object.Radius;
      this.StartAngle = _object.StartAngle;
      this.RangeAngle = _object.RangeAngle;
      this.CoordinateMode = _object.CoordinateMode;
      return this;
    }
    /// <summary>比較演算子。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(CFviPolarTransParam ope1, CFviPolarTransParam ope2)
    {
      // Two nulls are equal and a null left side is unequal to any instance; otherwise Equals
      // decides.
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    /// <summary>比較演算子。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(CFviPolarTransParam ope1, CFviPolarTransParam ope2)
    {
      return !(ope1 == ope2);
    }
    /// <summary>比較関数。</summary>
    /// <param name="object">比較対象オブジェクト。</param>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object @object)
    {
      // IsInstanceOfType is false for null and for objects not of this runtime type or a subclass
      // of it.
      if (!(GetType().IsInstanceOfType(@object)))
        return false;

      // Any exception while reading native values is reported as not equal.
      try 
      {
      CFviPolarTransParam _object = (CFviPolarTransParam)@object;
      // Both sides of every comparison are fresh reads from the native objects.
      if (OriginIn != _object.OriginIn)
        return false;
      if (Width != _object.Width)
        return false;
      if (Height != _object.Height)
        return false;
      if (OriginOut != _object.OriginOut)
        return false;
      if (Radius != _object.Radius)
        return false;
      if (StartAngle != _object.StartAngle)
        return false;
      if (RangeAngle != _object.RangeAngle)
        return false;
      if (CoordinateMode != _object.CoordinateMode)
        return false;
      return base.Equals(@object);
      }
      catch (Exception)
      { return false; }
    }
    /// <summary>ハッシュ関数。</summary>
    public override int GetHashCode()
    {
      // A constant hash stays consistent with Equals, though every instance shares one bucket.
      return 0;
    }
  #endregion
  #region Input and output.
    /// <summary>カスタマイズされた情報をボディに保存します。</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
    }
    /// <summary>カスタマイズされた情報をボディから読み込みます。</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
    }
  #endregion
  #endregion
  #region Properties.
  /// <summary>展開の中心となる座標を格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.OriginIn")]
    public virtual CFviPoint OriginIn
    { get { unsafe {FVCL.Data.CFvPoint* point = Module1.GetOriginIn(_fvcl()); return new CFviPoint(*(double*)((byte*)point + 16), *(double*)((byte*)point + 24));} }
      // X and Y are passed to the native side as separate doubles. The getter reads them back from
      // byte offsets 16 and 24 of the native point.
      set { unsafe {if (!Module1.SetOriginIn(_fvcl(), value.X, value.Y)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::OriginIn::set");}} } }
  /// <summary>切り出し矩形の幅を格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.Width")]
    public virtual double Width
    {
      get { unsafe {return Module1.GetWidth(_fvcl());} }
      // A false return means the native side rejected the width and becomes CFviException with
      // INVALID_PARAMETER.
      set { unsafe {if (!Module1.SetWidth(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::Width::set");}} }
    }

  /// <summary>切り出し矩形の高さを格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.Height")]
    public virtual double Height
    {
      get { unsafe {return Module1.GetHeight(_fvcl());} }
      set { unsafe {if (!Module1.SetHeight(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::Height::set");}} }
    }

  /// <summary>原点の変換先画像の中の座標を格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.OriginOut")]
    public virtual CFviPoint OriginOut
    { get { unsafe {FVCL.Data.CFvPoint* point = Module1.GetOriginOut(_fvcl()); return new CFviPoint(*(double*)((byte*)point + 16), *(double*)((byte*)point + 24));} }
      // Passes X and Y as separate doubles, matching the offset 16 and 24 reads in the getter.
      set { unsafe {if (!Module1.SetOriginOut(_fvcl(), value.X, value.Y)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::OriginOut::set");}} } }
  /// <summary>中心（OriginIn）から切り出し矩形までの距離を格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.Radius")]
    public virtual double Radius
    {
      get { unsafe {return Module1.GetRadius(_fvcl());} }
      // A rejected radius throws CFviException with INVALID_PARAMETER.
      set { unsafe {if (!Module1.SetRadius(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::Radius::set");}} }
    }

  /// <summary>切り出し矩形の下側の辺が中心となす角度を格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.StartAngle")]
    public virtual CFviAngle StartAngle
    { get { unsafe {FVCL.Data.CFvAngle* body = Module1.GetStartAngle(_fvcl()); return new CFviAngle { Radian = Module1.GetDegrees(body) };} }
      // The native setter takes the angle in degrees, so value.Degree is passed.
      set { unsafe {if (!Module1.SetStartAngle(_fvcl(), value.Degree)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::StartAngle::set");}} } }
  /// <summary>切り出し矩形が中心に対してx軸の正の方向となす角度を格納するメンバです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.RangeAngle")]
    public virtual CFviAngle RangeAngle
    { get { unsafe {FVCL.Data.CFvAngle* body = Module1.GetRangeAngle(_fvcl()); return new CFviAngle { Radian = Module1.GetDegrees(body) };} }
      // The angle is passed in degrees, as for StartAngle.
      set { unsafe {if (!Module1.SetRangeAngle(_fvcl(), value.Degree)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::RangeAngle::set");}} } }
  /// <summary>変換先画像の座標系出力モード</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTransParam.CoordinateMode")]
    public virtual CoordinateMode CoordinateMode
    {
      // Stored natively as an int and cast to CoordinateMode in both directions.
      get { unsafe {return (CoordinateMode)Module1.GetCoordinateMode(_fvcl());} }
      set { unsafe {if (!Module1.SetCoordinateMode(_fvcl(), (int)value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTransParam::CoordinateMode::set");}} }
    }
  #endregion
  #region Attributes

  #endregion
  #region Fields

  #endregion
  #region Internal Functions.
  #pragma warning disable 1591
    /// <summary>
    /// Reinterprets Body as the native parameter object; the pointer is only usable while Body is
    /// nonzero.
    /// </summary>
    internal unsafe FVCL.PolarTrans.CFvPolarTransParam* _fvcl() { return (FVCL.PolarTrans.CFvPolarTransParam*)Body.ToPointer(); }
  #pragma warning disable 1591

  #endregion
  #region Overrides

    /// <summary>デストラクタ。</summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // _Destructor is empty, so disposing comes down to the base call, which the finally block
      // runs even if _Destructor throws.
      if (disposing)
      {
    try
    {
       _Destructor();
    }
    finally
    {
      base.Dispose(true);
    }
      }
      else
      {
    base.Dispose(false);
      }
    }

  #endregion
  }
}
