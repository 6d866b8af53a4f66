/*
 * Borderless, semi-transparent Yes/No confirmation box that shows Message in a label; the buttons
 * close it with DialogResult.Yes or DialogResult.No through their DialogResult settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.Forms
{
    public class MsgBox : Form
    {
        private IContainer components = null;
        private Button buttonCancel;
        private Button buttonOK;
        private Label labelMsg;

        public MsgBox()
        {
            InitializeComponent();
        }

        public MsgBox(string message)
        {
            InitializeComponent();
            Message = message;
        }

        private void MsgBox_Load(object sender, EventArgs e)
        {
        }

        public virtual string Message
        {
            // Reads and writes the label directly, so it is only usable after InitializeComponent
            // has created labelMsg.
            get { return labelMsg.Text; }
            set { labelMsg.Text = value; }
        }

        private void MsgBox_Resize(object sender, EventArgs e)
        {
            // Rebuilt on each resize so the rounded clipping region, with 20-pixel corner
            // ellipses, matches the current Width and Height.
            IntPtr rgn = Win32.CreateRoundRectRgn(0, 0, this.Width, this.Height, 20, 20);
            Win32.SetWindowRgn(this.Handle, rgn, true);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MsgBox));
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.labelMsg = new Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = Color.FromArgb(64, 64, 64);
            this.buttonCancel.DialogResult = DialogResult.No;
            this.buttonCancel.ForeColor = Color.White;
            this.buttonCancel.Image = ((Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new Point(253, 57);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(100, 32);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "No";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = Color.FromArgb(64, 64, 64);
            this.buttonOK.DialogResult = DialogResult.Yes;
            this.buttonOK.ForeColor = Color.White;
            this.buttonOK.Image = ((Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new Point(127, 57);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(100, 32);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Yes";
            this.buttonOK.UseVisualStyleBackColor = false;
            // 
            // labelMsg
            // 
            this.labelMsg.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.labelMsg.ForeColor = Color.White;
            this.labelMsg.Location = new Point(11, 12);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new Size(459, 34);
            this.labelMsg.TabIndex = 1;
            this.labelMsg.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MsgBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(482, 101);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelMsg);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "MsgBox";
            this.Opacity = 0.75;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "LockForm";
            this.Load += new EventHandler(this.MsgBox_Load);
            this.Resize += new EventHandler(this.MsgBox_Resize);
            this.ResumeLayout(false);
        }
    }
}
