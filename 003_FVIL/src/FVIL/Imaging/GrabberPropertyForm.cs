/*
 * Provides a grabber property dialog with Grab and Run buttons, and GrabberThreadDS, a
 * single-channel grabber thread over a DS.CFviGrabber controller. The thread's constructor checks
 * the controller and buffer count, then Setup allocates CFviImage buffers, hands them to the
 * controller once it reports IsCreated, and subscribes to FrameValid. OnFrameValid turns each
 * FrameValid event into a GrabberEventArgs raised through DoEvent. Start, Stop and the sync, async
 * and continuous interfaces all drive the controller's Run, Stop and Images list. Dispose reverses
 * Setup: it unsubscribes, stops, waits for idle, then frees the buffers, which cannot be freed
 * while busy.
 */
using System;
using FVIL.Data;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;
using braderio;

namespace FVIL.Imaging
{
	#region GrabberPropertyForm
	/// <summary>
	/// Edits the controller's properties when one exists, otherwise the thread's own, and offers
	/// one-shot and continuous capture.
	/// </summary>
	class GrabberPropertyForm : Form
	{
		/// <summary>
		/// May be null; each timer tick then disables both buttons, and both click handlers return
		/// at once.
		/// </summary>
		private GrabberThread m_GrabberThread;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolStrip toolbar;
		public System.Windows.Forms.StatusStrip statusbar;
		public System.Windows.Forms.PropertyGrid propertyParam;
		private System.Windows.Forms.ToolStripButton toolCameraGrab;
		private System.Windows.Forms.ToolStripButton toolCameraRun;
		private System.Windows.Forms.Timer timerUpdateUI;

		public GrabberPropertyForm()
		{
			InitializeComponent();
		}

		public GrabberPropertyForm(GrabberThread thread)
		{
			InitializeComponent();

			this.GrabberThread = thread;
			// With a controller the grid edits the camera settings directly; with a null thread
			// the grid is given null.
			if(thread != null && thread.Controller != null)
			{
				this.propertyParam.SelectedObject = thread.Controller;
			}
			else
			{
				this.propertyParam.SelectedObject = thread;
			}
		}

		public virtual GrabberThread GrabberThread
		{
			set{ m_GrabberThread = value; }
			get{ return m_GrabberThread; }
		}

		protected virtual void GrabberPropertyForm_Load(object sender, System.EventArgs e)
		{
			// The timer polls only while the form is open: Load enables it and FormClosing
			// disables it.
			timerUpdateUI.Enabled = true;
		}

		protected virtual void GrabberPropertyForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			timerUpdateUI.Enabled = false;
		}

		/// <summary>
		/// Polls IsBusy on each tick to keep the buttons in step. Grab is disabled while capturing,
		/// and Run shows checked while busy.
		/// </summary>
		protected virtual void timerUpdateUI_Tick(object sender, EventArgs e)
		{
			bool valid = this.GrabberThread != null;
			bool busy = (this.GrabberThread != null)?this.GrabberThread.IsBusy:false;

			toolCameraGrab.Enabled = (valid && !busy);
			toolCameraRun.Enabled = (valid);
			toolCameraRun.Checked = busy;
		}

