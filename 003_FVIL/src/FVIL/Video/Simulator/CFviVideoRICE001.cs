/*
 * Simulates a video capture board: grabs are served from four ImageBuffer objects loaded from the
 * simulator file named in GrabberInfo, not from hardware. Open records the device ID and runs
 * Simulator_Setup, which disposes and reloads every buffer; Close clears the open flag and
 * disposes the buffers again. Settings come from the properties or from LoadIniFile. An
 * asynchronous grab starts a timer, sets GrabStatus to 1 and passes the caller's image to the
 * buffer chosen by InputChannel. GrabWait then waits out the exposure time and clears the status,
 * and each synchronous grab is its asynchronous form followed by GrabWait.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using FVIL;
using FVIL.Data;
using FVIL.Imaging;

/// <summary>
/// CFviVideoRICE001クラスの実装部分
/// </summary>
namespace FVIL.Video.Simulator
{
    /// <summary>
    /// Simulator form of the RICE001 video device; it keeps its own state fields and serves images
    /// from ImageBuffers.
    /// </summary>
    internal class CFviVideoRICE001 : FVIL.Video.CFviVideoRICE001
    {
        private int m_DeviceID;
        private int m_VideoOffset;

        /// <summary>
        /// Never reassigned, so DeviceType always reports Simulator.
        /// </summary>
        private DeviceType m_DeviceType = DeviceType.Simulator;

        /// <summary>
        /// Default 640x480 size, replaced by LoadIniFile and used by ChangeImageSize to resize
        /// caller images.
        /// </summary>
        private uint m_ImageHorz = 640;
        private uint m_ImageVert = 480;

        private int m_Timeout = 5000;

        private CFviVideoBinarize m_Binarize = new CFviVideoBinarize(0,128);
        /// <summary>
        /// Held in microseconds: GrabWait multiplies by 0.001, so the default 33000 gives a 33 ms
        /// wait.
        /// </summary>
        private uint m_ExposureTime = 33000;
        private uint m_Trigger;
        /// <summary>
        /// Holds 0 or 1, set by the DualChannel key in LoadIniFile.
        /// </summary>
        private uint m_SimGrab;
        private uint m_InputChannel;
        
        //ビデオキャプチャステータス
        private bool m_IsOpen;

        //タイマー使用によりグラブ終了までのタイマー
        private FVIL.CFviTimeCounter m_GrabTimer = new FVIL.CFviTimeCounter();
        //グラブステータス格納用変数
        private int m_GrabStatus;

        //デバイスパラメータ
        public GrabberInfo GrabberInfo = new GrabberInfo();
        
        //シミュレーションビデオ用ビットマップ
        public ImageBuffer[] ImageBuffers = new[]{
            new ImageBuffer(),
            new ImageBuffer(),
            new ImageBuffer(),
            new ImageBuffer()
        };

        private void _Constructor()
        {
        }

        public CFviVideoRICE001() { _Constructor(); }

        /// <summary>
        /// The finalizer calls Close, so the image buffers are disposed even if the caller never
        /// closes the device.
        /// </summary>
        ~CFviVideoRICE001()
        {
            Close();
        }

        public override bool IsSimulator
        {
            get { return true; }
        }
        public override int DeviceID
        {
            get { return m_DeviceID; }
        }
        public override DeviceType DeviceType
        {
            get { return m_DeviceType; }
        }
        public override uint ImageHorz
        {
            get { return m_ImageHorz; }
        }
        public override uint ImageVert
        {
            get { return m_ImageVert; }
        }
        public override Size ImageSize
        {
            get { return new Size((int)ImageHorz, (int)ImageVert); }
        }
        public virtual int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }
        public override CFviVideoBinarize Binarize
        {
            get { return m_Binarize; }
            set { m_Binarize = value; }
        }

        public override int VideoOffset
        {
            get { return m_VideoOffset; }
            set { m_VideoOffset = value; }
        }

        public override uint ExposureTime
        {
            get { return m_ExposureTime; }
            set { m_ExposureTime = value; }
        }

        public override uint Trigger
        {
            get { return m_Trigger; }
            set { m_Trigger = value; }
        }
        public override uint SimGrab
        {
            get { return m_SimGrab; }
            set { m_SimGrab = value; }
        }
        public override uint InputChannel
        {
            get { return m_InputChannel; }
            set 
            { 
                m_InputChannel = value; 
            }
        }
        public override bool Equals(object src)
        {
            // Equality is by reference, and the constant hash code below agrees with it, since
            // equal objects always share hash 0.
            return object.ReferenceEquals(this, src);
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

        public override void Open()
        {
            Open(0, 0);
        }
        public override void Open(int id)
        {
            Open(id, 0);
        }
        public override void Open(int id, int option)
        {
            // A second Open without a Close in between throws ALREADY_OPENED.
            if (m_IsOpen) throw new FVIL.CFviException(FVIL.ErrorCode.ALREADY_OPENED, MethodBase.GetCurrentMethod().Name);
            // Negative IDs are clamped, so Open(-3) stores device ID 0.
            m_DeviceID = (id < 0) ? 0 : id;
            // Buffers are loaded before the flag is set, so if loading throws, the device stays
            // closed.
            Simulator_Setup();
            m_IsOpen = true;
        }

        public override void Close()
        {
            // Close also works on a device that is not open; it only clears the flag and disposes
            // the buffers.
            m_IsOpen = false;
            Simulator_Dispose();
        }

        public override bool IsOpen()
        {
            return m_IsOpen;
        }

        public override void LoadIniFile(string paramfile)
        {
            var prof = new Profile(paramfile);

            // A negative ID in the file keeps the current device ID, and a non-numeric value makes
            // int.Parse throw.
            var dev = int.Parse(prof.GetValue("Device", "ID", "0"));
            if (dev >= 0) m_DeviceID = dev;

            m_InputChannel = uint.Parse(prof.GetValue("Video", "Input", "0"));
            m_ImageHorz = uint.Parse(prof.GetValue("Video", "HorizontalSize", "640"));
            m_ImageVert = uint.Parse(prof.GetValue("Video", "VerticalSize", "480"));
            m_Timeout = int.Parse(prof.GetValue("Video", "Timeout", "5000"));
            m_VideoOffset = int.Parse(prof.GetValue("Video", "Offset", "0"));
            // Any value other than FALSE, in any letter case, gives 1; "true" or "yes" both give
            // 1.
            m_SimGrab = (uint)((prof.GetValue("Video", "DualChannel", "FALSE").ToUpper() == "FALSE") ? 0x00 : 0x01);

            m_Trigger = (uint)((prof.GetValue("Trigger", "Trigger", "FALSE").ToUpper() == "FALSE") ? 0x00 : 0x01);
        }

        public override void ChangeImageSize(CFviImage image)
        {
            // The image is resized to ImageType.UC8 with 1 only when its size differs, so an image
            // already 640x480 is left as it is.
            if (image.HorzSize != ImageHorz || image.VertSize != ImageVert)
                image.SetSize((int)ImageHorz, (int)ImageVert, ImageType.UC8, 1);
        }

        public override int GrabStatus
        {
            get { return m_GrabStatus; }
        }

        public override void GrabImageSync(CFviImage image)
        {
            GrabImageASync(image);
            GrabWait();
        }

        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            GrabImageASync(image0, image1);
            GrabWait();
        }

        public override void GrabImageASync(CFviImage image)
        {
            m_GrabTimer.Start();
            // The status is set before the channel check, so GrabWait still waits even when no
            // buffer is used.
            m_GrabStatus = 0x01; //グラブ開始

            // InputChannel is unsigned, so only the upper bound matters; a channel of 4 or more
            // returns with the image untouched.
            if (InputChannel < 0 || InputChannel >= ImageBuffers.Length)
            {
                return;
            }
            ImageBuffers[InputChannel].Grab(image);
        }

        public override void GrabImageASync(CFviImage image0, CFviImage image1)
        {
            m_GrabTimer.Start();
            m_GrabStatus = 0x01; //グラブ開始
            // Channels pair up: 0 and 2 fill image0 from buffer 0 and image1 from buffer 2, 1 and
            // 3 use buffers 1 and 3, and other values fill neither image.
            switch (InputChannel)
            {
                case 0:
                case 2:
                    ImageBuffers[0].Grab(image0);
                    ImageBuffers[2].Grab(image1);
                    break;
                case 1:
                case 3:
                    ImageBuffers[1].Grab(image0);
                    ImageBuffers[3].Grab(image1);
                    break;
            }
        }

        /// <summary>
        /// カメラ画像転送終了まで待つ
        /// </summary>
        public override void GrabWait()
        {
            var readTime = ExposureTime * 0.001;    //Convert to mS
            // The loop ends once the timer value passes readTime, or at once if AbortCapture has
            // already zeroed the status.
            while (GrabStatus != 0)
            {
                //ビデオボードのビデオ取り込みの理想時間を加味して待機する時間
                if (readTime - m_GrabTimer.Stop() < 0.0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(1);
            }
            // The status is cleared however the loop ended, so GrabStatus reads 0 after every
            // wait.
            m_GrabStatus = 0;
        }

        public virtual void AbortCapture()
        {
            // Zeroing the status lets a GrabWait running on another thread leave its loop at the
            // next check.
            m_GrabStatus = 0;
        }

        #region Simulator_API0000
        /// <summary>
        /// Replaces the default GrabberInfo; with null, Simulator_Setup skips loading and only
        /// disposes the buffers.
        /// </summary>
        public CFviVideoRICE001(GrabberInfo info) { _Constructor(); GrabberInfo = info; }
        #endregion

        #region Simulator_API1001
        public virtual void Simulator_Setup()
        {
            // Disposing first means repeated setups do not leave earlier buffer contents loaded.
            Simulator_Dispose();
            var info = GrabberInfo;
            if (info != null)
            {
                // Every buffer gets the same file and the same preload flag, plus its own index i,
                // so buffer 2 loads with index 2.
                bool isPreload = (info.SimulatorFileMode == SimulatorFileMode.Preload);
                for (int i = 0; i < ImageBuffers.Length; i++)
                {
                    ImageBuffers[i].Load(info.SimulatorFile, isPreload, i);
                }
            }
        }
        
        public virtual void Simulator_Dispose()
        {
            for (int i = 0; i < ImageBuffers.Length; i++)
            {
                ImageBuffers[i].Dispose();
            }
        }
        #endregion
    }
}
