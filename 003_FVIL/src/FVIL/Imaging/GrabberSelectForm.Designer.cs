namespace FVIL.Imaging
{
    partial class GrabberSelectForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupConfig;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelPluginFile;
        private System.Windows.Forms.ComboBox comboPluginClass;
        private System.Windows.Forms.Label labelPluginClass;
        private System.Windows.Forms.Button buttonPluginFile;
        private System.Windows.Forms.Label labelBufferNum;
        private System.Windows.Forms.Button buttonConfigFile;
        private System.Windows.Forms.TextBox textConfigFile;
        public System.Windows.Forms.NumericUpDown numericBufferNum;
        private System.Windows.Forms.Label labelConfigFile;
        private System.Windows.Forms.TabControl OptionTab;
        private System.Windows.Forms.TabPage tabPagePlugin;
        private System.Windows.Forms.TabPage tabPageSimulator;
        private System.Windows.Forms.TabPage tabPageDetail;
        private System.Windows.Forms.Button buttonSimulatorFile;
        private System.Windows.Forms.TextBox textSimulatorFile;
        private System.Windows.Forms.Label labelSimulatorOption;
        private System.Windows.Forms.Label labelSimulatorFile;
        private System.Windows.Forms.ComboBox comboSimulatorOption;
        private System.Windows.Forms.PropertyGrid propertyDetail;
        private System.Windows.Forms.Label labelSimulatorFileMode;
        private System.Windows.Forms.ComboBox comboSimulatorFileMode;
        private System.Windows.Forms.ComboBox comboPluginFile;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
  
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GrabberSelectForm));
            this.groupConfig = new System.Windows.Forms.GroupBox();
            this.buttonConfigFile = new System.Windows.Forms.Button();
            this.numericBufferNum = new System.Windows.Forms.NumericUpDown();
            this.labelBufferNum = new System.Windows.Forms.Label();
            this.textConfigFile = new System.Windows.Forms.TextBox();
            this.labelConfigFile = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonPluginFile = new System.Windows.Forms.Button();
            this.comboPluginClass = new System.Windows.Forms.ComboBox();
            this.labelPluginClass = new System.Windows.Forms.Label();
            this.labelPluginFile = new System.Windows.Forms.Label();
            this.OptionTab = new System.Windows.Forms.TabControl();
            this.tabPagePlugin = new System.Windows.Forms.TabPage();
            this.comboPluginFile = new System.Windows.Forms.ComboBox();
            this.tabPageSimulator = new System.Windows.Forms.TabPage();
            this.buttonSimulatorFile = new System.Windows.Forms.Button();
            this.textSimulatorFile = new System.Windows.Forms.TextBox();
            this.labelSimulatorFileMode = new System.Windows.Forms.Label();
            this.labelSimulatorOption = new System.Windows.Forms.Label();
            this.comboSimulatorFileMode = new System.Windows.Forms.ComboBox();
            this.labelSimulatorFile = new System.Windows.Forms.Label();
            this.comboSimulatorOption = new System.Windows.Forms.ComboBox();
            this.tabPageDetail = new System.Windows.Forms.TabPage();
            this.propertyDetail = new System.Windows.Forms.PropertyGrid();
            this.groupConfig.SuspendLayout();
            this.numericBufferNum.BeginInit();
            this.OptionTab.SuspendLayout();
            this.tabPagePlugin.SuspendLayout();
            this.tabPageSimulator.SuspendLayout();
            this.tabPageDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupConfig
            // 
            this.groupConfig.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupConfig.Controls.Add(this.buttonConfigFile);
            this.groupConfig.Controls.Add(this.numericBufferNum);
            this.groupConfig.Controls.Add(this.labelBufferNum);
            this.groupConfig.Controls.Add(this.textConfigFile);
            this.groupConfig.Controls.Add(this.labelConfigFile);
            this.groupConfig.Location = new System.Drawing.Point(15, 13);
            this.groupConfig.Name = "groupConfig";
            this.groupConfig.Size = new System.Drawing.Size(512, 90);
            this.groupConfig.TabIndex = 0;
            this.groupConfig.TabStop = false;
            this.groupConfig.Text = "Configuration";
            // 
            // buttonConfigFile
            // 
            this.buttonConfigFile.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfigFile.Location = new System.Drawing.Point(464, 16);
            this.buttonConfigFile.Name = "buttonConfigFile";
            this.buttonConfigFile.Size = new System.Drawing.Size(30, 23);
            this.buttonConfigFile.TabIndex = 2;
            this.buttonConfigFile.Text = "...";
            this.buttonConfigFile.UseVisualStyleBackColor = false;
            this.buttonConfigFile.Click += new System.EventHandler(this.buttonConfigFile_Click);
            // 
            // numericBufferNum
            // 
            this.numericBufferNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
            this.numericBufferNum.Location = new System.Drawing.Point(73, 53);
            this.numericBufferNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericBufferNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericBufferNum.Name = "numericBufferNum";
            this.numericBufferNum.Size = new System.Drawing.Size(120, 23);
            this.numericBufferNum.TabIndex = 4;
            this.numericBufferNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericBufferNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // labelBufferNum
            // 
            this.labelBufferNum.Location = new System.Drawing.Point(17, 54);
            this.labelBufferNum.Name = "labelBufferNum";
            this.labelBufferNum.Size = new System.Drawing.Size(50, 23);
            this.labelBufferNum.TabIndex = 3;
            this.labelBufferNum.Text = "Buffer";
            this.labelBufferNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textConfigFile
            // 
            this.textConfigFile.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textConfigFile.Location = new System.Drawing.Point(73, 20);
            this.textConfigFile.Name = "textConfigFile";
            this.textConfigFile.Size = new System.Drawing.Size(385, 19);
            this.textConfigFile.TabIndex = 1;
            // 
            // labelConfigFile
            // 
            this.labelConfigFile.Location = new System.Drawing.Point(17, 18);
            this.labelConfigFile.Name = "labelConfigFile";
            this.labelConfigFile.Size = new System.Drawing.Size(48, 23);
            this.labelConfigFile.TabIndex = 0;
            this.labelConfigFile.Text = "File";
            this.labelConfigFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Image = ((System.Drawing.Image) (resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(329, 378);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(96, 32);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Image = ((System.Drawing.Image) (resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(431, 378);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 32);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonPluginFile
            // 
            this.buttonPluginFile.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPluginFile.Location = new System.Drawing.Point(460, 14);
            this.buttonPluginFile.Name = "buttonPluginFile";
            this.buttonPluginFile.Size = new System.Drawing.Size(30, 23);
            this.buttonPluginFile.TabIndex = 2;
            this.buttonPluginFile.Text = "...";
            this.buttonPluginFile.UseVisualStyleBackColor = false;
            this.buttonPluginFile.Click += new System.EventHandler(this.buttonPluginFile_Click);
            // 
            // comboPluginClass
            // 
            this.comboPluginClass.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboPluginClass.FormattingEnabled = true;
            this.comboPluginClass.Location = new System.Drawing.Point(69, 51);
            this.comboPluginClass.Name = "comboPluginClass";
            this.comboPluginClass.Size = new System.Drawing.Size(421, 20);
            this.comboPluginClass.TabIndex = 4;
            this.comboPluginClass.Enter += new System.EventHandler(this.comboPluginClass_Enter);
            // 
            // labelPluginClass
            // 
            this.labelPluginClass.Location = new System.Drawing.Point(15, 49);
            this.labelPluginClass.Name = "labelPluginClass";
            this.labelPluginClass.Size = new System.Drawing.Size(48, 23);
            this.labelPluginClass.TabIndex = 3;
            this.labelPluginClass.Text = "Class";
            this.labelPluginClass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPluginFile
            // 
            this.labelPluginFile.Location = new System.Drawing.Point(15, 15);
            this.labelPluginFile.Name = "labelPluginFile";
            this.labelPluginFile.Size = new System.Drawing.Size(48, 23);
            this.labelPluginFile.TabIndex = 0;
            this.labelPluginFile.Text = "File";
            this.labelPluginFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OptionTab
            // 
            this.OptionTab.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.OptionTab.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.OptionTab.Controls.Add(this.tabPagePlugin);
            this.OptionTab.Controls.Add(this.tabPageSimulator);
            this.OptionTab.Controls.Add(this.tabPageDetail);
            this.OptionTab.ItemSize = new System.Drawing.Size(96, 24);
            this.OptionTab.Location = new System.Drawing.Point(15, 109);
            this.OptionTab.Name = "OptionTab";
            this.OptionTab.SelectedIndex = 0;
            this.OptionTab.Size = new System.Drawing.Size(512, 263);
            this.OptionTab.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.OptionTab.TabIndex = 1;
            // 
            // tabPagePlugin
            // 
            this.tabPagePlugin.Controls.Add(this.comboPluginFile);
            this.tabPagePlugin.Controls.Add(this.buttonPluginFile);
            this.tabPagePlugin.Controls.Add(this.comboPluginClass);
            this.tabPagePlugin.Controls.Add(this.labelPluginFile);
            this.tabPagePlugin.Controls.Add(this.labelPluginClass);
            this.tabPagePlugin.Location = new System.Drawing.Point(4, 28);
            this.tabPagePlugin.Name = "tabPagePlugin";
            this.tabPagePlugin.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePlugin.Size = new System.Drawing.Size(504, 231);
            this.tabPagePlugin.TabIndex = 0;
            this.tabPagePlugin.Text = "Plugin";
            this.tabPagePlugin.UseVisualStyleBackColor = true;
            // 
            // comboPluginFile
            // 
            this.comboPluginFile.FormattingEnabled = true;
            this.comboPluginFile.Location = new System.Drawing.Point(69, 16);
            this.comboPluginFile.Name = "comboPluginFile";
            this.comboPluginFile.Size = new System.Drawing.Size(385, 20);
            this.comboPluginFile.TabIndex = 1;
            this.comboPluginFile.SelectionChangeCommitted += new System.EventHandler(this.comboPluginFile_SelectionChangeCommitted);
            // 
            // tabPageSimulator
            // 
            this.tabPageSimulator.Controls.Add(this.buttonSimulatorFile);
            this.tabPageSimulator.Controls.Add(this.textSimulatorFile);
            this.tabPageSimulator.Controls.Add(this.labelSimulatorFileMode);
            this.tabPageSimulator.Controls.Add(this.labelSimulatorOption);
            this.tabPageSimulator.Controls.Add(this.comboSimulatorFileMode);
            this.tabPageSimulator.Controls.Add(this.labelSimulatorFile);
            this.tabPageSimulator.Controls.Add(this.comboSimulatorOption);
            this.tabPageSimulator.Location = new System.Drawing.Point(4, 28);
            this.tabPageSimulator.Name = "tabPageSimulator";
            this.tabPageSimulator.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSimulator.Size = new System.Drawing.Size(504, 231);
            this.tabPageSimulator.TabIndex = 1;
            this.tabPageSimulator.Text = "Simulator";
            this.tabPageSimulator.UseVisualStyleBackColor = true;
            // 
            // buttonSimulatorFile
            // 
            this.buttonSimulatorFile.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSimulatorFile.Location = new System.Drawing.Point(460, 13);
            this.buttonSimulatorFile.Name = "buttonSimulatorFile";
            this.buttonSimulatorFile.Size = new System.Drawing.Size(30, 23);
            this.buttonSimulatorFile.TabIndex = 2;
            this.buttonSimulatorFile.Text = "...";
            this.buttonSimulatorFile.UseVisualStyleBackColor = false;
            this.buttonSimulatorFile.Click += new System.EventHandler(this.buttonSimulatorFile_Click);
            // 
            // textSimulatorFile
            // 
            this.textSimulatorFile.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textSimulatorFile.Location = new System.Drawing.Point(69, 17);
            this.textSimulatorFile.Name = "textSimulatorFile";
            this.textSimulatorFile.Size = new System.Drawing.Size(385, 19);
            this.textSimulatorFile.TabIndex = 1;
            // 
            // labelSimulatorFileMode
            // 
            this.labelSimulatorFileMode.Location = new System.Drawing.Point(15, 49);
            this.labelSimulatorFileMode.Name = "labelSimulatorFileMode";
            this.labelSimulatorFileMode.Size = new System.Drawing.Size(48, 23);
            this.labelSimulatorFileMode.TabIndex = 3;
            this.labelSimulatorFileMode.Text = "Mode";
            this.labelSimulatorFileMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSimulatorOption
            // 
            this.labelSimulatorOption.Location = new System.Drawing.Point(15, 84);
            this.labelSimulatorOption.Name = "labelSimulatorOption";
            this.labelSimulatorOption.Size = new System.Drawing.Size(48, 23);
            this.labelSimulatorOption.TabIndex = 5;
            this.labelSimulatorOption.Text = "Option";
            this.labelSimulatorOption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboSimulatorFileMode
            // 
            this.comboSimulatorFileMode.BackColor = System.Drawing.SystemColors.Control;
            this.comboSimulatorFileMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSimulatorFileMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboSimulatorFileMode.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
            this.comboSimulatorFileMode.FormattingEnabled = true;
            this.comboSimulatorFileMode.Location = new System.Drawing.Point(69, 51);
            this.comboSimulatorFileMode.Name = "comboSimulatorFileMode";
            this.comboSimulatorFileMode.Size = new System.Drawing.Size(165, 20);
            this.comboSimulatorFileMode.TabIndex = 4;
            // 
            // labelSimulatorFile
            // 
            this.labelSimulatorFile.Location = new System.Drawing.Point(15, 15);
            this.labelSimulatorFile.Name = "labelSimulatorFile";
            this.labelSimulatorFile.Size = new System.Drawing.Size(48, 23);
            this.labelSimulatorFile.TabIndex = 0;
            this.labelSimulatorFile.Text = "File";
            this.labelSimulatorFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboSimulatorOption
            // 
            this.comboSimulatorOption.BackColor = System.Drawing.SystemColors.Control;
            this.comboSimulatorOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSimulatorOption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboSimulatorOption.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
            this.comboSimulatorOption.FormattingEnabled = true;
            this.comboSimulatorOption.Location = new System.Drawing.Point(69, 86);
            this.comboSimulatorOption.Name = "comboSimulatorOption";
            this.comboSimulatorOption.Size = new System.Drawing.Size(165, 20);
            this.comboSimulatorOption.TabIndex = 6;
            // 
            // tabPageDetail
            // 
            this.tabPageDetail.Controls.Add(this.propertyDetail);
            this.tabPageDetail.Location = new System.Drawing.Point(4, 28);
            this.tabPageDetail.Name = "tabPageDetail";
            this.tabPageDetail.Size = new System.Drawing.Size(504, 231);
            this.tabPageDetail.TabIndex = 2;
            this.tabPageDetail.Text = "Detail";
            this.tabPageDetail.UseVisualStyleBackColor = true;
            // 
            // propertyDetail
            // 
            this.propertyDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyDetail.Location = new System.Drawing.Point(0, 0);
            this.propertyDetail.Name = "propertyDetail";
            this.propertyDetail.Size = new System.Drawing.Size(504, 231);
            this.propertyDetail.TabIndex = 0;
            this.propertyDetail.ToolbarVisible = false;
            // 
            // GrabberSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 422);
            this.Controls.Add(this.OptionTab);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GrabberSelectForm";
            this.Text = "Grabber Selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GrabberSelectForm_FormClosing);
            this.Load += new System.EventHandler(this.GrabberSelectForm_Load);
            this.groupConfig.ResumeLayout(false);
            this.groupConfig.PerformLayout();
            this.numericBufferNum.EndInit();
            this.OptionTab.ResumeLayout(false);
            this.tabPagePlugin.ResumeLayout(false);
            this.tabPageSimulator.ResumeLayout(false);
            this.tabPageSimulator.PerformLayout();
            this.tabPageDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
