/*
 * Links the generic GrabberThread to a RICE001 controller with four channels. Like the GP440
 * version, it owns a ring of images that GrabFunction fills and reports through DoEvent.
 * Continuous grabbing runs on its own ContinuousGrabRICE001 worker thread, created in Setup and
 * stopped in Dispose. That worker and the grab thread share one controller, and GrabFunction waits
 * whenever the controller reports it is busy. Stop also blocks until the controller's current grab
 * ends, and SendCommand accepts a different set of names that always need an argument part.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using FVIL;
using FVIL.Data;
using FVIL.Video;
using FVIL.Imaging;

namespace FVIL.Imaging
{
    internal class GrabberThreadRICE001 : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
    {
        #region Constructors

        public GrabberThreadRICE001(object controller, int buffer_num, bool is_attach)
        {
            // The controller type and a buffer count of at least 1 are checked before any field is
            // set.
            if (!(controller is CFviVideoRICE001)) { throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            if (buffer_num <= 0) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            Controller = controller;
            BufferNum = buffer_num;
            Setup();
        }

        ~GrabberThreadRICE001()
        {
            Dispose();
        }

        public virtual CFviVideoRICE001 GetController()
        {
            return (CFviVideoRICE001)Controller;
        }

        #endregion

        #region Properties

        public const int CHANNEL_MAX = 4;

        [XmlIgnore]
        public override int Channels
        {
            get { return CHANNEL_MAX; }
        }

        #endregion

        #region Attribute

        /// <summary>
        /// A worker with its own thread and its own Buffer list, separate from Images.
        /// </summary>
        private ContinuousGrabRICE001 ContinuousGrab;

        protected override void Setup()
        {
            if (IsSetuped) { return; }
            base.Setup();
            BufferAlloc(BufferNum);
            BufferValidate();
            // Created after the buffers; its thread starts at once and stays idle until
            // IContinuousGrab.Start is called.
            if (ContinuousGrab == null) { ContinuousGrab = new ContinuousGrabRICE001(GetController()); }
        }

        /// <summary>
        /// A running grab is stopped first, then the controller is closed, the continuous worker
        /// and the grab thread are joined, and the buffers are freed last.
        /// </summary>
        public override void Dispose()
        {
            // 撮影スレッドが動作中なら先に停止する
            if (IsBusy) { Stop(); }

            // コントローラが生きている場合は閉じておく
            if (GetController() != null)
            {
                // Dispose first stops the grab thread if IsBusy is set, so that BufferFree does
                // not throw NOW_CAPTURING at the end.
                if (GetController().IsOpen())
                {
                    GetController().Close();
                }
            }

            // 連続取り込みの削除
            if (ContinuousGrab != null){ ContinuousGrab.Dispose(); }
            // Set to null so that a second Dispose, such as the one from the finalizer, skips the
            // worker.
            ContinuousGrab = null;

            // 基本クラスのファイナライザ呼び出し
            base.Dispose();

            // グラバデータのクリア
            BufferFree();
        }

        #endregion

        #region Buffer

        /// <summary>
        /// Ring of grab targets for GrabFunction, indexed by ThreadLoopCount % BufferNum.
        /// </summary>
        protected List<CFviImage> Images = new List<CFviImage>();

        /// <summary>
        /// Earlier buffers are freed first, so the list holds exactly buffer_num new, unsized
        /// images.
        /// </summary>
        protected virtual void BufferAlloc(int buffer_num)
        {
            // バッファの解放
            BufferFree();

            // 新規バッファ確保
            for (int i = 0; i < buffer_num; i++)
            {
                Images.Add(new CFviImage());
            }
        }

        /// <summary>
        /// Sizing happens only for an open controller; otherwise Validate must be called later.
        /// </summary>
        protected virtual void BufferValidate()
        {
            // 画像メモリの確保
            if (GetController() != null)
            {
                if (GetController().IsOpen())
                {
                    // コントローラと現在のバッファ状況、コンバータの変換先データタイプも含めて、イメージのサイズ変更
                    foreach (CFviImage image in Images)
                    {
                        GetController().ChangeImageSize(image);
                    }
                }
            }
        }

        protected virtual void BufferFree()
        {
            // 動作不能のエラー
            if (IsBusy) 
            { 
                // Throws while busy and leaves the buffers as they were.
                throw new CFviException(FVIL.Video.ErrorCode.NOW_CAPTURING, System.Reflection.MethodInfo.GetCurrentMethod().Name); 
            }

            // バッファ解放
            for (int i = 0; i < Images.Count; i++)
            {
                if (Images[i] != null)
                {
                    Images[i].Dispose();
                }
                Images[i] = null;
            }
            Images.Clear();
        }

        #endregion

        #region Grab synchronize

        /// <summary>
        /// 撮影を行い、画像を指定バッファに書き込む
        /// </summary>
        /// <param name="image">画像の書き込み先</param>
        void IGrabImageSync.Grab(CFviImage image)
        {
            // Blocks until the frame has been written into image.
            GetController().GrabImageSync(image);
        }

        #endregion

        #region Grab asynchronize

        /// <summary>
        /// Set by Lock and cleared by Unlock; Start passes it on even when it is null.
        /// </summary>
        private CFviImage GrabImageASync_Buffer;

        /// <summary>
        /// 撮影先メモリのロック
        /// </summary>
        /// <param name="image">画像の書き込み先</param>
        void IGrabImageASync.Lock(CFviImage image)
        {
            // 動作チェック
            if (GetController().GrabStatus != 0) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodInfo.GetCurrentMethod().Name); }

            // 指定メモリに格納
            GrabImageASync_Buffer = image;
        }

        /// <summary>
        /// 撮影先メモリのアンロック
        /// </summary>
        void IGrabImageASync.Unlock()
        {
            // 動作チェック
            if (GetController().GrabStatus != 0) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodInfo.GetCurrentMethod().Name); }

            // 指定メモリにアンロック
            GrabImageASync_Buffer = null;
        }

        /// <summary>
        /// 非同期撮影を開始する。
        /// </summary>
        void IGrabImageASync.Start()
        {
            GetController().GrabImageASync(GrabImageASync_Buffer);
        }

        /// <summary>
        /// 非同期撮影を中断する。(即断)
        /// </summary>
        void IGrabImageASync.Abort()
        {
        }

        /// <summary>
        /// 撮影終了を待つ
        /// </summary>
        void IGrabImageASync.Wait()
        {
            // Blocks until the controller's current grab ends.
            GetController().GrabWait();
        }

        #endregion

        #region Grab continuous

        /// <summary>
        /// 連続撮影先メモリのロック
        /// </summary>
        /// <param name="images">画像の書き込み先</param>
        void IContinuousGrab.Lock(IEnumerable<CFviImage> images)
        {
            // 動作チェック
            if (ContinuousGrab.ThreadStatus == ThreadStatus.STARTING || GetController().GrabStatus != 0) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            // Refused while the worker is running or the controller is grabbing. The list order is
            // the grab order, because the worker uses Buffer[count % Buffer.Count].
            ContinuousGrab.Buffer.Clear();
            ContinuousGrab.Buffer.AddRange(images);
        }

        /// <summary>
        /// 連続撮影先メモリのアンロック
        /// </summary>
        void IContinuousGrab.Unlock()
        {
            // 動作チェック
            if (ContinuousGrab.ThreadStatus == ThreadStatus.STARTING || GetController().GrabStatus != 0) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            // After this, Start(-1) sets a limit of 0, and the worker, finding no buffers, goes
            // straight back to STOP_LOOP.
            ContinuousGrab.Buffer.Clear();
        }

        /// <summary>
        /// 連続撮影を開始する。
        /// </summary>
        /// <param name="num">連続撮影回数。ただし0未満の場合はlockしておいたメモリ数だけ実施。</param>
        void IContinuousGrab.Start(int num)
        {
            // Throws if the worker is already running or its thread is not up yet.
            ContinuousGrab.Start(num);
        }

        /// <summary>
        /// 連続撮影を停止する。
        /// </summary>
        void IContinuousGrab.Stop()
        {
            // Stop waits for the controller's current grab to end; Abort does not.
            ContinuousGrab.Stop();
        }

        /// <summary>
        /// 連続撮影を中断する。(即断)
        /// </summary>
        void IContinuousGrab.Abort()
        {
            ContinuousGrab.Abort();
        }

        /// <summary>
        /// 撮影終了を待つ
        /// </summary>
        void IContinuousGrab.Wait()
        {
            // Polls every millisecond until the worker is idle and no start order is pending.
            ContinuousGrab.Wait();
        }

        #endregion

        #region IFviGrabber 共通関数

        /// <summary>
        /// 現在の設定でメモリを更新する。
        /// </summary>
        public override void Validate()
        {
            // Resizes every owned image without checking whether the controller is open.
            CFviVideoRICE001 ctrl = GetController();
            foreach (var item in Images)
            {
                ctrl.ChangeImageSize(item);
            }
        }
        /// <summary>
        /// 現在の設定でメモリを更新する。
        /// </summary>
        /// <param name="image"></param>
        public override void Validate(CFviImage image)
        {
            CFviVideoRICE001 ctrl = GetController();
            ctrl.ChangeImageSize(image);
        }
        /// <summary>
        /// 現在の設定でメモリを更新する。
        /// </summary>
        /// <param name="images"></param>
        public override void Validate(IEnumerable<CFviImage> images)
        {
            CFviVideoRICE001 ctrl = GetController();
            foreach (var item in images)
            {
                ctrl.ChangeImageSize(item);
            }
        }
        /// <summary>
        /// 現在の状態が停止中ならFALSE、撮影中ならTRUEを応答する。
        /// </summary>
        public override bool IsGrabbing
        {
            // Also true while the continuous worker is grabbing, because both use this controller.
            get { return GetController().GrabStatus != 0; }
        }

        /// <summary>
        /// 固有パラメータを制御。
        /// </summary>
        /// <param name="command">固有パラメータ変更用コマンド</param>
        /// <returns>戻り値 / 注: boxing されます。</returns>
        public override object SendCommand(string command)
        {
            if (Controller == null) { throw new CFviException(FVIL.ErrorCode.NOT_CREATED, System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            string[] items = command.Split(new char[] { '=' }, 2);
            string method = items[0];
            // Every command needs a '=' part here. Without one, items has a single entry and
            // items[1] throws IndexOutOfRangeException.
            string[] args = items[1].Split(new char[] { ',' });
            switch (method)
            {
                case "Binarize":
                    return GetController().Binarize = new CFviVideoBinarize(uint.Parse(args[0]), uint.Parse(args[1]));
                case "VideoOffset":
                    return GetController().VideoOffset = int.Parse(args[0]);
                case "ExposureTime":
                    return GetController().ExposureTime = uint.Parse(args[0]);
                case "Trigger":
                    return GetController().Trigger = uint.Parse(args[0]);
                case "SimGrab":
                    return GetController().SimGrab = uint.Parse(args[0]);
                case "InputChannel":
                    // InputChannel selects one of the CHANNEL_MAX inputs; the value is not
                    // range-checked here.
                    return GetController().InputChannel = uint.Parse(args[0]);
            }
            // Unknown names, including the GP440-only ones, end here.
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// 撮影スレッドを開始する。
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// 撮影スレッドを停止する。
        /// </summary>
        public override void Stop()
        {
            // The base stop comes first, so no new grab is started while GrabWait blocks until the
            // grab in progress finishes.
            base.Stop();

            // RICE001のパイプが途中になる不具合対策。
            if (GetController() != null) { GetController().GrabWait(); }
        }

        /// <summary>
        /// 撮影スレッドを中断する。
        /// </summary>
        public override void Abort()
        {
            base.Abort();
        }

        /// <summary>
        /// 撮影スレッドの作業関数
        /// </summary>
        protected override void GrabFunction()
        {
            // 終了命令が来ているかチェック
            if (ThreadOrder == ThreadOrder.STOP_THREAD) { return; }
            // Unlike GP440, STOP_LOOP is also checked before grabbing, so no grab starts once the
            // loop has been stopped.
            if (ThreadOrder == ThreadOrder.STOP_LOOP) { return; }

            // 該当レイヤが稼働中か状態遷移
            if (ThreadStatus == ThreadStatus.STOPPING) { ThreadStatus = ThreadStatus.STARTING; }

            // グラバーの状態チェック＆取り込みループ防止
            if (GetController().GrabStatus != 0) { System.Threading.Thread.Sleep(1); return; }
            // Reached only when the controller reported GrabStatus 0. Otherwise the call sleeps 1
            // ms and returns without counting, so a grab started by the continuous worker is not
            // overlapped.
            try
            {
                // 取扱データの決めて
                int index = ThreadLoopCount % BufferNum;
                // Example: BufferNum 2 and ThreadLoopCount 5 give index 1.
                CFviImage image = Images[index];

                // 撮影
                GetController().GrabImageSync(image);

                // 停止命令(中断命令)が来ているかチェック
                if (ThreadOrder == ThreadOrder.STOP_THREAD) { return; }
                if (ThreadOrder == ThreadOrder.STOP_LOOP) { return; }

                // 通常スレッドのイベントによるデータの伝達
                GrabberEventArgs e = new GrabberEventArgs(DateTime.Now, image);
                // Reported only when the grab finished and no stop order came in during it.
                DoEvent(this, e);
            }
            catch (Exception ex)
            {
                // エラーの伝達
                GrabberEventArgs e = new GrabberEventArgs(DateTime.Now, ex);
                DoEvent(this, e);
                // After an error, the thread waits 10 ms before the next call. The failed attempt
                // still counts toward ThreadLoopMax.
                SafeSleep(10);
            }

            // カウンタアップ
            ThreadLoopCount++;

            // 要求回数になったので、次のスレッドに移ることを通知
            if (0 < ThreadLoopMax && ThreadLoopMax <= ThreadLoopCount && ThreadOrder != ThreadOrder.STOP_THREAD)
            {
                // Example: ThreadLoopMax 3. The third counted attempt switches the order to
                // STOP_LOOP. A limit of zero or less never does.
                ThreadOrder = ThreadOrder.STOP_LOOP;
            }
            // Restarts at zero after an int overflow so the modulo index stays valid.
            if (ThreadLoopCount < 0) { ThreadLoopCount = 0; }
        }
        #endregion
    }
}
