/*
 * Simulates an FVC08 grabber without hardware: it keeps every device setting in fields, reads them
 * from an ini profile, and serves frames from an ImageBuffer loaded from the file named in
 * GrabberInfo. Open stores the id, channel and configuration, calls Simulator_Setup to load the
 * buffer and only then marks the instance open. Close, which the finalizer also calls, clears the
 * open flag and releases the buffer. A grab starts m_GrabTimer, sets m_GrabStatus to 1 and asks
 * ImageBuffer to fill the image. GrabWait then polls until the status drops to 0 or the elapsed
 * time passes a limit, and it always leaves the status at 0.
 */
using System;
using System.Drawing;

using System.ComponentModel;

using FVIL.Imaging;
using FVIL.Data;
using FVIL.Video;

namespace FVIL.Video.Simulator
{
    /// <summary>
    /// Overrides the hardware FVC08 class of the same name, so callers reach it through that base
    /// type.
    /// </summary>
    internal class CFviVideoFVC08 : FVIL.Video.CFviVideoFVC08
    {
        /// <summary>
        /// Both constructors run this, so each instance gets its own continuous-grab and serial
        /// objects, each bound to this instance.
        /// </summary>
        private void _Constructor()
        {
            this.m_ContinuousGrab = new CFviContinuousGrabFVC08(this);
            this.m_Sio = new CFviSioFVC08(this);
        }

        public CFviVideoFVC08()
        {
            this._Constructor();
        }
        /// <summary>
        /// Close does not check m_IsOpen, so the finalizer can run it on an instance that was never
        /// opened and still release the image buffer.
        /// </summary>
        ~CFviVideoFVC08()
        {
            this.Close();
        }

        // ===============================================================================================================
        #region 共通

        public override bool IsSimulator
        {
            get { return true; }
        }

        private int m_DeviceID = 0;				// デバイス入力番号
        public override int DeviceID
        {
            get { return m_DeviceID; }
        }
        private int m_DeviceCH = 0;				// グラバチャネル番号
        public override int DeviceCH
        {
            get { return m_DeviceCH; }
        }
        /// <summary>
        /// Starts at 1, but Open overwrites it with its configuration argument, which is 0 for
        /// every Open overload except the three-argument one. LoadIniFile also defaults it to 0.
        /// </summary>
        private int m_Configuration = 1;				// 構成番号（配線構成の選択）
        public override int Configuration
        {
            get { return m_Configuration; }
        }

        private DeviceType m_DeviceType = DeviceType.PC_FVC08;
        public override DeviceType DeviceType
        {
            get { return m_DeviceType; }
        }

        private CFviDriverVersion m_DriverVersion = new CFviDriverVersion();
        public override CFviDriverVersion DriverVersion
        {
            get { return m_DriverVersion; }
        }

        /// <summary>
        /// Fixed text; nothing in the class changes it.
        /// </summary>
        private string m_DeviceVersion = "1.00";
        public override string DeviceVersion
        {
            get { return m_DeviceVersion; }
        }

        /// <summary>
        /// LoadIniFile sets this to HorizontalSize times TapCount, e.g. 640 and 2 give 1280.
        /// </summary>
        private uint m_ImageHorz = 640;					// 実際の横画素数
        public override uint ImageHorz
        {
            get { return m_ImageHorz; }
        }

        private uint m_ImageVert = 480;					// 画素数
        public override uint ImageVert
        {
            get { return m_ImageVert; }
        }

        public override Size ImageSize
        {
            get { return new Size((int)this.ImageHorz, (int)this.ImageVert); }
        }

        /// <summary>
        /// Read and written through Timeout and by LoadIniFile. GrabWait() takes its limit from
        /// TriggerCycleTime instead.
        /// </summary>
        private int m_Timeout = 5000;			// 同期取り込み時のタイムアウト時間
        /// <summary>
        /// 同期取り込み時のタイムアウト時間[msec]
        /// </summary>
        public virtual int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

