/*
 * Simulates a GP440 grabber without hardware by holding its settings in fields and serving frames
 * from an ImageBuffer loaded from the file named in GrabberInfo. Open records the id and channel,
 * calls Simulator_Setup to load the buffer and then marks the instance open. Close and the
 * finalizer release the buffer, and LoadIniFile fills the settings from an ini profile. A grab
 * starts m_GrabTimer, sets m_GrabStatus to 1 and fills the image from the buffer. GrabWait then
 * polls until the status is cleared or the elapsed time passes ExposureTime times 0.001.
 */
using System;
using System.Drawing;

using System.ComponentModel;

using FVIL.Imaging;
using FVIL.Data;
using FVIL.Video;

namespace FVIL.Video.Simulator
{
    internal class CFviVideoGP440 : FVIL.Video.CFviVideoGP440
    {
        /// <summary>
        /// Both constructors run this, and only the continuous-grab object is created here.
        /// </summary>
        private void _Constructor()
        {
            this.m_ContinuousGrab = new CFviContinuousGrabGP440(this);
        }

        public CFviVideoGP440()
        {
            this._Constructor();
        }
        /// <summary>
        /// The finalizer calls Close, which needs no prior Open.
        /// </summary>
        ~CFviVideoGP440()
        {
            this.Close();
        }

        // ===============================================================================================================
        #region 共通

        public override bool IsSimulator
        {
            get { return true; }
        }

        private int m_DeviceID = 0;
        public override int DeviceID
        {
            get { return m_DeviceID; }
        }
        private int m_DeviceCH = 0;
        public override int DeviceCH
        {
            get { return m_DeviceCH; }
        }

        private DeviceType m_DeviceType = DeviceType.PC_GP440;
        public override DeviceType DeviceType
        {
            get { return m_DeviceType; }
        }

        private CFviDriverVersion m_DriverVersion = new CFviDriverVersion();
        public override CFviDriverVersion DriverVersion
        {
            get { return m_DriverVersion; }
        }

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

        private uint m_ShutterPrecision = 0;
        public override uint ShutterPrecision
        {
            get { return m_ShutterPrecision; }
            set { m_ShutterPrecision = value; }
        }

        /// <summary>
        /// m_TrgSharingMode, m_SimTrigger and m_Binarize have no initializer, so they hold their
        /// type's default until set.
        /// </summary>
        private CFviTrgSharingMode m_TrgSharingMode;
        public override CFviTrgSharingMode TrgSharingMode
        {
            get { return m_TrgSharingMode; }
            set { m_TrgSharingMode = value; }
        }

        private CFviSimTrigger m_SimTrigger;
        public override CFviSimTrigger SimTrigger
        {
            get { return m_SimTrigger; }
            set { m_SimTrigger = value; }
        }

        private uint m_FieldDetection = 0;
        public override uint FieldDetection
        {
            get { return m_FieldDetection; }
            set { m_FieldDetection = value; }
        }

        private CFviVideoBinarize m_Binarize;				// ２値化設定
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

        /// <summary>
        /// Also the source of the GrabWait limit. With the default 0, the wait ends as soon as the
        /// timer's elapsed value is above 0, and LoadIniFile's default 33000 gives a limit of 33.
        /// </summary>
        private uint m_ExposureTime = 0;				// 露光時間設定値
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

        #endregion

        // ===============================================================================================================
        #region CFviVideo

        public override bool Equals(object src)
        {
            return System.Object.ReferenceEquals(this, src);
        }

