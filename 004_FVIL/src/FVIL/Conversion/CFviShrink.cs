/*
 * Wraps a native shrink conversion structure, reached through the Body pointer, as a managed
 * conversion object with one source and one destination image slot and a Magnification value.
 * Magnification is carried through serialization, copying and equality, while body transfer and
 * validity checks are left to the base class. If construction fails, cleanup runs in two steps:
 * _free_body, then base disposal. Execute keeps the base error code when it re-throws, but both
 * Validate overloads report NOT_SUPPORTED whatever the base reported.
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
    /// コンバート関数：Shrinkの実体を実装するクラス。
    /// This class implements the instance of Converting family : Shrink.
    /// </summary>
    [Serializable()]
    public partial class CFviShrink : CFviConversion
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
        /// Sets one source and one destination image slot. The pointer constructor calls this
        /// method.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        internal unsafe FVCL.Conversion.CFvShrink* _fvcl()
        {
            // Body reinterpreted as the shrink structure type.
            return (FVCL.Conversion.CFvShrink*)this.Body.ToPointer();
        }

        #region Constructor

        /// <summary>
        /// FVCLの構造体CFvShrink構造体へのポインタアドレスを指定して、
        /// コンバート関数：Shrinkを表現する CFviShrink クラスの
        /// コンストラクタ。
        /// </summary>
        /// <param name="body">CFvShrink構造体へのポインタ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviShrink(System.IntPtr body)
            : base(body)
        {
            // success is set only after _Constructor returns, which lets the finally block detect
            // any failure.
            bool success = false;
            try
            {
                try
                {
                    // If _Constructor throws, _free_body runs and the exception is re-thrown.
                    // success then stays false, so the outer finally also calls
                    // base.Dispose(true). Both cleanup steps run, in that order.
                    this._Constructor();
                }
                catch (Exception ex)
                {
                    this._free_body();
                    throw ex;
                }
                success = true;
            }
            finally
            {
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
            // Base data is written first, then Magnification under its own key.
            base.GetObjectData(info, context);
            info.AddValue("Magnification", this.Magnification);
        }
        #endregion Serialization

        public override Object Clone()
        {
            // A fresh instance from the parameterless constructor takes its base state and
            // Magnification from CopyFrom.
            CFviShrink clone = new CFviShrink();
            clone.CopyFrom(this);
            return clone;
        }

        public override object CopyFrom(Object @object)
        {
            // Copying onto itself returns at once.
            if (Object.ReferenceEquals(@object, this))
                return this;

            // The cast comes before base.CopyFrom, so an argument of another type throws
            // InvalidCastException before anything is copied.
            CFviShrink conversion = (CFviShrink)@object;
            base.CopyFrom(conversion);
            // Magnification is assigned through its property, after the base part has been copied.
            this.Magnification = conversion.Magnification;
            return this;
        }
        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しいかどうかを示します。（オペレータ定義）
        /// </summary>
        /// <param name="ope1">比較対象１</param>
        /// <param name="ope2">比較対象２</param>
        /// <returns>指定した Object が現在の Object と等しい場合 true。それ以外の場合は false。 </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviShrink ope1, CFviShrink ope2)
        {
            // Two nulls are equal, and a null left operand with a non-null right is not. A
            // non-null left operand defers to Equals.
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
        public static bool operator !=(CFviShrink ope1, CFviShrink ope2)
        {
            // Always the negation of ==.
            return !(ope1 == ope2);
        }

        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しいかどうかを示します。
        /// </summary>
        /// <param name="object">Object と比較するオブジェクト。</param>
        /// <returns>指定した Object が現在の Object と等しい場合 true。それ以外の場合は false。 </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object @object)
        {
            // null fails IsInstanceOfType, so Equals(null) returns false.
            if (this.GetType().IsInstanceOfType(@object) == false)
                return false;
            try
            {
                CFviShrink conversion = (CFviShrink)@object;
                // Magnification is compared before base.Equals runs. An exception from either
                // comparison yields false.
                if (this.Magnification != conversion.Magnification) return false;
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
            // Constant, so equal instances always share a hash.
            return 0;
        }

        /// <summary>
        /// パラメータを FVCL の CFvShrink 構造体に反映させます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        /// <summary>
        /// FVCL の CFvShrink 構造体からパラメータを読み込みます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        /// <summary>
        /// Shrink機能を実行します。
        /// </summary>
        public override void Execute()
        {
            try
            {
                // Base CFviException errors keep their ErrorCode and gain this class's Execute
                // location.
                base.Execute();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviShrink::Execute");
            }
        }

        /// <summary>
        /// CFvShrink構造体にあらかじめ設定されている全パラメータを
        /// 検査し、特定アプリケーションにとって矛盾がないかを検証します。
        /// </summary>
        /// <returns>検査結果</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        /// <summary>
        /// CFvShrink構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        /// <param name="option">検査オプション</param>
        public override void Validate(int option)
        {
            try
            {
                base.Validate(option);
            }
            catch (FVIL.CFviException)
            {
                // Whatever error code the base reported, this overload re-throws with
                // NOT_SUPPORTED, so the base's original code is not passed on.
                throw new FVIL.CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviShrink::Validate");
            }
        }

        /// <summary>
        /// CFvShrink構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch (FVIL.CFviException)
            {
                // The option-less overload also replaces the base error code with NOT_SUPPORTED.
                throw new FVIL.CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviShrink::Validate");
            }
        }

        /// <summary>
        /// 画像が適切かどうかをチェックする。
        /// </summary>
        /// <param name="src">ソース画像</param>
        /// <returns>検査結果</returns>
        public static unsafe Int32 CheckValidity(Data.CFviImage src)
        {
            // Static check of a source image through its native pointer. The Int32 from Module1 is
            // returned unchanged.
            return Module1.CheckShrinkSource(src._fvcl());
        }

        #endregion Methods

        #region Destructor

        /// <summary>
        /// コンバート関数：Shrinkを表現する CFviShrink クラスのデストラクタ。
        /// </summary>
        /// <param name="disposing">
        /// trueは、Dispose()メソッドの呼び出し元(Dispose()メソッド)からの呼び出しを示します。<br/>
        /// falseは、ファイナライザ(ファイナリゼイション オペレータ)からの呼び出しを示します。
        /// </param>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            // The empty try means this class releases nothing itself. The finally makes sure
            // base.Dispose(true) runs on explicit disposal, and finalization passes false to the
            // base.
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
