/*
 * Adapts the FHC3312 video device to the CFviVideo interface. Almost every operation and property
 * forwards to the base and, on CFviException, rethrows a new exception with the same error code
 * and a label naming this class and accessor. The class also holds grab-event state: a handler
 * delegate, a caller-supplied parameter and an event mask. _translator has the TranslatorDelegate
 * signature and passes each event to that handler together with the stored parameter. A
 * CDelegateConverter of that delegate type is cleared in Close and disposed last in Dispose, after
 * Cleanup has closed the device and the base has been disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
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
    /// <summary>【クラス名】 CFviVideoFHC3312
    /// 【概　　説】 FHC3312のビデオデバイスクラス
    /// 【ファイル】 Video/FVILVideo.h
    /// </summary>
    public partial class CFviVideoFHC3312 : CFviVideo
    {
        /// <summary>内部利用の型 </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool TranslatorDelegate(uint @event, uint total_count, uint last_frameno);

        /// <summary>FVCLのオブジェクトへのポインタを取得する内部利用の関数
        /// </summary>
        private unsafe FVCL.Video.CFvVideoFHC3312* _fvcl()
        {
            // Reinterprets the Body address as a pointer to the FHC3312 video object.
            IntPtr body = this.Body;
            return (FVCL.Video.CFvVideoFHC3312*)body.ToPointer();
        }

        /// 内部利用のフィールド
        private GrabEventDelegate m_grab_event_handler;

        /// 内部利用のフィールド
        private object m_grab_event_param;
        /// <summary>
        /// Only ContinuousGrab exposes this object; this class has no setter for it.
        /// </summary>
        protected CFviContinuousGrabFHC3312 m_continuous_grab;
        /// <summary>
        /// Read back through GrabEventMask, which offers no setter.
        /// </summary>
        private uint m_event_mask;
        /// <summary>
        /// Readonly, so the reference stays fixed for the object's lifetime. Close empties it with
        /// Clear, and Dispose(true) disposes it last.
        /// </summary>
        private readonly CDelegateConverter<CFviVideoFHC3312.TranslatorDelegate> m_delg;

        /// <summary>
        /// Closing the device is the only cleanup step, so disposal also clears the delegate
        /// converter through Close.
        /// </summary>
        private void Cleanup()
        {
            Close();
        }

        /// <summary>
        /// Two nulls are equal and a null against a non-null is not. Otherwise the left operand's
        /// Equals decides.
        /// </summary>
        public static bool operator ==(CFviVideoFHC3312 ope1, CFviVideoFHC3312 ope2)
        {
            if ((ReferenceEquals(ope1, null)))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviVideoFHC3312 ope1, CFviVideoFHC3312 ope2)
        {
            return !(ope1 == ope2);
        }

        public override bool Equals(object @object)
        {
            if (ReferenceEquals(@object, this)) return true;
            if (ReferenceEquals(@object, null)) return false;
            // Compares against this object's runtime type, so only objects of that type or a
            // derived type reach the base comparison.
            if (!base.GetType().IsInstanceOfType(@object)) return false;
            bool tempRetVal;
            // Any exception from the base comparison results in false.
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
            // All instances hash to 0, keeping hash codes consistent with Equals.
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
            // Adds nothing beyond the base; the event fields are not written to the body here.
            base.SaveToBody();
        }

        /// <summary>オブジェクトのパラメタを読み込みます。
        /// 
        /// <para>システム内部で呼び出されます。通常、アプリケーションから
        /// 呼び出す必要はありません。
        /// </para></summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        /// <summary>【関数名】 Close
        /// 【概　　説】 デバイスをクローズする。
        /// </summary>
        public override void Close()
        {
            try
            {
                // The converter is cleared before the base closes the device. If Clear throws a
                // CFviException, base.Close is skipped and the error is rethrown with the Close
                // label.
                this.m_delg.Clear();
                base.Close();
            }
            catch (CFviException exp)
            {
                // The new exception carries the caught error code. Exceptions other than
                // CFviException leave Close unchanged.
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::Close");
            }
        }

        /// <summary>【関数名】 LoadIniFile
        /// 【概　　説】 iniファイルをロードします。
        /// </summary>
        /// <param name="paramfile">読み込みたいiniファイル</param>
        public override void LoadIniFile(string paramfile)
        {
            try
            {
                // The file path is passed through untouched; any CFviException from loading is
                // relabelled with this class's LoadIniFile context.
                base.LoadIniFile(paramfile);
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::LoadIniFile");
            }
        }

        /// <summary>【プロパティ名】 DeviceType
        /// 【概　　説】 デバイスの種類を取得する
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.DeviceType")]
        public override DeviceType DeviceType
        {
            get
            {
                try
                {
                    // Every getter and setter from here on has the same shape. The base result is
                    // returned as is, and a CFviException is replaced by one with the same code
                    // and a "::get" or "::set" suffix naming the accessor.
                    return base.DeviceType;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::DeviceType::get");
                }
            }
        }

        /// <summary>【プロパティ名】 DeviceID
        /// 【概　　説】 デバイスのユニット番号を取得する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.DeviceID")]
        public override int DeviceID
        {
            get
            {
                try
                {
                    return base.DeviceID;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::DeviceID::get");
                }
            }
        }

        /// <summary>【関数名】 IsOpen
        /// 【概　　説】 デバイスがオープンされているかどうかを返す。
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsOpen()
        {
            try
            {
                // The return value is marshalled as a one-byte boolean, as the MarshalAs attribute
                // on the method states.
                return base.IsOpen();
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::IsOpen");
            }
        }

        /// <summary>【関数名】 GrabImageSync
        /// <para>２台のカメラから２つの画像を同時に取りこむ。</para>
        /// </summary>
        /// <param name="image0">ID 0側に接続されたカメラでの画像を受けるオブジェクト</param>
        /// <param name="image1">ID 1側に接続されたカメラでの画像を受けるオブジェクト</param>
        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            try
            {
                // Both images are handed to the base in one call. Both GrabImageSync overloads use
                // the same error label, so the label alone does not show which overload failed.
                base.GrabImageSync(image0, image1);
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabImageSync");
            }
        }

        /// <summary>【関数名】 GrabImageSync
        /// <para>画像を取りこむ。</para>
        /// </summary>
        /// <param name="image"></param>
        public override void GrabImageSync(CFviImage image)
        {
            try
            {
                base.GrabImageSync(image);
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabImageSync");
            }
        }

        /// <summary>【関数名】 GrabImageASync
        /// 【概　　説】 ２つの画像を同時に取りこむ他スレッド取りこみ開始
        /// </summary>
        /// <param name="image0">ID 0側に接続されたカメラでの画像を受けるオブジェクト</param>
        /// <param name="image1">ID 1側に接続されたカメラでの画像を受けるオブジェクト</param>
        public override void GrabImageASync(CFviImage image0, CFviImage image1)
        {
            try
            {
                // The two-image overload and the one-image overload share the GrabImageASync
                // label.
                base.GrabImageASync(image0, image1);
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabImageASync");
            }
        }

        /// <summary>【関数名】 GrabImageASync
        /// 【概　　説】 他スレッド取りこみ開始
        /// </summary>
        /// <param name="image"></param>
        public override void GrabImageASync(CFviImage image)
        {
            try
            {
                base.GrabImageASync(image);
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabImageASync");
            }
        }

        /// <summary>【プロパティ名】 GrabStatus
        /// <para>Grab系命令（GrabImageASync、MemoryLockなど）の実行状態を返します。</para>
        ///
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.GrabStatus")]
        public override int GrabStatus
        {
            get
            {
                try
                {
                    // Reports the state of asynchronous grab operations; pair it with GrabWait to
                    // block until they finish.
                    return base.GrabStatus;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabStatus::get");
                }
            }
        }

        /// <summary>【関数名】 GrabWait
        /// <para>Grab系命令（GrabImageASync、MemoryLockなど）が完了するまで待ちます。</para>
        ///
        /// </summary>
        public override void GrabWait()
        {
            try
            {
                // Blocks in the base call; only a CFviException raised while waiting is
                // relabelled.
                base.GrabWait();
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabWait");
            }
        }

        /// <summary>【プロパティ名】 InputChannel
        /// 【概　　説】 入力チャンネルを設定、取得する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.InputChannel")]
        public override uint InputChannel
        {
            get
            {
                try
                {
                    return base.InputChannel;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::InputChannel::get");
                }
            }
            set
            {
                try
                {
                    // The value is passed to the base unchanged, and any range check is left to
                    // the base. A CFviException is relabelled with the "::set" suffix.
                    base.InputChannel = value;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::InputChannel::set");
                }
            }
        }

        /// <summary>【プロパティ名】 SimGrab
        /// 【概　　説】 画像取りこみ操作のシミュレートを設定する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.SimGrab")]
        public override uint SimGrab
        {
            get
            {
                try
                {
                    return base.SimGrab;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::SimGrab::get");
                }
            }
            set
            {
                try
                {
                    // The value goes straight to the base setter; only the error label differs
                    // from the base.
                    base.SimGrab = value;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::SimGrab::set");
                }
            }
        }

        /// <summary>【プロパティ名】 Trigger
        /// 【概　　説】 トリガ操作を設定する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.Trigger")]
        public override uint Trigger
        {
            get
            {
                try
                {
                    return base.Trigger;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::Trigger::get");
                }
            }
            set
            {
                try
                {
                    // Forwards the trigger value unchanged and relabels a CFviException as the
                    // Trigger setter's.
                    base.Trigger = value;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::Trigger::set");
                }
            }
        }

        /// <summary>【プロパティ名】 ExposureTime
        /// 【概　　説】 カメラ取いこみ時の露光時間。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.ExposureTime")]
        public override uint ExposureTime
        {
            get
            {
                try
                {
                    return base.ExposureTime;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::ExposureTime::get");
                }
            }
            set
            {
                try
                {
                    // No conversion is applied to the exposure value before it reaches the base.
                    base.ExposureTime = value;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::ExposureTime::set");
                }
            }
        }

        /// <summary>【プロパティ名】 VideoOffset
        /// 【概　　説】 ビデオオフセットを設定、取得する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.VideoOffset")]
        public override int VideoOffset
        {
            get
            {
                try
                {
                    return base.VideoOffset;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::VideoOffset::get");
                }
            }
            set
            {
                try
                {
                    // The signed offset is forwarded unchanged.
                    base.VideoOffset = value;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::VideoOffset::set");
                }
            }
        }

        /// <summary>【プロパティ名】 Binarize
        /// 【概　　説】 画像の２値化の方式を設定、取得する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.Binarize")]
        public override CFviVideoBinarize Binarize
        {
            get
            {
                try
                {
                    return base.Binarize;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::Binarize::get");
                }
            }
            set
            {
                try
                {
                    // The CFviVideoBinarize object is handed to the base as given.
                    base.Binarize = value;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::Binarize::set");
                }
            }
        }

        /// <summary>【プロパティ名】 ImageSize
        /// <para>取りこみ画像のサイズを取得する。</para>
        ///
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.ImageSize")]
        public override Size ImageSize
        {
            get
            {
                try
                {
                    // Returns the base size; ImageHorz and ImageVert below expose the two
                    // dimensions separately through the same forwarding pattern.
                    return base.ImageSize;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::ImageSize::get");
                }
            }
        }

        /// <summary>【プロパティ名】 ImageHorz
        /// <para>水平方向の取りこみ画像のサイズを取得する。</para>
        ///
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.ImageHorz")]
        public override uint ImageHorz
        {
            get
            {
                try
                {
                    return base.ImageHorz;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::ImageHorz::get");
                }
            }
        }

        /// <summary>【プロパティ名】 ImageVert
        /// <para>垂直方向の取りこみ画像のサイズを取得する。</para>
        ///
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.ImageVert")]
        public override uint ImageVert
        {
            get
            {
                try
                {
                    return base.ImageVert;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::ImageVert::get");
                }
            }
        }

        /// <summary>【関数名】 ChangeImageSize
        /// <para>取りこむ画像のサイズを変更する。</para>
        ///
        /// </summary>
        /// <param name="image"></param>
        public override void ChangeImageSize(CFviImage image)
        {
            try
            {
                // The image is passed to the base; a CFviException is relabelled with
                // ChangeImageSize.
                base.ChangeImageSize(image);
            }
            catch (CFviException exp)
            {
                throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::ChangeImageSize");
            }
        }

        /// <summary>【プロパティ名】 ContinuousGrab
        /// 【概　　説】 CCDの連続取込みを行うクラス CFviContinuousGrabFHC3312のオブジェクトを取得する。
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3312.ContinuousGrab")]
        public virtual CFviContinuousGrabFHC3312 ContinuousGrab
        {
            get
            {
                // Returns whatever the field holds and never creates an object on demand.
                return this.m_continuous_grab;
            }
        }

        /// <summary>
        /// Stores and returns the handler as given; null is allowed and makes _translator report
        /// true without calling anything.
        /// </summary>
        public GrabEventDelegate GrabEventHanlder
        {
            get
            {
                return this.m_grab_event_handler;
            }
            set
            {
                this.m_grab_event_handler = value;
            }
        }

        public uint GrabEventMask
        {
            get
            {
                try
                {
                    // Returns the stored mask; nothing in this class writes the field.
                    return m_event_mask;
                }
                catch (CFviException exp)
                {
                    throw new CFviException(exp.ErrorCode, "FVIL::Video::CFviVideoFHC3312::GrabEventMask::get");
                }
            }
        }

        /// <summary>
        /// Any object, or null, is passed as the last argument on every handler call made by
        /// _translator.
        /// </summary>
        public object GrabEventParam
        {
            get
            {
                return this.m_grab_event_param;
            }
            set
            {
                this.m_grab_event_param = value;
            }
        }

        /// <summary>
        /// Dispose(true) nests its finally blocks so Cleanup, then base.Dispose(true), then the
        /// converter's Dispose each run even if an earlier step throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if ((A_0))
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    // The converter is disposed only after the base disposal has been attempted,
                    // so it outlives the device's closing.
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        ((System.IDisposable) m_delg).Dispose();
                    }
                }
            }
            else
            {
                // The finalizer path does not touch Cleanup or the converter and calls only
                // base.Dispose(false).
                base.Dispose(false);
            }
        }

        /// <summary>
        /// The signature matches TranslatorDelegate, including the one-byte boolean return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool _translator(uint @event, uint total_count, uint last_frameno)
        {
            // With no handler set, the event is answered with true.
            if (ReferenceEquals(this.GrabEventHanlder, null))
            {
                return true;
            }
            // Passes the event, total count and last frame number through unchanged, adds the
            // stored GrabEventParam, and returns the handler's answer.
            return GrabEventHanlder.Invoke(@event, total_count, last_frameno, this.GrabEventParam);
        }
    }
}
