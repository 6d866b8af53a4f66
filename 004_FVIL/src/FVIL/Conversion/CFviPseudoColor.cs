/*
 * Wraps a native pseudo-colour conversion structure, reached through the Body pointer, as a
 * managed conversion object with one source and one destination image slot. The class adds no
 * parameters of its own, so serialization, copying, comparison, body transfer and validation all
 * delegate to the base class. Its whole state is therefore whatever the base holds. Execute and
 * Validate re-throw base CFviException errors with this class's location, and CheckValidity tests
 * a source image without needing an instance.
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
    /// コンバート関数：PseudoColorの実体を実装するクラス。
    /// This class implements the instance of Converting family : PseudoColor.
    /// </summary>
    [Serializable()]
    public partial class CFviPseudoColor : CFviConversion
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
        /// Sizes the image lists to one source and one destination slot, matching the constants
        /// above.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        #region Constructor

        /// <summary>
        /// FVCLの構造体CFvPseudoColor構造体へのポインタアドレスを指定して、
        /// コンバート関数：PseudoColorを表現する CFviPseudoColor クラスの
        /// コンストラクタ。
        /// </summary>
        /// <param name="body">CFvPseudoColor構造体へのポインタ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviPseudoColor(System.IntPtr body)
            : base(body)
        {
            // success becomes true only after both resize calls return, which lets the finally
            // block detect a constructor that is leaving by an exception.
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
                // A half-built object is disposed here because the caller never gets a reference
                // to it.
                if (!success) base.Dispose(true);
            }
        }
        #endregion Constructor

        #region Methods

        #region Serialization

        /// <summary>
        /// ISerializableインターフェイスおよびベースクラスによって必要とされます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            // No class-specific values are read back, matching GetObjectData, which writes only
            // base data.
            base._Deserialize(info, context);
        }

        /// <summary>
        /// ISerializableインターフェイスとベースクラスによって必要とされる
        /// GetObjectDataメソッドの実装
        /// </summary>
        /// <param name="info">シリアライズしようとしているオブジェクトに関するデータが含まれているSerializationInfo</param>
        /// <param name="context">シリアライズ先またはシリアライズ元であるコンテキストを表す、StreamingContext構造体</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)] public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only base data is written, since this class has no parameters of its own to add.
            base.GetObjectData(info, context);
        }
        #endregion Serialization

        public override Object Clone()
        {
            // The clone is created with the parameterless constructor, then takes its state from
            // this object through CopyFrom.
            CFviPseudoColor clone = new CFviPseudoColor();
            clone.CopyFrom(this);
            return clone;
        }

        public override object CopyFrom(Object @object)
        {
            // Self-assignment returns immediately, so base.CopyFrom never copies an object onto
            // itself.
            if (Object.ReferenceEquals(@object, this))
                return this;

            // The base copy carries the whole state, because this class declares no parameters.
            base.CopyFrom(@object);
            CFviPseudoColor conversion = (CFviPseudoColor)@object;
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
            // A null argument fails IsInstanceOfType and yields false. An instance of a type
            // derived from this one passes.
            if (this.GetType().IsInstanceOfType(@object) == false)
                return false;
            try
            {
                CFviPseudoColor conversion = (CFviPseudoColor)@object;
                // With no parameters of its own, equality is the base comparison, and any
                // exception from it is turned into false.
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
            // A constant hash stays consistent with Equals for every instance, at the cost of
            // putting all instances in the same bucket.
            return 0;
        }

        /// <summary>
        /// 指定されたオブジェクトとインスタンスが等しいかどうかを示します。（オペレータ定義）
        /// </summary>
        /// <param name="ope1">比較対象１</param>
        /// <param name="ope2">比較対象２</param>
        /// <returns>指定した Object が現在の Object と等しい場合 true。それ以外の場合は false。 </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviPseudoColor ope1, CFviPseudoColor ope2)
        {
            // A null left operand equals only a null right operand. Otherwise Equals decides, and
            // it returns false for a null right operand.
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
        public static bool operator !=(CFviPseudoColor ope1, CFviPseudoColor ope2)
        {
            // Always the exact negation of ==.
            return !(ope1 == ope2);
        }

        /// <summary>
        /// パラメータを FVCL の CFvPseudoColor 構造体に反映させます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base part exists to transfer to the native structure.
            base.SaveToBody();
        }

        /// <summary>
        /// FVCL の CFvPseudoColor 構造体からパラメータを読み込みます。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Loading is likewise entirely the base class's work.
            base.LoadFromBody();
        }

        /// <summary>
        /// PseudoColor機能を実行します。
        /// </summary>
        public override void Execute()
        {
            try
            {
                // A CFviException from the base is re-thrown with the same ErrorCode and this
                // class's Execute location. Other exceptions are not caught.
                base.Execute();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviPseudoColor::Execute");
            }
        }

        /// <summary>
        /// CFvPseudoColor構造体にあらかじめ設定されている全パラメータを
        /// 検査し、特定アプリケーションにとって矛盾がないかを検証します。
        /// </summary>
        /// <returns>検査結果</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        /// <summary>
        /// CFvPseudoColor構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        /// <param name="option">検査オプション</param>
        public override void Validate(int option)
        {
            try
            {
                // Errors keep their code and get this class's Validate location.
                base.Validate(option);
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviPseudoColor::Validate");
            }
        }

        /// <summary>
        /// CFvPseudoColor構造体に設定されているパラメータと入力画像の矛盾を検査。
        /// </summary>
        public override void Validate()
        {
            try
            {
                // Same wrapping as the overload that takes an option.
                base.Validate();
            }
            catch (FVIL.CFviException e)
            {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Conversion::CFviPseudoColor::Validate");
            }
        }

        /// <summary>
        /// 画像が適切かどうかをチェックする。
        /// </summary>
        /// <param name="src">ソース画像</param>
        /// <returns>検査結果</returns>
        public static unsafe Int32 CheckValidity(Data.CFviImage src)
        {
            // Static source check: Module1 receives the image's native pointer, and its Int32
            // result is returned as is.
            return Module1.CheckPseudoColorSource(src._fvcl());
        }

        #endregion Methods

        #region Internal Methods

        internal unsafe FVCL.Conversion.CFvPseudoColor* _fvcl()
        {
            // Body reinterpreted as the pseudo-colour structure type.
            return (FVCL.Conversion.CFvPseudoColor*)this.Body.ToPointer();
        }
        #endregion InternalMethods

        #region Destructor

        /// <summary>
        /// コンバート関数：PseudoColorを表現する CFviPseudoColor クラスのデストラクタ。
        /// </summary>
        /// <param name="disposing">
        /// trueは、Dispose()メソッドの呼び出し元(Dispose()メソッド)からの呼び出しを示します。<br/>
        /// falseは、ファイナライザ(ファイナリゼイション オペレータ)からの呼び出しを示します。
        /// </param>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            // Explicit disposal runs base.Dispose(true) from a finally around an empty try, so
            // nothing specific to this class is released. Finalization calls base.Dispose(false).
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
