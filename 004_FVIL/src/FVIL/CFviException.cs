/*
 * Defines the library's exception type. The message is built once, at construction, from the error
 * code, the text Errors.GetMessage returns for that code and an optional extra message. The code
 * and the calling function's name are kept in two settable properties. CopyFrom, Clone, Equals and
 * the == and != operators work only on those two values; CopyFrom and Equals never touch the
 * Message string. The TypeConverter attribute ties the class to CFviExceptionConverter, so a
 * property grid can show the exception as an expandable set of properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FVIL
{
    // =====================================================================
    /// <summary>
    /// Exceptionの変換クラス
    /// </summary>
    // =====================================================================
    internal class CFviExceptionConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Each override in this converter only calls the ExpandableObjectConverter implementation,
        /// so its whole behaviour comes from that base class.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
        {
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }
    }

    // =====================================================================
    /// <summary>
    /// FVILの例外クラス
    /// </summary>
    // =====================================================================
    [Serializable]
    [TypeConverter(typeof(CFviExceptionConverter))]
    public class CFviException : Exception, ICloneable, IFviCopyable, IDisposable
    {
        // ErrorCode
        private Int32 m_ErrorCode;

        // Function
        private String m_Function;

        // ---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="error_code">エラー番号</param>
        /// <param name="function">関数名</param>
        /// <param name="message">メッセージ</param>
        // ---------------------------------------------------------------------
        public CFviException(Int32 error_code, String function, String message)
            : base(String.Format("{0}: {1} {2}", error_code, Errors.GetMessage(error_code), message))
        {
            // 初期化
            this.ErrorCode = error_code;
            // Both values go through the virtual property setters, so a subclass that overrides
            // ErrorCode or Function has its setter run during construction. Example: (5, "F", "x")
            // gives a message of "5: ", then the text for code 5, then " x".
            this.Function = function;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="error_code">エラー番号</param>
        /// <param name="function">関数名</param>
        // ---------------------------------------------------------------------
        public CFviException(Int32 error_code, String function)
            : base(String.Format("{0}: {1}", error_code, Errors.GetMessage(error_code)))
        {
            // 初期化
            this.ErrorCode = error_code;
            // Same as the constructor above but with no trailing extra text: code 5 gives "5: "
            // followed by the text for code 5.
            this.Function = function;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// 明示的に解放される場合に実行されます
        /// </summary>
        // ---------------------------------------------------------------------
        private void DisposeManaged()
        {
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// クローンを生成します
        /// </summary>
        /// <returns>生成したクローン</returns>
        // ---------------------------------------------------------------------
        public virtual object Clone()
        {
            // The clone is built with this error code; CopyFrom overwrites both the code and the
            // function name.
            CFviException e = new CFviException(this.ErrorCode, "FVIL::CFviException::Clone");
            // The message is fixed at construction and is not copied, so the clone keeps the
            // message built for this error code.
            e.CopyFrom(this);

            // Returned as object to fit ICloneable, so callers cast it back to CFviException.
            return e;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトをコピーします
        /// </summary>
        /// <param name="object">コピー元となるオブジェクト</param>
        /// <returns>自分自身の参照</returns>
        // ---------------------------------------------------------------------
        public virtual object CopyFrom(object @object)
        {
            // 自信のインスタンスならば，そのまま返す
            if (Object.ReferenceEquals(@object, this) == true) { return this; }

            // null参照ならば例外
            if (Object.ReferenceEquals(@object, null) == true) 
            {
                // !!! 引数が不正です
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviException::CopyFrom");
            }

            // to Declare
            CFviException it = (CFviException)@object;

            // コピー
            this.ErrorCode = it.ErrorCode;
            // Only ErrorCode and Function are copied, and the Message of this instance stays as it
            // was, so afterwards Message may describe a different code than ErrorCode holds. The
            // cast above throws InvalidCastException when the argument is not a CFviException.
            this.Function = it.Function;

            return this;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトが同値であるか判定します
        /// </summary>
        /// <param name="object">比較するオブジェクト</param>
        /// <returns>true: 同値 , false: 全く別の値</returns>
        // ---------------------------------------------------------------------
        public override bool Equals(object @object) 
        {
            // to Declare
            CFviException it; 

            // 自分のクラスではなければ，すぐに返す
            if (this.GetType().IsInstanceOfType(@object) == false) { return false; }

            // 判定
            try
            {
                // IsInstanceOfType has already accepted the argument, so this cast succeeds.
                // Equality then rests only on ErrorCode and on a value comparison of Function,
                // where two null names count as equal. A subclass instance can equal a base
                // instance, but not the other way round.
                it = (CFviException)@object;

                if (this.ErrorCode != it.ErrorCode) { return false; }
                if (this.Function != it.Function) { return false; }
            }
            catch (Exception) 
            { 
                // !!! 例外
                return false; 
            }

            // 同異値
            return true;
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// オブジェクトのハッシュ値を計算します
        /// </summary>
        /// <returns>ハッシュ値</returns>
        // ---------------------------------------------------------------------
        public override int GetHashCode()
        {
            // !!! これでは，使用できず
            return 0;
        }

        /// <summary>
        /// インスタンスが同じか比較します
        /// </summary>
        /// <param name="ope1">比較元</param>
        /// <param name="ope2">比較先</param>
        /// <returns></returns>
        public static Boolean operator ==(CFviException ope1, CFviException ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // With ope1 null, the result is true only when ope2 is null too; otherwise the
                // Equals of ope1's runtime type decides.
                return Object.ReferenceEquals(ope2, null);
            }

            return ope1.Equals(ope2);
        }

        /// <summary>
        /// インスタンスが異なるか比較します
        /// </summary>
        /// <param name="ope1">比較元</param>
        /// <param name="ope2">比較先</param>
        /// <returns></returns>
        public static Boolean operator !=(CFviException ope1, CFviException ope2)
        {
            // nullなら厳密に確認
            if (Object.ReferenceEquals(ope1, null) == true)
            {
                // Mirrors ==: a null ope1 differs from any non-null ope2.
                return !Object.ReferenceEquals(ope2, null);
            }

            return !ope1.Equals(ope2);
        }

        /// <summary>
        /// CFviDescriptionAttribute turns this key into a description text when a designer asks for
        /// it.
        /// </summary>
        [CFviDescription("P:FVIL.CFviException.ErrorCode")]
        public virtual Int32 ErrorCode 
        {
            get
            {
                return this.m_ErrorCode;
            }
            set
            {
                this.m_ErrorCode = value;
            }
        }

        [CFviDescription("P:FVIL.CFviException.Function")]
        public virtual String Function
        {
            get
            {
                return this.m_Function;
            }
            set
            {
                this.m_Function = value;
            }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// インスタンスが解放される前に実行されます
        /// </summary>
        /// <param name="A_0">false: ファイナライザ実行中</param>
        // ---------------------------------------------------------------------
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean A_0)
        {
            // ファイナライザ実行中ではない
            if (A_0 == true) { this.DisposeManaged(); }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// インタフェースを解放する場合に実行されます
        /// </summary>
        // ---------------------------------------------------------------------
        public void Dispose()
        {
            // Dispose(true) only runs the empty DisposeManaged, so disposing changes no state of
            // the exception.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
