/*
 * Dialog that shows a ParserInfo in the property grid on the Base tab and its DeviceInfo in a
 * second grid on the Device tab; the OK and Cancel toolbar buttons only set DialogResult and
 * close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FVIL.Parser {
    internal class ParserPropertyForm : Form {
        private IContainer components;
        private StatusStrip statusbar;
        private ToolStrip toolbar;
        private PropertyGrid propertyBase;
        private TabControl PropertyTab;
        private TabPage TabPageBase;
        private TabPage TabPageDevice;
        private PropertyGrid propertyDevice;
        private ToolStripButton toolCancel;
        private ToolStripButton toolOK;
        public ParserPropertyForm() {
            this.InitializeComponent();
        }
        /// <summary>
        /// ParserInfo must be set before the form loads, because the Load handler reads
        /// ParserInfo.DeviceInfo and a null ParserInfo throws there.
        /// </summary>
        public ParserPropertyForm(ParserInfo info) {
            this.ParserInfo = info;
            this.InitializeComponent();
        }

        private ParserInfo m_ParserInfo;

        private void ParserPropertyForm_Load(object sender, EventArgs e) {
            // PropertyGrid writes edits straight into the selected objects, so Cancel reports the
            // choice but does not undo changes already made.
            this.propertyBase.SelectedObject = this.ParserInfo;
            this.propertyDevice.SelectedObject = this.ParserInfo.DeviceInfo;
        }
        public virtual ParserInfo ParserInfo {
            get { return m_ParserInfo; }
            set { m_ParserInfo = value; }
        }
        private void toolOK_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void toolCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParserPropertyForm));
			this.statusbar = new System.Windows.Forms.StatusStrip();
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.toolCancel = new System.Windows.Forms.ToolStripButton();
			this.toolOK = new System.Windows.Forms.ToolStripButton();
			this.propertyBase = new System.Windows.Forms.PropertyGrid();
			this.PropertyTab = new System.Windows.Forms.TabControl();
			this.TabPageBase = new System.Windows.Forms.TabPage();
			this.TabPageDevice = new System.Windows.Forms.TabPage();
			this.propertyDevice = new System.Windows.Forms.PropertyGrid();
			this.toolbar.SuspendLayout();
			this.PropertyTab.SuspendLayout();
			this.TabPageBase.SuspendLayout();
			this.TabPageDevice.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusbar
			// 
			this.statusbar.Location = new System.Drawing.Point(0, 421);
			this.statusbar.Name = "statusbar";
			this.statusbar.Size = new System.Drawing.Size(504, 22);
			this.statusbar.TabIndex = 1;
			this.statusbar.Text = "statusbar";
			// 
			// toolbar
			// 
			this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolCancel,
            this.toolOK});
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolbar.Size = new System.Drawing.Size(504, 35);
			this.toolbar.TabIndex = 2;
			this.toolbar.Text = "toolbar";
			// 
			// toolCancel
			// 
			this.toolCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolCancel.AutoSize = false;
			this.toolCancel.Image = ((System.Drawing.Image)(resources.GetObject("toolCancel.Image")));
			this.toolCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCancel.Name = "toolCancel";
			this.toolCancel.Size = new System.Drawing.Size(72, 32);
			this.toolCancel.Text = "Cancel";
			this.toolCancel.Click += new System.EventHandler(this.toolCancel_Click);
			// 
			// toolOK
			// 
			this.toolOK.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolOK.AutoSize = false;
			this.toolOK.Image = ((System.Drawing.Image)(resources.GetObject("toolOK.Image")));
			this.toolOK.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOK.Name = "toolOK";
			this.toolOK.Size = new System.Drawing.Size(72, 32);
			this.toolOK.Text = "OK";
			this.toolOK.Click += new System.EventHandler(this.toolOK_Click);
			// 
			// propertyBase
			// 
			this.propertyBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyBase.Location = new System.Drawing.Point(3, 3);
			this.propertyBase.Name = "propertyBase";
			this.propertyBase.Size = new System.Drawing.Size(490, 348);
			this.propertyBase.TabIndex = 3;
			// 
			// PropertyTab
			// 
			this.PropertyTab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.PropertyTab.Controls.Add(this.TabPageBase);
			this.PropertyTab.Controls.Add(this.TabPageDevice);
			this.PropertyTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyTab.ItemSize = new System.Drawing.Size(96, 24);
			this.PropertyTab.Location = new System.Drawing.Point(0, 35);
			this.PropertyTab.Name = "PropertyTab";
			this.PropertyTab.SelectedIndex = 0;
			this.PropertyTab.Size = new System.Drawing.Size(504, 386);
			this.PropertyTab.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.PropertyTab.TabIndex = 2;
			// 
			// TabPageBase
			// 
			this.TabPageBase.Controls.Add(this.propertyBase);
			this.TabPageBase.Location = new System.Drawing.Point(4, 28);
			this.TabPageBase.Name = "TabPageBase";
			this.TabPageBase.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageBase.Size = new System.Drawing.Size(496, 354);
			this.TabPageBase.TabIndex = 0;
			this.TabPageBase.Text = "Base";
			this.TabPageBase.UseVisualStyleBackColor = true;
			// 
			// TabPageDevice
			// 
			this.TabPageDevice.Controls.Add(this.propertyDevice);
			this.TabPageDevice.Location = new System.Drawing.Point(4, 28);
			this.TabPageDevice.Name = "TabPageDevice";
			this.TabPageDevice.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageDevice.Size = new System.Drawing.Size(496, 354);
			this.TabPageDevice.TabIndex = 1;
			this.TabPageDevice.Text = "Device";
			this.TabPageDevice.UseVisualStyleBackColor = true;
			// 
			// propertyDevice
			// 
			this.propertyDevice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyDevice.Location = new System.Drawing.Point(3, 3);
			this.propertyDevice.Name = "propertyDevice";
			this.propertyDevice.Size = new System.Drawing.Size(490, 348);
			this.propertyDevice.TabIndex = 4;
			// 
			// ParserPropertyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(504, 443);
			this.Controls.Add(this.PropertyTab);
			this.Controls.Add(this.toolbar);
			this.Controls.Add(this.statusbar);
			this.Name = "ParserPropertyForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ParserInfo";
			this.Load += new System.EventHandler(this.ParserPropertyForm_Load);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.PropertyTab.ResumeLayout(false);
			this.TabPageBase.ResumeLayout(false);
			this.TabPageDevice.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
