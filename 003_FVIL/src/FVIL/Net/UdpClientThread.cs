/*
 * Receives UDP datagrams on a background thread and hands each received message to Notify
 * subscribers, and also sends raw, XML-serialized or BinaryFormatter-serialized payloads. Every
 * constructor ends in Setup, which starts the worker thread in an idle state. Start switches the
 * worker to receiving, Stop returns it to idle, and Dispose or Join ends it. The caller and the
 * worker share ThreadOrder as the command, ThreadStatus as the reported state and Client as the
 * socket, which the worker rebinds on Port2 after an error. Wait pairs with the internal OnNotify
 * handler: each event stores its arguments and signals an auto-reset handle that Wait consumes.
 */
#region Imports
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Threading;

using System.Net.Sockets;

#endregion

namespace FVIL.Net
{
    //--------------------
    /// <summary>
    /// UDP通信でスレッド受信するクラス
    /// </summary>
    public class UdpClientThread : IDisposable
    {
        /// <summary>
        /// 
        /// </summary>
        public UdpClientThread()
        {
            // Keeps the UdpClient created by the field initializer. IPAddress stays null and Port
            // and Port2 keep their 50000 defaults until they are set.
            Setup();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="client"></param>
        public UdpClientThread(UdpClient client)
        {
            // Replaces the field-initialized client with the caller's socket; Port2 keeps its
            // default because nothing is bound here.
            Client = client;

            // Only a connected socket reports an IPEndPoint as RemoteEndPoint; for an unconnected
            // or null client IPAddress stays null, and Send needs it assigned first.
            if (client != null && client.Client != null && client.Client.RemoteEndPoint is IPEndPoint)
            {
                {
                    IPEndPoint iPEndPoint = (IPEndPoint)client.Client.RemoteEndPoint;
                    IPAddress = iPEndPoint.Address;
                    Port = iPEndPoint.Port;
                }
            }

            Setup();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        public UdpClientThread(IPInfo info)
        {
            // Picks the target address either from the local host's own address list or by parsing
            // Hostname as a literal address.
            IPAddress ip_address = null;

            #region 中はこのような感じ

            if (info.IPAutoResolve)
            {
                // IPAutoResolve = true
                IPAddress[] ip_addressList = Dns.GetHostAddresses(Dns.GetHostName());

                // An out-of-range IPIndex leaves ip_address null instead of throwing; with two
                // local addresses, IPIndex 2 fails this check.
                if (info.IPIndex <= (ip_addressList.Length - 1))
                {
                    ip_address = ip_addressList[info.IPIndex];
                }
            }
            else
            {
                // IPAutoResolve = false
                ip_address = System.Net.IPAddress.Parse(info.Hostname);
            }

            #endregion

            IPAddress = ip_address;
            Port = info.Port;
            // A negative Port2 reuses Port for the local bind. Port 50000 with Port2 -1 binds and
            // sends on 50000; Port2 50001 binds 50001 while still sending to 50000.
            Port2 = (info.Port2 < 0) ? info.Port : info.Port2;

            // Binds the local receive socket now, so a port already in use makes the constructor
            // throw rather than go through the worker's retry wait.
            Client = new UdpClient(Port2);

            Setup();
        }


        /// <summary>
		///
		/// </summary>
		/// <param name="ip_addr"></param>
		/// <param name="port"></param>
        /// <param name="port2"></param>
        public UdpClientThread(IPAddress ip_addr, int port, int port2)
        {
            IPAddress = ip_addr;
            Port = port;
            Port2 = port2;

            // Port is where sends go; port2 is the local port this socket listens on.
            Client = new UdpClient(port2);

            Setup();
        }


        /// <summary>
        /// On collection, marks the worker to end, closes the socket and blocks until the thread
        /// has left its loop.
        /// </summary>
        ~UdpClientThread()
        {
            Dispose();
            Join();
        }


        //----------------------------------------
        // 共通関数
        //----------------------------------------
        #region 共通関数

        /// <summary>
        /// 使用前の初期化
        /// </summary>
        protected virtual void Setup()
        {
            // The guard makes Setup run only once until Dispose clears IsSetuped, so a second call
            // neither starts another thread nor subscribes OnNotify twice.
            if (IsSetuped)
            {
                return;
            }

            IsSetuped = true;

            //スレッドする。
            Join();
            // Join has already run, so any previous worker has ended before this one is created.
            // The new thread starts in Nothing and polls as Ready every millisecond until Start
            // sets Work.
            Thread = new Thread(ThreadFunction);
            ThreadOrder = ThreadOrder.Nothing;
            ThreadStatus = ThreadStatus.Ready;
            // After the thread starts, OnNotify is subscribed so that every Notify the worker
            // raises also feeds Wait.
            Thread.Start();

            // P.S) 内部で使用しています。
            Notify += OnNotify;
        }


        /// <summary>
        /// 使用する前の準備、使用済みフラッグ
        /// </summary>
        protected virtual bool IsSetuped
        {
            get { return _IsSetuped; }
            set { _IsSetuped = value; }
        }
        private bool _IsSetuped = false;


        /// <summary>
        /// リソースの開放
        /// </summary>
        public virtual void Dispose()
        {
            //スレッド終了にします。
            ThreadOrder = ThreadOrder.End;

            // ThreadOrder is already End, so closing the socket makes a Receive blocked in the
            // worker throw; the catch there sees End and leaves the loop. Dispose itself does not
            // wait for the thread.
            Notify -= OnNotify;
            // Exceptions from Close are swallowed so Dispose always reaches the reset of Client
            // and IsSetuped.
            try
            {
                if (Client != null)
                {
                    Client.Close();
                }
            }
            catch (Exception)
            {
            }

            Client = null;

            // Clearing the flag lets a later Setup start a fresh worker on the same instance.
            IsSetuped = false;
        }

        #endregion

        //----------------------------------------
        // Event発生源
        //----------------------------------------
        #region Event発生源

        /// <summary>
        /// イベントを受け取るデリゲート
        /// </summary>
        public virtual event UdpClientEventHandler Notify
        {
            add { m_Notify += value; }
            remove { m_Notify -= value; }
        }
        /// <summary>
        /// Backing delegate that the worker invokes directly on its own thread, for both data and
        /// errors, so handlers run on that thread.
        /// </summary>
        private event UdpClientEventHandler m_Notify;

        #endregion

        //----------------------------------------
        // 共通パラメータ変数 (Parameter)
        //----------------------------------------
        #region 共通パラメータ変数 (Parameter)
        /// <summary>
        ///
        /// </summary>
        [CFviDescription("P:DRAVELIN.Net.UdpClientThread.Client")]
        [XmlIgnore]
        [ReadOnly(true)]
        [Category("Parameter")]
        public virtual UdpClient Client
        {
            get { return _Client; }
            set { _Client = value; }
        }
        /// <summary>
        /// Constructors that bind a port or take a client replace this instance.
        /// </summary>
        private UdpClient _Client = new UdpClient();


        /// <summary>
        ///
        /// </summary>
        [XmlIgnore]
        [CFviDescription("P:DRAVELIN.Net.UdpClientThread.IPAddress")]
        [Category("Parameter")]
        public virtual IPAddress IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        private IPAddress _IPAddress;


        /// <summary>
        ///
        /// </summary>
        [XmlIgnore]
        [CFviDescription("P:DRAVELIN.Net.UdpClientThread.Port")]
        [Category("Parameter")]
        public virtual Int32 Port
        {
            get { return _Port; }
            set { _Port = value; }
        }
        /// <summary>
        /// Destination port for Send, SendAsXml and SendAsBinary.
        /// </summary>
        private Int32 _Port = 50000;


        /// <summary>
		///
		/// </summary>
		[CFviDescription("P:DRAVELIN.Net.UdpClientThread.Port2")]
        [XmlIgnore]
        [Category("Parameter")]
        public virtual Int32 Port2
        {
            get { return _Port2; }
            set { _Port2 = value; }
        }
        /// <summary>
        /// Local port the socket binds to, and the port the worker binds again after an error.
        /// </summary>
        private Int32 _Port2 = 50000;

        /// <summary>
        /// 
        /// </summary>
        [Category("Parameter2")]
        [CFviDescription("P:DRAVELIN.Net.UdpClientThread.ReceiveDelayTime")]
        public virtual Int32 ReceiveDelayTime
        {
            get { return _ReceiveDelayTime; }
            set { _ReceiveDelayTime = value; }
        }
        /// <summary>
        /// Number of one-millisecond polls Receive makes for a further datagram before treating the
        /// message as complete.
        /// </summary>
        private Int32 _ReceiveDelayTime = 5;

        /// <summary>
        /// 
        /// </summary>
        [Category("Parameter2")]
        [CFviDescription("P:DRAVELIN.Net.UdpClientThread.RetryCycle")]
        public virtual Int32 RetryCycle
        {
            get { return _RetryCycle; }
            set { _RetryCycle = value; }
        }
        /// <summary>
        /// The worker clamps this to the range 1..60 before waiting.
        /// </summary>
        private int _RetryCycle = 5; // 単位は秒

        /// <summary>
        /// 
        /// </summary>
        [CFviDescription("P:DRAVELIN.Net.UdpClientThread.RetryMode")]
        [Category("Parameter2")]
        public virtual Boolean RetryMode
        {
            get { return _RetryMode; }
            set { _RetryMode = value; }
        }
        /// <summary>
        /// When false, a receive error returns the worker to idle; when true, it keeps receiving
        /// after binding again.
        /// </summary>
        private Boolean _RetryMode = false;

        #endregion

        //----------------------------------------
        // Send と Receive 
        //----------------------------------------
        #region Send と Receive 

        /// <summary>
        ///
		/// 送信
        /// </summary>
        /// <param name="data"></param>
		public virtual void Send(byte[] data)
        {
            // Each call builds the endpoint from the current IPAddress and Port, so changing them
            // redirects later sends.
            IPEndPoint iPEndPoint = new IPEndPoint(IPAddress, Port);
            Client.Send(data, data.Length, iPEndPoint);
        }


        /// <summary>
        /// 受信する
        /// </summary>
        /// <param name="remoteEP"></param>
        /// <returns></returns>
        public virtual System.IO.MemoryStream Receive(IPEndPoint remoteEP)
        {
            // IPENDPONTとは、ソケットに割り振らることができる IPAddress ＋　Port の組み合わせ

            // P.S) 送信側でサイズを超えて受け取ることができるサイズが限られている場合、
            //      分割受信することがある。

            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

            // Merges datagrams into one stream. The first Receive blocks until something arrives,
            // and further datagrams are appended while more keep arriving within the delay window.
            while (true)
            {
                // P.S) まず１回、必ずデータは受信する。

                IPEndPoint IPEP = new IPEndPoint(System.Net.IPAddress.Any, 0);
                Byte[] data = Client.Receive(ref IPEP);

                // IPEP holds each datagram's sender, so when several datagrams are merged,
                // remoteEP ends up with the last sender.
                if (remoteEP != null)
                {
                    remoteEP.Address = IPEP.Address;
                    remoteEP.Port = IPEP.Port;
                }
                // Client.Available counts the bytes queued on the socket. When it is zero, the
                // loop polls up to ReceiveDelayTime times with 1 ms sleeps. With the default of 5,
                // a datagram arriving about 3 ms later joins this stream, while one arriving after
                // roughly 5 ms starts the next message.
                memoryStream.Write(data, 0, data.Length);

                // P.S) 「Client.Available」(*1) を　0 にしないと、受信したらずに、戻りが発生します。
                if (Client.Available <= 0)
                {
                    // P.S) パケットが登場する間隔より、Available がチェックされる間隔が短い時があるから
                    //      次のパケットが来るまで待つようにする。
                    for (int i = 0; i < ReceiveDelayTime; i++)
                    {
                        System.Threading.Thread.Sleep(1);
                        if (Client.Available > 0)
                        {
                            break;
                        }
                    }

                    // P.S) それでも　Available が　0　なら、終了
                    if (Client.Available <= 0)
                    {
                        break;
                    }
                }
            }

            memoryStream.Flush();
            // Rewinds so that ReadAsXml or ReadAsBinary start reading at the first byte.
            memoryStream.Seek(0, SeekOrigin.Begin);

            return memoryStream;
        }


        /// <summary>
        /// XMLで送信
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual Int32 SendAsXml(Object data)
        {
            Int32 data_length = 0;

            using (var memoryStream = new MemoryStream())
            {
                // XML
                XmlWriter xmlWriter = XmlWriter.Create(memoryStream);
                // The serializer is built from the runtime type of data, so the receiver must pass
                // that same type to ReadAsXml.
                XmlSerializer xmlSerializer = new XmlSerializer(data.GetType());
                xmlSerializer.Serialize(xmlWriter, data);

                memoryStream.Flush();
                // GetBuffer returns the whole internal array, which can be longer than the written
                // XML with zero bytes after it, so the length is counted up to the first zero
                // byte.
                memoryStream.Seek(0, SeekOrigin.Begin);

                // Byte型配列に変換
                Byte[] payload = memoryStream.GetBuffer();

                // データ長計算
                foreach (Byte byteData in payload)
                {
                    if (byteData == 0)
                    {
                        break;
                    }
                    // Example: 180 bytes of XML in a 256-byte buffer give a data_length of 180,
                    // and only those bytes are sent.
                    data_length++;
                }

                //送信
                {
                    IPEndPoint iPEndPoint = new IPEndPoint(IPAddress, Port);
                    Client.Send(payload, data_length, iPEndPoint);
                }
            }

            // Returns the number of bytes sent, not the buffer size.
            return data_length;
        }


        /// <summary>
        /// XMLとして読み取る。
        /// </summary>
        /// <param name="data_stream"></param>
        /// <param name="data_type"></param>
        /// <returns></returns>
        public virtual Object ReadAsXml(MemoryStream data_stream, Type data_type)
        {
            // Reads from the stream's current position, so the stream returned by Receive can be
            // passed unchanged; one message is expected to hold one document.
            XmlReader xmlReader = XmlReader.Create(data_stream);
            XmlSerializer xmlSerializer = new XmlSerializer(data_type);
            return xmlSerializer.Deserialize(xmlReader);
        }


        /// <summary>
        /// Serializes data with BinaryFormatter, sends it as one datagram to IPAddress and Port,
        /// and returns the byte count.
        /// </summary>
        public virtual Int32 SendAsBinary(Object data)
        {
            Int32 data_length = 0;

            using (var memoryStream = new MemoryStream())
            {
                Byte[] payload;

                //byte 配列長計算
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(memoryStream, data);
                    memoryStream.Flush();
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    // Byte型配列に変換
                    payload = memoryStream.GetBuffer();

                    // Length, not the buffer size, bounds the send, because GetBuffer can include
                    // unused trailing bytes.
                    data_length = (Int32)memoryStream.Length;
                }

                //送信
                {
                    IPEndPoint iPEndPoint = new IPEndPoint(IPAddress, Port);
                    Client.Send(payload, data_length, iPEndPoint);
                }
            }

            return data_length;
        }


        /// <summary>
        /// Deserializes one object from the stream's current position; pairs with SendAsBinary on
        /// the sending side.
        /// </summary>
        public virtual Object ReadAsBinary(MemoryStream data_stream)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            return binaryFormatter.Deserialize(data_stream);
        }

