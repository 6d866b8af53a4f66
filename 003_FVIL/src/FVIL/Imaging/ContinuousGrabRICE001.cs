/*
 * Runs one background thread that grabs images from a RICE001 controller, over and over, into a
 * ring of caller-supplied buffers. The constructor starts the thread, which waits in STOP_LOOP.
 * Callers fill Buffer, call Start(num), then Wait, Stop or Abort, and call Dispose at the end.
 * Callers and the thread share ThreadOrder, the counters and ThreadStatus. Callers write
 * ThreadOrder and the thread reports back through ThreadStatus. The lock is held around every
 * write that must not replace a STOP_THREAD order.
 */
using System;
using System.Collections.Generic;

using FVIL;
using FVIL.Data;
using FVIL.Imaging;
using FVIL.Video;
using System.Threading;

namespace FVIL.Imaging
{
    internal class ContinuousGrabRICE001 : IDisposable
    {
        #region Constructors
        public ContinuousGrabRICE001(CFviVideoRICE001 controller)
        {
            this.Controller = controller;
            // After Setup returns, the thread is already running but idle, polling every
            // millisecond until Start changes the order.
            Setup();
        }
        #endregion

        #region Fields
        public CFviVideoRICE001 Controller;
        public Thread Thread;
        public ThreadOrder ThreadOrder;
        /// <summary>
        /// Stays UNAVAILABLE until the thread body runs, so a Start that comes immediately after
        /// construction can still throw.
        /// </summary>
        public ThreadStatus ThreadStatus = ThreadStatus.UNAVAILABLE;
        public List<CFviImage> Buffer = new List<CFviImage>();
        public int ThreadLoopCount;
        /// <summary>
        /// A value of zero or less means no limit: the thread stops only when Stop or Abort is
        /// called, or when a grab fails.
        /// </summary>
        public int ThreadLoopMax;
        /// <summary>
        /// Guards the thread's own writes of STOP_LOOP and the STOP_THREAD write in Dispose, so a
        /// pending shutdown cannot be turned back into a mere loop stop.
        /// </summary>
        private readonly object orderLock = new object();
        #endregion

        #region Attribute
        public virtual void Setup()
        {
            // A second call does nothing while the thread object exists; Dispose sets it to null.
            if (Thread != null) { return; }
            this.ThreadOrder = ThreadOrder.STOP_LOOP;
            this.Thread = new Thread(new ThreadStart(ThreadFunction));
            this.Thread.Start();
        }

        public virtual void Dispose()
        {
            // Join blocks until the loop sees STOP_THREAD, which may mean waiting for a
            // GrabImageSync call that is already in progress.
            lock (orderLock) { this.ThreadOrder = ThreadOrder.STOP_THREAD; }
            if (Thread != null) { Thread.Join(); }
            Thread = null;
        }

        /// <summary>
        /// Start throws if a run is already active (STARTING) or the thread is not up yet
        /// (UNAVAILABLE). Example: num = -1 with 3 buffers gives ThreadLoopMax 3, so three grabs
        /// are made and then the loop stops.
        /// </summary>
        public virtual void Start(int num)
        {
            // 連続撮影チェック
            if (ThreadStatus == ThreadStatus.STARTING || ThreadStatus == ThreadStatus.UNAVAILABLE) { throw new CFviException(FVIL.ErrorCode.FAILED_TO_EXECUTE, System.Reflection.MethodInfo.GetCurrentMethod().Name); }

            // 撮影回数
            if (num < 0) { num = Buffer.Count; }

            // 制御情報
            ThreadLoopCount = 0;
            ThreadLoopMax = num;
            // The counters are reset before the order is set, so the new run starts at buffer
            // index 0.
            ThreadOrder = ThreadOrder.START_THREAD;
        }

        public virtual void Stop()
        {
            // 以下の場合は放置
            if (ThreadStatus != ThreadStatus.STARTING) { return; }
            // Stop and Abort do nothing unless a run is active and still ordered to continue.
            if (ThreadOrder != ThreadOrder.START_THREAD) { return; }

            // スレッドに終了命令
            ThreadOrder = ThreadOrder.STOP_LOOP;

            // RICE001のパイプが途中になる不具合対策。
            if (Controller != null) { Controller.GrabWait(); }
        }

        public virtual void Abort()
        {
            // 以下の場合は放置
            if (ThreadStatus != ThreadStatus.STARTING) { return; }
            if (ThreadOrder != ThreadOrder.START_THREAD) { return; }

            // 停止処理
            ThreadOrder = ThreadOrder.STOP_LOOP;
        }

        public virtual void Wait()
        {
            // Polls every millisecond. A START_THREAD order that the thread has not yet picked up
            // also counts as an active run.
            while (ThreadStatus == ThreadStatus.STARTING || ThreadOrder == ThreadOrder.START_THREAD) { System.Threading.Thread.Sleep(1); }
        }
        #endregion

        #region Private
        private void ThreadFunction()
        {
            // Setting STOPPING here marks the thread as ready, which lets Start accept calls from
            // now on.
            ThreadStatus = ThreadStatus.STOPPING;
            while (true)
            {
                // アボート
                if (ThreadOrder == ThreadOrder.STOP_THREAD) { break; }

                // 現時点のスレッド命令
                if (ThreadOrder == ThreadOrder.STOP_LOOP) { ThreadStatus = ThreadStatus.STOPPING; System.Threading.Thread.Sleep(1); continue; }

                // 撮影メモリが0の場合転送だけ止める
                if (Buffer.Count <= 0) { lock (orderLock) { if (ThreadOrder != ThreadOrder.STOP_THREAD) { ThreadOrder = ThreadOrder.STOP_LOOP; } } continue; }

                //稼働状態へ遷移
                ThreadStatus = ThreadStatus.STARTING;

                try
                {
                    // 取扱データの決めて
                    int index = ThreadLoopCount % Buffer.Count;
                    CFviImage image = Buffer[index];

                    // 撮影
                    Controller.GrabImageSync(image);

                    // 停止命令(中断命令)が来ているかチェック
                    if (ThreadOrder == ThreadOrder.STOP_THREAD) { continue; }
                    // A stop that arrives during a grab means the grab is not counted; the image
                    // stays in its buffer.
                    if (ThreadOrder == ThreadOrder.STOP_LOOP) { continue; }
                }
                catch (Exception)
                {
                    // 停止命令
                    lock (orderLock) { if (ThreadOrder != ThreadOrder.STOP_THREAD) { ThreadOrder = ThreadOrder.STOP_LOOP; } }
                    continue;
                }

                // カウンタアップ
                ThreadLoopCount++;

                // 要求回数になったので、次のスレッドに移ることを通知
                lock (orderLock)
                {
                    // Example: ThreadLoopMax 5. After the fifth counted grab, ThreadLoopCount is
                    // 5, so the order becomes STOP_LOOP and Wait returns.
                    if (0 < ThreadLoopMax && ThreadLoopMax <= ThreadLoopCount && ThreadOrder != ThreadOrder.STOP_THREAD)
                    {
                        ThreadOrder = ThreadOrder.STOP_LOOP;
                    }
                }
                // If the counter wraps past int.MaxValue to a negative value, it restarts at zero
                // so the modulo index stays valid.
                if (ThreadLoopCount < 0) { ThreadLoopCount = 0; }
            }
            // Once the loop has ended, Start always throws, because the status stays UNAVAILABLE.
            ThreadStatus = ThreadStatus.UNAVAILABLE;
        }
        #endregion
    }
}
