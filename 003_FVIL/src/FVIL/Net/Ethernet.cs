/*
 * Runs TCP networking on background worker threads that poll a ThreadOrder flag, which callers set
 * through Start, Stop and Dispose. TcpClientThread connects to an endpoint, gathers incoming bytes
 * into MemoryStreams and raises Notify with either the data or the exception that ended the
 * connection. Its own OnNotify handler stores the latest event and signals a wait handle, so Wait
 * can block for it. TcpServerThread polls a TcpListener and wraps each accepted socket in a
 * started TcpClientThread. It keeps those clients in a mutex-guarded list, forwards their Notify
 * events, and drops a client once it reports an exception. Each constructor calls Setup, which
 * starts the worker in the Stop state, so nothing happens until Start is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FVIL.Net {
  public class TcpClientThread : IDisposable {
    public TcpClientThread() {
      this.Setup();
    }

    /// <summary>
    /// Wraps a socket that is already connected, such as one accepted by TcpServerThread; the
    /// remote endpoint is only copied for display. RetryMode stays false, so a receive failure
    /// moves the worker to Stop.
    /// </summary>
    public TcpClientThread(TcpClient client) {
      this.Client = client;
      if(client != null && client.Client != null && client.Client.RemoteEndPoint is IPEndPoint) {
        IPEndPoint endPoint = (IPEndPoint)client.Client.RemoteEndPoint;
        this.IPAddress = endPoint.Address;
        this.Port = endPoint.Port;
      }
      this.Setup();
    }

    /// <summary>
    /// With IPAutoResolve, takes the IPIndex-th address of the local host. An index past the end of
    /// the list leaves IPAddress null. Otherwise Hostname must be a literal IP address, because
    /// IPAddress.Parse does no DNS lookup.
    /// </summary>
    public TcpClientThread(IPInfo info) {
      IPAddress addr = null;
      int port = info.Port;
      if(info.IPAutoResolve) {
        string hostname = Dns.GetHostName();
        int index = info.IPIndex;
        IPAddress[] addr_list = Dns.GetHostAddresses(hostname);
        if(index < addr_list.Length) {
          addr = addr_list[index];
        }
      } else {
        addr = IPAddress.Parse(info.Hostname);
      }
      this.IPAddress = addr;
      this.Port = port;
      this.RetryMode = true;
      this.Setup();
    }

    public TcpClientThread(IPAddress ip_addr, int port) {
      this.IPAddress = ip_addr;
      this.Port = port;
      this.RetryMode = true;
      this.Setup();
    }

    /// <summary>
    /// Releases the socket, then blocks until the worker thread has left its loop.
    /// </summary>
    ~TcpClientThread() {
      this.Dispose();
      this.Join();
    }

    /// <summary>
    /// Join first ends and waits for any previous worker, so only one ThreadFunction runs per
    /// instance. The new worker starts under a Stop order and idles until Start. Subscribing
    /// OnNotify here is what lets Wait see events.
    /// </summary>
    protected virtual void Setup() {
      if(this.IsSetuped) {
        return;
      }
      this.IsSetuped = true;
      this.Join();
      this.Thread = new Thread(this.ThreadFunction);
      this.ThreadOrder = ThreadOrder.Stop;
      this.ThreadStatus = ThreadStatus.Stop;
      this.Thread.Start();
      this.Notify += this.OnNotify;
    }

    protected virtual bool IsSetuped { get; set; } = false;

    /// <summary>
    /// The Dispose order makes the worker exit its loop at its next check. Closing the stream and
    /// client also breaks a blocking Read in Receive, so the worker reaches that check. Clearing
    /// IsSetuped lets Setup run again.
    /// </summary>
    public virtual void Dispose() {
      this.ThreadOrder = ThreadOrder.Dispose;
      this.Notify -= this.OnNotify;
      try {
        if(this.Client != null) {
          NetworkStream stream = this.Client.GetStream();
          if(stream != null) {
            stream.Close();
          }
        }
      } catch(Exception) {
      }
      try {
        if(this.Client != null) {
          this.Client.Close();
        }
      } catch(Exception) {
      }
      this.Client = null;
      this.IsSetuped = false;
    }

    /// <summary>
    /// Backing delegate for Notify. The worker invokes it directly on its own thread, so handlers
    /// run there and not on the caller's thread.
    /// </summary>
    private TcpClientEventHandler m_Notify = null;

    public virtual event TcpClientEventHandler Notify {
      add {
        this.m_Notify += value;
      }
      remove {
        this.m_Notify -= value;
      }
    }

    [ReadOnly(true)]
    [Browsable(false)]
    [XmlIgnore]
    protected virtual TcpClientEventArgs EventArgs { get; set; } = null;
    /// <summary>
    /// AutoReset, so each Set releases exactly one Wait call and then clears itself.
    /// </summary>
    [ReadOnly(true)]
    [Browsable(false)]
    [XmlIgnore]
    protected virtual EventWaitHandle WaitHandle { get; set; } = new EventWaitHandle(false, EventResetMode.AutoReset);

    /// <summary>
    /// 取得可從非同步方法記錄的所有輸出的已連線通訊端。<br />
    /// Get a connected socket for all output that can be logged from the asynchronous method.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpClientThread.Client")]
    [XmlIgnore()]
    [ReadOnly(true)]
    [Category("Parameter")]
    public virtual TcpClient Client { get; set; } = new TcpClient();
    /// <summary>
    /// 取得或設定 IP 位址。 <br />
    /// Gets or sets the IP address.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpClientThread.IPAddress")]
    [XmlIgnore()]
    [ReadOnly(true)]
    [Category("Parameter")]
    public virtual IPAddress IPAddress { get; set; } = null;
    /// <summary>
    /// 取得或設定通訊埠。<br />
    /// Gets or sets the port.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpClientThread.Port")]
    [XmlIgnore()]
    [ReadOnly(true)]
    [Category("Parameter")]
    public virtual int Port { get; set; } = 50000;
    /// <summary>
    /// Number of roughly one-millisecond polls that Receive waits for more bytes before it treats a
    /// message as complete. Zero turns the wait off.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpClientThread.ReceiveDelayTime")]
    [Category("Parameter2")]
    public virtual int ReceiveDelayTime { get; set; } = 5;
    /// <summary>
    /// Seconds between connection attempts after Connect fails; ThreadFunction clamps the value to
    /// the range 1 to 60.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpClientThread.RetryCycle")]
    [Category("Parameter2")]
    public virtual int RetryCycle { get; set; } = 5;
    /// <summary>
    /// When true, the worker keeps its Start order after a receive failure and reconnects on the
    /// next pass. When false, it switches to Stop.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpClientThread.RetryMode")]
    [Category("Parameter2")]
    public virtual bool RetryMode { get; set; } = false;

    /// <summary>
    /// Writes the raw bytes on the caller's thread with no length prefix or delimiter. The receiver
    /// sees only what Receive groups together.
    /// </summary>
    public virtual void Send(byte[] data) {
      NetworkStream stream = this.Client.GetStream();
      stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Gathers bytes until the socket goes quiet. The inner loop drains whatever is already
    /// buffered, and the for loop then waits up to ReceiveDelayTime polls for more. Example: with
    /// ReceiveDelayTime 5, a second segment arriving 3 ms after the first is merged into the same
    /// stream. A gap of 10 ms returns the first segment alone. Read blocks until at least one byte
    /// or end of stream arrives.
    /// </summary>
    public virtual MemoryStream Receive() {
      NetworkStream stream = this.Client.GetStream();
      MemoryStream result = new MemoryStream();
      do {
        byte[] buf = new byte[this.Client.ReceiveBufferSize];
        do {
          int r = stream.Read(buf, 0, buf.Length);
          // Zero bytes means the peer closed the connection. The exception reaches
          // ThreadFunction's catch, which closes the client and reports the error through Notify.
          if(r == 0) {
            throw new CFviException(FVIL.ErrorCode.INTERRUPTED, MethodBase.GetCurrentMethod().Name);
          }
          result.Write(buf, 0, r);
        } while(stream.DataAvailable);
        for(int i = 0; i < this.ReceiveDelayTime; i++) {
          System.Threading.Thread.Sleep(1);
          if(stream.DataAvailable) {
            break;
          }
        }
      } while(stream.DataAvailable && this.ReceiveDelayTime > 0);
      result.Flush();
      // Rewinds so readers such as ReadAsXml or ReadAsBinary start at the first received byte.
      result.Seek(0, System.IO.SeekOrigin.Begin);
      return result;
    }

    public virtual int SendAsXml(object data) {
      if(this.Client == null) {
        return 0;
      }
      int size = 0;
      using(MemoryStream stream = new MemoryStream()) {
        XmlWriter writer = XmlWriter.Create(stream);
        XmlSerializer serializer = new XmlSerializer(data.GetType());
        serializer.Serialize(writer, data);
        stream.Flush();
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        // GetBuffer returns the whole backing array, which can be longer than the serialized XML.
        // Its unused tail is zero-filled, so counting bytes up to the first zero gives the written
        // length. Example: 300 bytes written into a 512-byte buffer gives size 300.
        byte[] buf = stream.GetBuffer();
        foreach(byte a in buf) {
          if(a == 0) {
            break;
          }
          size++;
        }
        NetworkStream net_stream = this.Client.GetStream();
        net_stream.Write(buf, 0, size);
      }
      return size;
    }

    /// <summary>
    /// Deserializes one object of data_type from a stream, typically the Data of a Notify event.
    /// The stream must hold exactly one complete XML document.
    /// </summary>
    public virtual object ReadAsXml(MemoryStream data_stream, Type data_type) {
      XmlReader reader = XmlReader.Create(data_stream);
      XmlSerializer serializer = new XmlSerializer(data_type);
      return serializer.Deserialize(reader);
    }

    /// <summary>
    /// Sends the BinaryFormatter bytes of data and returns their count, or 0 when there is no
    /// client. ToArray copies only the written bytes, so no length scan is needed here.
    /// </summary>
    public virtual int SendAsBinary(object data) {
      if(this.Client == null) {
        return 0;
      }
      int size = 0;
      using(MemoryStream stream = new MemoryStream()) {
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, data);
        stream.Flush();
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        NetworkStream net_stream = null;
        byte[] buf = stream.ToArray();
        net_stream = this.Client.GetStream();
        net_stream.Write(buf, 0, buf.Length);
        net_stream.Flush();
        size = buf.Length;
      }
      return size;
    }

    /// <summary>
    /// Reads one BinaryFormatter object from the current position of data_stream, as produced by
    /// SendAsBinary on the other side.
    /// </summary>
    public virtual object ReadAsBinary(MemoryStream data_stream) {
      BinaryFormatter formatter = new BinaryFormatter();
      return formatter.Deserialize(data_stream);
    }

    [ReadOnly(true)]
    [XmlIgnore()]
    public virtual bool IsBusy {
      // True whenever the worker last saw a Start order. This includes time spent waiting to retry
      // a connection and time blocked in Receive.
      get {
        return this.ThreadStatus == ThreadStatus.Busy;
      }
    }
    [ReadOnly(true)]
    [XmlIgnore()]
    public virtual Thread Thread { get; protected set; } = null;
    [ReadOnly(true)]
    [XmlIgnore()]
    protected virtual ThreadOrder ThreadOrder { get; set; } = ThreadOrder.Stop;
    [ReadOnly(true)]
    [XmlIgnore()]
    public virtual ThreadStatus ThreadStatus { get; protected set; } = ThreadStatus.Dispose;

    public virtual void Start() {
      // Clears any signal left over from before Start, so Wait does not return an event from an
      // earlier run.
      this.WaitHandle.Reset();
      this.ThreadOrder = ThreadOrder.Start;
    }

    public virtual void Stop() {
      this.ThreadOrder = ThreadOrder.Stop;
    }

    /// <summary>
    /// Returns null on timeout. Otherwise it takes and clears the stored event. OnNotify overwrites
    /// EventArgs, so if several events arrive between calls, only the latest one is returned.
    /// </summary>
    public virtual TcpClientEventArgs Wait(int timeout) {
      if(!this.WaitHandle.WaitOne(timeout)) {
        return null;
      }
      TcpClientEventArgs ret = this.EventArgs;
      this.EventArgs = null;
      return ret;
    }

    /// <summary>
    /// Sets the Dispose order so ThreadFunction breaks out, then blocks the caller until the thread
    /// ends. A ThreadFunction stuck in Receive only returns once its socket is closed.
    /// </summary>
    protected virtual void Join() {
      this.ThreadOrder = ThreadOrder.Dispose;
      try {
        if(this.Thread != null) {
          this.Thread.Join();
        }
      } catch(Exception) {
      }
      this.Thread = null;
    }

    protected virtual void ThreadFunction() {
      while(true) {
        //Exit
        if(this.ThreadOrder == ThreadOrder.Dispose) {
          break;
        }
        if(this.ThreadOrder == ThreadOrder.Stop) {
          this.ThreadStatus = ThreadStatus.Stop;
          System.Threading.Thread.Sleep(1);
          continue;
        }
        this.ThreadStatus = ThreadStatus.Busy;
        try {
          // A null client means an earlier failure or Dispose discarded the socket; a fresh
          // TcpClient is needed because a closed one cannot reconnect.
          if(this.Client == null) {
            this.Client = new TcpClient();
          }
          if(!this.Client.Connected) {
            this.Client.Connect(this.IPAddress, this.Port);
          }
        } catch(Exception) {
          // Converts RetryCycle to milliseconds after clamping. For example, 0 gives 1000 ms and
          // 90 gives 60000 ms. The wait polls every 10 ms, so a Stop or Dispose order cuts it
          // short.
          int cycle = this.RetryCycle;
          if(cycle < 1) {
            cycle = 1;
          } else if(cycle > 60) {
            cycle = 60;
          }
          cycle *= 1000;
          CFviTimeCounter tc = new CFviTimeCounter();
          tc.Start();
          while(this.ThreadOrder == ThreadOrder.Start) {
            System.Threading.Thread.Sleep(10);
            if(cycle <= tc.GetTime(false)) {
              break;
            }
          }
          // Only a Dispose order ends the thread here. Stop or an elapsed timer returns to the top
          // of the loop, which retries the connection or idles.
          if(this.ThreadOrder == ThreadOrder.Dispose) {
            break;
          }
          continue;
        }
        try {
          MemoryStream stream = this.Receive();
          //Exit
          if(this.ThreadOrder == ThreadOrder.Dispose) {
            break;
          }
          if(stream == null) {
            System.Threading.Thread.Sleep(1);
            continue;
          }
          if(this.m_Notify != null) {
            this.m_Notify(this, new TcpClientEventArgs(DateTime.Now, stream));
          }
        } catch(Exception ex) {
          //Exit
          if(this.ThreadOrder == ThreadOrder.Dispose) {
            break;
          }
          // Closes the broken socket and clears Client, so the next pass builds a new TcpClient
          // and reconnects.
          this.Client.Close();
          this.Client = null;
          if(!this.RetryMode && this.ThreadOrder == ThreadOrder.Start) {
            this.ThreadOrder = ThreadOrder.Stop;
          }
          if(this.m_Notify != null) {
            this.m_Notify(this, new TcpClientEventArgs(DateTime.Now, ex));
          }
          System.Threading.Thread.Sleep(1);
        }
      }
      this.ThreadStatus = ThreadStatus.Dispose;
    }

    /// <summary>
    /// Subscribed by Setup so that every Notify also stores its event and releases one pending Wait
    /// call.
    /// </summary>
    protected virtual void OnNotify(object sender, TcpClientEventArgs e) {
      this.EventArgs = e;
      this.WaitHandle.Set();
    }

    /// <summary>
    /// Returns a TcpClientForm bound to this instance; the caller shows it.
    /// </summary>
    public virtual Form CreatePropertyDialog(params object[] options) {
      TcpClientForm form = new TcpClientForm(this);
      if(options != null) {
        int i_dummy = options.Length;
      }
      return form;
    }
  }

  /// <summary>
  /// Raised by TcpServerThread.Accepted. Client is set for a new connection, and Exception is set
  /// when accepting failed.
  /// </summary>
  public class TcpServerEventArgs : EventArgs {
    public TcpServerEventArgs() {
    }

    public TcpServerEventArgs(DateTime timestamp, TcpClientThread client) {
      this.TimeStamp = timestamp;
      this.Client = client;
    }

    public TcpServerEventArgs(DateTime timestamp, Exception exception) {
      this.TimeStamp = timestamp;
      this.Exception = exception;
    }

    public virtual DateTime TimeStamp { get; set; } = DateTime.Now;
    public virtual TcpClientThread Client { get; set; } = null;
    public virtual Exception Exception { get; set; } = null;
  }

  /// <summary>
  /// Binds to IPAddress.Any on port 50000 unless an address and port are given.
  /// </summary>
  public class TcpServerThread : IDisposable {
    public TcpServerThread() {
      this.IPAddress = IPAddress.Any;
      this.Setup();
    }

    public TcpServerThread(IPInfo info) {
      IPAddress addr = null;
      int port = info.Port;
      if(info.IPAutoResolve) {
        string hostname = Dns.GetHostName();
        int index = info.IPIndex;
        IPAddress[] addr_list = Dns.GetHostAddresses(hostname);
        if(index < addr_list.Length) {
          addr = addr_list[index];
        }
      } else {
        addr = IPAddress.Parse(info.Hostname);
      }
      this.IPAddress = addr;
      this.Port = port;
      this.Setup();
    }

    public TcpServerThread(IPAddress ip_addr, int port) {
      this.IPAddress = ip_addr;
      this.Port = port;
      this.Setup();
    }

    ~TcpServerThread() {
      this.Dispose();
      this.Join();
    }

    /// <summary>
    /// The listener is built from IPAddress and Port at this point, so changing those properties
    /// later has no effect until Dispose and Setup run again.
    /// </summary>
    protected virtual void Setup() {
      if(this.IsSetuped) {
        return;
      }
      this.IsSetuped = true;
      this.Mutex = new Mutex();
      this.Listener = new System.Net.Sockets.TcpListener(this.IPAddress, this.Port);
      this.Join();
      this.Thread = new Thread(this.ThreadFunction);
      this.ThreadOrder = ThreadOrder.Stop;
      this.ThreadStatus = ThreadStatus.Stop;
      this.Thread.Start();
    }

    protected virtual bool IsSetuped { get; set; } = false;

    public virtual void Dispose() {
      this.ThreadOrder = ThreadOrder.Dispose;
      try {
        if(this.Listener != null) {
          this.Listener.Stop();
        }
      } catch(Exception) {
      }
      try {
        if(this.Mutex != null) {
          this.Mutex.Close();
        }
      } catch(Exception) {
      }
      // Iterates over a copy because disposing a client can lead to TcpClientThread_Notify
      // removing entries from Clients.
      foreach(TcpClientThread client in this.Clients.ToArray()) {
        try {
          client.Dispose();
        } catch(Exception) {
        }
      }
      this.Clients.Clear();
      this.Listener = null;
      this.Mutex = null;
      this.IsSetuped = false;
    }

    private TcpServerEventHandler m_Accepted = null;

    public virtual event TcpServerEventHandler Accepted {
      add {
        this.m_Accepted += value;
      }
      remove {
        this.m_Accepted -= value;
      }
    }

    private TcpClientEventHandler m_Notify = null;

    public virtual event TcpClientEventHandler Notify {
      add {
        this.m_Notify += value;
      }
      remove {
        this.m_Notify -= value;
      }
    }

    /// <summary>
    /// 取得傾聽者。<br />
    /// Get the Listener.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.Listener")]
    [XmlIgnore()]
    [ReadOnly(true)]
    [Category("Parameter")]
    public virtual TcpListener Listener { get; protected set; } = null;
    /// <summary>
    /// 取得或設定 IP 位址。 <br />
    /// Gets or sets the IP address.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.IPAddress")]
    [XmlIgnore()]
    [ReadOnly(true)]
    [Category("Parameter")]
    public virtual IPAddress IPAddress { get; set; } = null;
    /// <summary>
    /// 取得或設定通訊埠。<br />
    /// Gets or sets the port.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.Port")]
    [XmlIgnore()]
    [ReadOnly(true)]
    [Category("Parameter")]
    public virtual int Port { get; set; } = 50000;
    /// <summary>
    /// Applied to every accepted socket, together with the next three settings. 32 * 1000 is 32000
    /// bytes, and a timeout of 0 means send and receive calls never time out.
    /// </summary>
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.SendBufferSize")]
    [Category("Parameter2")]
    public virtual int SendBufferSize { get; set; } = 32 * 1000;
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.SendTimeout")]
    [Category("Parameter2")]
    public virtual int SendTimeout { get; set; } = 0;
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.ReceiveBufferSize")]
    [Category("Parameter2")]
    public virtual int ReceiveBufferSize { get; set; } = 32 * 1000;
    [CFviDescription("P:DRAVELIN.Net.TcpServerThread.ReceiveTimeout")]
    [Category("Parameter2")]
    public virtual int ReceiveTimeout { get; set; } = 0;

    /// <summary>
    /// Connected clients that have not yet failed. Modify only while holding Mutex, because the
    /// server worker and the client workers both change it.
    /// </summary>
    [Browsable(false)]
    [XmlIgnore()]
    [ReadOnly(true)]
    public virtual List<TcpClientThread> Clients { get; protected set; } = new List<TcpClientThread>();
    [Browsable(false)]
    [XmlIgnore()]
    [ReadOnly(true)]
    public virtual Mutex Mutex { get; protected set; } = null;

    /// <summary>
    /// 取得操作是否忙碌。<br />
    /// Gets whether the operation is busy.
    /// </summary>
    [XmlIgnore()]
    [ReadOnly(true)]
    public virtual bool IsBusy {
      get {
        return this.ThreadStatus == ThreadStatus.Busy;
      }
    }
    [XmlIgnore()]
    [ReadOnly(true)]
    public virtual Thread Thread { get; protected set; } = null;
    [ReadOnly(true)]
    [XmlIgnore()]
    protected virtual ThreadOrder ThreadOrder { get; set; } = ThreadOrder.Stop;
    [ReadOnly(true)]
    [XmlIgnore()]
    public virtual ThreadStatus ThreadStatus { get; protected set; } = ThreadStatus.Dispose;

    /// <summary>
    /// Does nothing while the worker is already Busy. Otherwise the listener must be started before
    /// the order flips, because the worker immediately calls Pending on it.
    /// </summary>
    public virtual void Start() {
      if(this.IsBusy) {
        return;
      }
      this.Listener.Start();
      this.ThreadOrder = ThreadOrder.Start;
    }

    /// <summary>
    /// Stopping the listener refuses new connections and drops any not yet accepted. Clients
    /// already in the list keep running.
    /// </summary>
    public virtual void Stop() {
      this.ThreadOrder = ThreadOrder.Stop;
      try {
        if(this.Listener != null) {
          this.Listener.Stop();
        }
      } catch(Exception) {
      }
    }

    protected virtual void Join() {
      this.ThreadOrder = ThreadOrder.Dispose;
      try {
        if(this.Thread != null) {
          this.Thread.Join();
        }
      } catch(Exception) {
      }
      this.Thread = null;
    }

    protected virtual void ThreadFunction() {
      while(true) {
        //Exit
        if(this.ThreadOrder == ThreadOrder.Dispose) {
          break;
        }
        if(this.ThreadOrder == ThreadOrder.Stop) {
          this.ThreadStatus = ThreadStatus.Stop;
          System.Threading.Thread.Sleep(1);
          continue;
        }
        this.ThreadStatus = ThreadStatus.Busy;
        TcpClientThread client = null;
        try {
          // Pending lets the loop check ThreadOrder about every millisecond instead of blocking
          // inside AcceptTcpClient. If Pending throws, the code falls through to AcceptTcpClient,
          // and any exception there is handled by the catch below.
          if(!this.Listener.Pending()) {
            System.Threading.Thread.Sleep(1);
            continue;
          }
        } catch(Exception) {
          System.Threading.Thread.Sleep(1);
        }
        try {
          TcpClient tcp_client = this.Listener.AcceptTcpClient();
          tcp_client.SendBufferSize = this.SendBufferSize;
          tcp_client.SendTimeout = this.SendTimeout;
          tcp_client.ReceiveBufferSize = this.ReceiveBufferSize;
          tcp_client.ReceiveTimeout = this.ReceiveTimeout;
          tcp_client.NoDelay = false;
          client = new TcpClientThread(tcp_client);
          //Exit
          if(this.ThreadOrder == ThreadOrder.Dispose) {
            client.Dispose();
            client = null;
            break;
          }
          // Subscribes before Start so that no event from the client's worker is missed. Adding to
          // Clients under the mutex keeps the list consistent with removals done from client
          // threads.
          client.Notify += this.TcpClientThread_Notify;
          this.Mutex.WaitOne();
          this.Clients.Add(client);
          this.Mutex.ReleaseMutex();
          client.Start();
          if(this.m_Accepted != null) {
            this.m_Accepted(this, new TcpServerEventArgs(DateTime.Now, client));
          }
        } catch(Exception ex) {
          //Exit
          if(this.ThreadOrder == ThreadOrder.Dispose) {
            break;
          }
          // Any accept failure moves the server to Stop, so it needs a new Start call to resume
          // accepting.
          if(this.ThreadOrder == ThreadOrder.Start) {
            this.ThreadOrder = ThreadOrder.Stop;
          }
          // Undoes a partially registered client. Remove is harmless if Add had not yet run.
          if(client != null) {
            client.Dispose();
            this.Mutex.WaitOne();
            this.Clients.Remove(client);
            this.Mutex.ReleaseMutex();
          }
          if(this.m_Accepted != null) {
            this.m_Accepted(this, new TcpServerEventArgs(DateTime.Now, ex));
          }
          System.Threading.Thread.Sleep(1);
        }
      }
      this.ThreadStatus = ThreadStatus.Dispose;
    }

    /// <summary>
    /// Runs on the client's worker thread with the client as sender. Every event is forwarded
    /// first. An exception event then unregisters and disposes the client, which sets its Dispose
    /// order, so its loop exits after this handler returns.
    /// </summary>
    protected virtual void TcpClientThread_Notify(object sender, TcpClientEventArgs e) {
      if(this.m_Notify != null) {
        this.m_Notify(sender, e);
      }
      if(e == null) {
        return;
      }
      if(e.Exception != null) {
        try {
          TcpClientThread client = sender as TcpClientThread;
          if(client != null) {
            this.Mutex.WaitOne();
            this.Clients.Remove(client);
            this.Mutex.ReleaseMutex();
            client.Dispose();
          }
        } catch(Exception) {
        }
      }
    }

    /// <summary>
    /// Returns a TcpServerForm bound to this server; the caller shows it.
    /// </summary>
    public virtual Form CreatePropertyDialog(params object[] options) {
      TcpServerForm form = new TcpServerForm(this);
      if(options != null) {
        int i_dummy = options.Length;
      }
      return form;
    }
  }

  /// <summary>
  /// Either Data plus the sender's RemoteEP for a received datagram, or Exception for a failure,
  /// depending on which constructor is used.
  /// </summary>
  public class UdpClientEventArgs : EventArgs {
    public UdpClientEventArgs() {
    }

    public UdpClientEventArgs(DateTime timestamp, MemoryStream data, IPEndPoint remoteEP) {
      this.TimeStamp = timestamp;
      this.Data = data;
      this.RemoteEP = remoteEP;
    }

    public UdpClientEventArgs(DateTime timestamp, Exception exception) {
      this.TimeStamp = timestamp;
      this.Exception = exception;
    }

    public virtual DateTime TimeStamp { get; set; } = DateTime.Now;
    public virtual MemoryStream Data { get; set; } = null;
    public virtual IPEndPoint RemoteEP { get; set; } = null;
    public virtual Exception Exception { get; set; } = null;
  }
}
