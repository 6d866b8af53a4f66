/*
 * Wraps a native FVCL.Filter.CFvNmsDir body as a CFviImageParser that uses two source images and
 * one destination. It keeps one extra value, Threshold. Construction attaches the native body,
 * sizes the image lists and cleans up if that step fails. The copy, clone, equality and
 * serialization members carry Threshold together with the base state. Execute and Validate
 * delegate to the base and rethrow its CFviExceptions with this class's tag. CheckValidity and
 * CheckValidityDst return Module1's int code for one image.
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
    /// P:FVIL.Filter.CFviNmsDir選択肢
    /// </summary>
    [Serializable()]
    public partial class CFviNmsDir : CFviImageParser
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
            // Sizes the lists to SrcImageCount (2) sources and DstImageCount (1) destination.
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviNmsDir(IntPtr body) : base(body)
        {
           
            // Remains false on any exception from _Constructor, which makes the finally block
            // dispose the object before the exception leaves the constructor.
            var constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception e)
                {
                    // The native body is freed here, and the managed side is then disposed in the
                    // finally block, in that order.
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
                // Stored under the name "Threshold" after the base data; deserializing code must
                // ask for the same name.
                info.AddValue("Threshold", (Threshold));
            }
        }
        #region ICloneable メンバ

        /// <summary>
        /// 複製用のメソッド
        /// </summary>
        public override object Clone()
        {
            // The copy gets the base state and Threshold through CopyFrom, so it equals the
            // original until either one is changed.
            CFviNmsDir _object = new CFviNmsDir();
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
            // Returns early when asked to copy from itself; a source of a different type makes the
            // cast throw InvalidCastException before anything changes.
            if (object.ReferenceEquals(_object, this))
                return this;
            CFviNmsDir source = (CFviNmsDir)_object;
            base.CopyFrom(source);
            {
                this.Threshold = source.Threshold;
            }
            return this;
        }
        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviNmsDir ope1, CFviNmsDir ope2)
        {
            // When the left side is null the result is true only if the right side is null too;
            // otherwise Equals decides, and it returns false for a null argument.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviNmsDir ope1, CFviNmsDir ope2)
        {
            // Always the negation of ==, including both null cases.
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
            // Runtime-type test: only this type or a subtype passes, and null fails.
            if (!GetType().IsInstanceOfType(_object))
                return false;
            try
            {
                CFviNmsDir other = (CFviNmsDir)_object;
                // A Threshold mismatch returns false before the base comparison; exceptions from
                // either check are swallowed and reported as false.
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
            // Returning the same value for every instance satisfies the rule that equal objects
            // hash equally, but all instances land in one hash bucket.
            return 0;
        }
        #endregion
        #region IBody メンバ

        /// <summary>
        /// 部品＆NMS-Dirパラメータの内容を実体に書き込む
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // No Dir-specific write happens here; everything goes through base.SaveToBody.
            base.SaveToBody();

        }
        /// <summary>
        /// 実体からC#部品＆NMS-Dirパラメータに内容を取得する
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
                // The ErrorCode of a caught CFviException is kept and the message is replaced with
                // this method's tag; non-CFvi exceptions propagate unchanged.
                base.Execute();
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviNmsDir::Execute");            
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
                // Any CFviException, whatever its code, is turned into NOT_SUPPORTED.
                base.Validate(option);
            }
            catch(CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNmsDir::Validate");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNmsDir::Validate");
            }
        }

        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidity(
            CFviImage src)
        {
            {
                // Returns Module1's code for the native image behind src, without interpreting it;
                // a null src fails with NullReferenceException.
                return Module1.CheckNmsDirSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }
        }
        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidityDst(
            CFviImage dst)
        {
            {
                // Same pattern as CheckValidity, but for a destination image.
                return Module1.CheckNmsDirDestination((FVCL.Data.CFvImage*)dst.Body.ToPointer());
            }
        }
        #endregion

        #region IFviBody メンバ

        internal unsafe FVCL.Filter.CFvNmsDir* _fvcl()
        {
            // Casts Body to the native NMS-Dir filter pointer without checking it, so it must not
            // be used after disposal.
            return (FVCL.Filter.CFvNmsDir*)Body.ToPointer();
        }
        #endregion
        #region 破棄
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The try/finally around an empty block still guarantees base.Dispose(true) on the
            // true path; the false path goes straight to base.Dispose(false).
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
