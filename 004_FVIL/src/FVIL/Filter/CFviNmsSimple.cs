/*
 * Wraps a native FVCL.Filter.CFvNmsSimple body as a CFviFilter that takes one source image and
 * writes one destination. It adds no parameters of its own, so serialization, copying and equality
 * all reduce to the base class behaviour. Execute and Validate delegate to the base class and
 * rethrow its CFviExceptions with this class's tag. The static CheckValidity returns Module1's int
 * code for a source image.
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
    /// P:FVIL.Filter.CFviNmsSimpleの選択肢
    /// 
    /// 
    /// </summary>
    [Serializable()]
    public partial class CFviNmsSimple : CFviFilter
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
            // One source slot and one destination slot, from SrcImageCount and DstImageCount.
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviNmsSimple(IntPtr body) : base(body)
        {
           
            // If _Constructor throws, this flag stays false and the finally block disposes the
            // object.
            var constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception e)
                {
                    // Releases the native body before rethrowing; Dispose(true) still follows in
                    // the finally block.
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


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            // All restored state comes from the base class; this class reads no keys of its own.
            base._Deserialize(info, context);
            {}
        }

        /// <summary>
        /// シリアライズ用のメソッド
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes only the base data, matching _Deserialize above, which reads nothing extra.
            base.GetObjectData(info, context);
            {}
        }
        #region ICloneable メンバ

        /// <summary>
        /// 複製用のメソッド
        /// </summary>
        public override object Clone()
        {
            // The parameterless constructor creates the instance and CopyFrom fills in the base
            // state.
            CFviNmsSimple _object = new CFviNmsSimple();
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
            // Self-assignment returns at once; the cast below rejects a source of any other type
            // with InvalidCastException.
            if (object.ReferenceEquals(_object, this))
                return this;
            CFviNmsSimple source = (CFviNmsSimple)_object;
            base.CopyFrom(source);
            {}
            return this;
        }
        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviNmsSimple ope1, CFviNmsSimple ope2)
        {
            // null == null is true, and null against a non-null value is false; any other pair is
            // compared by Equals.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviNmsSimple ope1, CFviNmsSimple ope2)
        {
            // Written in terms of ==, so the two operators stay consistent.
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
            // Only objects of this runtime type or a subtype get past this check; null does not.
            if (!GetType().IsInstanceOfType(_object))
                return false;
            try
            {
                CFviNmsSimple other = (CFviNmsSimple)_object;
                // With no parameters of its own, equality is exactly the base comparison; an
                // exception from it turns into false.
                return base.Equals(other);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // Constant 0, so all instances collide in hash tables while equal ones still hash
            // alike.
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
                // A CFviException keeps its ErrorCode but gets this method's tag as its message;
                // other exception types are not caught.
                base.Execute();
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviNmsSimple::Execute");            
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
                // Every CFviException from base validation is reported as NOT_SUPPORTED, and its
                // original code is dropped.
                base.Validate(option);
            }
            catch(CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNmsSimple::Validate");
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
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviNmsSimple::Validate");
            }
        }

        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidity(
            CFviImage src)
        {
            {
                // Passes src's native image to Module1's source check and returns the int code as
                // is; a null src throws on the Body access.
                return Module1.CheckNmsSimpleSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }
        }
        #endregion

        #region IFviBody メンバ

        internal unsafe FVCL.Filter.CFvNmsSimple* _fvcl()
        {
            // Reinterprets Body as the native simple-NMS filter pointer with no check.
            return (FVCL.Filter.CFvNmsSimple*)Body.ToPointer();
        }
        #endregion
        #region 破棄
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The true path wraps base.Dispose(true) in a finally so that it always runs; the
            // false path calls base.Dispose(false).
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
