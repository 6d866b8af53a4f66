/*
 * Wraps a CFviGrabber as a designer component that relays its FrameValid notifications to the UI
 * thread. The grabber's handler runs on the sender thread, stores only the latest event arguments
 * and updates the inter-frame timing. A 1 ms Windows Forms timer then re-raises that stored event
 * through the public FrameValid event on the UI thread. Because only one pending argument is kept,
 * frames arriving between two ticks collapse into the last one. OpenDialog pauses this relay while
 * it tears down the graph, lets the user pick a device into Param, and rebuilds the graph.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace FVIL.DS
{
	/// <summary>
	/// Capture from Camera
	/// </summary>
	[Serializable()]
	[System.Drawing.ToolboxBitmap(typeof(FVIL.DS.CFviGrabberUI))]
	[FVIL.CFviDescriptionAttribute("T:FVIL.DS.CFviGrabberUI")]
	[System.ComponentModel.ToolboxItem(true)]
	public class CFviGrabberUI : System.ComponentModel.Component
	{
		/// <summary>
		/// Must run after InitializeComponent, which creates timerEventSender; before that the
		/// timer field is still null.
		/// </summary>
		private void _Constructor()
		{
			Controller.FrameValid += new GrabberEventHandler(OnFrameValid);
			timerEventSender.Enabled = true;
		}

		private CFviGrabber m_Controller = new CFviGrabber();
		private CFviGrabberParam m_Param = new CFviGrabberParam();
		/// <summary>
		/// Mean time between Done frames in ms, refreshed each time the grabber's frame total
		/// reaches a multiple of 30.
		/// </summary>
		private double m_TimeAve;
		private double m_TimeTotal;
		/// <summary>
		/// False until the first Done frame after construction or after a Stop, so the gap across a
		/// stop is never timed.
		/// </summary>
		private bool m_WatchEnabled;
		/// <summary>
		/// Written on the sender thread and cleared on the UI thread by the timer tick.
		/// </summary>
		private GrabberEventArgs m_EventArgs;
		private CFviTimeCounter m_Watch = new CFviTimeCounter();


		public CFviGrabberUI() : base()
		{
			InitializeComponent();
			_Constructor();
		}
		public CFviGrabberUI(IContainer container) : base()
		{
			// Adding to the container lets the container's disposal dispose this component as
			// well.
			container.Add(this);
			InitializeComponent();
			_Constructor();
		}


		/// <summary>取得。DirectShow Filter Graph の管理者</summary>
		[Category("Behavior")]
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberUI.Controller")]
		[Browsable(true)]
		[XmlIgnore()]
		public virtual CFviGrabber Controller
		{
			get
			{
				return m_Controller;
			}
		}

		/// <summary>取得または設定。DirectShow Filter Graph のパラメータ</summary>
		[Category("Behavior")]
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberUI.Param")]
		[Browsable(true)]
		public virtual CFviGrabberParam Param
		{
			get
			{
				return m_Param;
			}

			set
			{
				m_Param = value;
			}
		}

		/// <summary>取得。Frame Valid Event の平均経過時間 (ms)</summary>
		[Category("Behavior")]
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviGrabberUI.InterFrameTime")]
		[Browsable(true)]
		[XmlIgnore()]
		public virtual double InterFrameTime
		{
			get
			{
				return m_TimeAve;
			}
		}

		/// <summary>
		/// FrameValid 受信ハンドラ<br />
		/// Sender Timer で再度発生させる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks>コンテキストは Seader Thread</remarks>
		private void OnFrameValid(object sender, GrabberEventArgs e)
		{
			m_EventArgs = e;
			if (e.Status == GrabberEventStatus.Done)
			{
				if (!m_WatchEnabled)
				{
					m_Watch.Start();
					m_WatchEnabled = true;
				}
				else
				{
					// Each Done frame adds the watch reading to the running total; for example, 30
					// readings near 33.3 ms sum to about 1000 ms, giving an average of 33.3 ms
					// when FrameTotal reaches a multiple of 30.
					double time = m_Watch.GetTime(true);
					m_TimeTotal += time;

					if ((this.Controller.FrameTotal % 30) == 0)
					{
						m_TimeAve = m_TimeTotal / 30.0;
						m_TimeTotal = 0.0;
					}
				}
			}
			else if (e.Status == GrabberEventStatus.Stop)
			{
				m_WatchEnabled = false;
			}
		}


		private event GrabberEventHandler FrameValidEvent;		/// <summary>Frame が有効になったイベント</summary>
		public event GrabberEventHandler FrameValid
		{
			add
			{
				// Lock-free add: combines with a snapshot and publishes it only if the field still
				// holds that snapshot, retrying when another thread changed it in between so no
				// subscription is lost.
				GrabberEventHandler handler1 = this.FrameValidEvent;
				GrabberEventHandler handler2;
				do
				{
					handler2 = handler1;
					GrabberEventHandler handler3 = (GrabberEventHandler)System.Delegate.Combine(handler2, value);
					handler1 = System.Threading.Interlocked.CompareExchange(ref this.FrameValidEvent, handler3, handler2);
				}
				while (handler1 != handler2);
			}

			remove
			{
				// Same compare-and-swap retry as add, using Delegate.Remove.
				GrabberEventHandler handler1 = this.FrameValidEvent;
				GrabberEventHandler handler2;
				do
				{
					handler2 = handler1;
					GrabberEventHandler handler3 = (GrabberEventHandler)System.Delegate.Remove(handler2, value);
					handler1 = System.Threading.Interlocked.CompareExchange(ref this.FrameValidEvent, handler3, handler2);
				}
				while (handler1 != handler2);
			}
		}

		/// <summary>送信タイマ</summary>
		private void timerEventSender_Tick(object sender, System.EventArgs e)
		{
			// Clearing after raising delivers each stored event once; an event stored while
			// another is still pending overwrites it.
			if (m_EventArgs != null)
			{
				DoEvent(m_EventArgs);
				m_EventArgs = null;
			}
		}

		/// <summary>
		/// 再イベント生成
		/// </summary>
		/// <remarks>コンテキストは UI Thread</remarks>
		private void DoEvent(GrabberEventArgs e)
		{
			if (FrameValidEvent != null)
			{
				FrameValidEvent(this, e);
			}
		}


		// Public Methods

		/// <summary>ビデオデバイスを選択するダイアログを開く</summary>
		/// <returns></returns>
		public virtual System.Windows.Forms.DialogResult OpenDialog()
		{
			try
			{
				// Pausing the relay keeps stale frame events from being raised while the graph is
				// released and rebuilt.
				timerEventSender.Enabled = false;

				// Records the graph's state before Stop and Release so that a cancelled dialog can
				// restore it.
				bool is_created = m_Controller.IsCreated;
				bool is_busy = m_Controller.IsBusy;

				m_Controller.Stop();
				m_Controller.Release();

				var d = new SelectCameraForm(Param);
				var result = d.ShowDialog();

				if (result == System.Windows.Forms.DialogResult.OK)
				{
					// On OK the chosen device is written into Param, and the graph is both rebuilt
					// and run, even if it was idle before.
					d.GetParam(Param);
					is_created = true;
					is_busy = true;
				}

				// Example: a created but stopped graph whose dialog is cancelled is recreated from
				// the unchanged Param and validated, but not run.
				if (is_created)
				{
					m_Controller.Create(Param);
					m_Controller.Validate();
				}

				if (is_busy)
				{
					Controller.Run();
				}

				return result;
			}
			finally
			{
				// Runs even if Create, Validate or Run throws, so the relay always resumes.
				timerEventSender.Enabled = true;
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timerEventSender;

		// 設計サーフェスでサポートされない 
		// メソッドは、コード エディタで変更しないでください。
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerEventSender = new System.Windows.Forms.Timer(this.components);
			// 
			// timerEventSender
			// 
			this.timerEventSender.Interval = 1;
			this.timerEventSender.Tick += new System.EventHandler(this.timerEventSender_Tick);
		}
	}
}
