/*
 * Dialog that lets a user edit an ImageSize value and an allocation option. On load the two combo
 * boxes are filled from the ImageTypes and ImageInfos arrays. Refresh then copies the current
 * ImageSize and AllocateOption into the controls. Pressing OK runs UpdateData, which builds a new
 * ImageSize from the controls and stores it back. Callers set the properties before showing the
 * form and read them after it closes, since both directions go through the same two fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.Forms
{
    public class ImageSizeForm : Form
    {
        private IContainer components = null;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupSize;
        private GroupBox groupOption;
        private NumericUpDown numericHorzSize;
        private Label labelHorzSize;
        private NumericUpDown numericVertSize;
        private Label labelVertSize;
        private Label labelChannel;
        private Label labelImageType;
        private NumericUpDown numericChannel;
        private ComboBox comboImageType;
        private ComboBox comboImageInfo;
        private Label labelDepth;
        private NumericUpDown numericDepth;
        private Label labelImageInfo;
        private CheckBox checkUseDIB;

        /// <summary>
        /// Default used when no caller assigns ImageSize before the form loads; its 640 and 480 lie
        /// inside the 1..65536 limits of the size spinners.
        /// </summary>
        ImageSize m_ImageSize = new ImageSize(640, 480, ImageType.UINT_16, 1);
        /// <summary>
        /// 0 means the Use DIB box is checked; UpdateData writes 1 when it is cleared.
        /// </summary>
        int m_AllocateOption = 0;

        /// <summary>
        /// Index i here must match combo item i, because Refresh and UpdateData translate between
        /// enum values and SelectedIndex by position.
        /// </summary>
        ImageType[] ImageTypes = new ImageType[] { ImageType.UINT_8, ImageType.UINT_16, ImageType.UINT_32, ImageType.FLOAT, ImageType.INT_32, ImageType.INT_64, ImageType.BINARY, ImageType.INT_8, ImageType.INT_16, ImageType.DOUBLE, ImageType.FCOMPLEX };
        ImageInfo[] ImageInfos = new ImageInfo[] { ImageInfo.NONE, ImageInfo.NEGATIVE, ImageInfo.RGB_INTERLEAVED, ImageInfo.RGB_BAYER_R_FIRST, ImageInfo.RGB_ARRAY, ImageInfo.YUV_422_INTERLEAVED, ImageInfo.LABALPHA, ImageInfo.TOP_DOWN, ImageInfo.COMPLEX_REAL_IMAGINARY, ImageInfo.COMPLEX_MAG_PHASE, ImageInfo.COMPLEX_POLAR };

        public ImageSizeForm()
        {
            InitializeComponent();
        }

        public virtual ImageSize ImageSize
        {
            get { return m_ImageSize; }
            set { m_ImageSize = value; }
        }

        public virtual int AllocateOption
        {
            get { return m_AllocateOption; }
            set { m_AllocateOption = value; }
        }

        private void ImageSizeForm_Load(object sender, EventArgs e)
        {
            foreach (var imgType in ImageTypes)
            {
                comboImageType.Items.Add(imgType.ToString());
            }
            // Selecting 0 first leaves a valid index in place if Refresh finds no match below.
            comboImageType.SelectedIndex = 0;
            foreach (var imgInfo in ImageInfos)
            {
                comboImageInfo.Items.Add(imgInfo.ToString());
            }
            comboImageInfo.SelectedIndex = 0;
            Refresh();
        }

        public override void Refresh()
        {
            numericHorzSize.Value = this.ImageSize.HorzSize;
            numericVertSize.Value = this.ImageSize.VertSize;
            numericChannel.Value = this.ImageSize.Channel;
            numericDepth.Value = this.ImageSize.Depth;
            // Any nonzero option, not only 1, leaves the box unchecked.
            checkUseDIB.Checked = (AllocateOption == 0);

            {
                // Linear search for the current type; for example UINT_32 is at position 2, so
                // item 2 is selected, while a type missing from the array keeps the earlier
                // selection.
                int i = 0;
                foreach (var imgType in ImageTypes)
                {
                    if (imgType == this.ImageSize.ImageType) comboImageType.SelectedIndex = i;
                    i++;
                }
            }
            {
                int i = 0;
                foreach (var imgInfo in ImageInfos)
                {
                    if (imgInfo == this.ImageSize.ImageInfo) comboImageInfo.SelectedIndex = i;
                    i++;
                }
            }
        }

        public virtual void UpdateData()
        {
            // A fresh value is built and assigned as a whole rather than editing the stored one
            // field by field.
            ImageSize imgSize = new ImageSize();
            imgSize.HorzSize = (int) numericHorzSize.Value;
            imgSize.VertSize = (int) numericVertSize.Value;
            imgSize.Channel = (int) numericChannel.Value;
            imgSize.Depth = (int) numericDepth.Value;
            imgSize.ImageType = ImageTypes[comboImageType.SelectedIndex];
            imgSize.ImageInfo = ImageInfos[comboImageInfo.SelectedIndex];
            this.ImageSize = imgSize;
            AllocateOption = (checkUseDIB.Checked ? 0 : 1);
        }

        /// <summary>
        /// buttonOK carries DialogResult.OK, so the dialog reports OK even when UpdateData throws
        /// and its exception is discarded here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateData();
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Selecting all text on entry lets typing replace the whole number instead of inserting
        /// into it.
        /// </summary>
        private void numericHorzSize_Enter(object sender, EventArgs e)
        {
            numericHorzSize.Select(0, numericHorzSize.Text.Length);
        }

        private void numericVertSize_Enter(object sender, EventArgs e)
        {
            numericVertSize.Select(0, numericVertSize.Text.Length);
        }

        private void numericChannel_Enter(object sender, EventArgs e)
        {
            numericChannel.Select(0, numericChannel.Text.Length);
        }

        private void numericDepth_Enter(object sender, EventArgs e)
        {
            numericDepth.Select(0, numericDepth.Text.Length);
        }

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
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupSize = new GroupBox();
            this.comboImageType = new ComboBox();
            this.numericChannel = new NumericUpDown();
            this.numericVertSize = new NumericUpDown();
            this.numericHorzSize = new NumericUpDown();
            this.labelChannel = new Label();
            this.labelImageType = new Label();
            this.labelVertSize = new Label();
            this.labelHorzSize = new Label();
            this.groupOption = new GroupBox();
            this.checkUseDIB = new CheckBox();
            this.comboImageInfo = new ComboBox();
            this.labelDepth = new Label();
            this.numericDepth = new NumericUpDown();
            this.labelImageInfo = new Label();
            this.groupSize.SuspendLayout();
            ((ISupportInitialize)(this.numericChannel)).BeginInit();
            ((ISupportInitialize)(this.numericVertSize)).BeginInit();
            ((ISupportInitialize)(this.numericHorzSize)).BeginInit();
            this.groupOption.SuspendLayout();
            ((ISupportInitialize)(this.numericDepth)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(93, 313);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(174, 313);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // groupSize
            // 
            this.groupSize.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupSize.Controls.Add(this.comboImageType);
            this.groupSize.Controls.Add(this.numericChannel);
            this.groupSize.Controls.Add(this.numericVertSize);
            this.groupSize.Controls.Add(this.numericHorzSize);
            this.groupSize.Controls.Add(this.labelChannel);
            this.groupSize.Controls.Add(this.labelImageType);
            this.groupSize.Controls.Add(this.labelVertSize);
            this.groupSize.Controls.Add(this.labelHorzSize);
            this.groupSize.Location = new Point(12, 12);
            this.groupSize.Name = "groupSize";
            this.groupSize.Size = new Size(237, 150);
            this.groupSize.TabIndex = 3;
            this.groupSize.TabStop = false;
            this.groupSize.Text = "Size";
            // 
            // comboImageType
            // 
            this.comboImageType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboImageType.FormattingEnabled = true;
            this.comboImageType.Location = new Point(112, 80);
            this.comboImageType.Name = "comboImageType";
            this.comboImageType.Size = new Size(118, 20);
            this.comboImageType.TabIndex = 5;
            // 
            // numericChannel
            // 
            this.numericChannel.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.numericChannel.Location = new Point(112, 108);
            this.numericChannel.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.numericChannel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericChannel.Name = "numericChannel";
            this.numericChannel.Size = new Size(119, 23);
            this.numericChannel.TabIndex = 7;
            this.numericChannel.TextAlign = HorizontalAlignment.Right;
            this.numericChannel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericChannel.Enter += new EventHandler(this.numericChannel_Enter);
            // 
            // numericVertSize
            // 
            this.numericVertSize.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.numericVertSize.Location = new Point(112, 48);
            this.numericVertSize.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            this.numericVertSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericVertSize.Name = "numericVertSize";
            this.numericVertSize.Size = new Size(119, 23);
            this.numericVertSize.TabIndex = 3;
            this.numericVertSize.TextAlign = HorizontalAlignment.Right;
            this.numericVertSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericVertSize.Enter += new EventHandler(this.numericVertSize_Enter);
            // 
            // numericHorzSize
            // 
            this.numericHorzSize.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.numericHorzSize.Location = new Point(112, 18);
            this.numericHorzSize.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            this.numericHorzSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericHorzSize.Name = "numericHorzSize";
            this.numericHorzSize.Size = new Size(119, 23);
            this.numericHorzSize.TabIndex = 1;
            this.numericHorzSize.TextAlign = HorizontalAlignment.Right;
            this.numericHorzSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericHorzSize.Enter += new EventHandler(this.numericHorzSize_Enter);
            // 
            // labelChannel
            // 
            this.labelChannel.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelChannel.Location = new Point(6, 108);
            this.labelChannel.Name = "labelChannel";
            this.labelChannel.Size = new Size(100, 23);
            this.labelChannel.TabIndex = 6;
            this.labelChannel.Text = "Channel";
            this.labelChannel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelImageType
            // 
            this.labelImageType.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelImageType.Location = new Point(6, 78);
            this.labelImageType.Name = "labelImageType";
            this.labelImageType.Size = new Size(100, 23);
            this.labelImageType.TabIndex = 4;
            this.labelImageType.Text = "ImageType";
            this.labelImageType.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelVertSize
            // 
            this.labelVertSize.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelVertSize.Location = new Point(6, 48);
            this.labelVertSize.Name = "labelVertSize";
            this.labelVertSize.Size = new Size(100, 23);
            this.labelVertSize.TabIndex = 2;
            this.labelVertSize.Text = "VertSize";
            this.labelVertSize.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelHorzSize
            // 
            this.labelHorzSize.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelHorzSize.Location = new Point(6, 18);
            this.labelHorzSize.Name = "labelHorzSize";
            this.labelHorzSize.Size = new Size(100, 23);
            this.labelHorzSize.TabIndex = 0;
            this.labelHorzSize.Text = "HorzSize";
            this.labelHorzSize.TextAlign = ContentAlignment.MiddleRight;
            // 
            // groupOption
            // 
            this.groupOption.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupOption.Controls.Add(this.checkUseDIB);
            this.groupOption.Controls.Add(this.comboImageInfo);
            this.groupOption.Controls.Add(this.labelDepth);
            this.groupOption.Controls.Add(this.numericDepth);
            this.groupOption.Controls.Add(this.labelImageInfo);
            this.groupOption.Location = new Point(12, 168);
            this.groupOption.Name = "groupOption";
            this.groupOption.Size = new Size(237, 123);
            this.groupOption.TabIndex = 4;
            this.groupOption.TabStop = false;
            this.groupOption.Text = "Option";
            // 
            // checkUseDIB
            // 
            this.checkUseDIB.AutoSize = true;
            this.checkUseDIB.Location = new Point(112, 85);
            this.checkUseDIB.Name = "checkUseDIB";
            this.checkUseDIB.Size = new Size(67, 16);
            this.checkUseDIB.TabIndex = 4;
            this.checkUseDIB.Text = "Use DIB";
            this.checkUseDIB.UseVisualStyleBackColor = true;
            // 
            // comboImageInfo
            // 
            this.comboImageInfo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboImageInfo.FormattingEnabled = true;
            this.comboImageInfo.Location = new Point(112, 50);
            this.comboImageInfo.Name = "comboImageInfo";
            this.comboImageInfo.Size = new Size(118, 20);
            this.comboImageInfo.TabIndex = 3;
            // 
            // labelDepth
            // 
            this.labelDepth.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelDepth.Location = new Point(6, 18);
            this.labelDepth.Name = "labelDepth";
            this.labelDepth.Size = new Size(100, 23);
            this.labelDepth.TabIndex = 0;
            this.labelDepth.Text = "Depth";
            this.labelDepth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numericDepth
            // 
            this.numericDepth.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.numericDepth.Location = new Point(112, 18);
            this.numericDepth.Maximum = new decimal(new int[] { 64, 0, 0, 0 });
            this.numericDepth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericDepth.Name = "numericDepth";
            this.numericDepth.Size = new Size(119, 23);
            this.numericDepth.TabIndex = 1;
            this.numericDepth.TextAlign = HorizontalAlignment.Right;
            this.numericDepth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericDepth.Enter += new EventHandler(this.numericDepth_Enter);
            // 
            // labelImageInfo
            // 
            this.labelImageInfo.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelImageInfo.Location = new Point(6, 48);
            this.labelImageInfo.Name = "labelImageInfo";
            this.labelImageInfo.Size = new Size(100, 23);
            this.labelImageInfo.TabIndex = 2;
            this.labelImageInfo.Text = "ImageInfo";
            this.labelImageInfo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ImageSizeForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(261, 351);
            this.Controls.Add(this.groupOption);
            this.Controls.Add(this.groupSize);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ImageSizeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Image size";
            this.Load += new EventHandler(this.ImageSizeForm_Load);
            this.groupSize.ResumeLayout(false);
            ((ISupportInitialize)(this.numericChannel)).EndInit();
            ((ISupportInitialize)(this.numericVertSize)).EndInit();
            ((ISupportInitialize)(this.numericHorzSize)).EndInit();
            this.groupOption.ResumeLayout(false);
            this.groupOption.PerformLayout();
            ((ISupportInitialize)(this.numericDepth)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
