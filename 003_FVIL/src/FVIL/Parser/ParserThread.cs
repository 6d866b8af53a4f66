/*
 * Runs a ParserNode repeatedly on a BackgroundWorker and reports each pass through the Notify
 * event. Setup must be called first to build the worker. Start then resets the loop counters and
 * launches Thread_DoWork, which prepares the device grabber and the node, calls Execute in a loop
 * and finally restores both. The loop runs while ThreadOrder stays StartByUser, so Stop ends it
 * after the current pass; Abort also raises the worker's cancellation flag, which is checked at
 * the top of each pass. Dispose releases the worker and clears IsSetuped.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FVIL.Parser
{
    [Serializable]
	[TypeConverter(typeof(ParserThreadConverter))]
    public class ParserThread : IDisposable, ICloneable, IFviCopyable
    {
        /// <summary>
        /// The setup flag, the parser objects and the worker are marked NonSerialized, so
        /// serialization leaves them out.
        /// </summary>
        [NonSerialized]
        private bool m_IsSetuped;
        private event ParserEventHandler m_Notify;

        [NonSerialized]
        private ParserInfo m_ParserInfo = new ParserInfo();
        [NonSerialized]
        private ParserNode m_ParserNode;
        [NonSerialized]
        private BackgroundWorker m_Thread;
        /// <summary>
        /// Written by Start, Stop and Abort on the caller's thread and read by the loop on the
        /// worker thread.
        /// </summary>
        private ThreadOrder m_ThreadOrder;
        private int m_ThreadLoopCount;
        /// <summary>
        /// Zero means no limit; a positive value ends the loop after that many passes.
        /// </summary>
        private int m_ThreadLoopMax;

        public ParserThread()
        {
        }
        ~ParserThread()
        {
            this.Dispose();
        }
        public virtual void Setup()
        {
            // Releases any previous worker first, so calling Setup twice leaves one worker with
            // one DoWork handler.
            this.Dispose();
            this.IsSetuped = true;
            this.Thread = new BackgroundWorker();
            this.Thread.WorkerReportsProgress = false;
            // Abort's CancelAsync needs this; BackgroundWorker throws InvalidOperationException on
            // CancelAsync when cancellation is not supported.
            this.Thread.WorkerSupportsCancellation = true;
            this.Thread.DoWork += new DoWorkEventHandler(Thread_DoWork);
        }

        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsSetuped
        {
            get { return m_IsSetuped; }
            protected set { m_IsSetuped = value; }
        }

        public virtual void Dispose()
        {
            this.IsSetuped = false;
            if (this.Thread != null)
            {
                this.Thread.Dispose();
            }
            this.Thread = null;
        }

        public virtual event ParserEventHandler Notify {
            add { m_Notify += value; }
            remove { m_Notify -= value; }
        }

        /// <summary>
        /// Called from Thread_DoWork, which runs on the worker's thread, so handlers that touch
        /// controls must marshal to the UI thread themselves.
        /// </summary>
        public virtual void OnNotify(object sender, ParserEventArgs e)
        {
            if (m_Notify != null)
            {
                m_Notify(sender, e);
            }
        }

        [XmlIgnore()]
		[Category("Parser")]
		[CFviDescription("P:FVIL.Parser.ParserThread.ParserInfo")]
		[System.ComponentModel.Browsable(false)]
        public virtual ParserInfo ParserInfo {
            get { return m_ParserInfo; }
            set { m_ParserInfo = value; }
        }

        [XmlIgnore()]
		[Category("Parser")]
		[CFviDescription("P:FVIL.Parser.ParserThread.ParserNode")]
		[System.ComponentModel.Browsable(false)]
        public virtual ParserNode ParserNode {
            get { return m_ParserNode; }
            set { m_ParserNode = value; }
        }

        public virtual object Clone()
        {
            ParserThread clone = new ParserThread();
            clone.CopyFrom(this);
            return clone;
        }
        public virtual object CopyFrom(object src)
        {
            if (object.ReferenceEquals(this, src))
            {
                return this;
            }

            // Only ParserInfo and ParserNode are taken over; the worker, the order, the counters
            // and the Notify subscribers stay as they are on this instance.
            ParserThread from = (ParserThread)src;
            this.ParserInfo = from.ParserInfo;
            this.ParserNode = from.ParserNode;
            return this;
        }
        public override bool Equals(object src)
        {
            if (object.ReferenceEquals(src, this))
            {
                return true;
            }
            if (object.ReferenceEquals(src, null))
            {
                return false;
            }
            if (!(src is ParserThread))
            {
                return false;
            }
            try
            {
                ParserThread tmp = (ParserThread)src;
                // Equality depends only on ParserInfo and ParserNode, the same two members that
                // CopyFrom carries over.
                if (this.ParserInfo != tmp.ParserInfo) return false;
                if (this.ParserNode != tmp.ParserNode) return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            return 0;
        }

		[CFviDescription("P:FVIL.Parser.ParserThread.IsBusy")]
		[XmlIgnore()]
		[System.ComponentModel.Browsable(false)]
        public virtual bool IsBusy {
            get { return this.Thread != null && this.Thread.IsBusy; }
        }
		[XmlIgnore()]
		[System.ComponentModel.Browsable(false)]
		[CFviDescription("P:FVIL.Parser.ParserThread.Thread")]
        public virtual BackgroundWorker Thread {
            get { return m_Thread; }
            protected set { m_Thread = value; }
        }
        [XmlIgnore()]
        protected virtual ThreadOrder ThreadOrder {
            get { return m_ThreadOrder; }
            set { m_ThreadOrder = value; }
        }
		[CFviDescription("P:FVIL.Parser.ParserThread.ThreadLoopCount")]
		[XmlIgnore()]
		[System.ComponentModel.Browsable(false)]
        public virtual int ThreadLoopCount {
            get { return m_ThreadLoopCount; }
            set { m_ThreadLoopCount = value; }
        }
		[XmlIgnore()]
		[System.ComponentModel.Browsable(false)]
		[CFviDescription("P:FVIL.Parser.ParserThread.ThreadLoopMax")]
        public virtual int ThreadLoopMax {
            get { return m_ThreadLoopMax; }
            protected set { m_ThreadLoopMax = value; }
        }

        public virtual void Start()
        {
            this.Start(0);
            return;
        }
        public virtual void Start(int num)
        {
            // Without Setup there is no worker and Start does nothing; a Start while a run is
            // active is ignored as well.
            if (this.Thread == null)
            {
                return;
            }

            if (this.IsBusy)
            {
                return;
            }

            this.ThreadOrder = ThreadOrder.StartByUser;
            this.ThreadLoopCount = 0;
            // Negative counts are clamped to 0: Start(3) runs Execute three times, while Start()
            // or Start(-1) runs until Stop or Abort.
            this.ThreadLoopMax = num <= 0 ? 0 : num;

            this.Thread.RunWorkerAsync(this);
            return;
        }
        public virtual void Stop()
        {
            if (this.Thread == null)
            {
                return;
            }
            if (!(this.IsBusy))
            {
                return;
            }
            // Only flips the order; the pass in progress finishes, and the while condition then
            // ends the loop before the restore steps.
            this.ThreadOrder = ThreadOrder.StopByUser;
            return;
        }
        public virtual void Abort()
        {
            if (this.Thread == null)
            {
                return;
            }
            if (!(this.IsBusy))
            {
                return;
            }
            this.ThreadOrder = ThreadOrder.StopByUser;
            // Sets CancellationPending, which the loop checks before each pass and answers by
            // setting e.Cancel; an Execute already running is not interrupted.
            this.Thread.CancelAsync();
            return;
        }

        protected virtual void Thread_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing ParserInfo or ParserNode ends the run silently, with no Notify and no
            // prepare or restore.
            if (this.ParserInfo == null)
            {
                return;
            }
            if (this.ParserNode == null)
            {
                return;
            }

            BackgroundWorker workder = sender as BackgroundWorker;

            ParserEventArgs result;
            try
            {
                ((DeviceInfo)this.ParserInfo.DeviceInfo).Grabber_Prepare();
                this.ParserNode.Prepare(sender, e);
            }
            catch (Exception ex)
            {
                // A failure in either prepare step, including a DeviceInfo that is not a
                // DeviceInfo, is reported as an exception event, and the run ends without the
                // restore steps.
                result = new ParserEventArgs(ex);
                this.OnNotify(this, result);
                return;
            }

            CFviTimeCounter stop_watch = new CFviTimeCounter();

            while (this.ThreadOrder == ThreadOrder.StartByUser)
            {
				if ( workder != null ) {
                    if ( workder.CancellationPending ) {
                        e.Cancel = true;
                        break;
                    }
                }
                try
                {
                    // Cleared each pass so that a result left by the previous Execute is not
                    // reported again.
                    e.Result = null;
                    DateTime start = DateTime.Now;
                    stop_watch.Start();
                    this.ParserNode.Execute(sender, e);
                    double span = stop_watch.Stop();

                    // Execute may supply its own ParserEventArgs through e.Result; otherwise a
                    // default ProgressChanged event carries the start time and the span from the
                    // counter.
                    result = e.Result as ParserEventArgs;
                    if (result == null)
                    {
                        result = new ParserEventArgs("Completed", EventReason.ProgressChanged, start, span);
                    }
                    this.OnNotify(this, result);
                }
                catch (Exception ex)
                {
                    // A result that Execute stored before throwing is preferred over wrapping the
                    // exception, and the loop pauses 10 ms before the next pass.
                    result = e.Result as ParserEventArgs;
                    if (result == null)
                    {
                        result = new ParserEventArgs(ex);
                    }
                    this.OnNotify(this, result);
                    System.Threading.Thread.Sleep(10);
                }
                // With ThreadLoopMax 3, the count reaches 3 after the third pass and the loop
                // breaks.
                this.ThreadLoopCount++;
                if (0 < this.ThreadLoopMax && this.ThreadLoopMax <= this.ThreadLoopCount)
                {
                    break;
                }
				// After int.MaxValue passes the unchecked increment wraps negative, and resetting
				// it to 0 keeps the count non-negative for unlimited runs.
				if (this.ThreadLoopCount < 0) {
					this.ThreadLoopCount = 0;
				}
            }

            // The grabber and the node are restored whichever way the loop ended, by Stop, by the
            // count limit or by cancellation; exceptions here are swallowed and not reported.
            try
            {
                ((DeviceInfo)this.ParserInfo.DeviceInfo).Grabber_Restore();
                this.ParserNode.Restore(sender, e);
            }
            catch (Exception)
            {
            }
        }

    }
}