        #endregion

        //----------------------------------------
        // 共通制御パラメータ変数 (Control)
        //----------------------------------------
        #region 共通制御パラメータ変数 (Control)

        /// <summary>
        /// 現在、受信中か確認する
        /// </summary>
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual Boolean IsBusy
        {
            // True only while the worker is in a Work pass, including while it blocks in Receive
            // or waits to bind again.
            get { return (ThreadStatus == ThreadStatus.Busy); }
        }

        #endregion

        //----------------------------------------
        // 非同期処理の中身
        //----------------------------------------
        #region 非同期処理の中身

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual Thread Thread
        {
            get { return _Thread; }
            protected set { _Thread = value; }
        }
        private Thread _Thread = null;

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        protected virtual ThreadOrder ThreadOrder
        {
            get { return _ThreadOrder; }
            set { _ThreadOrder = value; }
        }
        /// <summary>
        /// Command written by Start, Stop, Join and Dispose, and by the worker after an error; the
        /// worker polls it on each pass.
        /// </summary>
        private ThreadOrder _ThreadOrder = ThreadOrder.Nothing;


        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual ThreadStatus ThreadStatus
        {
            get { return _ThreadStatus; }
            protected set { _ThreadStatus = value; }
        }
        /// <summary>
        /// Reported by the worker: Ready when idle, Busy while working, and End once ThreadFunction
        /// has returned.
        /// </summary>
        private ThreadStatus _ThreadStatus = ThreadStatus.End;


