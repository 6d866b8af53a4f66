namespace FVIL.Parser
{
    partial class ParserInfoForm
    {
        /// <summary>
        /// 必要なデザイナ変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップ
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParserInfoForm));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Grabber");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Dio");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("SerialPort");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("TcpServer");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("TcpClient");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("UDP");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("CameraParam");
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.toolFileOpen = new System.Windows.Forms.ToolStripButton();
            this.toolFileSave = new System.Windows.Forms.ToolStripButton();
            this.statusbar = new System.Windows.Forms.StatusStrip();
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.tabParserInfo = new System.Windows.Forms.TabControl();
            this.TabPageTree = new System.Windows.Forms.TabPage();
            this.treeDevice = new System.Windows.Forms.TreeView();
            this.TabPageGrid = new System.Windows.Forms.TabPage();
            this.propertyParserInfo = new System.Windows.Forms.PropertyGrid();
            this.propertyDevice = new System.Windows.Forms.PropertyGrid();
            this.SerialPortMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolSerialPortOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSerialPortClose = new System.Windows.Forms.ToolStripMenuItem();
            this.GrabberMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCameraOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCameraClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCameraFocusing = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCameraProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.NetworkMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuNetworkOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNetworkClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.menuNetworkProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.DioMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDioOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDioClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDioMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDioProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.timerUpdateUI = new System.Windows.Forms.Timer(this.components);
            this.CameraParamMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolCameraParamOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCameraParamClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbar.SuspendLayout();
            this.tabParserInfo.SuspendLayout();
            this.TabPageTree.SuspendLayout();
            this.TabPageGrid.SuspendLayout();
            this.SerialPortMenu.SuspendLayout();
            this.GrabberMenu.SuspendLayout();
            this.NetworkMenu.SuspendLayout();
            this.DioMenu.SuspendLayout();
            this.CameraParamMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolFileOpen,
            this.toolFileSave});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolbar.Size = new System.Drawing.Size(384, 35);
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "toolbar";
            // 
            // toolFileOpen
            // 
            this.toolFileOpen.AutoSize = false;
            this.toolFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolFileOpen.Image")));
            this.toolFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFileOpen.Name = "toolFileOpen";
            this.toolFileOpen.Size = new System.Drawing.Size(32, 32);
            this.toolFileOpen.Text = "Open";
            this.toolFileOpen.Click += new System.EventHandler(this.toolFileOpen_Click);
            // 
            // toolFileSave
            // 
            this.toolFileSave.AutoSize = false;
            this.toolFileSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolFileSave.Image = ((System.Drawing.Image)(resources.GetObject("toolFileSave.Image")));
            this.toolFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFileSave.Name = "toolFileSave";
            this.toolFileSave.Size = new System.Drawing.Size(32, 32);
            this.toolFileSave.Text = "Save";
            this.toolFileSave.Click += new System.EventHandler(this.toolFileSave_Click);
            // 
            // statusbar
            // 
            this.statusbar.Location = new System.Drawing.Point(0, 420);
            this.statusbar.Name = "statusbar";
            this.statusbar.Size = new System.Drawing.Size(384, 22);
            this.statusbar.TabIndex = 1;
            this.statusbar.Text = "statusbar";
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "Folder");
            this.imageList16.Images.SetKeyName(1, "TreeView");
            this.imageList16.Images.SetKeyName(2, "PropertyGrid");
            this.imageList16.Images.SetKeyName(3, "Grab.Start");
            this.imageList16.Images.SetKeyName(4, "Grab.Oneshot");
            this.imageList16.Images.SetKeyName(5, "Grab.Pause");
            this.imageList16.Images.SetKeyName(6, "Grab.Stop");
            this.imageList16.Images.SetKeyName(7, "Grabber.Connect");
            this.imageList16.Images.SetKeyName(8, "Grabber.Pause");
            this.imageList16.Images.SetKeyName(9, "Grabber.Stop");
            this.imageList16.Images.SetKeyName(10, "Grabber.Disconnect");
            this.imageList16.Images.SetKeyName(11, "Dio.Connect");
            this.imageList16.Images.SetKeyName(12, "Dio.Stop");
            this.imageList16.Images.SetKeyName(13, "Dio.Disconnect");
            this.imageList16.Images.SetKeyName(14, "DioMonitor.Connect");
            this.imageList16.Images.SetKeyName(15, "DioMonitor.Disconnect");
            this.imageList16.Images.SetKeyName(16, "SerialPort.Connect");
            this.imageList16.Images.SetKeyName(17, "SerialPort.Stop");
            this.imageList16.Images.SetKeyName(18, "SerialPort.Disconnect");
            this.imageList16.Images.SetKeyName(19, "Net.Connect");
            this.imageList16.Images.SetKeyName(20, "Net.Stop");
            this.imageList16.Images.SetKeyName(21, "Net.Disconnect");
            this.imageList16.Images.SetKeyName(22, "Message.Connect");
            this.imageList16.Images.SetKeyName(23, "Message.Stop");
            this.imageList16.Images.SetKeyName(24, "Message.Disconnect");
            this.imageList16.Images.SetKeyName(25, "Service.Connect");
            this.imageList16.Images.SetKeyName(26, "Service.Pause");
            this.imageList16.Images.SetKeyName(27, "Service.Stop");
            this.imageList16.Images.SetKeyName(28, "Service.Disconnect");
            // 
            // tabParserInfo
            // 
            this.tabParserInfo.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabParserInfo.Controls.Add(this.TabPageTree);
            this.tabParserInfo.Controls.Add(this.TabPageGrid);
            this.tabParserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabParserInfo.ImageList = this.imageList16;
            this.tabParserInfo.ItemSize = new System.Drawing.Size(96, 24);
            this.tabParserInfo.Location = new System.Drawing.Point(0, 35);
            this.tabParserInfo.Name = "tabParserInfo";
            this.tabParserInfo.SelectedIndex = 0;
            this.tabParserInfo.Size = new System.Drawing.Size(384, 385);
            this.tabParserInfo.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabParserInfo.TabIndex = 2;
            // 
            // TabPageTree
            // 
            this.TabPageTree.Controls.Add(this.treeDevice);
            this.TabPageTree.ImageKey = "TreeView";
            this.TabPageTree.Location = new System.Drawing.Point(4, 28);
            this.TabPageTree.Name = "TabPageTree";
            this.TabPageTree.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageTree.Size = new System.Drawing.Size(376, 353);
            this.TabPageTree.TabIndex = 0;
            this.TabPageTree.Text = "Tree";
            this.TabPageTree.UseVisualStyleBackColor = true;
            // 
            // treeDevice
            // 
            this.treeDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeDevice.ImageIndex = 0;
            this.treeDevice.ImageList = this.imageList16;
            this.treeDevice.Location = new System.Drawing.Point(3, 3);
            this.treeDevice.Name = "treeDevice";
            treeNode1.Name = "Grabber";
            treeNode1.Text = "Grabber";
            treeNode2.Name = "Dio";
            treeNode2.Text = "Dio";
            treeNode3.Name = "SerialPort";
            treeNode3.Text = "SerialPort";
            treeNode4.Name = "TcpServer";
            treeNode4.Text = "TcpServer";
            treeNode5.Name = "TcpClient";
            treeNode5.Text = "TcpClient";
            treeNode6.Name = "UdpClient";
            treeNode6.Text = "UDP";
            treeNode7.Name = "CameraParam";
            treeNode7.Text = "CameraParam";
            this.treeDevice.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7});
            this.treeDevice.SelectedImageIndex = 0;
            this.treeDevice.Size = new System.Drawing.Size(370, 347);
            this.treeDevice.TabIndex = 0;
            this.treeDevice.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeDevice_NodeMouseDoubleClick);
            this.treeDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeDevice_MouseDown);
            // 
            // TabPageGrid
            // 
            this.TabPageGrid.Controls.Add(this.propertyParserInfo);
            this.TabPageGrid.Controls.Add(this.propertyDevice);
            this.TabPageGrid.ImageKey = "PropertyGrid";
            this.TabPageGrid.Location = new System.Drawing.Point(4, 28);
            this.TabPageGrid.Name = "TabPageGrid";
            this.TabPageGrid.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageGrid.Size = new System.Drawing.Size(376, 353);
            this.TabPageGrid.TabIndex = 1;
            this.TabPageGrid.Text = "Grid";
            this.TabPageGrid.UseVisualStyleBackColor = true;
            // 
            // propertyParserInfo
            // 
            this.propertyParserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyParserInfo.Location = new System.Drawing.Point(3, 3);
            this.propertyParserInfo.Name = "propertyParserInfo";
            this.propertyParserInfo.Size = new System.Drawing.Size(370, 347);
            this.propertyParserInfo.TabIndex = 0;
            // 
            // propertyDevice
            // 
            this.propertyDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyDevice.Location = new System.Drawing.Point(3, 3);
            this.propertyDevice.Name = "propertyDevice";
            this.propertyDevice.Size = new System.Drawing.Size(370, 347);
            this.propertyDevice.TabIndex = 4;
            // 
            // SerialPortMenu
            // 
            this.SerialPortMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSerialPortOpen,
            this.toolSerialPortClose});
            this.SerialPortMenu.Name = "DioMenu";
            this.SerialPortMenu.Size = new System.Drawing.Size(130, 48);
            this.SerialPortMenu.Opened += new System.EventHandler(this.SerialPortMenu_Opened);
            // 
            // toolSerialPortOpen
            // 
            this.toolSerialPortOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolSerialPortOpen.Image")));
            this.toolSerialPortOpen.Name = "toolSerialPortOpen";
            this.toolSerialPortOpen.Size = new System.Drawing.Size(129, 22);
            this.toolSerialPortOpen.Text = "Open (&O)";
            this.toolSerialPortOpen.Click += new System.EventHandler(this.toolSerialPortOpen_Click);
            // 
            // toolSerialPortClose
            // 
            this.toolSerialPortClose.Image = ((System.Drawing.Image)(resources.GetObject("toolSerialPortClose.Image")));
            this.toolSerialPortClose.Name = "toolSerialPortClose";
            this.toolSerialPortClose.Size = new System.Drawing.Size(129, 22);
            this.toolSerialPortClose.Text = "Close (&C)";
            this.toolSerialPortClose.Click += new System.EventHandler(this.toolSerialPortClose_Click);
            // 
            // GrabberMenu
            // 
            this.GrabberMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCameraOpen,
            this.menuCameraClose,
            this.toolStripSeparator26,
            this.menuCameraFocusing,
            this.toolStripSeparator24,
            this.menuCameraProperty});
            this.GrabberMenu.Name = "GrabberMenu";
            this.GrabberMenu.Size = new System.Drawing.Size(148, 104);
            this.GrabberMenu.Opened += new System.EventHandler(this.GrabberMenu_Opened);
            // 
            // menuCameraOpen
            // 
            this.menuCameraOpen.Image = ((System.Drawing.Image)(resources.GetObject("menuCameraOpen.Image")));
            this.menuCameraOpen.Name = "menuCameraOpen";
            this.menuCameraOpen.Size = new System.Drawing.Size(147, 22);
            this.menuCameraOpen.Text = "Open (&O)";
            this.menuCameraOpen.Click += new System.EventHandler(this.menuGrabberOpen_Click);
            // 
            // menuCameraClose
            // 
            this.menuCameraClose.Image = ((System.Drawing.Image)(resources.GetObject("menuCameraClose.Image")));
            this.menuCameraClose.Name = "menuCameraClose";
            this.menuCameraClose.Size = new System.Drawing.Size(147, 22);
            this.menuCameraClose.Text = "Close (&C)";
            this.menuCameraClose.Click += new System.EventHandler(this.menuGrabberClose_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(144, 6);
            // 
            // menuCameraFocusing
            // 
            this.menuCameraFocusing.Image = ((System.Drawing.Image)(resources.GetObject("menuCameraFocusing.Image")));
            this.menuCameraFocusing.Name = "menuCameraFocusing";
            this.menuCameraFocusing.Size = new System.Drawing.Size(147, 22);
            this.menuCameraFocusing.Text = "Focusing (&F)";
            this.menuCameraFocusing.Click += new System.EventHandler(this.menuGrabberFocusing_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(144, 6);
            // 
            // menuCameraProperty
            // 
            this.menuCameraProperty.Image = ((System.Drawing.Image)(resources.GetObject("menuCameraProperty.Image")));
            this.menuCameraProperty.Name = "menuCameraProperty";
            this.menuCameraProperty.Size = new System.Drawing.Size(147, 22);
            this.menuCameraProperty.Text = "Property (&I)";
            this.menuCameraProperty.Click += new System.EventHandler(this.menuGrabberProperty_Click);
            // 
            // NetworkMenu
            // 
            this.NetworkMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNetworkOpen,
            this.menuNetworkClose,
            this.toolStripSeparator41,
            this.menuNetworkProperty});
            this.NetworkMenu.Name = "DioMenu";
            this.NetworkMenu.Size = new System.Drawing.Size(146, 76);
            this.NetworkMenu.Opened += new System.EventHandler(this.NetworkMenu_Opened);
            // 
            // menuNetworkOpen
            // 
            this.menuNetworkOpen.Image = ((System.Drawing.Image)(resources.GetObject("menuNetworkOpen.Image")));
            this.menuNetworkOpen.Name = "menuNetworkOpen";
            this.menuNetworkOpen.Size = new System.Drawing.Size(145, 22);
            this.menuNetworkOpen.Text = "Open (&O)";
            this.menuNetworkOpen.Click += new System.EventHandler(this.menuNetworkOpen_Click);
            // 
            // menuNetworkClose
            // 
            this.menuNetworkClose.Image = ((System.Drawing.Image)(resources.GetObject("menuNetworkClose.Image")));
            this.menuNetworkClose.Name = "menuNetworkClose";
            this.menuNetworkClose.Size = new System.Drawing.Size(145, 22);
            this.menuNetworkClose.Text = "Close (&C)";
            this.menuNetworkClose.Click += new System.EventHandler(this.menuNetworkClose_Click);
            // 
            // toolStripSeparator41
            // 
            this.toolStripSeparator41.Name = "toolStripSeparator41";
            this.toolStripSeparator41.Size = new System.Drawing.Size(142, 6);
            // 
            // menuNetworkProperty
            // 
            this.menuNetworkProperty.Image = ((System.Drawing.Image)(resources.GetObject("menuNetworkProperty.Image")));
            this.menuNetworkProperty.Name = "menuNetworkProperty";
            this.menuNetworkProperty.Size = new System.Drawing.Size(145, 22);
            this.menuNetworkProperty.Text = "Property (&I)";
            this.menuNetworkProperty.Click += new System.EventHandler(this.menuNetworkSetting_Click);
            // 
            // DioMenu
            // 
            this.DioMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDioOpen,
            this.menuDioClose,
            this.toolStripSeparator13,
            this.menuDioMonitor,
            this.toolStripSeparator22,
            this.menuDioProperty});
            this.DioMenu.Name = "DioMenu";
            this.DioMenu.Size = new System.Drawing.Size(146, 104);
            this.DioMenu.Opened += new System.EventHandler(this.DioMenu_Opened);
            // 
            // menuDioOpen
            // 
            this.menuDioOpen.Image = ((System.Drawing.Image)(resources.GetObject("menuDioOpen.Image")));
            this.menuDioOpen.Name = "menuDioOpen";
            this.menuDioOpen.Size = new System.Drawing.Size(145, 22);
            this.menuDioOpen.Text = "Open (&O)";
            this.menuDioOpen.Click += new System.EventHandler(this.menuDioOpen_Click);
            // 
            // menuDioClose
            // 
            this.menuDioClose.Image = ((System.Drawing.Image)(resources.GetObject("menuDioClose.Image")));
            this.menuDioClose.Name = "menuDioClose";
            this.menuDioClose.Size = new System.Drawing.Size(145, 22);
            this.menuDioClose.Text = "Close (&C)";
            this.menuDioClose.Click += new System.EventHandler(this.menuDioClose_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(142, 6);
            // 
            // menuDioMonitor
            // 
            this.menuDioMonitor.Image = ((System.Drawing.Image)(resources.GetObject("menuDioMonitor.Image")));
            this.menuDioMonitor.Name = "menuDioMonitor";
            this.menuDioMonitor.Size = new System.Drawing.Size(145, 22);
            this.menuDioMonitor.Text = "Monitor (&M)";
            this.menuDioMonitor.Click += new System.EventHandler(this.menuDioTestDialog_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(142, 6);
            // 
            // menuDioProperty
            // 
            this.menuDioProperty.Image = ((System.Drawing.Image)(resources.GetObject("menuDioProperty.Image")));
            this.menuDioProperty.Name = "menuDioProperty";
            this.menuDioProperty.Size = new System.Drawing.Size(145, 22);
            this.menuDioProperty.Text = "Property (&I)";
            this.menuDioProperty.Click += new System.EventHandler(this.menuDioPropertyDialog_Click);
            // 
            // timerUpdateUI
            // 
            this.timerUpdateUI.Interval = 1;
            this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
            // 
            // CameraParamMenu
            // 
            this.CameraParamMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolCameraParamOpen,
            this.toolCameraParamClose});
            this.CameraParamMenu.Name = "CameraParamMenu";
            this.CameraParamMenu.Size = new System.Drawing.Size(130, 48);
            this.CameraParamMenu.Opened += new System.EventHandler(this.CameraParamMenu_Opened);
            // 
            // toolCameraParamOpen
            // 
            this.toolCameraParamOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolCameraParamOpen.Image")));
            this.toolCameraParamOpen.Name = "toolCameraParamOpen";
            this.toolCameraParamOpen.Size = new System.Drawing.Size(129, 22);
            this.toolCameraParamOpen.Text = "Open (&O)";
            this.toolCameraParamOpen.Click += new System.EventHandler(this.toolCameraParamOpen_Click);
            // 
            // toolCameraParamClose
            // 
            this.toolCameraParamClose.Image = ((System.Drawing.Image)(resources.GetObject("toolCameraParamClose.Image")));
            this.toolCameraParamClose.Name = "toolCameraParamClose";
            this.toolCameraParamClose.Size = new System.Drawing.Size(129, 22);
            this.toolCameraParamClose.Text = "Close (&C)";
            this.toolCameraParamClose.Click += new System.EventHandler(this.toolCameraParamClose_Click);
            // 
            // ParserInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 442);
            this.Controls.Add(this.tabParserInfo);
            this.Controls.Add(this.statusbar);
            this.Controls.Add(this.toolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParserInfoForm";
            this.Text = "ParserInfo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParserInfoForm_FormClosing);
            this.Load += new System.EventHandler(this.ParserInfoForm_Load);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.tabParserInfo.ResumeLayout(false);
            this.TabPageTree.ResumeLayout(false);
            this.TabPageGrid.ResumeLayout(false);
            this.SerialPortMenu.ResumeLayout(false);
            this.GrabberMenu.ResumeLayout(false);
            this.NetworkMenu.ResumeLayout(false);
            this.DioMenu.ResumeLayout(false);
            this.CameraParamMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolbar;
        private System.Windows.Forms.StatusStrip statusbar;
        private System.Windows.Forms.ImageList imageList16;
        private System.Windows.Forms.TabControl tabParserInfo;
        private System.Windows.Forms.TabPage TabPageTree;
        private System.Windows.Forms.TabPage TabPageGrid;
        private System.Windows.Forms.PropertyGrid propertyDevice;
        private System.Windows.Forms.ContextMenuStrip SerialPortMenu;
        private System.Windows.Forms.ToolStripMenuItem toolSerialPortOpen;
        private System.Windows.Forms.ToolStripMenuItem toolSerialPortClose;
        private System.Windows.Forms.ContextMenuStrip GrabberMenu;
        private System.Windows.Forms.ToolStripMenuItem menuCameraOpen;
        private System.Windows.Forms.ToolStripMenuItem menuCameraClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripMenuItem menuCameraFocusing;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem menuCameraProperty;
        private System.Windows.Forms.ContextMenuStrip NetworkMenu;
        private System.Windows.Forms.ToolStripMenuItem menuNetworkOpen;
        private System.Windows.Forms.ToolStripMenuItem menuNetworkClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator41;
        private System.Windows.Forms.ToolStripMenuItem menuNetworkProperty;
        private System.Windows.Forms.ContextMenuStrip DioMenu;
        private System.Windows.Forms.ToolStripMenuItem menuDioOpen;
        private System.Windows.Forms.ToolStripMenuItem menuDioClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem menuDioMonitor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem menuDioProperty;
        private System.Windows.Forms.TreeView treeDevice;
        private System.Windows.Forms.PropertyGrid propertyParserInfo;
        private System.Windows.Forms.Timer timerUpdateUI;
        private System.Windows.Forms.ContextMenuStrip CameraParamMenu;
        private System.Windows.Forms.ToolStripMenuItem toolCameraParamOpen;
        private System.Windows.Forms.ToolStripMenuItem toolCameraParamClose;
        private System.Windows.Forms.ToolStripButton toolFileOpen;
        private System.Windows.Forms.ToolStripButton toolFileSave;
    }
}
