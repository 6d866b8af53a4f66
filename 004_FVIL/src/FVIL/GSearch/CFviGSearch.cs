/*
 * Wraps the native GSearch engine as an image parser that takes one source image and produces no
 * output images, exposing its result, parameter block, limits and continue option as managed
 * properties. _Constructor, run from the body constructor, sizes the image slots, creates the
 * result and binds it to the engine, and wraps the engine's own parameter block. Result and Param
 * stay tied to the engine: the Result setter also writes the engine's result pointer, and the
 * Param setter copies into the existing wrapper instead of replacing it. SaveToBody and
 * LoadFromBody forward to Param after the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.GSearch
{
  /// <summary>
  /// 画像から幾何模様を高精度に探索します。
  /// </summary>
  [Serializable]
  public partial class CFviGSearch : CFviImageParser
  {
    #region 定数宣言
    /// <summary>
    /// 入力画像の枚数を示します。
    /// </summary>
    public const int SrcImageCount = 1;
    /// <summary>
    /// 出力画像の枚数を示します。
    /// </summary>
    public const int DstImageCount = 0;
    #endregion

    #region メンバ変数宣言
    /// <summary>
    /// 結果を表すメンバ変数です。
    /// </summary>
    protected CFviGSearchResult m_Result;
    /// <summary>
    /// パラメータを表すメンバ変数です。
    /// </summary>
    protected CFviGSearchParam m_Param;
    /// <summary>
    /// 最大サイズXを表すメンバ変数です。
    /// </summary>
    protected int m_MaxOrgSizeX; // 2048
    /// <summary>
    /// 最大サイズYを表すメンバ変数です。
    /// </summary>
    protected int m_MaxOrgSizeY; // 2048
    /// <summary>
    /// 最大探索数を表すメンバ変数です。
    /// </summary>
    protected int m_MaxObjNum; // 1024
    /// <summary>
    /// キャッシュ画素数を表すメンバ変数です。
    /// </summary>
    protected int m_CashPwNum; // -1
    #endregion

    #region 初期化/解放
    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    internal void _Constructor()
    { 
      // 入出力画像エリア数を確保する。
      this.ResizeSrcImages(CFviGSearch.SrcImageCount);
      // One source slot and no destination slots, as set by the class constants.
      this.ResizeDstImages(CFviGSearch.DstImageCount); 
      // 結果インスタンスを生成する。
      this.Result = new CFviGSearchResult();
      // パラメータインスタンスを生成する。
      unsafe
      {
        FVCL.GSearch.CFvGSearch* engine;
        CFviGSearchParam param;
        IntPtr paramBody;
        engine = (FVCL.GSearch.CFvGSearch*)this.Body.ToPointer();
        // The parameter wrapper is built on the parameter block returned by GetParam for this
        // engine, so changes made through Param act on that block.
        paramBody = new IntPtr(NativeMethods.GetParam(engine));
        param = new CFviGSearchParam(paramBody);
        m_Param = param;
        // The wrapper is flagged with DenyDisposeBody because its body came from the engine rather
        // than being allocated for the wrapper.
        param.DenyDisposeBody = true;
      }
      
      // 制限値を取得する。
      m_MaxOrgSizeX = 2048;
      // These limits are fixed values assigned here rather than read from the engine; the
      // read-only properties below report them.
      m_MaxOrgSizeY = 2048;
      m_MaxObjNum = 1024;
      m_CashPwNum = -1;
    }
    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    /// <param name="body">本体オブジェクトのアドレスを指定します。</param>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviGSearch(IntPtr body): base(body)
    {
      // If initialization fails, the base is disposed before rethrowing, so a partly built object
      // does not keep its body.
      try
      { 
        this._Constructor();
      }
      catch (Exception)
      { 
        base.Dispose(true);
        throw;
      }
    }
    #endregion

    #region ISerializable" の実装 
    /// <summary>
    /// シリアライズに必要な情報を返します。
    /// </summary>
    /// <param name="info">必須です。シリアライズに必要なデータが格納される SerializationInfo を指定します。</param>
    /// <param name="context">必須です。この直列化のターゲットのソースと宛先を記述する StreamingContext を指定します。</param>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // 既定の動作を行う。
      base.GetObjectData(info, context);
      // Result プロパティはシリアライズしない。
      // Param プロパティをシリアライズする。
      info.AddValue("MaxOrgSizeX", this.MaxOrgSizeX);
      info.AddValue("MaxOrgSizeY", this.MaxOrgSizeY);
      info.AddValue("MaxObjNum", this.MaxObjNum);
      info.AddValue("CashPwNum", this.CashPwNum);
      // Param is stored as an object, and ContinueOption is read from the engine at the moment of
      // serialization.
      info.AddValue("Param", this.Param);
      info.AddValue("ContinueOption", this.ContinueOption);
    }
    #endregion

    #region ICloneable" の実装
    /// <summary>
    /// このオブジェクトと同じ型をもつ新しいオブジェクトを作成します。
    /// </summary>
    /// <returns>作成されたインスタンスを返します。</returns>
    public override Object Clone() 
    {
      // インスタンスを生成する。
      CFviGSearch clone;
      // CopyFrom copies the base state, the result, the parameters and the continue option into
      // the new instance.
      clone = new CFviGSearch();
      clone.CopyFrom(this);
      return clone;
    }
    #endregion

    #region "IEcopyable" の実装
    /// <summary>
    /// 自分自身に指定されたオブジェクトをコピーします。
    /// </summary>
    /// <param name="object">コピーするオブジェクトを指定します。</param>
    /// <returns>コピー後の自分自分を返します。</returns>
    public override Object CopyFrom(Object @object)
    {
      // 自分同士の場合、コピーしない。
      if (Object.ReferenceEquals(@object, this)) return this;
      // 既定の動作を行う。
      base.CopyFrom(@object);
      // 指定されたオブジェクトを変換する。
      CFviGSearch source;
      // A source that is not a CFviGSearch makes this cast throw, after base.CopyFrom has already
      // run.
      source = (CFviGSearch)@object;
      // 結果をコピーする。
      Result = NativeMethods.CopyResult(source.Result, Result);
      // パラメータをコピーする。
      Param = source.Param;
      // 継続フラグオプションをコピーする。
      ContinueOption = source.ContinueOption;
      return this;
    }
    #endregion

    #region Object のメンバ"のオーバーライド
    /// <summary>
    /// このオブジェクトを、指定されたオブジェクトと等しいかどうかを判定します。
    /// </summary>
    /// <param name="object">等しいかどうかを判定するオブジェクトを指定します。</param>
    /// <returns>等しいかどうかの判定結果を返します。</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean Equals(Object @object)
    {
      // 他のThisと異なる場合、NGとする。
      if (!this.GetType().IsInstanceOfType(@object)) return false;
      // Result and Param are compared through their == operators, then ContinueOption, then the
      // base state; any exception during the comparison yields false instead of propagating.
      try
      {
        // 指定されたオブジェクトを変換する。
        CFviGSearch other;
        other = (CFviGSearch)@object;
        // 結果インスタンスが等しくない場合、NGとする。
        if (Result != other.Result) return false;
        // パラメータが等しくない場合、NGとする。
        if (Param != other.Param) return false;
        // 継続フラグオプションが等しくない場合、NGとする。
        if (ContinueOption != other.ContinueOption) return false;
        return base.Equals(@object);
      }
      catch (Exception)
      {
        return false;
      }
    }
    /// <summary>
    /// Object型のハッシュ値を計算するメソッドのオーバーライド
    /// </summary>
    /// <returns>ハッシュ値を返します。</returns>
#pragma warning disable 809
    public override Int32 GetHashCode()
    {
      // A constant hash puts every instance in one bucket, which stays consistent with Equals
      // whatever it compares.
      return 0;
    }
#pragma warning restore 809
    #endregion

    #region オペレータのオーバーライド
    /// <summary>
    /// インスタンスが等しいかどうかの判定
    /// </summary>
    /// <param name="ope1">指定された左辺のオペランドが等しい場合は true。それ以外の場合は false。</param>
    /// <param name="ope2">指定された右辺のオペランドが等しい場合は true。それ以外の場合は false。</param>
    /// <returns>インスタンスが等しいかどうかを返します。</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static Boolean operator ==(CFviGSearch ope1, CFviGSearch ope2)
    {
      // ReferenceEquals keeps the null test from recursing into this operator.
      if (Object.ReferenceEquals(ope1, null))
      {
        // ope1がnullの場合、ope2がnullであることで、等しい判定にしている。
        return Object.ReferenceEquals(ope2, null);
      }
      else
      {
        return ope1.Equals(ope2);
      }
    }
    /// <summary>
    /// インスタンスが等しくないかどうかの判定
    /// </summary>
    /// <param name="ope1">指定された左辺のオペランドが等しくない場合は true。それ以外の場合は false。</param>
    /// <param name="ope2">指定された右辺のオペランドが等しくない場合は true。それ以外の場合は false。</param>
    /// <returns>インスタンスが等しくないかどうかを返します。</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static Boolean operator !=(CFviGSearch ope1, CFviGSearch ope2)
    {
      return !(ope1 == ope2);
    }
    #endregion

    #region 内部メソッド
    /// <summary>
    /// パラメータ情報を本体に設定します。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
      // 既定の動作を行う。
      base.SaveToBody();
      // 内包プロパティを保存する。
      Param.SaveToBody();
    }

    /// <summary>
    /// パラメータ情報を本体から取得します。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
      // 既定の動作を行う。
      base.LoadFromBody();
      // 内包プロパティを取得する。
      Param.LoadFromBody();
    }
    #endregion

    #region パラメータ定義

    /// <summary>
    /// 読み込み可能な原画像の最大サイズXを取得します。
    /// </summary>
    [ReadOnly(true)]
    [Category("Status")]
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.MaxOrgSizeX")]
    public virtual int MaxOrgSizeX { get { return m_MaxOrgSizeX; } }

    /// <summary>
    /// 読み込み可能な原画像の最大サイズYを取得します。
    /// </summary>
    [Category("Status")]
    [ReadOnly(true)]
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.MaxOrgSizeY")]
    public virtual int MaxOrgSizeY { get { return m_MaxOrgSizeY; } }

    /// <summary>
    /// 処理中に使用される候補候補点のバッファ上の限界数を取得します。
    /// </summary>
    [ReadOnly(true)]
    [Category("Status")]
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.MaxObjNum")]
    public virtual int MaxObjNum { get { return m_MaxObjNum; } }

    /// <summary>
    /// 処理中に使用されるキャッシュ上の画素数を取得します。
    /// </summary>
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.CashPwNum")]
    [ReadOnly(true)]
    [Category("Status")]
    public virtual int CashPwNum { get { return m_CashPwNum; } }
    #endregion

    #region メソッドの定義

    #region Execute
    /// <summary>
    /// パラメータをオブジェクトに再設定して実行します。
    /// </summary>
    /// <exception cref="CFviException">異常終了時にあらわれる例外。<br/></exception>
    public override void Execute()
    {
      try
      {
        // 既定の動作を行う。
        base.Execute();
      }
      catch (CFviException exception)
      {
        // Only CFviException is rewrapped: its error code is kept, but the location becomes this
        // method. Other exceptions pass through unchanged.
        throw new CFviException(exception.ErrorCode, "FVIL::GSearch::CFviGSearch::Execute");
      }
    }
    #endregion
    
    #region IsValid
    /// <summary>
    /// 入出力情報の整合性を検証します。
    /// </summary>
    /// <returns>正常である場合は True。異常である場合は False。</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean IsValid()
    {
      return base.IsValid();
    }
    #endregion

    #region Validate
    /// <summary>
    /// 入出力情報の整合性を検証します。
    /// </summary>
    /// <exception cref="CFviException">異常終了時にあらわれる例外。<br/>
    /// 	<b>0021</b> - 入出力画像の属性情報不正</exception>
    public override void Validate(int option)
    {
      try
      {
        // 既定の動作を行う。
        base.Validate(option);
      }
      catch (CFviException)
      {
        // Any CFviException from the base, whatever its code, is replaced by NOT_SUPPORTED, with
        // this method as the location.
        throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GSearch::CFviGSearch::Validate");
      }
    }

    /// <summary>
    /// 入出力情報の整合性を検証します。
    /// </summary>
    /// <exception cref="CFviException">異常終了時にあらわれる例外。<br/>
    /// 	<b>0021</b> - 入出力画像の属性情報不正</exception>
    public override void Validate()
    {
      try
      {
        // 既定の動作を行う。
        base.Validate();
      }
      catch (CFviException)
      {
        // Same conversion as Validate(int): every CFviException becomes NOT_SUPPORTED.
        throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::GSearch::CFviGSearch::Validate");
      }
    }
    #endregion

    #region CheckValidity
    
    /// <summary>
    /// 指定された画像が、モジュールが処理できる条件を満たしているかどうかの検証を行います。
    /// </summary>
    /// <param name="src">検証する画像を指定します。</param>
    /// <returns>処理できる場合は １、そうでない場合は ０を返します。</returns>
    public static unsafe Int32 CheckValidity(FVIL.Data.CFviImage src)
    {
      // src must not be null, because its native pointer is taken directly and passed to the
      // engine's check.
      return NativeMethods.CheckValidity(src._fvcl());
    }

    #endregion

    #endregion

    #region プロパティの定義

    #region Result

    /// <summary>
    /// メジャーID、マイナーID、結果数、原画像サイズXおよび原画像サイズYを含む結果情報を取得します。
    /// </summary>
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.Result")]
    [XmlIgnore]
    [ReadOnly(true)]
    [Category("OUT")]
    public virtual CFviGSearchResult Result
    {
      get
      {
        return m_Result;
      }
      private set
      {
        m_Result = value;
        // Keeps the engine's result pointer in step with m_Result, and null clears the engine's
        // pointer; being private, the setter is used only by _Constructor and CopyFrom.
        unsafe { _fvcl()->Result = value == null ? null : (FVCL.GSearch.CFvGSearchResult*)value.Body.ToPointer(); }
      }
    }
    #endregion //Result

    #region Param

    /// <summary>
    /// パラメータオブジェクトを取得します。
    /// </summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.Param")]
    public virtual CFviGSearchParam Param
    {
      get
      {
        return m_Param;
      }
      set
      {
        // Copies into the existing wrapper rather than replacing it, so m_Param keeps referring to
        // the engine's parameter block.
        m_Param.CopyFrom(value);
      }
    }
    #endregion //Param

    #region ContinueOption

    /// <summary>
    /// オブジェクトの内部情報を毎回初期化するか、あるいは続きから探索するかを制御するオプションを取得又は設定します。
    /// </summary>
    [Category("Parameter")]
    [CFviDescription("P:FVIL.GSearch.CFviGSearch.ContinueOption")]
    public virtual unsafe ContinueOption ContinueOption
    {
      get
      {
        // Read from the engine on every access; no managed copy is kept.
        return (ContinueOption)NativeMethods.GetContinueOption((FVCL.GSearch.CFvGSearch*)this.Body.ToPointer());
      }
      set
      {
        // The engine rejects a value by returning false, which is raised as INVALID_PARAMETER.
        if (!NativeMethods.SetContinueOption((FVCL.GSearch.CFvGSearch*)this.Body.ToPointer(), (int)value))
          throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearch::ContinueOption::set");
      }
    }
    
    #endregion //ContinueOption

    #endregion



    internal unsafe FVCL.GSearch.CFvGSearch* _fvcl()
    {
      // Reinterprets the Body handle as a pointer to the native engine object, for use within this
      // assembly.
      return (FVCL.GSearch.CFvGSearch*)this.Body.ToPointer();
    }
    /// <summary>
    /// リソース(ファイルやメモリーを指すポインターなど)を解放します。
    /// </summary>
    /// <param name="explicitly">解放するリソースが明示されているかどうか(アンマネージ リソースとマネージ リソース)を示す値。</param>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean explicitly)
    {
      // Explicit disposal runs _Destructor first, with base disposal in finally so it happens even
      // if _Destructor throws; the finalizer path disposes only the base.
      if (explicitly)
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
  }
}