        #endregion

        //----------------------------------------
        // 非同期処理メソッド
        //----------------------------------------
        #region 非同期処理メソッド

        /// <summary>
        /// 開始
        /// </summary>
        public virtual void Start()
        {
            // Resetting first discards any signal left from an earlier event, so Wait reports only
            // events that follow this Start.
            WaitHandle.Reset();
            ThreadOrder = ThreadOrder.Work;
        }


        /// <summary>
        /// 停止
        /// </summary>
        public virtual void Stop()
        {
            // The worker goes back to Ready on its next pass. A Receive that is already blocking
            // keeps blocking, so one more message can still be raised.
            ThreadOrder = ThreadOrder.Nothing;
        }


        /// <summary>
        /// 待機
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public virtual UdpClientEventArgs Wait(Int32 timeout)
        {
            // The handle is auto-reset, so each Set releases one Wait. On timeout, null is
            // returned and any stored event is left in place.
            if (WaitHandle.WaitOne(timeout) == false)
            {
                return null;
            }

            UdpClientEventArgs udpClientEventArgs = EventArgs;
            // Clearing the slot hands each event to one caller; if several events arrive between
            // Wait calls, only the latest is kept.
            EventArgs = null;

            return udpClientEventArgs;
        }

        #endregion

        //----------------------------------------
        // 非同期処理のサブルーチン
        //----------------------------------------
        #region 非同期処理のサブルーチン