        /// <summary>
        /// This and the settings below are held only in fields. Setters store the value, and no
        /// method in this class reads them back, except TriggerCycleTime, which sets the GrabWait()
        /// limit.
        /// </summary>
        private CFviVideoBinarize m_Binarize = new CFviVideoBinarize(0, 128);				// ２値化設定
        public override CFviVideoBinarize Binarize
        {
            get { return m_Binarize; }
            set { m_Binarize = value; }
        }

        private int m_VideoOffset = 0;					// 画像データの取り込みオフセット量（画素/Tap）
        public override int VideoOffset
        {
            get { return m_VideoOffset; }
            set { m_VideoOffset = value; }
        }

        private uint m_ExposureTime = 33000;				// 露光時間設定値
        public override uint ExposureTime
        {
            get { return m_ExposureTime; }
            set { m_ExposureTime = value; }
        }

        private uint m_Trigger = 0;					// トリガ設定値
        public override uint Trigger
        {
            get { return m_Trigger; }
            set { m_Trigger = value; }
        }

        private uint m_SimGrab = 0;					// 入力チャネル同時動作設定値
        public override uint SimGrab
        {
            get { return m_SimGrab; }
            set { m_SimGrab = value; }
        }

        private uint m_InputChannel = 0;				// 入力チャネル選択
        public override uint InputChannel
        {
            get { return m_InputChannel; }
            set { m_InputChannel = value; }
        }

        /// <summary>
        /// Created in _Constructor and never replaced, so Sio always returns the same object for
        /// this instance.
        /// </summary>
        private FVIL.Video.CFviSioFVC08 m_Sio;
        public override FVIL.Video.CFviSioFVC08 Sio
        {
            get { return this.m_Sio; }
        }

        private uint m_PackingMode = 1;
        public override uint PackingMode
        {
            get { return m_PackingMode; }
            set { m_PackingMode = value; }
        }
        private int m_EncoderActMode = 0;
        public override int EncoderActMode
        {
            get { return m_EncoderActMode; }
            set { m_EncoderActMode = value; }
        }

        private int m_SendCommandEnable = 1;						// シリアル送信の可/不可
        public override int SendCommandEnable
        {
            get { return m_SendCommandEnable; }
            set { m_SendCommandEnable = value; }
        }

        /// <summary>
        /// Both trigger channels default to -1, and the setters store any value without a range
        /// check.
        /// </summary>
        private int m_IntTriggerCH = -1;
        public override int IntTriggerCH
        {
            get { return this.m_IntTriggerCH; }
            set { this.m_IntTriggerCH = value; }
        }
        private int m_ExtTriggerCH = -1;
        public override int ExtTriggerCH
        {
            get { return this.m_ExtTriggerCH; }
            set { this.m_ExtTriggerCH = value; }
        }

        private int m_FormatType = 0;
        public virtual int FormatType
        {
            get { return this.m_FormatType; }
            set { this.m_FormatType = value; }
        }

        private int m_BitWidth = 8;
        public virtual int BitWidth
        {
            get { return this.m_BitWidth; }
            set { this.m_BitWidth = value; }
        }

        private bool m_Force8 = false;
        public virtual bool Force8
        {
            get { return this.m_Force8; }
            set { this.m_Force8 = value; }
        }

        private CFviEncoderParam3 m_EncoderParam = new CFviEncoderParam3();
        public override CFviEncoderParam3 EncoderParam
        {
            get { return this.m_EncoderParam; }
            set { this.m_EncoderParam = value; }
        }

        private CFviLSDelayLine m_LSDelayLine = new CFviLSDelayLine();
        public override CFviLSDelayLine LSDelayLine
        {
            get { return this.m_LSDelayLine; }
            set { this.m_LSDelayLine = value; }
        }

        private CFviLineSensorMode m_LineSensorMode = new CFviLineSensorMode(0, 0);
        public override CFviLineSensorMode LineSensorMode
        {
            get { return this.m_LineSensorMode; }
            set { this.m_LineSensorMode = value; }
        }

