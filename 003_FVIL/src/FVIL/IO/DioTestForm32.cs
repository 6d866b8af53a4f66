/*
 * Shows a dialog for the 32 DI and 32 DO bits of a DioThread: each bit has a label whose
 * background color shows whether that bit is set, plus controls for waiting on interrupts and
 * showing them. On load the form collects the designer's labels into arrays by name, hooks label
 * clicks and the thread's Interrupted event, and then starts a timer that repaints both groups
 * from the thread on every tick. Clicking a label inverts that bit and writes the whole word back
 * to the thread; for DI this only happens when the controller is a CFviDio simulator. Interrupt
 * events are moved onto the UI thread, shown in binary, and a BackgroundWorker clears the red
 * highlight about a second later. Closing stops the timer and removes the handlers that loading
 * added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using FVIL;
using FVIL.Dio;

namespace FVIL.IO
{
    /// <summary>
    /// DIO チェック・ダイアログです。
    /// </summary>
    internal class DioTestForm32 : System.Windows.Forms.Form
    {
        #region 定数

        /// <summary>
        /// Bit count per group. It sizes the DI and DO label arrays and bounds every bit loop, and
        /// it matches the 32 labels in each group box and the 32 bits of a uint.
        /// </summary>
        const int _MAX_DIO_BIT = 32;

        #endregion // 定数

        #region フィールド
        
        /// <summary>
        /// スレッド。
        /// </summary>
        private DioThread m_DioThread;
        
        #endregion // フィールド

        #region コントロール

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelDI00;
        private System.Windows.Forms.Label labelDI31;
        private System.Windows.Forms.Label labelDI30;
        private System.Windows.Forms.Label labelDI29;
        private System.Windows.Forms.Label labelDI28;
        private System.Windows.Forms.Label labelDI27;
        private System.Windows.Forms.Label labelDI26;
        private System.Windows.Forms.Label labelDI25;
        private System.Windows.Forms.Label labelDI24;
        private System.Windows.Forms.Label labelDI23;
        private System.Windows.Forms.Label labelDI22;
        private System.Windows.Forms.Label labelDI21;
        private System.Windows.Forms.Label labelDI20;
        private System.Windows.Forms.Label labelDI19;
        private System.Windows.Forms.Label labelDI18;
        private System.Windows.Forms.Label labelDI17;
        private System.Windows.Forms.Label labelDI16;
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
        private System.Windows.Forms.Label labelDO31;
        private System.Windows.Forms.Label labelDO30;
        private System.Windows.Forms.Label labelDO29;
        private System.Windows.Forms.Label labelDO28;
        private System.Windows.Forms.Label labelDO27;
        private System.Windows.Forms.Label labelDO26;
        private System.Windows.Forms.Label labelDO25;
        private System.Windows.Forms.Label labelDO24;
        private System.Windows.Forms.Label labelDO23;
        private System.Windows.Forms.Label labelDO22;
        private System.Windows.Forms.Label labelDO21;
        private System.Windows.Forms.Label labelDO20;
        private System.Windows.Forms.Label labelDO19;
        private System.Windows.Forms.Label labelDO18;
        private System.Windows.Forms.Label labelDO17;
        private System.Windows.Forms.Label labelDO16;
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
        /// Its Tick repaints both groups. InitializeComponent sets no Interval, so it runs at the
        /// Windows Forms default of 100 ms, and it is only enabled at the end of OnFormLoad.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdateUI;
        private System.Windows.Forms.TextBox textBoxInterrupt;
        /// <summary>
        /// Runs workerThread_DoWork, whose sleep of about one second sets how long the interrupt
        /// text box stays red.
        /// </summary>
        private System.ComponentModel.BackgroundWorker workerThread;
        /// <summary>
        /// A toggle drawn as a button. A user click starts or stops interrupt waiting, and the
        /// timer also sets its Checked state from DioThread.IsBusy.
        /// </summary>
        private System.Windows.Forms.CheckBox checkWaitInterrupt;
        private System.Windows.Forms.Button buttonInterruptStatus;

        #endregion // コントロール
        
        #region プロパティ

        /// <summary>
        /// スレッド。
        /// </summary>
        public DioThread DioThread
        {
            get { return m_DioThread; }
            protected set { m_DioThread = value; }
        }

        #endregion // プロパティ

        #region プライベートフィールド

        /// <summary>
        /// Indexed by bit number and filled by name in OnFormLoad, so entry 3 is always labelDI03
        /// wherever it sits on screen.
        /// </summary>
        private Label[] DI = new Label[_MAX_DIO_BIT];    // ラベルの配列
        private Label[] DO = new Label[_MAX_DIO_BIT];    // ラベルの配列
        /// <summary>
        /// Background colors for a set or clear bit. DI and DO use different ON colors and the same
        /// gray for OFF.
        /// </summary>
        private Color _DI_ON_COLOR = Color.FromArgb(255, 128, 255);
        private Color _DI_OFF_COLOR = Color.FromArgb(128, 128, 128);

        private Color _DO_ON_COLOR = Color.FromArgb(0, 255, 255);
        private Color _DO_OFF_COLOR = Color.FromArgb(128, 128, 128);

        private Color _INT_ON_COLOR = Color.FromArgb(255, 128, 255);
        private Color _INT_OFF_COLOR = Color.FromArgb(192, 192, 192);

        #endregion // プライベートフィールド

        #region コンストラクタ

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="thread">スレッド。</param>
        public DioTestForm32(DioThread thread)
        {
            // コントロールの初期化
            InitializeComponent();

            // スレッドを記録しておく
            DioThread = thread;
        }

        #endregion // コンストラクタ

        #region メソッド

        /// <summary>
        /// Order matters here: the label arrays must be filled before the first paint and before
        /// any timer tick, because _disp_di and _disp_do index into them without null checks.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // Only a CFviDio controller has a driver version and device ID, so the title gets "
            // (Major.Minor.Release.Build) DeviceID=n" only in that case.
            if (DioThread != null && DioThread.Controller is CFviDio)
            {
                CFviDio dio = (CFviDio)DioThread.Controller;
                CFviDriverVersion ver = dio.DriverVersion;
                this.Text += string.Format(" ({0}.{1}.{2}.{3}) DeviceID={4}",
                    ver.Major, ver.Minor, ver.Release, ver.Build,
                    dio.DeviceID);
            }

            // DI のラベルの配列をつくっておく
            for (int iIndex = 0; iIndex < _MAX_DIO_BIT; iIndex++)
            {
                // Builds the field name with two digits, for example i=3 gives "labelDI03" and
                // i=12 gives "labelDI12", matching the designer's names.
                string controlName = string.Format("labelDI{0:d2}", iIndex);
                // Reflection with NonPublic and Instance is needed to find the private designer
                // fields. If a label is renamed, GetField returns null and GetValue throws, so the
                // form fails to load.
                DI[iIndex] = (Label)this.GetType().GetField(controlName,
                    System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.NonPublic).GetValue(this);

                // DO のラベルの配列をつくっておく
                controlName = string.Format("labelDO{0:d2}", iIndex);
                DO[iIndex] = (Label)this.GetType().GetField(controlName,
                    System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.NonPublic).GetValue(this);
            }
            // DI and DO labels get separate handlers because each handler finds the bit by
            // searching its own array.
            foreach (Label label in DI)
            {
                label.Click += new EventHandler(DI_Button_Click);
            }
            foreach (Label label in DO)
            {
                label.Click += new EventHandler(DO_Button_Click);
            }

            // スレッドが存在すれば監視中の値を取得して表示する
            if (DioThread != null)
            {
                // Paints the current values once right away, so the labels are correct before the
                // first timer tick. A CFviException here is shown to the user, while the same
                // failure in the timer is ignored.
                try
                {
                    _disp_di(DioThread.DI);
                    _disp_do(DioThread.DO);
                }
                catch (CFviException ex)
                {
                    MessageBox.Show(ex.Function + ", ErrorCode:" + ex.ErrorCode.ToString(), "error");
                }
            }

            // Interrupted may be raised off the UI thread, so the handler goes through
            // OnInterrupted, which calls Invoke.
            if (DioThread != null)
            {
                // 割り込み通知を登録
                DioThread.Interrupted += new DioEventHandler(OnInterrupted);
            }
            
            // シミュレーション時、割り込み送信ボタンを有効にする
            buttonInterruptStatus.Visible = (DioThread != null && DioThread.Controller is CFviDio && ((CFviDio)DioThread.Controller).IsSimulator);

            // タイマ有効
            timerUpdateUI.Enabled = true;
        }

        /// <summary>
        /// The timer is disabled first so no tick repaints while the handlers are being removed.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // タイマ無効
            timerUpdateUI.Enabled = false;

            // 値変更時のイベントハンドラを解除する
            foreach (Label check in DI)
            {
                // Removing with a new delegate works because delegates with the same target and
                // method are equal.
                check.Click -= new EventHandler(DI_Button_Click);
            }
            foreach (Label check in DO)
            {
                check.Click -= new EventHandler(DO_Button_Click);
            }

            // Without this, the thread would keep calling Invoke on a form that is closing or
            // disposed.
            if (DioThread != null)
            {
                // 割り込み通知を削除
                DioThread.Interrupted -= new DioEventHandler(OnInterrupted);
            }
        }

        /// <summary>
        /// 監視中の値を定期的に取得するためのメソッドです。
        /// </summary>
        private void timerUpdateUI_Tick(object sender, System.EventArgs e)
        {
            // スレッドが存在すれば監視中の値を取得して表示する
            if (DioThread != null)
            {
                // Read failures during polling are ignored, so a lost device does not open a
                // message box every tick.
                try
                {
                    _disp_di(DioThread.DI);
                    _disp_do(DioThread.DO);
                }
                catch (CFviException)
                {
                }
                // Keeps the toggle in step with the thread even when the thread stops by itself.
                // Setting Checked here does not raise Click, so Start or Stop is not run again.
                if (checkWaitInterrupt.Checked != DioThread.IsBusy)
                {
                    checkWaitInterrupt.Checked = DioThread.IsBusy;
                    checkWaitInterrupt.BackColor = DioThread.IsBusy ? Color.Pink : this.BackColor;
                }
            }
        }

        /// <summary>
        /// DI ラベルがクリックされた時に値を変更します。
        /// </summary>
        private void DI_Button_Click(object sender, EventArgs e)
        {
            // Only a simulator CFviDio accepts DI writes from this dialog; in any other case a
            // click does nothing.
            if (DioThread == null) return;
            if (!(DioThread.Controller is CFviDio)) return;
            if (!((CFviDio)DioThread.Controller).IsSimulator) return;
            
            try
            {
                // ビットを反転して DI の値を設定する
                uint di = DioThread.DI;
                for (int i = 0; i < this.DI.Length; i++)
                {
                    // Finds the bit by matching the clicked label against the array, so the index
                    // equals the number in the label's field name.
                    if (object.ReferenceEquals(this.DI[i], sender))
                    {
                        bool b = Math.GetBit(di, i);
                        di = Math.SetBit(di, i, !b);
                        break;
                    }
                }
                // The whole word is written back. If no label matched, the value read is written
                // back unchanged.
                DioThread.DI = di;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DO ラベルがクリックされた時に値を変更します。
        /// </summary>
        private void DO_Button_Click(object sender, EventArgs e)
        {
            // Unlike DI, DO clicks are allowed for any controller, not only the simulator.
            if (DioThread == null) return;

            try
            {
                // ビットを反転して DO の値を設定する
                uint di = DioThread.DO;
                for (int i = 0; i < this.DO.Length; i++)
                {
                    if (object.ReferenceEquals(this.DO[i], sender))
                    {
                        bool b = Math.GetBit(di, i);
                        di = Math.SetBit(di, i, !b);
                        break;
                    }
                }
                // Writes the full 32-bit word; the next timer tick repaints it from DioThread.DO.
                DioThread.DO = di;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Expands a word into per-bit colors: the label at index n gets the ON color when
        /// Math.GetBit reports bit n as set.
        /// </summary>
        private void _disp_di(uint value)
        {
            for (int iBit = 0; iBit < _MAX_DIO_BIT; iBit++)
                _disp_di(iBit, Math.GetBit(value, iBit));
        }

        private void _disp_di(int bit, bool value)
        {
            // Bit indices of 32 or more are ignored instead of indexing past the end of the array.
            if (bit >= _MAX_DIO_BIT) 
                return;
            DI[bit].BackColor = (value) ? _DI_ON_COLOR : _DI_OFF_COLOR;
        }

        private void _disp_do(uint value)
        {
            for (int iBit = 0; iBit < _MAX_DIO_BIT; iBit++)
                _disp_do(iBit, Math.GetBit(value, iBit));
        }

        private void _disp_do(int bit, bool value)
        {
            if (bit >= _MAX_DIO_BIT) 
                return;
            DO[bit].BackColor = (value) ? _DO_ON_COLOR : _DO_OFF_COLOR;
        }

        /// <summary>
        /// [WAIT INTERRUPT] ボタンのクリック時のイベントハンドラです。
        /// </summary>
        private void checkWaitInterrupt_Click(object sender, EventArgs e)
        {
            try
            {
                // With the default AutoCheck, Checked already holds the new state when Click
                // fires, so checked means the user just asked to start waiting.
                if (checkWaitInterrupt.Checked)
                {
                    // チェックされた時
                    if (!DioThread.IsBusy)
                    {
                        // Skips Start if the thread is already busy, so a repeated click does not
                        // start it twice.
                        DioThread.Start();
                    }
                }
                else
                {
                    // チェックが外された時
                    DioThread.Abort();
                    // Abort is called before Stop, both on DioThread.
                    DioThread.Stop();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 割り込みを受信した時
        /// </summary>
        private void OnInterrupted(object sender, DioEventArgs e)
        {
            // Invoke runs OnInterrupted_Invoker on the form's thread and blocks the caller until
            // it returns, so the controls are only touched from the UI thread.
            this.Invoke(new DioEventHandler(this.OnInterrupted_Invoker), new object[] { sender, e });
        }

        private void OnInterrupted_Invoker(object sender, DioEventArgs e)
        {
            if (e.Exception == null)
            {
                // 割り込みが発生した時
                byte bits0 = (byte)(e.DI & 0xff);
                byte bits1 = (byte)(e.DI >> 8 & 0xff);
                byte bits2 = (byte)(e.DI >> 16 & 0xff);
                byte bits3 = (byte)(e.DI >> 24 & 0xff);
                textBoxInterrupt.BackColor = Color.Red;
                // Shows the high byte first, split into 8-bit groups. For example, e.DI =
                // 0x00010005 shows "00000000 00000001 00000000 00000101".
                textBoxInterrupt.Text = Convert.ToString(bits3, 2).PadLeft(8, '0') + " " +
                                        Convert.ToString(bits2, 2).PadLeft(8, '0') + " " +
                                        Convert.ToString(bits1, 2).PadLeft(8, '0') + " " +
                                        Convert.ToString(bits0, 2).PadLeft(8, '0');

                // The DI labels are updated from the interrupt's own value without waiting for the
                // next timer tick.
                _disp_di(e.DI);

                // Starts the one-second worker that turns the box gray again. If the worker is
                // already running, a new interrupt does not restart it, so the red may clear
                // sooner after a later interrupt.
                if (!workerThread.IsBusy)
                {
                    workerThread.RunWorkerAsync();
                }
            }
            else
            {
                // 割り込みの待機に失敗した時
                if (e.Exception is CFviException)
                {
                    int code = ((CFviException)e.Exception).ErrorCode;
                    // Three error codes get a fixed name; any other code is shown as "FAILED
                    // (code)".
                    switch (code)
                    {
                        case 25:
                            textBoxInterrupt.Text = "NOT_OPENED";
                            break;
                        case 13202:
                            textBoxInterrupt.Text = "FAILED_TO_ACCESS";
                            break;
                        case 13204:
                            textBoxInterrupt.Text = "ABORT";
                            break;
                        default:
                            textBoxInterrupt.Text = "FAILED (" + code.ToString() + ")";
                            break;
                    }
                }
                else
                {
                    // Exceptions that are not CFviException give no code, only "FAILED".
                    textBoxInterrupt.Text = "FAILED";
                }
            }
        }

        /// <summary>
        /// 処理中
        /// </summary>
        private void workerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Ten sleeps of 100 ms keep the worker busy for about one second before
            // RunWorkerCompleted runs.
            for (int i = 0; i < 10; i++)
            {
                if (e.Cancel)
                {
                    // キャンセルされた場合
                    return;
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 処理完了
        /// </summary>
        private void workerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted runs on the UI thread, so the text box can be changed here
            // directly.
            textBoxInterrupt.BackColor = Color.DarkGray;
        }

        /// <summary>
        /// [Send Interrupt] ボタンのクリック時のイベントハンドラです。
        /// </summary>
        private void buttonInsterruptStatus_Click(object sender, EventArgs e)
        {
            if (DioThread == null) return;
            if (!(DioThread.Controller is CFviDio)) return;
            if (!((CFviDio)DioThread.Controller).IsSimulator) return;

            try
            {
                // Sets the controller's InterruptStatus property to true through reflection. If no
                // such property exists, GetProperty returns null and the resulting exception is
                // shown in the message box below.
                DioThread.Controller.GetType().GetProperty("InterruptStatus").SetValue(DioThread.Controller, true, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion // メソッド

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timerUpdateUI, which was created with it, so disposing the form also
            // disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DioTestForm32));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelDI31 = new System.Windows.Forms.Label();
            this.labelDI30 = new System.Windows.Forms.Label();
            this.labelDI29 = new System.Windows.Forms.Label();
            this.labelDI28 = new System.Windows.Forms.Label();
            this.labelDI27 = new System.Windows.Forms.Label();
            this.labelDI26 = new System.Windows.Forms.Label();
            this.labelDI25 = new System.Windows.Forms.Label();
            this.labelDI24 = new System.Windows.Forms.Label();
            this.labelDI23 = new System.Windows.Forms.Label();
            this.labelDI22 = new System.Windows.Forms.Label();
            this.labelDI21 = new System.Windows.Forms.Label();
            this.labelDI20 = new System.Windows.Forms.Label();
            this.labelDI19 = new System.Windows.Forms.Label();
            this.labelDI18 = new System.Windows.Forms.Label();
            this.labelDI17 = new System.Windows.Forms.Label();
            this.labelDI16 = new System.Windows.Forms.Label();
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
            this.labelDO31 = new System.Windows.Forms.Label();
            this.labelDO30 = new System.Windows.Forms.Label();
            this.labelDO29 = new System.Windows.Forms.Label();
            this.labelDO28 = new System.Windows.Forms.Label();
            this.labelDO27 = new System.Windows.Forms.Label();
            this.labelDO26 = new System.Windows.Forms.Label();
            this.labelDO25 = new System.Windows.Forms.Label();
            this.labelDO24 = new System.Windows.Forms.Label();
            this.labelDO23 = new System.Windows.Forms.Label();
            this.labelDO22 = new System.Windows.Forms.Label();
            this.labelDO21 = new System.Windows.Forms.Label();
            this.labelDO20 = new System.Windows.Forms.Label();
            this.labelDO19 = new System.Windows.Forms.Label();
            this.labelDO18 = new System.Windows.Forms.Label();
            this.labelDO17 = new System.Windows.Forms.Label();
            this.labelDO16 = new System.Windows.Forms.Label();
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
            this.groupBox1.Controls.Add(this.labelDI31);
            this.groupBox1.Controls.Add(this.labelDI30);
            this.groupBox1.Controls.Add(this.labelDI29);
            this.groupBox1.Controls.Add(this.labelDI28);
            this.groupBox1.Controls.Add(this.labelDI27);
            this.groupBox1.Controls.Add(this.labelDI26);
            this.groupBox1.Controls.Add(this.labelDI25);
            this.groupBox1.Controls.Add(this.labelDI24);
            this.groupBox1.Controls.Add(this.labelDI23);
            this.groupBox1.Controls.Add(this.labelDI22);
            this.groupBox1.Controls.Add(this.labelDI21);
            this.groupBox1.Controls.Add(this.labelDI20);
            this.groupBox1.Controls.Add(this.labelDI19);
            this.groupBox1.Controls.Add(this.labelDI18);
            this.groupBox1.Controls.Add(this.labelDI17);
            this.groupBox1.Controls.Add(this.labelDI16);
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
            this.groupBox1.Size = new System.Drawing.Size(719, 90);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input";
            // 
            // labelDI31
            // 
            this.labelDI31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI31.Location = new System.Drawing.Point(20, 50);
            this.labelDI31.Name = "labelDI31";
            this.labelDI31.Size = new System.Drawing.Size(37, 26);
            this.labelDI31.TabIndex = 31;
            this.labelDI31.Text = "31";
            this.labelDI31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI30
            // 
            this.labelDI30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI30.Location = new System.Drawing.Point(63, 50);
            this.labelDI30.Name = "labelDI30";
            this.labelDI30.Size = new System.Drawing.Size(37, 26);
            this.labelDI30.TabIndex = 30;
            this.labelDI30.Text = "30";
            this.labelDI30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI29
            // 
            this.labelDI29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI29.Location = new System.Drawing.Point(106, 50);
            this.labelDI29.Name = "labelDI29";
            this.labelDI29.Size = new System.Drawing.Size(37, 26);
            this.labelDI29.TabIndex = 29;
            this.labelDI29.Text = "29";
            this.labelDI29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI28
            // 
            this.labelDI28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI28.Location = new System.Drawing.Point(149, 50);
            this.labelDI28.Name = "labelDI28";
            this.labelDI28.Size = new System.Drawing.Size(37, 26);
            this.labelDI28.TabIndex = 28;
            this.labelDI28.Text = "28";
            this.labelDI28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI27
            // 
            this.labelDI27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI27.Location = new System.Drawing.Point(192, 50);
            this.labelDI27.Name = "labelDI27";
            this.labelDI27.Size = new System.Drawing.Size(37, 26);
            this.labelDI27.TabIndex = 27;
            this.labelDI27.Text = "27";
            this.labelDI27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI26
            // 
            this.labelDI26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI26.Location = new System.Drawing.Point(235, 50);
            this.labelDI26.Name = "labelDI26";
            this.labelDI26.Size = new System.Drawing.Size(37, 26);
            this.labelDI26.TabIndex = 26;
            this.labelDI26.Text = "26";
            this.labelDI26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI25
            // 
            this.labelDI25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI25.Location = new System.Drawing.Point(278, 50);
            this.labelDI25.Name = "labelDI25";
            this.labelDI25.Size = new System.Drawing.Size(37, 26);
            this.labelDI25.TabIndex = 25;
            this.labelDI25.Text = "25";
            this.labelDI25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI24
            // 
            this.labelDI24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI24.Location = new System.Drawing.Point(321, 50);
            this.labelDI24.Name = "labelDI24";
            this.labelDI24.Size = new System.Drawing.Size(37, 26);
            this.labelDI24.TabIndex = 24;
            this.labelDI24.Text = "24";
            this.labelDI24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI23
            // 
            this.labelDI23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI23.Location = new System.Drawing.Point(364, 50);
            this.labelDI23.Name = "labelDI23";
            this.labelDI23.Size = new System.Drawing.Size(37, 26);
            this.labelDI23.TabIndex = 23;
            this.labelDI23.Text = "23";
            this.labelDI23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI22
            // 
            this.labelDI22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI22.Location = new System.Drawing.Point(407, 50);
            this.labelDI22.Name = "labelDI22";
            this.labelDI22.Size = new System.Drawing.Size(37, 26);
            this.labelDI22.TabIndex = 22;
            this.labelDI22.Text = "22";
            this.labelDI22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI21
            // 
            this.labelDI21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI21.Location = new System.Drawing.Point(450, 50);
            this.labelDI21.Name = "labelDI21";
            this.labelDI21.Size = new System.Drawing.Size(37, 26);
            this.labelDI21.TabIndex = 21;
            this.labelDI21.Text = "21";
            this.labelDI21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI20
            // 
            this.labelDI20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI20.Location = new System.Drawing.Point(493, 50);
            this.labelDI20.Name = "labelDI20";
            this.labelDI20.Size = new System.Drawing.Size(37, 26);
            this.labelDI20.TabIndex = 20;
            this.labelDI20.Text = "20";
            this.labelDI20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI19
            // 
            this.labelDI19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI19.Location = new System.Drawing.Point(536, 50);
            this.labelDI19.Name = "labelDI19";
            this.labelDI19.Size = new System.Drawing.Size(37, 26);
            this.labelDI19.TabIndex = 19;
            this.labelDI19.Text = "19";
            this.labelDI19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI18
            // 
            this.labelDI18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI18.Location = new System.Drawing.Point(579, 50);
            this.labelDI18.Name = "labelDI18";
            this.labelDI18.Size = new System.Drawing.Size(37, 26);
            this.labelDI18.TabIndex = 18;
            this.labelDI18.Text = "18";
            this.labelDI18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI17
            // 
            this.labelDI17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI17.Location = new System.Drawing.Point(622, 50);
            this.labelDI17.Name = "labelDI17";
            this.labelDI17.Size = new System.Drawing.Size(37, 26);
            this.labelDI17.TabIndex = 17;
            this.labelDI17.Text = "17";
            this.labelDI17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDI16
            // 
            this.labelDI16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDI16.Location = new System.Drawing.Point(665, 50);
            this.labelDI16.Name = "labelDI16";
            this.labelDI16.Size = new System.Drawing.Size(37, 26);
            this.labelDI16.TabIndex = 16;
            this.labelDI16.Text = "16";
            this.labelDI16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.groupBox2.Controls.Add(this.labelDO31);
            this.groupBox2.Controls.Add(this.labelDO30);
            this.groupBox2.Controls.Add(this.labelDO29);
            this.groupBox2.Controls.Add(this.labelDO28);
            this.groupBox2.Controls.Add(this.labelDO27);
            this.groupBox2.Controls.Add(this.labelDO26);
            this.groupBox2.Controls.Add(this.labelDO25);
            this.groupBox2.Controls.Add(this.labelDO24);
            this.groupBox2.Controls.Add(this.labelDO23);
            this.groupBox2.Controls.Add(this.labelDO22);
            this.groupBox2.Controls.Add(this.labelDO21);
            this.groupBox2.Controls.Add(this.labelDO20);
            this.groupBox2.Controls.Add(this.labelDO19);
            this.groupBox2.Controls.Add(this.labelDO18);
            this.groupBox2.Controls.Add(this.labelDO17);
            this.groupBox2.Controls.Add(this.labelDO16);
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
            this.groupBox2.Location = new System.Drawing.Point(12, 133);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(719, 90);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Output";
            // 
            // labelDO31
            // 
            this.labelDO31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO31.Location = new System.Drawing.Point(20, 51);
            this.labelDO31.Name = "labelDO31";
            this.labelDO31.Size = new System.Drawing.Size(37, 26);
            this.labelDO31.TabIndex = 31;
            this.labelDO31.Text = "31";
            this.labelDO31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO30
            // 
            this.labelDO30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO30.Location = new System.Drawing.Point(63, 51);
            this.labelDO30.Name = "labelDO30";
            this.labelDO30.Size = new System.Drawing.Size(37, 26);
            this.labelDO30.TabIndex = 30;
            this.labelDO30.Text = "30";
            this.labelDO30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO29
            // 
            this.labelDO29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO29.Location = new System.Drawing.Point(106, 51);
            this.labelDO29.Name = "labelDO29";
            this.labelDO29.Size = new System.Drawing.Size(37, 26);
            this.labelDO29.TabIndex = 29;
            this.labelDO29.Text = "29";
            this.labelDO29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO28
            // 
            this.labelDO28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO28.Location = new System.Drawing.Point(149, 51);
            this.labelDO28.Name = "labelDO28";
            this.labelDO28.Size = new System.Drawing.Size(37, 26);
            this.labelDO28.TabIndex = 28;
            this.labelDO28.Text = "28";
            this.labelDO28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO27
            // 
            this.labelDO27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO27.Location = new System.Drawing.Point(192, 51);
            this.labelDO27.Name = "labelDO27";
            this.labelDO27.Size = new System.Drawing.Size(37, 26);
            this.labelDO27.TabIndex = 27;
            this.labelDO27.Text = "27";
            this.labelDO27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO26
            // 
            this.labelDO26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO26.Location = new System.Drawing.Point(235, 51);
            this.labelDO26.Name = "labelDO26";
            this.labelDO26.Size = new System.Drawing.Size(37, 26);
            this.labelDO26.TabIndex = 26;
            this.labelDO26.Text = "26";
            this.labelDO26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO25
            // 
            this.labelDO25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO25.Location = new System.Drawing.Point(278, 51);
            this.labelDO25.Name = "labelDO25";
            this.labelDO25.Size = new System.Drawing.Size(37, 26);
            this.labelDO25.TabIndex = 25;
            this.labelDO25.Text = "25";
            this.labelDO25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO24
            // 
            this.labelDO24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO24.Location = new System.Drawing.Point(321, 51);
            this.labelDO24.Name = "labelDO24";
            this.labelDO24.Size = new System.Drawing.Size(37, 26);
            this.labelDO24.TabIndex = 24;
            this.labelDO24.Text = "24";
            this.labelDO24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO23
            // 
            this.labelDO23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO23.Location = new System.Drawing.Point(364, 51);
            this.labelDO23.Name = "labelDO23";
            this.labelDO23.Size = new System.Drawing.Size(37, 26);
            this.labelDO23.TabIndex = 23;
            this.labelDO23.Text = "23";
            this.labelDO23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO22
            // 
            this.labelDO22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO22.Location = new System.Drawing.Point(407, 51);
            this.labelDO22.Name = "labelDO22";
            this.labelDO22.Size = new System.Drawing.Size(37, 26);
            this.labelDO22.TabIndex = 22;
            this.labelDO22.Text = "22";
            this.labelDO22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO21
            // 
            this.labelDO21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO21.Location = new System.Drawing.Point(450, 51);
            this.labelDO21.Name = "labelDO21";
            this.labelDO21.Size = new System.Drawing.Size(37, 26);
            this.labelDO21.TabIndex = 21;
            this.labelDO21.Text = "21";
            this.labelDO21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO20
            // 
            this.labelDO20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO20.Location = new System.Drawing.Point(493, 51);
            this.labelDO20.Name = "labelDO20";
            this.labelDO20.Size = new System.Drawing.Size(37, 26);
            this.labelDO20.TabIndex = 20;
            this.labelDO20.Text = "20";
            this.labelDO20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO19
            // 
            this.labelDO19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO19.Location = new System.Drawing.Point(536, 51);
            this.labelDO19.Name = "labelDO19";
            this.labelDO19.Size = new System.Drawing.Size(37, 26);
            this.labelDO19.TabIndex = 19;
            this.labelDO19.Text = "19";
            this.labelDO19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO18
            // 
            this.labelDO18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO18.Location = new System.Drawing.Point(579, 51);
            this.labelDO18.Name = "labelDO18";
            this.labelDO18.Size = new System.Drawing.Size(37, 26);
            this.labelDO18.TabIndex = 18;
            this.labelDO18.Text = "18";
            this.labelDO18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO17
            // 
            this.labelDO17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO17.Location = new System.Drawing.Point(622, 51);
            this.labelDO17.Name = "labelDO17";
            this.labelDO17.Size = new System.Drawing.Size(37, 26);
            this.labelDO17.TabIndex = 17;
            this.labelDO17.Text = "17";
            this.labelDO17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDO16
            // 
            this.labelDO16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDO16.Location = new System.Drawing.Point(665, 51);
            this.labelDO16.Name = "labelDO16";
            this.labelDO16.Size = new System.Drawing.Size(37, 26);
            this.labelDO16.TabIndex = 16;
            this.labelDO16.Text = "16";
            this.labelDO16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.textBoxInterrupt.Size = new System.Drawing.Size(240, 19);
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
            this.buttonInterruptStatus.TabIndex = 4;
            this.buttonInterruptStatus.Text = "Send Interrupt";
            this.buttonInterruptStatus.UseVisualStyleBackColor = true;
            this.buttonInterruptStatus.Click += new System.EventHandler(this.buttonInsterruptStatus_Click);
            // 
            // DioTestForm32
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 235);
            this.Controls.Add(this.buttonInterruptStatus);
            this.Controls.Add(this.checkWaitInterrupt);
            this.Controls.Add(this.textBoxInterrupt);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DioTestForm32";
            this.Text = "DIO Monitor";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Windows フォーム デザイナで生成されたコード
    }
}