        public override int GetHashCode()
        {
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        private bool m_IsOpen = false;
        public override void Open()
        {
            this.Open(0, 0);
        }
        public override void Open(int id)
        {
            this.Open(id, 0);
        }
        /// <summary>
        /// Throws ERRA_RECONNECT while already open.
        /// </summary>
        public override void Open(int id, int ch)
        {
            /*  オープン済みは例外  */
            if (m_IsOpen) throw new CFviException(FVIL.Video.ErrorCode.ERRA_RECONNECT, System.Reflection.MethodInfo.GetCurrentMethod().Name);

            // A negative id or channel becomes 0.
            this.m_DeviceID = id >= 0 ? id : 0;
            this.m_DeviceCH = ch >= 0 ? ch : 0;

            // The buffer is loaded before the flag is set, so a failing load leaves the instance
            // closed.
            Simulator_Setup();

            this.m_IsOpen = true;
        }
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
            var ini = new Profile(paramfile);

            // Unlike Open, a negative ID keeps the previous value, and no channel is read from the
            // file.
            var id = Int32.Parse(ini.GetValue("Device", "ID", "0"));
            if (id >= 0) this.m_DeviceID = id;

            this.m_InputChannel = UInt32.Parse(ini.GetValue("Video", "Input", "0"));
            this.m_ImageHorz = UInt32.Parse(ini.GetValue("Video", "HorizontalSize", "640"));
            this.m_ImageVert = UInt32.Parse(ini.GetValue("Video", "VerticalSize", "480"));
            this.m_VideoOffset = Int32.Parse(ini.GetValue("Video", "Offset", "0"));
            // Any DualChannel value other than FALSE, in any letter case, sets SimGrab to 1.
            this.m_SimGrab = (ini.GetValue("Video", "DualChannel", "FALSE").ToUpper() == "FALSE" ? 0u : 1u);

            // Writes into the current Binarize value's fields rather than assigning a new one.
            this.m_Binarize.Mode = UInt32.Parse(ini.GetValue("Binarize", "Mode", "0"));
            this.m_Binarize.Threshold = UInt32.Parse(ini.GetValue("Binarize", "Threshold", "128"));

            this.m_ExposureTime = UInt32.Parse(ini.GetValue("Trigger", "ExposureTime", "33000"));
            // Trigger FALSE gives 0, Trigger set with ExternalTrigger FALSE gives 1, and both set
            // give 2.
            this.m_Trigger = (ini.GetValue("Trigger", "Trigger", "FALSE").ToUpper() == "FALSE" ? 0u : 1u);
            if (this.m_Trigger == 1)
            {
                this.m_Trigger = (ini.GetValue("Trigger", "ExternalTrigger", "FALSE").ToUpper() == "FALSE" ? 1u : 2u);
            }
        }

        public override void ChangeImageSize(CFviImage image)
        {
            // Resizes to ImageHorz by ImageVert as UC8 only when width or height differ.
            if (image.HorzSize != this.ImageHorz || image.VertSize != this.ImageVert)
                image.SetSize((int)this.ImageHorz, (int)this.ImageVert,
                    ImageType.UC8, 1);
        }

        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return this.m_GrabStatus; }
        }
        private CFviTimeCounter m_GrabTimer = new CFviTimeCounter();
        public override void GrabImageSync(CFviImage image)
        {
            m_GrabTimer.Start();
            this.m_GrabStatus = 1;
            this.ImageBuffer.Grab(image);
            // The status is still 1 unless it was cleared on another thread, so this waits until
            // the ExposureTime limit passes.
            this.GrabWait();
        }
        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            throw new CFviException(FVIL.Video.ErrorCode.ERRI_NOTSUPPORTED, this.GetType().FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns right after filling the image, and the status stays 1 until GrabWait or
        /// AbortCapture.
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
            // ExposureTime 33000 gives a limit of 33 in the timer's units.
            var limit = (this.ExposureTime) * 0.001;
            while (this.GrabStatus != 0)
            {
                var time_now = this.m_GrabTimer.Stop();
                if ((limit - time_now) < 0) break;
                System.Threading.Thread.Sleep(1);
            }
            // The status is left at 0 whether the grab was cleared or the limit ran out.
            this.m_GrabStatus = 0;
        }

        public override void AbortCapture()
        {
            this.m_GrabStatus = 0;
        }

        private FVIL.Video.CFviContinuousGrabGP440 m_ContinuousGrab;
        public override FVIL.Video.CFviContinuousGrabGP440 ContinuousGrab
        {
            get { return this.m_ContinuousGrab; }
        }
        /// <summary>
        /// Returns a new instance on each call, separate from ContinuousGrab.
        /// </summary>
        public override FVIL.Video.CFviContinuousGrabGP440 CreateContinuousGrab()
        {
            return new CFviContinuousGrabGP440(this);
        }

        /// <summary>
        /// Has no effect in the simulator.
        /// </summary>
        public override void ForcedTrigger()
        {
        }

        #endregion

        // ===============================================================================================================
        #region Ext

        public CFviVideoGP440(GrabberInfo info)
        {
            // Replaces the default GrabberInfo after setup, and a null info makes Simulator_Setup
            // skip loading.
            this._Constructor();
            this.GrabberInfo = info;
        }

        public GrabberInfo GrabberInfo = new GrabberInfo();
        public ImageBuffer ImageBuffer = new ImageBuffer();

        public virtual void Simulator_Setup()
        {
            // Releases the buffer before loading the file named in GrabberInfo, preloading it only
            // for SimulatorFileMode.Preload.
            Simulator_Dispose();

            if (this.GrabberInfo != null)
            {
                var preload = (GrabberInfo.SimulatorFileMode == SimulatorFileMode.Preload) ? true : false;
                this.ImageBuffer.Load(this.GrabberInfo.SimulatorFile, preload, 0);
            }
        }
        public virtual void Simulator_Dispose()
        {
            if (this.ImageBuffer != null) this.ImageBuffer.Dispose();
        }

        #endregion

    }
}