        /// <summary>
        /// GrabWait() multiplies this by 0.001, so the default 66667 gives a wait bound of 66.667
        /// in m_GrabTimer's units. LoadIniFile parses CycleTime as an unsigned integer, so a
        /// fractional ini value fails to parse.
        /// </summary>
        private double m_TriggerCycleTime = 66667.0;
        public override double TriggerCycleTime
        {
            get { return this.m_TriggerCycleTime; }
            set { this.m_TriggerCycleTime = value; }
        }

        private uint m_TriggerRetry = 0;
        public override uint TriggerRetry
        {
            get { return this.m_TriggerRetry; }
            set { this.m_TriggerRetry = value; }
        }

        private CFviVideoCC m_EXP = new CFviVideoCC();
        public override CFviVideoCC EXP
        {
            get { return this.m_EXP; }
            set { this.m_EXP = value; }
        }
        private CFviVideoCC m_CC4 = new CFviVideoCC();
        public override CFviVideoCC CC4
        {
            get { return this.m_CC4; }
            set { this.m_CC4 = value; }
        }
        private CFviVideoCC m_CC3 = new CFviVideoCC();
        public override CFviVideoCC CC3
        {
            get { return this.m_CC3; }
            set { this.m_CC3 = value; }
        }
        private CFviVideoCC m_CC2 = new CFviVideoCC();
        public override CFviVideoCC CC2
        {
            get { return this.m_CC2; }
            set { this.m_CC2 = value; }
        }
        private CFviVideoCC m_CC1 = new CFviVideoCC();
        public override CFviVideoCC CC1
        {
            get { return this.m_CC1; }
            set { this.m_CC1 = value; }
        }

        /// <summary>
        /// Created once and never written by this class, so it keeps its initial contents.
        /// </summary>
        private CFviEncoderStatus2 m_EncoderStatus = new CFviEncoderStatus2();
        public override CFviEncoderStatus2 EncoderStatus
        {
            get { return this.m_EncoderStatus; }
        }

        /// <summary>
        /// m_EncoderCount, m_EncoderMatchCount and m_RelEncoderCount are private and never assigned
        /// here, so their getters always return 0.
        /// </summary>
        private int m_EncoderCount = 0;
        public override int EncoderCount
        {
            get { return this.m_EncoderCount; }
        }
        private uint m_EncoderMatchCount = 0;
        public override uint EncoderMatchCount
        {
            get { return this.m_EncoderMatchCount; }
        }

        private uint m_ExTriggerSrcSel = 0;
        public override uint ExTriggerSrcSel
        {
            get { return this.m_ExTriggerSrcSel; }
            set { this.m_ExTriggerSrcSel = value; }
        }
        private uint m_RelEncoderCount = 0;
        public override uint RelEncoderCount
        {
            get { return this.m_RelEncoderCount; }
        }

        #endregion

        // ===============================================================================================================
        #region CFviVideo

        public override bool Equals(object src)
        {
            // Two instances are equal only if they are the same object.
            return System.Object.ReferenceEquals(this, src);
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with reference Equals, because equal objects always
            // share it.
            return 0;
        }

