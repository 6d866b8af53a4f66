/*
 * Wraps a native FVCL.Filter.CFvPrewitt body as a CFviFilter with one source image and one
 * destination. It adds a CalcMode value, which is serialized, copied and compared along with the
 * base state. Construction attaches the native body and sizes the image lists, freeing the body
 * and disposing the object if that fails. Execute and Validate pass through to the base class and
 * rethrow its CFviExceptions tagged with this class's name. CheckValidity asks Module1 for an int
 * code about a source image.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;

using FVIL.Data;

namespace FVIL.Filter
{
    /// <summary>
    /// P:FVIL.Filter.CFviPrewittの選択肢
    /// 
    /// 
    /// </summary>
    [Serializable()]
    public partial class CFviPrewitt : CFviFilter
    {
        /// <summary>
        /// SRC画像数
        /// </summary>
        public const int SrcImageCount = 1;
        /// <summary>
        /// DST画像数
        /// </summary>
        public const int DstImageCount = 1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal void _Constructor()
        {
            // A single source slot and a single destination slot.
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviPrewitt(IntPtr body) : base(body)
        {
           
            // Unless _Constructor completes and this becomes true, the finally block calls
            // Dispose(true) as the exception leaves the constructor.
            var constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception e)
                {
                    // The native body is released here first; the managed Dispose follows in the
                    // outer finally.
                    _free_body();
                    throw e;
                }

                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Dispose(true);
            }
        
        }

        /// <summary>
        /// シリアライズ用のメソッド
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            {
                // CalcMode is added after the base data under the key "CalcMode", which any reader
                // must use to find it.
                info.AddValue("CalcMode", (CalcMode));
            }
        }
        #region ICloneable メンバ

        /// <summary>
        /// 複製用のメソッド
        /// </summary>
        public override object Clone()
        {
            // The new instance gets the base state and CalcMode through CopyFrom, so it compares
            // equal to the source.
            CFviPrewitt _object = new CFviPrewitt();
            _object.CopyFrom(this);
            return _object;
        }
        #endregion

        #region ICopyFrom メンバ

        /// <summary>
        /// 代入用のメソッド
        /// </summary>
        public override object CopyFrom(object _object)
        {
            // Returns at once for self-copy; the cast below throws for any other type before
            // anything is copied.
            if (object.ReferenceEquals(_object, this))
                return this;
            CFviPrewitt source = (CFviPrewitt)_object;
            base.CopyFrom(source);
            {
                this.CalcMode = source.CalcMode;
            }
            return this;
        }
        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviPrewitt ope1, CFviPrewitt ope2)
        {
            // Returns true for two nulls and false for null against a non-null value; every other
            // pair goes to Equals.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviPrewitt ope1, CFviPrewitt ope2)
        {
            // Negating == keeps the null cases consistent.
            return !(ope1 == ope2);
        }
        #endregion
        #region 各種の再定義

        [return: MarshalAs(UnmanagedType.U1)]
        /// <summary>
        /// 等価比較
        /// </summary>
        public override bool Equals(object _object)
        {
            // Fails for null and for any object that is neither this runtime type nor derived from
            // it.
            if (!GetType().IsInstanceOfType(_object))
                return false;
            try
            {
                CFviPrewitt other = (CFviPrewitt)_object;
                // A different CalcMode returns false without consulting the base; exceptions in
                // either step are caught and give false.
                if (CalcMode != other.CalcMode) return false;
                return base.Equals(other);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // All instances return 0, which is consistent with Equals but puts them all in one
            // hash bucket.
            return 0;
        }
        #endregion
        #region IBody メンバ

        /// <summary>
        /// 部品の内容を実体に書き込む
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base part is written to the body here; CalcMode gets no separate step.
            base.SaveToBody();

        }
        /// <summary>
        /// 実体からC#部品に内容を取得する
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }
        #endregion
		
        #region IFviFilter メンバ 

        public override void Execute()
        {
            try
            {
                // The base failure's ErrorCode is kept, and the message is replaced with this
                // method's tag.
                base.Execute();
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviPrewitt::Execute");            
            }

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            
            return base.IsValid();
        }

        public override void Validate(int option)
        {
            try
            { 
                // Whatever code the base reports, the caller receives NOT_SUPPORTED.
                base.Validate(option);
            }
            catch(CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviPrewitt::Validate");
            }
        }
        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch(CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviPrewitt::Validate");
            }
        }

        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidity(
            CFviImage src)
        {
            {
                // Returns Module1's int code for src's native image unchanged; a null src fails on
                // the Body access.
                return Module1.CheckPrewittSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }
        }
        #endregion

        #region IFviBody メンバ

        internal unsafe FVCL.Filter.CFvPrewitt* _fvcl()
        {
            // Unchecked cast of Body to the native Prewitt filter type.
            return (FVCL.Filter.CFvPrewitt*)Body.ToPointer();
        }
        #endregion
        #region 破棄
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The finally around the empty block makes sure base.Dispose(true) runs on the true
            // path; otherwise base.Dispose(false) runs.
            if (A_0)
            {
                try
                {
                    {}

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {base.Dispose(false);}
        }
        #endregion
    }
}
