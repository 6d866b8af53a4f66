/*
 * Tree nodes that each stand for one configured network endpoint, a TCP client, a TCP server or a
 * UDP client, together with the worker thread that serves it. The parser configuration is cast to
 * an IAux interface whose Infos and Threads arrays are kept paired by index. Connect builds one
 * node per entry, subscribes it to its thread's Notify event through Setup, and only then starts
 * the threads. OpenSelectDialog edits a copy of the endpoint and then adds or replaces the
 * configuration entry with a fresh thread. Disconnect detaches the node and removes its entry.
 * Dispose must come before Update and Setup, because only Dispose resets the flag that lets Setup
 * subscribe again.
 */
using System;
using System.Windows.Forms;
using FVIL.Log;
using FVIL.Net;

namespace FVIL.Parser
{
    /// <summary>
    /// Tree node bound to one TCP client endpoint; its Info and Thread mirror one index of the
    /// configuration's Infos and Threads arrays.
    /// </summary>
    internal class DeviceNodeTcpClient : TreeNode, IDisposable, IDefaultAction
    {
        /// <summary>
        /// True once Setup has run; Dispose clears it so that a later Setup can subscribe to a new
        /// thread.
        /// </summary>
        private bool m_IsSetuped;
        /// <summary>
        /// Starts as an empty IPInfo, so Info is not null for a node built with the parameterless
        /// constructor.
        /// </summary>
        private IPInfo m_Info = new IPInfo();
        private TcpClientThread m_Thread;
        /// <summary>
        /// The open property window, or null when none is shown; OpenPropertyDialog uses it to keep
        /// at most one window per node.
        /// </summary>
        private Form m_PropertyDialog;

        public DeviceNodeTcpClient()
        {
        }

        /// <summary>
        /// The label comes from Update. This constructor does not subscribe to the thread; call
        /// Setup afterwards, as Connect does.
        /// </summary>
        public DeviceNodeTcpClient(IPInfo info, TcpClientThread thread)
        {
            Update(info, thread);
        }

        /// <summary>
        /// Uses the given name as the label instead of deriving it from info. Both image keys are
        /// set so the icon stays the same when the node is selected. Setup is not called here.
        /// </summary>
        public DeviceNodeTcpClient(IPInfo info, TcpClientThread thread, string name, string icon)
        {
            Info = info;
            Thread = thread;
            Name = name;
            Text = name;
            ImageKey = icon;
            SelectedImageKey = icon;
        }

        /// <summary>
        /// Calls Dispose, which unsubscribes from Notify and closes the property window if that had
        /// not been done already.
        /// </summary>
        ~DeviceNodeTcpClient()
        {
            Dispose();
        }