        /// <summary>
        /// 
        /// </summary>
        protected virtual void Join()
        {
            // スレッドで処理しているので、スレッドを終了させる
            ThreadOrder = ThreadOrder.End;
            // Blocks the caller until the worker leaves its loop, which lasts until any blocked
            // Receive returns or throws; exceptions from Join are ignored.
            try
            {
                if (Thread != null)
                {
                    Thread.Join();
                }
            }
            catch (Exception)
            {
            }
            Thread = null;
        }


        /// <summary>
		///
		/// </summary>
		protected virtual void ThreadFunction()
        {
            // A single loop driven by ThreadOrder: End exits, Nothing idles with 1 ms sleeps, and
            // Work receives messages and raises Notify, binding the socket again when it is
            // missing.
            while (true)
            {
                // 終了
                if (ThreadOrder == ThreadOrder.End)
                {
                    break;
                }
                else if (ThreadOrder == ThreadOrder.Nothing)
                {
                    // 待機中
                    ThreadStatus = ThreadStatus.Ready;
                    Thread.Sleep(1);
                }
                else
                {
                    // 開始
                    ThreadStatus = ThreadStatus.Busy;

                    // 通信ポートが事前に取得できていない場合、通信ポートの取得を試みる
                    if (Client == null)
                    {
                        // Client is null after an error, and binding Port2 again can fail while
                        // another socket holds that port.
                        try
                        {
                            Client = new UdpClient(Port2);
                        }
                        catch (Exception)
                        {
                            #region  ポートの番号がすでに使われていた場合は、一定時間毎に取得にトライしてみる。

                            // 再取得待ち時間計算
                            Int32 retryTime = RetryCycle;

                            if (retryTime < 1)
                            {
                                retryTime = 1;
                            }
                            else if (60 < retryTime)
                            {
                                retryTime = 60;
                            }
                            // Example: a RetryCycle of 0 becomes 1000 ms, 5 becomes 5000 ms, and
                            // 90 becomes 60000 ms.
                            retryTime = retryTime * 1000;	// ミリ秒に変換

                            // 時間計測
                            CFviTimeCounter timeCounter1 = new CFviTimeCounter();
                            // Waits in 10 ms steps only while still in Work, so Stop or Dispose
                            // cut the wait short instead of holding it for the full cycle.
                            timeCounter1.Start();

                            // 再取得ウエイト
                            while (ThreadOrder == ThreadOrder.Work)
                            {
                                Thread.Sleep(10);

                                if (retryTime <= timeCounter1.GetTime(false))
                                {
                                    break;
                                }
                            }

                            // 再取得ウエイト途中終了
                            if (ThreadOrder == ThreadOrder.End)
                            {
                                // End from Dispose or Join exits at once; otherwise continue
                                // re-reads ThreadOrder, which idles after Stop or tries the bind
                                // again in Work.
                                break;
                            }

                            continue;

                            #endregion
                        }
                    }

                    try
                    {
                        //--------------------------------------------------
                        // UDP通信を受信して、クライアント側にイベントで送る。
                        //--------------------------------------------------

                        // 受信開始
                        IPEndPoint remoteEP = new IPEndPoint(System.Net.IPAddress.Any, 0);
                        // A fresh endpoint for each message is filled by Receive with the sender
                        // and passed on in the event.
                        MemoryStream data_stream = Receive(remoteEP);

                        // スレッド終了ならループ終了
                        if (ThreadOrder == ThreadOrder.End)
                        {
                            // Ends without notifying when shutdown was ordered during the blocking
                            // receive.
                            break;
                        }

                        // 受信してない場合は、ループスリープにして、イベント通知しない。
                        if (data_stream == null)
                        {
                            Thread.Sleep(1);
                            continue;
                        }

                        // イベント発生
                        if (m_Notify != null)
                        {
                            // Handlers, including OnNotify, run synchronously here, so a slow
                            // handler delays the next Receive.
                            m_Notify(this, new UdpClientEventArgs(DateTime.Now, data_stream, remoteEP));
                        }
                    }
                    catch (Exception e)
                    {
                        #region エラーになった場合は、クライアントソケットを破棄する

                        // スレッド終了ならループ終了
                        if (ThreadOrder == ThreadOrder.End)
                        {
                            // An exception caused by closing the socket during shutdown ends the
                            // loop quietly, with no error event.
                            break;
                        }

                        Client.Close();  // これを入れておかないと「ソケットセトありの変数が入っています。」という連続エラーあり。
                        // With Client null, the next Work pass goes through the bind path on
                        // Port2, which waits RetryCycle only if the bind fails.
                        Client = null;

                        // エラーの場合は受信終了する
                        if ((RetryMode == false) && (ThreadOrder == ThreadOrder.Work))
                        {
                            // Without RetryMode, the worker drops to idle and Start must be called
                            // again; with it, receiving resumes right after binding again.
                            ThreadOrder = ThreadOrder.Nothing;
                        }

                        // イベント発生
                        if (m_Notify != null)
                        {
                            // Error events carry the exception instead of data, and they also wake
                            // Wait through OnNotify.
                            m_Notify(this, new UdpClientEventArgs(DateTime.Now, e));
                        }

                        Thread.Sleep(1);

                        #endregion
                    }
                }
            }

            // Set only after the loop ends, so callers can tell that the worker has stopped.
            ThreadStatus = ThreadStatus.End;
        }


