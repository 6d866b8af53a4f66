/*
 * Wraps a native barcode reader behind a managed filter with one source image and no destination
 * image. The six parameter properties read and write the native object through Module1 calls, so
 * the managed class keeps no copy of them. The one exception is the Result wrapper, which is held
 * in m_Result and mirrored into the native body by its setter. Construction sizes the image lists
 * and attaches a fresh result. Copying, comparison and serialization walk the same parameters, and
 * disposal clears the result before the base runs its own disposal.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Xml.Serialization;
using FVIL.Data;
namespace FVIL.Barcode
{
  [Serializable]
  public partial class CFviBarcode : CFviImageParser
  {
  /// <summary>変換元画像の数。</summary>
    public const int SrcImageCount = 1;
  /// <summary>変換先画像の数。</summary>
    public const int DstImageCount = 0;
    /// <summary>
    /// Managed wrapper for the result. The Result setter keeps it and the native body's result
    /// pointer in step, so it is assigned through the property rather than through this field.
    /// </summary>
    protected CFviBarcodeResult m_Result;

  #region Statics.

    /// <summary>
    /// The six parameter values are added after the base data, each read live from the native body
    /// at call time; Result itself is not added.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("Count", this.Count);
      info.AddValue("Types", this.Types);
      info.AddValue("CheckDigit", this.CheckDigit);
      info.AddValue("Duplicate", this.Duplicate);
      info.AddValue("Timeout", this.Timeout);
      info.AddValue("WindowSize", this.WindowSize);
    }
  /// <summary>内部実体を作成する。</summary>
    internal void _Constructor()
    {
      // Image lists are sized here: one source and zero destinations.
      ResizeSrcImages(SrcImageCount);
      ResizeDstImages(DstImageCount);
      // Assigned through the private setter so the native body's result pointer is set to the new
      // result's body as well.
      Result = new CFviBarcodeResult();
    }
  /// <summary>コンストラクタ。</summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public CFviBarcode(IntPtr body) : base(body)
    {
      // If _Constructor throws, the finally block runs base.Dispose(true) so the partly built
      // object is torn down before the exception reaches the caller.
      bool IsConstructionSucceeded = false;
      try { _Constructor(); IsConstructionSucceeded = true; }
      finally { if (!IsConstructionSucceeded) { base.Dispose(true); } }
    }
  #endregion

  #region Destructors.
    private unsafe void _Destructor()
    {
      // Result is only touched while a body is attached, and a null Result is left alone.
      if (Body != IntPtr.Zero)
      {
      if (Result != null)
      { Result.Clear(); }
      }
    }
  #endregion
  #region Functions.
  #region Copy functions.
    /// <summary>フィルタのコピーを作成する。</summary>
    public override object Clone()
    {
      // Builds a new instance and copies every parameter and the result into it through CopyFrom.
      CFviBarcode newObj = new CFviBarcode();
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
      CFviBarcode _object = (CFviBarcode)@object;
      // Each setter writes into the native body and throws CFviException with INVALID_PARAMETER if
      // the native side rejects the value, which stops the copy partway.
      this.Count = _object.Count;
      this.Types = _object.Types;
      this.CheckDigit = _object.CheckDigit;
      this.Duplicate = _object.Duplicate;
      this.Timeout = _object.Timeout;
      this.WindowSize = _object.WindowSize;
      // Module1.CopyBarcodeResult gets the source result and this object's current result. Its
      // return value goes through the private setter, which also repoints the native result.
      this.Result = Module1.CopyBarcodeResult(_object.Result, this.Result);
      return this;
    }
    /// <summary>比較関数。</summary>
    /// <param name="object">比較対象オブジェクト。</param>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object @object)
    {
      // IsInstanceOfType is false for null and for any object that is not this runtime type or a
      // subclass of it, so those never compare equal.
      if (!(GetType().IsInstanceOfType(@object)))
        return false;

      // Any exception while reading values is reported as not equal.
      try 
      {
      CFviBarcode _object = (CFviBarcode)@object;
      if (Count != _object.Count)
        return false;
      if (Types != _object.Types)
        return false;
      if (CheckDigit != _object.CheckDigit)
        return false;
      if (Duplicate != _object.Duplicate)
        return false;
      if (Timeout != _object.Timeout)
        return false;
      if (WindowSize != _object.WindowSize)
        return false;
      if (Result != _object.Result)
        return false;
      return base.Equals(@object);
      }
      catch (Exception)
      { return false; }
    }
    /// <summary>ハッシュ関数。</summary>
    public override int GetHashCode()
    {
      // A constant hash stays consistent with Equals for mutable, natively stored parameters, at
      // the cost of putting every instance in the same bucket.
      return 0;
    }
    /// <summary>比較演算子。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(CFviBarcode ope1, CFviBarcode ope2)
    {
      // Two nulls are equal and a null left side is unequal to any instance; otherwise Equals
      // decides.
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    /// <summary>比較演算子。</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(CFviBarcode ope1, CFviBarcode ope2)
    {
      return !(ope1 == ope2);
    }
  #endregion
  #region Input and output.
    /// <summary>カスタマイズされた情報をボディに保存します。</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
      // The parameters are already written to the body by their setters, so only the base step
      // runs.
      base.SaveToBody();
    }
    /// <summary>カスタマイズされた情報をボディから読み込みます。</summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
      base.LoadFromBody();
    }
  #endregion
  #region Execution functions.
    /// <summary>フィルタ処理を行います。</summary>
    /// <exception cref="FVIL.Data.CFviException">エラーが発生した場合にスローされます。</exception>
    public override void Execute()
    {
      // Rethrows with the same error code but names this method as the function.
      try { base.Execute();}
      catch (CFviException ex) {throw new CFviException(ex.ErrorCode, "FVIL::Barcode::CFviBarcode::Execute");}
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
    /// </remarks>
    /// <exception cref="CFviException">例外が発生した場合にスローされます。</exception>
    public override void Validate(int option)
    {
      // Any CFviException from the base check is replaced by one carrying NOT_SUPPORTED, so the
      // base error code is not passed on; the overload below does the same.
      try { base.Validate(option); }
      catch (CFviException) {throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Barcode::CFviBarcode::Validate");}
    }
    /// <summary>パラメータを検査します。</summary>
    /// <exception cref="CFviException">例外が発生した場合にスローされます。</exception>
    public override void Validate()
    {
      try { base.Validate(); }
      catch (CFviException) {throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Barcode::CFviBarcode::Validate");}
    }
  #endregion
  #region Functions.
    /// <summary>フィルタで実行可能な画像かチェックします。</summary>
    public static unsafe int CheckValidity(CFviImage src)
    { return Module1.CheckCodeImage(src._fvcl()); }
  #endregion
  #endregion
  #region Properties.
  /// <summary>バーコードの詳細情報の出力先となるクラス。</summary>
    [Category("OUT")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.Result")]
    [ReadOnly(true)]
    [XmlIgnore]
    public virtual CFviBarcodeResult Result { get { return m_Result; } private set { m_Result = value; unsafe { _fvcl()->Result = value == null ? null : value._fvcl(); } } }
  /// <summary>認識するバーコードの数。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.Count")]
    public virtual int Count
    {
      // Read straight from the native body on every get.
      get { unsafe {return Module1.GetCount(_fvcl());} }
      // A false return from the native setter means the value was rejected; it becomes
      // CFviException with INVALID_PARAMETER, and the other parameter setters follow the same
      // pattern.
      set { unsafe {if (!Module1.SetCount(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcode::Count::set");}} }
    }

  /// <summary>認識するバーコードの種類。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.Types")]
    public virtual BarcodeType Types
    {
      // Stored natively as an int and cast to BarcodeType on the way out and back to int on the
      // way in.
      get { unsafe {return (BarcodeType)Module1.GetTypes(_fvcl());} }
      set { unsafe {if (!Module1.SetTypes(_fvcl(), (int)value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcode::Types::set");}} }
    }

  /// <summary>チェックデジットを行うかどうかを指定します。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.CheckDigit")]
    public virtual bool CheckDigit
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { unsafe {return Module1.GetCheckDigit(_fvcl());} }
      [param: MarshalAs(UnmanagedType.U1)]
      set { unsafe {if (!Module1.SetCheckDigit(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcode::CheckDigit::set");}} }
    }

  /// <summary>バーコードの重複を許すかどうかを指定します。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.Duplicate")]
    public virtual bool Duplicate
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { unsafe {return Module1.GetDuplicate(_fvcl());} }
      [param: MarshalAs(UnmanagedType.U1)]
      set { unsafe {if (!Module1.SetDuplicate(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcode::Duplicate::set");}} }
    }

  /// <summary>タイムアウト時間。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.Timeout")]
    public virtual double Timeout
    {
      get { unsafe {return Module1.GetTimeout(_fvcl());} }
      set { unsafe {if (!Module1.SetTimeout(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcode::Timeout::set");}} }
    }

  /// <summary>ウィンドウ率。</summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.Barcode.CFviBarcode.WindowSize")]
    public virtual int WindowSize
    {
      get { unsafe {return Module1.GetWindowSize(_fvcl());} }
      set { unsafe {if (!Module1.SetWindowSize(_fvcl(), value)) {throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcode::WindowSize::set");}} }
    }
  #endregion
  #region Attributes

  #endregion
  #region Fields

  #endregion
  #region Internal Functions.
  #pragma warning disable 1591
    /// <summary>
    /// Reinterprets Body as the native barcode object; the pointer is only usable while Body is
    /// nonzero.
    /// </summary>
    internal unsafe FVCL.Barcode.CFvBarcode* _fvcl() { return (FVCL.Barcode.CFvBarcode*)Body.ToPointer(); }
  #pragma warning disable 1591

  #endregion
  #region Overrides

    /// <summary>デストラクタ。</summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // When disposing is true the result is cleared first, and the finally block makes sure the
      // base still disposes if that throws. On the other path only base.Dispose(false) runs.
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
