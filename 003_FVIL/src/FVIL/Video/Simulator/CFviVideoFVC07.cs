/*
 * Stands in for an FVC07 grabber with no hardware: device, format and trigger settings live in
 * plain fields, and frames are served from a FVIL.Video.Simulator.ImageBuffer loaded from
 * GrabberInfo.SimulatorFile. Open records the device numbers and runs Simulator_Setup, Close and
 * the finalizer free the buffer through Simulator_Dispose, and LoadIniFile can refill the settings
 * from a parameter file. Each single-image grab starts m_GrabTimer, marks m_GrabStatus busy and
 * copies one buffered frame into the caller's image; GrabWait then blocks until a delay derived
 * from TriggerCycleTime and ExposureTime has passed or AbortCapture clears the status. The encoder
 * members report fixed default values, and their clear and start methods do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using FVIL.Data;
using FVIL.Imaging;
using FVIL.Video;

namespace FVIL.Video.Simulator
{
    /// <summary>
    /// Overrides the FVC07 device members shown here with field-backed versions; IsSimulator
    /// returns true so callers can tell it from a hardware instance.
    /// </summary>
    internal class CFviVideoFVC07 : FVIL.Video.CFviVideoFVC07
    {
        /// <summary>
        /// Open clamps a negative id to 0, while LoadIniFile ignores a negative ID and keeps the
        /// old value.
        /// </summary>
        private int m_DeviceID;

        private int m_DeviceCH;

        private int m_Configuration;

        /// <summary>
        /// The reported device type is fixed; nothing assigns it after construction.
        /// </summary>
        private DeviceType m_DeviceType = DeviceType.FCVision_FVC07B;

        private CFviDriverVersion m_DriverVersion = default(CFviDriverVersion);

        /// <summary>
        /// 640x480 until LoadIniFile; with no setters on the size properties, only LoadIniFile
        /// changes the size that ChangeImageSize and ImageSize report.
        /// </summary>
        private uint m_ImageHorz = 640u;

        private uint m_ImageVert = 480u;

        /// <summary>
        /// Held only for the Timeout property; the GrabWait limit does not use it.
        /// </summary>
        private int m_Timeout = 5000;

        private int m_VideoOffset;

        private CFviVideoBinarize m_Binarize = new CFviVideoBinarize(0u, 128u);

        /// <summary>
        /// Used by GrabWait when the cycle mode is 0; LoadIniFile falls back to 66666 rather than
        /// this 33000.
        /// </summary>
        private uint m_ExposureTime = 33000u;

        private uint m_Trigger;

        private uint m_SimGrab;

        private uint m_InputChannel;

        private CFviSioFVC07 m_Sio;

        /// <summary>
        /// PackingMode, FormatType, BitWidth and Force8 are stored and loaded, but ChangeImageSize
        /// ignores them and always produces one UC8 channel.
        /// </summary>
        private uint m_PackingMode = 1u;

        private int m_FormatType;

        private int m_BitWidth = 8;

        private bool m_Force8;

        private CFviEncoderParam2 m_EncoderParam = default(CFviEncoderParam2);

        private CFviLSDelayLine m_LSDelayLine = default(CFviLSDelayLine);

        private CFviLineSensorMode m_LineSensorMode = new CFviLineSensorMode(0u, 0u);

        /// <summary>
        /// With mode 0 and these defaults the GrabWait limit is (66667 + 33000) * 0.001 = 99.667.
        /// </summary>
        private CFviTriggerCycleTime m_TriggerCycleTime = new CFviTriggerCycleTime(0u, 66667.0);

        private uint m_TriggerRetry;

        private uint m_SimTrigger;

        private CFviVideoCC m_EXP = default(CFviVideoCC);

        private CFviVideoCC m_CC4 = default(CFviVideoCC);

        private CFviVideoCC m_CC3 = default(CFviVideoCC);

        private CFviVideoCC m_CC2 = default(CFviVideoCC);

        private CFviVideoCC m_CC1 = default(CFviVideoCC);

        private uint m_LateDMA;

        /// <summary>
        /// Encoder status and counts are never assigned, so their read-only properties always
        /// return default values, 0 for the counters.
        /// </summary>
        private CFviEncoderStatus m_EncoderStatus = default(CFviEncoderStatus);

        private int m_EncoderCount;

        private uint m_EncoderMatchCount;

        /// <summary>
        /// Unlike the encoder counters this selection has a setter, but nothing in the simulator
        /// acts on it.
        /// </summary>
        private uint m_ExTriggerSrcSel;

        private uint m_RelEncoderCount;

        /// <summary>
        /// Started at the beginning of each single-image grab; GrabWait compares its elapsed
        /// reading with the cycle limit.
        /// </summary>
        private CFviTimeCounter m_GrabTimer = new CFviTimeCounter();

        /// <summary>
        /// Public field read by Simulator_Setup; assign it before Open, since Open is where the
        /// simulator file is loaded.
        /// </summary>
        public GrabberInfo GrabberInfo = new GrabberInfo();

        /// <summary>
        /// Loaded in Simulator_Setup, read by each single-image grab and disposed by
        /// Simulator_Dispose.
        /// </summary>
        public FVIL.Video.Simulator.ImageBuffer ImageBuffer = new FVIL.Video.Simulator.ImageBuffer();

        private bool m_IsOpen;

        /// <summary>
        /// Set to 1 by a grab and back to 0 by GrabWait or AbortCapture.
        /// </summary>
        private int m_GrabStatus;

        private CFviContinuousGrabFVC07 m_ContinuousGrab;

        /// <summary>
        /// Both constructors call this, so each instance has its own continuous-grab and serial
        /// objects, each constructed with this instance.
        /// </summary>
        private void _Constructor()
        {
            m_ContinuousGrab = new CFviContinuousGrabFVC07(this);
            m_Sio = new CFviSioFVC07(this);
        }

        public CFviVideoFVC07()
        {
            _Constructor();
        }

        /// <summary>
        /// The finalizer closes the device, which disposes the image buffer.
        /// </summary>
        ~CFviVideoFVC07()
        {
            Close();
        }

        public override bool IsSimulator
        {
            get
            {
                return true;
            }
        }

        public override int DeviceID
        {
            get
            {
                return m_DeviceID;
            }
        }

        public override int DeviceCH
        {
            get
            {
                return m_DeviceCH;
            }
        }

        public override int Configuration
        {
            get
            {
                return m_Configuration;
            }
        }

        public override DeviceType DeviceType
        {
            get
            {
                return m_DeviceType;
            }
        }

        public override CFviDriverVersion DriverVersion
        {
            get
            {
                return m_DriverVersion;
            }
        }

        public override uint ImageHorz
        {
            get
            {
                return m_ImageHorz;
            }
        }

        public override uint ImageVert
        {
            get
            {
                return m_ImageVert;
            }
        }

        public override Size ImageSize
        {
            get
            {
                return new Size((int)ImageHorz, (int)ImageVert);
            }
        }

        public virtual int Timeout
        {
            get
            {
                return m_Timeout;
            }
            set
            {
                m_Timeout = value;
            }
        }

        public override CFviVideoBinarize Binarize
        {
            get
            {
                return m_Binarize;
            }
            set
            {
                m_Binarize = value;
            }
        }

        public override int VideoOffset
        {
            get
            {
                return m_VideoOffset;
            }
            set
            {
                m_VideoOffset = value;
            }
        }

        public override uint ExposureTime
        {
            get
            {
                return m_ExposureTime;
            }
            set
            {
                m_ExposureTime = value;
            }
        }

        public override uint Trigger
        {
            get
            {
                return m_Trigger;
            }
            set
            {
                m_Trigger = value;
            }
        }

        public override uint SimGrab
        {
            get
            {
                return m_SimGrab;
            }
            set
            {
                m_SimGrab = value;
            }
        }

        public override uint InputChannel
        {
            get
            {
                return m_InputChannel;
            }
            set
            {
                m_InputChannel = value;
            }
        }

        public override FVIL.Video.CFviSioFVC07 Sio
        {
            get
            {
                return m_Sio;
            }
        }

        public override uint PackingMode
        {
            get
            {
                return m_PackingMode;
            }
            set
            {
                m_PackingMode = value;
            }
        }

        public virtual int FormatType
        {
            get
            {
                return m_FormatType;
            }
            set
            {
                m_FormatType = value;
            }
        }

        public virtual int BitWidth
        {
            get
            {
                return m_BitWidth;
            }
            set
            {
                m_BitWidth = value;
            }
        }

        public virtual bool Force8
        {
            get
            {
                return m_Force8;
            }
            set
            {
                m_Force8 = value;
            }
        }

        public override CFviEncoderParam2 EncoderParam
        {
            get
            {
                return m_EncoderParam;
            }
            set
            {
                m_EncoderParam = value;
            }
        }

        public override CFviLSDelayLine LSDelayLine
        {
            get
            {
                return m_LSDelayLine;
            }
            set
            {
                m_LSDelayLine = value;
            }
        }

        public override CFviLineSensorMode LineSensorMode
        {
            get
            {
                return m_LineSensorMode;
            }
            set
            {
                m_LineSensorMode = value;
            }
        }

        public override CFviTriggerCycleTime TriggerCycleTime
        {
            get
            {
                return m_TriggerCycleTime;
            }
            set
            {
                m_TriggerCycleTime = value;
            }
        }

        public override uint TriggerRetry
        {
            get
            {
                return m_TriggerRetry;
            }
            set
            {
                m_TriggerRetry = value;
            }
        }

        public override uint SimTrigger
        {
            get
            {
                return m_SimTrigger;
            }
            set
            {
                m_SimTrigger = value;
            }
        }

        public override CFviVideoCC EXP
        {
            get
            {
                return m_EXP;
            }
            set
            {
                m_EXP = value;
            }
        }

        public override CFviVideoCC CC4
        {
            get
            {
                return m_CC4;
            }
            set
            {
                m_CC4 = value;
            }
        }

        public override CFviVideoCC CC3
        {
            get
            {
                return m_CC3;
            }
            set
            {
                m_CC3 = value;
            }
        }

        public override CFviVideoCC CC2
        {
            get
            {
                return m_CC2;
            }
            set
            {
                m_CC2 = value;
            }
        }

        public override CFviVideoCC CC1
        {
            get
            {
                return m_CC1;
            }
            set
            {
                m_CC1 = value;
            }
        }

        public override uint LateDMA
        {
            get
            {
                return m_LateDMA;
            }
            set
            {
                m_LateDMA = value;
            }
        }

        public override CFviEncoderStatus EncoderStatus
        {
            get
            {
                return m_EncoderStatus;
            }
        }

        public override int EncoderCount
        {
            get
            {
                return m_EncoderCount;
            }
        }

        public override uint EncoderMatchCount
        {
            get
            {
                return m_EncoderMatchCount;
            }
        }

        public override uint ExTriggerSrcSel
        {
            get
            {
                return m_ExTriggerSrcSel;
            }
            set
            {
                m_ExTriggerSrcSel = value;
            }
        }

        public override uint RelEncoderCount
        {
            get
            {
                return m_RelEncoderCount;
            }
        }

        /// <summary>
        /// Identity comparison only; GetHashCode returns a constant 0, which keeps equal objects
        /// hashing alike.
        /// </summary>
        public override bool Equals(object src)
        {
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
            Open(0, 0, 0);
        }

        public override void Open(int id)
        {
            Open(id, 0, 0);
        }

        /// <summary>
        /// The option argument is discarded; configuration and channel are both 0.
        /// </summary>
        public override void Open(int id, int option)
        {
            Open(id, 0, 0);
        }

        /// <summary>
        /// Throws ALREADY_OPENED when already open, so Close must come first. Negative id or ch
        /// become 0. The open flag is set last, after Simulator_Setup loads the file, so an
        /// exception there leaves the object closed.
        /// </summary>
        public override void Open(int id, int configuration, int ch)
        {
            if (m_IsOpen)
            {
                throw new CFviException(FVIL.ErrorCode.ALREADY_OPENED, MethodBase.GetCurrentMethod().Name);
            }
            m_DeviceID = ((id >= 0) ? id : 0);
            m_DeviceCH = ((ch >= 0) ? ch : 0);
            m_Configuration = configuration;
            Simulator_Setup();
            m_IsOpen = true;
        }

        /// <summary>
        /// Does not check whether the device was open; each call clears the flag and disposes the
        /// buffer.
        /// </summary>
        public override void Close()
        {
            m_IsOpen = false;
            Simulator_Dispose();
        }

        public override bool IsOpen()
        {
            return m_IsOpen;
        }

        /// <summary>
        /// Each value is parsed with the third GetValue argument as its default text; a malformed
        /// value throws and leaves the earlier fields already updated. Settings change, but the
        /// device is not reopened and the buffer is not reloaded.
        /// </summary>
        public override void LoadIniFile(string paramfile)
        {
            Profile profile = new Profile(paramfile);
            int id = int.Parse(profile.GetValue("Device", "ID", "0"));
            // A negative ID or CH here is skipped rather than clamped as in Open.
            if (id >= 0)
            {
                m_DeviceID = id;
            }
            int ch = int.Parse(profile.GetValue("Device", "CH", "0"));
            if (ch >= 0)
            {
                m_DeviceCH = ch;
            }
            m_Configuration = int.Parse(profile.GetValue("Device", "Configuration", "0"));
            uint horz = uint.Parse(profile.GetValue("Video", "HorizontalSize", "640"));
            uint tapCount = uint.Parse(profile.GetValue("Video", "TapCount", "1"));
            // Total width is HorizontalSize times TapCount, e.g. 512 with 4 taps gives ImageHorz
            // 2048.
            m_ImageHorz = horz * tapCount;
            m_ImageVert = uint.Parse(profile.GetValue("Video", "VerticalSize", "480"));
            m_Timeout = int.Parse(profile.GetValue("Video", "Timeout", "5000"));
            // Flag test: anything but FALSE, in any case, gives 1, so TRUE and ON both switch it
            // on.
            uint lineSensorMode = (uint)((!(profile.GetValue("Video", "LineSensorMode", "FALSE").ToUpper() == "FALSE")) ? 1 : 0);
            m_LineSensorMode = new CFviLineSensorMode(lineSensorMode, 0u);
            m_LateDMA = (uint)((!(profile.GetValue("Video", "LateDMA", "FALSE").ToUpper() == "FALSE")) ? 1 : 0);
            m_PackingMode = uint.Parse(profile.GetValue("Video", "PackingMode", "1"));
            m_FormatType = int.Parse(profile.GetValue("Video", "FormatType", "0"));
            m_BitWidth = int.Parse(profile.GetValue("Video", "BitWidth", "8"));
            // bool.Parse accepts only true or false in any case and throws FormatException for
            // other text, unlike the FALSE test used for the other flags.
            m_Force8 = bool.Parse(profile.GetValue("Video", "Force8", "FALSE"));
            m_ExposureTime = uint.Parse(profile.GetValue("Trigger", "ExposureTime", "66666"));
            m_Trigger = (uint)((!(profile.GetValue("Trigger", "Trigger", "FALSE").ToUpper() == "FALSE")) ? 1 : 0);
            // This second step runs only with Trigger on: ExternalTrigger on makes it 2, off keeps
            // 1; with Trigger off the value stays 0.
            if (m_Trigger == 1)
            {
                m_Trigger = (uint)((!(profile.GetValue("Trigger", "ExternalTrigger", "FALSE").ToUpper() == "FALSE")) ? 2 : 1);
            }
            uint mode = uint.Parse(profile.GetValue("Trigger", "CycleTimeMode", "0"));
            // Goes through uint.Parse before widening, so a fractional or negative cycle time in
            // the file throws.
            double time = uint.Parse(profile.GetValue("Trigger", "CycleTime", "66667"));
            m_TriggerCycleTime = new CFviTriggerCycleTime(mode, time);
            m_SimTrigger = uint.Parse(profile.GetValue("Trigger", "SimTrigger", "0"));
        }

        /// <summary>
        /// Always a single-channel UC8 image, regardless of FormatType, PackingMode or BitWidth. It
        /// resizes only when width or height differ, so an image already ImageHorz x ImageVert is
        /// left as it is, whatever its type.
        /// </summary>
        public override void ChangeImageSize(CFviImage image)
        {
            if (image.HorzSize != ImageHorz || image.VertSize != ImageVert)
            {
                image.SetSize((int)ImageHorz, (int)ImageVert, ImageType.UC8, 1);
            }
        }

        public override int GrabStatus
        {
            get
            {
                return m_GrabStatus;
            }
        }

        /// <summary>
        /// Timer and status are set before the copy so the wait counts from the start of the grab;
        /// GrabWait then blocks for the rest of the cycle.
        /// </summary>
        public override void GrabImageSync(CFviImage image)
        {
            m_GrabTimer.Start();
            m_GrabStatus = 1;
            ImageBuffer.Grab(image);
            GrabWait();
        }

        /// <summary>
        /// Dual-image grabs always throw NOT_SUPPORTED in the simulator.
        /// </summary>
        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns right after copying with the status still 1; the caller's later GrabWait paces
        /// the grab and resets the status.
        /// </summary>
        public override void GrabImageASync(CFviImage image)
        {
            m_GrabTimer.Start();
            m_GrabStatus = 1;
            ImageBuffer.Grab(image);
        }

        public override void GrabImageASync(CFviImage image0, CFviImage image1)
        {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Example: mode 0 with Time 66667 and ExposureTime 33000 gives a limit of 99.667; a
        /// non-zero mode with the same Time gives 66.667.
        /// </summary>
        public override void GrabWait()
        {
            double limit = ((TriggerCycleTime.Mode == 0) ? ((TriggerCycleTime.Time + ExposureTime) * 0.001) : (TriggerCycleTime.Time * 0.001));
            // No code in this class clears the status inside the loop, so it exits when the
            // elapsed reading passes the limit or when AbortCapture runs on another thread,
            // sleeping 1 ms between checks.
            while (GrabStatus != 0)
            {
                double elapsed = m_GrabTimer.Stop();
                if (limit - elapsed < 0.0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(1);
            }
            // Reset whether the loop timed out or saw an abort, so the object is idle afterwards.
            m_GrabStatus = 0;
        }

        /// <summary>
        /// Clearing the flag ends a waiting GrabWait at its next check; the frame was already
        /// copied.
        /// </summary>
        public override void AbortCapture()
        {
            m_GrabStatus = 0;
        }

        /// <summary>
        /// Returns the single instance created in _Constructor, whereas CreateContinuousGrab builds
        /// a new one on each call.
        /// </summary>
        public override FVIL.Video.CFviContinuousGrabFVC07 ContinuousGrab
        {
            get
            {
                return m_ContinuousGrab;
            }
        }

        public override FVIL.Video.CFviContinuousGrabFVC07 CreateContinuousGrab()
        {
            return new CFviContinuousGrabFVC07(this);
        }

        /// <summary>
        /// Always alive; ForcedTrigger and the encoder clear and start methods below are empty, so
        /// the encoder values never change.
        /// </summary>
        public override bool CheckCameraAlive()
        {
            return true;
        }

        public override void ForcedTrigger()
        {
        }

        public override void ClearEncdCounter()
        {
        }

        public override void ClearMatchCount()
        {
        }

        public override void ClearOverFlow()
        {
        }

        public override void ClearUnderFlow()
        {
        }

        public override void StartAbsEncoder(bool tStartEncoder)
        {
        }

        /// <summary>
        /// Runs _Constructor, then replaces the default GrabberInfo; passing null makes
        /// Simulator_Setup skip the load.
        /// </summary>
        public CFviVideoFVC07(GrabberInfo info)
        {
            _Constructor();
            GrabberInfo = info;
        }

        /// <summary>
        /// Disposes first so an earlier load is released before a repeated Open loads again. The
        /// preload flag is true only for SimulatorFileMode.Preload.
        /// </summary>
        public virtual void Simulator_Setup()
        {
            Simulator_Dispose();
            GrabberInfo grabberInfo = GrabberInfo;
            if (grabberInfo != null)
            {
                bool preload = grabberInfo.SimulatorFileMode == SimulatorFileMode.Preload;
                ImageBuffer.Load(grabberInfo.SimulatorFile, preload, 0);
            }
        }

        /// <summary>
        /// Guards against a null ImageBuffer since the field is public; the buffer object is kept
        /// and reused by the next setup.
        /// </summary>
        public virtual void Simulator_Dispose()
        {
            if (ImageBuffer != null)
            {
                ImageBuffer.Dispose();
            }
        }
    }
}
