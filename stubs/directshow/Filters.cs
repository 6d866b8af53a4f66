// Stands in for Windows DirectShow, its capture filters and a camera: the filters and pins, a
// camera whose capture pin streams synthetic frames of its format, the sample grabber that hands
// each frame to the callback, and the null renderer.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace FVIL.DS.StandIn
{
	internal abstract class BaseFilter : IBaseFilter
	{
		protected readonly List<Pin> Pins = new List<Pin>();
		protected volatile FILTER_STATE State = FILTER_STATE.Stopped;
		string m_Name = "";
		object m_Graph;

		/// <summary>Formats an output pin offers, in order of preference.</summary>
		internal virtual IEnumerable<VideoFormat> Offer(Pin output) { yield break; }
		/// <summary>Whether an input pin takes a format.</summary>
		internal virtual bool Accept(Pin input, VideoFormat format) { return false; }
		/// <summary>A frame arriving at an input pin.</summary>
		internal virtual void Receive(Pin input, IntPtr buffer, int length, double time) { }

		public virtual int Stop() { State = FILTER_STATE.Stopped; return DirectShow.S_OK; }
		public virtual int Pause() { State = FILTER_STATE.Paused; return DirectShow.S_OK; }
		public virtual int Run(long tStart) { State = FILTER_STATE.Running; return DirectShow.S_OK; }
		public int GetState(int dwMilliSecsTimeout, out FILTER_STATE filtState) { filtState = State; return DirectShow.S_OK; }

		public int EnumPins(out IEnumPins ppEnum)
		{
			ppEnum = new PinEnum(Pins.ToArray());
			return DirectShow.S_OK;
		}

		public int QueryFilterInfo(FILTER_INFO pInfo)
		{
			pInfo.achName = m_Name;
			pInfo.pGraph = m_Graph;
			return DirectShow.S_OK;
		}

		public int JoinFilterGraph(object pGraph, string pName)
		{
			m_Graph = pGraph;
			m_Name = pName ?? "";
			return DirectShow.S_OK;
		}

		/// <summary>
		/// Gives an empty GUID and E_NOTIMPL, unlike DirectShow filters, which report their class
		/// id.
		/// </summary>
		public int GetClassID(out Guid pClassID) { pClassID = Guid.Empty; return DirectShow.E_NOTIMPL; }
		public int SetSyncSource(IntPtr pClock) { return DirectShow.E_NOTIMPL; }
		public int GetSyncSource(out IntPtr pClock) { pClock = IntPtr.Zero; return DirectShow.E_NOTIMPL; }
		public int FindPin(string Id, out IPin ppPin) { ppPin = null; return DirectShow.E_NOTIMPL; }
		public int QueryVendorInfo(out string pVendorInfo) { pVendorInfo = null; return DirectShow.E_NOTIMPL; }
	}

	internal class Pin : IPin
	{
		internal readonly BaseFilter Filter;
		internal readonly string Name;
		internal readonly PIN_DIRECTION Direction;
		/// <summary>The pin at the other end of the connection, and the format agreed on.</summary>
		internal Pin Peer;
		internal VideoFormat Connected;

		internal Pin(BaseFilter filter, string name, PIN_DIRECTION direction)
		{
			Filter = filter;
			Name = name;
			Direction = direction;
		}

		/// <summary>Connects with the first format the output offers and the input takes.</summary>
		internal static int Connect(Pin output, Pin input)
		{
			if (output.Direction != PIN_DIRECTION.PINDIR_OUTPUT || input.Direction != PIN_DIRECTION.PINDIR_INPUT) return DirectShow.VFW_E_INVALID_DIRECTION;
			if (output.Peer != null || input.Peer != null) return DirectShow.VFW_E_ALREADY_CONNECTED;
			foreach (VideoFormat format in output.Filter.Offer(output))
			{
				if (!input.Filter.Accept(input, format)) continue;
				output.Peer = input;
				input.Peer = output;
				output.Connected = input.Connected = format;
				return DirectShow.S_OK;
			}
			return DirectShow.VFW_E_NO_ACCEPTABLE_TYPES;
		}

		public int QueryPinInfo(PIN_INFO pInfo)
		{
			pInfo.pFilter = Filter;
			pInfo.dir = Direction;
			pInfo.achName = Name;
			return DirectShow.S_OK;
		}

		public int Connect(IPin pReceivePin, AM_MEDIA_TYPE pmt) { return DirectShow.E_NOTIMPL; }
		public int ReceiveConnection(IPin pReceivePin, AM_MEDIA_TYPE pmt) { return DirectShow.E_NOTIMPL; }
		public int Disconnect() { return DirectShow.E_NOTIMPL; }
		public int ConnectedTo(out IPin ppPin) { ppPin = null; return DirectShow.E_NOTIMPL; }
		public int ConnectionMediaType(AM_MEDIA_TYPE pmt) { return DirectShow.E_NOTIMPL; }
		/// <summary>
		/// The direction is filled in, yet the return code is E_NOTIMPL, unlike DirectShow, which
		/// returns S_OK.
		/// </summary>
		public int QueryDirection(out PIN_DIRECTION pPinDir) { pPinDir = Direction; return DirectShow.E_NOTIMPL; }
		public int QueryId(out string Id) { Id = null; return DirectShow.E_NOTIMPL; }
		public int QueryAccept(AM_MEDIA_TYPE pmt) { return DirectShow.E_NOTIMPL; }
		public int EnumMediaTypes(out IntPtr ppEnum) { ppEnum = IntPtr.Zero; return DirectShow.E_NOTIMPL; }
		public int QueryInternalConnections(IntPtr apPin, ref int nPin) { return DirectShow.E_NOTIMPL; }
		public int EndOfStream() { return DirectShow.E_NOTIMPL; }
		public int BeginFlush() { return DirectShow.E_NOTIMPL; }
		public int EndFlush() { return DirectShow.E_NOTIMPL; }
		public int NewSegment(long tStart, long tStop, double dRate) { return DirectShow.E_NOTIMPL; }
	}

	internal class PinEnum : IEnumPins
	{
		readonly IPin[] m_Items;
		int m_Next;

		internal PinEnum(IPin[] items) { m_Items = items; }

		public int Next(int cPins, out IPin ppPins, out int pcFetched)
		{
			if (m_Next >= m_Items.Length)
			{
				ppPins = null;
				pcFetched = 0;
				return DirectShow.S_FALSE;
			}
			ppPins = m_Items[m_Next++];
			pcFetched = 1;
			return DirectShow.S_OK;
		}

		public int Reset() { m_Next = 0; return DirectShow.S_OK; }
		public int Skip(int cPins) { return DirectShow.E_NOTIMPL; }
		public int Clone(out IEnumPins ppEnum) { ppEnum = null; return DirectShow.E_NOTIMPL; }
	}

	/// <summary>The camera's output pin; its stream format is set through IAMStreamConfig.</summary>
	internal class CapturePin : Pin, IAMStreamConfig
	{
		/// <summary>The camera's capabilities: three sizes, 24 and 32 bits, 30 frames a second.</summary>
		internal static readonly VideoFormat[] Caps =
		{
			new VideoFormat(DirectShow.MEDIASUBTYPE_RGB24, 640, 480),
			new VideoFormat(DirectShow.MEDIASUBTYPE_RGB24, 320, 240),
			new VideoFormat(DirectShow.MEDIASUBTYPE_RGB24, 160, 120),
			new VideoFormat(DirectShow.MEDIASUBTYPE_RGB32, 640, 480),
			new VideoFormat(DirectShow.MEDIASUBTYPE_RGB32, 320, 240),
			new VideoFormat(DirectShow.MEDIASUBTYPE_RGB32, 160, 120),
		};

		/// <summary>The format the pin streams in (the first capability until set).</summary>
		internal VideoFormat Format = Caps[0];

		internal CapturePin(BaseFilter filter) : base(filter, "Capture", PIN_DIRECTION.PINDIR_OUTPUT) { }

		public int GetNumberOfCapabilities(ref int piCount, ref int piSize)
		{
			piCount = Caps.Length;
			piSize = Marshal.SizeOf(typeof(VIDEO_STREAM_CONFIG_CAPS));
			return DirectShow.S_OK;
		}

		public int GetStreamCaps(int iIndex, out AM_MEDIA_TYPE ppmt, IntPtr pSCC)
		{
			ppmt = null;
			if (iIndex < 0 || iIndex >= Caps.Length) return DirectShow.S_FALSE;
			VideoFormat f = Caps[iIndex];
			ppmt = f.ToMediaType();
			if (pSCC != IntPtr.Zero)
			{
				VIDEO_STREAM_CONFIG_CAPS caps = new VIDEO_STREAM_CONFIG_CAPS();
				caps.guid = DirectShow.FORMAT_VideoInfo;
				caps.InputSize.cx = caps.MinOutputSize.cx = caps.MaxOutputSize.cx = caps.MinCroppingSize.cx = caps.MaxCroppingSize.cx = f.Width;
				caps.InputSize.cy = caps.MinOutputSize.cy = caps.MaxOutputSize.cy = caps.MinCroppingSize.cy = caps.MaxCroppingSize.cy = f.Height;
				caps.MinFrameInterval = caps.MaxFrameInterval = f.AvgTimePerFrame;
				Marshal.StructureToPtr(caps, pSCC, false);
			}
			return DirectShow.S_OK;
		}

		public int GetFormat(out AM_MEDIA_TYPE pmt)
		{
			pmt = Format.ToMediaType();
			return DirectShow.S_OK;
		}

		/// <summary>Any size of RGB24/RGB32 video; the synthetic picture fills it.</summary>
		public int SetFormat(AM_MEDIA_TYPE pmt)
		{
			if (Peer != null) return DirectShow.VFW_E_ALREADY_CONNECTED;
			VideoFormat f = VideoFormat.From(pmt);
			if (f == null) return DirectShow.VFW_E_INVALIDMEDIATYPE;
			Format = f;
			return DirectShow.S_OK;
		}
	}

	/// <summary>
	/// The camera: while running, its capture pin sends a frame every frame interval. Frame n
	/// has at image pixel (x, y), top row first: blue (x + n) mod 256, green (y + n) mod 256,
	/// red (8 n) mod 256.
	/// </summary>
	internal class CameraFilter : BaseFilter
	{
		readonly CapturePin m_Out;
		Thread m_Thread;
		readonly ManualResetEvent m_Quit = new ManualResetEvent(false);

		internal CameraFilter()
		{
			m_Out = new CapturePin(this);
			Pins.Add(m_Out);
		}

		internal override IEnumerable<VideoFormat> Offer(Pin output)
		{
			// The set format first, then the same size in the other pixel formats.
			yield return m_Out.Format;
			foreach (VideoFormat f in CapturePin.Caps)
			{
				if (f.Subtype != m_Out.Format.Subtype)
				{
					VideoFormat g = new VideoFormat(f.Subtype, m_Out.Format.Width, m_Out.Format.Height);
					g.AvgTimePerFrame = m_Out.Format.AvgTimePerFrame;
					yield return g;
				}
			}
		}

		public override int Run(long tStart)
		{
			base.Run(tStart);
			if (m_Thread == null)
			{
				m_Quit.Reset();
				m_Thread = new Thread(Stream) { IsBackground = true, Name = "Stand-in camera" };
				m_Thread.Start();
			}
			return DirectShow.S_OK;
		}

		public override int Stop()
		{
			base.Stop();
			Thread thread = m_Thread;
			m_Thread = null;
			if (thread != null)
			{
				m_Quit.Set();
				if (thread != Thread.CurrentThread) thread.Join();
			}
			return DirectShow.S_OK;
		}

		void Stream()
		{
			IntPtr buffer = IntPtr.Zero;
			int size = 0;
			long frame = 0;
			try
			{
				while (true)
				{
					VideoFormat f = m_Out.Connected ?? m_Out.Format;
					// Frames are paced by this wait of AvgTimePerFrame in milliseconds, at least
					// one, and not by a reference clock; at 333333 units the wait is 33 ms.
					if (m_Quit.WaitOne((int)System.Math.Max(1, f.AvgTimePerFrame / 10000))) break;
					if (State != FILTER_STATE.Running) continue;
					if (size < f.ImageSize)
					{
						if (buffer != IntPtr.Zero) Marshal.FreeHGlobal(buffer);
						size = f.ImageSize;
						buffer = Marshal.AllocHGlobal(size);
					}
					Paint(buffer, f, frame);
					Pin peer = m_Out.Peer;
					// The time passed is in seconds, as BufferCB expects; frame 30 at 333333 units
					// gives 0.999999 s.
					if (peer != null) peer.Filter.Receive(peer, buffer, f.ImageSize, frame * f.AvgTimePerFrame / 1e7);
					frame++;
				}
			}
			finally
			{
				if (buffer != IntPtr.Zero) Marshal.FreeHGlobal(buffer);
			}
		}

		static unsafe void Paint(IntPtr buffer, VideoFormat f, long frame)
		{
			int height = System.Math.Abs(f.Height), bytes = f.BitCount / 8, n = (int)(frame & 0xFF);
			for (int row = 0; row < height; row++)
			{
				int y = f.Height > 0 ? height - 1 - row : row;
				byte* p = (byte*)buffer + (long)row * f.Stride;
				for (int x = 0; x < f.Width; x++, p += bytes)
				{
					p[0] = (byte)(x + n);
					p[1] = (byte)(y + n);
					p[2] = (byte)(n * 8);
					if (bytes == 4) p[3] = 0;
				}
			}
		}
	}

	/// <summary>Passes frames through and hands each one to the callback (BufferCB).</summary>
	internal class SampleGrabberFilter : BaseFilter, ISampleGrabber
	{
		readonly Pin m_In, m_Out;
		AM_MEDIA_TYPE m_Wanted;
		ISampleGrabberCB m_Callback;
		bool m_OneShot, m_Done;

		internal SampleGrabberFilter()
		{
			m_In = new Pin(this, "Input", PIN_DIRECTION.PINDIR_INPUT);
			m_Out = new Pin(this, "Output", PIN_DIRECTION.PINDIR_OUTPUT);
			Pins.Add(m_In);
			Pins.Add(m_Out);
		}

		internal override IEnumerable<VideoFormat> Offer(Pin output)
		{
			if (m_In.Connected != null) yield return m_In.Connected;
		}

		/// <summary>A format that matches the set media type (an empty GUID matches any).</summary>
		internal override bool Accept(Pin input, VideoFormat format)
		{
			if (m_Wanted == null) return true;
			if (m_Wanted.majortype != Guid.Empty && m_Wanted.majortype != DirectShow.MEDIATYPE_Video) return false;
			if (m_Wanted.subtype != Guid.Empty && m_Wanted.subtype != format.Subtype) return false;
			return m_Wanted.formattype == Guid.Empty || m_Wanted.formattype == DirectShow.FORMAT_VideoInfo;
		}

		internal override void Receive(Pin input, IntPtr buffer, int length, double time)
		{
			if (State != FILTER_STATE.Running || m_Done) return;
			ISampleGrabberCB callback = m_Callback;
			if (callback != null) callback.BufferCB(time, buffer, length);
			if (m_OneShot) m_Done = true;
			Pin peer = m_Out.Peer;
			if (peer != null) peer.Filter.Receive(peer, buffer, length, time);
		}

		public override int Run(long tStart)
		{
			m_Done = false;
			return base.Run(tStart);
		}

		public int SetMediaType(AM_MEDIA_TYPE pmt)
		{
			if (pmt == null) { m_Wanted = null; return DirectShow.S_OK; }
			m_Wanted = new AM_MEDIA_TYPE { majortype = pmt.majortype, subtype = pmt.subtype, formattype = pmt.formattype };
			return DirectShow.S_OK;
		}

		public int GetConnectedMediaType(AM_MEDIA_TYPE pmt)
		{
			if (m_In.Connected == null) return DirectShow.VFW_E_NOT_CONNECTED;
			m_In.Connected.Fill(pmt);
			return DirectShow.S_OK;
		}

		public int SetOneShot(bool OneShot) { m_OneShot = OneShot; return DirectShow.S_OK; }
		/// <summary>
		/// The flag is ignored, since GetCurrentBuffer is not carried out here, unlike DirectShow's
		/// grabber, which keeps a copy of the last sample.
		/// </summary>
		public int SetBufferSamples(bool BufferThem) { return DirectShow.S_OK; }

		/// <summary>Only the buffer callback (1) is given; a null callback clears it.</summary>
		public int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback)
		{
			if (pCallback != null && WhichMethodToCallback != 1) return DirectShow.E_INVALIDARG;
			m_Callback = pCallback;
			return DirectShow.S_OK;
		}

		public int GetCurrentBuffer(ref int pBufferSize, IntPtr pBuffer) { return DirectShow.E_NOTIMPL; }
		public int GetCurrentSample(out IMediaSample ppSample) { ppSample = null; return DirectShow.E_NOTIMPL; }
	}

	/// <summary>Takes any frame and drops it.</summary>
	internal class NullRendererFilter : BaseFilter
	{
		internal NullRendererFilter()
		{
			Pins.Add(new Pin(this, "In", PIN_DIRECTION.PINDIR_INPUT));
		}

		internal override bool Accept(Pin input, VideoFormat format) { return true; }
	}
}
