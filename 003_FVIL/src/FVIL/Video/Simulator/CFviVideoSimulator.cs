using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;

namespace FVIL.Video.Simulator
{
	/// <summary>
	/// FHC3312 video simulator.
	/// </summary>
	/// <remarks>
	/// The video simulator doesn't need any driver, but needs a simulator file.
	/// </remarks>
	internal class CFviVideoFHC3312 : Video.CFviVideoFHC3312
	{
		private int m_DeviceID;
		private int m_DeviceCH;
		private new DeviceType m_DeviceType = DeviceType.FHC3312;

		private int m_VideoOffset; // video offset

		private uint m_ImageHorz = 640;
		private uint m_ImageVert = 480;

		private int m_Timeout = 5000;

		private uint m_Trigger;
		private uint m_SimGrab;
		private uint m_InputChannel;

		private CFviVideoBinarize m_Binarize = new CFviVideoBinarize(0, 128);

		private uint m_ExposureTime = 33000;
		private uint m_TriggerCycleTime = 33000;
		private int m_ExpressLink = 4;
		private uint m_ReverseDMA;

		private bool m_IsOpen;

		private int m_GrabStatus;
		private CFviTimeCounter m_GrabTimer = new CFviTimeCounter();

		private Video.CFviContinuousGrabFHC3312 m_ContinuousGrab;

		private void _Constructor()
		{
			// The continuous grabber is created with a back reference to this instance, so both
			// constructors must call this method.
			m_ContinuousGrab = new CFviContinuousGrabFHC3312(this);
		}

		/// <summary>
		/// Grabber settings of an instance.
		/// </summary>
		public Imaging.GrabberInfo GrabberInfo = new Imaging.GrabberInfo();

		/// <summary>
		/// Buffer for an instance.
		/// </summary>
		public ImageBuffer ImageBuffer = new ImageBuffer();

		/// <summary>
		/// Constructor of the CFviVideoFHC3312 class.
		/// </summary>
		public CFviVideoFHC3312()
		{
			_Constructor();
		}

		/// <summary>
		/// Destructor of the CFviVideoFHC3312 class.
		/// </summary>
		~CFviVideoFHC3312()
		{
			// The finalizer calls Close, so the buffers are also disposed when an instance is
			// collected without an explicit Close.
			Close();
		}

		/// <summary>
		/// Whether video simulator or not.
		/// </summary>
		public override bool IsSimulator
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Device ID of target board.
		/// </summary>
		public override int DeviceID
		{
			get
			{
				return m_DeviceID;
			}
		}

		/// <summary>
		/// Device channel of target board.
		/// </summary>
		public override int DeviceCH
		{
			get
			{
				return m_DeviceCH;
			}
		}

		/// <summary>
		/// Device type of target board.
		/// </summary>
		public override DeviceType DeviceType
		{
			get
			{
				return m_DeviceType;
			}
		}

		/// <summary>
		/// Image width.
		/// </summary>
		public override uint ImageHorz
		{
			get
			{
				return m_ImageHorz;
			}
		}

		/// <summary>
		/// Image height.
		/// </summary>
		public override uint ImageVert
		{
			get
			{
				return m_ImageVert;
			}
		}

		/// <summary>
		/// Image size.
		/// </summary>
		public override System.Drawing.Size ImageSize
		{
			get
			{
				return new System.Drawing.Size((int)ImageHorz, (int)ImageVert);
			}
		}

		/// <summary>
		/// Grab timeout time (millisecond).
		/// </summary>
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

		/// <summary>
		/// Binary conversion parameter.
		/// </summary>
		public override Video.CFviVideoBinarize Binarize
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

		/// <summary>
		/// Video offset data. (Remain other resolution images.)
		/// </summary>
		/// <remarks>
		/// The input image is transfer data for the size on real captured. But the buffer to save image data is possible to receive the images whose image size is different from the above, when image data transmission is operated. This is "Video offset". The image size moved by specifying value is able to receive. It is effective when it sets the smaller one than the Hsize, and the Vsize driver parameter.
		/// 
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Exposure time. Unit is microseconds (usec).
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// It sets a sw-trigger and an external-trigger.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Description unknown.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Source of external trigger.
		/// </summary>
		/// <remarks>
		/// External trigger for distributing trigger input signal to each channel. Camera board is 2 ports.<br />
		/// 0: External trigger 1<br />
		/// 1: External trigger 2
		/// </remarks>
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

		/// <summary>
		/// The form of sending of image data.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
		/// 0:Normal<br />
		/// 1:Transfer the image after x4 shrinking to PC by hard.<br />
		/// 2:Transfer the image after x8 shrinking to PC by hard.<br />
		/// 3:Transfer the upper half of an image only to PC.<br />
		/// 4:Transfer the lower half of an image only to PC.
		/// </remarks>
		public override int ExpressLink
		{
			get
			{
				return m_ExpressLink;
			}
		}

		/// <summary>
		/// Reverse the image direction when transferred.
		/// </summary>
		/// <remarks>
		/// In a control board, the image can be transferred by making vertical or right and left image direction into reverse. That the image data isn't rearranged when dianosis is vertically inverted, software processing of rearrangement of a scaling and an image is unnecessary for. That the fault of the image by the waveform reflection is not seen in a lot of memory access when dianosis is right and left inverted.<br />
		/// 0 : normal<br />
		/// 1 : upside-down conversion<br />
		/// 2 : left-right conversion
		/// </remarks>
		public override uint ReverseDMA
		{
			get
			{
				return m_ReverseDMA;
			}
			set
			{
				m_ReverseDMA = value;
			}
		}

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current System.Object.
		/// </summary>
		/// <param name="src"></param>
		/// <returns>
		/// true if the specified System.Object is equal to the current System.Object;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object src)
		{
			// Equality is by reference, and GetHashCode returns one constant, so equal objects
			// always share a hash code.
			return Object.ReferenceEquals(this, src);
		}

		/// <summary>
		/// Serves as a hash function for a particular type, suitable for use in
		/// hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current System.Object.</returns>
		public override int GetHashCode()
		{
			// Every instance hashes to 0. Hash containers stay correct but put all instances in
			// one bucket.
			return 0;
		}

