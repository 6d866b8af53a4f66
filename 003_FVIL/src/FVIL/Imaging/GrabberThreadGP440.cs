/*
 * Links the generic GrabberThread to a GP440 video controller. It owns a ring of BufferNum images
 * that the base thread fills by calling GrabFunction repeatedly; each call grabs one frame and
 * reports it, or any error, through DoEvent. The same object also offers single grabs, an
 * asynchronous grab into one locked image, and continuous grabbing. These forward to the
 * controller and to its ContinuousGrab part. SendCommand turns "Name=a,b" strings into controller
 * property writes. Images allocated before the controller is open stay unsized until Validate is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FVIL;
using FVIL.Data;
using FVIL.Video;
using FVIL.Imaging;

namespace FVIL.Imaging
{
    internal class GrabberThreadGP440 : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
    {
        #region Constructors

        /// <summary>
        /// Both checks throw before any field is set: the controller must be a CFviVideoGP440 and
        /// buffer_num must be at least 1.
        /// </summary>
        public GrabberThreadGP440(object controller, int buffer_num, bool is_attach)
        {
            if (!(controller is CFviVideoGP440)) { throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            if (buffer_num <= 0) { throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            Controller = controller;
            BufferNum = buffer_num;
            // Setup allocates BufferNum empty images, and sizes them only if the controller is
            // already open.
            Setup();
        }

        /// <summary>
        /// The finalizer goes through the same Dispose path, so the controller is closed there as
        /// well.
        /// </summary>
        ~GrabberThreadGP440()
        {
            Dispose();
        }

        public virtual CFviVideoGP440 GetController()
        {
            // A direct cast; the constructor has already made sure Controller has this type.
            return (CFviVideoGP440)Controller;
        }

        #endregion

        #region Properties

        /// <summary>
        /// GP440 exposes a single channel.
        /// </summary>
        public const int CHANNEL_MAX = 1;

        [XmlIgnore]
        public override int Channels
        {
            get { return CHANNEL_MAX; }
        }

        #endregion

        #region Attribute

        protected override void Setup()
        {
            // Once the base reports setup done, further calls do nothing, so the buffers are not
            // reallocated.
            if (IsSetuped) { return; }
            base.Setup();
            BufferAlloc(BufferNum);
            BufferValidate();
        }

        /// <summary>
        /// Closes the controller, then stops and joins the grab thread before freeing the buffers.
        /// </summary>
        public override void Dispose()
        {
            // コントローラが生きている場合は閉じておく
            if (GetController() != null)
            {
                // The controller is closed before base.Dispose and BufferFree. BufferFree throws
                // NOW_CAPTURING if IsBusy is still true when it runs.
                if (GetController().IsOpen())
                {
                    GetController().Close();
                }
            }

            // 基本クラスのファイナライザ呼び出し
            base.Dispose();

            // グラバデータのクリア
            BufferFree();
        }

        #endregion

        #region Buffer

        /// <summary>
        /// Ring of grab targets, indexed by ThreadLoopCount % BufferNum in GrabFunction.
        /// </summary>
        protected List<CFviImage> Images = new List<CFviImage>();

        /// <summary>
        /// Frees the old buffers first. Example: allocating 2 after 4 leaves exactly 2 new, unsized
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
        /// Does nothing when the controller is missing or closed; call Validate after opening it.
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
                // Throws while busy, before any image is touched, so the buffers stay intact.
                throw new CFviException(FVIL.Video.ErrorCode.NOW_CAPTURING, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }

            // バッファ解放
            for (int i = 0; i < Images.Count; i++)
            {
                // Null entries are skipped, and each slot is cleared before the list is emptied.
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
            // Blocks until the controller has written the frame into image.
            GetController().GrabImageSync(image);
        }

        #endregion

        #region Grab asynchronize

        /// <summary>
        /// Target of the next asynchronous grab: set by Lock and cleared by Unlock, and null if
        /// Lock was never called.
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
            // Passes on whatever Lock stored, which is null if Lock was not called or Unlock ran
            // since.
            GetController().GrabImageASync(GrabImageASync_Buffer);
        }

        /// <summary>
        /// 非同期撮影を中断する。(即断)
        /// </summary>
        void IGrabImageASync.Abort()
        {
            GetController().AbortCapture();
        }

        /// <summary>
        /// 撮影終了を待つ
        /// </summary>
        void IGrabImageASync.Wait()
        {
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
            if (GetController().GrabStatus != 0) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodInfo.GetCurrentMethod().Name); }

            // 指定メモリに格納
            GetController().ContinuousGrab.Images = new List<CFviImage>(images);
            // The images are copied into a new list, so n is the count at lock time; later changes
            // to the caller's collection do not affect it.
            uint n = (uint)GetController().ContinuousGrab.Images.Count;
            GetController().ContinuousGrab.MemoryLock(n);
        }

        /// <summary>
        /// 連続撮影先メモリのアンロック
        /// </summary>
        void IContinuousGrab.Unlock()
        {
            // 動作チェック
            if (GetController().GrabStatus != 0) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodInfo.GetCurrentMethod().Name); }

            // 指定メモリにアンロック
            GetController().ContinuousGrab.MemoryUnlock();
            // After Unlock, the continuous Start throws HAVE_NOT_IMAGE until Lock is called again.
            GetController().ContinuousGrab.Images = null;
        }

        /// <summary>
        /// 連続撮影を開始する。
        /// </summary>
        /// <param name="num">連続撮影回数。ただし0未満の場合はlockしておいたメモリ数だけ実施。</param>
        void IContinuousGrab.Start(int num)
        {
            // 撮影先のロック確認
            if (GetController().ContinuousGrab.Images == null) { throw new CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, System.Reflection.MethodInfo.GetCurrentMethod().Name); }

            // 撮影回数
            if (num < 0) { num = GetController().ContinuousGrab.Images.Count; }

            // 連続撮影開始
            GetController().ContinuousGrab.GrabASync((uint)num);
        }

        /// <summary>
        /// 連続撮影を停止する。
        /// </summary>
        void IContinuousGrab.Stop()
        {
            // Stop and Abort both forward at once; neither checks first whether a continuous grab
            // is running.
            GetController().ContinuousGrab.StopCapture();
        }

        /// <summary>
        /// 連続撮影を中断する。(即断)
        /// </summary>
        void IContinuousGrab.Abort()
        {
            GetController().ContinuousGrab.AbortCapture();
        }

        /// <summary>
        /// 撮影終了を待つ
        /// </summary>
        void IContinuousGrab.Wait()
        {
            // Blocks until the controller's continuous grab has ended.
            GetController().ContinuousGrab.GrabWait();
        }

        #endregion

        #region IFviGrabber 共通関数

        /// <summary>
        /// 現在の設定でメモリを更新する。
        /// </summary>
        public override void Validate()
        {
            // Resizes every owned image. Unlike BufferValidate, it does not check whether the
            // controller is open.
            CFviVideoGP440 ctrl = GetController();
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
            CFviVideoGP440 ctrl = GetController();
            ctrl.ChangeImageSize(image);
        }
        /// <summary>
        /// 現在の設定でメモリを更新する。
        /// </summary>
        /// <param name="images"></param>
        public override void Validate(IEnumerable<CFviImage> images)
        {
            CFviVideoGP440 ctrl = GetController();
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
            // Any non-zero controller GrabStatus counts as grabbing, whatever the grab mode.
            get { return GetController().GrabStatus != 0; }
        }

        /// <summary>
        /// 固有パラメータを制御。
        /// </summary>
        /// <param name="command">固有パラメータ変更用コマンド</param>
        /// <returns>戻り値 / 注: boxing されます。</returns>
        public override object SendCommand(string command)
        {
            // Throws NOT_CREATED when Controller is null, before any parsing.
            if (Controller == null) { throw new CFviException(FVIL.ErrorCode.NOT_CREATED, System.Reflection.MethodInfo.GetCurrentMethod().Name); }
            // Only the first '=' splits name from arguments. A command with no '=' gets no
            // arguments, and bad numbers throw from Parse.
            string[] items = command.Split(new char[] { '=' }, 2);
            string method = items[0];
            string[] args = (items.Length > 1) ? items[1].Split(new char[] { ',' }) : new string[0];
            // Example: "Binarize=10,20" gives method "Binarize" and args ["10","20"]. The assigned
            // value is returned boxed. Two-value commands need both values, or args[1] throws.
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
                case "ShutterPrecision":
                    return GetController().ShutterPrecision = uint.Parse(args[0]);
                case "TrgSharingMode":
                    return GetController().TrgSharingMode = new CFviTrgSharingMode(uint.Parse(args[0]), uint.Parse(args[1]));
                case "SimTrigger":
                    return GetController().SimTrigger = new CFviSimTrigger(uint.Parse(args[0]), uint.Parse(args[1]));
                case "FieldDetection":
                    return GetController().FieldDetection = uint.Parse(args[0]);
                case "ForcedTrigger":
                    // ForcedTrigger ignores any arguments and returns null.
                    GetController().ForcedTrigger();
                    return null;
            }
            // Reached only for names not listed above.
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// 撮影スレッドを開始する。
        /// </summary>
        public override void Start()
        {
            // Start, Stop and Abort add nothing to the base behavior for GP440.
            base.Start();
        }

        /// <summary>
        /// 撮影スレッドを停止する。
        /// </summary>
        public override void Stop()
        {
            base.Stop();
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
            // 停止命令が来ているかチェック
            if (ThreadOrder == ThreadOrder.STOP_THREAD) { return; }

            // 該当レイヤが稼働中か状態遷移
            if (ThreadStatus == ThreadStatus.STOPPING) { ThreadStatus = ThreadStatus.STARTING; }

            // Only STOP_THREAD is checked before grabbing, so a STOP_LOOP order that is already
            // set does not stop this call from grabbing once.
            try
            {
                // 取扱データの決めて
                int index = ThreadLoopCount % BufferNum;
                // Example: BufferNum 3 and ThreadLoopCount 7 give index 1, so the images are
                // reused in turn.
                CFviImage image = Images[index];

                // 撮影
                GetController().GrabImageSync(image);

                // 停止命令(中断命令)が来ているかチェック
                if (ThreadOrder == ThreadOrder.STOP_THREAD) { return; }
                // 停止命令が来ているかチェック
                if (ThreadOrder == ThreadOrder.STOP_LOOP) { return; }

                // 通常スレッドのイベントによるデータの伝達
                GrabberEventArgs e = new GrabberEventArgs(DateTime.Now, image);
                // The event fires only when the grab finished and no stop order arrived meanwhile;
                // a stopped grab is neither reported nor counted.
                DoEvent(this, e);
            }
            catch (Exception ex)
            {
                // エラーの伝達
                GrabberEventArgs e = new GrabberEventArgs(DateTime.Now, ex);
                DoEvent(this, e);
                // After an error is reported, the thread pauses 10 ms so that a failing controller
                // is not called again at once. The failed attempt still counts toward
                // ThreadLoopMax.
                SafeSleep(10);
            }

            // カウンタアップ
            ThreadLoopCount++;

            // 要求回数になったので、次のスレッドに移ることを通知
            if (0 < ThreadLoopMax && ThreadLoopMax <= ThreadLoopCount && ThreadOrder != ThreadOrder.STOP_THREAD)
            {
                // Example: ThreadLoopMax 4. After the fourth attempt, successful or not, the order
                // becomes STOP_LOOP. A ThreadLoopMax of zero or less never stops the loop here.
                ThreadOrder = ThreadOrder.STOP_LOOP;
            }
            // Restarts at zero after an int overflow so the modulo index cannot go negative.
            if (ThreadLoopCount < 0) { ThreadLoopCount = 0; }
        }
        #endregion
    }
}
