/*
 * Binds a native object handle, Body, to a 3x3 morphology operation configured for a single source
 * image and a single destination image. The parameters it carries, Mode and FilterNum, belong to
 * CFviMorphology3x3, and copying, equality and serialization reach them by calling down the base
 * chain. This layer contributes the casts to its own type, the one-slot sizing of the image lists
 * during construction, and the location text in rethrown CFviExceptions. CheckValidity is static
 * and passes an image handle straight to the native layer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace FVIL.Morphology
{
    /// <summary>
    /// 3x3構造要素を利用したダイレーション演算クラス
    /// </summary>
    [Serializable]
    public partial class CFviDilation3x3 : CFviMorphology3x3
    {

        /// <summary>
        /// 入力画像枚数
        /// </summary>
        public const int SrcImageCount = 1;
        /// <summary>
        /// 出力画像枚数
        /// </summary>
        public const int DstImageCount = 1;

        /// <summary>
        /// Fixes both image lists at one slot, in line with SrcImageCount and DstImageCount; change
        /// the literals and constants together.
        /// </summary>
        internal void _Constructor()
        {
            
            // オブジェクトの初期化
            ResizeSrcImages(1);
            ResizeDstImages(1);
        }
        /// <summary>
        /// Returns Body, the native handle, through the accessor name used across the morphology
        /// classes.
        /// </summary>
        internal IntPtr _fvcl()
        {
            return Body;
        }
        /// <summary>
        /// シリアライズ用情報取得
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No entries are added here; Mode and FilterNum are written by the CFviMorphology3x3
            // step of the chain.
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="body">※'CFviDilation3x3'オブジェクトのボディへのポインタ</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CFviDilation3x3(System.IntPtr body) : base(body)
        {
            // Stays false until _Constructor returns, which lets the finally block dispose the
            // base only on a failed setup.
            bool constructed = false;
            try
            {
                _Constructor();
                constructed = true;
            }
            catch (Exception e_)
            {
                // The native body is freed and the exception is rethrown; the finally block then
                // still runs base.Dispose(true), because constructed is false.
                _free_body();
                throw e_;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// 逆シリアライズ用情報取得
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            // Forwards to the base, since this class has no serialized fields of its own.
            base._Deserialize(info, context);
        }


        void _obsoleteWarning()
        {
        }
        /// <summary>
        /// コピーを返す
        /// </summary>
        public override object Clone()
        {
            // The clone is built empty and then filled by CopyFrom, which copies Mode, FilterNum
            // and the base state.
            CFviDilation3x3 r = new CFviDilation3x3();
            r.CopyFrom(this);
            return r;
        }
        /// <summary>
        /// 代入演算子
        /// </summary>
        public override object CopyFrom(object obj)
        {
            // Copying an object onto itself returns at once, without touching the base.
            if (object.ReferenceEquals(obj,this))
            {
                return this;
            }
            // The cast throws InvalidCastException for a non-null obj of the wrong type, before
            // any field changes.
            CFviDilation3x3 o = (CFviDilation3x3)obj;
            base.CopyFrom(o);
            return this;
        }
        /// <summary>
        /// '=='演算子
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator==(CFviDilation3x3 ope1, CFviDilation3x3 ope2)
        {
            // Both operands null gives true, and a null left with a non-null right gives false;
            // every other case goes to Equals, which returns false when the right operand is null.
            if (object.ReferenceEquals(ope1,null))
            {
                return object.ReferenceEquals(ope2,null);
            }
            return ope1.Equals(ope2);
        }
        /// <summary>
        /// '!='演算子
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator!=(CFviDilation3x3 ope1, CFviDilation3x3 ope2)
        {
            return !(ope1 == ope2);
        }
        /// <summary>
        /// 等値比較演算子(等値の場合 true を返す)
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // obj must be this runtime type or derived from it; null does not qualify and gives
            // false.
            if (!this.GetType().IsInstanceOfType(obj))
            {
                return false;
            }
            try
            {
                CFviDilation3x3 o = (CFviDilation3x3)obj;
                // The base decides equality by comparing Mode and FilterNum first and then its own
                // base state.
                return base.Equals(o);
            }
            catch (Exception)
            {
            }
            // A swallowed exception from the cast or the comparison ends up here as false.
            return false;
        }
        /// <summary>
        /// ハッシュ値を取得(Equals() を override したため)
        /// </summary>
        public override int GetHashCode()
        {
            // A fixed value can never disagree with Equals however the objects change, at the
            // price of every instance sharing one bucket.
            return 0;
        }


        /// <summary>
        /// CFviXXXX構造体のメンバをCFviXXXXオブジェクトのメンバに設定
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // No fields exist at this level to write into the native body.
            base.SaveToBody();
        }
        /// <summary>
        /// CFviXXXXオブジェクトのメンバをCFviXXXX構造体のメンバに設定
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // No fields exist at this level to read back from the native body.
            base.LoadFromBody();
        }

        /// <summary>
        /// 演算
        /// </summary>
        public override void Execute()
        {
            try
            {
                // When a CFviException occurs, its ErrorCode is reused in a new exception that
                // names this class's Execute and has no inner exception; exceptions of other types
                // are not caught.
                base.Execute();
            }
            catch (CFviException e_)
            {
                throw new CFviException(e_.ErrorCode, "FVIL::Morphology::CFviDilation3x3::Execute");
            }
        }


        /// <summary>
        /// 入出力画像数チェック
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            // Returns the base result unchanged.
            return base.IsValid();
        }
        /// <summary>
        /// 入出力画像数チェック
        /// </summary>
        public override void Validate(int option)
        {
            try
            {
                // Any CFviException from the base becomes NOT_SUPPORTED, so the base's own error
                // code does not reach the caller.
                base.Validate(option);
            }
            catch (CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Morphology::CFviDilation3x3::Validate");
            }
        }
        /// <summary>
        /// 入出力画像数チェック
        /// </summary>
        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch (CFviException)
            {
                // Works like the Validate(int) overload: the base error code is replaced by
                // NOT_SUPPORTED.
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Morphology::CFviDilation3x3::Validate");
            }
        }

        /// <summary>
        /// FVILラッパ関数
        /// </summary>
        public static int CheckValidity(FVIL.Data.CFviImage src)
        {
            // Gives the image's Body to the native check and returns the integer it produces; a
            // null src throws NullReferenceException when Body is read.
            return NativeMethods.Dilation3x3CheckValidity(src.Body);
        }

        /// <summary>
        /// 'Dispose'実装
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches pass their flag to the base. Putting the call in the finally of an
            // empty try stops a thread abort on .NET Framework from interrupting it.
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    // Dispose managed resources
                    // Release unmanaged resources
                    base.Dispose(true);
                }
            }
            else
            {
                // Release unmanaged resources
                base.Dispose(false);
            }
        }
    }
}
