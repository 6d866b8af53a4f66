/*
 * Shows the devices held by a ParserInfo as a tree, with one fixed category node per device kind,
 * next to a property grid for the ParserInfo itself. On load the ParserInfo is set up if needed,
 * and each category is filled with nodes built by that node type's static Connect from the
 * ParserInfo. A UI timer then polls every node and swaps its icon key to show a connected, stopped
 * or disconnected state. Right-clicking selects the node under the cursor and shows that
 * category's context menu; the menu's Click handlers read treeDevice.SelectedNode to decide
 * between acting on the whole category and acting on one child. File Open clears the tree, reloads
 * and sets up the ParserInfo, and rebuilds the tree, while Save writes the ParserInfo to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FVIL.Parser
{
    /// <summary>
    /// 汎用通信ドライバ管理フォームクラス
    /// </summary>
	internal partial class ParserInfoForm : Form
	{
        /// <summary>
        /// Backing store for the ParserInfo property. It starts as a fresh instance and is replaced
        /// by the constructor that takes an info. Assigning it later does not refresh the property
        /// grid or the tree, which are filled only in Load and after File Open.
        /// </summary>
        private ParserInfo m_ParserInfo = new ParserInfo();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParserInfoForm()
		{ InitializeComponent(); }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParserInfoForm(ParserInfo info)
        {
            // The info is stored before InitializeComponent and first read in ParserInfoForm_Load.
            // It must be non-null, because Load dereferences it immediately to check IsSetuped.
            this.ParserInfo = info;
            InitializeComponent();
        }

        /// <summary>
        /// Formを開いた時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void ParserInfoForm_Load(object sender, EventArgs e)
		{
			// プロパティグリッド更新
			propertyParserInfo.SelectedObject = this.ParserInfo;
			
			// 全デバイス接続 (the nodes need the running devices, as after File->Open)
			if (!this.ParserInfo.IsSetuped) this.ParserInfo.Setup();
			// Setup must follow ParserInfo.Setup, because every category's Connect builds its
			// nodes from the ParserInfo's current state. The timer is started only afterwards, so
			// the first tick already finds populated categories.
			Setup();

            // UI計測タイマ起動
            timerUpdateUI.Enabled = true;
		}

        /// <summary>
        /// Formを閉じる時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">フォームクローズイベントパラメータ</param>
        private void ParserInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // UI計測タイマ停止
            timerUpdateUI.Enabled = false;

            // 全デバイスリリース
            TearDown();
        }

        /// <summary>
        /// 全デバイス接続
        /// </summary>
        private void Setup()
        {
            // Each call first clears its own category and then refills it, so calling Setup twice
            // does not duplicate nodes. The order only decides which category is filled first.
            GrabberNode_Setup();
            DioNode_Setup();
            SerialPortNode_Setup();
            TcpServerNode_Setup();
            TcpClientNode_Setup();
            UdpClientNode_Setup();
            CameraParamNode_Setup();
        }

        /// <summary>
        /// 全デバイス切断
        /// </summary>
        private void TearDown()
        {
            // Each call only removes the child nodes of one category from the tree; it does not
            // call Disconnect on them. Device state stays in ParserInfo, which the File Open
            // handler disposes separately.
            GrabberNode_Dispose();
            DioNode_Dispose();
            SerialPortNode_Dispose();
            TcpServerNode_Dispose();
            TcpClientNode_Dispose();
            UdpClientNode_Dispose();
            CameraParamNode_Dispose();
        }

        /// <summary>
        /// ParserInfo プロパティ: 情報
        /// </summary>
        public ParserInfo ParserInfo
        {
            // Plain get/set with no side effects. Setting it does not re-run Setup or update
            // propertyParserInfo.
            get { return m_ParserInfo; }
            set { m_ParserInfo = value; }
        }

        /// <summary>
        /// UI表示更新タイマ時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">インターバル通知イベントパラメータ</param>
		private void timerUpdateUI_Tick(object sender, EventArgs e)
		{
			// Any exception during a tick is swallowed. The remaining categories are then skipped
			// until the next tick, so one failing node only delays icon updates instead of showing
			// repeated error dialogs.
			try
			{
				// The typed foreach casts every child to DeviceNodeGrabber, so all children under
				// "Grabber" must be of that type. Otherwise the cast throws, and the catch below
				// ends this tick.
				foreach (DeviceNodeGrabber node in treeDevice.Nodes["Grabber"].Nodes)
					GrabberNode_UpdateIcon(node);
				// Same pattern for the "Dio" category: each child must be a DeviceNodeDio.
				foreach (DeviceNodeDio node in treeDevice.Nodes["Dio"].Nodes)
					DioNode_UpdateIcon(node);
                // Serial port icons are based on Thread.IsOpen, not IsBusy; see
                // SerialPortNode_UpdateIcon.
                foreach (DeviceNodeSerialPort node in treeDevice.Nodes["SerialPort"].Nodes)
                    SerialPortNode_UpdateIcon(node);
                // TcpServer, TcpClient and UdpClient nodes all map to the shared "Net.*" icon
                // keys.
                foreach (DeviceNodeTcpServer node in treeDevice.Nodes["TcpServer"].Nodes)
                    TcpServerNode_UpdateIcon(node);
                foreach (DeviceNodeTcpClient node in treeDevice.Nodes["TcpClient"].Nodes)
                    TcpClientNode_UpdateIcon(node);
                // The lookup key is the node Name "UdpClient", not its display text "UDP".
                // TreeNodeCollection's string indexer matches on Name.
                foreach (DeviceNodeUdpClient node in treeDevice.Nodes["UdpClient"].Nodes)
                    UdpClientNode_UpdateIcon(node);
                // CameraParam icons depend on node.Info and on the ParserInfo's port and thread
                // arrays, not on a thread of the node itself.
                foreach (DeviceNodeCameraParam node in treeDevice.Nodes["CameraParam"].Nodes)
                    CameraParamNode_UpdateIcon(node);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Open（開く）ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void toolFileOpen_Click(object sender, EventArgs e)
        {
            // OpenFileDialog 情報を設定
            OpenFileDialog dlg = new OpenFileDialog();
            // With AddExtension, a name typed without an extension gets DefaultExt "xml" appended.
            dlg.AddExtension = true; // 既定の拡張子を自動補填
            // CheckFileExists rejects names that do not exist, so Load below is only reached for
            // an existing file.
            dlg.CheckFileExists = true; // ファイルチェック
            dlg.CheckPathExists = true; // パスチェック
            // Only one file can be chosen, so dlg.FileName holds the single path.
            dlg.Multiselect = false; // 複数ファイル選択
            dlg.Filter = "Xml files (*.xml)|*.xml"; // ダイアログのファイルフィルタを設定
            // The second filter entry lets files with other extensions be picked, even though
            // "xml" stays the default.
            dlg.Filter += "|All files (*.*)|*.*";
            dlg.DefaultExt = "xml"; // ダイアログの初期ファイルフィルタを設定(テキストファイル)
            // Pre-fills the last used file name, so reopening the same file is one click.
            dlg.FileName = SharedData.ConfigFile; //ダイアログの初期ファイル名を設定
            // An empty ConfigDir falls back to the application path. Example: on first use
            // ConfigDir is "", so the dialog opens in _SetUp.AppPath.
            if (SharedData.ConfigDir != "") // ダイアログの初期フォルダを設定
                dlg.InitialDirectory = SharedData.ConfigDir;
            else
                dlg.InitialDirectory = _SetUp.AppPath;
            // Adds the application folder to the dialog's side bar of places, but only when that
            // path is non-empty.
            if (_SetUp.AppPath != "") // ダイアログのパスで指定したフォルダを追加
                dlg.CustomPlaces.Add(new FileDialogCustomPlace(_SetUp.AppPath));

            // ファイルを開けた時の処理
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The folder and file name are stored before loading, so they are kept even if the
                // load below throws. Both dialogs use them as their starting point next time.
                SharedData.ConfigDir = Path.GetDirectoryName(dlg.FileName); // 参照中のフォルダパスを保存
                // Path.GetFileName keeps only the name and extension. Example: "C:\cfg\a.xml"
                // stores "a.xml" here and "C:\cfg" above.
                SharedData.ConfigFile = Path.GetFileName(dlg.FileName); // 参照中のファイル名を保存

                // The order matters. The tree nodes are removed before the old ParserInfo is
                // disposed, so no node refers to a disposed device. The new data must be loaded
                // and set up before the tree is rebuilt from it. If any step throws, the later
                // steps are skipped; for example, a failed Load leaves every category empty.
                try
                {
                    // 全デバイスを切断
                    TearDown();

                    // デバイス情報を読出し
                    this.ParserInfo.Dispose();
                    // This loads into the same ParserInfo instance, so
                    // propertyParserInfo.SelectedObject still points at the right object.
                    this.ParserInfo.Load(dlg.FileName);
                    this.ParserInfo.Setup();

                    // 全デバイス再接続
                    Setup();
                }
                catch (Exception ex)
                {
                    // Errors are reported in a modal box owned by this form; the form stays open.
                    System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// Save（保存）ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void toolFileSave_Click(object sender, EventArgs e)
		{
			// SaveFileDialog 情報を設定
			SaveFileDialog dlg = new SaveFileDialog();
			// The file type defaults to XML, and an "All files" entry follows.
			dlg.Filter = "XML files (*.xml)|*.xml";
			dlg.Filter += "|All files (*.*)|*.*";
			dlg.DefaultExt = "xml";
			dlg.AddExtension = true;
			// CheckFileExists is false so that a new file name can be given; OverwritePrompt asks
			// before replacing an existing file.
			dlg.CheckFileExists = false;
			dlg.CheckPathExists = true;
			dlg.OverwritePrompt = true;
			// Starts from the file name last used by Open or Save.
			dlg.FileName = SharedData.ConfigFile;
			// Uses the same folder rules as the Open dialog: the last used folder if it is set,
			// otherwise the application path.
			if (SharedData.ConfigDir != "") // ダイアログの初期フォルダを設定
				dlg.InitialDirectory = SharedData.ConfigDir;
			else
				dlg.InitialDirectory = _SetUp.AppPath;
			// Adds the application folder as a shortcut when it is known.
			if (_SetUp.AppPath != "") // ダイアログのパスで指定したフォルダを追加
				dlg.CustomPlaces.Add(new FileDialogCustomPlace(_SetUp.AppPath));

			// ファイルを開けた時の処理
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// As with Open, the stored folder and name are updated before saving, and they
				// stay updated even if Save throws.
				SharedData.ConfigDir = Path.GetDirectoryName(dlg.FileName); // 参照中のフォルダパス
				SharedData.ConfigFile = Path.GetFileName(dlg.FileName); // 参照中のファイル名

				// A failed Save shows the exception message and leaves the in-memory ParserInfo
				// unchanged.
				try
				{
					//ファイル保存
					this.ParserInfo.Save(dlg.FileName);
				}
				catch (Exception ex)
				{
					// Errors are reported in a modal box owned by this form.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// ツリーをクリックした時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">サポートクリックデータパラメータ</param>
		private void treeDevice_MouseDown(object sender, MouseEventArgs e)
		{
			// ツリー取得
			TreeViewHitTestInfo hitTest = treeDevice.HitTest(e.Location);
				
			// ノードの選択
			treeDevice.SelectedNode = hitTest.Node;
			
			// 右クリック時の処理
			if (e.Button == MouseButtons.Right) 
			{
				// ノードが存在しない
				if (hitTest.Node == null)
					return;

                // A menu opens when the hit node is a category node or a direct child of one.
                // Grandchildren match neither test, so no menu opens for them. Every menu Click
                // handler depends on the SelectedNode set above, which is why selection happens
                // for any mouse button and before the menu is shown. A click on empty space sets
                // SelectedNode to null and returns here.
                if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["Grabber"]) ||
					object.ReferenceEquals(hitTest.Node.Parent,	treeDevice.Nodes["Grabber"]))
					GrabberMenu.Show(treeDevice.PointToScreen(e.Location));
				
				else if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["Dio"]) ||
					object.ReferenceEquals(hitTest.Node.Parent,	treeDevice.Nodes["Dio"]))
					DioMenu.Show(treeDevice.PointToScreen(e.Location));
				
				else if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["SerialPort"]) ||
					object.ReferenceEquals(hitTest.Node.Parent,	treeDevice.Nodes["SerialPort"]))
					SerialPortMenu.Show(treeDevice.PointToScreen(e.Location));
				
				else if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["TcpServer"]) ||
					object.ReferenceEquals(hitTest.Node.Parent, treeDevice.Nodes["TcpServer"]))
				{
					// The three network categories share NetworkMenu. The Tag records the category
					// name, while the Click handlers themselves tell the categories apart from
					// SelectedNode.
					NetworkMenu.Tag = "TcpServer";
					NetworkMenu.Show(treeDevice.PointToScreen(e.Location));
				}
				else if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["TcpClient"]) ||
					object.ReferenceEquals(hitTest.Node.Parent, treeDevice.Nodes["TcpClient"]))
				{
					// Same shared NetworkMenu, tagged for the TCP client category.
					NetworkMenu.Tag = "TcpClient";
					NetworkMenu.Show(treeDevice.PointToScreen(e.Location));
				}
				else if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["UdpClient"]) ||
					object.ReferenceEquals(hitTest.Node.Parent, treeDevice.Nodes["UdpClient"]))
				{
					// Same shared NetworkMenu, tagged for the UDP category.
					NetworkMenu.Tag = "UdpClient";
					NetworkMenu.Show(treeDevice.PointToScreen(e.Location));
				}
				else if (object.ReferenceEquals(hitTest.Node, treeDevice.Nodes["CameraParam"]) ||
					object.ReferenceEquals(hitTest.Node.Parent, treeDevice.Nodes["CameraParam"]))
					CameraParamMenu.Show(treeDevice.PointToScreen(e.Location));
			}
		}

        /// <summary>
        /// ツリーのノード上でダブルクリックした時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">サポートクリックデータパラメータ</param>
		private void treeDevice_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
            // A double click runs a node's own default action only if the node implements
            // IDefaultAction. Category nodes are plain TreeNodes and do nothing.
            try
            {
                // The form and the click arguments are passed on, so the node can use the form as
                // a dialog owner.
                if (e.Node is IDefaultAction)
                    ((IDefaultAction)e.Node).DefaultAction(this, e);
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the action are shown to the user instead of escaping the
                // event handler.
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// "グラバー"の全ノード接続
        /// </summary>
		private void GrabberNode_Setup()
		{
			// The category is cleared first so that a rebuild replaces the old nodes rather than
			// appending to them.
			GrabberNode_Dispose();

            // "グラバー"の全ノードを接続
            DeviceNodeGrabber[] nodes = DeviceNodeGrabber.Connect(this.ParserInfo);
			// AddRange adds the array in the order returned by Connect.
			treeDevice.Nodes["Grabber"].Nodes.AddRange(nodes);
            // The category is expanded so that the new nodes are visible right away.
            treeDevice.Nodes["Grabber"].Expand();
        }

        /// <summary>
        /// "グラバー"の全ノード切断
        /// </summary>
        private void GrabberNode_Dispose()
        {
            // Only removes tree nodes; ParserInfo is left as it is.
            treeDevice.Nodes["Grabber"].Nodes.Clear();
        }

        /// <summary>
        /// "グラバー"の全ノードアイコン更新
        /// </summary>
        private void GrabberNode_UpdateIcon(DeviceNodeGrabber node)
		{
			// Picks one of three icon keys from the node's grab thread. A null thread gives
			// Disconnect, a thread that is not busy gives Stop, and a busy thread keeps Connect.
			string imageKeyString = "Grabber.Connect";

			// Example: a node whose Thread exists but whose IsBusy is false ends with
			// "Grabber.Stop".
			if (node.Thread == null) 
				imageKeyString = "Grabber.Disconnect"; // 切断
			else if (!node.Thread.IsBusy) 
				imageKeyString = "Grabber.Stop"; // 停止
			
			// Keys are only assigned when one of them differs, so ticks with no state change leave
			// the node untouched. Both keys are set, so the icon does not change when the node is
			// selected.
			if ((node.ImageKey !=  imageKeyString) ||
				(node.SelectedImageKey != imageKeyString))
			{
				node.ImageKey =  imageKeyString;
				node.SelectedImageKey =  imageKeyString;
			}
		}

        /// <summary>
        /// "グラバー"メニューを開く時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">メニュイベントパラメータ</param>
		private void GrabberMenu_Opened(object sender, EventArgs e)
		{
			// The Open and Close items are always left enabled, because they work on both the
			// category and a child node.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["Grabber"]);
            // The as-cast yields null when the category node or no node is selected.
            DeviceNodeGrabber node = treeDevice.SelectedNode as DeviceNodeGrabber;
            // The thread is only read from a real grabber node, so a null node never gets
            // dereferenced.
            FVIL.Imaging.GrabberThread thread = (node == null) ? null : node.Thread;
            // Focusing and Property need a grabber child with a running thread. Example:
            // right-clicking the "Grabber" category disables both items.
            menuCameraFocusing.Enabled = ((node != null) && (thread != null));
            menuCameraProperty.Enabled = ((node != null) && (thread != null));
        }

        /// <summary>
        /// メニュー"開く(&O)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuGrabberOpen_Click(object sender, EventArgs e)
		{
			// Right-clicking the category means add a new grabber; right-clicking a child means
			// reopen its selection dialog.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["Grabber"]);
			if (parentFlag) 
			{
				// Any exception from creating the node or from its dialog is reported, and the
				// tree is left unchanged.
				try
				{
					// The node is created detached from the tree and is only added once the dialog
					// returns OK. On Cancel it is dropped.
					DeviceNodeGrabber node = new DeviceNodeGrabber();
                    // The directories come from FVIL.Imaging.SharedData; they are copied onto the
                    // node before its dialog opens.
                    node.ConfigDir = FVIL.Imaging.SharedData.ConfigDir;
                    node.PluginDir = FVIL.Imaging.SharedData.PluginDir;
                    node.SimulatorDir = FVIL.Imaging.SharedData.SimulatorDir;

                    // 開く
                    if (node.OpenSelectDialog(this, this.ParserInfo) == DialogResult.OK)
                    {
						// Added after the OK result, so a cancelled dialog never leaves an empty
						// node in the tree.
						treeDevice.Nodes["Grabber"].Nodes.Add(node);
						// Expanded so the added grabber is shown.
						treeDevice.Nodes["Grabber"].Expand();
                    }
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeGrabber)
			{
				// For an existing child, the dialog result is ignored and the node stays in the
				// tree either way.
				try
				{
					// This cast is safe, because the is-check above already matched.
					DeviceNodeGrabber node = (DeviceNodeGrabber)treeDevice.SelectedNode;
					node.OpenSelectDialog(this, this.ParserInfo);
				}
				catch (Exception ex)
				{
					// Errors from the dialog are shown in a message box.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// メニュー"閉じる(&C)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuGrabberClose_Click(object sender, EventArgs e)
		{
			// On the category, every grabber child is disconnected; on a child, only that one is.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["Grabber"]);
			if (parentFlag) 
			{
				// 削除ノードリスト
				List<DeviceNodeGrabber> delNodeList = new List<DeviceNodeGrabber>();

				// "グラバー"直下ノード
				foreach (TreeNode node in treeDevice.Nodes["Grabber"].Nodes) 
				{
					// Only DeviceNodeGrabber children are collected, and any other node type is
					// skipped rather than cast.
					if (node is DeviceNodeGrabber)
						delNodeList.Add((DeviceNodeGrabber)node);
				}

				// 全ノードリリース
				foreach (DeviceNodeGrabber node in delNodeList)
					node.Disconnect(this.ParserInfo);

				// The nodes are collected first and disconnected afterwards, so the Nodes
				// collection is not being enumerated while Disconnect runs. Clearing the local
				// list only empties the list itself and does not affect the tree.
				delNodeList.Clear(); // List<> 要素クリア
			} 
			else if (treeDevice.SelectedNode is DeviceNodeGrabber) 
			{
				// The as-cast after the is-check cannot yield null here, so the null test is only
				// a guard.
				DeviceNodeGrabber node = (treeDevice.SelectedNode as DeviceNodeGrabber);
                if (node != null)
                    node.Disconnect(this.ParserInfo);
			}
		}

        /// <summary>
        /// メニュー"フォーカシング(&F)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void menuGrabberFocusing_Click(object sender, EventArgs e)
        {
            // Focusing also requires a live thread, which matches the Enabled rule in
            // GrabberMenu_Opened.
            DeviceNodeGrabber node = (treeDevice.SelectedNode as DeviceNodeGrabber);
            if ((node != null) && (node.Thread != null))
                node.OpenFocusingDialog(this);
        }

        /// <summary>
        /// メニュー"プロパティ(&I)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void menuGrabberProperty_Click(object sender, EventArgs e)
        {
            // Only a grabber node is required here. The menu item itself is disabled in
            // GrabberMenu_Opened when the node's thread is null.
            DeviceNodeGrabber node = (treeDevice.SelectedNode as DeviceNodeGrabber);
            if (node != null)
                node.OpenPropertyDialog(this);
        }

        /// <summary>
        /// "デジタル入出力"の全ノード接続
        /// </summary>
        private void DioNode_Setup()
		{
			// Clears the "Dio" category before refilling it from ParserInfo.
			DioNode_Dispose();

            // "デジタル入出力"の全ノードを接続
            DeviceNodeDio[] nodes = DeviceNodeDio.Connect(this.ParserInfo);
            // The nodes returned by DeviceNodeDio.Connect are added under the "Dio" category in
            // array order.
            treeDevice.Nodes["Dio"].Nodes.AddRange(nodes);
			// Expanded so the Dio nodes are visible.
			treeDevice.Nodes["Dio"].Expand();
        }

        /// <summary>
        /// "デジタル入出力"の全ノード切断
        /// </summary>
        private void DioNode_Dispose()
        {
            // Removes only the tree nodes of the "Dio" category.
            treeDevice.Nodes["Dio"].Nodes.Clear();
        }

        /// <summary>
        /// "デジタル入出力"の全ノードアイコン更新
        /// </summary>
        private void DioNode_UpdateIcon(DeviceNodeDio node)
		{
			// Same three-state rule as the grabber icons, mapped to the "Dio.*" keys.
			string imageKeyString = "Dio.Connect"; // 接続

			// A missing thread means disconnected; an existing but idle thread means stopped.
			if (node.Thread == null) 
				imageKeyString = "Dio.Disconnect"; // 切断
			else if (!node.Thread.IsBusy) 
				imageKeyString = "Dio.Stop"; // 停止
				
			// Assigns the keys only when the state has changed since the last tick.
			if ((node.ImageKey !=  imageKeyString) ||
				(node.SelectedImageKey != imageKeyString))
			{
				// ImageKey and SelectedImageKey are kept equal, so selection does not change the
				// icon.
				node.ImageKey =  imageKeyString;
				node.SelectedImageKey =  imageKeyString;
			}
		}

        /// <summary>
        /// "デジタル入出力"メニューを開く時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">メニュイベントパラメータ</param>
        private void DioMenu_Opened(object sender, EventArgs e)
		{
			// Unlike the grabber menu, Monitor and Property only need a Dio node to be selected,
			// whatever the state of its thread.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["Dio"]);
			// This is null when the category or no node is selected.
			DeviceNodeDio node = treeDevice.SelectedNode as DeviceNodeDio;
			// Example: a right-click on the "Dio" category disables Property and Monitor but
			// leaves Open and Close enabled.
			menuDioProperty.Enabled = (node != null);
			// Monitor follows the same rule as Property.
			menuDioMonitor.Enabled = (node != null);
		}

        /// <summary>
        /// メニュー"開く(&O)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void menuDioOpen_Click(object sender, EventArgs e)
		{
			// Selecting the category adds a new Dio device; selecting a child reopens that child's
			// selection dialog.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["Dio"]);
			if (parentFlag) 
			{
				// A failure in creating the node or in its dialog is reported, and the tree is not
				// changed.
				try
				{
					// Only the plugin directory, from FVIL.IO.SharedData, is set on a new Dio
					// node.
					DeviceNodeDio node = new DeviceNodeDio();
                    // This must be set before OpenSelectDialog, which runs next.
                    node.PluginDir = FVIL.IO.SharedData.PluginDir;

                    // 開く
                    if (node.OpenSelectDialog(this, this.ParserInfo) == DialogResult.OK)
                    {
						// Only an OK result adds the node to the tree.
						treeDevice.Nodes["Dio"].Nodes.Add(node);
						// Expanded so the new node shows.
						treeDevice.Nodes["Dio"].Expand();
                    }
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeDio)
			{
				// The result of the dialog is not checked for an existing node.
				try
				{
					// A checked cast, guarded by the is-test above.
					DeviceNodeDio node = (DeviceNodeDio)treeDevice.SelectedNode;
					node.OpenSelectDialog(this, this.ParserInfo);
				}
				catch (Exception ex)
				{
					// Errors are reported in a message box.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// メニュー"閉じる(&C)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void menuDioClose_Click(object sender, EventArgs e)
		{
			// The category disconnects all Dio children, and a child disconnects only itself.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["Dio"]);
			if (parentFlag) 
			{
				// 削除ノードリスト
				List<DeviceNodeDio> delNodeList = new List<DeviceNodeDio>();

				// "Dio"直下ノード
				foreach (TreeNode node in treeDevice.Nodes["Dio"].Nodes) 
				{
					// Only DeviceNodeDio children are gathered.
					if (node is DeviceNodeDio)
						delNodeList.Add((DeviceNodeDio)node);
				}

				// 全ノードリリース
				foreach (DeviceNodeDio node in delNodeList)
					node.Disconnect(this.ParserInfo);

				// Clears the local list only.
				delNodeList.Clear(); // List<> 要素クリア
			} 
			else if (treeDevice.SelectedNode is DeviceNodeDio) 
			{
				// The is-check above guarantees a non-null node.
				DeviceNodeDio node = (treeDevice.SelectedNode as DeviceNodeDio);
                // Disconnect receives the ParserInfo, so the node can release its device there.
                if (node != null)
                    node.Disconnect(this.ParserInfo);
			}
		}

        /// <summary>
        /// メニュー"デジタル入出力モニタ"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuDioTestDialog_Click(object sender, EventArgs e)
		{
			// Opens the monitor dialog for the selected Dio node; anything else is ignored.
			DeviceNodeDio node = (treeDevice.SelectedNode as DeviceNodeDio);
			if (node != null)
				node.OpenTestDialog(this);
		}
		
        /// <summary>
        /// メニュー"プロパティ(&I)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuDioPropertyDialog_Click(object sender, EventArgs e)
		{
			// Ignored unless a Dio node is selected.
			DeviceNodeDio node = (treeDevice.SelectedNode as DeviceNodeDio);
			if(node != null)
				node.OpenPropertyDialog(this);
		}

        /// <summary>
        /// "シリアルポート"の全ノード接続
        /// </summary>
        private void SerialPortNode_Setup()
		{
			// Clears the "SerialPort" category and rebuilds it from ParserInfo.
			SerialPortNode_Dispose();

            // シリアルポートの全ノードを接続
            DeviceNodeSerialPort[] nodes = DeviceNodeSerialPort.Connect(this.ParserInfo);
            // The nodes come from DeviceNodeSerialPort.Connect in array order.
            treeDevice.Nodes["SerialPort"].Nodes.AddRange(nodes);
			// Expanded to show the ports.
			treeDevice.Nodes["SerialPort"].Expand();
        }

        /// <summary>
        /// "シリアルポート"の全ノード切断
        /// </summary>
        private void SerialPortNode_Dispose()
        {
            // Only the tree nodes are removed.
            treeDevice.Nodes["SerialPort"].Nodes.Clear();
        }

        /// <summary>
        /// "シリアルポート"の全ノードアイコン更新
        /// </summary>
        private void SerialPortNode_UpdateIcon(DeviceNodeSerialPort node)
		{
			// アイコン画像キー名取得
			string imageKeyString = "SerialPort.Connect"; // 接続

			// Serial ports use IsOpen rather than IsBusy. A thread that exists but is not open
			// shows "SerialPort.Stop".
			if (node.Thread == null) 
				imageKeyString = "SerialPort.Disconnect"; // 切断
			else if (!node.Thread.IsOpen) 
				imageKeyString = "SerialPort.Stop"; // 停止
			
			//各ノードのアイコン画像が変わっていたら変更
			if ((node.ImageKey !=  imageKeyString) ||
				(node.SelectedImageKey != imageKeyString))
			{
				// Both keys are set together, and only when they differ from the new key.
				node.ImageKey =  imageKeyString;
				// This keeps the selected-node icon equal to the normal icon.
				node.SelectedImageKey =  imageKeyString;
			}
		}

        /// <summary>
        /// "シリアルポート"メニューを開く時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">メニュイベントパラメータ</param>
        private void SerialPortMenu_Opened(object sender, EventArgs e)
		{
			// Both items stay enabled for the category and for a child node.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["SerialPort"]);
			DeviceNodeSerialPort node = treeDevice.SelectedNode as DeviceNodeSerialPort;
			// Open and Close are enabled unconditionally, so their Click handlers check the
			// selection themselves.
			toolSerialPortOpen.Enabled = true;
			// Close is enabled like Open.
			toolSerialPortClose.Enabled = true;
		}

        /// <summary>
        /// ツールバーボタン"開く(&O)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void toolSerialPortOpen_Click(object sender, EventArgs e)
		{
			// On the category, a new port is added through its selection dialog. On a child, this
			// opens the child's property dialog instead of the selection dialog.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["SerialPort"]);
			if (parentFlag) 
			{
				// A failure in adding the port is shown and leaves the tree unchanged.
				try
				{
					// No directories are set on a new serial port node before its dialog opens.
					DeviceNodeSerialPort node = new DeviceNodeSerialPort();

                    // 開く
                    if (node.OpenSelectDialog(this, this.ParserInfo) == DialogResult.OK)
                    {
						// Added only after OK.
						treeDevice.Nodes["SerialPort"].Nodes.Add(node);
						// Expanded so the new port shows.
						treeDevice.Nodes["SerialPort"].Expand();
                    }
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeSerialPort)
			{
				// Errors from the property dialog are caught and shown.
				try
				{
					// This cast is guarded by the is-check above.
					DeviceNodeSerialPort node = (DeviceNodeSerialPort)treeDevice.SelectedNode;
					node.OpenPropertyDialog(this);
				}
				catch (Exception ex)
				{
					// Errors are reported in a message box.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// ツールバーボタン"閉じる(&C)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void toolSerialPortClose_Click(object sender, EventArgs e)
		{
			// The category disconnects every serial port child, and a child disconnects only
			// itself.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["SerialPort"]);
			if (parentFlag) 
			{
				// 削除ノードリスト
				List<DeviceNodeSerialPort> delNodeList = new List<DeviceNodeSerialPort>();

				// "SerialPort"直下ノード
				foreach (TreeNode node in treeDevice.Nodes["SerialPort"].Nodes) 
				{
					// Only DeviceNodeSerialPort children are gathered.
					if (node is DeviceNodeSerialPort)
						delNodeList.Add((DeviceNodeSerialPort)node);
				}

				// 全ノードリリース
				foreach (DeviceNodeSerialPort node in delNodeList)
					node.Disconnect(this.ParserInfo);

				// Clears the local list, not the tree.
				delNodeList.Clear(); // List<> 要素クリア
			} 
			else if (treeDevice.SelectedNode is DeviceNodeSerialPort) 
			{
				// This is guaranteed non-null by the is-check above.
				DeviceNodeSerialPort node = (treeDevice.SelectedNode as DeviceNodeSerialPort);
                // The ParserInfo is passed so the node can release its port there.
                if (node != null)
                    node.Disconnect(this.ParserInfo);
			}
		}

        /// <summary>
        /// "TcpServer"/"TcpClient"/"UDP"メニューを開く時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">メニュイベントパラメータ</param>
		private void NetworkMenu_Opened(object sender, EventArgs e)
		{
			// True when any of the three network category nodes is selected. Property is then
			// disabled, because item stays null.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["TcpServer"]) ||
				object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["TcpClient"]) ||
				object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["UdpClient"]);
			// Set from whether the selected node's PropertyDialog field is non-null.
			bool serverAutofixed = false;
            // Remains null unless a network child node is selected.
            TreeNode item = null;
			// Only child nodes are inspected, because category nodes have no property dialog.
			if (!parentFlag)
			{
				// Each network node type is tested separately, because the three types are handled
				// one by one.
				if (treeDevice.SelectedNode is DeviceNodeTcpServer)
				{
                    // The is-check makes this as-cast non-null.
                    DeviceNodeTcpServer node = treeDevice.SelectedNode as DeviceNodeTcpServer;
                    // A non-null PropertyDialog disables the Property item below.
                    serverAutofixed = (node.PropertyDialog != null);
                    item = node;
                }
				else if (treeDevice.SelectedNode is DeviceNodeTcpClient)
				{
                    // Same rule for the TCP client.
                    DeviceNodeTcpClient node = treeDevice.SelectedNode as DeviceNodeTcpClient;
                    // Property is disabled while the client's PropertyDialog is non-null.
                    serverAutofixed = (node.PropertyDialog != null);
                    item = node;
                }
				else if (treeDevice.SelectedNode is DeviceNodeUdpClient)
				{
                    // Same rule for the UDP node.
                    DeviceNodeUdpClient node = treeDevice.SelectedNode as DeviceNodeUdpClient;
                    // Property is disabled while the node's PropertyDialog is non-null.
                    serverAutofixed = (node.PropertyDialog != null);
                    item = node;
                }
			}
            // Example: a TcpClient child whose PropertyDialog is null enables Property, while the
            // "TcpServer" category leaves it disabled.
            menuNetworkProperty.Enabled = ((item != null) && !serverAutofixed);
		}

        /// <summary>
        /// メニュー"開く(&O)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuNetworkOpen_Click(object sender, EventArgs e)
		{
			// The mode is 0 when a child or nothing is selected, and 1, 2 or 3 for the TcpServer,
			// TcpClient or UdpClient category. Example: right-clicking the node shown as "UDP"
			// selects the node whose Name is "UdpClient", which gives mode 3.
			int mode = 0;
			
            // The categories are compared by reference to the fixed nodes looked up by Name.
            if (object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["TcpServer"]))
				mode = 1;
			else if (object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["TcpClient"]))
				mode = 2;
			else if (object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["UdpClient"]))
				mode = 3;

			// A category selection creates and adds a new node; otherwise the selected child's
			// dialog is reopened.
			if (mode != 0)
			{
				// Mode 1 adds a TCP server.
				if (mode == 1) 
				{
					// A failure in creating the server is reported and leaves the tree unchanged.
					try
					{
						// A detached server node, kept only if the dialog returns OK.
						DeviceNodeTcpServer node = new DeviceNodeTcpServer();

                        // 開く
                        if (node.OpenSelectDialog(this, this.ParserInfo) == DialogResult.OK)
                        {
							// Added under "TcpServer" only after OK.
							treeDevice.Nodes["TcpServer"].Nodes.Add(node);
							// Expanded so the new server shows.
							treeDevice.Nodes["TcpServer"].Expand();
                        }
					}
					catch (Exception ex)
					{
						// Reports the error for this mode.
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}

				} 
				else if (mode == 2) 
				{
					// A failure in creating the TCP client is reported.
					try
					{
						// A detached client node, kept only on OK.
						DeviceNodeTcpClient node = new DeviceNodeTcpClient();

                        // 開く
                        if (node.OpenSelectDialog(this, this.ParserInfo) == DialogResult.OK)
                        {
							// Added under "TcpClient" after OK.
							treeDevice.Nodes["TcpClient"].Nodes.Add(node);
							// Expanded so the new client shows.
							treeDevice.Nodes["TcpClient"].Expand();
                        }
					}
					catch (Exception ex)
					{
						// Reports the error for the TCP client.
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
				else if (mode == 3) 
				{
					// A failure in creating the UDP node is reported.
					try
					{
						// A detached UDP node, kept only on OK.
						DeviceNodeUdpClient node = new DeviceNodeUdpClient();

                        // 開く
                        if (node.OpenSelectDialog(this, this.ParserInfo) == DialogResult.OK)
                        {
							// Added under the "UdpClient" key, which is shown as "UDP".
							treeDevice.Nodes["UdpClient"].Nodes.Add(node);
							// Expanded so the new node shows.
							treeDevice.Nodes["UdpClient"].Expand();
                        }
					}
					catch (Exception ex)
					{
						// Reports the error for the UDP node.
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeTcpServer)
			{
				// For an existing server, the dialog result is ignored.
				try
				{
					// This cast is guarded by the is-check.
					DeviceNodeTcpServer node = (DeviceNodeTcpServer)treeDevice.SelectedNode;
					node.OpenSelectDialog(this, this.ParserInfo);
				}
				catch (Exception ex)
				{
					// Errors are reported in a message box.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeTcpClient)
			{
				// For an existing TCP client, the dialog result is ignored.
				try
				{
					// This cast is guarded by the is-check.
					DeviceNodeTcpClient node = (DeviceNodeTcpClient)treeDevice.SelectedNode;
					node.OpenSelectDialog(this, this.ParserInfo);
				}
				catch (Exception ex)
				{
					// Errors are reported in a message box.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeUdpClient)
			{
				// For an existing UDP node, the dialog result is ignored.
				try
				{
					// This cast is guarded by the is-check.
					DeviceNodeUdpClient node = (DeviceNodeUdpClient)treeDevice.SelectedNode;
					node.OpenSelectDialog(this, this.ParserInfo);
				}
				catch (Exception ex)
				{
					// Errors are reported in a message box.
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// メニュー"閉じる(&C)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuNetworkClose_Click(object sender, EventArgs e)
		{
			// Uses the same mode mapping as menuNetworkOpen_Click: 1 for TcpServer, 2 for
			// TcpClient and 3 for UdpClient.
			int mode = 0;
			
			// These are reference comparisons against the fixed category nodes.
			if (object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["TcpServer"]))
				mode = 1;
			else if (object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["TcpClient"]))
				mode = 2;
			else if (object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["UdpClient"]))
				mode = 3;
			
			// Unlike the Open handler, this path has no try/catch, so an exception from Disconnect
			// leaves the handler.
			if (mode != 0)
			{
				// Mode 1 disconnects every TCP server child.
				if (mode == 1)
				{
					// 削除ノードリスト
					List<DeviceNodeTcpServer> delNodeList = new List<DeviceNodeTcpServer>();

                    // "TcpServer"直下ノード全て
                    foreach (DeviceNodeTcpServer node in treeDevice.Nodes["TcpServer"].Nodes)
                    {
						// The typed foreach casts each child, so every node under "TcpServer" must
						// be a DeviceNodeTcpServer, or the loop throws.
						delNodeList.Add(node);
					}

					// 全ノードリリース
					foreach (DeviceNodeTcpServer node in delNodeList)
						node.Disconnect(this.ParserInfo);

					// Clears the local list, not the tree.
					delNodeList.Clear(); // List<> 要素クリア
				}
				else if (mode == 2)
				{
					// 削除ノードリスト
					List<DeviceNodeTcpClient> delNodeList = new List<DeviceNodeTcpClient>();

                    // "TcpClient"直下ノード全て
                    foreach (DeviceNodeTcpClient node in treeDevice.Nodes["TcpClient"].Nodes)
                    {
						// Every child under "TcpClient" must be a DeviceNodeTcpClient for this
						// cast to succeed.
						delNodeList.Add(node);
					}

					// 全ノードリリース
					foreach (DeviceNodeTcpClient node in delNodeList)
						node.Disconnect(this.ParserInfo);

					// Clears the local list only.
					delNodeList.Clear(); // List<> 要素クリア
				}
				else if (mode == 3)
				{
					// 削除ノードリスト
					List<DeviceNodeUdpClient> delNodeList = new List<DeviceNodeUdpClient>();

                    // "UdpClient"直下ノード全て
                    foreach (DeviceNodeUdpClient node in treeDevice.Nodes["UdpClient"].Nodes)
                    {
						// Every child under "UdpClient" must be a DeviceNodeUdpClient.
						delNodeList.Add(node);
					}

					// 全ノードリリース
					foreach (DeviceNodeUdpClient node in delNodeList)
						node.Disconnect(this.ParserInfo);

					// Clears the local list only.
					delNodeList.Clear(); // List<> 要素クリア
				}
			}
			else if (treeDevice.SelectedNode is DeviceNodeTcpServer) 
			{
                // The is-check above guarantees a non-null node.
                DeviceNodeTcpServer node = treeDevice.SelectedNode as DeviceNodeTcpServer;
                // Disconnects just this server.
                node.Disconnect(this.ParserInfo);
            }
			else if (treeDevice.SelectedNode is DeviceNodeTcpClient) 
			{
                // The is-check above guarantees a non-null node.
                DeviceNodeTcpClient node = treeDevice.SelectedNode as DeviceNodeTcpClient;
                // Disconnects just this client.
                node.Disconnect(this.ParserInfo);
            }
			else if (treeDevice.SelectedNode is DeviceNodeUdpClient) 
			{
                // The is-check above guarantees a non-null node.
                DeviceNodeUdpClient node = treeDevice.SelectedNode as DeviceNodeUdpClient;
                // Disconnects just this UDP node.
                node.Disconnect(this.ParserInfo);
            }
		}

        /// <summary>
        /// メニュー"プロパティ(&I)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void menuNetworkSetting_Click(object sender, EventArgs e)
		{
			// Nothing happens when a category or no node is selected; NetworkMenu_Opened also
			// disables the item in that case.
			if (treeDevice.SelectedNode is DeviceNodeTcpServer)
			{
				// Checked cast after the is-test.
				DeviceNodeTcpServer node = (DeviceNodeTcpServer)treeDevice.SelectedNode;
				// Opens the property dialog of this server.
				node.OpenPropertyDialog(this);
			}
			else if (treeDevice.SelectedNode is DeviceNodeTcpClient)
			{
				// Checked cast after the is-test.
				DeviceNodeTcpClient node = (DeviceNodeTcpClient)treeDevice.SelectedNode;
				// Opens the property dialog of this client.
				node.OpenPropertyDialog(this);
			}
			else if (treeDevice.SelectedNode is DeviceNodeUdpClient)
			{
				// Checked cast after the is-test.
				DeviceNodeUdpClient node = (DeviceNodeUdpClient)treeDevice.SelectedNode;
				// Opens the property dialog of this UDP node.
				node.OpenPropertyDialog(this);
			}
		}
		
        /// <summary>
        /// "TCPサーバ"の全ノード接続
        /// </summary>
        private void TcpServerNode_Setup()
		{
			// Clears the "TcpServer" category before rebuilding it from ParserInfo.
			TcpServerNode_Dispose();

            // "TCPサーバ"の全ノードを接続
            DeviceNodeTcpServer[] nodes = DeviceNodeTcpServer.Connect(this.ParserInfo);
			// The nodes come from DeviceNodeTcpServer.Connect in array order.
			treeDevice.Nodes["TcpServer"].Nodes.AddRange(nodes);
			// Expanded to show the servers.
			treeDevice.Nodes["TcpServer"].Expand();
        }

        /// <summary>
        /// "TCPサーバ"の全ノード切断
        /// </summary>
        private void TcpServerNode_Dispose()
        {
            // Only the tree nodes are removed.
            treeDevice.Nodes["TcpServer"].Nodes.Clear();
        }

        /// <summary>
        /// "TCPサーバ"の全ノードアイコン更新
        /// </summary>
        private void TcpServerNode_UpdateIcon(DeviceNodeTcpServer node)
		{
			// アイコン画像キー名取得
			string imageKeyString = "Net.Connect"; // 接続
			// The three-state rule maps to the shared "Net.*" keys: a null thread gives
			// Disconnect, an idle thread gives Stop, and a busy thread keeps Connect.
			if (node.Thread == null) // スレッド未初期化
				imageKeyString = "Net.Disconnect"; // 切断
			else if (!node.Thread.IsBusy)
				imageKeyString = "Net.Stop"; // 停止
			
			//各ノードのアイコン画像が変わっていたら変更
			if ((node.ImageKey !=  imageKeyString) ||
				(node.SelectedImageKey != imageKeyString))
			{
				// Assigned only when a key differs, so unchanged nodes are not touched on each
				// tick.
				node.ImageKey = imageKeyString;
				// Kept equal to ImageKey.
				node.SelectedImageKey = imageKeyString;
			}
		}

        /// <summary>
        /// "TCPクライアント"の全ノード接続
        /// </summary>
        private void TcpClientNode_Setup()
		{
			// Clears the "TcpClient" category before refilling it.
			TcpClientNode_Dispose();

            // "TCPクライアント"の全ノードを接続
            DeviceNodeTcpClient[] nodes = DeviceNodeTcpClient.Connect(this.ParserInfo);
            // The nodes come from DeviceNodeTcpClient.Connect.
            treeDevice.Nodes["TcpClient"].Nodes.AddRange(nodes);
			// Expanded to show the clients.
			treeDevice.Nodes["TcpClient"].Expand();
        }
		
        /// <summary>
        /// "TCPクライアント"の全ノード切断
        /// </summary>
        private void TcpClientNode_Dispose()
        {
            // Only the tree nodes are removed.
            treeDevice.Nodes["TcpClient"].Nodes.Clear();
        }

        /// <summary>
        /// "TCPクライアント"の全ノードアイコン更新
        /// </summary>
        private void TcpClientNode_UpdateIcon(DeviceNodeTcpClient node)
		{
			// アイコン画像キー名取得
			string imageKeyString = "Net.Connect"; // 接続
			// Same rule as the TCP server icons and the same keys, so servers and clients look
			// alike in the tree.
			if (node.Thread == null) // スレッド未初期化
				imageKeyString = "Net.Disconnect"; // 切断
			else if (!node.Thread.IsBusy) 
				imageKeyString = "Net.Stop"; // 停止

            //各ノードのアイコン画像が変わっていたら変更
            if ((node.ImageKey != imageKeyString) ||
                (node.SelectedImageKey != imageKeyString))
            {
                // Updated only when the state changed.
                node.ImageKey = imageKeyString;
                // Kept equal to ImageKey.
                node.SelectedImageKey = imageKeyString;
            }
		}

        /// <summary>
        /// "UDPクライアント"の全ノード接続
        /// </summary>
        private void UdpClientNode_Setup()
		{
			// Clears the "UdpClient" category before refilling it.
			UdpClientNode_Dispose();

            // "UDPクライアント"の全ノードを接続
            DeviceNodeUdpClient[] nodes = DeviceNodeUdpClient.Connect(this.ParserInfo);
            // The nodes come from DeviceNodeUdpClient.Connect and go under the Name key
            // "UdpClient", not the display text "UDP".
            treeDevice.Nodes["UdpClient"].Nodes.AddRange(nodes);
			// Expanded to show the UDP nodes.
			treeDevice.Nodes["UdpClient"].Expand();
        }

        /// <summary>
        /// "UDPクライアント"の全ノード切断
        /// </summary>
        private void UdpClientNode_Dispose()
        {
            // Only the tree nodes are removed.
            treeDevice.Nodes["UdpClient"].Nodes.Clear();
        }
		
        /// <summary>
        /// "UDPクライアント"の全ノードアイコン更新
        /// </summary>
        private void UdpClientNode_UpdateIcon(DeviceNodeUdpClient node)
		{
			// アイコン画像キー名取得
			string imageKeyString = "Net.Connect"; // 接続
			// Same three-state rule with the "Net.*" keys.
			if (node.Thread == null) // スレッド未初期化
				imageKeyString = "Net.Disconnect"; // 切断
			else if (!node.Thread.IsBusy)
				imageKeyString = "Net.Stop"; // 停止

            //各ノードのアイコン画像が変わっていたら変更
            if ((node.ImageKey != imageKeyString) ||
                (node.SelectedImageKey != imageKeyString))
            {
                // Updated only when the state changed.
                node.ImageKey = imageKeyString;
                // Kept equal to ImageKey.
                node.SelectedImageKey = imageKeyString;
            }
        }

        /// <summary>
        /// "カメラパラメータ"の全ノード接続
        /// </summary>
        private void CameraParamNode_Setup()
		{
			// Clears the "CameraParam" category before rebuilding it from ParserInfo.
			CameraParamNode_Dispose();

            // "カメラパラメータ"の全ノードを接続
            DeviceNodeCameraParam[] nodes = DeviceNodeCameraParam.Connect(this.ParserInfo);
            // The nodes come from DeviceNodeCameraParam.Connect.
            treeDevice.Nodes["CameraParam"].Nodes.AddRange(nodes);
			// Expanded to show the entries.
			treeDevice.Nodes["CameraParam"].Expand();
        }

        /// <summary>
        /// "カメラパラメータ"の全ノード切断
        /// </summary>
        private void CameraParamNode_Dispose()
        {
            // Only the tree nodes are removed; ParserInfo's Params array is not changed here.
            treeDevice.Nodes["CameraParam"].Nodes.Clear();
        }

        /// <summary>
        /// "カメラパラメータ"の全ノードアイコン更新
        /// </summary>
        private void CameraParamNode_UpdateIcon(DeviceNodeCameraParam node)
		{
			// アイコン画像キー名取得
			string imageKeyString = "Message.Connect"; // 接続
			// A node without Info shows "Message.Disconnect". Otherwise the key depends on the
			// communication type. A type outside the four cases below keeps the initial
			// "Message.Connect".
			if (node.Info == null) // 情報未初期化
				imageKeyString = "Message.Disconnect"; // 切断
			else switch (node.Info.Type) // 通信の種類
            {
                // With no communication, only IsAuto decides between Connect and Stop.
                case FVIL.Imaging.CommunicationType.None: // なし
                    // IsAuto true shows "Message.Connect", and false shows "Message.Stop".
                    if (node.Info.IsAuto) // 自動起動
                        imageKeyString = "Message.Connect";
                    else
                        imageKeyString = "Message.Stop";
                    // Ends the None case.
                    break;
                // For a serial link, Info.Index must point at an existing, non-null entry in the
                // ParserInfo's port array.
                case FVIL.Imaging.CommunicationType.SerialPort: // シリアルポート
                    {
                        // The ParserInfo is viewed through IAuxSerialPort to reach its Ports
                        // array.
                        IAuxSerialPort aux = ParserInfo;
                        // The bounds check comes before indexing, so a bad Index never throws.
                        // Example: Index 2 with 2 ports fails the range test and gives
                        // "SerialPort.Disconnect"; Index 0 with Ports[0] set and IsAuto true gives
                        // "SerialPort.Connect".
                        if ((node.Info.Index >= 0) && (node.Info.Index < aux.Ports.Length) &&
                            (aux.Ports[node.Info.Index] != null)) // 情報初期化済み
                        {
                            // Once the port exists, IsAuto picks Connect or Stop.
                            if (node.Info.IsAuto) // 自動起動
                                imageKeyString = "SerialPort.Connect"; // 接続
                            else
                                imageKeyString = "SerialPort.Stop"; // 停止
                        }
                        else
                            imageKeyString = "SerialPort.Disconnect"; // 切断
                    }
                    // Ends the SerialPort case.
                    break;
                // For TCP, the index is checked against the ParserInfo's TCP client threads.
                case FVIL.Imaging.CommunicationType.Tcp: // TCP/IP 接続
                    {
                        // The ParserInfo is viewed through IAuxTcpClient to reach its Threads
                        // array.
                        IAuxTcpClient aux = ParserInfo;
                        // An index out of range or a null thread gives "Net.Disconnect". Example:
                        // Index -1 fails the first test.
                        if ((node.Info.Index >= 0) && (node.Info.Index < aux.Threads.Length) &&
                            (aux.Threads[node.Info.Index] != null)) // スレッド初期化済み
                        {
                            // With a thread present, IsAuto picks Connect or Stop.
                            if (node.Info.IsAuto) // 自動起動
                                imageKeyString = "Net.Connect"; // 接続
                            else
                                imageKeyString = "Net.Stop"; // 停止
                        }
                        else
                            imageKeyString = "Net.Disconnect"; // 切断
                    }
                    // Ends the Tcp case.
                    break;
                // For UDP, the index is checked against the UDP client threads.
                case FVIL.Imaging.CommunicationType.Udp: // UDP/IP 接続
                    {
                        // The ParserInfo is viewed through IAuxUdpClient to reach its Threads
                        // array.
                        IAuxUdpClient aux = ParserInfo;
                        // Uses the same bounds and null test as the TCP case, against the UDP
                        // threads.
                        if ((node.Info.Index >= 0) && (node.Info.Index < aux.Threads.Length) &&
                            (aux.Threads[node.Info.Index] != null)) // スレッド初期化済み
                        {
                            // With a thread present, IsAuto picks Connect or Stop.
                            if (node.Info.IsAuto) // 自動起動
                                imageKeyString = "Net.Connect"; // 接続
                            else
                                imageKeyString = "Net.Stop"; // 停止
                        }
                        else
                            imageKeyString = "Net.Disconnect"; // 切断
                    }
                    // Ends the Udp case.
                    break;
            }
			
			// As in the other icon updates, the keys are written only when they differ.
			if ((node.ImageKey !=  imageKeyString) ||
				(node.SelectedImageKey != imageKeyString))
			{
				// Both keys take the chosen value.
				node.ImageKey =  imageKeyString;
				// Kept equal to ImageKey.
				node.SelectedImageKey =  imageKeyString;
			}
		}

        /// <summary>
        /// "カメラパラメータ"メニューを開く時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">メニュイベントパラメータ</param>
        private void CameraParamMenu_Opened(object sender, EventArgs e)
		{
			// Both items stay enabled; the Click handlers decide from the selection what to do.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["CameraParam"]);
			// Null unless a CameraParam child is selected.
			DeviceNodeCameraParam node = treeDevice.SelectedNode as DeviceNodeCameraParam;
			// Open is enabled unconditionally.
			toolCameraParamOpen.Enabled = true;
			// Close is enabled unconditionally.
			toolCameraParamClose.Enabled = true;
		}

        /// <summary>
        /// ツールバーボタン"追加(&O)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
        private void toolCameraParamOpen_Click(object sender, EventArgs e)
		{
			// On the category a new parameter set is created. On any other selection, the selected
			// CameraParam node's property dialog opens, if there is such a node.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["CameraParam"]);
			if (parentFlag)
			{
				// 作成ダイアログ
				FVIL.Imaging.CameraParam info = new FVIL.Imaging.CameraParam();
				// The dialog is created by the new CameraParam, with null passed in, and it edits
				// that instance.
				Form dlg = info.CreateSelectDialog(null);
				// Manual start position is needed for the Location set on the next line to take
				// effect.
				dlg.StartPosition = FormStartPosition.Manual;
				// Placed at the point ScreenTool.GetNeighborPosition returns for the dialog's
				// size.
				dlg.Location = ScreenTool.GetNeighborPosition(dlg.Width, dlg.Height);
				// On Cancel the new info is dropped and Params is left unchanged.
				if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) 
				{
					// Params is extended before the node is built, so a failure after that line
					// leaves the new entry in Params without a tree node.
					try
					{
						// 情報追加
                        IAuxCamera aux = this.ParserInfo;
                        // Appends info to the current Params and writes the result back as an
                        // array, through the IAuxCamera view of the ParserInfo.
                        aux.Params = ArrayTool.Add(aux.Params, info).ToArray();

                        // ノード登録
                        DeviceNodeCameraParam node = new DeviceNodeCameraParam(info);
                        // The node is set up before it is added to the tree.
                        node.Setup();
						// Added under "CameraParam".
						treeDevice.Nodes["CameraParam"].Nodes.Add(node);
						// Expanded so the new entry shows.
						treeDevice.Nodes["CameraParam"].Expand();
					}
					catch (Exception ex)
					{
						// Errors are reported in a message box.
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
            else
            {
                // 編集ダイアログ
                DeviceNodeCameraParam node = (treeDevice.SelectedNode as DeviceNodeCameraParam);
                // A null node, such as when nothing is selected, is ignored.
                if (node != null)
                    node.OpenPropertyDialog(this);
            }
        }

        /// <summary>
        /// ツールバーボタン"削除(&C)"クリック時の処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">既定イベントパラメータ</param>
		private void toolCameraParamClose_Click(object sender, EventArgs e)
		{
			// The category disconnects every CameraParam child, and a child disconnects only
			// itself.
			bool parentFlag = object.ReferenceEquals(treeDevice.SelectedNode, treeDevice.Nodes["CameraParam"]);
			if (parentFlag) 
			{
				// 削除ノードリスト
				List<DeviceNodeCameraParam> delNodeList = new List<DeviceNodeCameraParam>();

				// "CameraParam"直下ノード
				foreach (TreeNode node in treeDevice.Nodes["CameraParam"].Nodes) 
				{
					// Only DeviceNodeCameraParam children are gathered.
					if (node is DeviceNodeCameraParam)
						delNodeList.Add((DeviceNodeCameraParam)node);
				}

				// 全ノードリリース
				foreach (DeviceNodeCameraParam node in delNodeList)
					node.Disconnect(this.ParserInfo);

				// Clears the local list, not the tree.
				delNodeList.Clear(); // List<> 要素クリア
			} 
			else if (treeDevice.SelectedNode is DeviceNodeCameraParam) 
			{
				// The is-check above guarantees a non-null node.
				DeviceNodeCameraParam node = (treeDevice.SelectedNode as DeviceNodeCameraParam);
                // The ParserInfo is passed so the node can drop its entry there.
                if (node != null)
                    node.Disconnect(this.ParserInfo);
			}
		}
	}
}