        /// <summary>
        /// SaveToBody and LoadFromBody do nothing in the simulator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        /// <summary>
        /// Set only after Simulator_Setup returns, so if loading the simulator file throws, the
        /// instance stays closed and Open can be called again.
        /// </summary>
        private bool m_IsOpen = false;
        public override void Open()
        {
            // Open() and Open(id) pass configuration 0 and channel 0.
            this.Open(0, 0, 0);
        }
        public override void Open(int id)
        {
            this.Open(id, 0, 0);
        }
        public override void Open(int id, int option)
        {
            // The option argument is not passed on, so this behaves like Open(id).
            this.Open(id, 0, 0);
        }
        /// <summary>
        /// Throws ERRA_RECONNECT while already open, so Close must come first.
        /// </summary>
        public override void Open(int id, int configuration, int ch)
        {
            /*  オープン済みは例外  */
            if (m_IsOpen) throw new CFviException(FVIL.Video.ErrorCode.ERRA_RECONNECT, System.Reflection.MethodInfo.GetCurrentMethod().Name);

            // A negative id or channel becomes 0, e.g. Open(-1, 2, -3) stores id 0, configuration
            // 2 and channel 0. The configuration is stored without a check.
            this.m_DeviceID = id >= 0 ? id : 0;
            this.m_DeviceCH = ch >= 0 ? ch : 0;
            this.m_Configuration = configuration;

            Simulator_Setup();

            this.m_IsOpen = true;
        }
        /// <summary>
        /// There is no open check, so repeated calls just release the buffer again. The finalizer
        /// calls this as well.
        /// </summary>
        public override void Close()
        {
            m_IsOpen = false;
            Simulator_Dispose();
        }
        public override bool IsOpen()
        {
            return this.m_IsOpen;
        }

        public override void LoadIniFile(string paramfile)
        {
            // Each value is read by section and key with a string default. A Parse call throws
            // FormatException on text it cannot read, and fields assigned earlier in this method
            // keep their new values.
            var ini = new Profile(paramfile);

            var id = Int32.Parse(ini.GetValue("Device", "ID", "0"));
            // A negative ID or CH is ignored and the previous value kept, unlike Open, which turns
            // it into 0.
            if (id >= 0) this.m_DeviceID = id;
            var ch = Int32.Parse(ini.GetValue("Device", "CH", "0"));
            if (ch >= 0) this.m_DeviceCH = ch;
            // Defaults to 0 here, not to the field's initial 1.
            this.m_Configuration = System.Int32.Parse(ini.GetValue("Device", "Configuration", "0"));

            var horz = UInt32.Parse(ini.GetValue("Video", "HorizontalSize", "640"));
            var tap_count = UInt32.Parse(ini.GetValue("Video", "TapCount", "1"));
            // The width is the per-tap size times the tap count, e.g. HorizontalSize 1024 and
            // TapCount 2 give 2048.
            this.m_ImageHorz = horz * tap_count;

            this.m_ImageVert = UInt32.Parse(ini.GetValue("Video", "VerticalSize", "480"));
            this.m_Timeout = System.Int32.Parse(ini.GetValue("Video", "Timeout", "5000"));

            // Any text other than FALSE, in any letter case, turns line-sensor mode on.
            var linesensor_mode = ini.GetValue("Video", "LineSensorMode", "FALSE").ToUpper() == "FALSE" ? 0u : 1u;
            this.m_LineSensorMode = new CFviLineSensorMode(linesensor_mode, 0);

            this.m_PackingMode = UInt32.Parse(ini.GetValue("Video", "PackingMode", "1"));
            this.m_FormatType = System.Int32.Parse(ini.GetValue("Video", "FormatType", "0"));
            this.m_BitWidth = System.Int32.Parse(ini.GetValue("Video", "BitWidth", "8"));
            // Boolean.Parse accepts only True or False, in any case, so a value such as 1 throws
            // here.
            this.m_Force8 = System.Boolean.Parse(ini.GetValue("Video", "Force8", "FALSE"));

            // Defaults to 66666 here, while the field starts at 33000.
            this.m_ExposureTime = System.UInt32.Parse(ini.GetValue("Trigger", "ExposureTime", "66666"));
            // Two keys give three trigger values: Trigger FALSE gives 0, Trigger set with
            // ExternalTrigger FALSE gives 1, and both set give 2.
            this.m_Trigger = (ini.GetValue("Trigger", "Trigger", "FALSE").ToUpper() == "FALSE" ? 0u : 1u);
            if (this.m_Trigger == 1)
            {
                this.m_Trigger = (ini.GetValue("Trigger", "ExternalTrigger", "FALSE").ToUpper() == "FALSE" ? 1u : 2u);
            }
            this.m_TriggerCycleTime = System.UInt32.Parse(ini.GetValue("Trigger", "CycleTime", "66667"));
        }
        public override void LoadIniFile(string paramfile, int option)
        {
            this.LoadIniFile(paramfile);    // option Neglect.
        }

