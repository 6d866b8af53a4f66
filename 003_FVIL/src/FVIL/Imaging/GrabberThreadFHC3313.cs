/*
 * Runs image capture for a CFviVideoFHC3313 controller inside the grabber thread framework. The
 * constructor validates its arguments, and Setup builds a ring of BufferNum images that are sized
 * when the controller is open. GrabFunction fills one ring slot per call: it locks the slot in
 * ContinuousGrab, requests a one-frame asynchronous grab, waits until the controller idles,
 * unlocks, and raises an event with the image or the caught exception. The interface members offer
 * the same lock, grab and unlock primitives for synchronous, single-frame asynchronous and
 * multi-frame continuous capture, and SendCommand turns "Key=values" text into controller calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using FVIL.Data;
using FVIL.Video;

namespace FVIL.Imaging
{
    /// <summary>
    /// グラバースレッド(FHC3313専用)
    /// </summary>
    [Serializable]
    internal class GrabberThreadFHC3313 : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
    {
        /// <summary>
        /// 最大コネクタ有効数
        /// </summary>
        public new const int CHANNEL_MAX = 1;

        /// <summary>
        /// Capture buffers owned by this object and used in rotation by GrabFunction; disposal of
        /// the entries happens in BufferFree.
        /// </summary>
        protected List<CFviImage> Images = new List<CFviImage>();

        public GrabberThreadFHC3313(object controller, int buffer_num, bool is_attach)
        {
            // GetController casts Controller to CFviVideoFHC3313 unchecked, so any other type is
            // refused here.
            if (!(controller is CFviVideoFHC3313))
                throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
            // BufferNum must be positive because it is the divisor that picks the ring slot in
            // GrabFunction.
            if (buffer_num <= 0)
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);

            Controller = controller;
            BufferNum = buffer_num;

            // Called after Controller and BufferNum are assigned, because allocating and sizing
            // the buffers depend on both.
            Setup();
        }
        /// <summary>
        /// Finalization reuses Dispose, which closes the controller and releases the buffers.
        /// </summary>
        ~GrabberThreadFHC3313()
        {
            Dispose();
        }

        public virtual CFviVideoFHC3313 GetController() { return (CFviVideoFHC3313)Controller; }

        [XmlIgnore]
        public override int Channels { get { return CHANNEL_MAX; } }

        // 初期化
        protected override void Setup()
        {
            // Once setup has completed, further calls return without touching the buffers.
            if (IsSetuped)
                return;

            base.Setup();
            // The images are created before BufferValidate sizes them.
            BufferAlloc(BufferNum);
            BufferValidate();
        }
        // 解放
        public override void Dispose()
        {
            // An open controller is closed before base disposal runs.
            if (GetController() != null && GetController().IsOpen())
                GetController().Close();
            base.Dispose();

            // Buffers are freed only when IsBusy is false, so disposal during capture leaves them
            // allocated instead of letting BufferFree throw NOW_CAPTURING.
            if (!IsBusy)
                BufferFree();
        }

        // バッファ確保
        protected virtual void BufferAlloc(int buffer_num)
        {
            // Any previous ring is disposed first, so reallocation replaces the images instead of
            // adding to them.
            BufferFree();
            for (int i = 0; i < buffer_num; i++)
                Images.Add(new CFviImage());
        }
        // バッファ有効化
        protected virtual void BufferValidate()
        {
            // Sizing is skipped when there is no controller or it is closed; the images then
            // remain as constructed.
            if (GetController() != null)
            {
                if (GetController().IsOpen())
                {
                    foreach (CFviImage i in Images)
                        GetController().ChangeImageSize(i);

                }
            }
        }
        // バッファ解放
        protected virtual void BufferFree()
        {
            // Throws while IsBusy is true, because the capture loop locks these images.
            if (IsBusy)
                throw new CFviException(FVIL.Video.ErrorCode.NOW_CAPTURING, MethodBase.GetCurrentMethod().Name);

            for (int i = 0; i < Images.Count; i++)
            {
                // Each entry is disposed, then set to null, before the list is cleared.
                if (Images[i] != null)
                    Images[i].Dispose();
                Images[i] = null;
            }
            Images.Clear();
        }

        // IGrabImageSync
        void IGrabImageSync.Grab(CFviImage image)
        {
            // Lock, one synchronous frame, then unlock in the finally block, so the lock is
            // released even when GrabSync throws.
            CFviVideoFHC3313 v = GetController();
            CFviContinuousGrabFHC3313 c = v.ContinuousGrab;

            try
            {
                c.MemoryLock(image);
                c.GrabSync(1);
            }
            finally
            {
                c.MemoryUnlock();
            }
        }

        // IGrabImageASync
        void IGrabImageASync.Lock(CFviImage image)
        {
            // These calls break Grab's steps apart for the caller to sequence: Lock, Start one
            // frame, Wait or Abort, then Unlock.
            GetController().ContinuousGrab.MemoryLock(image);
        }
        void IGrabImageASync.Unlock()
        {
            GetController().ContinuousGrab.MemoryUnlock();
        }
        void IGrabImageASync.Start()
        {
            GetController().ContinuousGrab.GrabASync(1);
        }
        void IGrabImageASync.Abort()
        {
            GetController().ContinuousGrab.AbortCapture();
        }
        void IGrabImageASync.Wait()
        {
            GetController().ContinuousGrab.GrabWait();
        }

        // IContinuousGrab
        void IContinuousGrab.Lock(IEnumerable<CFviImage> images)
        {
            // Copying into a new list fixes both the image set and the count used for the lock;
            // five images lock five buffers.
            GetController().ContinuousGrab.Images = new List<CFviImage>(images);
            uint num = (uint)(GetController().ContinuousGrab.Images.Count);
            GetController().ContinuousGrab.MemoryLock(num);
        }
        void IContinuousGrab.Unlock()
        {
            // The list is cleared after unlocking, so Start fails with HAVE_NOT_IMAGE until Lock
            // is called again.
            GetController().ContinuousGrab.MemoryUnlock();
            GetController().ContinuousGrab.Images = null;
        }
        void IContinuousGrab.Start(int num)
        {
            if (GetController().ContinuousGrab.Images == null)
                throw new CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, MethodBase.GetCurrentMethod().Name);
            // A negative num requests one frame per locked image: two locked images and num = -1
            // give GrabASync(2). A zero num is passed through as zero.
            if (num < 0)
                num = GetController().ContinuousGrab.Images.Count;

            GetController().ContinuousGrab.GrabASync((uint)num);
        }
        void IContinuousGrab.Stop()
        {
            GetController().ContinuousGrab.StopCapture();
        }
        void IContinuousGrab.Abort()
        {
            GetController().ContinuousGrab.AbortCapture();
        }
        void IContinuousGrab.Wait()
        {
            GetController().ContinuousGrab.GrabWait();
        }

        /// <summary>
        /// 有効化
        /// </summary>
        public override void Validate()
        {
            // These overloads resize through the controller without the open check that
            // BufferValidate makes.
            CFviVideoFHC3313 v = GetController();

            foreach (CFviImage i in Images)
                v.ChangeImageSize(i);
        }
        /// <summary>
        /// 有効化
        /// </summary>
        public override void Validate(CFviImage image)
        {
            CFviVideoFHC3313 v = GetController();

            v.ChangeImageSize(image);
        }
        /// <summary>
        /// 有効化
        /// </summary>
        public override void Validate(IEnumerable<CFviImage> images)
        {
            CFviVideoFHC3313 v = GetController();

            foreach (CFviImage i in images)
                v.ChangeImageSize(i);
        }

        /// <summary>
        /// 取り込み実行中か
        /// </summary>
        public override bool IsGrabbing
        {
            // True for every status except idling.
            get { return (GetController().GrabStatus != EVideoGrabStatus.VIDEO_GRAB_STATUS_IDLING); }
        }
        /// <summary>
        /// コマンド送信
        /// </summary>
        public override object SendCommand(string command)
        {
            if (Controller == null)
                throw new CFviException(FVIL.ErrorCode.NOT_CREATED, MethodBase.GetCurrentMethod().Name);

            // Only the first '=' splits key from values, and the values are split on commas;
            // "SetLineSensorMode=1,2" yields key SetLineSensorMode with params 1 and 2. A command
            // with no '=' leaves st1 with one element, so st1[1] throws.
            string[] st1 = command.Split(new char[] { '=' }, 2);
            string key = st1[0];
            string[] param = st1[1].Split(new char[] { ',' });

            switch (key)
            {
                // For property keys the assigned value is returned; the method-call keys return
                // null.
                case "Binarize":
                    return GetController().Binarize = new CFviVideoBinarize(uint.Parse(param[0]), uint.Parse(param[1]));
                case "VideoOffset":
                    return GetController().VideoOffset = int.Parse(param[0]);
                case "ExposureTime":
                    return GetController().ExposureTime = uint.Parse(param[0]);
                case "Trigger":
                    return GetController().Trigger = uint.Parse(param[0]);
                case "SimGrab":
                    return GetController().SimGrab = uint.Parse(param[0]);
                case "ReverseDMA":
                    return GetController().ReverseDMA = uint.Parse(param[0]);
                case "SetTriggerCycleTime":
                    GetController().SetTriggerCycleTime(uint.Parse(param[0]));
                    return null;
                case "SetTriggerCC":
                    GetController().SetTriggerCC(uint.Parse(param[0]), bool.Parse(param[1]));
                    return null;
                case "SetCC":
                    GetController().SetCC(uint.Parse(param[0]), bool.Parse(param[1]));
                    return null;
                case "SetLineSensorMode":
                    GetController().SetLineSensorMode(uint.Parse(param[0]), uint.Parse(param[1]));
                    return null;
                case "SetEncoderParam":
                    // Needs seven comma-separated unsigned values, since param[0] through param[6]
                    // are read.
                    GetController().SetEncoderParam(uint.Parse(param[0]), uint.Parse(param[1]), uint.Parse(param[2]), uint.Parse(param[3]), uint.Parse(param[4]), uint.Parse(param[5]), uint.Parse(param[6]));
                    return null;
                case "SetStrobe":
                    GetController().SetStrobe(uint.Parse(param[0]), uint.Parse(param[1]), uint.Parse(param[2]));
                    return null;
                case "SetExternalTrigger":
                    GetController().SetExternalTrigger(uint.Parse(param[0]), uint.Parse(param[1]));
                    return null;
                case "SetOtherInfo":
                    GetController().SetOtherInfo(uint.Parse(param[0]), int.Parse(param[1]), int.Parse(param[2]));
                    return null;

                default:
                    // Any key not listed raises NOT_SUPPORTED.
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 開始
        /// </summary>
        public override void Start()
        {
            base.Start();
        }
        /// <summary>
        /// 終了
        /// </summary>
        public override void Stop()
        {
            base.Stop();
        }
        /// <summary>
        /// 中断
        /// </summary>
        public override void Abort()
        {
            base.Abort();
        }

        /// <summary>
        /// 取込み処理
        /// </summary>
        protected override void GrabFunction()
        {
            // Handles a single frame per call, and returns at once under a Destroy order.
            if (ThreadOrder == ThreadOrder.Destroy)
                return;

            if (ThreadStatus == ThreadStatus.Sleep)
                ThreadStatus = ThreadStatus.Busy;
            try
            {
                // Round-robin slot choice: with BufferNum 2, counts 0, 1, 2 and 3 select slots 0,
                // 1, 0 and 1.
                int index = (ThreadLoopCount % BufferNum);
                CFviImage image = Images[index];

                try
                {
                    // FHC3313側のバッファをロック
                    GetController().ContinuousGrab.MemoryLock(image);

                    // 取得依頼
                    GetController().ContinuousGrab.GrabASync(1);

                    // 取込み待ち
                    while (ThreadOrder == ThreadOrder.Grab)
                    {
                        // The 1 ms polling loop exits on idling status or as soon as ThreadOrder
                        // is no longer Grab. GrabWait still follows in either case, before the
                        // unlock.
                        if (GetController().GrabStatus == EVideoGrabStatus.VIDEO_GRAB_STATUS_IDLING)
                            break;
                        Thread.Sleep(1);
                    }

                    // 終了待ち
                    GetController().GrabWait();
                }
                finally
                {
                    // FHC3313側のバッファをアンロック
                    GetController().ContinuousGrab.MemoryUnlock();
                }

                // Under Stop or Destroy the call returns with no event and no count increment, so
                // the same slot is used again if grabbing restarts.
                if (ThreadOrder == ThreadOrder.Destroy)
                    return;
                if (ThreadOrder == ThreadOrder.Stop)
                    return;

                // イベント
                GrabberEventArgs args = new GrabberEventArgs(DateTime.Now, image);
                DoEvent(this, args);
            }
            catch (Exception ex)
            {
                // Errors are delivered through the same event as an exception argument, followed
                // by a 10 ms pause; the count still advances afterwards.
                GrabberEventArgs args = new GrabberEventArgs(DateTime.Now, ex);
                DoEvent(this, args);
                SafeSleep(10);
            }

            ThreadLoopCount++;
            // A positive ThreadLoopMax caps the number of frames: with a max of 2, the second
            // counted call sets the order to Stop unless it is already Destroy. Zero or negative
            // values set no limit.
            if (0 < ThreadLoopMax && ThreadLoopMax <= ThreadLoopCount)
            {
                if (ThreadOrder != ThreadOrder.Destroy)
                    ThreadOrder = ThreadOrder.Stop;
            }
            // A count that wraps negative after int.MaxValue is reset to 0, which keeps the modulo
            // index valid.
            if (ThreadLoopCount < 0)
                ThreadLoopCount = 0;

        }
    }
}
