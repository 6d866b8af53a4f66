/*
 * Wraps a native polar unwrapping filter that maps a sector around an origin onto a rectangular
 * image, with one source and one destination image. The geometry lives in a CFviPolarTransParam
 * that wraps memory obtained from this filter's native body once in _Constructor and kept for the
 * object's lifetime. Invert, ClearBackMode and SamplingMode are read and written directly on the
 * native filter. Setting Param copies values into that existing wrapper instead of replacing it,
 * and SaveToBody and LoadFromBody forward to it after the base. Copying, comparison and
 * serialization cover Param plus the three flags.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVIL.Data;
namespace FVIL.PolarTrans
{
  /// <summary>原点を中心として扇形の形に切り取った画像を矩形の画像に変換するクラスです。</summary>
  [Serializable]
  public partial class CFviPolarTrans : CFviImageParser
  {
  /// <summary>変換元画像の数。</summary>
    public const int SrcImageCount = 1;
  /// <summary>変換先画像の数。</summary>
    public const int DstImageCount = 1;
    /// <summary>
    /// Never replaced after construction. The Param setter copies into it, so writes keep landing
    /// in the memory obtained from the filter's body.
    /// </summary>
    protected CFviPolarTransParam m_Param;

  #region Statics.

    /// <summary>
    /// Param and the three flags are added after the base data; the flags are read live from the
    /// native body.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("Param", this.Param);
      info.AddValue("Invert", this.Invert);
      info.AddValue("ClearBackMode", this.ClearBackMode);
      info.AddValue("SamplingMode", this.SamplingMode);
    }
  /// <summary>内部実体を作成する。</summary>
    internal unsafe void _Constructor()
    {
      ResizeSrcImages(SrcImageCount);
      ResizeDstImages(DstImageCount);
      // Module1.GetParam returns a pointer taken from this filter's native body, which is wrapped
      // here rather than given a separately allocated parameter body.
      m_Param = new CFviPolarTransParam(new IntPtr(Module1.GetParam((FVCL.PolarTrans.CFvPolarTrans*)Body.ToPointer())));
      // Set because the wrapped pointer comes from this filter's body rather than belonging to the
      // wrapper on its own.
      m_Param.DenyDisposeBody = true;
    }
  /// <summary>コンストラクタ。</summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public CFviPolarTrans(IntPtr body) : base(body)
    {
      // If _Constructor throws, base.Dispose(true) tears the partly built object down before the
      // exception continues to the caller.
      bool IsConstructionSucceeded = false;
      try { _Constructor(); IsConstructionSucceeded = true; }
      finally { if (!IsConstructionSucceeded) { base.Dispose(true); } }
    }
  #endregion

  #region Destructors.
    private unsafe void _Destructor()
    { }
  #endregion
  #region Functions.
  #region Copy functions.
    /// <summary>フィルタのコピーを作成する。</summary>
    public override object Clone()
    {
      // Copies Param and the three flags into a new filter through CopyFrom.
      CFviPolarTrans newObj = new CFviPolarTrans();
      newObj.CopyFrom(this);
      return newObj;
    }

    /// <summary>フィルタをコピーする。</summary>
    public override object CopyFrom(object @object)
    {
      // Copying onto itself returns immediately.
      if (ReferenceEquals(@object, this))
        return this;

      base.CopyFrom(@object);
      // The cast throws InvalidCastException for any other type, after base.CopyFrom has already
      // run.
      CFviPolarTrans _object = (CFviPolarTrans)@object;
      // Goes through the Param setter, which writes the values into this filter's own parameter
      // object instead of sharing the source's.
      this.Param = _object.Param;
      this.Invert = _object.Invert;
      this.ClearBackMode = _object.ClearBackMode;
      this.SamplingMode = _object.SamplingMode;
      return this;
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

      // Any exception while reading values is reported as not equal.
      try 
      {
      CFviPolarTrans _object = (CFviPolarTrans)@object;
      // Uses CFviPolarTransParam's operator, which compares its eight values rather than
      // references.
      if (Param != _object.Param)
        return false;
      if (Invert != _object.Invert)
        return false;
      if (ClearBackMode != _object.ClearBackMode)
        return false;
      if (SamplingMode != _object.SamplingMode)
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
    /// <summary>比較演算子。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(CFviPolarTrans ope1, CFviPolarTrans ope2)
    {
      // Two nulls are equal and a null left side is unequal to any instance; otherwise Equals
      // decides.
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    /// <summary>比較演算子。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(CFviPolarTrans ope1, CFviPolarTrans ope2)
    {
      return !(ope1 == ope2);
    }
  #endregion
  #region Input and output.
    /// <summary>カスタマイズされた情報をボディに保存します。</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
      base.SaveToBody();
      // Param keeps its values natively and its own SaveToBody is empty, so this call adds nothing
      // to the base step; the same holds for LoadFromBody below.
      Param.SaveToBody();
    }
    /// <summary>カスタマイズされた情報をボディから読み込みます。</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
      base.LoadFromBody();
      Param.LoadFromBody();
    }
  #endregion
  #region Execution functions.
    /// <summary>フィルタ処理を行います。</summary>
    /// <remarks>
    /// 確保してある変換先用の画像がNULLの場合は、変換元の画像と同じサイズの画像が自動的に確保され、<br/>
    /// その画像に結果が保存されますのでResultImageを使用して処理結果にアクセスする事ができます。<br/>
    /// </remarks>
    /// <exception cref="FVIL.Data.CFviException">例外が発生した場合にスローされます。</exception>
    public override void Execute()
    {
      // Rethrows with the same error code but names this method as the function.
      try { base.Execute();}
      catch (CFviException ex) {throw new CFviException(ex.ErrorCode, "FVIL::PolarTrans::CFviPolarTrans::Execute");}
    }
    /// <summary>パラメータチェックをします。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool IsValid()
    {
      return base.IsValid();
    }
    /// <summary>パラメータを検査します。</summary>
    /// <param name="option">検査オプション</param>
    /// <remarks>
    /// 変換元に指定した画像が<c><paramref name="option"/></c>で示す条件に合致するかどうか検査する<br/>
    /// <br/>
    /// <c><paramref name="option"/></c>に指定できる値は{@link PolarTransFiltterOptionEnumerator 展開
    /// オプション列挙子}から取得できます。複数のオプションを指定する場合は、ビット演算の論理和で指定
    /// してください。
    /// </remarks>
    /// <exception cref="CFviException">例外が発生した場合にスローされます。</exception>
    public override void Validate(int option)
    {
      // The base error code is kept here and only the function name changes; the overload below
      // does the same.
      try { base.Validate(option); }
      catch (CFviException ex) {throw new CFviException(ex.ErrorCode, "FVIL::PolarTrans::CFviPolarTrans::Validate");}
    }
    /// <summary>パラメータを検査します。</summary>
    /// <remarks>
    /// 変換元に指定した画像が展開に必要な条件を満たしているか検査する<br/>
    /// </remarks>
    /// <exception cref="CFviException">例外が発生した場合にスローされます。</exception>
    public override void Validate()
    {
      try { base.Validate(); }
      catch (CFviException ex) {throw new CFviException(ex.ErrorCode, "FVIL::PolarTrans::CFviPolarTrans::Validate");}
    }
  #endregion
  #region Functions.
    /// <summary>フィルタで実行可能な画像かチェックします。</summary>
    /// <remarks>
    /// srcで指定された画像がフィルタで実行可能な画像かチェックし、同時にフィルタで<br/>
    /// 使用可能な展開処理指定子を返却します。<br/>
    /// 返却された展開処理指定子を（{@link PolarTransFiltterOptionEnumerator 展開オプション列挙子}）
    /// で指定するフィルタ関数を使用することで展開が可能となります。
    /// </remarks>
    public static unsafe int CheckValidity(CFviImage src)
    { return Module1.CheckPolarTransSource(src._fvcl()); }
  #endregion
  #endregion
  #region Properties.
  /// <summary>展開時に指定するパラメータ。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Paint.CFviPolarTrans.Param")]
    public virtual CFviPolarTransParam Param
    {
      get { return m_Param; }
      // Copies the values of the given object into the existing wrapper; the reference passed in
      // is not kept.
      set { m_Param.CopyFrom(value); }
    }

  /// <summary>画像の上下反転を行うかどうかです。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTrans.Invert")]
    public virtual bool Invert
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { unsafe {return Module1.GetInvert(_fvcl());} }
      // A false return from the native setter means rejection and becomes CFviException with
      // INVALID_PARAMETER; ClearBackMode and SamplingMode follow the same pattern.
      [param: MarshalAs(UnmanagedType.U1)]
      set { unsafe {if (!Module1.SetInvert(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTrans::Invert::set");}} }
    }
  /// <summary>切り出し矩形の角度が90度を超える場合に、背景を黒で塗りつぶすかどうかを指定します。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTrans.ClearBackMode")]
    public virtual bool ClearBackMode
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { unsafe {return Module1.GetClearBackMode(_fvcl());} }
      [param: MarshalAs(UnmanagedType.U1)]
      set { unsafe {if (!Module1.SetClearBackMode(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTrans::ClearBackMode::set");}} }
    }
  /// <summary>サンプリング方法。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.PolarTrans.CFviPolarTrans.SamplingMode")]
    public virtual SamplingMode SamplingMode
    {
      // Stored natively as an int and cast to SamplingMode in both directions.
      get { unsafe {return (SamplingMode)Module1.GetSamplingMode(_fvcl());} }
      set { unsafe {if (!Module1.SetSamplingMode(_fvcl(), (int)value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::CFviPolarTrans::SamplingMode::set");}} }
    }
  #endregion
  #region Attributes

  #endregion
  #region Fields

  #endregion
  #region Internal Functions.
  #pragma warning disable 1591
    /// <summary>
    /// Reinterprets Body as the native polar transform object; the pointer is only usable while
    /// Body is nonzero.
    /// </summary>
    internal unsafe FVCL.PolarTrans.CFvPolarTrans* _fvcl() { return (FVCL.PolarTrans.CFvPolarTrans*)Body.ToPointer(); }
  #pragma warning disable 1591

  #endregion
  #region Overrides

    /// <summary>デストラクタ。</summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Nothing is torn down before the base; the finally block runs base.Dispose(true) either
      // way.
      if (disposing)
      {
    try
    {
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
