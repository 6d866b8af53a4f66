/*
 * Shows 16 digital input and 16 digital output bits as coloured labels and reflects the state of
 * the DioThread passed to the constructor. The Load handler gathers the designer labels into the
 * DI and DO arrays, hooks their clicks and the thread's Interrupted event, and only then starts a
 * polling timer that repaints both bit rows from the thread. Clicking an output label flips that
 * bit on the thread; clicking an input label does the same only when the controller is a CFviDio
 * simulator. Interrupt results arrive on the thread's side, are marshalled to the UI thread, and
 * are shown in a text box that turns red and is reset to dark grey by a background worker about a
 * second later. Closing removes every handler that Load added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FVIL.IO
{
	/// <summary>
	/// DioTestForm16
	/// </summary>
	internal class DioTestForm16 : Form
	{

		#region Private Column Declrations
		/// <summary>
		/// ﾃﾞｼﾞﾀﾙ入力最大数
		/// </summary>
		// ---------------------------------------------------
		private const int _MAX_DIO_BIT = 16;

		/// <summary>
		/// DioThread
		/// </summary>
		private DioThread m_DioThread;
		/// <summary>
		/// Owns the polling timer, so Dispose releases it along with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region Private Column Declrations (controls)
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelDI00;
		private System.Windows.Forms.Label labelDI15;
		private System.Windows.Forms.Label labelDI14;
		private System.Windows.Forms.Label labelDI13;
		private System.Windows.Forms.Label labelDI12;
		private System.Windows.Forms.Label labelDI11;
		private System.Windows.Forms.Label labelDI10;
		private System.Windows.Forms.Label labelDI09;
		private System.Windows.Forms.Label labelDI08;
		private System.Windows.Forms.Label labelDI07;
		private System.Windows.Forms.Label labelDI06;
		private System.Windows.Forms.Label labelDI05;
		private System.Windows.Forms.Label labelDI04;
		private System.Windows.Forms.Label labelDI03;
		private System.Windows.Forms.Label labelDI02;
		private System.Windows.Forms.Label labelDI01;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label labelDO15;
		private System.Windows.Forms.Label labelDO14;
		private System.Windows.Forms.Label labelDO13;
		private System.Windows.Forms.Label labelDO12;
		private System.Windows.Forms.Label labelDO11;
		private System.Windows.Forms.Label labelDO10;
		private System.Windows.Forms.Label labelDO09;
		private System.Windows.Forms.Label labelDO08;
		private System.Windows.Forms.Label labelDO07;
		private System.Windows.Forms.Label labelDO06;
		private System.Windows.Forms.Label labelDO05;
		private System.Windows.Forms.Label labelDO04;
		private System.Windows.Forms.Label labelDO03;
		private System.Windows.Forms.Label labelDO02;
		private System.Windows.Forms.Label labelDO01;
		private System.Windows.Forms.Label labelDO00;
		/// <summary>
		/// Drives the periodic repaint; no Interval is set, so the WinForms default of 100 ms
		/// applies.
		/// </summary>
		private System.Windows.Forms.Timer timerUpdateUI;
		/// <summary>
		/// Shows the bits of the last interrupt, or a status text when the interrupt reported an
		/// exception.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxInterrupt;
		/// <summary>
		/// DI
		/// </summary>
		private Label[] DI = new Label[_MAX_DIO_BIT];
		/// <summary>
		/// DO
		/// </summary>
		private Label[] DO = new Label[_MAX_DIO_BIT];
		/// <summary>
		/// Only measures how long the interrupt box stays red; its completion restores the colour.
		/// </summary>
		private System.ComponentModel.BackgroundWorker workerThread;
		/// <summary>
		/// Starts or stops the thread's interrupt wait, and is kept in step with the thread's
		/// IsBusy by the timer.
		/// </summary>
		private System.Windows.Forms.CheckBox checkWaitInterrupt;
		private System.Windows.Forms.Button buttonInterruptStatus;
		/// <summary>
		/// DI_ON
		/// </summary>
		private Color _DI_ON_COLOR = Color.FromArgb(0xFF, 0x80, 0xFF);
		/// <summary>
		/// DI_OFF
		/// </summary>
		private Color _DI_OFF_COLOR = Color.FromArgb(0x80, 0x80, 0x80);
		/// <summary>
		/// DO_ON
		/// </summary>
		private Color _DO_ON_COLOR = Color.FromArgb(0x00, 0xFF, 0xFF);
		/// <summary>
		/// DO_OFF
		/// </summary>
		private Color _DO_OFF_COLOR = Color.FromArgb(0x80, 0x80, 0x80);
		/// <summary>
		/// INT_ON
		/// </summary>
		private Color _INT_ON_COLOR = Color.FromArgb(0xFF, 0x80, 0xFF);
		/// <summary>
		/// INT_OFF
		/// </summary>
		private Color _INT_OFF_COLOR = Color.FromArgb(0xC0, 0xC0, 0xC0);
		#endregion

		#region Protected Property Declrations
		/// <summary>
		/// DioThread
		/// </summary>
		// ---------------------------------------------------
		public DioThread DioThread
		{
			get { return m_DioThread; }
			protected set { m_DioThread = value; }
		}
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="thread"></param>
		public DioTestForm16(DioThread thread)
		{
			InitializeComponent();
			// May be null; the handlers below test for that before touching the thread.
			this.DioThread = thread;
		}

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFormLoad(object sender, EventArgs e)
		{
			if ((this.DioThread != null) &&
				(this.DioThread.Controller is FVIL.Dio.CFviDio))
			{
				FVIL.Dio.CFviDio controller = (FVIL.Dio.CFviDio)this.DioThread.Controller;
				FVIL.Dio.CFviDriverVersion version = controller.DriverVersion;
				this.Text += string.Format(
					" ({0}.{1}.{2}.{3}) DeviceID={4}",
					version.Major, version.Minor, version.Release, version.Build, controller.DeviceID
					);
			}
			for (int no = 0; no < _MAX_DIO_BIT; no++)
			{
				string labelNameDI = string.Format("labelDI{0:d2}", no);
				// Looks up the designer field by its composed name, e.g. no = 3 gives "labelDI03";
				// renaming a label field makes GetField return null and Load throws.
				DI[no] = (Label)this.GetType().GetField(
					labelNameDI,
					System.Reflection.BindingFlags.Instance |
					System.Reflection.BindingFlags.Public |
					System.Reflection.BindingFlags.NonPublic |
					System.Reflection.BindingFlags.DeclaredOnly).GetValue(this);

				string labelNameDO = string.Format("labelDO{0:d2}", no);
				DO[no] = (Label)this.GetType().GetField(
					labelNameDO,
					System.Reflection.BindingFlags.Instance |
					System.Reflection.BindingFlags.Public |
					System.Reflection.BindingFlags.NonPublic |
					System.Reflection.BindingFlags.DeclaredOnly).GetValue(this);
			}
			// Runs after both arrays are filled, so every entry is a label.
			foreach (Label label in DI)
			{
				label.Click += new EventHandler(DI_Button_Click);
			}
			foreach (Label label in DO)
			{
				label.Click += new EventHandler(DO_Button_Click);
			}
			if (this.DioThread != null)
			{
				try
				{
					// Paints the current state once so the labels are correct before the first
					// timer tick.
					_disp_di(this.DioThread.DI);
					_disp_do(this.DioThread.DO);
				}
				catch (CFviException cfe)
				{
					MessageBox.Show(cfe.Function + ", ErrorCode:" + cfe.ErrorCode.ToString(), "error");
				}
			}

			if (this.DioThread != null)
			{
				this.DioThread.Interrupted += this.OnInterrupted;
			}

			// The Send Interrupt button is shown only for a simulator CFviDio, matching the guard
			// in its click handler.
			buttonInterruptStatus.Visible = (this.DioThread != null) &&
			                                (this.DioThread.Controller is FVIL.Dio.CFviDio) &&
			                                (((FVIL.Dio.CFviDio)this.DioThread.Controller).IsSimulator);

			// Enabled last because each tick writes to the DI and DO arrays filled above.
			timerUpdateUI.Enabled = true;
		}

		/// <summary>
		/// Closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Stopped first so no tick repaints labels while handlers are being removed.
			timerUpdateUI.Enabled = false;
			foreach (Label label in DI)
			{
				// A fresh delegate removes the one added in Load because delegates compare equal
				// on target and method.
				label.Click -= new EventHandler(DI_Button_Click);
			}
			foreach (Label label in DO)
			{
				label.Click -= new EventHandler(DO_Button_Click);
			}

			if (this.DioThread != null)
			{
				this.DioThread.Interrupted -= this.OnInterrupted;
			}

		}

		/// <summary>
		/// Timer Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timerUpdateUI_Tick(object sender, EventArgs e)
		{
			if (this.DioThread != null)
			{
				try
				{
					// Read errors are dropped here, unlike in Load, so a failing device produces
					// no dialog on each tick.
					_disp_di(this.DioThread.DI);
					_disp_do(this.DioThread.DO);
				}
				catch (CFviException)
				{
				}
				// Writes the box and its colour only when IsBusy changed, so a running wait shows
				// as a pink, checked button.
				if (checkWaitInterrupt.Checked != this.DioThread.IsBusy)
				{
					checkWaitInterrupt.Checked = this.DioThread.IsBusy;
					checkWaitInterrupt.BackColor = (this.DioThread.IsBusy) ? Color.Pink : this.BackColor;
				}
			}
		}

		/// <summary>
		/// DI_Button_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DI_Button_Click(object sender, EventArgs e)
		{
			// Input bits can be changed only through a simulator controller; on real hardware the
			// click does nothing.
			if (this.DioThread == null)							return;
			if (!(this.DioThread.Controller is FVIL.Dio.CFviDio))	return;
			if (!((FVIL.Dio.CFviDio)this.DioThread.Controller).IsSimulator)	return;
			try
			{
				// Reads the whole word, flips the bit whose label was clicked and writes it back,
				// e.g. 0x0005 with labelDI01 clicked becomes 0x0007.
				uint value = this.DioThread.DI;
				for (int no = 0; no < DI.Length; no++)
				{
					if (ReferenceEquals(DI[no], sender))
					{
						bool bitval = Math.GetBit(value, no);
						value = Math.SetBit(value, no, !bitval);
						break;
					}
				}
				this.DioThread.DI = value;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}



		/// <summary>
		/// DO_Button_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DO_Button_Click(object sender, EventArgs e)
		{
			// Unlike inputs, outputs can be toggled on any controller.
			if (this.DioThread == null)		return;
			
			try
			{
				uint value = this.DioThread.DO;
				for (int no = 0; no < DO.Length; no++)
				{
					if (ReferenceEquals(DO[no], sender))
					{
						bool bitval = Math.GetBit(value, no);
						value = Math.SetBit(value, no, !bitval);
						break;
					}
				}
				// Written back even if no label matched sender, in which case the value is
				// unchanged.
				this.DioThread.DO = value;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}


		private void _disp_di(uint value)
		{
			// Walks all 32 bits of the word; the overload below ignores bits 16 to 31.
			for (int bit = 0; bit < 32; bit++)
			{
				this._disp_di(bit, Math.GetBit(value, bit));
			}
		}

		private void _disp_di(int bit, bool value)
		{
			// Bits at or above 16 have no label and are skipped.
			if (bit >= _MAX_DIO_BIT)
			{
				return;
			}
			DI[bit].BackColor = ((value) ? _DI_ON_COLOR : _DI_OFF_COLOR);
		}


		private void _disp_do(uint value)
		{
			for (int bit = 0; bit < 32; bit++)
			{
				this._disp_do(bit, Math.GetBit(value, bit));
			}
		}

		private void _disp_do(int bit, bool value)
		{
			if (bit >= _MAX_DIO_BIT)
			{
				return;
			}
			DO[bit].BackColor = ((value) ? _DO_ON_COLOR : _DO_OFF_COLOR);
		}

		/// <summary>
		/// The CheckBox has already flipped Checked when Click fires, so Checked is the state the
		/// user asked for.
		/// </summary>
		private void checkWaitInterrupt_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.checkWaitInterrupt.Checked)
				{
					if (!this.DioThread.IsBusy)
					{
						this.DioThread.Start();
					}
				}
				else
				{
					// Unchecking aborts the wait first and then stops the thread.
					this.DioThread.Abort();
					this.DioThread.Stop();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Raised off the UI thread; Invoke runs the handler on the UI thread and blocks the caller
		/// until it finishes.
		/// </summary>
		private void OnInterrupted(object sender, DioEventArgs e)
		{
			this.Invoke(new DioEventHandler(this.OnInterrupted_Invoker), sender, e);
		}

		private void OnInterrupted_Invoker(object sender, DioEventArgs e)
		{
			if (e.Exception == null)
			{
				// Splits the low 16 bits into bytes, e.g. DI = 0x1234 shows "00010010 00110100",
				// high byte first.
				byte diLo = (byte)(e.DI & 0xFF);
				byte diHi = (byte)((e.DI >> 8) & 0xFF);
				this.textBoxInterrupt.BackColor = Color.Red;
				this.textBoxInterrupt.Text =
					System.Convert.ToString(diHi, 2).PadLeft(8, '0') + " " +
					System.Convert.ToString(diLo, 2).PadLeft(8, '0');
				this._disp_di(e.DI);

				// A new interrupt during the red period does not restart the worker, so the
				// highlight ends about a second after the first one.
				if (!this.workerThread.IsBusy)
				{
					this.workerThread.RunWorkerAsync();
				}
			}
			else
			{

				if (e.Exception is CFviException)
				{
					int errorCode = ((CFviException)e.Exception).ErrorCode;
					// Known error codes get a fixed text; any other code is shown as "FAILED
					// (code)".
					switch (errorCode)
					{
						case 25:
							this.textBoxInterrupt.Text = "NOT_OPENED";
							break;
						case 13202:
							this.textBoxInterrupt.Text = "FAILED_TO_ACCESS";
							break;
						case 13204:
							this.textBoxInterrupt.Text = "ABORT";
							break;
						default:
							this.textBoxInterrupt.Text = "FAILED (" + errorCode.ToString() + ")";
							break;
					}
				}
				else
				{
					// Exceptions that are not CFviException show only "FAILED".
					this.textBoxInterrupt.Text = "FAILED";
				}
			}

		}

		/// <summary>
		/// Sleeps up to ten 100 ms steps, about one second, returning early if e.Cancel is set.
		/// </summary>
		private void workerThread_DoWork(object sender, DoWorkEventArgs e)
		{
			for (int i = 0; i < 10; i++)
			{
				if (e.Cancel)
				{
					return;
				}
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Runs on the UI thread when the worker ends, ending the red interrupt highlight.
		/// </summary>
		private void workerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.textBoxInterrupt.BackColor = Color.DarkGray;
		}

		/// <summary>
		/// Acts only for a simulator CFviDio, the same case in which Load makes the button visible.
		/// </summary>
		private void buttonInsterruptStatus_Click(object sender, EventArgs e)
		{
			if (this.DioThread == null)                                         return;
			if (!(this.DioThread.Controller is FVIL.Dio.CFviDio))               return;
			if (!((FVIL.Dio.CFviDio)this.DioThread.Controller).IsSimulator)     return;

			try
			{
				// Sets the controller's InterruptStatus property to true through reflection; a
				// missing property or setter throws and is shown in a message box.
				this.DioThread.Controller.GetType().GetProperty("InterruptStatus").SetValue(this.DioThread.Controller, true, null);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays the labels out right to left, bit 15 at x = 20 and bit 0 at x = 665 in steps of 43,
		/// so each row reads as a binary number.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(DioTestForm16));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelDI15 = new System.Windows.Forms.Label();
			this.labelDI14 = new System.Windows.Forms.Label();
			this.labelDI13 = new System.Windows.Forms.Label();
			this.labelDI12 = new System.Windows.Forms.Label();
			this.labelDI11 = new System.Windows.Forms.Label();
			this.labelDI10 = new System.Windows.Forms.Label();
			this.labelDI09 = new System.Windows.Forms.Label();
			this.labelDI08 = new System.Windows.Forms.Label();
			this.labelDI07 = new System.Windows.Forms.Label();
			this.labelDI06 = new System.Windows.Forms.Label();
			this.labelDI05 = new System.Windows.Forms.Label();
			this.labelDI04 = new System.Windows.Forms.Label();
			this.labelDI03 = new System.Windows.Forms.Label();
			this.labelDI02 = new System.Windows.Forms.Label();
			this.labelDI01 = new System.Windows.Forms.Label();
			this.labelDI00 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labelDO15 = new System.Windows.Forms.Label();
			this.labelDO14 = new System.Windows.Forms.Label();
			this.labelDO13 = new System.Windows.Forms.Label();
			this.labelDO12 = new System.Windows.Forms.Label();
			this.labelDO11 = new System.Windows.Forms.Label();
			this.labelDO10 = new System.Windows.Forms.Label();
			this.labelDO09 = new System.Windows.Forms.Label();
			this.labelDO08 = new System.Windows.Forms.Label();
			this.labelDO07 = new System.Windows.Forms.Label();
			this.labelDO06 = new System.Windows.Forms.Label();
			this.labelDO05 = new System.Windows.Forms.Label();
			this.labelDO04 = new System.Windows.Forms.Label();
			this.labelDO03 = new System.Windows.Forms.Label();
			this.labelDO02 = new System.Windows.Forms.Label();
			this.labelDO01 = new System.Windows.Forms.Label();
			this.labelDO00 = new System.Windows.Forms.Label();
			this.timerUpdateUI = new System.Windows.Forms.Timer(this.components);
			this.textBoxInterrupt = new System.Windows.Forms.TextBox();
			this.workerThread = new System.ComponentModel.BackgroundWorker();
			this.checkWaitInterrupt = new System.Windows.Forms.CheckBox();
			this.buttonInterruptStatus = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelDI15);
			this.groupBox1.Controls.Add(this.labelDI14);
			this.groupBox1.Controls.Add(this.labelDI13);
			this.groupBox1.Controls.Add(this.labelDI12);
			this.groupBox1.Controls.Add(this.labelDI11);
			this.groupBox1.Controls.Add(this.labelDI10);
			this.groupBox1.Controls.Add(this.labelDI09);
			this.groupBox1.Controls.Add(this.labelDI08);
			this.groupBox1.Controls.Add(this.labelDI07);
			this.groupBox1.Controls.Add(this.labelDI06);
			this.groupBox1.Controls.Add(this.labelDI05);
			this.groupBox1.Controls.Add(this.labelDI04);
			this.groupBox1.Controls.Add(this.labelDI03);
			this.groupBox1.Controls.Add(this.labelDI02);
			this.groupBox1.Controls.Add(this.labelDI01);
			this.groupBox1.Controls.Add(this.labelDI00);
			this.groupBox1.Location = new System.Drawing.Point(12, 37);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(719, 52);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Input";
			// 
			// labelDI15
			// 
			this.labelDI15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI15.Location = new System.Drawing.Point(20, 15);
			this.labelDI15.Name = "labelDI15";
			this.labelDI15.Size = new System.Drawing.Size(37, 26);
			this.labelDI15.TabIndex = 15;
			this.labelDI15.Text = "15";
			this.labelDI15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI14
			// 
			this.labelDI14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI14.Location = new System.Drawing.Point(63, 15);
			this.labelDI14.Name = "labelDI14";
			this.labelDI14.Size = new System.Drawing.Size(37, 26);
			this.labelDI14.TabIndex = 14;
			this.labelDI14.Text = "14";
			this.labelDI14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI13
			// 
			this.labelDI13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI13.Location = new System.Drawing.Point(106, 15);
			this.labelDI13.Name = "labelDI13";
			this.labelDI13.Size = new System.Drawing.Size(37, 26);
			this.labelDI13.TabIndex = 13;
			this.labelDI13.Text = "13";
			this.labelDI13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI12
			// 
			this.labelDI12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI12.Location = new System.Drawing.Point(149, 15);
			this.labelDI12.Name = "labelDI12";
			this.labelDI12.Size = new System.Drawing.Size(37, 26);
			this.labelDI12.TabIndex = 12;
			this.labelDI12.Text = "12";
			this.labelDI12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI11
			// 
			this.labelDI11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI11.Location = new System.Drawing.Point(192, 15);
			this.labelDI11.Name = "labelDI11";
			this.labelDI11.Size = new System.Drawing.Size(37, 26);
			this.labelDI11.TabIndex = 11;
			this.labelDI11.Text = "11";
			this.labelDI11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI10
			// 
			this.labelDI10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI10.Location = new System.Drawing.Point(235, 15);
			this.labelDI10.Name = "labelDI10";
			this.labelDI10.Size = new System.Drawing.Size(37, 26);
			this.labelDI10.TabIndex = 10;
			this.labelDI10.Text = "10";
			this.labelDI10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI09
			// 
			this.labelDI09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI09.Location = new System.Drawing.Point(278, 15);
			this.labelDI09.Name = "labelDI09";
			this.labelDI09.Size = new System.Drawing.Size(37, 26);
			this.labelDI09.TabIndex = 9;
			this.labelDI09.Text = "9";
			this.labelDI09.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI08
			// 
			this.labelDI08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI08.Location = new System.Drawing.Point(321, 15);
			this.labelDI08.Name = "labelDI08";
			this.labelDI08.Size = new System.Drawing.Size(37, 26);
			this.labelDI08.TabIndex = 8;
			this.labelDI08.Text = "8";
			this.labelDI08.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI07
			// 
			this.labelDI07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI07.Location = new System.Drawing.Point(364, 15);
			this.labelDI07.Name = "labelDI07";
			this.labelDI07.Size = new System.Drawing.Size(37, 26);
			this.labelDI07.TabIndex = 7;
			this.labelDI07.Text = "7";
			this.labelDI07.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI06
			// 
			this.labelDI06.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI06.Location = new System.Drawing.Point(407, 15);
			this.labelDI06.Name = "labelDI06";
			this.labelDI06.Size = new System.Drawing.Size(37, 26);
			this.labelDI06.TabIndex = 6;
			this.labelDI06.Text = "6";
			this.labelDI06.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI05
			// 
			this.labelDI05.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI05.Location = new System.Drawing.Point(450, 15);
			this.labelDI05.Name = "labelDI05";
			this.labelDI05.Size = new System.Drawing.Size(37, 26);
			this.labelDI05.TabIndex = 5;
			this.labelDI05.Text = "5";
			this.labelDI05.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI04
			// 
			this.labelDI04.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI04.Location = new System.Drawing.Point(493, 15);
			this.labelDI04.Name = "labelDI04";
			this.labelDI04.Size = new System.Drawing.Size(37, 26);
			this.labelDI04.TabIndex = 4;
			this.labelDI04.Text = "4";
			this.labelDI04.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI03
			// 
			this.labelDI03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI03.Location = new System.Drawing.Point(536, 15);
			this.labelDI03.Name = "labelDI03";
			this.labelDI03.Size = new System.Drawing.Size(37, 26);
			this.labelDI03.TabIndex = 3;
			this.labelDI03.Text = "3";
			this.labelDI03.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI02
			// 
			this.labelDI02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI02.Location = new System.Drawing.Point(579, 15);
			this.labelDI02.Name = "labelDI02";
			this.labelDI02.Size = new System.Drawing.Size(37, 26);
			this.labelDI02.TabIndex = 2;
			this.labelDI02.Text = "2";
			this.labelDI02.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI01
			// 
			this.labelDI01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI01.Location = new System.Drawing.Point(622, 15);
			this.labelDI01.Name = "labelDI01";
			this.labelDI01.Size = new System.Drawing.Size(37, 26);
			this.labelDI01.TabIndex = 1;
			this.labelDI01.Text = "1";
			this.labelDI01.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDI00
			// 
			this.labelDI00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDI00.Location = new System.Drawing.Point(665, 15);
			this.labelDI00.Name = "labelDI00";
			this.labelDI00.Size = new System.Drawing.Size(37, 26);
			this.labelDI00.TabIndex = 0;
			this.labelDI00.Text = "0";
			this.labelDI00.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labelDO15);
			this.groupBox2.Controls.Add(this.labelDO14);
			this.groupBox2.Controls.Add(this.labelDO13);
			this.groupBox2.Controls.Add(this.labelDO12);
			this.groupBox2.Controls.Add(this.labelDO11);
			this.groupBox2.Controls.Add(this.labelDO10);
			this.groupBox2.Controls.Add(this.labelDO09);
			this.groupBox2.Controls.Add(this.labelDO08);
			this.groupBox2.Controls.Add(this.labelDO07);
			this.groupBox2.Controls.Add(this.labelDO06);
			this.groupBox2.Controls.Add(this.labelDO05);
			this.groupBox2.Controls.Add(this.labelDO04);
			this.groupBox2.Controls.Add(this.labelDO03);
			this.groupBox2.Controls.Add(this.labelDO02);
			this.groupBox2.Controls.Add(this.labelDO01);
			this.groupBox2.Controls.Add(this.labelDO00);
			this.groupBox2.Location = new System.Drawing.Point(12, 95);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(719, 51);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Output";
			// 
			// labelDO15
			// 
			this.labelDO15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO15.Location = new System.Drawing.Point(20, 15);
			this.labelDO15.Name = "labelDO15";
			this.labelDO15.Size = new System.Drawing.Size(37, 26);
			this.labelDO15.TabIndex = 15;
			this.labelDO15.Text = "15";
			this.labelDO15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO14
			// 
			this.labelDO14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO14.Location = new System.Drawing.Point(63, 15);
			this.labelDO14.Name = "labelDO14";
			this.labelDO14.Size = new System.Drawing.Size(37, 26);
			this.labelDO14.TabIndex = 14;
			this.labelDO14.Text = "14";
			this.labelDO14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO13
			// 
			this.labelDO13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO13.Location = new System.Drawing.Point(106, 15);
			this.labelDO13.Name = "labelDO13";
			this.labelDO13.Size = new System.Drawing.Size(37, 26);
			this.labelDO13.TabIndex = 13;
			this.labelDO13.Text = "13";
			this.labelDO13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO12
			// 
			this.labelDO12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO12.Location = new System.Drawing.Point(149, 15);
			this.labelDO12.Name = "labelDO12";
			this.labelDO12.Size = new System.Drawing.Size(37, 26);
			this.labelDO12.TabIndex = 12;
			this.labelDO12.Text = "12";
			this.labelDO12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO11
			// 
			this.labelDO11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO11.Location = new System.Drawing.Point(192, 15);
			this.labelDO11.Name = "labelDO11";
			this.labelDO11.Size = new System.Drawing.Size(37, 26);
			this.labelDO11.TabIndex = 11;
			this.labelDO11.Text = "11";
			this.labelDO11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO10
			// 
			this.labelDO10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO10.Location = new System.Drawing.Point(235, 15);
			this.labelDO10.Name = "labelDO10";
			this.labelDO10.Size = new System.Drawing.Size(37, 26);
			this.labelDO10.TabIndex = 10;
			this.labelDO10.Text = "10";
			this.labelDO10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO09
			// 
			this.labelDO09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO09.Location = new System.Drawing.Point(278, 15);
			this.labelDO09.Name = "labelDO09";
			this.labelDO09.Size = new System.Drawing.Size(37, 26);
			this.labelDO09.TabIndex = 9;
			this.labelDO09.Text = "9";
			this.labelDO09.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO08
			// 
			this.labelDO08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO08.Location = new System.Drawing.Point(321, 15);
			this.labelDO08.Name = "labelDO08";
			this.labelDO08.Size = new System.Drawing.Size(37, 26);
			this.labelDO08.TabIndex = 8;
			this.labelDO08.Text = "8";
			this.labelDO08.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO07
			// 
			this.labelDO07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO07.Location = new System.Drawing.Point(364, 15);
			this.labelDO07.Name = "labelDO07";
			this.labelDO07.Size = new System.Drawing.Size(37, 26);
			this.labelDO07.TabIndex = 7;
			this.labelDO07.Text = "7";
			this.labelDO07.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO06
			// 
			this.labelDO06.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO06.Location = new System.Drawing.Point(407, 15);
			this.labelDO06.Name = "labelDO06";
			this.labelDO06.Size = new System.Drawing.Size(37, 26);
			this.labelDO06.TabIndex = 6;
			this.labelDO06.Text = "6";
			this.labelDO06.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO05
			// 
			this.labelDO05.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO05.Location = new System.Drawing.Point(450, 15);
			this.labelDO05.Name = "labelDO05";
			this.labelDO05.Size = new System.Drawing.Size(37, 26);
			this.labelDO05.TabIndex = 5;
			this.labelDO05.Text = "5";
			this.labelDO05.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO04
			// 
			this.labelDO04.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO04.Location = new System.Drawing.Point(493, 15);
			this.labelDO04.Name = "labelDO04";
			this.labelDO04.Size = new System.Drawing.Size(37, 26);
			this.labelDO04.TabIndex = 4;
			this.labelDO04.Text = "4";
			this.labelDO04.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO03
			// 
			this.labelDO03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO03.Location = new System.Drawing.Point(536, 15);
			this.labelDO03.Name = "labelDO03";
			this.labelDO03.Size = new System.Drawing.Size(37, 26);
			this.labelDO03.TabIndex = 3;
			this.labelDO03.Text = "3";
			this.labelDO03.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO02
			// 
			this.labelDO02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO02.Location = new System.Drawing.Point(579, 15);
			this.labelDO02.Name = "labelDO02";
			this.labelDO02.Size = new System.Drawing.Size(37, 26);
			this.labelDO02.TabIndex = 2;
			this.labelDO02.Text = "2";
			this.labelDO02.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO01
			// 
			this.labelDO01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO01.Location = new System.Drawing.Point(622, 15);
			this.labelDO01.Name = "labelDO01";
			this.labelDO01.Size = new System.Drawing.Size(37, 26);
			this.labelDO01.TabIndex = 1;
			this.labelDO01.Text = "1";
			this.labelDO01.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelDO00
			// 
			this.labelDO00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDO00.Location = new System.Drawing.Point(665, 15);
			this.labelDO00.Name = "labelDO00";
			this.labelDO00.Size = new System.Drawing.Size(37, 26);
			this.labelDO00.TabIndex = 0;
			this.labelDO00.Text = "0";
			this.labelDO00.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timerUpdateUI
			// 
			this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
			// 
			// textBoxInterrupt
			// 
			this.textBoxInterrupt.BackColor = System.Drawing.Color.DarkGray;
			this.textBoxInterrupt.Location = new System.Drawing.Point(141, 10);
			this.textBoxInterrupt.Name = "textBoxInterrupt";
			this.textBoxInterrupt.ReadOnly = true;
			this.textBoxInterrupt.Size = new System.Drawing.Size(160, 19);
			this.textBoxInterrupt.TabIndex = 3;
			this.textBoxInterrupt.TabStop = false;
			this.textBoxInterrupt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// workerThread
			// 
			this.workerThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerThread_DoWork);
			this.workerThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerThread_RunWorkerCompleted);
			// 
			// checkWaitInterrupt
			// 
			this.checkWaitInterrupt.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkWaitInterrupt.Location = new System.Drawing.Point(12, 7);
			this.checkWaitInterrupt.Name = "checkWaitInterrupt";
			this.checkWaitInterrupt.Size = new System.Drawing.Size(123, 24);
			this.checkWaitInterrupt.TabIndex = 0;
			this.checkWaitInterrupt.Text = "Wait Interrupt";
			this.checkWaitInterrupt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkWaitInterrupt.UseVisualStyleBackColor = false;
			this.checkWaitInterrupt.Click += new System.EventHandler(this.checkWaitInterrupt_Click);
			// 
			// buttonInterruptStatus
			// 
			this.buttonInterruptStatus.Location = new System.Drawing.Point(591, 7);
			this.buttonInterruptStatus.Name = "buttonInterruptStatus";
			this.buttonInterruptStatus.Size = new System.Drawing.Size(140, 24);
			this.buttonInterruptStatus.TabIndex = 5;
			this.buttonInterruptStatus.Text = "Send Interrupt";
			this.buttonInterruptStatus.UseVisualStyleBackColor = true;
			this.buttonInterruptStatus.Click += new System.EventHandler(this.buttonInsterruptStatus_Click);
			// 
			// DioTestForm16
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(746, 159);
			this.Controls.Add(this.buttonInterruptStatus);
			this.Controls.Add(this.checkWaitInterrupt);
			this.Controls.Add(this.textBoxInterrupt);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "DioTestForm16";
			this.Text = "DIO Monitor";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
