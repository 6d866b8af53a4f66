namespace FVIL.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>   Pattern modify form.  </summary>
    public partial class PatternModifyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxStyle;
        /// <summary>
        /// DropDownList limits Text to the listed sizes, or to empty when nothing is selected.
        /// OnSelectPenSize parses this text, and OnLoad picks index 4, which is "11".
        /// </summary>
        private System.Windows.Forms.ComboBox comboModeWidth;
        /// <summary>
        /// The three mode radios are wired to Click, not CheckedChanged, so setting Checked from
        /// code does not run OnModeChange.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonModeEraser;
        private System.Windows.Forms.RadioButton radioButtonModePen;
        private System.Windows.Forms.RadioButton radioButtonModeNormal;
        private System.Windows.Forms.GroupBox groupBoxGuide;
        private System.Windows.Forms.CheckBox checkBoxViewGrid;
        private System.Windows.Forms.GroupBox groupBoxMag;
        /// <summary>
        /// The range is 0.01 to 32 with two decimals, and it starts at 1.00. ImageView_Paint clamps
        /// the view's magnification to these bounds.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownMag;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.CheckBox checkBoxViewAscope;
        private System.Windows.Forms.GroupBox groupBoxMaskBit;
        /// <summary>
        /// The mask-bit radios are wired to CheckedChanged, so the handler also runs when Checked
        /// is set from code.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonMaskBitAll;
        private System.Windows.Forms.RadioButton radioButtonMaskBitEssential;
        private System.Windows.Forms.RadioButton radioButtonMaskBitMask;
        private System.Windows.Forms.TabControl ToolTab;
        private System.Windows.Forms.TabPage tabPageBasic;
        private System.Windows.Forms.TabPage tabPageDetail;
        private System.Windows.Forms.PropertyGrid propertyOverlay;
        private System.Windows.Forms.ImageList imageList16;
        private System.Windows.Forms.Button buttonViewReduce;
        private System.Windows.Forms.Button buttonViewExpand;
        private System.Windows.Forms.Button buttonViewActual;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.ComboBox comboModeHeight;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkUserOverlayForDraw;
        private System.Windows.Forms.CheckBox checkUserOverlayForGuide;
        private System.Windows.Forms.TabPage tabPageUser;
        private System.Windows.Forms.PropertyGrid propertyUserOverlayForGuide;
        private System.Windows.Forms.TabControl tabUserOverlay;
        private System.Windows.Forms.TabPage tabPageUserOverlayForGuide;
        private System.Windows.Forms.TabPage tabPageUserOverlayForDraw;
        private System.Windows.Forms.PropertyGrid propertyUserOverlayForDraw;
        /// <summary>
        /// Panel2 is left empty here. InitializePost docks the image view into it.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitter;

        /// <summary>   Releases the unmanaged resources used by the Form and optionally releases the managed resources. </summary>
        /// <param name="disposing">    true to release both managed and unmanaged resources; false to
        ///                             release only unmanaged resources.   </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Only imageList16 is created with this container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>   Initializes the component.  </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatternModifyForm));
            this.groupBoxStyle = new System.Windows.Forms.GroupBox();
            this.labelX = new System.Windows.Forms.Label();
            this.comboModeHeight = new System.Windows.Forms.ComboBox();
            this.comboModeWidth = new System.Windows.Forms.ComboBox();
            this.radioButtonModeEraser = new System.Windows.Forms.RadioButton();
            this.radioButtonModePen = new System.Windows.Forms.RadioButton();
            this.radioButtonModeNormal = new System.Windows.Forms.RadioButton();
            this.groupBoxGuide = new System.Windows.Forms.GroupBox();
            this.checkBoxViewAscope = new System.Windows.Forms.CheckBox();
            this.checkBoxViewGrid = new System.Windows.Forms.CheckBox();
            this.groupBoxMag = new System.Windows.Forms.GroupBox();
            this.buttonViewReduce = new System.Windows.Forms.Button();
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.buttonViewExpand = new System.Windows.Forms.Button();
            this.buttonViewActual = new System.Windows.Forms.Button();
            this.numericUpDownMag = new System.Windows.Forms.NumericUpDown();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.groupBoxMaskBit = new System.Windows.Forms.GroupBox();
            this.radioButtonMaskBitAll = new System.Windows.Forms.RadioButton();
            this.radioButtonMaskBitEssential = new System.Windows.Forms.RadioButton();
            this.radioButtonMaskBitMask = new System.Windows.Forms.RadioButton();
            this.ToolTab = new System.Windows.Forms.TabControl();
            this.tabPageBasic = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkUserOverlayForDraw = new System.Windows.Forms.CheckBox();
            this.checkUserOverlayForGuide = new System.Windows.Forms.CheckBox();
            this.tabPageDetail = new System.Windows.Forms.TabPage();
            this.propertyOverlay = new System.Windows.Forms.PropertyGrid();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.tabUserOverlay = new System.Windows.Forms.TabControl();
            this.tabPageUserOverlayForGuide = new System.Windows.Forms.TabPage();
            this.propertyUserOverlayForGuide = new System.Windows.Forms.PropertyGrid();
            this.tabPageUserOverlayForDraw = new System.Windows.Forms.TabPage();
            this.propertyUserOverlayForDraw = new System.Windows.Forms.PropertyGrid();
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.groupBoxStyle.SuspendLayout();
            this.groupBoxGuide.SuspendLayout();
            this.groupBoxMag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMag)).BeginInit();
            this.groupBoxMaskBit.SuspendLayout();
            this.ToolTab.SuspendLayout();
            this.tabPageBasic.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageDetail.SuspendLayout();
            this.tabPageUser.SuspendLayout();
            this.tabUserOverlay.SuspendLayout();
            this.tabPageUserOverlayForGuide.SuspendLayout();
            this.tabPageUserOverlayForDraw.SuspendLayout();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxStyle
            // 
            this.groupBoxStyle.Controls.Add(this.labelX);
            this.groupBoxStyle.Controls.Add(this.comboModeHeight);
            this.groupBoxStyle.Controls.Add(this.comboModeWidth);
            this.groupBoxStyle.Controls.Add(this.radioButtonModeEraser);
            this.groupBoxStyle.Controls.Add(this.radioButtonModePen);
            this.groupBoxStyle.Controls.Add(this.radioButtonModeNormal);
            this.groupBoxStyle.Location = new System.Drawing.Point(6, 82);
            this.groupBoxStyle.Name = "groupBoxStyle";
            this.groupBoxStyle.Size = new System.Drawing.Size(213, 131);
            this.groupBoxStyle.TabIndex = 5;
            this.groupBoxStyle.TabStop = false;
            this.groupBoxStyle.Text = "Pen style";
            // 
            // labelX
            // 
            this.labelX.Location = new System.Drawing.Point(69, 93);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(22, 20);
            this.labelX.TabIndex = 5;
            this.labelX.Text = "x";
            this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboModeHeight
            // 
            this.comboModeHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboModeHeight.FormattingEnabled = true;
            this.comboModeHeight.Items.AddRange(new object[] {
            "1",
            "3",
            "5",
            "7",
            "11",
            "21",
            "41"});
            this.comboModeHeight.Location = new System.Drawing.Point(93, 93);
            this.comboModeHeight.Name = "comboModeHeight";
            this.comboModeHeight.Size = new System.Drawing.Size(58, 20);
            this.comboModeHeight.TabIndex = 6;
            this.comboModeHeight.SelectedIndexChanged += new System.EventHandler(this.OnSelectPenSize);
            // 
            // comboModeWidth
            // 
            this.comboModeWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboModeWidth.FormattingEnabled = true;
            this.comboModeWidth.Items.AddRange(new object[] {
            "1",
            "3",
            "5",
            "7",
            "11",
            "21",
            "41"});
            this.comboModeWidth.Location = new System.Drawing.Point(9, 93);
            this.comboModeWidth.Name = "comboModeWidth";
            this.comboModeWidth.Size = new System.Drawing.Size(58, 20);
            this.comboModeWidth.TabIndex = 4;
            this.comboModeWidth.SelectedIndexChanged += new System.EventHandler(this.OnSelectPenSize);
            // 
            // radioButtonModeEraser
            // 
            this.radioButtonModeEraser.AutoSize = true;
            this.radioButtonModeEraser.Location = new System.Drawing.Point(11, 69);
            this.radioButtonModeEraser.Name = "radioButtonModeEraser";
            this.radioButtonModeEraser.Size = new System.Drawing.Size(56, 16);
            this.radioButtonModeEraser.TabIndex = 3;
            this.radioButtonModeEraser.TabStop = true;
            this.radioButtonModeEraser.Text = "Eraser";
            this.radioButtonModeEraser.UseVisualStyleBackColor = true;
            this.radioButtonModeEraser.Click += new System.EventHandler(this.OnModeChange);
            // 
            // radioButtonModePen
            // 
            this.radioButtonModePen.AutoSize = true;
            this.radioButtonModePen.Location = new System.Drawing.Point(11, 45);
            this.radioButtonModePen.Name = "radioButtonModePen";
            this.radioButtonModePen.Size = new System.Drawing.Size(42, 16);
            this.radioButtonModePen.TabIndex = 2;
            this.radioButtonModePen.TabStop = true;
            this.radioButtonModePen.Text = "Pen";
            this.radioButtonModePen.UseVisualStyleBackColor = true;
            this.radioButtonModePen.Click += new System.EventHandler(this.OnModeChange);
            // 
            // radioButtonModeNormal
            // 
            this.radioButtonModeNormal.AutoSize = true;
            this.radioButtonModeNormal.Location = new System.Drawing.Point(11, 23);
            this.radioButtonModeNormal.Name = "radioButtonModeNormal";
            this.radioButtonModeNormal.Size = new System.Drawing.Size(59, 16);
            this.radioButtonModeNormal.TabIndex = 0;
            this.radioButtonModeNormal.TabStop = true;
            this.radioButtonModeNormal.Text = "Normal";
            this.radioButtonModeNormal.UseVisualStyleBackColor = true;
            this.radioButtonModeNormal.Click += new System.EventHandler(this.OnModeChange);
            // 
            // groupBoxGuide
            // 
            this.groupBoxGuide.Controls.Add(this.checkBoxViewAscope);
            this.groupBoxGuide.Controls.Add(this.checkBoxViewGrid);
            this.groupBoxGuide.Location = new System.Drawing.Point(6, 6);
            this.groupBoxGuide.Name = "groupBoxGuide";
            this.groupBoxGuide.Size = new System.Drawing.Size(102, 70);
            this.groupBoxGuide.TabIndex = 3;
            this.groupBoxGuide.TabStop = false;
            this.groupBoxGuide.Text = "Guide";
            // 
            // checkBoxViewAscope
            // 
            this.checkBoxViewAscope.AutoSize = true;
            this.checkBoxViewAscope.Location = new System.Drawing.Point(11, 43);
            this.checkBoxViewAscope.Name = "checkBoxViewAscope";
            this.checkBoxViewAscope.Size = new System.Drawing.Size(62, 16);
            this.checkBoxViewAscope.TabIndex = 1;
            this.checkBoxViewAscope.Text = "Ascope";
            this.checkBoxViewAscope.UseVisualStyleBackColor = true;
            this.checkBoxViewAscope.Click += new System.EventHandler(this.checkBoxViewAscope_Click);
            // 
            // checkBoxViewGrid
            // 
            this.checkBoxViewGrid.AutoSize = true;
            this.checkBoxViewGrid.Location = new System.Drawing.Point(11, 19);
            this.checkBoxViewGrid.Name = "checkBoxViewGrid";
            this.checkBoxViewGrid.Size = new System.Drawing.Size(45, 16);
            this.checkBoxViewGrid.TabIndex = 0;
            this.checkBoxViewGrid.Text = "Grid";
            this.checkBoxViewGrid.UseVisualStyleBackColor = true;
            this.checkBoxViewGrid.Click += new System.EventHandler(this.checkBoxViewGrid_Click);
            // 
            // groupBoxMag
            // 
            this.groupBoxMag.Controls.Add(this.buttonViewReduce);
            this.groupBoxMag.Controls.Add(this.buttonViewExpand);
            this.groupBoxMag.Controls.Add(this.buttonViewActual);
            this.groupBoxMag.Controls.Add(this.numericUpDownMag);
            this.groupBoxMag.Location = new System.Drawing.Point(12, 50);
            this.groupBoxMag.Name = "groupBoxMag";
            this.groupBoxMag.Size = new System.Drawing.Size(231, 64);
            this.groupBoxMag.TabIndex = 2;
            this.groupBoxMag.TabStop = false;
            this.groupBoxMag.Text = "Mag.";
            // 
            // buttonViewReduce
            // 
            this.buttonViewReduce.ImageKey = "ViewReduce";
            this.buttonViewReduce.ImageList = this.imageList16;
            this.buttonViewReduce.Location = new System.Drawing.Point(135, 18);
            this.buttonViewReduce.Name = "buttonViewReduce";
            this.buttonViewReduce.Size = new System.Drawing.Size(42, 38);
            this.buttonViewReduce.TabIndex = 1;
            this.buttonViewReduce.UseVisualStyleBackColor = true;
            this.buttonViewReduce.Click += new System.EventHandler(this.buttonViewReduce_Click);
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "Pointer");
            this.imageList16.Images.SetKeyName(1, "Property");
            this.imageList16.Images.SetKeyName(2, "Save");
            this.imageList16.Images.SetKeyName(3, "ViewActual");
            this.imageList16.Images.SetKeyName(4, "ViewExpand");
            this.imageList16.Images.SetKeyName(5, "ViewReduce");
            // 
            // buttonViewExpand
            // 
            this.buttonViewExpand.ImageKey = "ViewExpand";
            this.buttonViewExpand.ImageList = this.imageList16;
            this.buttonViewExpand.Location = new System.Drawing.Point(183, 18);
            this.buttonViewExpand.Name = "buttonViewExpand";
            this.buttonViewExpand.Size = new System.Drawing.Size(42, 38);
            this.buttonViewExpand.TabIndex = 1;
            this.buttonViewExpand.UseVisualStyleBackColor = true;
            this.buttonViewExpand.Click += new System.EventHandler(this.buttonViewExpand_Click);
            // 
            // buttonViewActual
            // 
            this.buttonViewActual.ImageKey = "ViewActual";
            this.buttonViewActual.ImageList = this.imageList16;
            this.buttonViewActual.Location = new System.Drawing.Point(87, 18);
            this.buttonViewActual.Name = "buttonViewActual";
            this.buttonViewActual.Size = new System.Drawing.Size(42, 38);
            this.buttonViewActual.TabIndex = 1;
            this.buttonViewActual.UseVisualStyleBackColor = true;
            this.buttonViewActual.Click += new System.EventHandler(this.buttonViewActual_Click);
            // 
            // numericUpDownMag
            // 
            this.numericUpDownMag.DecimalPlaces = 2;
            this.numericUpDownMag.Location = new System.Drawing.Point(10, 20);
            this.numericUpDownMag.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownMag.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownMag.Name = "numericUpDownMag";
            this.numericUpDownMag.Size = new System.Drawing.Size(68, 19);
            this.numericUpDownMag.TabIndex = 0;
            this.numericUpDownMag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownMag.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericUpDownMag.ValueChanged += new System.EventHandler(this.MagChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(9, 9);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(98, 35);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.OnButtonClose);
            // 
            // buttonSave
            // 
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.ImageKey = "Save";
            this.buttonSave.ImageList = this.imageList16;
            this.buttonSave.Location = new System.Drawing.Point(113, 9);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(98, 35);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.OnButtonSave);
            // 
            // groupBoxMaskBit
            // 
            this.groupBoxMaskBit.Controls.Add(this.radioButtonMaskBitAll);
            this.groupBoxMaskBit.Controls.Add(this.radioButtonMaskBitEssential);
            this.groupBoxMaskBit.Controls.Add(this.radioButtonMaskBitMask);
            this.groupBoxMaskBit.Location = new System.Drawing.Point(7, 219);
            this.groupBoxMaskBit.Name = "groupBoxMaskBit";
            this.groupBoxMaskBit.Size = new System.Drawing.Size(212, 109);
            this.groupBoxMaskBit.TabIndex = 6;
            this.groupBoxMaskBit.TabStop = false;
            this.groupBoxMaskBit.Text = "Mask bit";
            // 
            // radioButtonMaskBitAll
            // 
            this.radioButtonMaskBitAll.AutoSize = true;
            this.radioButtonMaskBitAll.Location = new System.Drawing.Point(11, 68);
            this.radioButtonMaskBitAll.Name = "radioButtonMaskBitAll";
            this.radioButtonMaskBitAll.Size = new System.Drawing.Size(37, 16);
            this.radioButtonMaskBitAll.TabIndex = 2;
            this.radioButtonMaskBitAll.TabStop = true;
            this.radioButtonMaskBitAll.Text = "All";
            this.radioButtonMaskBitAll.UseVisualStyleBackColor = true;
            this.radioButtonMaskBitAll.CheckedChanged += new System.EventHandler(this.radioButtonMaskBit_CheckedChanged);
            // 
            // radioButtonMaskBitEssential
            // 
            this.radioButtonMaskBitEssential.AutoSize = true;
            this.radioButtonMaskBitEssential.Location = new System.Drawing.Point(11, 44);
            this.radioButtonMaskBitEssential.Name = "radioButtonMaskBitEssential";
            this.radioButtonMaskBitEssential.Size = new System.Drawing.Size(70, 16);
            this.radioButtonMaskBitEssential.TabIndex = 1;
            this.radioButtonMaskBitEssential.TabStop = true;
            this.radioButtonMaskBitEssential.Text = "Essential";
            this.radioButtonMaskBitEssential.UseVisualStyleBackColor = true;
            this.radioButtonMaskBitEssential.CheckedChanged += new System.EventHandler(this.radioButtonMaskBit_CheckedChanged);
            // 
            // radioButtonMaskBitMask
            // 
            this.radioButtonMaskBitMask.AutoSize = true;
            this.radioButtonMaskBitMask.Location = new System.Drawing.Point(11, 20);
            this.radioButtonMaskBitMask.Name = "radioButtonMaskBitMask";
            this.radioButtonMaskBitMask.Size = new System.Drawing.Size(50, 16);
            this.radioButtonMaskBitMask.TabIndex = 0;
            this.radioButtonMaskBitMask.TabStop = true;
            this.radioButtonMaskBitMask.Text = "Mask";
            this.radioButtonMaskBitMask.UseVisualStyleBackColor = true;
            this.radioButtonMaskBitMask.CheckedChanged += new System.EventHandler(this.radioButtonMaskBit_CheckedChanged);
            // 
            // ToolTab
            // 
            this.ToolTab.Controls.Add(this.tabPageBasic);
            this.ToolTab.Controls.Add(this.tabPageDetail);
            this.ToolTab.Controls.Add(this.tabPageUser);
            this.ToolTab.ImageList = this.imageList16;
            this.ToolTab.ItemSize = new System.Drawing.Size(72, 32);
            this.ToolTab.Location = new System.Drawing.Point(10, 120);
            this.ToolTab.Name = "ToolTab";
            this.ToolTab.SelectedIndex = 0;
            this.ToolTab.Size = new System.Drawing.Size(233, 372);
            this.ToolTab.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.ToolTab.TabIndex = 3;
            // 
            // tabPageBasic
            // 
            this.tabPageBasic.Controls.Add(this.groupBox1);
            this.tabPageBasic.Controls.Add(this.groupBoxGuide);
            this.tabPageBasic.Controls.Add(this.groupBoxMaskBit);
            this.tabPageBasic.Controls.Add(this.groupBoxStyle);
            this.tabPageBasic.ImageKey = "Pointer";
            this.tabPageBasic.Location = new System.Drawing.Point(4, 36);
            this.tabPageBasic.Name = "tabPageBasic";
            this.tabPageBasic.Size = new System.Drawing.Size(225, 332);
            this.tabPageBasic.TabIndex = 0;
            this.tabPageBasic.Text = "Basic";
            this.tabPageBasic.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkUserOverlayForDraw);
            this.groupBox1.Controls.Add(this.checkUserOverlayForGuide);
            this.groupBox1.Location = new System.Drawing.Point(114, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(105, 70);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "User";
            // 
            // checkUserOverlayForDraw
            // 
            this.checkUserOverlayForDraw.AutoSize = true;
            this.checkUserOverlayForDraw.Location = new System.Drawing.Point(11, 43);
            this.checkUserOverlayForDraw.Name = "checkUserOverlayForDraw";
            this.checkUserOverlayForDraw.Size = new System.Drawing.Size(50, 16);
            this.checkUserOverlayForDraw.TabIndex = 0;
            this.checkUserOverlayForDraw.Text = "Draw";
            this.checkUserOverlayForDraw.UseVisualStyleBackColor = true;
            this.checkUserOverlayForDraw.CheckedChanged += new System.EventHandler(this.checkUserOverlayForDraw_CheckedChanged);
            // 
            // checkUserOverlayForGuide
            // 
            this.checkUserOverlayForGuide.AutoSize = true;
            this.checkUserOverlayForGuide.Location = new System.Drawing.Point(11, 19);
            this.checkUserOverlayForGuide.Name = "checkUserOverlayForGuide";
            this.checkUserOverlayForGuide.Size = new System.Drawing.Size(53, 16);
            this.checkUserOverlayForGuide.TabIndex = 0;
            this.checkUserOverlayForGuide.Text = "Guide";
            this.checkUserOverlayForGuide.UseVisualStyleBackColor = true;
            this.checkUserOverlayForGuide.CheckedChanged += new System.EventHandler(this.checkUserOverlayForGuid_CheckedChanged);
            // 
            // tabPageDetail
            // 
            this.tabPageDetail.Controls.Add(this.propertyOverlay);
            this.tabPageDetail.ImageKey = "Property";
            this.tabPageDetail.Location = new System.Drawing.Point(4, 36);
            this.tabPageDetail.Name = "tabPageDetail";
            this.tabPageDetail.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDetail.Size = new System.Drawing.Size(225, 332);
            this.tabPageDetail.TabIndex = 1;
            this.tabPageDetail.Text = "Detail";
            this.tabPageDetail.UseVisualStyleBackColor = true;
            // 
            // propertyOverlay
            // 
            this.propertyOverlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyOverlay.Location = new System.Drawing.Point(3, 3);
            this.propertyOverlay.Name = "propertyOverlay";
            this.propertyOverlay.Size = new System.Drawing.Size(219, 326);
            this.propertyOverlay.TabIndex = 0;
            this.propertyOverlay.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyOverlay_PropertyValueChanged);
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.tabUserOverlay);
            this.tabPageUser.Location = new System.Drawing.Point(4, 36);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Size = new System.Drawing.Size(225, 332);
            this.tabPageUser.TabIndex = 2;
            this.tabPageUser.Text = "User";
            this.tabPageUser.UseVisualStyleBackColor = true;
            // 
            // tabUserOverlay
            // 
            this.tabUserOverlay.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabUserOverlay.Controls.Add(this.tabPageUserOverlayForGuide);
            this.tabUserOverlay.Controls.Add(this.tabPageUserOverlayForDraw);
            this.tabUserOverlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabUserOverlay.ItemSize = new System.Drawing.Size(72, 24);
            this.tabUserOverlay.Location = new System.Drawing.Point(0, 0);
            this.tabUserOverlay.Name = "tabUserOverlay";
            this.tabUserOverlay.SelectedIndex = 0;
            this.tabUserOverlay.Size = new System.Drawing.Size(225, 332);
            this.tabUserOverlay.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabUserOverlay.TabIndex = 0;
            // 
            // tabPageUserOverlayForGuide
            // 
            this.tabPageUserOverlayForGuide.Controls.Add(this.propertyUserOverlayForGuide);
            this.tabPageUserOverlayForGuide.Location = new System.Drawing.Point(4, 28);
            this.tabPageUserOverlayForGuide.Name = "tabPageUserOverlayForGuide";
            this.tabPageUserOverlayForGuide.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUserOverlayForGuide.Size = new System.Drawing.Size(217, 300);
            this.tabPageUserOverlayForGuide.TabIndex = 0;
            this.tabPageUserOverlayForGuide.Text = "Guide";
            this.tabPageUserOverlayForGuide.UseVisualStyleBackColor = true;
            // 
            // propertyUserOverlayForGuide
            // 
            this.propertyUserOverlayForGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyUserOverlayForGuide.Location = new System.Drawing.Point(3, 3);
            this.propertyUserOverlayForGuide.Name = "propertyUserOverlayForGuide";
            this.propertyUserOverlayForGuide.Size = new System.Drawing.Size(211, 294);
            this.propertyUserOverlayForGuide.TabIndex = 0;
            this.propertyUserOverlayForGuide.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyUserOverlayForGuid_PropertyValueChanged);
            // 
            // tabPageUserOverlayForDraw
            // 
            this.tabPageUserOverlayForDraw.Controls.Add(this.propertyUserOverlayForDraw);
            this.tabPageUserOverlayForDraw.Location = new System.Drawing.Point(4, 28);
            this.tabPageUserOverlayForDraw.Name = "tabPageUserOverlayForDraw";
            this.tabPageUserOverlayForDraw.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUserOverlayForDraw.Size = new System.Drawing.Size(217, 300);
            this.tabPageUserOverlayForDraw.TabIndex = 1;
            this.tabPageUserOverlayForDraw.Text = "Draw";
            this.tabPageUserOverlayForDraw.UseVisualStyleBackColor = true;
            // 
            // propertyUserOverlayForDraw
            // 
            this.propertyUserOverlayForDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyUserOverlayForDraw.Location = new System.Drawing.Point(3, 3);
            this.propertyUserOverlayForDraw.Name = "propertyUserOverlayForDraw";
            this.propertyUserOverlayForDraw.Size = new System.Drawing.Size(211, 294);
            this.propertyUserOverlayForDraw.TabIndex = 1;
            this.propertyUserOverlayForDraw.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyUserOverlayForDraw_PropertyValueChanged);
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitter.IsSplitterFixed = true;
            this.splitter.Location = new System.Drawing.Point(0, 0);
            this.splitter.Name = "splitter";
            // 
            // splitter.Panel1
            // 
            this.splitter.Panel1.Controls.Add(this.buttonClose);
            this.splitter.Panel1.Controls.Add(this.ToolTab);
            this.splitter.Panel1.Controls.Add(this.groupBoxMag);
            this.splitter.Panel1.Controls.Add(this.buttonSave);
            this.splitter.Panel1MinSize = 251;
            this.splitter.Size = new System.Drawing.Size(904, 516);
            this.splitter.SplitterDistance = 251;
            this.splitter.TabIndex = 0;
            // 
            // PatternModifyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(904, 516);
            this.Controls.Add(this.splitter);
            this.Name = "PatternModifyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pattern modify";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxStyle.ResumeLayout(false);
            this.groupBoxStyle.PerformLayout();
            this.groupBoxGuide.ResumeLayout(false);
            this.groupBoxGuide.PerformLayout();
            this.groupBoxMag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMag)).EndInit();
            this.groupBoxMaskBit.ResumeLayout(false);
            this.groupBoxMaskBit.PerformLayout();
            this.ToolTab.ResumeLayout(false);
            this.tabPageBasic.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageDetail.ResumeLayout(false);
            this.tabPageUser.ResumeLayout(false);
            this.tabUserOverlay.ResumeLayout(false);
            this.tabPageUserOverlayForGuide.ResumeLayout(false);
            this.tabPageUserOverlayForDraw.ResumeLayout(false);
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