        /// <summary>
        /// Works in two passes. The first pass creates every node and calls Setup, so each node is
        /// subscribed to Notify before any thread starts. The second pass starts each thread that
        /// is not already busy. Exceptions in either pass are logged and the loop goes on. The
        /// returned array has one slot per entry, and a slot whose construction threw stays null.
        /// </summary>
        public static DeviceNodeTcpClient[] Connect(ParserInfo config)
        {
            // The same index i is used on Infos and Threads, so Threads must be at least as long
            // as Infos.
            var x = config as IAuxTcpClient;
            var length = x.Infos.Length;
            var values = new DeviceNodeTcpClient[length];
            for (int i = 0; i < length; i++)
            {
                try
                {
                    values[i] = new DeviceNodeTcpClient(x.Infos[i], x.Threads[i]);
                    values[i].Setup();
                }
                catch (Exception ex1)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex1.Message);
                }
            }
            foreach (var value in values)
            {
                try
                {
                    // The IsBusy check keeps an already running thread from being started a second
                    // time.
                    if (value.Thread != null && !value.Thread.IsBusy)
                    {
                        value.Thread.Start();
                    }
                }
                catch (Exception ex2)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex2.Message);
                }
            }
            return values;
        }

        /// <summary>
        /// The order matters. Dispose unsubscribes and closes the dialog while Thread still refers
        /// to the worker. Remove then takes the node out of the tree. Last, the matching entry is
        /// looked up by Info and removed from the configuration.
        /// </summary>
        public virtual void Disconnect(ParserInfo config)
        {
            var x = config as IAuxTcpClient;
            Dispose();
            Remove();
            // Dispose leaves Info untouched, so it can still locate this node's entry here.
            var i = ArrayTool.Find<IPInfo>(x.Infos, Info);
            x.RemoveAt(i);
        }

        public virtual void Update(IPInfo info, TcpClientThread thread)
        {
            // Example: Text "" with Hostname "host1" and Port 5000 gives the label "host1:5000"; a
            // non-empty Text is used as it is.
            var val = info.Text != "" ? info.Text : string.Format("{0}:{1}", info.Hostname, info.Port);
            Info = info;
            Thread = thread;
            // Name and Text both get the label, so the node's key and its displayed caption match.
            Name = val;
            Text = val;
        }

        /// <summary>
        /// Calling it again returns at once, so the handler is never added twice. A node whose
        /// Thread is null is still marked as set up, so a thread assigned later is not subscribed
        /// until Dispose resets the flag.
        /// </summary>
        public virtual void Setup()
        {
            if (IsSetuped) return;
            IsSetuped = true;

            if (Thread != null)
            {
                Thread.Notify += OnNotify;
            }
        }

        public virtual bool IsSetuped
        {
            get { return m_IsSetuped; }
            protected set { m_IsSetuped = value; }
        }

        /// <summary>
        /// Only unsubscribes from the thread and drops the node's reference to it; the thread is
        /// not disposed here. OpenSelectDialog disposes the old worker through the configuration's
        /// Threads array. Info is kept.
        /// </summary>
        public virtual void Dispose()
        {
            if (PropertyDialog != null)
            {
                PropertyDialog.Close();
            }
            // Clears the field whatever the FormClosed handler did during Close.
            PropertyDialog = null;
            if (Thread != null)
            {
                Thread.Notify -= OnNotify;
            }
            Thread = null;
            IsSetuped = false;
        }

        public virtual IPInfo Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }

        public virtual TcpClientThread Thread
        {
            get { return m_Thread; }
            set { m_Thread = value; }
        }

        /// <summary>
        /// Called for each Notify raised by the thread once Setup has subscribed; it is empty here
        /// and derived nodes override it.
        /// </summary>
        protected virtual void OnNotify(object sender, TcpClientEventArgs e)
        {
        }

        /// <summary>
        /// The default action opens the property window, with the sender as owner when it is a Form
        /// and with no owner otherwise.
        /// </summary>
        Object IDefaultAction.DefaultAction(object sender, EventArgs e)
        {
            return OpenPropertyDialog(sender as Form);
        }

        /// <summary>
        /// The user edits a copy of Info, so Cancel leaves the node and the configuration
        /// unchanged. On OK the node is disposed, a new thread is built for the edited endpoint,
        /// and the entry is either added or replaced at its index. The node is then rebound through
        /// Update and Setup, and the thread is started. The method returns the dialog's result.
        /// </summary>
        public virtual DialogResult OpenSelectDialog(Form owner, ParserInfo parser_info, params object[] options)
        {
            var result = DialogResult.Cancel;
            // A copy, so that the cancelled edits never touch the Info the configuration still
            // holds.
            var value = new IPInfo();
            value.CopyFrom(Info);
            var dialog = value.CreateSelectDialog();
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = ScreenTool.GetNeighborPosition(dialog.Width, dialog.Height);
            result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                var x = parser_info as IAuxTcpClient;
                var i = ArrayTool.Find<IPInfo>(x.Infos, Info);
                // A negative index means this node's current Info was not found in Infos, so the
                // edited endpoint is added as a new entry.
                if (i < 0)
                {
                    // Dispose has to run before Setup; otherwise IsSetuped would still be true,
                    // Setup would return at once, and the new thread's Notify would go unhandled.
                    Dispose();
                    var thread = new TcpClientThread(value);
                    // The configuration receives the new thread along with value and keeps them
                    // paired.
                    x.Add(value, thread);
                    Update(value, thread);
                    Setup();
                }
                else
                {
                    // Dispose only detaches the node's thread, so the configuration's old worker
                    // at index i is disposed here before its slot is overwritten.
                    Dispose();
                    if (x.Threads[i] != null)
                    {
                        x.Threads[i].Dispose();
                    }
                    var thread = new TcpClientThread(value);
                    // Both arrays are written at the same index, which keeps Infos and Threads
                    // paired.
                    x.Infos[i] = value;
                    x.Threads[i] = thread;
                    Update(value, thread);
                    Setup();
                }
                try
                {
                    // A failed start is only logged: the new entry stays in the configuration and
                    // the method still returns OK.
                    if (Thread != null && !Thread.IsBusy)
                    {
                        Thread.Start();
                    }
                }
                catch (Exception ex1)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex1.Message);
                }
            }

            return result;
        }

        public virtual Form PropertyDialog
        {
            get { return m_PropertyDialog; }
            set { m_PropertyDialog = value; }
        }

        /// <summary>
        /// Creates the window once and afterwards returns the same one, restoring it if it is
        /// minimized. Throws when the node has no thread, for example after Dispose. When the
        /// thread creates no dialog, a not-supported message is shown and null is returned.
        /// </summary>
        public virtual Form OpenPropertyDialog(Form owner, params object[] options)
        {
            if (Thread == null)
            {
                throw new InvalidOperationException("TcpClientThread is null");
            }
            if (PropertyDialog == null)
            {
                PropertyDialog = Thread.CreatePropertyDialog(options);
                if (PropertyDialog == null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                PropertyDialog.StartPosition = FormStartPosition.Manual;
                PropertyDialog.Location = ScreenTool.GetNeighborPosition(PropertyDialog.Width, PropertyDialog.Height);
                // When the user closes the window, the field is cleared, so the next call creates
                // a fresh window.
                PropertyDialog.FormClosed += PropertyDialog_FormClosed;
                // Shown modeless, so the method returns while the window stays open.
                PropertyDialog.Show(owner);
            }
            else if (PropertyDialog.WindowState == FormWindowState.Minimized)
            {
                PropertyDialog.WindowState = FormWindowState.Normal;
            }
            return PropertyDialog;
        }

        /// <summary>
        /// Clearing the reference lets OpenPropertyDialog build a new window next time.
        /// </summary>
        protected virtual void PropertyDialog_FormClosed(object sender, EventArgs e)
        {
            PropertyDialog = null;
        }
    }

    /// <summary>
    /// Same node logic as the TCP client node, bound to a TcpServerThread and to a configuration
    /// that implements IAuxTcpServer.
    /// </summary>
    internal class DeviceNodeTcpServer : TreeNode, IDisposable, IDefaultAction
    {
        /// <summary>
        /// Set by Setup and cleared by Dispose; it guards against subscribing to Notify twice.
        /// </summary>
        private bool m_IsSetuped;
        private IPInfo m_Info = new IPInfo();
        /// <summary>
        /// Shares index i with the configuration's Threads array; Dispose drops this reference but
        /// does not dispose the server thread.
        /// </summary>
        private TcpServerThread m_Thread;
        private Form m_PropertyDialog;

        public DeviceNodeTcpServer()
        {
        }

        public DeviceNodeTcpServer(IPInfo info, TcpServerThread thread)
        {
            // Label taken from info's text, or "host:port" when that text is empty; Setup must
            // still be called.
            Update(info, thread);
        }

        public DeviceNodeTcpServer(IPInfo info, TcpServerThread thread, string name, string icon)
        {
            Info = info;
            Thread = thread;
            Name = name;
            Text = name;
            ImageKey = icon;
            SelectedImageKey = icon;
        }

        ~DeviceNodeTcpServer()
        {
            Dispose();
        }

        /// <summary>
        /// Sets up every node before starting any server thread, so no Notify is raised before its
        /// handler is attached. Errors are logged per entry.
        /// </summary>
        public static DeviceNodeTcpServer[] Connect(ParserInfo config)
        {
            var x = config as IAuxTcpServer;
            var length = x.Infos.Length;
            var values = new DeviceNodeTcpServer[length];
            for (int i = 0; i < length; i++)
            {
                try
                {
                    values[i] = new DeviceNodeTcpServer(x.Infos[i], x.Threads[i]);
                    values[i].Setup();
                }
                catch (Exception ex1)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex1.Message);
                }
            }
            foreach (var value in values)
            {
                try
                {
                    // Threads that are already busy are left running.
                    if (value.Thread != null && !value.Thread.IsBusy)
                    {
                        value.Thread.Start();
                    }
                }
                catch (Exception ex2)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex2.Message);
                }
            }
            return values;
        }

        /// <summary>
        /// Dispose first, while Thread is still set, so the Notify handler can be removed; then the
        /// entry found through the retained Info is removed from the configuration.
        /// </summary>
        public virtual void Disconnect(ParserInfo config)
        {
            var x = config as IAuxTcpServer;
            Dispose();
            Remove();
            var i = ArrayTool.Find<IPInfo>(x.Infos, Info);
            x.RemoveAt(i);
        }

        public virtual void Update(IPInfo info, TcpServerThread thread)
        {
            var val = info.Text != "" ? info.Text : string.Format("{0}:{1}", info.Hostname, info.Port);
            Info = info;
            Thread = thread;
            Name = val;
            Text = val;
        }

        public virtual void Setup()
        {
            // Second and later calls do nothing until Dispose clears the flag.
            if (IsSetuped) return;
            IsSetuped = true;

            if (Thread != null)
            {
                Thread.Notify += OnNotify;
            }
        }

        public virtual bool IsSetuped
        {
            get { return m_IsSetuped; }
            protected set { m_IsSetuped = value; }
        }

        /// <summary>
        /// Closes the window and unsubscribes; the server thread itself keeps running under the
        /// configuration's ownership.
        /// </summary>
        public virtual void Dispose()
        {
            if (PropertyDialog != null)
            {
                PropertyDialog.Close();
            }
            PropertyDialog = null;
            if (Thread != null)
            {
                Thread.Notify -= OnNotify;
            }
            Thread = null;
            IsSetuped = false;
        }

        public virtual IPInfo Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }

        public virtual TcpServerThread Thread
        {
            get { return m_Thread; }
            set { m_Thread = value; }
        }

        /// <summary>
        /// Empty hook subscribed to the server thread's Notify by Setup.
        /// </summary>
        protected virtual void OnNotify(object sender, TcpClientEventArgs e)
        {
        }

        Object IDefaultAction.DefaultAction(object sender, EventArgs e)
        {
            return OpenPropertyDialog(sender as Form);
        }

        /// <summary>
        /// OK rebinds the node to a new TcpServerThread for the edited endpoint, either as a new
        /// entry or by replacing index i after disposing the old server thread.
        /// </summary>
        public virtual DialogResult OpenSelectDialog(Form owner, ParserInfo parser_info, params object[] options)
        {
            var result = DialogResult.Cancel;
            var value = new IPInfo();
            value.CopyFrom(Info);
            var dialog = value.CreateSelectDialog();
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = ScreenTool.GetNeighborPosition(dialog.Width, dialog.Height);
            result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                var x = parser_info as IAuxTcpServer;
                var i = ArrayTool.Find<IPInfo>(x.Infos, Info);
                if (i < 0)
                {
                    // Resets IsSetuped so that the Setup below really subscribes to the new
                    // thread.
                    Dispose();
                    var thread = new TcpServerThread(value);
                    x.Add(value, thread);
                    Update(value, thread);
                    Setup();
                }
                else
                {
                    Dispose();
                    if (x.Threads[i] != null)
                    {
                        // Disposed here because the node's own Dispose only detaches from its
                        // thread.
                        x.Threads[i].Dispose();
                    }
                    var thread = new TcpServerThread(value);
                    x.Infos[i] = value;
                    x.Threads[i] = thread;
                    Update(value, thread);
                    Setup();
                }
                try
                {
                    if (Thread != null && !Thread.IsBusy)
                    {
                        Thread.Start();
                    }
                }
                catch (Exception ex1)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex1.Message);
                }
            }

            return result;
        }

        public virtual Form PropertyDialog
        {
            get { return m_PropertyDialog; }
            set { m_PropertyDialog = value; }
        }

        /// <summary>
        /// One window per node: it is created on the first call, restored from minimized later, and
        /// null is returned when the thread offers no dialog.
        /// </summary>
        public virtual Form OpenPropertyDialog(Form owner, params object[] options)
        {
            if (Thread == null)
            {
                throw new InvalidOperationException("TcpServerThread is null");
            }
            if (PropertyDialog == null)
            {
                PropertyDialog = Thread.CreatePropertyDialog(options);
                if (PropertyDialog == null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                PropertyDialog.StartPosition = FormStartPosition.Manual;
                PropertyDialog.Location = ScreenTool.GetNeighborPosition(PropertyDialog.Width, PropertyDialog.Height);
                // Paired with PropertyDialog_FormClosed so that a window closed by the user is not
                // reused.
                PropertyDialog.FormClosed += PropertyDialog_FormClosed;
                PropertyDialog.Show(owner);
            }
            else if (PropertyDialog.WindowState == FormWindowState.Minimized)
            {
                PropertyDialog.WindowState = FormWindowState.Normal;
            }
            return PropertyDialog;
        }

        protected virtual void PropertyDialog_FormClosed(object sender, EventArgs e)
        {
            PropertyDialog = null;
        }
    }

    /// <summary>
    /// Same node logic for a UDP endpoint: bound to a UdpClientThread and to a configuration that
    /// implements IAuxUdpClient, with Notify carrying UdpClientEventArgs.
    /// </summary>
    internal class DeviceNodeUdpClient : TreeNode, IDisposable, IDefaultAction
    {
        private bool m_IsSetuped;
        /// <summary>
        /// Non-null default, so Info is valid before Update or the four-argument constructor runs.
        /// </summary>
        private IPInfo m_Info = new IPInfo();
        private UdpClientThread m_Thread;
        private Form m_PropertyDialog;

        public DeviceNodeUdpClient()
        {
        }

        public DeviceNodeUdpClient(IPInfo info, UdpClientThread thread)
        {
            Update(info, thread);
        }

        public DeviceNodeUdpClient(IPInfo info, UdpClientThread thread, string name, string icon)
        {
            Info = info;
            Thread = thread;
            Name = name;
            Text = name;
            ImageKey = icon;
            SelectedImageKey = icon;
        }

        ~DeviceNodeUdpClient()
        {
            Dispose();
        }

        /// <summary>
        /// Creates and sets up all nodes first, then starts each idle UDP thread; failures are
        /// logged and the remaining entries still go ahead.
        /// </summary>
        public static DeviceNodeUdpClient[] Connect(ParserInfo config)
        {
            var x = config as IAuxUdpClient;
            var length = x.Infos.Length;
            var values = new DeviceNodeUdpClient[length];
            for (int i = 0; i < length; i++)
            {
                try
                {
                    values[i] = new DeviceNodeUdpClient(x.Infos[i], x.Threads[i]);
                    values[i].Setup();
                }
                catch (Exception ex1)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex1.Message);
                }
            }
            foreach (var value in values)
            {
                try
                {
                    if (value.Thread != null && !value.Thread.IsBusy)
                    {
                        value.Thread.Start();
                    }
                }
                catch (Exception ex2)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex2.Message);
                }
            }
            return values;
        }

        /// <summary>
        /// Removes the entry at the index where the retained Info is found in Infos.
        /// </summary>
        public virtual void Disconnect(ParserInfo config)
        {
            var x = config as IAuxUdpClient;
            Dispose();
            Remove();
            var i = ArrayTool.Find<IPInfo>(x.Infos, Info);
            x.RemoveAt(i);
        }

        public virtual void Update(IPInfo info, UdpClientThread thread)
        {
            // Example: Text "" with Hostname "host1" and Port 5000 yields "host1:5000" as both
            // Name and Text.
            var val = info.Text != "" ? info.Text : string.Format("{0}:{1}", info.Hostname, info.Port);
            Info = info;
            Thread = thread;
            Name = val;
            Text = val;
        }

        public virtual void Setup()
        {
            if (IsSetuped) return;
            IsSetuped = true;

            if (Thread != null)
            {
                Thread.Notify += OnNotify;
            }
        }

        public virtual bool IsSetuped
        {
            get { return m_IsSetuped; }
            protected set { m_IsSetuped = value; }
        }

        /// <summary>
        /// Detaches from the thread; whoever holds the configuration's Threads array is left to
        /// dispose it.
        /// </summary>
        public virtual void Dispose()
        {
            if (PropertyDialog != null)
            {
                PropertyDialog.Close();
            }
            PropertyDialog = null;
            if (Thread != null)
            {
                Thread.Notify -= OnNotify;
            }
            Thread = null;
            IsSetuped = false;
        }

        public virtual IPInfo Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }

        public virtual UdpClientThread Thread
        {
            get { return m_Thread; }
            set { m_Thread = value; }
        }

        /// <summary>
        /// Receives the UDP thread's notifications once Setup has subscribed; override it to react
        /// to them.
        /// </summary>
        protected virtual void OnNotify(object sender, UdpClientEventArgs e)
        {
        }

        Object IDefaultAction.DefaultAction(object sender, EventArgs e)
        {
            return OpenPropertyDialog(sender as Form);
        }

        /// <summary>
        /// Edits a copy; on OK the old thread at the matching index is disposed, both arrays get
        /// the new pair, and the new thread is started if idle.
        /// </summary>
        public virtual DialogResult OpenSelectDialog(Form owner, ParserInfo parser_info, params object[] options)
        {
            var result = DialogResult.Cancel;
            var value = new IPInfo();
            value.CopyFrom(Info);
            var dialog = value.CreateSelectDialog();
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = ScreenTool.GetNeighborPosition(dialog.Width, dialog.Height);
            result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                var x = parser_info as IAuxUdpClient;
                var i = ArrayTool.Find<IPInfo>(x.Infos, Info);
                if (i < 0)
                {
                    // Must come before Setup below, which only subscribes when IsSetuped is false.
                    Dispose();
                    var thread = new UdpClientThread(value);
                    x.Add(value, thread);
                    Update(value, thread);
                    Setup();
                }
                else
                {
                    Dispose();
                    if (x.Threads[i] != null)
                    {
                        x.Threads[i].Dispose();
                    }
                    var thread = new UdpClientThread(value);
                    x.Infos[i] = value;
                    x.Threads[i] = thread;
                    Update(value, thread);
                    Setup();
                }
                try
                {
                    // Start errors are logged without changing the OK result.
                    if (Thread != null && !Thread.IsBusy)
                    {
                        Thread.Start();
                    }
                }
                catch (Exception ex1)
                {

                    ProcessLog.Logs.Add(LogLevel.Error, ex1.Message);
                }
            }

            return result;
        }

        public virtual Form PropertyDialog
        {
            get { return m_PropertyDialog; }
            set { m_PropertyDialog = value; }
        }

        /// <summary>
        /// Throws when the node has no thread, and returns null when the thread supplies no dialog;
        /// otherwise returns the single window for this node.
        /// </summary>
        public virtual Form OpenPropertyDialog(Form owner, params object[] options)
        {
            if (Thread == null)
            {
                throw new InvalidOperationException("UdpClientThread is null");
            }
            if (PropertyDialog == null)
            {
                PropertyDialog = Thread.CreatePropertyDialog(options);
                if (PropertyDialog == null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                PropertyDialog.StartPosition = FormStartPosition.Manual;
                PropertyDialog.Location = ScreenTool.GetNeighborPosition(PropertyDialog.Width, PropertyDialog.Height);
                PropertyDialog.FormClosed += PropertyDialog_FormClosed;
                PropertyDialog.Show(owner);
            }
            else if (PropertyDialog.WindowState == FormWindowState.Minimized)
            {
                PropertyDialog.WindowState = FormWindowState.Normal;
            }
            return PropertyDialog;
        }

        /// <summary>
        /// Clearing the reference means the next default action builds a new window.
        /// </summary>
        protected virtual void PropertyDialog_FormClosed(object sender, EventArgs e)
        {
            PropertyDialog = null;
        }
    }
}
