/*
 * Wraps a native grayscale conversion structure, reached through the Body pointer, as a managed
 * conversion object with one source and one destination image slot. The three colour coefficients
 * are not kept in managed fields. Each property get and set goes through Module1 straight to the
 * native structure, so copying, comparing and serializing all read or write that structure.
 * Construction sizes the image lists and disposes the base if that fails. Clone builds a fresh
 * instance and fills it through CopyFrom. Execute and Validate hand work to the base class and
 * re-throw its CFviException with this class's location.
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
    /// コンバート関数：GrayScaleの実体を実装するクラス。
    /// This class implements the instance of Converting family : GrayScale.
    /// </summary>
    [Serializable()]
    public partial class CFviGrayScale : CFviConversion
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
        /// Sets the source and destination image lists to one slot each. This is the same sizing
        /// the pointer constructor does inline.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        #region Constructor

        /// <summary>
        /// FVCLの構造体CFvGrayScale構造体へのポインタアドレスを指定して、
        /// コンバート関数：GrayScaleを表現する CFviGrayScale クラスの
        /// コンストラクタ。
        /// </summary>
        /// <param name="body">CFvGrayScale構造体へのポインタ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGrayScale(System.IntPtr body)
            : base(body)
        {
            // success stays false unless both resize calls return, which lets the finally block
            // tell a failed construction from a good one.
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
                // On failure the base object is disposed before the exception leaves the
                // constructor, because the caller never receives a reference it could dispose. On
                // success nothing happens here.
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
            // Base data is written first. The three coefficients follow under fixed key names,
            // each read live from the native structure through its getter, so a reader must use
            // these same names.
            base.GetObjectData(info, context);

            info.AddValue("CoefficientRed", this.CoefficientRed);
            info.AddValue("CoefficientGreen", this.CoefficientGreen);
            info.AddValue("CoefficientBlue", this.CoefficientBlue);
        }
        #endregion Serialization

        public override Object Clone()
        {
            // The new instance comes from the parameterless constructor and gets all its state,
            // both the base part and the coefficients, from CopyFrom.
            CFviGrayScale clone = new CFviGrayScale();
            clone.CopyFrom(this);
            return clone;
        }

        public override object CopyFrom(Object @object)
        {
            // Copying an object onto itself does nothing and returns this at once.
            if (Object.ReferenceEquals(@object, this))
                return this;

            base.CopyFrom(@object);
            // An argument of another type makes this cast throw InvalidCastException once
            // base.CopyFrom has returned.
            CFviGrayScale conversion = (CFviGrayScale)@object;
            // Each assignment goes through a property setter. If the native side rejects a
            // coefficient, the setter throws CFviException with INVALID_PARAMETER and the
            // coefficients after it are not copied.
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
            // IsInstanceOfType returns false for null, so Equals(null) is false. An argument whose
            // type derives from this object's type also passes this check.
            if (this.GetType().IsInstanceOfType(@object) == false)
                return false;
            try
            {
                // The coefficients are compared first, and base.Equals runs only when all three
                // match. Any exception thrown while reading them or inside the base comparison
                // becomes a false result.
                CFviGrayScale conversion = (CFviGrayScale)@object;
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
            // Because the hash is constant, equal objects always hash alike, even though the
            // compared values live in the native structure and can change. Every instance lands in
            // the same hash bucket.
            return 0;
        }

        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しいかどうかを示します。（オペレータ定義）
        /// </summary>
        /// <param name="ope1">比較対象１</param>
        /// <param name="ope2">比較対象２</param>
        /// <returns>指定した Object が現在の Object と等しい場合 true。それ以外の場合は false。 </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviGrayScale ope1, CFviGrayScale ope2)
        {
            // Two null references compare equal, and a null left side with a non-null right side
            // is unequal. With a non-null left side, Equals handles a null right side by returning
            // false.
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
        public static bool operator !=(CFviGrayScale ope1, CFviGrayScale ope2)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(ope1 == ope2);
        }

        /// <summary>
        /// パラメータを FVCL の CFvGrayScale 構造体に反映させます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base part is transferred here. The coefficient setters already write the
            // native structure directly.
            base.SaveToBody();
        }

        /// <summary>
        /// FVCL の CFvGrayScale 構造体からパラメータを読み込みます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Only the base part is loaded here. The coefficient getters read the native structure
            // on every access.
            base.LoadFromBody();
        }

        /// <summary>
        /// GrayScale機能を実行します。
        /// </summary>
        public override void Execute()
        {
            // A CFviException from the base is replaced by a new one with the same ErrorCode and
            // this class's Execute location. Other exception types pass through unchanged.
            try
            {
                base.Execute();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviGrayScale::Execute");
            }
        }

        /// <summary>
        /// CFvGrayScale構造体にあらかじめ設定されている全パラメータを
        /// 検査し、特定アプリケーションにとって矛盾がないかを検証します。
        /// </summary>
        /// <returns>検査結果</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        /// <summary>
        /// CFvGrayScale構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        /// <param name="option">検査オプション</param>
        public override void Validate(int option)
        {
            // The error code is kept and only the location string is changed to name this class.
            try
            {
                base.Validate(option);
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviGrayScale::Validate");
            }
        }

        /// <summary>
        /// CFvGrayScale構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        public override void Validate()
        {
            try
            {
                // The overload without an option wraps base errors in the same way.
                base.Validate();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviGrayScale::Validate");
            }
        }

        /// <summary>
        /// 画像が適切かどうかをチェックする。
        /// </summary>
        /// <param name="src">ソース画像</param>
        /// <returns>検査結果</returns>
        public static unsafe Int32 CheckValidity(Data.CFviImage src)
        {
            // Static check of a source image alone. The image's native pointer goes to Module1,
            // and the Int32 result is returned unchanged, so no conversion instance is needed.
            return Module1.CheckGrayScaleSource(src._fvcl());
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// 比（Ｒ）
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviGrayScale.CoefficientRed")]
        [Category("Parameter")]
        public virtual unsafe System.Double CoefficientRed
        {
            get
            {
                // The value is read from the native structure on every access and never held in a
                // managed field.
                return Module1.GetCoefficientRed((FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer());
            }
            set
            {
                unsafe
                {
                    // Module1 signals a rejected value by returning false. The setter turns that
                    // into a CFviException with INVALID_PARAMETER and a location naming this
                    // property.
                    if (Module1.SetCoefficientRed((FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer(), value) == false)
                        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGrayScale::CoefficientRed::set");
                }
            }
        }

        /// <summary>
        /// 比（Ｇ）
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviGrayScale.CoefficientGreen")]
        [Category("Parameter")]
        public virtual unsafe System.Double CoefficientGreen
        {
            get
            {
                // Same native read as CoefficientRed, for the green coefficient.
                return Module1.GetCoefficientGreen((FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer());
            }
            set
            {
                unsafe
                {
                    // A false result from the native setter throws INVALID_PARAMETER, as for red.
                    if (Module1.SetCoefficientGreen((FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer(), value) == false)
                        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGrayScale::CoefficientGreen::set");
                }
            }
        }

        /// <summary>
        /// 比（Ｂ）
        /// </summary>
        [CFviDescription("P:FVIL.Conversion.CFviGrayScale.CoefficientBlue")]
        [Category("Parameter")]
        public virtual unsafe System.Double CoefficientBlue
        {
            get
            {
                // Read directly from the native structure, as for the other two coefficients.
                return Module1.GetCoefficientBlue((FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer());
            }
            set
            {
                unsafe
                {
                    // A rejected blue value throws INVALID_PARAMETER with this property's
                    // location.
                    if (Module1.SetCoefficientBlue((FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer(), value) == false)
                        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviGrayScale::CoefficientBlue::set");
                }
            }
        }
        #endregion Properties
        #region Internal Methods

        internal unsafe FVCL.Conversion.CFvGrayScale* _fvcl()
        {
            // Returns Body reinterpreted as the grayscale structure type, the same cast the
            // property accessors use, so the pointer refers to this object's native body.
            return (FVCL.Conversion.CFvGrayScale*)this.Body.ToPointer();
        }
        #endregion InternalMethods

        #region Destructor

        /// <summary>
        /// コンバート関数：GrayScaleを表現する CFviGrayScale クラスのデストラクタ。
        /// </summary>
        /// <param name="disposing">
        /// trueは、Dispose()メソッドの呼び出し元(Dispose()メソッド)からの呼び出しを示します。<br/>
        /// falseは、ファイナライザ(ファイナリゼイション オペレータ)からの呼び出しを示します。
        /// </param>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            // The try block is empty, so this class releases nothing of its own. The finally only
            // guarantees that base.Dispose(true) runs. The finalizer path passes false straight to
            // the base.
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
