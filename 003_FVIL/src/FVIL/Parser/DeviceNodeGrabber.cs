/*
 * Wraps one image grabber entry of a ParserInfo as a tree node, pairing its GrabberInfo with its
 * GrabberThread and labelling the node from the thread type or the configuration file name.
 * Connect builds one node per entry of the configuration's parallel Infos and Threads arrays and
 * runs Setup on each, but it starts no thread. Setup only marks the node as set up. Dispose closes
 * the property and focusing dialogs, forgets the thread and clears that flag. OpenSelectDialog
 * edits a copy of the settings, passing the configuration, plugin and simulator folders, and on OK
 * creates a new thread and writes the info and thread into the configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FVIL.Log;
using FVIL.Imaging;

namespace FVIL.Parser
{
    /// <summary>
    /// GrabberThread を管理するツリーノード
    /// </summary>
    internal class DeviceNodeGrabber : TreeNode, IDisposable, IDefaultAction
    {
        #region デフォルトコンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceNodeGrabber()
        {
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">ハードウェア情報</param>
        /// <param name="thread">スレッド</param>
        public DeviceNodeGrabber(GrabberInfo info, GrabberThread thread)
        {
            // The label comes from the thread type or the configuration file name. No icon key is
            // set here.
            this.Update(info, thread);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">スレッド情報</param>
        /// <param name="thread">スレッド</param>
        /// <param name="name">スレッド名</param>
        /// <param name="icon">アイコン名称</param>
        public DeviceNodeGrabber(GrabberInfo info, GrabberThread thread, string name, string icon)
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
        ~DeviceNodeGrabber()
        {
            // Dispose can run twice, once explicitly and once from here. It checks both dialogs
            // for null before closing them.
            this.Dispose();
        }

        #endregion

        #region 静的メソッド

        /// <summary>
        /// デバイスを起動する
        /// </summary>
        /// <returns></returns>
        public static DeviceNodeGrabber[] Connect(ParserInfo config)
        {
            // Infos and Threads are parallel arrays, so index i of each belongs to node i.
            IAuxGrabber grabber = config;
            int count = grabber.Infos.Length;
            DeviceNodeGrabber[] nodes = new DeviceNodeGrabber[count];

            // ノードを作る
            for (int i = 0; i < count; ++i)
            {
                // If one entry fails, the error is logged and that slot of the returned array
                // stays null.
                try
                {
                    // オブジェクトの生成とツリーノードのセットアップ
                    nodes[i] = new DeviceNodeGrabber(grabber.Infos[i], grabber.Threads[i]);
                    nodes[i].Setup();
                }
                catch (Exception e)
                {
                    ProcessLog.Logs.Add(LogLevel.Error, e.Message);
                }
            }
            // Unlike the DIO node, nothing here starts the threads; they are returned in whatever
            // state the configuration holds them.
            return nodes;
        }

        #endregion

        #region インスタンスメソッド

        /// <summary>
        /// デバイスを切り離す
        /// </summary>
        public virtual void Disconnect(ParserInfo config)
        {
            // The node is disposed and removed from its tree, and then its entry is removed from
            // the configuration by looking up this.Info.
            this.Dispose();
            this.Remove();
            IAuxGrabber grabber = config;
            int index = ArrayTool.Find(grabber.Infos, this.Info);
            grabber.RemoveAt(index);
        }

        /// <summary>
        /// デバイスを変更する
        /// </summary>
        /// <param name="info">スレッド情報</param>
        /// <param name="thread">スレッド</param>
        public virtual void Update(GrabberInfo info, GrabberThread thread)
        {
            // The default label is the thread's type name with "GrabberThread" removed. For
            // example, a type named "SampleGrabberThread" gives "Sample". Without a thread the
            // label is empty.
            string name = thread == null ? "" : thread.GetType().Name.Replace("GrabberThread", "");
            // A non-empty configuration file path overrides that label with the file name minus
            // folder and extension. For example, "cam1.ini" gives "cam1".
            if (info.ConfigFile != "")
            {
                name = System.IO.Path.GetFileNameWithoutExtension(info.ConfigFile);
            }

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
                // A repeated call returns here. There is no event to subscribe, so Setup only sets
                // IsSetuped.
                return;
            }

            // セットアップ完了
            this.IsSetuped = true;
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

            // 検査関連のダイアログを閉じる
            if (!(this.FocusingDialog is null))
            {
                this.FocusingDialog.Close();
            }
            this.FocusingDialog = null;

            // The thread is not disposed here and remains in the configuration's Threads array
            // until OpenSelectDialog replaces and disposes it.
            this.Thread = null;
            // Clearing the flag lets Setup run again after Update.
            this.IsSetuped = false;
        }

        #endregion

        #region デバイス情報

        /// <summary>
        /// デバイス情報
        /// </summary>
        public virtual GrabberInfo Info { get; set; } = new GrabberInfo();

        /// <summary>
        /// スレッド
        /// </summary>
        public virtual GrabberThread Thread { get; set; }

        /// <summary>
        /// 設定ファイルフォルダ
        /// </summary>
        public virtual string ConfigDir { get; set; } = "";

        /// <summary>
        /// プラグインフォルダ
        /// </summary>
        public virtual string PluginDir { get; set; } = "";

        /// <summary>
        /// シミュレーターのイメージファイルが収められているフォルダへのパス
        /// </summary>
        public virtual string SimulatorDir { get; set; } = "";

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
            var info = new GrabberInfo();
            // The dialog edits a copy, so cancelling leaves this.Info unchanged.
            info.CopyFrom(this.Info);
            // The three folders are passed as "Name=value" option strings.
            var form = info.CreateSelectDialog(
                $"ConfigDir={this.ConfigDir}",
                $"PluginDir={this.PluginDir}",
                $"SimulatorDir={this.SimulatorDir}"
            );
            form.StartPosition = FormStartPosition.Manual;
            form.Location = ScreenTool.GetNeighborPosition(form.Width, form.Height);
            result = form.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                IAuxGrabber grabber = parser_info;
                var index = ArrayTool.Find(grabber.Infos, this.Info);
                // A negative index means the current Info is not in the configuration, so a new
                // entry is appended.
                if (index < 0)
                {
                    // Dispose comes before Update so dialogs tied to the old thread are closed and
                    // IsSetuped is cleared before Setup runs.
                    this.Dispose();
                    GrabberThread thread = GrabberThread.Create(info);
                    grabber.Add(info, thread);
                    this.Update(info, thread);
                    this.Setup();
                }
                else
                {
                    this.Dispose();
                    if (grabber.Threads[index] != null)
                    {
                        // The old thread is disposed here because the node's Dispose only drops
                        // its reference.
                        grabber.Threads[index].Dispose();
                    }
                    GrabberThread thread = GrabberThread.Create(info);
                    // The new info and thread are written into the same index, so the parallel
                    // arrays stay aligned.
                    grabber.Infos[index] = info;
                    grabber.Threads[index] = thread;
                    this.Update(info, thread);
                    this.Setup();
                }
            }
            // No thread is started here; the new thread is left in the state GrabberThread.Create
            // returns it.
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
            // Both dialog methods need a thread and throw when the node has none.
            if (this.Thread is null)
            {
                throw new InvalidOperationException("GrabberThread is null");
            }
            if (this.PropertyDialog is null)
            {
                // One property dialog per node. If the thread returns null, a not-supported
                // message is shown and null is returned.
                this.PropertyDialog = this.Thread.CreatePropertyDialog(options);
                if (this.PropertyDialog is null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                this.PropertyDialog.StartPosition = FormStartPosition.Manual;
                this.PropertyDialog.Location = ScreenTool.GetNeighborPosition(this.PropertyDialog.Width, this.PropertyDialog.Height);
                // The FormClosed handler clears PropertyDialog, so a later call creates a new
                // form.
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
            // Clearing the reference lets OpenPropertyDialog create a new dialog next time.
            this.PropertyDialog = null;
        }

        #endregion

        #region OpenFocusingDialog

        /// <summary>
        /// 検査関連のダイアログ
        /// </summary>
        public virtual Form FocusingDialog { get; protected set; }

        /// <summary>
        /// 検査関連のダイアログを開く
        /// </summary>
        public virtual Form OpenFocusingDialog(Form owner, params object[] options)
        {
            if (this.Thread is null)
            {
                throw new InvalidOperationException("GrabberThread is null");
            }
            if (this.FocusingDialog is null)
            {
                // Follows the same single-instance rule, using the thread's focusing dialog and
                // FocusingDialog_FormClosed.
                this.FocusingDialog = this.Thread.CreateFocusingDialog(options);
                if (this.FocusingDialog is null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                this.FocusingDialog.StartPosition = FormStartPosition.Manual;
                this.FocusingDialog.Location = ScreenTool.GetNeighborPosition(this.FocusingDialog.Width, this.FocusingDialog.Height);
                this.FocusingDialog.FormClosed += this.FocusingDialog_FormClosed;
                this.FocusingDialog.Show(owner);
            }
            else
            {
                if (this.FocusingDialog.WindowState == FormWindowState.Minimized)
                {
                    this.FocusingDialog.WindowState = FormWindowState.Normal;
                }
            }
            return this.FocusingDialog;
        }

        /// <summary>
        /// 検査関連のダイアログがクローズされた際にも呼ばれる
        /// </summary>
        protected virtual void FocusingDialog_FormClosed(object sender, EventArgs e)
        {
            // Clearing the reference lets OpenFocusingDialog create a new dialog next time.
            this.FocusingDialog = null;
        }

        #endregion
    }
}
