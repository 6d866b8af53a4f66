/*
 * Wraps a native FVCL.Filter.CFvRankFilter body as a CFviFilter with one source and one
 * destination image, plus a Rank value read and written straight through Module1.
 * Rank3x3FilterConverter gives property editors the suggested Rank values 1 to 9 without
 * restricting input to them, and the Rank setter rejects what the native side refuses. Copying,
 * cloning, equality and serialization handle Rank together with the base state. Unlike the sibling
 * filters, Validate keeps the base error code when it rethrows.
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
    /// Int32Converter subclass attached to Rank by its TypeConverter attribute, so a property
    /// editor can offer a list of values.
    /// </summary>
    class Rank3x3FilterConverter : Int32Converter {
        public Rank3x3FilterConverter()
            : base()
        { }

        [return: MarshalAs(UnmanagedType.U1)]
        override public bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {

            // Tells the editor that a list of standard values exists.
            return true;

        }
        [return: MarshalAs(UnmanagedType.U1)]
        override public bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {

            // Non-exclusive: the user may type values outside the list, which the Rank setter can
            // still refuse with INVALID_PARAMETER.
            return false;

        }

        override public StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // The suggested values are the integers 1 through 9, in that order; if building
                // the collection throws, null is returned instead.
                var values = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                return new StandardValuesCollection(values);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// P:FVIL.Filter.CFviRankFilterの選択肢
    /// 
    /// 
    /// </summary>
    [Serializable()]
    public partial class CFviRankFilter : CFviFilter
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
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviRankFilter(IntPtr body) : base(body)
        {
           
            // Unlike the other filters, this sets up the image lists inline and does not call
            // _free_body on failure; a throw from either resize leaves constructed false, so the
            // finally block calls Dispose(true).
            var constructed = false;
            try
            {
                ResizeSrcImages(SrcImageCount);
                ResizeDstImages(DstImageCount);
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
                // Reading Rank here queries the native body, so the serialized value is whatever
                // the body currently holds.
                info.AddValue("Rank", (Rank));
            }
        }
        #region ICloneable メンバ

        /// <summary>
        /// 複製用のメソッド
        /// </summary>
        public override object Clone()
        {
            // The new instance receives the base state and Rank through CopyFrom.
            CFviRankFilter _object = new CFviRankFilter();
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
            if (object.ReferenceEquals(_object, this))
                return this;
            // Here the base copy runs before the cast, so a source of another type reaches
            // base.CopyFrom before InvalidCastException can be thrown below.
            base.CopyFrom(_object);
            CFviRankFilter source = (CFviRankFilter)_object;
            {
                // Goes through the Rank setter, so a value the native side refuses throws
                // INVALID_PARAMETER after the base state is already copied.
                this.Rank = source.Rank;
            }
            return this;
        }
        #endregion

        #region 各種の再定義

        [return: MarshalAs(UnmanagedType.U1)]
        /// <summary>
        /// 等価比較
        /// </summary>
        public override bool Equals(object _object)
        {
            if (!GetType().IsInstanceOfType(_object))
                return false;
            try
            {
                CFviRankFilter other = (CFviRankFilter)_object;
                // Both Rank values are read from their native bodies; a mismatch returns false
                // before the base comparison, and any exception yields false.
                if (Rank != other.Rank) return false;
                return base.Equals(_object);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // Constant 0, consistent with Equals, but every instance shares one hash bucket.
            return 0;
        }
        #endregion

        #region オペレータ

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviRankFilter ope1, CFviRankFilter ope2)
        {
            // null == null is true, and null against a non-null value is false; otherwise Equals
            // decides.
            if (object.ReferenceEquals(ope1, null))
                return object.ReferenceEquals(ope2, null);

            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviRankFilter ope1, CFviRankFilter ope2)
        {
            // Defined through ==, so it agrees with it in every case, null included.
            return !(ope1 == ope2);
        }
        #endregion
        #region IBody メンバ

        /// <summary>
        /// 部品＆Rank Filterパラメータの内容を実体に書き込む
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Rank needs no step here, because its setter already writes straight to the native
            // body.
            base.SaveToBody();
        }
        /// <summary>
        /// 実体からC#部品＆Rank Filterパラメータに内容を取得する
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
                base.Execute();

            }
            catch(CFviException _Exception)
            {
                // Keeps the ErrorCode of the base CFviException and replaces the message with this
                // method's tag.
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviRankFilter::Execute");            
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
                // Unlike the NMS and Prewitt filters, the base error code is passed through, and
                // only the message changes.
                base.Validate(option);
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviRankFilter::Validate");
            }
        }
        public override void Validate()
        {
            try 
            {
                base.Validate();
            }
            catch(CFviException _Exception)
            {
                throw new CFviException(_Exception.ErrorCode, "FVIL::Filter::CFviRankFilter::Validate");
            }
        }

        #endregion
        #region フィルタ用の検証コードでのエラーコード取得
        unsafe public static int CheckValidity(
            CFviImage src)
        {
            // Uses src._fvcl() rather than casting Body, then returns Module1's int code
            // unchanged.
            return Module1.CheckRankFilterSource(src._fvcl());
        }
        #endregion
        #region 各プロパティ操作

        /// <summary>
        /// P:FVIL.Filter.CFviRankFilter.Rank
        /// </summary>
        [CFviDescription("P:FVIL.Filter.CFviRankFilter.Rank")]
        [TypeConverter(typeof(Rank3x3FilterConverter))]
        [Category("Parameter")]
        public virtual unsafe int Rank
        {
            get 
            {
                // No managed copy of Rank exists; each read asks the native body.
                return Module1.GetRank((FVCL.Filter.CFvRankFilter*)Body.ToPointer());
            }
            set 
            {
                // SetRank reports refusal by returning false, which becomes INVALID_PARAMETER; the
                // value then stays whatever the body held before.
                if (!Module1.SetRank((FVCL.Filter.CFvRankFilter*)Body.ToPointer(), value))
                    throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviRankFilter::Rank::set");
            }
        }

        #endregion
        #region IFviBody メンバ

        internal unsafe FVCL.Filter.CFvRankFilter* _fvcl()
        {
            // Reinterprets Body as the native rank-filter pointer with no check; the Rank property
            // performs the same cast inline.
            return (FVCL.Filter.CFvRankFilter*)Body.ToPointer();
        }
        #endregion
        #region 破棄
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // On the true path base.Dispose(true) sits in a finally so that it always runs; on the
            // false path base.Dispose(false) is called directly.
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
