/*
 * Wraps one serial port entry of a ParserInfo as a tree node, pairing its SerialPortInfo settings
 * with the System.IO.Ports.SerialPort built from them and labelling the node with the port name.
 * Connect builds one node per entry of the configuration's parallel Infos and Ports arrays. Setup
 * subscribes the DataReceived, ErrorReceived and PinChanged handlers once, and Dispose removes
 * them, closes the property dialog and forgets the port. OpenSelectDialog replaces the entry with
 * a port built from the chosen settings and opens it. Closing the property dialog reads the port's
 * current settings back into Info.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using FVIL.Log;

namespace FVIL.Parser
{
    /// <summary>
    /// SerialPort を管理するツリーノード
    /// </summary>
    internal class DeviceNodeSerialPort : TreeNode, IDisposable, IDefaultAction
    {
        #region デフォルトコンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceNodeSerialPort()
        {
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">ハードウェア情報</param>
        /// <param name="thread">スレッド</param>
        public DeviceNodeSerialPort(FVIL.Ports.SerialPortInfo info, SerialPort thread)
        {
            // The label is the port name from info, for example "COM3". No icon key is set here.
            this.Update(info, thread);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">スレッド情報</param>
        /// <param name="thread">スレッド</param>
        /// <param name="name">スレッド名</param>
        /// <param name="icon">アイコン名称</param>
        public DeviceNodeSerialPort(FVIL.Ports.SerialPortInfo info, SerialPort thread, string name, string icon)
        {
            // Uses the caller's name and icon key as given and does not call Update.
            this.Info = info;
            this.Thread = thread;
            this.Name = name;
            this.Text = name;
            this.ImageKey = icon;
            this.SelectedImageKey = icon;
        }

        #endregion

        #region デストラクタ

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DeviceNodeSerialPort()
        {
            // Dispose can run twice, once explicitly and once from here. Each step checks for null
            // first.
            this.Dispose();
        }

        #endregion

        #region 静的メソッド

        /// <summary>
        /// デバイスを起動する
        /// </summary>
        /// <returns></returns>
        public static DeviceNodeSerialPort[] Connect(ParserInfo config)
        {
            // Infos and Ports are parallel arrays, so index i of each belongs to node i.
            IAuxSerialPort port = config;
            int count = port.Infos.Length;
            DeviceNodeSerialPort[] nodes = new DeviceNodeSerialPort[count];

            // ノードを作る
            for (int i = 0; i < count; ++i)
            {
                // If one entry fails, the error is logged and that slot of the returned array
                // stays null.
                try
                {
                    // オブジェクトの生成とツリーノードのセットアップ
                    nodes[i] = new DeviceNodeSerialPort(port.Infos[i], port.Ports[i]);
                    nodes[i].Setup();
                }
                catch (Exception e)
                {
                    ProcessLog.Logs.Add(LogLevel.Error, e.Message);
                }
            }
            // Ports are not opened here; in this file only OpenSelectDialog opens one.
            return nodes;
        }

        #endregion

        #region インスタンスメソッド

        /// <summary>
        /// デバイスを切り離す
        /// </summary>
        public virtual void Disconnect(ParserInfo config)
        {
            // Dispose runs first, while this.Thread still refers to the port, so all three
            // handlers are removed before the entry is deleted.
            this.Dispose();
            this.Remove();
            IAuxSerialPort port = config;
            int index = ArrayTool.Find(port.Infos, this.Info);
            port.RemoveAt(index);
        }

        /// <summary>
        /// デバイスを変更する
        /// </summary>
        /// <param name="info">スレッド情報</param>
        /// <param name="thread">スレッド</param>
        public virtual void Update(FVIL.Ports.SerialPortInfo info, SerialPort thread)
        {
            // Only the port name feeds the label; the other settings do not change it.
            string name = info.PortName;
            this.Info = info;
            this.Thread = thread;
            this.Name = name;
            this.Text = name;
        }

        #endregion

        #region セットアップ

        /// <summary>
        /// セットアップをする
        /// </summary>
        public virtual void Setup()
        {
            // 二重初期化の防止
            if (this.IsSetuped)
            {
                // A repeated call returns here, so the three handlers are not added twice while
                // IsSetuped stays true.
                return;
            }

            // セットアップ完了
            this.IsSetuped = true;

            // イベントの登録
            if (this.Thread != null)
            {
                // The handlers are virtual and empty here, so a subclass supplies what happens on
                // data, errors and pin changes.
                this.Thread.DataReceived += this.SerialPort_DataReceived;
                this.Thread.ErrorReceived += this.SerialPort_ErrorReceived;
                this.Thread.PinChanged += this.SerialPort_PinChanged;
            }
        }

        /// <summary>
        /// セットアップの状態
        /// </summary>
        public virtual bool IsSetuped { get; protected set; } = false;

        /// <summary>
        /// 終了処理
        /// </summary>
        public virtual void Dispose()
        {
            // プロパティダイアログを閉じる
            if (!(this.PropertyDialog is null))
            {
                this.PropertyDialog.Close();
            }
            this.PropertyDialog = null;

            // イベントの登録解除
            if (this.Thread != null)
            {
                // Handlers are removed before the reference is dropped, so the port no longer
                // calls into this node.
                this.Thread.DataReceived -= this.SerialPort_DataReceived;
                this.Thread.ErrorReceived -= this.SerialPort_ErrorReceived;
                this.Thread.PinChanged -= this.SerialPort_PinChanged;
            }
            // The port is neither closed nor disposed here and remains in the configuration's
            // Ports array.
            this.Thread = null;
            this.IsSetuped = false;
        }

        #endregion

        #region デバイス情報

        /// <summary>
        /// デバイス情報
        /// </summary>
        public virtual FVIL.Ports.SerialPortInfo Info { get; set; } = new FVIL.Ports.SerialPortInfo();

        /// <summary>
        /// スレッド
        /// </summary>
        public virtual SerialPort Thread { get; set; }

        #endregion

        #region イベントハンドラ(Call Back)

        /// <summary>
        /// DataReceived イベントハンドラ
        /// </summary>
        protected virtual void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// ErrorReceived イベントハンドラ
        /// </summary>
        protected virtual void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        /// <summary>
        /// PinChanged イベントハンドラ
        /// </summary>
        protected virtual void SerialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
        }

        #endregion

        #region IDefaultActionの実装

        /// <summary>
        /// デフォルトの動作
        /// </summary>
        object IDefaultAction.DefaultAction(object sender, EventArgs e)
        {
            // This is the node's default action. sender becomes the dialog owner only if it is a
            // Form.
            return this.OpenPropertyDialog(sender as Form);
        }

        #endregion

        #region OpenSelectDialog

        /// <summary>
        /// 選択ダイアログを表示する
        /// </summary>
        public virtual DialogResult OpenSelectDialog(Form owner, ParserInfo parser_info, params object[] options)
        {
            DialogResult result = DialogResult.Cancel;
            var info = new FVIL.Ports.SerialPortInfo();
            // The dialog edits a copy, so cancelling leaves this.Info unchanged.
            info.CopyFrom(this.Info);
            var form = info.CreateSelectDialog();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = ScreenTool.GetNeighborPosition(form.Width, form.Height);
            result = form.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                IAuxSerialPort port = parser_info;
                var index = ArrayTool.Find(port.Infos, this.Info);
                // A negative index means the current Info is not in the configuration, so a new
                // entry is appended.
                if (index < 0)
                {
                    // Dispose comes before Update so handlers leave the old port and IsSetuped is
                    // cleared. Setup then subscribes to the new port.
                    this.Dispose();
                    // ToSerialPort builds a new port object from the chosen settings.
                    SerialPort thread = info.ToSerialPort();
                    port.Add(info, thread);
                    this.Update(info, thread);
                    this.Setup();
                }
                else
                {
                    this.Dispose();
                    if (port.Ports[index] != null)
                    {
                        // The old port is disposed here because the node's Dispose only drops its
                        // reference.
                        port.Ports[index].Dispose();
                    }
                    SerialPort thread = info.ToSerialPort();
                    port.Infos[index] = info;
                    port.Ports[index] = thread;
                    this.Update(info, thread);
                    this.Setup();
                }
                // An open failure, such as a port already in use, is logged, and the method still
                // returns OK.
                try
                {
                    if (this.Thread != null && !this.Thread.IsOpen)
                    {
                        this.Thread.Open();
                    }
                }
                catch (Exception e)
                {
                    ProcessLog.Logs.Add(LogLevel.Error, e.Message);
                }
            }
            return result;
        }

        #endregion

        #region OpenPropertyDialog

        /// <summary>
        /// プロパティダイアログ
        /// </summary>
        public virtual Form PropertyDialog { get; set; }

        /// <summary>
        /// プロパティダイアログを開く
        /// </summary>
        public virtual Form OpenPropertyDialog(Form owner, params object[] options)
        {
            // The property dialog needs a port and throws when the node has none.
            if (this.Thread is null)
            {
                throw new InvalidOperationException("SerialPort is null");
            }
            if (this.PropertyDialog is null)
            {
                // The dialog is built from the port object rather than from Info. A null result
                // shows a not-supported message and returns null.
                this.PropertyDialog = FVIL.Ports.SerialPortTool.CreatePropertyDialog(this.Thread);
                if (this.PropertyDialog is null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                this.PropertyDialog.Owner = owner;
                this.PropertyDialog.StartPosition = FormStartPosition.Manual;
                this.PropertyDialog.Location = ScreenTool.GetNeighborPosition(this.PropertyDialog.Width, this.PropertyDialog.Height);
                // The FormClosed handler reads the settings back and clears PropertyDialog.
                this.PropertyDialog.FormClosed += this.PropertyDialog_FormClosed;
                this.PropertyDialog.Show(owner);
            }
            else
            {
                // If the dialog is already open, it is only restored from minimized.
                if (this.PropertyDialog.WindowState == FormWindowState.Minimized)
                {
                    this.PropertyDialog.WindowState = FormWindowState.Normal;
                }
            }
            return this.PropertyDialog;
        }

        /// <summary>
        /// プロパティダイアログがクローズされた際にも呼ばれる
        /// </summary>
        protected virtual void PropertyDialog_FormClosed(object sender, EventArgs e)
        {
            // Any failure while reading the port back is swallowed, so PropertyDialog is still
            // cleared below.
            try
            {
                // Reads the port's settings after the dialog closes, so changes made in it reach
                // Info and the label. A changed port name, for example, renames the node through
                // Update.
                var info = new FVIL.Ports.SerialPortInfo(this.Thread);
                if (this.Info != info)
                {
                    // The values are copied into the existing Info object instead of replacing it,
                    // so an array slot that holds this same instance sees the change too.
                    this.Info.CopyFrom(info);
                    this.Update(this.Info, this.Thread);
                }
            }
            catch (Exception)
            {
            }
            // Clearing the reference lets OpenPropertyDialog create a new dialog next time.
            this.PropertyDialog = null;
        }

        #endregion
    }
}