		/// <summary>
		/// Save driver parameters to the system. (experimental article)
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
        /// In a back-up battery ChraM, save an item below.
		/// 
		/// 0:AutoTrigger
		///  When carrying out to save, save the value of AutoTrigger. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 1:ExposureTime
		///  When carrying out to save, save the value of ExposureTime. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 2: Trigger
		///  When carrying out to save, save the parameter of Trigger. Effective within CFviVideoFVC04S only.
		/// 
		/// 3:Binarize
		///  When carrying out to save, save the parameter of Binarize (CFviVideoBinarize). Effective within CFviVideoFVC05 and CFviVideoFVC04S.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// Load driver parameters from the system. (experimental article)
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
        /// In a back-up battery ChraM, save an item below.
		/// 
		/// 0:AutoTrigger
		///  When carrying out to save, save the value of AutoTrigger. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 1:ExposureTime
		///  When carrying out to save, save the value of ExposureTime. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 2: Trigger
		///  When carrying out to save, save the parameter of Trigger. Effective within CFviVideoFVC04S only.
		/// 
		/// 3:Binarize
		///  When carrying out to save, save the parameter of Binarize (CFviVideoBinarize). Effective within CFviVideoFVC05 and CFviVideoFVC04S.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <remarks>
		/// Open the first simulator.
		/// </remarks>
		public override void Open()
		{
			Open(0, 0);
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <param name="id">board ID specification</param>
		/// <remarks>
		/// Open the specified simulator.
		/// </remarks>
		public override void Open(int id)
		{
			Open(id, 0);
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <param name="id">ID specification</param>
		/// <param name="ch">ch specification</param>
		/// <remarks>
		/// Open the specified simulator.
		/// </remarks>
		public override void Open(int id, int ch)
		{
			// Opening twice throws error 55, so the caller must call Close before reopening.
			if (m_IsOpen)
			{
				throw new CFviException(FVIL.ErrorCode.ALREADY_OPENED, MethodBase.GetCurrentMethod().Name);
			}

			// Negative IDs and channels are clamped to 0, so Open never stores a negative device
			// number.
			m_DeviceID = id < 0 ? 0 : id;
			m_DeviceCH = ch < 0 ? 0 : ch;

			// m_IsOpen is set only after setup returns. If loading the simulator file throws, the
			// instance stays closed and Open can be retried.
			Simulator_Setup();

			m_IsOpen = true;
		}

		/// <summary>
		/// Close simulator instance.
		/// </summary>
		public override void Close()
		{
			// The flag is cleared before dispose. If the dispose throws, the instance still
			// reports closed.
			m_IsOpen = false;

			Simulator_Dispose();
		}

		/// <summary>
		/// Whether or not simulator instance is open.
		/// </summary>
		/// <returns>
		/// true if the instance is open; false if the instance isn't open.
		/// </returns>
		public override bool IsOpen()
		{
			return m_IsOpen;
		}

		/// <summary>
		/// Set driver parameters with setting file. (experimental article)
		/// </summary>
		/// <param name="paramfile">driver parameter setting file</param>
		/// <remarks>
		/// setting file details, refer to Chapter 3 operation manual.
		/// 
		/// [Setting file items used by simulator]<br />
		/// [USER]<br />
		/// USER_X_SIZE                = 656<br />
		/// USER_Y_SIZE                = 492<br />
		/// USER_SW_TRIGGER_WIDTH      = 100000<br />
		/// USER_EXTERNAL_TRIGGER_ENABLE = 1<br />
		/// USER_TIMEOUT1          = 5000<br />
		/// USER_TIMEOUT2          = 3000<br />
		/// 
		/// Value will change USER `s each driver parameter setting method.<br />
		/// USER_SW_TRIGGER_WIDTH is assigned to CFviExposureTime class.
		/// </remarks>
		public override void LoadIniFile(string paramfile)
		{
			Profile profile = new Profile(paramfile);

			// uint.Parse throws on a non-numeric or negative value. Fields assigned before the
			// failing key keep their new values, and the ones after it keep their old values.
			m_ImageHorz = uint.Parse(profile.GetValue("USER", "USER_X_SIZE", "640"));
			m_ImageVert = uint.Parse(profile.GetValue("USER", "USER_Y_SIZE", "480"));
			m_Timeout = int.Parse(profile.GetValue("USER", "USER_TIMEOUT1", "5000"));
			uint interlace = uint.Parse(profile.GetValue("USER", "USER_INTERLACE_TYPE", "0"));

			uint trigger_width = uint.Parse(profile.GetValue("USER", "USER_SW_TRIGGER_WIDTH", "330000"));
			// With no interlace the file value is divided by 10. For example, 330000 / 10 = 33000,
			// which matches the field default.
			if (interlace == 0)
			{
				// m_ExposureTime feeds ExposureTime only. The simulated grab timing in this class
				// uses m_TriggerCycleTime instead.
				m_ExposureTime = trigger_width / 10;
			}
			else
			{
				// With interlace the value is scaled by the image height in uint arithmetic. For
				// example, 480 * 330000 / 10 = 15,840,000. This only holds while the product stays
				// below 4,294,967,295, because the multiply is not checked.
				m_ExposureTime = (m_ImageVert * trigger_width) / 10;
			}

			uint trigger_cycle = uint.Parse(profile.GetValue("USER", "USER_SW_TRIGGER_CYCLE", "330000"));
			if (interlace == 0)
			{
				m_TriggerCycleTime = trigger_cycle / 10;
			}
			else
			{
				// The same height scaling applies here as for the exposure time. This value sets
				// how long GrabWait lasts.
				m_TriggerCycleTime = (m_ImageVert * trigger_cycle) / 10;
			}

			// Trigger values are 0 for off, 1 for software trigger and 2 for external trigger. Any
			// enable value other than 1 is stored unchanged.
			m_Trigger = uint.Parse(profile.GetValue("USER", "USER_SW_TRIGGER_ENABLE", "0"));
			if (m_Trigger == 1)
			{
				// The external flag is compared as the exact string "0". Any other text, including
				// "00" or " 0", selects 2.
				m_Trigger = profile.GetValue("USER", "USER_EXTERNAL_TRIGGER_ENABLE", "0") == "0" ? 1u : 2u;
			}
		}

		/// <summary>
		/// Fit image size to grab.
		/// </summary>
		/// <param name="image">image object</param>
		/// <remarks>
		/// In the usual operating environment, it isn't necessary to change the image size.<br />
		/// 
		/// It possibly changes to the time of system check. When VideoMemory is small,
		/// etc., it assumes reduction of the image size.<br />
		/// 
		/// It loses all the data in the image when changing size.
		/// 
		/// </remarks>
		public override void ChangeImageSize(Data.CFviImage image)
		{
			// The size is changed only on a mismatch, so an image that already fits keeps its
			// data. A resized image always becomes UC8 with one page.
			if ((image.HorzSize != ImageHorz) || (image.VertSize != ImageVert))
			{
				image.SetSize((int)ImageHorz, (int)ImageVert, ImageType.UC8, 1);
			}
		}

		/// <summary>
		/// Grab status of a video board.
		/// </summary>
		public override int GrabStatus
		{
			get
			{
				return m_GrabStatus;
			}
		}

		/// <summary>
		/// Grab image synchronously.
		/// </summary>
		/// <param name="image">image object to grab</param>
		/// <remarks>
		/// Grab image synchronously. It starts grab and returns control after image capture. 
		/// GrabWait is called to wait image capturing.
		/// </remarks>
		public override void GrabImageSync(Data.CFviImage image)
		{
			// The timer must start before the status is set and before the image copy. GrabWait
			// measures the frame time from this point, so the copy time counts toward the cycle.
			m_GrabTimer.Start();
			m_GrabStatus = 1;
			ImageBuffer.Grab(image);
			GrabWait();
		}

		/// <summary>
		/// Grab image synchronously.
		/// </summary>
		/// <param name="image0">image objects to grab of CH0</param>
		/// <param name="image1">image objects to grab of CH1</param>
		public override void GrabImageSync(Data.CFviImage image0, Data.CFviImage image1)
		{
			// Only one channel exists in this simulator, so the two-image grab always throws with
			// code 21 and the full method name.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// Grab an image asynchronously to image object.
		/// </summary>
		/// <param name="image">Image to grab</param>
		/// <remarks>
		/// Grab image asynchronously. Returns control without waiting until image capturing is done. 
		/// It must call GrabWait before you use capture image.
		/// </remarks>
		public override void GrabImageASync(Data.CFviImage image)
		{
			// GrabImageASync returns with the status still at 1. Only GrabWait or AbortCapture
			// clears it, so GrabStatus stays nonzero until one of them runs.
			m_GrabTimer.Start();
			m_GrabStatus = 1;
			ImageBuffer.Grab(image);
		}

		/// <summary>
		/// Grab an image in asynchronization with specified CFviImage instance.
		/// </summary>
		/// <param name="image0">image objects to grab of CH0</param>
		/// <param name="image1">image objects to grab of CH1</param>
		public override void GrabImageASync(Data.CFviImage image0, Data.CFviImage image1)
		{
			// Only one channel exists in this simulator, so the two-image grab always throws with
			// code 21 and the full method name.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// Wait grabbing image of video device.
		/// </summary>
		/// <remarks>
		/// Wait for the completion of image capture.<br />
		/// It raises error in the following cases.<br />
		/// <list type="bullet">
		/// <item>wait time-out error</item>
		/// <item>IO Fault</item>
		/// </list>
		/// </remarks>
		public override void GrabWait()
		{
			// Grab time is simulated as one trigger cycle. m_TriggerCycleTime is scaled by 0.001,
			// so the default 33000 gives 33.0 and a file value of 330000 gives 330000 / 10 * 0.001
			// = 33.0. The result is compared with the value returned by m_GrabTimer.Stop().
			double timeout = m_TriggerCycleTime * 0.001;
			// Only AbortCapture clears the status while this loop runs, so the loop otherwise ends
			// only when the cycle time has elapsed.
			while (this.GrabStatus != 0)
			{
				// Stop is called on every pass and measures from the Start in the grab call.
				// Calling Start again restarts the simulated frame time.
				double elapsed = m_GrabTimer.Stop();
				if (timeout - elapsed < 0)
				{
					break;
				}
				// Sleeping 1 ms keeps the poll from spinning a core during the simulated frame
				// time.
				System.Threading.Thread.Sleep(1);
			}
			// The status is cleared here whether the loop ran out of time or was aborted, so the
			// caller cannot tell the two apart.
			m_GrabStatus = 0;
		}

		/// <summary>
		/// Abort grabbing.
		/// </summary>
		/// <remarks>
		/// Aborts the captures.
		/// </remarks>
		public virtual void AbortCapture()
		{
			m_GrabStatus = 0;
		}

		/// <summary>
		/// Camera operation by the trigger starting of the specified time.
		/// </summary>
		public override Video.CFviContinuousGrabFHC3312 ContinuousGrab
		{
			get
			{
				return m_ContinuousGrab;
			}
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <returns>true.</returns>
		public override bool CheckCameraAlive()
		{
			return true;
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="time">Trigger cycle time</param>
		public override void SetTriggerCycleTime(uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="time">Trigger cycle time</param>
		public override void GetTriggerCycleTime(ref uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void SetTriggerCC(uint no, bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void GetTriggerCC(ref uint no, ref bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void SetCC(uint no, bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void GetCC(uint no, ref bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="lsEnable"></param>
		/// <param name="encEnable"></param>
		public override void SetLineSensorMode(uint lsEnable, uint encEnable)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="lsEnable"></param>
		/// <param name="encEnable"></param>
		public override void GetLineSensorMode(ref uint lsEnable, ref uint encEnable)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="start"></param>
		/// <param name="phase"></param>
		/// <param name="direction"></param>
		/// <param name="zenable"></param>
		/// <param name="comp1"></param>
		/// <param name="comp2"></param>
		public override void SetEncoderParam(uint mode, uint start, uint phase, uint direction, uint zenable, uint comp1, uint comp2)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="start"></param>
		/// <param name="phase"></param>
		/// <param name="direction"></param>
		/// <param name="zenable"></param>
		/// <param name="comp1"></param>
		/// <param name="comp2"></param>
		public override void GetEncoderParam(ref uint mode, ref uint start, ref uint phase, ref uint direction, ref uint zenable, ref uint comp1, ref uint comp2)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="enable"></param>
		/// <param name="delay"></param>
		/// <param name="time"></param>
		public override void SetStrobe(uint enable, uint delay, uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="enable"></param>
		/// <param name="delay"></param>
		/// <param name="time"></param>
		public override void GetStrobe(ref uint enable, ref uint delay, ref uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="delay"></param>
		/// <param name="chatter"></param>
		public override void SetExternalTrigger(uint delay, uint chatter)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="delay"></param>
		/// <param name="chatter"></param>
		public override void GetExternalTrigger(ref uint delay, ref uint chatter)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="mem"></param>
		/// <param name="value"></param>
		public override void SetOtherInfo(uint type, int mem, int value)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="mem"></param>
		/// <param name="value"></param>
		public override void GetOtherInfo(uint type, int mem, ref int value)
		{
		}

		/// <summary>
		/// Constructor of the CFviVideoFHC3312 class.
		/// </summary>
		/// <param name="info">GrabberInfo instance.</param>
		public CFviVideoFHC3312(Imaging.GrabberInfo info)
		{
			_Constructor();
			// The info is assigned after _Constructor and before any Open. Setup reads the field
			// when Open runs, not at construction.
			GrabberInfo = info;
		}

		/// <summary>
		/// Setup the simulator instance.
		/// </summary>
		public virtual void Simulator_Setup()
		{
			// The buffer is disposed before loading, so calling setup again replaces the
			// previously loaded file data.
			Simulator_Dispose();

			Imaging.GrabberInfo grabberInfo = GrabberInfo;
			// When GrabberInfo is null nothing is loaded, and the buffer stays disposed after the
			// call above.
			if (grabberInfo != null)
			{
				// Any mode other than Preload is passed on as false.
				bool preload = grabberInfo.SimulatorFileMode == Imaging.SimulatorFileMode.Preload;
				// The last argument is the channel index within the simulator file. This class has
				// one buffer, so it always reads index 0.
				ImageBuffer.Load(grabberInfo.SimulatorFile, preload, 0);
			}
		}

		/// <summary>
		/// Finalize the simulator instance.
		/// </summary>
		public virtual void Simulator_Dispose()
		{
			// The null check matters because ImageBuffer is a public field and can be set to null.
			if (ImageBuffer != null)
			{
				ImageBuffer.Dispose();
			}
		}
	}

	/// <summary>
	/// FHC3313 video simulator.
	/// </summary>
	/// <remarks>
	/// The video simulator doesn't need any driver, but needs a simulator file.
	/// </remarks>
    internal class CFviVideoFHC3313 : Video.CFviVideoFHC3313
    {
		private int m_DeviceID;
		private int m_DeviceCH;
		private new DeviceType m_DeviceType = DeviceType.FHC3313;

		private int m_VideoOffset; // video offset

		private uint m_ImageHorz = 640;
		private uint m_ImageVert = 480;

		private int m_Timeout = 5000;

		private uint m_Trigger;
		private uint m_SimGrab;
		private uint m_InputChannel;

		private CFviVideoBinarize m_Binarize = new CFviVideoBinarize(0, 128);

		private uint m_ExposureTime = 33000;
		private uint m_TriggerCycleTime = 33000;
		private int m_ExpressLink = 4;
		private uint m_ReverseDMA;

		private bool m_IsOpen;

		private int m_GrabStatus;
		private CFviTimeCounter m_GrabTimer = new CFviTimeCounter();

		private Video.CFviContinuousGrabFHC3313 m_ContinuousGrab;

		private void _Constructor()
		{
			// The continuous grabber is created with a back reference to this instance, so both
			// constructors must call this method.
			m_ContinuousGrab = new CFviContinuousGrabFHC3313(this);
		}

		/// <summary>
		/// Grabber settings of an instance.
		/// </summary>
		public Imaging.GrabberInfo GrabberInfo = new Imaging.GrabberInfo();

		/// <summary>
		/// Buffer for an instance.
		/// </summary>
		public ImageBuffer ImageBuffer = new ImageBuffer();

		/// <summary>
		/// Constructor of the CFviVideoFHC3313 class.
		/// </summary>
		public CFviVideoFHC3313()
		{
			_Constructor();
		}

		/// <summary>
		/// Destructor of the CFviVideoFHC3313 class.
		/// </summary>
		~CFviVideoFHC3313()
		{
			// The finalizer calls Close, so the buffers are disposed when an instance is collected
			// without an explicit Close.
			Close();
		}

		/// <summary>
		/// Whether video simulator or not.
		/// </summary>
		public override bool IsSimulator
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Device ID of target board.
		/// </summary>
		public override int DeviceID
		{
			get
			{
				return m_DeviceID;
			}
		}

		/// <summary>
		/// Device channel of target board.
		/// </summary>
		public override int DeviceCH
		{
			get
			{
				return m_DeviceCH;
			}
		}

		/// <summary>
		/// Device type of target board.
		/// </summary>
		public override DeviceType DeviceType
		{
			get
			{
				return m_DeviceType;
			}
		}

		/// <summary>
		/// Image width.
		/// </summary>
		public override uint ImageHorz
		{
			get
			{
				return m_ImageHorz;
			}
		}

		/// <summary>
		/// Image height.
		/// </summary>
		public override uint ImageVert
		{
			get
			{
				return m_ImageVert;
			}
		}

		/// <summary>
		/// Image size.
		/// </summary>
		public override System.Drawing.Size ImageSize
		{
			get
			{
				return new System.Drawing.Size((int)ImageHorz, (int)ImageVert);
			}
		}

		/// <summary>
		/// Grab timeout time (millisecond).
		/// </summary>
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

		/// <summary>
		/// Binary conversion parameter.
		/// </summary>
		public override Video.CFviVideoBinarize Binarize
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

		/// <summary>
		/// Video offset data. (Remain other resolution images.)
		/// </summary>
		/// <remarks>
		/// The input image is transfer data for the size on real captured. But the buffer to save image data is possible to receive the images whose image size is different from the above, when image data transmission is operated. This is "Video offset". The image size moved by specifying value is able to receive. It is effective when it sets the smaller one than the Hsize, and the Vsize driver parameter.
		/// 
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Exposure time. Unit is microseconds (usec).
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// It sets a sw-trigger and an external-trigger.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Description unknown.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Source of external trigger.
		/// </summary>
		/// <remarks>
		/// External trigger for distributing trigger input signal to each channel. Camera board is 2 ports.<br />
		/// 0: External trigger 1<br />
		/// 1: External trigger 2
		/// </remarks>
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

		/// <summary>
		/// The form of sending of image data.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
		/// 0:Normal<br />
		/// 1:Transfer the image after x4 shrinking to PC by hard.<br />
		/// 2:Transfer the image after x8 shrinking to PC by hard.<br />
		/// 3:Transfer the upper half of an image only to PC.<br />
		/// 4:Transfer the lower half of an image only to PC.
		/// </remarks>
		public override int ExpressLink
		{
			get
			{
				return m_ExpressLink;
			}
		}

		/// <summary>
		/// Reverse the image direction when transferred.
		/// </summary>
		/// <remarks>
		/// In a control board, the image can be transferred by making vertical or right and left image direction into reverse. That the image data isn't rearranged when dianosis is vertically inverted, software processing of rearrangement of a scaling and an image is unnecessary for. That the fault of the image by the waveform reflection is not seen in a lot of memory access when dianosis is right and left inverted.<br />
		/// 0 : normal<br />
		/// 1 : upside-down conversion<br />
		/// 2 : left-right conversion
		/// </remarks>
		public override uint ReverseDMA
		{
			get
			{
				return m_ReverseDMA;
			}
			set
			{
				m_ReverseDMA = value;
			}
		}

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current System.Object.
		/// </summary>
		/// <param name="src"></param>
		/// <returns>
		/// true if the specified System.Object is equal to the current System.Object;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object src)
		{
			return Object.ReferenceEquals(this, src);
		}

		/// <summary>
		/// Serves as a hash function for a particular type, suitable for use in
		/// hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current System.Object.</returns>
		public override int GetHashCode()
		{
			// Every instance hashes to 0, which is consistent with reference equality.
			return 0;
		}

		/// <summary>
		/// Save driver parameters to the system. (experimental article)
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3313.Open.
		/// 
        /// In a back-up battery ChraM, save an item below.
		/// 
		/// 0:AutoTrigger
		///  When carrying out to save, save the value of AutoTrigger. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 1:ExposureTime
		///  When carrying out to save, save the value of ExposureTime. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 2: Trigger
		///  When carrying out to save, save the parameter of Trigger. Effective within CFviVideoFVC04S only.
		/// 
		/// 3:Binarize
		///  When carrying out to save, save the parameter of Binarize (CFviVideoBinarize). Effective within CFviVideoFVC05 and CFviVideoFVC04S.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// Load driver parameters from the system. (experimental article)
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
        /// In a back-up battery ChraM, save an item below.
		/// 
		/// 0:AutoTrigger
		///  When carrying out to save, save the value of AutoTrigger. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 1:ExposureTime
		///  When carrying out to save, save the value of ExposureTime. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 2: Trigger
		///  When carrying out to save, save the parameter of Trigger. Effective within CFviVideoFVC04S only.
		/// 
		/// 3:Binarize
		///  When carrying out to save, save the parameter of Binarize (CFviVideoBinarize). Effective within CFviVideoFVC05 and CFviVideoFVC04S.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <remarks>
		/// Open the first simulator.
		/// </remarks>
		public override void Open()
		{
			Open(0, 0);
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <param name="id">board ID specification</param>
		/// <remarks>
		/// Open the specified simulator.
		/// </remarks>
		public override void Open(int id)
		{
			Open(id, 0);
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <param name="id">ID specification</param>
		/// <param name="ch">ch specification</param>
		/// <remarks>
		/// Open the specified simulator.
		/// </remarks>
		public override void Open(int id, int ch)
		{
			// Opening twice throws error 55, so the caller must call Close before reopening.
			if (m_IsOpen)
			{
				throw new CFviException(FVIL.ErrorCode.ALREADY_OPENED, MethodBase.GetCurrentMethod().Name);
			}

			// Negative IDs and channels are clamped to 0.
			m_DeviceID = id < 0 ? 0 : id;
			m_DeviceCH = ch < 0 ? 0 : ch;

			// m_IsOpen is set only after setup returns. If setup fails, the instance stays closed.
			Simulator_Setup();

			m_IsOpen = true;
		}

		/// <summary>
		/// Close simulator instance.
		/// </summary>
		public override void Close()
		{
			// The flag is cleared before dispose. If the dispose throws, the instance still
			// reports closed.
			m_IsOpen = false;

			Simulator_Dispose();
		}

		/// <summary>
		/// Whether or not simulator instance is open.
		/// </summary>
		/// <returns>
		/// true if the instance is open; false if the instance isn't open.
		/// </returns>
		public override bool IsOpen()
		{
			return m_IsOpen;
		}

		/// <summary>
		/// Set driver parameters with setting file. (experimental article)
		/// </summary>
		/// <param name="paramfile">driver parameter setting file</param>
		/// <remarks>
		/// setting file details, refer to Chapter 3 operation manual.
		/// 
		/// [Setting file items used by simulator]<br />
		/// [USER]<br />
		/// USER_X_SIZE                = 656<br />
		/// USER_Y_SIZE                = 492<br />
		/// USER_SW_TRIGGER_WIDTH      = 100000<br />
		/// USER_EXTERNAL_TRIGGER_ENABLE = 1<br />
		/// USER_TIMEOUT1          = 5000<br />
		/// USER_TIMEOUT2          = 3000<br />
		/// 
		/// Value will change USER `s each driver parameter setting method.<br />
		/// USER_SW_TRIGGER_WIDTH is assigned to CFviExposureTime class.
		/// </remarks>
		public override void LoadIniFile(string paramfile)
		{
			Profile profile = new Profile(paramfile);

			// uint.Parse throws on a non-numeric or negative value. Fields assigned before the
			// failing key keep their new values.
			m_ImageHorz = uint.Parse(profile.GetValue("USER", "USER_X_SIZE", "640"));
			m_ImageVert = uint.Parse(profile.GetValue("USER", "USER_Y_SIZE", "480"));
			m_Timeout = int.Parse(profile.GetValue("USER", "USER_TIMEOUT1", "5000"));
			uint interlace = uint.Parse(profile.GetValue("USER", "USER_INTERLACE_TYPE", "0"));

			uint trigger_width = uint.Parse(profile.GetValue("USER", "USER_SW_TRIGGER_WIDTH", "330000"));
			if (interlace == 0)
			{
				// With no interlace the file value is divided by 10. For example, 330000 / 10 =
				// 33000.
				m_ExposureTime = trigger_width / 10;
			}
			else
			{
				// With interlace the value is scaled by the height in unchecked uint arithmetic.
				// For example, 480 * 330000 / 10 = 15,840,000.
				m_ExposureTime = (m_ImageVert * trigger_width) / 10;
			}

			uint trigger_cycle = uint.Parse(profile.GetValue("USER", "USER_SW_TRIGGER_CYCLE", "330000"));
			if (interlace == 0)
			{
				m_TriggerCycleTime = trigger_cycle / 10;
			}
			else
			{
				// The same height scaling applies here. This value sets how long GrabWait lasts.
				m_TriggerCycleTime = (m_ImageVert * trigger_cycle) / 10;
			}

			// Trigger values are 0 for off, 1 for software trigger and 2 for external trigger. Any
			// enable value other than 1 is stored unchanged.
			m_Trigger = uint.Parse(profile.GetValue("USER", "USER_SW_TRIGGER_ENABLE", "0"));
			if (m_Trigger == 1)
			{
				// The external flag is compared as the exact string "0". Any other text selects 2.
				m_Trigger = profile.GetValue("USER", "USER_EXTERNAL_TRIGGER_ENABLE", "0") == "0" 
					? 1u 
					: 2u; 
			}
		}

		/// <summary>
		/// Fit image size to grab.
		/// </summary>
		/// <param name="image">image object</param>
		/// <remarks>
		/// In the usual operating environment, it isn't necessary to change the image size.<br />
		/// 
		/// It possibly changes to the time of system check. When VideoMemory is small,
		/// etc., it assumes reduction of the image size.<br />
		/// 
		/// It loses all the data in the image when changing size.
		/// 
		/// </remarks>
		public override void ChangeImageSize(Data.CFviImage image)
		{
			// The size is changed only on a mismatch. A resized image always becomes UC8 with
			// one page.
			if ((image.HorzSize != ImageHorz) || (image.VertSize != ImageVert))
			{
				image.SetSize((int)ImageHorz, (int)ImageVert, ImageType.UC8, 1);
			}
		}

		/// <summary>
		/// Grab status of a video board.
		/// </summary>
		public override int GrabStatus
		{
			get
			{
				return m_GrabStatus;
			}
		}

		/// <summary>
		/// Grab image synchronously.
		/// </summary>
		/// <param name="image">image object to grab</param>
		/// <remarks>
		/// Grab image synchronously. It starts grab and returns control after image capture. 
		/// GrabWait is called to wait image capturing.
		/// </remarks>
		public override void GrabImageSync(Data.CFviImage image)
		{
			// The timer must start before the status is set and before the image copy, so the copy
			// time counts toward the cycle.
			m_GrabTimer.Start();
			m_GrabStatus = 1;
			ImageBuffer.Grab(image);
			GrabWait();
		}

		/// <summary>
		/// Grab image synchronously.
		/// </summary>
		/// <param name="image0">image objects to grab of CH0</param>
		/// <param name="image1">image objects to grab of CH1</param>
		public override void GrabImageSync(Data.CFviImage image0, Data.CFviImage image1)
		{
			// Only one channel exists in this simulator, so the two-image grab always throws with
			// code 21.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// Grab an image asynchronously to image object.
		/// </summary>
		/// <param name="image">Image to grab</param>
		/// <remarks>
		/// Grab image asynchronously. Returns control without waiting until image capturing is done. 
		/// It must call GrabWait before you use capture image.
		/// </remarks>
		public override void GrabImageASync(Data.CFviImage image)
		{
			// GrabImageASync returns with the status still at 1 until GrabWait or AbortCapture
			// clears it.
			m_GrabTimer.Start();
			m_GrabStatus = 1;
			ImageBuffer.Grab(image);
		}

		/// <summary>
		/// Grab an image in asynchronization with specified CFviImage instance.
		/// </summary>
		/// <param name="image0">image objects to grab of CH0</param>
		/// <param name="image1">image objects to grab of CH1</param>
		public override void GrabImageASync(Data.CFviImage image0, Data.CFviImage image1)
		{
			// Only one channel exists in this simulator, so the two-image grab always throws with
			// code 21.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, this.GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
		}

		/// <summary>
		/// Wait grabbing image of video device.
		/// </summary>
		/// <remarks>
		/// Wait for the completion of image capture.<br />
		/// It raises error in the following cases.<br />
		/// <list type="bullet">
		/// <item>wait time-out error</item>
		/// <item>IO Fault</item>
		/// </list>
		/// </remarks>
		public override void GrabWait()
		{
			// Grab time is simulated as one trigger cycle. m_TriggerCycleTime is scaled by 0.001,
			// so the default 33000 gives 33.0 and a file value of 330000 gives 330000 / 10 * 0.001
			// = 33.0.
			double timeout = m_TriggerCycleTime * 0.001;
			// Only AbortCapture clears the status while this loop runs, so the loop otherwise ends
			// only when the cycle time has elapsed.
			while (this.GrabStatus != 0)
			{
				// Stop is called on every pass and measures from the Start in the grab call.
				double elapsed = m_GrabTimer.Stop();
				if (timeout - elapsed < 0)
				{
					break;
				}
				// Sleeping 1 ms keeps the poll from spinning a core during the simulated frame
				// time.
				System.Threading.Thread.Sleep(1);
			}
			// The status is cleared here whether the loop ran out of time or was aborted.
			m_GrabStatus = 0;
		}

		/// <summary>
		/// Abort grabbing.
		/// </summary>
		/// <remarks>
		/// Aborts the captures.
		/// </remarks>
		public virtual void AbortCapture()
		{
			m_GrabStatus = 0;
		}

		/// <summary>
		/// Camera operation by the trigger starting of the specified time.
		/// </summary>
		public override Video.CFviContinuousGrabFHC3313 ContinuousGrab
		{
			get
			{
				return m_ContinuousGrab;
			}
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <returns>true.</returns>
		public override bool CheckCameraAlive()
		{
			return true;
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="time">Trigger cycle time</param>
		public override void SetTriggerCycleTime(uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="time">Trigger cycle time</param>
		public override void GetTriggerCycleTime(ref uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void SetTriggerCC(uint no, bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void GetTriggerCC(ref uint no, ref bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void SetCC(uint no, bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="no">IO port number.</param>
		/// <param name="pol">Output polarity.</param>
		public override void GetCC(uint no, ref bool pol)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="lsEnable"></param>
		/// <param name="encEnable"></param>
		public override void SetLineSensorMode(uint lsEnable, uint encEnable)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="lsEnable"></param>
		/// <param name="encEnable"></param>
		public override void GetLineSensorMode(ref uint lsEnable, ref uint encEnable)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="start"></param>
		/// <param name="phase"></param>
		/// <param name="direction"></param>
		/// <param name="zenable"></param>
		/// <param name="comp1"></param>
		/// <param name="comp2"></param>
		public override void SetEncoderParam(uint mode, uint start, uint phase, uint direction, uint zenable, uint comp1, uint comp2)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="start"></param>
		/// <param name="phase"></param>
		/// <param name="direction"></param>
		/// <param name="zenable"></param>
		/// <param name="comp1"></param>
		/// <param name="comp2"></param>
		public override void GetEncoderParam(ref uint mode, ref uint start, ref uint phase, ref uint direction, ref uint zenable, ref uint comp1, ref uint comp2)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="enable"></param>
		/// <param name="delay"></param>
		/// <param name="time"></param>
		public override void SetStrobe(uint enable, uint delay, uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="enable"></param>
		/// <param name="delay"></param>
		/// <param name="time"></param>
		public override void GetStrobe(ref uint enable, ref uint delay, ref uint time)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="delay"></param>
		/// <param name="chatter"></param>
		public override void SetExternalTrigger(uint delay, uint chatter)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="delay"></param>
		/// <param name="chatter"></param>
		public override void GetExternalTrigger(ref uint delay, ref uint chatter)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="mem"></param>
		/// <param name="value"></param>
		public override void SetOtherInfo(uint type, int mem, int value)
		{
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="mem"></param>
		/// <param name="value"></param>
		public override void GetOtherInfo(uint type, int mem, ref int value)
		{
		}


        /// <summary>
        /// Constructor of the CFviVideoFHC3313 class.
        /// </summary>
        /// <param name="info">GrabberInfo instance.</param>
        public CFviVideoFHC3313(Imaging.GrabberInfo info)
		{
			_Constructor();
			GrabberInfo = info;
		}

		/// <summary>
		/// Setup the simulator instance.
		/// </summary>
		public virtual void Simulator_Setup()
		{
			// The buffer is disposed before loading, so calling setup again replaces the
			// previously loaded file data.
			Simulator_Dispose();

			Imaging.GrabberInfo grabberInfo = GrabberInfo;
			// When GrabberInfo is null nothing is loaded, and the buffer stays disposed after the
			// call above.
			if (grabberInfo != null)
			{
				bool preload = grabberInfo.SimulatorFileMode == Imaging.SimulatorFileMode.Preload;
				// The last argument is the file channel index. It is always 0 here.
				ImageBuffer.Load(grabberInfo.SimulatorFile, preload, 0);
			}
		}

		/// <summary>
		/// Finalize the simulator instance.
		/// </summary>
		public virtual void Simulator_Dispose()
		{
			if (ImageBuffer != null)
			{
				ImageBuffer.Dispose();
			}
		}
    }

	/// <summary>
	/// FVC05 video simulator.
	/// </summary>
	/// <remarks>
	/// The video simulator doesn't need any driver, but needs a simulator file.
	/// </remarks>
	internal class CFviVideoFVC05 : Video.CFviVideoFVC05
	{
		private int m_DeviceID;
		private new DeviceType m_DeviceType = DeviceType.FVC05;
		private CFviDriverVersion m_DriverVersion;

		private int m_VideoOffset; // video offset

		private uint m_ImageHorz = 640;
		private uint m_ImageVert = 480;

		private int m_Timeout = 5000;

		private uint m_Trigger;
		private uint m_SimGrab;
		private uint m_InputChannel;
		private uint m_ShutterPrecision;
		private uint m_TrgSharingMode;
		private uint m_LateDMA;
		private uint m_FieldDetection;

		private CFviVideoBinarize m_BinarizeCH1;
		private CFviVideoBinarize m_BinarizeCH0;

		private int m_VideoOffsetCH1;
		private int m_VideoOffsetCH0;

		private CFviVideoBinarize m_Binarize = new CFviVideoBinarize(0, 128);

		private uint m_ExposureTime = 33000;

		private bool m_IsOpen;

		private int m_GrabStatus;
		private CFviTimeCounter m_GrabTimer = new CFviTimeCounter();

		private CFviFBufConfigNum m_FBufConfigNum = new CFviFBufConfigNum(0, 1);

		private Video.CFviContinuousGrabFVC05 m_ContinuousGrab;

		private void _Constructor()
		{
			m_ContinuousGrab = new CFviContinuousGrabFVC05(this);
		}

		/// <summary>
		/// Grabber settings of an instance.
		/// </summary>
		public Imaging.GrabberInfo GrabberInfo = new Imaging.GrabberInfo();

		/// <summary>
		/// Buffer for an instance.
		/// </summary>
		public ImageBuffer[] ImageBuffers = new ImageBuffer[] { new ImageBuffer(), new ImageBuffer() };

		/// <summary>
		/// Constructor of the CFviVideoFVC05 class.
		/// </summary>
		public CFviVideoFVC05()
		{
			_Constructor();
		}

		/// <summary>
		/// Destructor of the CFviVideoFVC05 class.
		/// </summary>
		~CFviVideoFVC05()
		{
			// The finalizer calls Close, so both buffers are disposed when an instance is
			// collected without an explicit Close.
			Close();
		}

		/// <summary>
		/// Whether video simulator or not.
		/// </summary>
		public override bool IsSimulator
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Device ID of target board.
		/// </summary>
		public override int DeviceID
		{
			get
			{
				return m_DeviceID;
			}
		}

		/// <summary>
		/// Device type of target board.
		/// </summary>
		public override DeviceType DeviceType
		{
			get
			{
				return m_DeviceType;
			}
		}

		/// <summary>
		/// Returns information of the current driver version.
		/// </summary>
		public override CFviDriverVersion DriverVersion
		{
			get
			{
				return m_DriverVersion;
			}
		}

		/// <summary>
		/// Image width.
		/// </summary>
		public override uint ImageHorz
		{
			get
			{
				return m_ImageHorz;
			}
		}

		/// <summary>
		/// Image height.
		/// </summary>
		public override uint ImageVert
		{
			get
			{
				return m_ImageVert;
			}
		}

		/// <summary>
		/// Image size.
		/// </summary>
		public override System.Drawing.Size ImageSize
		{
			get
			{
				return new System.Drawing.Size((int)ImageHorz, (int)ImageVert);
			}
		}

		/// <summary>
		/// Grab timeout time (millisecond).
		/// </summary>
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

		/// <summary>
		/// Binary conversion parameter.
		/// </summary>
		public override Video.CFviVideoBinarize Binarize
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

		/// <summary>
		/// Video offset data. (Remain other resolution images.)
		/// </summary>
		/// <remarks>
		/// The input image is transfer data for the size on real captured. But the buffer to save image data is possible to receive the images whose image size is different from the above, when image data transmission is operated. This is "Video offset". The image size moved by specifying value is able to receive. It is effective when it sets the smaller one than the Hsize, and the Vsize driver parameter.
		/// 
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Exposure time. Unit is microseconds (usec).
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// It sets a sw-trigger and an external-trigger.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Description unknown.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// </remarks>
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

		/// <summary>
		/// Source of external trigger.
		/// </summary>
		/// <remarks>
		/// External trigger for distributing trigger input signal to each channel. Camera board is 2 ports.<br />
		/// 0: External trigger 1<br />
		/// 1: External trigger 2
		/// </remarks>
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

		/// <summary>
		/// Select settings are shutter operation. Enable only setting.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open.<br />
		/// 0:Rough pace - it passes 1 pixel by 1 pixel in a pixel clock. operation is temporarily stopped when it is unfinished.<br />
		/// 1:A precision operation by oversampling. It is sent of the image data after the high-speed operation
		///				finishes at the time of 2, and unfinishing. One pixel is effective, if 1 sizing is accuracy and equipment precision pays attention to operation time.
		/// </remarks>
		public override uint ShutterPrecision
		{
			get
			{
				return m_ShutterPrecision;
			}
			set
			{
				m_ShutterPrecision = value;
			}
		}

		/// <summary>
		/// The form of sending of image data.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open.<br />
		/// 0 : Every frame<br />
		/// 1 : Alternate transmission in CH0/CH1
		/// 
		/// Changed when the frame cannot afford to take by transfer speed of the image by double speed frame operation. 
		/// </remarks>
		public override uint TrgSharingMode
		{
			get
			{
				return m_TrgSharingMode;
			}
			set
			{
				m_TrgSharingMode = value;
			}
		}

		/// <summary>
		/// Reverse the image direction when transferred.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open.<br />
		/// 0: Normal<br />
		/// 1: Transmission of an image delayed one scanning line or more
		/// 
		/// The image to input is transmitted to the image memory of PC in the delay image dependent on transferring speed of the image, and saved, and it is transmitted. In order to be effective when the image is specialized in the processing of movement flow detection motion detection, etc., missing is influenced conspicuously by the processing. 
		/// If a rough pace is set to ShutterPrecision (as much as possible), it is effective.
		/// </remarks>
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

		/// <summary>
		/// Scanning line identified a certain algorithm and made it as for the odd number and the even number.
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open.<br />
		/// 0:Internal algorithm 1:RAW DATA 2: Interpolation
		/// 
		/// If RAW DATA chosen, and NTSC, RAW DATA, odd-number field trigger cycle. Because it carries CCDO effectively and outputs it when it is the odd number and the even number of lines were identified, CCDO is set with a trigger when a trigger is performed with a scanning linear unit of the odd number. Depends on the setting of CCDO, the border of the upper mark might be seen. 
		/// It is effective in antenna detection and a water leak doesn't matter if an example is a settlement of the image frame dependent on functions. 
		/// Since the image is deformed by interpolation when the linear sensor operates as an interlace type area sensor when 2 is chosen, be sure to set the cycle of the camera operation to 0.1 of the usual trigger cycle.
		/// </remarks>
		public override uint FieldDetection
		{
			get
			{
				return m_FieldDetection;
			}
			set
			{
				m_FieldDetection = value;
			}
		}

		/// <summary>
		/// Binary conversion parameter of CH1.
		/// </summary>
		public override CFviVideoBinarize BinarizeCH1
		{
			get
			{
				return m_BinarizeCH1;
			}
			set
			{
				m_BinarizeCH1 = value;
			}
		}

		/// <summary>
		/// Binary conversion parameter of CH0.
		/// </summary>
		public override CFviVideoBinarize BinarizeCH0
		{
			get
			{
				return m_BinarizeCH0;
			}
			set
			{
				m_BinarizeCH0 = value;
			}
		}

		/// <summary>
		/// Video offset data of CH1.
		/// </summary>
		public override int VideoOffsetCH1
		{
			get
			{
				return m_VideoOffsetCH1;
			}
			set
			{
				m_VideoOffsetCH1 = value;
			}
		}

		/// <summary>
		/// Video offset data of CH0.
		/// </summary>
		public override int VideoOffsetCH0
		{
			get
			{
				return m_VideoOffsetCH0;
			}
			set
			{
				m_VideoOffsetCH0 = value;
			}
		}

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current System.Object.
		/// </summary>
		/// <param name="src"></param>
		/// <returns>
		/// true if the specified System.Object is equal to the current System.Object;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object src)
		{
			return Object.ReferenceEquals(this, src);
		}

		/// <summary>
		/// Serves as a hash function for a particular type, suitable for use in
		/// hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current System.Object.</returns>
		public override int GetHashCode()
		{
			// Every instance hashes to 0, which is consistent with reference equality.
			return 0;
		}

		/// <summary>
		/// Save driver parameters to the system. (experimental article)
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
        /// In a back-up battery ChraM, save an item below.
		/// 
		/// 0:AutoTrigger
		///  When carrying out to save, save the value of AutoTrigger. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 1:ExposureTime
		///  When carrying out to save, save the value of ExposureTime. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 2: Trigger
		///  When carrying out to save, save the parameter of Trigger. Effective within CFviVideoFVC04S only.
		/// 
		/// 3:Binarize
		///  When carrying out to save, save the parameter of Binarize (CFviVideoBinarize). Effective within CFviVideoFVC05 and CFviVideoFVC04S.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// Load driver parameters from the system. (experimental article)
		/// </summary>
		/// <remarks>
		/// Driver parameters can also be changed with CFviVideoFVC05.Open and CFviVideoFHC3312.Open.
		/// 
        /// In a back-up battery ChraM, save an item below.
		/// 
		/// 0:AutoTrigger
		///  When carrying out to save, save the value of AutoTrigger. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 1:ExposureTime
		///  When carrying out to save, save the value of ExposureTime. Effective within CFviVideoFVC05/CFviVideoFHC3312/CFviVideoFGW.
		/// 
		/// 2: Trigger
		///  When carrying out to save, save the parameter of Trigger. Effective within CFviVideoFVC04S only.
		/// 
		/// 3:Binarize
		///  When carrying out to save, save the parameter of Binarize (CFviVideoBinarize). Effective within CFviVideoFVC05 and CFviVideoFVC04S.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <remarks>
		/// Open the first simulator.
		/// </remarks>
		public override void Open()
		{
			Open(0, 0);
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <param name="id">board ID specification</param>
		/// <remarks>
		/// Open the specified simulator.
		/// </remarks>
		public override void Open(int id)
		{
			Open(id, 0);
		}

		/// <summary>
		/// Starts an instance of simulator.
		/// </summary>
		/// <param name="id">ID specification</param>
		/// <param name="option">option specification. Not use.</param>
		/// <remarks>
		/// Open the specified simulator.
		/// </remarks>
		public override void Open(int id, int option)
		{
			// Opening twice throws error 55.
			if (m_IsOpen)
			{
				throw new CFviException(FVIL.ErrorCode.ALREADY_OPENED, MethodBase.GetCurrentMethod().Name);
			}

			// Negative IDs are clamped to 0. The option argument is never stored.
			m_DeviceID = id < 0 ? 0 : id;
			// m_IsOpen is set only after both buffers load. If one load fails, the instance stays
			// closed.
			Simulator_Setup();

			m_IsOpen = true;
		}

		/// <summary>
		/// Close simulator instance.
		/// </summary>
		public override void Close()
		{
			// The flag is cleared before the buffers are disposed.
			m_IsOpen = false;
			Simulator_Dispose();
		}

		/// <summary>
		/// Whether or not simulator instance is open.
		/// </summary>
		/// <returns>
		/// true if the instance is open; false if the instance isn't open.
		/// </returns>
		public override bool IsOpen()
		{
			return m_IsOpen;
		}

		/// <summary>
		/// Set driver parameters with setting file. (experimental article)
		/// </summary>
		/// <param name="paramfile">driver parameter setting file</param>
		/// <remarks>
		/// setting file details, refer to Chapter 3 operation manual.
		/// 
		/// [Setting file items used by simulator]<br />
		/// [Device]<br />
		/// ID = 0<br />
		/// RESET = FALSE<br />
		/// <br />
		/// [Video]<br />
		/// Input = 0<br />
		/// Tap = 1<br />
		/// Offset = 0<br />
		/// HorizontalSize = 656<br />
		/// VerticalSize = 492<br />
		/// DualChannel = FALSE<br />
		/// FBufConfigChannel=0xF	<br />
		/// FBufConfigNum  = 23 <br />
		/// Timeout = 5000<br />
		/// 
		/// Composition: [Device]<br />
		/// ID .......... Board number<br />
		/// RESET ....... False reset<br />
		/// <br />
		/// [Video] Composition: */<br />
		/// Input ....... Video input channel<br />
		/// Tap ......... Number of taps (not used)<br />
		/// Offset ...... Offset data (not used)<br />
		/// HorizontalSize ..... Image data horizontal size<br />
		/// VerticalSize ....... Image data vertical size<br />
		/// DualChannel .. Double speed frame set<br />
		/// FBufConfigChannel...	Switch number setting
		/// FBufConfigNum....... Continuous switch storage number
		/// Timeout .... Operation timeout time
		/// </remarks>
		public override void LoadIniFile(string paramfile)
		{
			Profile profile = new Profile(paramfile);

			// Device info
			int deviceID = int.Parse(profile.GetValue("Device", "ID", "0"));
			if (deviceID >= 0)
			{
				m_DeviceID = deviceID;
			}

			// Video
			m_InputChannel = uint.Parse(profile.GetValue("Video", "Input", "0"));
			m_ImageHorz = uint.Parse(profile.GetValue("Video", "HorizontalSize", "640"));
			m_ImageVert = uint.Parse(profile.GetValue("Video", "VerticalSize", "480"));
			m_Timeout = int.Parse(profile.GetValue("Video", "Timeout", "5000"));
			m_VideoOffset = int.Parse(profile.GetValue("Video", "Offset", "0"));

            // One file offset is applied to both channel offsets, and the per-channel setters can
            // change them later.
            m_VideoOffsetCH0 = m_VideoOffset;
            m_VideoOffsetCH1 = m_VideoOffset;

			// Any text other than "FALSE", in any letter case, turns SimGrab on. A missing key
			// leaves it off.
			m_SimGrab = profile.GetValue("Video", "DualChannel", "FALSE").ToUpper() == "FALSE" ? 0u : 1u;

			try
			{
				// The channel is parsed as hexadecimal and accepts a "0x" prefix. For example,
				// "0xF" gives 15.
				m_FBufConfigNum.Channel = System.Convert.ToUInt32(profile.GetValue("Video", "FBufConfigChannel", "0xF"), 16);
			}
			catch (System.Exception)
			{
				// do nothing
			}

			// Unlike the channel, a bad Num value throws and stops loading the rest of the file.
			m_FBufConfigNum.Num = uint.Parse(profile.GetValue("Video", "FBufConfigNum", "23"));

			// Binarize
			m_Binarize.Mode = uint.Parse(profile.GetValue("Binarize", "Mode", "0"));
			m_Binarize.Threshold = uint.Parse(profile.GetValue("Binarize", "Threshold", "128"));
			// Both channel settings are assigned from m_Binarize after it is updated.
			m_BinarizeCH0 = m_Binarize;
			m_BinarizeCH1 = m_Binarize;

			// Exposure
			m_ExposureTime = uint.Parse(profile.GetValue("Trigger", "ExposureTime", "33000"));

			// Trigger
			m_Trigger = profile.GetValue("Trigger", "Trigger", "FALSE").ToUpper() == "FALSE" ? 0u : 1u;
			if (m_Trigger == 1)
			{
				// An ExternalTrigger value other than "FALSE", in any case, selects 2.
				m_Trigger = profile.GetValue("Trigger", "ExternalTrigger", "FALSE").ToUpper() == "FALSE" ? 1u : 2u; 
			}
		}

		/// <summary>
		/// Fit image size to grab.
		/// </summary>
		/// <param name="image">image object</param>
		/// <remarks>
		/// In the usual operating environment, it isn't necessary to change the image size.<br />
		/// It possibly changes to the time of system check. When VideoMemory is small,
		/// etc., it assumes reduction of the image size.<br />
		/// It loses all the data in the image when changing size.
		/// </remarks>
		public override void ChangeImageSize(Data.CFviImage image)
		{
			// The size is changed only on a mismatch. A resized image always becomes UC8 with
			// one page.
			if ((image.HorzSize != ImageHorz) || (image.VertSize != ImageVert))
			{
				image.SetSize((int)ImageHorz, (int)ImageVert, ImageType.UC8, 1);
			}
		}

		/// <summary>
		/// Grab status of a video board.
		/// </summary>
		public override int GrabStatus
		{
			get
			{
				return m_GrabStatus;
			}
		}

		/// <summary>
		/// Grab image synchronously.
		/// </summary>
		/// <param name="image">image object to grab</param>
		/// <remarks>
		/// Grab image synchronously. It starts grab and returns control after image capture. 
		/// GrabWait is called to wait image capturing.
		/// </remarks>
		public override void GrabImageSync(Data.CFviImage image)
		{
			// The synchronous grab is the asynchronous grab followed by a wait, so both share one
			// timer start.
			GrabImageASync(image);
			GrabWait();
		}

		/// <summary>
		/// Grab image synchronously.
		/// </summary>
		/// <param name="image0">image objects to grab of CH0</param>
		/// <param name="image1">image objects to grab of CH1</param>
		public override void GrabImageSync(Data.CFviImage image0, Data.CFviImage image1)
		{
			GrabImageASync(image0, image1);
			GrabWait();
		}

		/// <summary>
		/// Grab an image synchronously with specified 2 CFviImage.
		/// </summary>
		/// <param name="img_gray0">gray image of CH0</param>
		/// <param name="img_gray1">gray image of CH1</param>
		/// <param name="img_bin0">binary image of CH0</param>
		/// <param name="img_bin1">binary image of CH1</param>
		public override void GrabImageSync(Data.CFviImage img_gray0, Data.CFviImage img_gray1, Data.CFviImage img_bin0, Data.CFviImage img_bin1)
		{
			GrabImageASync(img_gray0, img_gray1, img_bin0, img_bin1);
			GrabWait();
		}

		/// <summary>
		/// Grab an image asynchronously to image object.
		/// </summary>
		/// <param name="image">Image to grab</param>
		/// <remarks>
		/// Grab image asynchronously. Returns control without waiting until image capturing is done. 
		/// It must call GrabWait before you use capture image.
		/// </remarks>
		public override void GrabImageASync(Data.CFviImage image)
		{
			m_GrabTimer.Start();
			m_GrabStatus = 1;

			// A channel outside the two buffers copies nothing. The status is still set to 1, so
			// GrabWait still waits the full time.
			if (0 <= InputChannel && InputChannel < ImageBuffers.Length)
			{
				// InputChannel selects which of the two simulated channels serves a single-image
				// grab.
				this.ImageBuffers[InputChannel].Grab(image);
			}
		}

		/// <summary>
		/// Grab an image asynchronously to image object.
		/// </summary>
		/// <param name="image0">image objects to grab of CH0</param>
		/// <param name="image1">image objects to grab of CH1</param>
		/// <remarks>
		/// Grab image asynchronously. Returns control without waiting until image capturing is done. It must call GrabWait before you use capture image.
		/// </remarks>
		public override void GrabImageASync(Data.CFviImage image0, Data.CFviImage image1)
		{
			m_GrabTimer.Start();
			m_GrabStatus = 1;

			// Buffer 0 serves CH0 and buffer 1 serves CH1 regardless of InputChannel.
			this.ImageBuffers[0].Grab(image0);
			this.ImageBuffers[1].Grab(image1);
		}

		/// <summary>
		/// Grab an image asynchronously to image object.
		/// </summary>
		/// <param name="img_gray0">gray image of CH0</param>
		/// <param name="img_gray1">gray image of CH1</param>
		/// <param name="img_bin0">binary image of CH0</param>
		/// <param name="img_bin1">binary image of CH1</param>
		/// <remarks>
		/// Grab image asynchronously. Returns control without waiting until image capturing is done. It must call GrabWait before you use capture image.
		/// </remarks>
		public override void GrabImageASync(Data.CFviImage img_gray0, Data.CFviImage img_gray1, Data.CFviImage img_bin0, Data.CFviImage img_bin1)
		{
			m_GrabTimer.Start();
			m_GrabStatus = 1;

			// Each channel buffer is read twice, first for the gray image and then for the binary
			// image. The two images of one channel come from consecutive Grab calls on the same
			// buffer.
			this.ImageBuffers[0].Grab(img_gray0);
			this.ImageBuffers[1].Grab(img_gray1);
			this.ImageBuffers[0].Grab(img_bin0);
			this.ImageBuffers[1].Grab(img_bin1);
		}

		/// <summary>
		/// Wait grabbing image of video device.
		/// </summary>
		/// <remarks>
		/// Wait for the completion of image capture.<br />
		/// It raises error in the following cases.<br />
		/// <list type="bullet">
		/// <item>wait time-out error</item>
		/// <item>IO Fault</item>
		/// </list>
		/// </remarks>
		public override void GrabWait()
		{
			// The FVC05 simulator times a grab by the exposure time rather than a trigger cycle.
			// For example, the default 33000 gives 33.0.
			double timeout = this.ExposureTime * 0.001;

			// The loop ends only after the exposure time has elapsed or after AbortCapture clears
			// the status.
			while (this.GrabStatus != 0)
			{
				// Elapsed time is measured from the Start in whichever grab call ran last.
				double elapsed = m_GrabTimer.Stop();
				if (timeout - elapsed < 0)
				{
					break;
				}
				System.Threading.Thread.Sleep(1);
			}
			// The status is cleared whether the wait timed out or was aborted.
			m_GrabStatus = 0;
		}

		/// <summary>
		/// Abort grabbing.
		/// </summary>
		/// <remarks>
		/// Aborts the captures.
		/// </remarks>
		public override void AbortCapture()
		{
			m_GrabStatus = 0;
		}

		/// <summary>
		/// Camera operation by the trigger starting of the specified time.
		/// </summary>
		public override Video.CFviContinuousGrabFVC05 ContinuousGrab
		{
			get
			{
				return m_ContinuousGrab;
			}
		}

		/// <summary>
		/// Create an instance of CFviContinuousGrabFVC05.
		/// </summary>
		/// <returns>CFviContinuousGrabFVC05 instance.</returns>
		public override Video.CFviContinuousGrabFVC05 CreateContinuousGrab()
		{
			// Each call returns a new grabber bound to this instance. It is separate from the one
			// returned by ContinuousGrab.
			return new CFviContinuousGrabFVC05(this);
		}

		/// <summary>
		/// Do nothing in this class.
		/// </summary>
		public override void ForcedTrigger()
		{
		}

		/// <summary>
		/// Image storage number used continuous capture. (Effective in FVC04S only.)
		/// </summary>
		public override CFviFBufConfigNum FBufConfigNum
		{
			get
			{
				return m_FBufConfigNum;
			}
			set
			{
				m_FBufConfigNum = value;
			}
		}

		/// <summary>
		/// Switch destination detection of FBuffer_ConfigNum. (Effective in FVC05 only.)
		/// </summary>
		/// <param name="value">value to check</param>
		/// <returns>
		/// Returns whether it can switch with true and it cannot switch with false.
		/// </returns>
		/// <remarks>
		/// Sometimes it leads to the setting anterior to Init/ by being possible to check
		/// whether the destination of FBuffer_ConfigNum switches and the address map of
		/// the image memory to change.
		/// </remarks>
		public override bool IsFBufConfigNum(CFviFBufConfigNum value)
		{
			// Every configuration is reported as switchable in the simulator.
			return true;
		}

		/// <summary>
		/// Constructor of the CFviVideoFVC05 class.
		/// </summary>
		/// <param name="info">GrabberInfo instance.</param>
		public CFviVideoFVC05(Imaging.GrabberInfo info)
		{
			_Constructor();
			// The info is assigned after _Constructor and is read only when Open runs setup.
			GrabberInfo = info;
		}

		/// <summary>
		/// Setup the simulator instance.
		/// </summary>
		public virtual void Simulator_Setup()
		{
			// Both buffers are disposed before reloading, so calling setup again replaces the
			// previously loaded file data.
			Simulator_Dispose();

			Imaging.GrabberInfo grabberInfo = GrabberInfo;
			if (grabberInfo != null)
			{
				bool preload = grabberInfo.SimulatorFileMode == Imaging.SimulatorFileMode.Preload;

				// Buffer i loads channel i of the same simulator file, so the file supplies one
				// image source per channel.
				for (int i = 0; i < ImageBuffers.Length; i++)
				{
					ImageBuffers[i].Load(grabberInfo.SimulatorFile, preload, i);
				}
			}
		}

		/// <summary>
		/// Finalize the simulator instance.
		/// </summary>
		public virtual void Simulator_Dispose()
		{
			// Each buffer is disposed in turn. The loop does not check for null, so a null entry
			// set through the public array field would throw here.
			for (int i = 0; i < ImageBuffers.Length; i++)
			{
				ImageBuffers[i].Dispose();
			}
		}
	}
}
