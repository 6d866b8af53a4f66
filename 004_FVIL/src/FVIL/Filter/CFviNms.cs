/*
 * Wraps a native FVCL.Filter.CFvNms body for managed callers as an image parser that takes two
 * source images and writes one destination. On top of the base CFviImageParser state it carries a
 * Threshold value. The IntPtr constructor attaches the body and sizes the image lists. Execute,
 * IsValid and both Validate overloads delegate to the base class, and a CFviException from them is
 * rethrown with a tag naming this class. Clone, CopyFrom, Equals and GetObjectData each handle
 * Threshold together with the base part. The static CheckValidity and CheckValidityDst return
 * Module1's int code for a single image.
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
    /// P:FVIL.Filter.CFviNms選択肢
    /// </summary>
    [Serializable()]
    public partial class CFviNms : CFviImageParser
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
            // Sets the number of source image slots to SrcImageCount (2) and destination slots to
            // DstImageCount (1).
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviNms(IntPtr body) : base(body)
        {
           
            // constructed stays false if _Constructor throws, so the finally block disposes the
            // half-built object; once it is true, the finally block does nothing.
            var constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception e)
                {
                    // On failure the native body is released first and the exception is rethrown;
                    // the finally block then still runs Dispose(true), because constructed was
                    // never set.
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
            // Base state is written first, then Threshold under the key "Threshold"; a reader must
            // use the same key string to get the value back.
            base.GetObjectData(info, context);
            {
                info.AddValue("Threshold", (Threshold));
            }
        }
        #region ICloneable メンバ

        /// <summary>
        /// 複製用のメソッド
        /// </summary>
        public override object Clone()
        {
            // Builds a fresh instance with the parameterless constructor, then CopyFrom fills in
            // the base state and Threshold, so the clone compares equal to this object through
            // Equals.
            CFviNms _object = new CFviNms();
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
            // Copying onto itself changes nothing, so it returns at once; the cast below throws
            // InvalidCastException for a source of another type before anything is copied.
            if (object.ReferenceEquals(_object, this))
                return this;
            CFviNms source = (CFviNms)_object;
            base.CopyFrom(source);
            {
                this.Threshold = source.Threshold;
            }
            return this;
        }
        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviNms ope1, CFviNms ope2)
        {
            // Null cases: null == null is true, null == x is false, and x == null goes to Equals,
            // which returns false because IsInstanceOfType(null) is false.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviNms ope1, CFviNms ope2)
        {
            // Defined through ==, so the two operators can never disagree.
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
            // Passes only when _object has this object's runtime type or derives from it; null
            // fails here.
            if (!GetType().IsInstanceOfType(_object))
                return false;
            try
            {
                CFviNms other = (CFviNms)_object;
                // Threshold is compared before the base state, so a different threshold returns
                // false without calling base.Equals; any exception from either comparison becomes
                // false in the catch.
                if (Threshold != other.Threshold) return false;
                return base.Equals(other);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // Every instance hashes to 0, so equal objects always have equal hash codes, but all
            // instances share one bucket in hash-based collections.
            return 0;
        }
        #endregion
        #region IBody メンバ

        /// <summary>
        /// 部品＆NMSパラメータの内容を実体に書き込む
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Only the base part is written; this class adds nothing for Threshold here.
            base.SaveToBody();

        }
        /// <summary>
        /// 実体からC#部品＆NMSパラメータに内容を取得する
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
                // A CFviException is replaced by a new one with the same ErrorCode and a message
                // naming this method; other exception types pass through unchanged.
                base.Execute();
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviNms::Execute");            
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
                // Any CFviException from base validation, whatever its code, is reported as
                // NOT_SUPPORTED with this class's tag.
                base.Validate(option);
            }
            catch(CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNms::Validate");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNms::Validate");
            }
        }

        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidity(
            CFviImage src)
        {
            {
                // Passes the native image behind src to Module1 and returns its int code
                // unchanged; a null src throws NullReferenceException when Body is read.
                return Module1.CheckNmsSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }
        }
        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidityDst(
            CFviImage dst)
        {
            {
                // Same as CheckValidity, but runs the destination-side check on dst.
                return Module1.CheckNmsDestination((FVCL.Data.CFvImage*)dst.Body.ToPointer());
            }
        }
        #endregion

        #region IFviBody メンバ

        internal unsafe FVCL.Filter.CFvNms* _fvcl()
        {
            // Reinterprets Body as the typed native NMS filter pointer without any check, so the
            // result is meaningful only while the body is alive.
            return (FVCL.Filter.CFvNms*)Body.ToPointer();
        }
        #endregion
        #region 破棄
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // When disposing, the empty try still routes through finally, so base.Dispose(true)
            // always runs; the false path calls base.Dispose(false) directly.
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