        /// <summary>
        /// Only width and height are compared. A wrong-size image is resized to ImageHorz by
        /// ImageVert as UC8, and an image of the right size keeps its type and contents.
        /// </summary>
        public override void ChangeImageSize(CFviImage image)
        {
            if (image.HorzSize != this.ImageHorz || image.VertSize != this.ImageVert)
                image.SetSize((int)this.ImageHorz, (int)this.ImageVert,
                    ImageType.UC8, 1);
        }

        /// <summary>
        /// Holds 1 while a grab is pending. Only GrabWait, AbortCapture and StopCapture set it back
        /// to 0.
        /// </summary>
        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return this.m_GrabStatus; }
        }
        /// <summary>
        /// Each grab starts this timer, and GrabWait reads it through Stop() on every polling pass.
        /// </summary>
        private CFviTimeCounter m_GrabTimer = new CFviTimeCounter();
        public override void GrabImageSync(CFviImage image)
        {
            // The timer starts before ImageBuffer.Grab, so time spent filling the image counts
            // toward the GrabWait limit.
            m_GrabTimer.Start();
            this.m_GrabStatus = 1;
            this.ImageBuffer.Grab(image);
            // Unless another thread calls AbortCapture or StopCapture, the status is still 1 here,
            // so this wait lasts until the timer passes the TriggerCycleTime limit.
            this.GrabWait();
        }
        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            // The message holds the full type name and the method name.
            throw new CFviException(FVIL.Video.ErrorCode.ERRI_NOTSUPPORTED, this.GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Returns right after filling the image. The status stays 1 until the caller runs
        /// GrabWait, AbortCapture or StopCapture.
        /// </summary>
        public override void GrabImageASync(CFviImage image)
        {
            m_GrabTimer.Start();
            this.m_GrabStatus = 1;
            this.ImageBuffer.Grab(image);
        }
        public override void GrabImageASync(CFviImage image0, CFviImage image1)
        {
            throw new CFviException(FVIL.Video.ErrorCode.ERRI_NOTSUPPORTED, this.GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        public override void GrabWait()
        {
            // The default cycle time of 66667 gives a limit of 66.667, which is compared with the
            // timer's elapsed value.
            var limit = ((double)this.TriggerCycleTime) * 0.001;
            while (this.GrabStatus != 0)
            {
                var time_now = this.m_GrabTimer.Stop();
                // The loop ends once the elapsed value exceeds the limit, or at once if the status
                // is already 0. Each pass sleeps 1 ms.
                if ((limit - time_now) < 0) break;
                System.Threading.Thread.Sleep(1);
            }
            // The status is left at 0 however the loop ended, so running out of time is not
            // reported.
            this.m_GrabStatus = 0;
        }
        /// <summary>
        /// Same loop, but the timeout is compared with the timer value unscaled, unlike GrabWait(),
        /// which multiplies by 0.001.
        /// </summary>
        public override void GrabWait(int timeout)
        {
            while (this.GrabStatus != 0)
            {
                var time_now = this.m_GrabTimer.Stop();
                if ((timeout - time_now) < 0) break;
                System.Threading.Thread.Sleep(1);
            }
            this.m_GrabStatus = 0;
        }

        /// <summary>
        /// AbortCapture and StopCapture only clear the status, which ends a GrabWait loop on
        /// another thread at its next pass.
        /// </summary>
        public override void AbortCapture()
        {
            this.m_GrabStatus = 0;
        }
        public override void StopCapture()
        {
            this.m_GrabStatus = 0;
        }

        /// <summary>
        /// Holds the instance made in _Constructor, while CreateContinuousGrab returns a new one on
        /// each call.
        /// </summary>
        private FVIL.Video.CFviContinuousGrabFVC08 m_ContinuousGrab;
        public override FVIL.Video.CFviContinuousGrabFVC08 ContinuousGrab
        {
            get { return this.m_ContinuousGrab; }
        }
        public override FVIL.Video.CFviContinuousGrabFVC08 CreateContinuousGrab()
        {
            return new CFviContinuousGrabFVC08(this);
        }

        /// <summary>
        /// Always reports the camera as alive. The trigger, PG, PLL and encoder commands below have
        /// no effect.
        /// </summary>
        public override bool CheckCameraAlive()
        {
            return true;
        }
        public override void ForcedTrigger()
        {
        }
        public override void ForcedTrigger(int ch)
        {
        }

        public override void ResetPG()
        {
        }
        public override void ResetPG(int ch)
        {
        }
        public override void StopPG()
        {
        }
        public override void StopPG(int ch)
        {
        }

        public override void ClearTriggerMask()
        {
        }
        public override void ClearTriggerMask(int ch)
        {
        }

        public override void ResetPLLReconfig()
        {
        }

        public override void ExecutePLLReconfig()
        {
        }

        public override void PLLReconfig()
        {
        }

        public override int PLLReconfigStatus()
        {
            return 0;
        }

        /// <summary>
        /// TriggerMaskMode and TriggerMaskTime only store and return values through get/set method
        /// pairs, with defaults -1 and 66667.
        /// </summary>
        private int m_TriggerMaskMode = -1;
        public override int TriggerMaskMode()
        {
            return this.m_TriggerMaskMode;
        }

        public override void TriggerMaskMode(int mode)
        {
            this.m_TriggerMaskMode = mode;
        }

        private int m_TriggerMaskTime = 66667;
        public override int TriggerMaskTime()
        {
            return this.m_TriggerMaskTime;
        }

        public override void TriggerMaskTime(int time)
        {
            this.m_TriggerMaskTime = time;
        }

        public override void ResetEncoder()
        {
        }

        public override void StartEncoder()
        {
        }

        public override void StopEncoder()
        {
        }

        /// <summary>
        /// Returns 0 at once, whatever the event number or timeout.
        /// </summary>
        public override int WaitEvent(int eventno, int timeout)
        {
            return 0;
        }
        public override void CancelWaitEvent(int eventno)
        {
        }

        public override void SetLineNum(uint line)
        {
        }

        public override void OtherInfo(uint mode, uint no, uint data)
        {
        }
        public override uint OtherInfo(uint mode, uint no)
        {
            return 0;
        }


        public override void SetParam(string param, object value)
        {
        }

        /// <summary>
        /// Returns a boxed int 0 for any name. SetParam stores nothing, so values set through it
        /// are never returned.
        /// </summary>
        public override object GetParam(string param)
        {
            return 0;
        }


        #endregion

        // ===============================================================================================================
        #region Ext

        public CFviVideoFVC08(GrabberInfo info)
        {
            // Runs the same setup as the default constructor, then replaces the default
            // GrabberInfo with the given one. A null info makes Simulator_Setup skip loading.
            this._Constructor();
            this.GrabberInfo = info;
        }

        /// <summary>
        /// Public fields used by Simulator_Setup and the grab methods, so replacing them before
        /// Open changes the image source.
        /// </summary>
        public GrabberInfo GrabberInfo = new GrabberInfo();
        public ImageBuffer ImageBuffer = new ImageBuffer();

        public virtual void Simulator_Setup()
        {
            // Releases the buffer before the load, so each Open loads the file again.
            Simulator_Dispose();

            if (this.GrabberInfo != null)
            {
                // Passes true only for SimulatorFileMode.Preload, and false for every other mode.
                var preload = (GrabberInfo.SimulatorFileMode == SimulatorFileMode.Preload) ? true : false;
                this.ImageBuffer.Load(this.GrabberInfo.SimulatorFile, preload, 0);
            }
        }
        public virtual void Simulator_Dispose()
        {
            // The null check lets Close run even after ImageBuffer has been set to null.
            if (this.ImageBuffer != null) this.ImageBuffer.Dispose();
        }

        #endregion

    }
}
