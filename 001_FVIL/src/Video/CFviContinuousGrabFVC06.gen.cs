/*
 * Wraps a continuous-grab object for the FVC06 board around a body pointer handed to the base
 * class. It keeps a list of captured images and a handle whose nonzero value marks grabbing into a
 * memory-locked buffer. The constructor only zeroes that handle, and Dispose runs the empty
 * Cleanup before letting the base release the body. GrabWait and GrabStatus forward to the base;
 * on CFviException they rethrow a new exception with the same error code and a label naming this
 * class and member. Equality checks the runtime type and then defers to the base Equals, while
 * every instance hashes to 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.Video
{
    /// <summary>【クラス名】 CFviContinuousGrabFVC06
    /// 【概　　説】 FVC06で他スレッドにてCCDの連続取いこみを行うクラス
    /// 【ファイル】 Video/FVILVideo.h
    /// </summary>
    public partial class CFviContinuousGrabFVC06 : CFviContinuousGrab
    {
        /// 内部利用のフィールド
        private List<CFviImage> m_images;

        /// 内部利用のフィールド
        protected uint m_handle;

        /// <summary>システム内部で呼び出されます。
        /// 使用しない事をお勧めします。
        /// </summary>
        /// <param name="body">Body プロパティと同じ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviContinuousGrabFVC06(IntPtr body) : base(body)
        {
            // The flag turns true only as the last step of the try, so the finally can tell
            // whether the body threw before finishing. Only on that path is the base disposed, so
            // a half-built object does not keep what the base took over.
            bool constructorSucceeded = false;
            try
            {
                // Zero means no memory-locked grab is in progress, and IsMemoryLocked reads
                // exactly this value.
                this.m_handle = 0;
                constructorSucceeded = true;
            }
            finally
            {
                if (!constructorSucceeded)
                    base.Dispose(true);
            }
        }

        private void Cleanup()
        {
        }

        /// <summary>
        /// Two nulls compare equal and a null against a non-null compares unequal. Two non-null
        /// operands defer to the left operand's Equals override.
        /// </summary>
        public static bool operator ==(CFviContinuousGrabFVC06 ope1, CFviContinuousGrabFVC06 ope2)
        {
            if ((ReferenceEquals(ope1, null)))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviContinuousGrabFVC06 ope1, CFviContinuousGrabFVC06 ope2)
        {
            return !(ope1 == ope2);
        }

        public override bool Equals(object @object)
        {
            if (ReferenceEquals(@object, this)) return true;
            if (ReferenceEquals(@object, null)) return false;
            // base.GetType() still yields the runtime type of this object. An argument of a less
            // derived type, such as a plain CFviContinuousGrab, is therefore rejected here before
            // the base comparison runs.
            if (!base.GetType().IsInstanceOfType(@object)) return false;
            bool tempRetVal;
            // Any exception thrown by the base comparison becomes a false result instead of
            // reaching the caller.
            try
            {
                return base.Equals(@object);
            }
            catch (Exception)
            {
                tempRetVal = false;
            }
            return tempRetVal;
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with any Equals result, but it puts every instance
            // in the same hash bucket.
            return 0;
        }

        /// <summary>オブジェクトのパラメタを書き出します。
        /// 
        /// <para>システム内部で呼び出されます。通常、アプリケーションから
        /// 呼び出す必要はありません。
        /// </para></summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        /// <summary>オブジェクトのパラメタを読み込みます。
        /// 
        /// <para>システム内部で呼び出されます。通常、アプリケーションから
        /// 呼び出す必要はありません。
        /// </para></summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        /// <summary>【プロパティ名】 Images
        /// 【概　　説】 各CCDから取りこんだ画像のリスト
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC06.Images")]
        public virtual List<CFviImage> Images
        {
            get
            {
                // Null until a caller assigns a list, because the constructor leaves the field at
                // its default. The setter stores the reference exactly as given.
                return this.m_images;
            }
            set
            {
                this.m_images = value;
            }
        }

        /// <summary>【関数名】 IsMemoryLocked
        /// 【概　　説】 メモリロックバッファへ取いこみを行っているかどうか
        /// </summary>
        /// <returns></returns>
        public override bool IsMemoryLocked()
        {
            // Example: right after construction m_handle is 0, so this returns false; any nonzero
            // handle returns true.
            return (this.m_handle == 0) ? (false) : (true);
        }

        /// <summary>【関数名】 GrabWait
        /// <para>Grab系命令が完了するまで待ちます。</para>
        ///
        /// </summary>
        public override void GrabWait()
        {
            try
            {
                base.GrabWait();
            }
            catch (CFviException exp)
            {
                // Only CFviException is rewrapped. The new exception keeps the error code but not
                // the caught object, and other exception types pass through unchanged.
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviContinuousGrabFVC06::GrabWait");
            }
        }

        /// <summary>【プロパティ名】 GrabStatus
        /// <para>Grab系命令の実行状態を返します。</para>
        ///
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC06.GrabStatus")]
        public override int GrabStatus
        {
            get
            {
                try
                {
                    return base.GrabStatus;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviContinuousGrabFVC06::GrabStatus::get");
                }
            }
        }

        /// <summary>FVCLのオブジェクトへのポインタを取得する内部利用の関数
        /// </summary>
        private unsafe FVCL.Video.CFvVideoFVC06* _fvcl()
        {
            IntPtr body = this.Body;
            // Reinterprets the Body address as a pointer to the FVC06 video object; the pointer is
            // only as valid as Body itself.
            return (FVCL.Video.CFvVideoFVC06*)body.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // On the disposing path Cleanup runs first, and base.Dispose(true) sits in finally so
            // it still runs if Cleanup throws. The finalizer path skips Cleanup and calls only
            // base.Dispose(false).
            if ((A_0))
            {
                try
                {
                    this.Cleanup();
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
    }
}
