/*
 * Wraps one digital I/O device entry of a ParserInfo as a WinForms tree node, pairing its DioInfo
 * with the DioThread that serves it. Connect builds one node per entry of the configuration's
 * parallel Infos and Threads arrays, subscribes each node to its thread's Interrupted event
 * through Setup, and then starts every thread that is not already busy. Setup and Dispose work as
 * a pair: Setup subscribes once and sets IsSetuped, while Dispose closes any open dialogs,
 * unsubscribes, forgets the thread and clears IsSetuped so that Setup can run again.
 * OpenSelectDialog lets the user pick new settings and replaces this node's entry in the
 * configuration. The property and test dialogs are each kept as a single instance per node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FVIL.Log;

namespace FVIL.Parser
{
    /// <summary>
    /// DioThread を管理するツリーノード
    /// </summary>
    internal class DeviceNodeDio : TreeNode, IDisposable, IDefaultAction
    {
        #region デフォルトコンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceNodeDio()
        {
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">ハードウェア情報</param>
        /// <param name="thread">スレッド</param>
        public DeviceNodeDio(FVIL.IO.DioInfo info, FVIL.IO.DioThread thread)
        {
            // Builds the node's Name and Text from the device kind and ID. No icon key is set
            // here, unlike the four-argument constructor.
            this.Update(info, thread);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">スレッド情報</param>
        /// <param name="thread">スレッド</param>
        /// <param name="name">スレッド名</param>
        /// <param name="icon">アイコン名称</param>
        public DeviceNodeDio(FVIL.IO.DioInfo info, FVIL.IO.DioThread thread, string name, string icon)
        {
            // Uses the caller's name and icon key as given and does not call Update, so the label
            // is not built from the device ID.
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
        ~DeviceNodeDio()
        {
            // Dispose can run twice, once explicitly and once from here. Each step checks for null
            // first, so a second run finds nothing left to close or unsubscribe.
            this.Dispose();
        }

        #endregion

        #region 静的メソッド

        /// <summary>
        /// デバイスを起動する
        /// </summary>
        /// <returns></returns>
        public static DeviceNodeDio[] Connect(ParserInfo config)
        {
            // The configuration is used through IAuxDio. Infos and Threads are parallel arrays, so
            // index i of one belongs with index i of the other, and the returned node array has
            // the same length.
            IAuxDio dio = config;
            int count = dio.Infos.Length;
            DeviceNodeDio[] nodes = new DeviceNodeDio[count];

            // ノードを作る
            for (int i = 0; i < count; ++i)
            {
                // If one entry fails, the error is logged and that slot of the returned array
                // stays null. The remaining entries are still built.
                try
                {
                    // オブジェクトの生成とツリーノードのセットアップ
                    nodes[i] = new DeviceNodeDio(dio.Infos[i], dio.Threads[i]);
                    nodes[i].Setup();
                }
                catch (Exception e)
                {
                    ProcessLog.Logs.Add(LogLevel.Error, e.Message);
                }
            }
            // Threads are started only after every node has been built and has run Setup, so each
            // Interrupted handler is attached before its thread starts. A null thread or a busy
            // one is skipped, and a start failure is logged without stopping the loop.
            foreach (DeviceNodeDio node in nodes)
            {
                try
                {
                    if (node.Thread != null && !node.Thread.IsBusy)
                    {
                        node.Thread.Start();
                    }
                }
                catch (Exception e)
                {
                    ProcessLog.Logs.Add(LogLevel.Error, e.Message);
                }
            }
            return nodes;
        }

        #endregion

        #region インスタンスメソッド

        /// <summary>
        /// デバイスを切り離す
        /// </summary>
        public virtual void Disconnect(ParserInfo config)
        {
            // Dispose runs first, while this.Thread still refers to the thread, so the Interrupted
            // handler can be removed. The node then leaves its tree and the matching configuration
            // entry is removed.
            this.Dispose();
            this.Remove();
            IAuxDio dio = config;
            // The entry is found by looking up this node's Info in the configuration's Infos
            // array.
            int index = ArrayTool.Find(dio.Infos, this.Info);
            dio.RemoveAt(index);
        }

        /// <summary>
        /// デバイスを変更する
        /// </summary>
        /// <param name="info">スレッド情報</param>
        /// <param name="thread">スレッド</param>
        public virtual void Update(FVIL.IO.DioInfo info, FVIL.IO.DioThread thread)
        {
            // The label is the kind followed by the device ID. For example, kind FIO01 with device
            // ID 0 gives "FIO01:0".
            string name = info.Kind.ToString();
            if (thread == null)
            {
                int deviceID = info.DeviceID;
                name += string.Format(":{0}", deviceID);
            }
            else
            {
                // When there is a thread, the ID is read from its DeviceID parameter instead of
                // from info. If that read or the cast to int throws, the error is ignored and the
                // label is the kind alone, such as "FIO01".
                try
                {
                    int deviceID = (int)thread.GetParam("DeviceID");
                    name += string.Format(":{0}", deviceID);
                }
                catch (Exception)
                {
                }
            }
            // Info and Thread are replaced without unsubscribing from the previous thread. For
            // that reason OpenSelectDialog calls Dispose before Update and calls Setup afterwards.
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
                // A repeated call returns here, so the handler is not added a second time while
                // IsSetuped stays true.
                return;
            }

            // セットアップ完了
            this.IsSetuped = true;

            // イベントの登録
            if (this.Thread != null)
            {
                this.Thread.Interrupted += this.OnInterrupted;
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

            // テストダイアログを閉じる
            if (!(this.TestDialog is null))
            {
                this.TestDialog.Close();
            }
            this.TestDialog = null;

            // イベントの登録解除
            if (this.Thread != null)
            {
                // Removing the handler before dropping the reference stops the thread from calling
                // OnInterrupted on this node once it is disposed.
                this.Thread.Interrupted -= this.OnInterrupted;
            }
            // The thread itself is not disposed here and stays in the configuration's Threads
            // array. OpenSelectDialog disposes it when it replaces the entry.
            this.Thread = null;
            // Clearing the flag lets Setup subscribe again after Update assigns a new thread.
            this.IsSetuped = false;
        }

        #endregion

        #region デバイス情報

        /// <summary>
        /// デバイス情報
        /// </summary>
        public virtual FVIL.IO.DioInfo Info { get; set; } = new FVIL.IO.DioInfo(FVIL.IO.DioKind.FIO01, 0);

        /// <summary>
        /// スレッド
        /// </summary>
        public virtual FVIL.IO.DioThread Thread { get; set; }

        /// <summary>
        /// プラグインフォルダ
        /// </summary>
        public virtual string PluginDir { get; set; } = "";

        #endregion

        #region イベントハンドラ(割り込み)

        /// <summary>
        /// 割り込み時に呼ばれるイベントのデフォルトハンドラ
        /// </summary>
        protected virtual void OnInterrupted(object sender, FVIL.IO.DioEventArgs e)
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
            // Form; otherwise the owner is null.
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
            // The dialog edits a copy, so cancelling leaves this.Info unchanged. The copy replaces
            // it only on OK.
            var info = new FVIL.IO.DioInfo();
            info.CopyFrom(this.Info);
            // The plugin folder is passed to the select dialog as a "PluginDir=..." option string.
            var form = info.CreateSelectDialog($"PluginDir={this.PluginDir}");
            form.StartPosition = FormStartPosition.Manual;
            form.Location = ScreenTool.GetNeighborPosition(form.Width, form.Height);
            result = form.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                IAuxDio dio = parser_info;
                var index = ArrayTool.Find(dio.Infos, this.Info);
                // A negative index means the current Info is not in the configuration, so a new
                // entry is appended instead of replacing one.
                if (index < 0)
                {
                    // Dispose must come before Update so the handler is removed from the old
                    // thread and IsSetuped is cleared. Setup then subscribes to the new thread.
                    this.Dispose();
                    FVIL.IO.DioThread thread = FVIL.IO.DioThread.Create(info);
                    dio.Add(info, thread);
                    this.Update(info, thread);
                    this.Setup();
                }
                else
                {
                    this.Dispose();
                    if (dio.Threads[index] != null)
                    {
                        // The replaced thread is disposed here because the node's Dispose only
                        // forgets its reference to it.
                        dio.Threads[index].Dispose();
                    }
                    FVIL.IO.DioThread thread = FVIL.IO.DioThread.Create(info);
                    dio.Infos[index] = info;
                    dio.Threads[index] = thread;
                    this.Update(info, thread);
                    this.Setup();
                }
                // A start failure is logged and the method still returns OK, so the caller cannot
                // tell from the result whether the new thread started.
                try
                {
                    if (this.Thread != null && !this.Thread.IsBusy)
                    {
                        this.Thread.Start();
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
            // Both dialog methods need a thread and throw when the node has none, for example
            // after Dispose.
            if (this.Thread is null)
            {
                throw new InvalidOperationException("DioThread is null");
            }
            if (this.PropertyDialog is null)
            {
                // One property dialog per node: it is created on the first call and reused
                // afterwards. If the thread returns null, a not-supported message is shown and
                // null is returned.
                this.PropertyDialog = this.Thread.CreatePropertyDialog(options);
                if (this.PropertyDialog is null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                this.PropertyDialog.StartPosition = FormStartPosition.Manual;
                this.PropertyDialog.Location = ScreenTool.GetNeighborPosition(this.PropertyDialog.Width, this.PropertyDialog.Height);
                // The FormClosed handler clears PropertyDialog, so the next call creates a new
                // form instead of reusing a closed one.
                this.PropertyDialog.FormClosed += this.PropertyDialog_FormClosed;
                this.PropertyDialog.Show(owner);
            }
            else
            {
                // If the dialog is already open, it is only restored from minimized, and the same
                // form is returned.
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
            // Clearing the reference here is what lets OpenPropertyDialog create a new dialog
            // after the user closes this one.
            this.PropertyDialog = null;
        }

        #endregion

        #region OpenTestDialog

        /// <summary>
        /// テストダイアログ
        /// </summary>
        public virtual Form TestDialog { get; protected set; }

        /// <summary>
        /// テストダイアログを開く
        /// </summary>
        public virtual Form OpenTestDialog(Form owner, params object[] options)
        {
            if (this.Thread is null)
            {
                throw new InvalidOperationException("DioThread is null");
            }
            if (this.TestDialog is null)
            {
                // Follows the same single-instance rule as the property dialog, using the thread's
                // test dialog and TestDialog_FormClosed.
                this.TestDialog = this.Thread.CreateTestDialog(options);
                if (this.TestDialog is null)
                {
                    MessageBox.Show(owner, _SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED"), "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                this.TestDialog.StartPosition = FormStartPosition.Manual;
                this.TestDialog.Location = ScreenTool.GetNeighborPosition(this.TestDialog.Width, this.TestDialog.Height);
                this.TestDialog.FormClosed += this.TestDialog_FormClosed;
                this.TestDialog.Show(owner);
            }
            else
            {
                if (this.TestDialog.WindowState == FormWindowState.Minimized)
                {
                    this.TestDialog.WindowState = FormWindowState.Normal;
                }
            }
            return this.TestDialog;
        }

        /// <summary>
        /// テストダイアログがクローズされた際にも呼ばれる
        /// </summary>
        protected virtual void TestDialog_FormClosed(object sender, EventArgs e)
        {
            // Clearing the reference lets OpenTestDialog create a new test dialog on its next
            // call.
            this.TestDialog = null;
        }

        #endregion
    }
}
