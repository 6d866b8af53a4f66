/*
 * Wraps a native type-conversion structure, reached through the Body pointer, as a managed
 * conversion object with one source and one destination image slot and three colour coefficients.
 * The coefficients exist only in the native structure: their properties call Module1 on every read
 * and write. As a result, SaveToBody and LoadFromBody leave them to that direct access, while
 * serialization, CopyFrom and Equals go through the properties. A setter the native side rejects
 * throws INVALID_PARAMETER. Execute and Validate re-throw base CFviException errors with this
 * class's location.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.Conversion
{

    /// <summary>
    /// コンバート関数：TypeConvertの実体を実装するクラス。
    /// This class implements the instance of Converting family : TypeConvert.
    /// </summary>
    [Serializable()]
    public partial class CFviTypeConvert : CFviConversion
    {
        /// <summary>
        /// ソース画像の枚数
        /// The count of source image.
        /// </summary>
        public const int SrcImageCount = 1;
        /// <summary>
        /// デスティネーション画像の枚数
        /// The count of destinathin image.
        /// </summary>
        public const int DstImageCount = 1;

        /// <summary>
        /// Gives the conversion exactly one source and one destination image slot.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        #region Constructor

        /// <summary>
        /// FVCLの構造体CFvTypeConvert構造体へのポインタアドレスを指定して、
        /// コンバート関数：TypeConvertを表現する CFviTypeConvert クラスの
        /// コンストラクタ。
        /// </summary>
        /// <param name="body">CFvTypeConvert構造体へのポインタ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviTypeConvert(System.IntPtr body)
            : base(body)
        {
            // success turns true only after both resize calls return.
            bool success = false;
            try
            {
                // 入力画像と出力画像の個数を定義する
                ResizeSrcImages(SrcImageCount);
                ResizeDstImages(DstImageCount);

                success = true;
            }
            finally
            {
                // A failed construction disposes the base before the exception escapes, since the
                // caller receives no object to dispose.
                if (!success) base.Dispose(true);
            }
        }
        #endregion Constructor

        #region Methods

        #region Serialization

        /// <summary>
        /// ISerializableインターフェイスとベースクラスによって必要とされる
        /// GetObjectDataメソッドの実装
        /// </summary>
        /// <param name="info">シリアライズしようとしているオブジェクトに関するデータが含まれているSerializationInfo</param>
        /// <param name="context">シリアライズ先またはシリアライズ元であるコンテキストを表す、StreamingContext構造体</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)] public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first. Then each coefficient is read live through its getter
            // and stored under a fixed key.
            base.GetObjectData(info, context);

            info.AddValue("CoefficientRed", this.CoefficientRed);
            info.AddValue("CoefficientGreen", this.CoefficientGreen);
            info.AddValue("CoefficientBlue", this.CoefficientBlue);
        }
        #endregion Serialization

        public override Object Clone()
        {
            // The clone is built with the parameterless constructor and then filled by CopyFrom,
            // which also writes the coefficients into the clone's own native structure.
            CFviTypeConvert clone = new CFviTypeConvert();
            clone.CopyFrom(this);
            return clone;
        }

        public override object CopyFrom(Object @object)
        {
            // Copying onto itself returns immediately.
            if (Object.ReferenceEquals(@object, this))
                return this;

            base.CopyFrom(@object);
            // A non-matching argument type throws InvalidCastException here once base.CopyFrom has
            // returned.
            CFviTypeConvert conversion = (CFviTypeConvert)@object;
            // Assignments go through the setters in red, green, blue order. If one is rejected,
            // CFviException with INVALID_PARAMETER stops the copy and leaves the remaining
            // coefficients unchanged.
            this.CoefficientRed = conversion.CoefficientRed;
            this.CoefficientGreen = conversion.CoefficientGreen;
            this.CoefficientBlue = conversion.CoefficientBlue;
            
            return this;
        }

        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しいかどうかを示します。
        /// </summary>
        /// <param name="object">Object と比較するオブジェクト。</param>
        /// <returns>指定した Object が現在の Object と等しい場合 true。それ以外の場合は false。 </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object @object)
        {
            // Returns false for null or an unrelated type. An instance of a derived type passes
            // this check.
            if (this.GetType().IsInstanceOfType(@object) == false)
                return false;
            try
            {
                // All three coefficients must match before base.Equals is asked. Any exception on
                // the way, from a getter or from the base, gives false.
                CFviTypeConvert conversion = (CFviTypeConvert)@object;
                if (this.CoefficientRed != conversion.CoefficientRed) return false;
                if (this.CoefficientGreen != conversion.CoefficientGreen) return false;
                if (this.CoefficientBlue != conversion.CoefficientBlue) return false;

                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ハッシュコードを返します。
        /// </summary>
        /// <returns>常に 0 を返します</returns>
        public override int GetHashCode()
        {
            // Returns a constant, so equal instances always hash alike while the native
            // coefficients change. All instances share one bucket.
            return 0;
        }

        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しいかどうかを示します。（オペレータ定義）
        /// </summary>
        /// <param name="ope1">比較対象１</param>
        /// <param name="ope2">比較対象２</param>
        /// <returns>指定した Object が現在の Object と等しい場合 true。それ以外の場合は false。 </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviTypeConvert ope1, CFviTypeConvert ope2)
        {
            // Null on the left equals only null on the right. Otherwise Equals decides, and it
            // returns false for a null right side.
            if (Object.ReferenceEquals(ope1, null))
                return Object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しくないかどうかを示します。（オペレータ定義）
        /// </summary>
        /// <param name="ope1">比較対象１</param>
        /// <param name="ope2">比較対象２</param>
        /// <returns>指定した Object が現在の Object と等しくない場合 true。それ以外の場合は false。</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviTypeConvert ope1, CFviTypeConvert ope2)
        {
            // Negation of ==, so the two operators never disagree.
            return !(ope1 == ope2);
        }

        /// <summary>
        /// パラメータを FVCL の CFvTypeConvert 構造体に反映させます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // The coefficients need no transfer here, because their setters already write the
            // native structure.
            base.SaveToBody();
        }

        /// <summary>
        /// FVCL の CFvTypeConvert 構造体からパラメータを読み込みます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // The coefficient getters read the native structure directly, so only the base part is
            // loaded.
            base.LoadFromBody();
        }

        /// <summary>
        /// TypeConvert機能を実行します。
        /// </summary>
        public override void Execute()
        {
            try
            {
                // A base CFviException is re-thrown with its ErrorCode and this class's Execute
                // location. Other exception types are not caught.
                base.Execute();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviTypeConvert::Execute");
            }
        }

        /// <summary>
        /// CFvTypeConvert構造体にあらかじめ設定されている全パラメータを
        /// 検査し、特定アプリケーションにとって矛盾がないかを検証します。
        /// </summary>
        /// <returns>検査結果</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        /// <summary>
        /// CFvTypeConvert構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        /// <param name="option">検査オプション</param>
        public override void Validate(int option)
        {
            try
            {
                // Keeps the error code and relabels the location for this class.
                base.Validate(option);
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviTypeConvert::Validate");
            }
        }

        /// <summary>
        /// CFvTypeConvert構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        public override void Validate()
        {
            try
            {
                // Wraps errors like the overload that takes an option.
                base.Validate();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviTypeConvert::Validate");
            }
        }

        /// <summary>
        /// 画像が適切かどうかをチェックする。
        /// </summary>
        /// <param name="src">ソース画像</param>
        /// <returns>検査結果</returns>
        public static unsafe Int32 CheckValidity(Data.CFviImage src)
        {
            // Static check of one source image through its native pointer. Module1's Int32 result
            // is returned unchanged.
            return Module1.CheckTypeConvertSource(src._fvcl());
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// 比（Ｒ）
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviTypeConvert.CoefficientRed")]
        [Category("Parameter")]
        public virtual unsafe System.Double CoefficientRed
        {
            get
            {
                // Read from the native structure each time. No managed copy is kept.
                return Module1.GetCoefficientRed((FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer());
            }
            set
            {
                unsafe
                {
                    // A false return from Module1 means the value was refused, and it becomes a
                    // CFviException with INVALID_PARAMETER.
                    if (Module1.SetCoefficientRed((FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer(), value) == false)
                        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviTypeConvert::CoefficientRed::set");
                }
            }
        }

        /// <summary>
        /// 比（Ｇ）
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviTypeConvert.CoefficientGreen")]
        [Category("Parameter")]
        public virtual unsafe System.Double CoefficientGreen
        {
            get
            {
                // Green is read natively, like red.
                return Module1.GetCoefficientGreen((FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer());
            }
            set
            {
                unsafe
                {
                    // A rejected green value throws INVALID_PARAMETER with this property's
                    // location.
                    if (Module1.SetCoefficientGreen((FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer(), value) == false)
                        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviTypeConvert::CoefficientGreen::set");
                }
            }
        }

        /// <summary>
        /// 比（Ｂ）
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviTypeConvert.CoefficientBlue")]
        [Category("Parameter")]
        public virtual unsafe System.Double CoefficientBlue
        {
            get
            {
                // Blue is read from the native structure on every access.
                return Module1.GetCoefficientBlue((FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer());
            }
            set
            {
                unsafe
                {
                    // A refused blue value raises INVALID_PARAMETER, as for the other
                    // coefficients.
                    if (Module1.SetCoefficientBlue((FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer(), value) == false)
                        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviTypeConvert::CoefficientBlue::set");
                }
            }
        }
        #endregion Properties
        #region Internal Methods

        internal unsafe FVCL.Conversion.CFvTypeConvert* _fvcl()
        {
            // Body reinterpreted as the type-conversion structure, the same cast the coefficient
            // accessors use.
            return (FVCL.Conversion.CFvTypeConvert*)this.Body.ToPointer();
        }
        #endregion InternalMethods

        #region Destructor

        /// <summary>
        /// コンバート関数：TypeConvertを表現する CFviTypeConvert クラスのデストラクタ。
        /// </summary>
        /// <param name="disposing">
        /// trueは、Dispose()メソッドの呼び出し元(Dispose()メソッド)からの呼び出しを示します。<br/>
        /// falseは、ファイナライザ(ファイナリゼイション オペレータ)からの呼び出しを示します。
        /// </param>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            // The try block is empty, so the finally only guarantees base.Dispose(true) on
            // explicit disposal. Finalization passes false to the base directly.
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
        #endregion Destructor
    }
}