        /// <summary>
        ///
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnNotify(Object sender, UdpClientEventArgs e)
        {
            // Runs on the worker thread; storing the arguments before Set means a woken Wait
            // always finds them.
            EventArgs = e;
            WaitHandle.Set();
        }


        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        protected virtual UdpClientEventArgs EventArgs
        {
            get { return _EventArgs; }
            set { _EventArgs = value; }
        }
        [NonSerialized]
        private UdpClientEventArgs _EventArgs = null;


        /// <summary>
        ///
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [ReadOnly(true)]
        protected virtual EventWaitHandle WaitHandle
        {
            get { return _WaitHandle; }
            set { _WaitHandle = value; }
        }
        /// <summary>
        /// Starts unsignaled and resets automatically, so each signal is consumed by one WaitOne.
        /// </summary>
        [NonSerialized]
        private EventWaitHandle _WaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

        #endregion


        /// <summary>
        /// 
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public virtual Form CreatePropertyDialog(params Object[] options)
        {
            // Returns a settings form bound to this instance without showing it.
            UdpClientForm udpClientForm = new UdpClientForm(this);

            if (options != null)
            {
                if (options.Length >= 1)
                {
                    // Argumente
                }
            }

            return udpClientForm;
        }
    }
}

// *1 ユーザーデータグラムがたくさん送られてきた時に一つも処理しないでループを回るのを
//    防ぐために「UdpClient.Availableプロパティ」を使うと良い。
//    また受信する前に「UdpClient.Available」をチェックして、0以外だったら
//    受信するようにすればループを回っても大丈だそうだ。
