/*
 * Shows a grabber's settings in a PropertyGrid and drives its capture from a toolbar. The grid
 * shows the thread's Controller when there is one, and otherwise the thread itself. A UI timer
 * runs only between Load and FormClosing; it polls IsBusy to enable Grab and to check Run. The
 * click handlers call Start or Stop and report any exception in a message box. The two property
 * buttons cast the Controller to FVIL.DS.CFviGrabber and open its capture or output-pin dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using FVIL;

namespace FVIL.Imaging
{
	internal class GrabberPropertyFormDS : System.Windows.Forms.Form
	{
		private GrabberThread m_GrabberThread = null;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolStrip toolbar;
		public System.Windows.Forms.StatusStrip statusbar;
		public System.Windows.Forms.PropertyGrid propertyParam;
		private System.Windows.Forms.ToolStripButton toolCameraGrab;
		private System.Windows.Forms.ToolStripButton toolCameraRun;
		private System.Windows.Forms.Timer timerUpdateUI;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolDeviceProperty;
        private ToolStripButton toolOutpin;

		public GrabberPropertyFormDS()
		{
			InitializeComponent();
		}

		public GrabberPropertyFormDS(GrabberThread thread)
		{
			InitializeComponent();

			GrabberThread = thread;
            // A null thread falls to the else branch, which leaves the grid with no selected
            // object.
            if ( thread != null && thread.Controller != null )
            {
                propertyParam.SelectedObject = thread.Controller;
            }
            else
            {
                propertyParam.SelectedObject = thread;
            }	
		}

		public virtual GrabberThread GrabberThread
		{
			get
			{
				return m_GrabberThread;
			}
			set
			{
				m_GrabberThread = value;
			}
		}

		protected virtual void GrabberPropertyForm_Load(object sender, System.EventArgs e)
		{
			// The timer drives timerUpdateUI_Tick, and stopping it at FormClosing keeps ticks from
			// touching the toolbar while the form closes.
			timerUpdateUI.Enabled = true;
		}

		protected virtual void GrabberPropertyForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			timerUpdateUI.Enabled = false;
		}

		protected virtual void timerUpdateUI_Tick(object sender, System.EventArgs e)
		{
			// Grab is usable only when a thread is present and idle. Run stays enabled whenever a
			// thread exists, and its checked state mirrors IsBusy. For example, a busy thread
			// gives Grab disabled and Run enabled and checked.
			bool	enabled = (null != GrabberThread);
			bool	running = (null != GrabberThread ? GrabberThread.IsBusy : false);

			this.toolCameraGrab.Enabled = (enabled && !running);

			this.toolCameraRun.Enabled = enabled;
			this.toolCameraRun.Checked = running;
		}

		protected virtual void toolCameraGrab_Click(object sender, System.EventArgs e)
		{
			if ( null == GrabberThread ){ return; }

			try
			{
				GrabberThread.Start(1);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected virtual void toolCameraRun_Click(object sender, System.EventArgs e)
		{
			if ( null == GrabberThread ){ return; }

			try
			{
				// Run works as a toggle: a busy thread is stopped and an idle one is started.
				if ( GrabberThread.IsBusy )
				{
					GrabberThread.Stop();
				}
				else
				{
					GrabberThread.Start(0);
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// components owns timerUpdateUI, so disposing it also disposes the timer.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GrabberPropertyFormDS));
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.toolCameraGrab = new System.Windows.Forms.ToolStripButton();
			this.toolCameraRun = new System.Windows.Forms.ToolStripButton();
			this.statusbar = new System.Windows.Forms.StatusStrip();
			this.propertyParam = new System.Windows.Forms.PropertyGrid();
			this.timerUpdateUI = new System.Windows.Forms.Timer(this.components);
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolDeviceProperty = new System.Windows.Forms.ToolStripButton();
			this.toolOutpin = new System.Windows.Forms.ToolStripButton();
			this.toolbar.SuspendLayout();
			this.SuspendLayout();
			this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolCameraGrab,
			this.toolCameraRun,
			this.toolStripSeparator1,
			this.toolDeviceProperty,
			this.toolOutpin});
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolbar.Size = new System.Drawing.Size(384, 35);
			this.toolbar.TabIndex = 0;
			this.toolbar.Text = "toolbar";
			this.toolCameraGrab.AutoSize = false;
			this.toolCameraGrab.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolCameraGrab.Image = ((System.Drawing.Image)(resources.GetObject("toolCameraGrab.Image")));
			this.toolCameraGrab.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCameraGrab.Name = "toolCameraGrab";
			this.toolCameraGrab.Size = new System.Drawing.Size(48, 32);
			this.toolCameraGrab.Text = "Grab";
			this.toolCameraGrab.Click += new System.EventHandler(this.toolCameraGrab_Click);
			this.toolCameraRun.AutoSize = false;
			this.toolCameraRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolCameraRun.Image = ((System.Drawing.Image)(resources.GetObject("toolCameraRun.Image")));
			this.toolCameraRun.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCameraRun.Name = "toolCameraRun";
			this.toolCameraRun.Size = new System.Drawing.Size(48, 32);
			this.toolCameraRun.Text = "Run";
			this.toolCameraRun.Click += new System.EventHandler(this.toolCameraRun_Click);
			this.statusbar.Location = new System.Drawing.Point(0, 460);
			this.statusbar.Name = "statusbar";
			this.statusbar.Size = new System.Drawing.Size(384, 22);
			this.statusbar.TabIndex = 1;
			this.statusbar.Text = "statusStrip1";
			this.propertyParam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyParam.Location = new System.Drawing.Point(0, 35);
			this.propertyParam.Name = "propertyParam";
			this.propertyParam.Size = new System.Drawing.Size(384, 425);
			this.propertyParam.TabIndex = 2;
			this.timerUpdateUI.Interval = 1;
			this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
			this.toolDeviceProperty.AutoSize = false;
			this.toolDeviceProperty.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolDeviceProperty.Image = ((System.Drawing.Image)(resources.GetObject("toolDeviceProperty.Image")));
			this.toolDeviceProperty.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolDeviceProperty.Name = "toolDeviceProperty";
			this.toolDeviceProperty.Size = new System.Drawing.Size(32, 32);
			this.toolDeviceProperty.Text = "Device Property";
			this.toolDeviceProperty.Click += new System.EventHandler(this.toolDeviceProperty_Click);
			this.toolOutpin.AutoSize = false;
			this.toolOutpin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolOutpin.Image = ((System.Drawing.Image)(resources.GetObject("toolOutpin.Image")));
			this.toolOutpin.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOutpin.Name = "toolOutpin";
			this.toolOutpin.Size = new System.Drawing.Size(32, 32);
			this.toolOutpin.Text = "Outpin Property";
			this.toolOutpin.Click += new System.EventHandler(this.toolOutpin_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 482);
			this.Controls.Add(this.propertyParam);
			this.Controls.Add(this.statusbar);
			this.Controls.Add(this.toolbar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GrabberPropertyFormDS";
			this.Text = "Grabber Property";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GrabberPropertyForm_FormClosing);
			this.Load += new System.EventHandler(this.GrabberPropertyForm_Load);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        private void toolDeviceProperty_Click(object sender, EventArgs e)
        {
            try
            {
                // Every return inside try still runs finally, which re-enables the button. A
                // Controller of any type other than CFviGrabber makes the cast throw
                // InvalidCastException, which is shown as a warning.
                if (!this.toolDeviceProperty.Enabled) { return; }
                if (null == GrabberThread) { return; }
                if ( GrabberThread.Controller == null ) { return; }
                // While the dialog call runs, the disabled button makes a repeated click return at
                // the Enabled check above.
                this.toolDeviceProperty.Enabled = false;
                var ctrl =(global::FVIL.DS.CFviGrabber)  GrabberThread.Controller;
                ctrl.OpenPropertyDialog(this, "Device ", global::FVIL.DS.PropertyDialogType.Capture);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.toolDeviceProperty.Enabled = true;
            }
        }

        private void toolOutpin_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.toolDeviceProperty.Enabled) { return; }
                if (null == GrabberThread) { return; }
                if ( GrabberThread.Controller == null ) { return; }
                this.toolOutpin.Enabled = false;
                var ctrl = (global::FVIL.DS.CFviGrabber) GrabberThread.Controller;
                ctrl.OpenPropertyDialog(this, "Outpin ", global::FVIL.DS.PropertyDialogType.CaptureOut);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.toolOutpin.Enabled = true;
            }
        }
	}
}
