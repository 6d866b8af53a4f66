/*
 * Wraps a native FVCL.Filter.CFvNmsCanny body as an image parser with two source images and one
 * destination. On top of the CFviImageParser state it carries four values: ThresholdL, ThresholdH,
 * ResultL and ResultH. The IntPtr constructor attaches the body and sizes the image lists.
 * Serialization, cloning, copying and equality all move or compare those four values alongside the
 * base state. Execute and Validate rethrow base CFviExceptions tagged with this class name. The
 * static checks ask Module1 for an int code about one source or destination image.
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
    /// P:FVIL.Filter.CFviNmsCanny選択肢
    /// </summary>
    [Serializable()]
    public partial class CFviNmsCanny : CFviImageParser
    {
        /// <summary>
        /// SRC画像数
        /// </summary>
        public const int SrcImageCount = 2;
        /// <summary>
        /// DST画像数
        /// </summary>
        public const int DstImageCount = 1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal void _Constructor()
        {
            // Two source slots and one destination slot, taken from the constants above.
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviNmsCanny(IntPtr body) : base(body)
        {
           
            // Tracks whether setup finished; if _Constructor throws, the finally block sees false
            // and calls Dispose(true).
            var constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception e)
                {
                    // Frees the native body before rethrowing; the outer finally then disposes the
                    // managed wrapper as well.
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
            // Base state goes first, then the four values, each under its own name as the key; the
            // keys must match exactly when the values are read back.
            base.GetObjectData(info, context);
            {
                info.AddValue("ThresholdL", (ThresholdL));
                info.AddValue("ThresholdH", (ThresholdH));
                info.AddValue("ResultL", (ResultL));
                info.AddValue("ResultH", (ResultH));
            }
        }
        #region ICloneable メンバ

        /// <summary>
        /// 複製用のメソッド
        /// </summary>
        public override object Clone()
        {
            // A new instance made by the parameterless constructor receives every value through
            // CopyFrom, so Equals on the pair returns true.
            CFviNmsCanny _object = new CFviNmsCanny();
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
            // Self-copy returns immediately; for a source of another type the cast below throws
            // before any field changes.
            if (object.ReferenceEquals(_object, this))
                return this;
            CFviNmsCanny source = (CFviNmsCanny)_object;
            base.CopyFrom(source);
            {
                // Each property is assigned in turn; if a setter throws, the values before it are
                // already copied and the rest keep their old values.
                this.ThresholdL = source.ThresholdL;
                this.ThresholdH = source.ThresholdH;
                this.ResultL = source.ResultL;
                this.ResultH = source.ResultH;
            }
            return this;
        }
        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviNmsCanny ope1, CFviNmsCanny ope2)
        {
            // Both null gives true, a null left side with a non-null right gives false, and every
            // other case is decided by Equals.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviNmsCanny ope1, CFviNmsCanny ope2)
        {
            // Negates ==, so null handling is identical for both operators.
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
            // Rejects null and any object that is not this runtime type or a subtype of it.
            if (!GetType().IsInstanceOfType(_object))
                return false;
            try
            {
                CFviNmsCanny other = (CFviNmsCanny)_object;
                // The four values are checked in order and the first mismatch returns false, so
                // base.Equals runs only when all four agree; a thrown exception also yields false.
                if (ThresholdL != other.ThresholdL) return false;
                if (ThresholdH != other.ThresholdH) return false;
                if (ResultL != other.ResultL) return false;
                if (ResultH != other.ResultH) return false;
                return base.Equals(other);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // A constant 0 keeps equal objects hashing alike, at the cost of every instance
            // colliding in hash tables.
            return 0;
        }
        #endregion
        #region IBody メンバ

        /// <summary>
        /// 部品＆NMS-Cannyパラメータの内容を実体に書き込む
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Writing is left entirely to the base class; the four values get no extra step here.
            base.SaveToBody();

        }
        /// <summary>
        /// 実体からC#部品＆NMS-Cannyパラメータに内容を取得する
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
                // Only the ErrorCode of a CFviException survives; the message is replaced with
                // this method's tag, and other exceptions are not caught.
                base.Execute();
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviNmsCanny::Execute");            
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
                // Maps every CFviException from the base to NOT_SUPPORTED, so the caller does not
                // see the base error code.
                base.Validate(option);
            }
            catch(CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNmsCanny::Validate");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNmsCanny::Validate");
            }
            
        }
    
        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidity(
            CFviImage src)
        {
            {
                // Hands the native image of src to Module1's source check and returns the code as
                // given; reading Body on a null src throws NullReferenceException.
                return Module1.CheckNmsCannySource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }
        }
        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidityDst(
            CFviImage dst)
        {
            {
                // Destination counterpart of CheckValidity, using Module1's destination check.
                return Module1.CheckNmsCannyDestination((FVCL.Data.CFvImage*)dst.Body.ToPointer());
            }
        }
        #endregion

        #region IFviBody メンバ

        internal unsafe FVCL.Filter.CFvNmsCanny* _fvcl()
        {
            // Unchecked cast of Body to the native NMS-Canny filter type; valid only while the
            // body exists.
            return (FVCL.Filter.CFvNmsCanny*)Body.ToPointer();
        }
        #endregion
        #region 破棄
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // On the true path the finally guarantees base.Dispose(true) even though the try block
            // is empty; on the false path only base.Dispose(false) runs.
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