		protected virtual void toolCameraGrab_Click(object sender, System.EventArgs e)
		{
			if(this.GrabberThread == null) return;
			try
			{
				// One frame.
				this.GrabberThread.Start(1);
			}
			catch(Exception ex)
			{
				// Errors from the thread are shown in a box owned by this form instead of reaching
				// the message loop.
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected virtual void toolCameraRun_Click(object sender, System.EventArgs e)
		{
			if(this.GrabberThread == null) return;
			try
			{
				if(this.GrabberThread.IsBusy)
				{
					this.GrabberThread.Stop();
				}
				else
				{
					// Zero starts the continuous run. A second click stops it.
					this.GrabberThread.Start(0);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The timer was created in components, so disposing components also disposes it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Toolbar images and the icon come from the form's resource file, and the 1 ms timer
		/// interval makes the buttons update as often as the message loop allows.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GrabberPropertyForm));
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.toolCameraGrab = new System.Windows.Forms.ToolStripButton();
			this.toolCameraRun = new System.Windows.Forms.ToolStripButton();
			this.statusbar = new System.Windows.Forms.StatusStrip();
			this.propertyParam = new System.Windows.Forms.PropertyGrid();
			this.timerUpdateUI = new System.Windows.Forms.Timer(this.components);
			this.toolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolbar
			// 
			this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolCameraGrab,
            this.toolCameraRun});
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolbar.Size = new System.Drawing.Size(384, 35);
			this.toolbar.TabIndex = 0;
			this.toolbar.Text = "toolbar";
			// 
			// toolCameraGrab
			// 
			this.toolCameraGrab.AutoSize = false;
			this.toolCameraGrab.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolCameraGrab.Image = ((System.Drawing.Image)(resources.GetObject("toolCameraGrab.Image")));
			this.toolCameraGrab.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCameraGrab.Name = "toolCameraGrab";
			this.toolCameraGrab.Size = new System.Drawing.Size(48, 32);
			this.toolCameraGrab.Text = "Grab";
			this.toolCameraGrab.Click += new System.EventHandler(this.toolCameraGrab_Click);
			// 
			// toolCameraRun
			// 
			this.toolCameraRun.AutoSize = false;
			this.toolCameraRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolCameraRun.Image = ((System.Drawing.Image)(resources.GetObject("toolCameraRun.Image")));
			this.toolCameraRun.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCameraRun.Name = "toolCameraRun";
			this.toolCameraRun.Size = new System.Drawing.Size(48, 32);
			this.toolCameraRun.Text = "Run";
			this.toolCameraRun.Click += new System.EventHandler(this.toolCameraRun_Click);
			// 
			// statusbar
			// 
			this.statusbar.Location = new System.Drawing.Point(0, 460);
			this.statusbar.Name = "statusbar";
			this.statusbar.Size = new System.Drawing.Size(384, 22);
			this.statusbar.TabIndex = 1;
			this.statusbar.Text = "statusStrip1";
			// 
			// propertyParam
			// 
			this.propertyParam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyParam.Location = new System.Drawing.Point(0, 35);
			this.propertyParam.Name = "propertyParam";
			this.propertyParam.Size = new System.Drawing.Size(384, 425);
			this.propertyParam.TabIndex = 2;
			// 
			// timerUpdateUI
			// 
			this.timerUpdateUI.Interval = 1;
			this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
			// 
			// GrabberPropertyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 482);
			this.Controls.Add(this.propertyParam);
			this.Controls.Add(this.statusbar);
			this.Controls.Add(this.toolbar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GrabberPropertyForm";
			this.Text = "Grabber Property";
			this.Load += new System.EventHandler(this.GrabberPropertyForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GrabberPropertyForm_FormClosing);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	} // class GrabberPropertyForm
	#endregion

	#region GrabberThreadDS
	/// <summary>
	/// Single-channel grabber over a DS.CFviGrabber. Frames arrive through the controller's
	/// FrameValid event.
	/// </summary>
	class GrabberThreadDS : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
	{
		/// <summary>
		/// Used as Channels and as the outer loop count in BufferAlloc, so the buffer total is
		/// channels × buffer_num.
		/// </summary>
		public const int CHANNEL_MAX = 1;

		/// <summary>
		/// The thread's own buffers; Setup and Start give the controller this list itself, and
		/// BufferFree disposes them.
		/// </summary>
		protected List<CFviImage> Images = new List<CFviImage>();

		/// <summary>
		/// Set by the async Lock and sent as the only image on the async Start; null after Unlock.
		/// </summary>
		private CFviImage GrabImageASync_Buffer;
		/// <summary>
		/// The continuous Start gives the controller this list itself, so Lock and Unlock refuse to
		/// change it while the controller is busy.
		/// </summary>
		private List<CFviImage> ContinuousGrab_Buffer = new List<CFviImage>();

		public GrabberThreadDS(object controller, int buffer_num, bool is_attach)
		{
			// Checking the type here keeps the cast in GetController from failing; buffer_num must
			// be at least 1.
			if(!(controller is DS.CFviGrabber))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_OBJECT, this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
			if(buffer_num <= 0)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
			this.Controller = controller;
			this.BufferNum = buffer_num;
			// Setup runs at construction, so a new thread already owns buffers and listens to
			// FrameValid.
			Setup();
		}
		/// <summary>
		/// Dispose can throw, for example when BufferFree still sees capture running after the
		/// wait; the finalizer swallows that. Dispose suppresses finalization, so after an explicit
		/// Dispose this does not run.
		/// </summary>
		~GrabberThreadDS()
		{
			try
			{
				this.Dispose();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// コントローラを取得します
		/// </summary>
		/// <returns>コントローラ</returns>
		public virtual DS.CFviGrabber GetController()
		{
			return (DS.CFviGrabber)this.Controller;
		}

		[XmlIgnore]
		public override int Channels { get { return GrabberThreadDS.CHANNEL_MAX; } }

		protected override void Setup()
		{
			// The guard stops a repeated Setup from reallocating buffers or subscribing FrameValid
			// twice.
			if(IsSetuped) return;

			// Buffers are allocated before they are handed to the controller, and the event is
			// subscribed last.
			this.BufferAlloc(this.BufferNum);
			this.BufferValidate();

			DS.CFviGrabber cam = this.GetController();
			if(cam != null) cam.FrameValid += new DS.GrabberEventHandler(this.OnFrameValid);
			IsSetuped = true;
		}
		public override void Dispose()
		{
			GC.SuppressFinalize(this);
			DS.CFviGrabber cam = this.GetController();
			// Removing a new delegate works because delegates compare equal by target and method.
			if(cam != null) cam.FrameValid -= new DS.GrabberEventHandler(this.OnFrameValid);

			if(this.GetController() != null)
				this.GetController().Stop(true);
			else
				this.Stop();

			// Waits up to about 1000 × 1 ms for capture to end, because BufferFree throws
			// CFviException 31037 while busy.
			for(int i=0; i<1000; i++)
			{
				if(!this.IsBusy) break;
				Thread.Sleep(1);
			}

			this.BufferFree();
			// Clearing the flag lets a later Setup allocate and subscribe again.
			IsSetuped = false;
		}

		/// <summary>
		/// Frees first, so the list holds exactly CHANNEL_MAX × buffer_num images. For example, 1 ×
		/// 2 gives 2.
		/// </summary>
		protected virtual void BufferAlloc(int buffer_num)
		{
			this.BufferFree();
			for(int i=0; i<GrabberThreadDS.CHANNEL_MAX; i++)
			{
				for(int j=0; j<buffer_num; j++)
				{
					// Each buffer starts as an empty image; the controller's Validate is given
					// them once it reports IsCreated.
					this.Images.Add(new CFviImage());
				}
			}
		}

		protected virtual void BufferValidate()
		{
			// Buffers are handed over only once the controller reports IsCreated.
			if(this.GetController() != null && this.GetController().IsCreated)
			{
				this.GetController().Images = this.Images;
				this.GetController().Validate();
			}
		}

		protected virtual void BufferFree()
		{
			// Dispose waits for idle before calling this, so this throw is reached only if capture
			// outlasts that wait.
			if(this.IsBusy) throw new CFviException(FVIL.Video.ErrorCode.NOW_CAPTURING, System.Reflection.MethodBase.GetCurrentMethod().Name);
			for(int i=0; i<Images.Count; i++)
			{
				// Each image is disposed and its slot nulled before the list is emptied.
				if(Images[i] != null) (Images[i]).Dispose();
				Images[i] = null;
			}
			Images.Clear();
		}

		#region IGrabImageSync メンバー
		/// <summary>
		/// フレームを取得します．
		/// </summary>
		/// <param name="image">保存先</param>
		void IGrabImageSync.Grab(CFviImage image)
		{
			DS.CFviGrabber controller = this.GetController();
			// Grab blocks up to the controller's Timeout; a false result becomes a TIMEOUT error.
			if(!controller.Grab(image, controller.Timeout))
			{
				throw new CFviException(FVIL.ErrorCode.TIMEOUT, this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
		}
		#endregion

		#region IGrabImageASync メンバー
		void IGrabImageASync.Lock(CFviImage image)
		{
			// The async buffer can be changed only while the controller is idle (code 5).
			if(this.GetController().IsBusy) throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodBase.GetCurrentMethod().Name);
			this.GrabImageASync_Buffer = image;
		}

		void IGrabImageASync.Unlock()
		{
			if(this.GetController().IsBusy) throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodBase.GetCurrentMethod().Name);
			this.GrabImageASync_Buffer = null;
		}

		/// <summary>
		/// フレームを１枚グラブします。
		/// </summary>
		void IGrabImageASync.Start()
		{
			if(this.GetController().IsBusy) throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodBase.GetCurrentMethod().Name);
			DS.CFviGrabber controller = this.GetController();

			// A new one-image list replaces the controller's list, so the async grab writes only
			// into the locked buffer; Start(int) later sets the thread's own Images back.
			controller.Images = new List<CFviImage>();
			controller.Images.Add(this.GrabImageASync_Buffer);
			controller.Run(1);
		}

		void IGrabImageASync.Abort()
		{
			DS.CFviGrabber cam = this.GetController();
			if(cam == null) return;
			if(!cam.IsBusy) return;
			cam.Stop();
		}

		void IGrabImageASync.Wait()
		{
			DS.CFviGrabber cam = this.GetController();
			if(cam == null) return;
			// Polls every 1 ms with no time limit.
			while(cam.IsBusy)
			{
				System.Threading.Thread.Sleep(1);
			}
		}
		#endregion

		#region IContinuousGrab メンバー
		void IContinuousGrab.Lock(IEnumerable<CFviImage> images)
		{
			if(this.GetController().IsBusy) throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodBase.GetCurrentMethod().Name);
			ContinuousGrab_Buffer.Clear();
			ContinuousGrab_Buffer.AddRange(images);
		}

		void IContinuousGrab.Unlock()
		{
			if(this.GetController().IsBusy) throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodBase.GetCurrentMethod().Name);
			ContinuousGrab_Buffer.Clear();
		}

		void IContinuousGrab.Start(int num)
		{
			if(this.GetController().IsBusy) throw new CFviException(FVIL.ErrorCode.FAILED_TO_ACCESS, System.Reflection.MethodBase.GetCurrentMethod().Name);
			DS.CFviGrabber cam = this.GetController();

			// A negative count means one frame per locked buffer, so 3 locked images give Run(3).
			if(num < 0) num = ContinuousGrab_Buffer.Count;
			// The controller writes into the locked images themselves; a zero count is passed to
			// Run as it stands.
			cam.Images = ContinuousGrab_Buffer;
			cam.Run(num);
		}

		void IContinuousGrab.Stop()
		{
			DS.CFviGrabber cam = this.GetController();
			if(cam == null) return;
			if(!cam.IsBusy) return;
			cam.Stop();
			// Stop waits up to the controller's Timeout and throws code 53 if still running. Abort
			// below does not wait.
			if(!cam.Wait(cam.Timeout)) throw new CFviException(FVIL.ErrorCode.TIMEOUT, this.GetType().FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
		}

		void IContinuousGrab.Abort()
		{
			DS.CFviGrabber cam = this.GetController();
			if(cam == null) return;
			if(!cam.IsBusy) return;
			cam.Stop();
		}

		void IContinuousGrab.Wait()
		{
			DS.CFviGrabber cam = this.GetController();
			if(cam == null) return;
			while(cam.IsBusy)
			{
				System.Threading.Thread.Sleep(1);
			}
		}
		#endregion

		/// <summary>
		/// Runs the controller's Validate on each of the thread's own buffers.
		/// </summary>
		public override void Validate()
		{
			DS.CFviGrabber cam = this.GetController();
			foreach(CFviImage image in this.Images)
			{
				cam.Validate(image);
			}
		}

		public override void Validate(CFviImage image)
		{
			DS.CFviGrabber cam = this.GetController();
			cam.Validate(image);
		}

		public override void Validate(IEnumerable<CFviImage> images)
		{
			DS.CFviGrabber cam = this.GetController();
			foreach(CFviImage image in images)
			{
				cam.Validate(image);
			}
		}

		public override bool IsGrabbing { get{ return this.GetController().IsBusy; } }

		/// <summary>
		/// For example, "Timeout=500" sets Timeout to 500 and returns 500, and "ImageType=X" parses
		/// X as an ImageType name. A setter given no '=' has an empty args array, so args[0]
		/// throws.
		/// </summary>
		public override object SendCommand(string command)
		{
			if(this.Controller == null) throw new CFviException(FVIL.ErrorCode.NOT_CREATED, System.Reflection.MethodBase.GetCurrentMethod().Name);

			// Format is "Name=arg1,arg2"; a command without '=', such as "Validate", gets no
			// arguments. Parse errors propagate. An unknown name throws code 21. Setters return the
			// assigned value.
			string[] temp = command.Split(new char[] { '=' }, 2);
			string name = temp[0];	// command name
			// The split into name and arguments is limited to two parts, so "Timeout=1=2" gives
			// the single argument "1=2", which Int32.Parse rejects.
			string[] args = (temp.Length > 1) ? (temp[1]).Split(',') : new string[0];	// args

			switch(name)
			{
				case "Validate": this.GetController().Validate(); return null;
				case "Timeout": return (this.GetController().Timeout = Int32.Parse(args[0]));
				case "BppIn": return (this.GetController().BppIn = Int32.Parse(args[0]));
				case "ImageType": return (this.GetController().ImageType = (ImageType)Enum.Parse(typeof(ImageType), args[0]));
				case "UseDIB": return (this.GetController().UseDIB = Boolean.Parse(args[0]));
				default:
					throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
		}
		#region IPerformable メンバー
		[XmlIgnore]
		public override bool IsBusy { get{ return this.GetController().IsBusy; } }

		/// <summary>
		/// The loop count is the controller's FrameTotal, not a counter of this class.
		/// </summary>
		public override int ThreadLoopCount
		{
			// Start resets this to 0 before each run.
			get { return this.GetController().FrameTotal; }
			set { this.GetController().FrameTotal = value; }
		}

		/// <summary>
		/// 処理を開始します
		/// </summary>
		public override void Start()
		{
			this.Start(0);
		}

		/// <summary>
		/// 処理を開始します
		/// </summary>
		/// <param name="num">実行回数</param>
		public override void Start(int num)
		{
			if((this.GetController() != null) && !this.GetController().IsBusy)
			{
				// Nothing happens when there is no controller or it is already busy, so a second
				// Start during a run is ignored.
				this.ThreadLoopCount = 0;
				// Zero or a negative num is passed to Run as 0.
				this.ThreadLoopMax = (num <= 0) ? 0 : num;
				// Gives the controller the thread's own buffers again, replacing any list the
				// async or continuous Start set.
				this.GetController().Images = this.Images;
				this.GetController().Run(this.ThreadLoopMax);
			}
		}

		/// <summary>
		/// 処理を終了します
		/// </summary>
		public override void Stop()
		{
			// Does not wait for capture to end, unlike IContinuousGrab.Stop, which waits up to
			// Timeout.
			if(this.GetController() != null)
				this.GetController().Stop();
		}

		/// <summary>
		/// 処理を中止します
		/// </summary>
		public override void Abort()
		{
			// Same call as Stop: the controller is told to stop and nothing waits.
			if(this.GetController() != null)
				this.GetController().Stop();
		}
		#endregion

		protected override void GrabFunction()
		{
			// Capture is driven by the controller and reported via OnFrameValid, so this function
			// only sleeps 1000 ms.
			SafeSleep(1000);
		}

		/// <summary>
		/// プロパティダイアログを生成する
		/// </summary>
		/// <returns>プロパティダイアログ</returns>
		public override Form CreatePropertyDialog(params object[] options)
		{
			// The options are not used.
			return new GrabberPropertyFormDS(this);
		}

		protected virtual void OnFrameValid(object sender, DS.GrabberEventArgs e)
		{
			// On error the event carries the exception and an empty Images array.
			if(e.Exception == null)
			{
				// The single image goes through the one-image constructor, so Images is a
				// one-element array.
				this.DoEvent(this, new GrabberEventArgs(e.TimeStamp, e.Image));
			}
			else
			{
				this.DoEvent(this, new GrabberEventArgs(e.TimeStamp, e.Exception));
			}
		}
	} // internal class GrabberThreadDS
	#endregion
}
