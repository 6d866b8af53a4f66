/*
 * Wraps the serial-communication object for the FVC06 board around a body pointer passed to
 * CFviObject, adding no state of its own. Cleanup, SaveToBody and LoadFromBody do nothing, and
 * IsSimulator always reports false. Dispose runs Cleanup before handing release of the body to the
 * base. Equality checks the runtime type before deferring to the base Equals, and every instance
 * hashes to 0.
 */
using System;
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

namespace FVIL.Video
{
    /// <summary>【クラス名】 CFviSioFVC06
    /// 【概　　説】 FVC06のシリアル通信を行うクラス
    /// 【ファイル】 Video/FVILVideo.h
    /// </summary>
    public partial class CFviSioFVC06 : CFviObject
    {
        /// <summary>システム内部で呼び出されます。
        /// 使用しない事をお勧めします。
        /// </summary>
        /// <param name="body">Body プロパティと同じ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviSioFVC06(IntPtr body) : base(body)
        {
        }

        private void Cleanup()
        {
        }

        /// <summary>
        /// Nulls equal only nulls. Two non-null operands are compared by the left one's Equals.
        /// </summary>
        public static bool operator ==(CFviSioFVC06 ope1, CFviSioFVC06 ope2)
        {
            if ((ReferenceEquals(ope1, null)))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviSioFVC06 ope1, CFviSioFVC06 ope2)
        {
            return !(ope1 == ope2);
        }

        public override bool Equals(object @object)
        {
            if (ReferenceEquals(@object, this)) return true;
            if (ReferenceEquals(@object, null)) return false;
            // Uses the runtime type of this object, so an argument of a less derived type fails
            // here.
            if (!base.GetType().IsInstanceOfType(@object)) return false;
            bool tempRetVal;
            // Any exception from the base comparison yields false.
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
            // A shared constant hash stays consistent with any Equals outcome.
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

        /// <summary>【プロパティ名】 IsSimulator
        /// 【概　　説】 シミュレータで動作するオブジェクトであるかどうか
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviSioFVC06.IsSimulator")]
        [XmlIgnore]
        public virtual bool IsSimulator
        {
            get
            {
                // Constant false regardless of device state. XmlIgnore keeps this read-only value
                // out of XML serialization.
                return false;
            }
        }

        /// <summary>FVCLのオブジェクトへのポインタを取得する内部利用の関数
        /// </summary>
        private unsafe FVCL.Video.CFvVideoFVC06* _fvcl()
        {
            IntPtr body = this.Body;
            // Reinterprets the Body address as a pointer to the FVC06 video object.
            return (FVCL.Video.CFvVideoFVC06*)body.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // base.Dispose(true) runs in finally so a throwing Cleanup cannot skip it. The
            // finalizer path goes straight to base.Dispose(false).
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
