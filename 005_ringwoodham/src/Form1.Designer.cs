namespace _ring_woodham
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cFviImageView1 = new FVIL.Forms.CFviImageView();
            this.panelRotationDir = new System.Windows.Forms.Panel();
            this.radioButtonAntiClockwise = new System.Windows.Forms.RadioButton();
            this.radioButtonClockwise = new System.Windows.Forms.RadioButton();
            this.labelRotationDir = new System.Windows.Forms.Label();
            this.numericUpDownInitAngle = new System.Windows.Forms.NumericUpDown();
            this.labelInitAngle = new System.Windows.Forms.Label();
            this.buttonCalcRingLight = new System.Windows.Forms.Button();
            this.numericUpDownRingHeight = new System.Windows.Forms.NumericUpDown();
            this.labelRingHeight = new System.Windows.Forms.Label();
            this.numericUpDownRingRadius = new System.Windows.Forms.NumericUpDown();
            this.labelRingRadius = new System.Windows.Forms.Label();
            this.numericUpDownLightNum = new System.Windows.Forms.NumericUpDown();
            this.labelLightNum = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonLoadImg = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.CheckBoxAscope = new System.Windows.Forms.CheckBox();
            this.comboBoxShowImg = new System.Windows.Forms.ComboBox();
            this.checkBox_from_pos = new System.Windows.Forms.CheckBox();
            this.panelRotationDir.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInitAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRingHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRingRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightNum)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cFviImageView1
            // 
            this.cFviImageView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFviImageView1.Display = ((FVIL.GDI.CFviDisplay)(resources.GetObject("cFviImageView1.Display")));
            this.cFviImageView1.Location = new System.Drawing.Point(430, 53);
            this.cFviImageView1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cFviImageView1.Name = "cFviImageView1";
            this.cFviImageView1.Size = new System.Drawing.Size(767, 636);
            this.cFviImageView1.TabIndex = 0;
            // 
            // panelRotationDir
            // 
            this.panelRotationDir.Controls.Add(this.radioButtonAntiClockwise);
            this.panelRotationDir.Controls.Add(this.radioButtonClockwise);
            this.panelRotationDir.Location = new System.Drawing.Point(164, 171);
            this.panelRotationDir.Margin = new System.Windows.Forms.Padding(4);
            this.panelRotationDir.Name = "panelRotationDir";
            this.panelRotationDir.Size = new System.Drawing.Size(111, 82);
            this.panelRotationDir.TabIndex = 19;
            // 
            // radioButtonAntiClockwise
            // 
            this.radioButtonAntiClockwise.AutoSize = true;
            this.radioButtonAntiClockwise.Location = new System.Drawing.Point(4, 42);
            this.radioButtonAntiClockwise.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonAntiClockwise.Name = "radioButtonAntiClockwise";
            this.radioButtonAntiClockwise.Size = new System.Drawing.Size(97, 19);
            this.radioButtonAntiClockwise.TabIndex = 1;
            this.radioButtonAntiClockwise.Text = "反時計回り";
            this.radioButtonAntiClockwise.UseVisualStyleBackColor = true;
            // 
            // radioButtonClockwise
            // 
            this.radioButtonClockwise.AutoSize = true;
            this.radioButtonClockwise.Checked = true;
            this.radioButtonClockwise.Location = new System.Drawing.Point(4, 15);
            this.radioButtonClockwise.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonClockwise.Name = "radioButtonClockwise";
            this.radioButtonClockwise.Size = new System.Drawing.Size(82, 19);
            this.radioButtonClockwise.TabIndex = 0;
            this.radioButtonClockwise.TabStop = true;
            this.radioButtonClockwise.Text = "時計回り";
            this.radioButtonClockwise.UseVisualStyleBackColor = true;
            // 
            // labelRotationDir
            // 
            this.labelRotationDir.AutoSize = true;
            this.labelRotationDir.Location = new System.Drawing.Point(33, 189);
            this.labelRotationDir.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRotationDir.Name = "labelRotationDir";
            this.labelRotationDir.Size = new System.Drawing.Size(67, 15);
            this.labelRotationDir.TabIndex = 18;
            this.labelRotationDir.Text = "回転方向";
            // 
            // numericUpDownInitAngle
            // 
            this.numericUpDownInitAngle.DecimalPlaces = 2;
            this.numericUpDownInitAngle.Location = new System.Drawing.Point(155, 108);
            this.numericUpDownInitAngle.Margin = new System.Windows.Forms.Padding(4);
            this.numericUpDownInitAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numericUpDownInitAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numericUpDownInitAngle.Name = "numericUpDownInitAngle";
            this.numericUpDownInitAngle.Size = new System.Drawing.Size(111, 22);
            this.numericUpDownInitAngle.TabIndex = 17;
            this.numericUpDownInitAngle.Value = new decimal(new int[] {
            170,
            0,
            0,
            0});
            // 
            // labelInitAngle
            // 
            this.labelInitAngle.AutoSize = true;
            this.labelInitAngle.Location = new System.Drawing.Point(33, 110);
            this.labelInitAngle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelInitAngle.Name = "labelInitAngle";
            this.labelInitAngle.Size = new System.Drawing.Size(97, 15);
            this.labelInitAngle.TabIndex = 16;
            this.labelInitAngle.Text = "初期角度 [°]";
            // 
            // buttonCalcRingLight
            // 
            this.buttonCalcRingLight.Location = new System.Drawing.Point(8, 302);
            this.buttonCalcRingLight.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCalcRingLight.Name = "buttonCalcRingLight";
            this.buttonCalcRingLight.Size = new System.Drawing.Size(365, 40);
            this.buttonCalcRingLight.TabIndex = 15;
            this.buttonCalcRingLight.Text = "計算";
            this.buttonCalcRingLight.UseVisualStyleBackColor = true;
            this.buttonCalcRingLight.Click += new System.EventHandler(this.buttonCalcRingLight_Click);
            // 
            // numericUpDownRingHeight
            // 
            this.numericUpDownRingHeight.DecimalPlaces = 2;
            this.numericUpDownRingHeight.Location = new System.Drawing.Point(157, 62);
            this.numericUpDownRingHeight.Margin = new System.Windows.Forms.Padding(4);
            this.numericUpDownRingHeight.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownRingHeight.Name = "numericUpDownRingHeight";
            this.numericUpDownRingHeight.Size = new System.Drawing.Size(111, 22);
            this.numericUpDownRingHeight.TabIndex = 14;
            this.numericUpDownRingHeight.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // labelRingHeight
            // 
            this.labelRingHeight.AutoSize = true;
            this.labelRingHeight.Location = new System.Drawing.Point(24, 62);
            this.labelRingHeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRingHeight.Name = "labelRingHeight";
            this.labelRingHeight.Size = new System.Drawing.Size(99, 15);
            this.labelRingHeight.TabIndex = 13;
            this.labelRingHeight.Text = "照明高さ [mm]";
            // 
            // numericUpDownRingRadius
            // 
            this.numericUpDownRingRadius.DecimalPlaces = 2;
            this.numericUpDownRingRadius.Location = new System.Drawing.Point(157, 25);
            this.numericUpDownRingRadius.Margin = new System.Windows.Forms.Padding(4);
            this.numericUpDownRingRadius.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownRingRadius.Name = "numericUpDownRingRadius";
            this.numericUpDownRingRadius.Size = new System.Drawing.Size(111, 22);
            this.numericUpDownRingRadius.TabIndex = 12;
            this.numericUpDownRingRadius.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            // 
            // labelRingRadius
            // 
            this.labelRingRadius.AutoSize = true;
            this.labelRingRadius.Location = new System.Drawing.Point(26, 27);
            this.labelRingRadius.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRingRadius.Name = "labelRingRadius";
            this.labelRingRadius.Size = new System.Drawing.Size(104, 15);
            this.labelRingRadius.TabIndex = 11;
            this.labelRingRadius.Text = "照明半径 [mm]";
            // 
            // numericUpDownLightNum
            // 
            this.numericUpDownLightNum.Location = new System.Drawing.Point(104, 11);
            this.numericUpDownLightNum.Margin = new System.Windows.Forms.Padding(4);
            this.numericUpDownLightNum.Name = "numericUpDownLightNum";
            this.numericUpDownLightNum.ReadOnly = true;
            this.numericUpDownLightNum.Size = new System.Drawing.Size(111, 22);
            this.numericUpDownLightNum.TabIndex = 21;
            // 
            // labelLightNum
            // 
            this.labelLightNum.AutoSize = true;
            this.labelLightNum.Location = new System.Drawing.Point(13, 13);
            this.labelLightNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelLightNum.Name = "labelLightNum";
            this.labelLightNum.Size = new System.Drawing.Size(83, 15);
            this.labelLightNum.TabIndex = 20;
            this.labelLightNum.Text = "個数（枚数）";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox_from_pos);
            this.groupBox1.Controls.Add(this.panelRotationDir);
            this.groupBox1.Controls.Add(this.labelRotationDir);
            this.groupBox1.Controls.Add(this.numericUpDownInitAngle);
            this.groupBox1.Controls.Add(this.buttonCalcRingLight);
            this.groupBox1.Controls.Add(this.labelInitAngle);
            this.groupBox1.Controls.Add(this.numericUpDownRingHeight);
            this.groupBox1.Controls.Add(this.labelRingHeight);
            this.groupBox1.Controls.Add(this.numericUpDownRingRadius);
            this.groupBox1.Controls.Add(this.labelRingRadius);
            this.groupBox1.Location = new System.Drawing.Point(16, 314);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 349);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            // 
            // buttonLoadImg
            // 
            this.buttonLoadImg.Location = new System.Drawing.Point(16, 53);
            this.buttonLoadImg.Name = "buttonLoadImg";
            this.buttonLoadImg.Size = new System.Drawing.Size(220, 39);
            this.buttonLoadImg.TabIndex = 23;
            this.buttonLoadImg.Text = "画像選択";
            this.buttonLoadImg.UseVisualStyleBackColor = true;
            this.buttonLoadImg.Click += new System.EventHandler(this.buttonLoadImg_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 15;
            this.listBox1.Location = new System.Drawing.Point(16, 109);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(360, 199);
            this.listBox1.TabIndex = 24;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // CheckBoxAscope
            // 
            this.CheckBoxAscope.AutoSize = true;
            this.CheckBoxAscope.Location = new System.Drawing.Point(430, 27);
            this.CheckBoxAscope.Name = "CheckBoxAscope";
            this.CheckBoxAscope.Size = new System.Drawing.Size(76, 19);
            this.CheckBoxAscope.TabIndex = 25;
            this.CheckBoxAscope.Text = "Ascope";
            this.CheckBoxAscope.UseVisualStyleBackColor = true;
            this.CheckBoxAscope.CheckedChanged += new System.EventHandler(this.CheckBoxAscope_CheckedChanged);
            // 
            // comboBoxShowImg
            // 
            this.comboBoxShowImg.FormattingEnabled = true;
            this.comboBoxShowImg.Items.AddRange(new object[] {
            "出力法線画像",
            "出力アルベド画像"});
            this.comboBoxShowImg.Location = new System.Drawing.Point(932, 13);
            this.comboBoxShowImg.Name = "comboBoxShowImg";
            this.comboBoxShowImg.Size = new System.Drawing.Size(265, 23);
            this.comboBoxShowImg.TabIndex = 26;
            this.comboBoxShowImg.SelectedIndexChanged += new System.EventHandler(this.comboBoxShowImg_SelectedIndexChanged);
            // 
            // checkBox_from_pos
            // 
            this.checkBox_from_pos.AutoSize = true;
            this.checkBox_from_pos.Location = new System.Drawing.Point(8, 275);
            this.checkBox_from_pos.Name = "checkBox_from_pos";
            this.checkBox_from_pos.Size = new System.Drawing.Size(319, 19);
            this.checkBox_from_pos.TabIndex = 20;
            this.checkBox_from_pos.Text = "空間座標版の光源ベクトルの情報補助関を使用";
            this.checkBox_from_pos.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 670);
            this.Controls.Add(this.comboBoxShowImg);
            this.Controls.Add(this.CheckBoxAscope);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.buttonLoadImg);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.numericUpDownLightNum);
            this.Controls.Add(this.labelLightNum);
            this.Controls.Add(this.cFviImageView1);
            this.Name = "Form1";
            this.Text = "FAST";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panelRotationDir.ResumeLayout(false);
            this.panelRotationDir.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInitAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRingHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRingRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightNum)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private FVIL.Forms.CFviImageView cFviImageView1;
        private System.Windows.Forms.Panel panelRotationDir;
        private System.Windows.Forms.RadioButton radioButtonAntiClockwise;
        private System.Windows.Forms.RadioButton radioButtonClockwise;
        private System.Windows.Forms.Label labelRotationDir;
        private System.Windows.Forms.NumericUpDown numericUpDownInitAngle;
        private System.Windows.Forms.Label labelInitAngle;
        private System.Windows.Forms.Button buttonCalcRingLight;
        private System.Windows.Forms.NumericUpDown numericUpDownRingHeight;
        private System.Windows.Forms.Label labelRingHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownRingRadius;
        private System.Windows.Forms.Label labelRingRadius;
        private System.Windows.Forms.NumericUpDown numericUpDownLightNum;
        private System.Windows.Forms.Label labelLightNum;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonLoadImg;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.CheckBox CheckBoxAscope;
        private System.Windows.Forms.ComboBox comboBoxShowImg;
        private System.Windows.Forms.CheckBox checkBox_from_pos;
    }
}
