/*
 * Password prompt whose OK button is enabled only while the typed text equals the expected
 * Password, compared with ordinary string equality.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FVIL.Forms
{
    class LoginForm : Form
    {
        private IContainer components = null;
        private TextBox textPassword;
        private Label labelPassword;
        private Button buttonOK;
        private Button buttonCancel;

        string m_Password = "";

        public LoginForm()
        {
            InitializeComponent();
        }

        public LoginForm(string password)
        {
            InitializeComponent();
            Password = password;
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // With an empty expected password OK starts enabled; with "abc" it stays disabled
            // until the box holds exactly abc.
            if (Password.Length != 0)
            {
                buttonOK.Enabled = false;
            }
        }

        public virtual string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        private void textPassword_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so typing past a match (abcd) disables OK again; with an
            // empty Password any typed text disables it.
            buttonOK.Enabled = (textPassword.Text == Password);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            this.textPassword = new TextBox();
            this.labelPassword = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // textPassword
            // 
            this.textPassword.Location = new Point(130, 12);
            this.textPassword.Name = "textPassword";
            this.textPassword.PasswordChar = '*';
            this.textPassword.Size = new Size(252, 19);
            this.textPassword.TabIndex = 2;
            this.textPassword.TextChanged += new EventHandler(this.textPassword_TextChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.ForeColor = Color.White;
            this.labelPassword.Location = new Point(13, 12);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new Size(111, 19);
            this.labelPassword.TabIndex = 1;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.BackColor = Color.FromArgb(64, 64, 64);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.ForeColor = Color.White;
            this.buttonOK.Image = ((Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new Point(177, 49);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(100, 32);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.BackColor = Color.FromArgb(64, 64, 64);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ForeColor = Color.White;
            this.buttonCancel.Image = ((Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new Point(283, 49);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(100, 32);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(394, 93);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textPassword);
            this.ForeColor = Color.Silver;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "LoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login";
            this.Load += new EventHandler(this.LoginForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
