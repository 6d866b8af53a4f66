/*
 * Holds a device configuration as serializable arrays of settings for camera command sets,
 * grabbers, digital I/O, serial ports and TCP/UDP endpoints. It also keeps the live runtime
 * objects built from those settings in parallel non-serialized arrays. Setup first tears
 * everything down, then builds each device kind in turn, and finally sends automatic camera
 * commands. Those commands go over the ports and client threads it has just opened, chosen by each
 * camera parameter's type and index. Dispose releases the live objects, while CopyFrom, Clone and
 * Equals work only on the settings arrays, section by section, so a copy carries no open devices.
 * Grabber_Prepare and Grabber_Restore bracket work that needs the grabbers halted and then
 * resumed.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Threading;
using FVIL;
using FVIL.Log;
using FVIL.IO;
using FVIL.Ports;
using FVIL.Net;
using FVIL.Imaging;

namespace FVIL.Parser
{
	/// <summary>
	/// Device의 기본 클래스입니다.
	/// </summary>
	[TypeConverter(typeof(SortingConverter))]
	[Serializable]
	internal class DeviceInfo : IDisposable, ICloneable, IFviCopyable
	{
		/// <summary>
		/// <see cref="DeviceInfo.Setup">DeviceInfo.Setup()</see> 함수의 호출 유무를 나타냅니다.
		/// </summary>
		[NonSerialized]
		bool m_IsSetuped;

		#region Camera

		/// <summary>
		/// Every array field in this class starts empty rather than null, so loops and Length
		/// comparisons work before any configuration is loaded.
		/// </summary>
		FVIL.Imaging.CameraParam[] m_CameraParams = new CameraParam[0];
		[XmlArrayItem(typeof(CameraParam))]
		[Category("AUX")]
		[CFviDescription("P:FVIL.Parser.ParserDevice.CameraParams")]
		public virtual FVIL.Imaging.CameraParam[] CameraParams
		{
			get { return m_CameraParams; }
			set { m_CameraParams = value; }
		}

		/// <summary>
		/// 카메라를 설정합니다.
		/// </summary>
		public virtual void Camera_Setup()
		{
			// Only parameters with IsAuto set are sent. Type picks the runtime array and Index
			// picks the slot in it, so Index must equal the position of the port's settings entry;
			// Setup sizes each runtime array one-to-one with its settings array. An out-of-range
			// Index, a null parameter or a slot left null by a failed setup throws inside the try.
			// That error is logged and the loop goes on with the next parameter.
			for (int i = 0; i < CameraParams.Length; i++)
			{
				try
				{
					CameraParam param = CameraParams[i];
					if (!param.IsAuto) continue;

					switch (param.Type)
					{
						case CommunicationType.SerialPort:
							{
								SerialPort port = SerialPorts[param.Index];
								Camera_Send(port, param);
							}
							break;

						case CommunicationType.Tcp:
							{
								TcpClientThread port = TcpClientThreads[param.Index];
								Camera_Send(port, param);
							}
							break;

						case CommunicationType.Udp:
							{
								UdpClientThread port = UdpClientThreads[param.Index];
								Camera_Send(port, param);
							}
							break;

						default:
							// Any other communication type is skipped without sending anything;
							// continue here advances the for loop, not the switch.
							continue;
					}
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
						string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// 카메라를 설정합니다.
		/// </summary>
		/// <param name="sender">설정을 내보낼 <see cref="SerialPort"/> 입니다.</param>
		/// <param name="param">설정값입니다.</param>
		public virtual void Camera_Send(SerialPort sender, CameraParam param)
		{
			// Commands go out strictly in order, and each one is followed by a call to
			// SerialPortTool.WaitForAsciiData with the ACK text before the next is written. The
			// timeout is re-read for each command and clamped so a negative value becomes 0.
			// Example: Commands {"A","B"} with Timeout -1 writes A, waits with 0, then writes B.
			for (int i = 0; i < param.Commands.Length; i++)
			{
				string command = param.Commands[i];
				string ack = param.ACK;
				int timeout = param.Timeout < 0 ? 0 : param.Timeout;

				sender.WriteLine(command);
				SerialPortTool.WaitForAsciiData(sender, ack, timeout);
			}
		}
		/// <summary>
		/// 카메라를 설정합니다.
		/// </summary>
		/// <param name="sender">설정을 내보낼 <see cref="TcpClientThread"/> 입니다.</param>
		/// <param name="param">설정값입니다.</param>
		public virtual void Camera_Send(TcpClientThread sender, CameraParam param)
		{
			// As over a serial port: each command goes out with a line end, then ACK is awaited.
			for (int i = 0; i < param.Commands.Length; i++)
			{
				// Same clamp as the serial variant, so a negative Timeout becomes 0.
				int timeout = param.Timeout < 0 ? 0 : param.Timeout;
				sender.Send(System.Text.Encoding.ASCII.GetBytes(param.Commands[i] + NewLineString.CR));
				// The lambda adapts the client's Wait to the Func that Camera_WaitAck expects. A
				// null event becomes a null stream, which ends waiting; otherwise the event's Data
				// stream is handed over.
				Camera_WaitAck(t => { var e = sender.Wait(t); return e == null ? null : e.Data; }, param.ACK, timeout);
			}
		}
		/// <summary>
		/// 카메라를 설정합니다.
		/// </summary>
		/// <param name="sender">설정을 내보낼 <see cref="UdpClientThread"/> 입니다.</param>
		/// <param name="param">설정값입니다.</param>
		public virtual void Camera_Send(UdpClientThread sender, CameraParam param)
		{
			for (int i = 0; i < param.Commands.Length; i++)
			{
				int timeout = param.Timeout < 0 ? 0 : param.Timeout;
				// Same exchange as the TCP variant: the command plus CR is ASCII-encoded and sent,
				// then Camera_WaitAck reads the replies through the UDP client's Wait.
				sender.Send(System.Text.Encoding.ASCII.GetBytes(param.Commands[i] + NewLineString.CR));
				Camera_WaitAck(t => { var e = sender.Wait(t); return e == null ? null : e.Data; }, param.ACK, timeout);
			}
		}

		/// <summary>
		/// Collects received text until it holds ack (or any line end when ack is empty) or
		/// timeout milliseconds pass, like SerialPortTool.WaitForAsciiData.
		/// </summary>
		protected virtual string Camera_WaitAck(Func<int, MemoryStream> wait, string ack, int timeout)
		{
			// Replies may arrive in pieces, so text accumulates across wait calls and the ACK is
			// searched in the whole buffer rather than in each piece.
			var text = new System.Text.StringBuilder();
			var tick = new CFviTimeCounter();
			tick.Start();
			while (true)
			{
				// Each wait gets only the time still left of the budget, clamped at 0, so the
				// total wait stays close to timeout. Example: timeout 500 with 180 ms elapsed
				// passes 320.
				int rest = timeout - (int)tick.GetTime(false);
				MemoryStream data = wait(rest < 0 ? 0 : rest);
				// A null from the wait function ends the loop at once.
				if (data == null) break;
				text.Append(System.Text.Encoding.ASCII.GetString(data.ToArray()));
				string v = text.ToString();
				// Example: with ack "OK" and pieces "O" then "K\r", the first piece does not
				// match. After the second piece the buffer "OK\r" holds "OK", so the wait stops.
				// With an empty ack, any CR or LF ends the wait.
				if (ack != "" ? v.IndexOf(ack) >= 0 : v.IndexOfAny(new char[] { '\r', '\n' }) >= 0) break;
				// This check runs only after a piece that did not match. With timeout 0 the loop
				// therefore makes exactly one wait(0) call.
				if (timeout <= tick.GetTime(false)) break;
			}
			// Returns everything received, ack included, whether the loop ended on a match, on a
			// null read or on the timeout.
			return text.ToString();
		}

		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void Camera_CopyFrom(object src)
		{
			// Copying from itself or from null leaves the instance unchanged.
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			// A fresh array is built, so the two instances never share the array itself. Each
			// non-null element is replaced by its Clone, and null slots stay null.
			this.CameraParams = new CameraParam[dst.CameraParams.Length];
			for (int i = 0; i < this.CameraParams.Length; i++)
			{
				if (dst.CameraParams[i] != null) this.CameraParams[i] = (CameraParam)dst.CameraParams[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool Camera_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			// Arrays of different length are unequal. Same-length arrays are compared slot by slot
			// with CameraParam.Equals.
			if (this.CameraParams.Length != dst.CameraParams.Length) return false;
			for (int i = 0; i < this.CameraParams.Length; i++)
			{
				// object.Equals counts two null slots as equal and a single null slot as unequal
				// before it ever calls CameraParam.Equals.
				if (!object.Equals(this.CameraParams[i], dst.CameraParams[i])) return false;
			}

			return true;
		}
		#endregion

		#region Grabber

		/// <summary>
		/// Serialized grabber settings. Grabber_Setup works on clones of these, so resolved paths
		/// are never written back into them.
		/// </summary>
		GrabberInfo[] m_GrabberInfos = new GrabberInfo[0];
		[Category("AUX")]
		[CFviDescription("P:FVIL.Parser.ParserDevice.GrabberInfos")]
		[XmlArrayItem(typeof(GrabberInfo))]
		public virtual GrabberInfo[] GrabberInfos
		{
			get { return m_GrabberInfos; }
			set { m_GrabberInfos = value; }
		}

		/// <summary>
		/// Live grabber threads built by Grabber_Setup, one per GrabberInfos entry at the same
		/// index. They are excluded from serialization and from the property grid.
		/// </summary>
		[NonSerialized]
		GrabberThread[] m_GrabberThreads = new GrabberThread[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual GrabberThread[] GrabberThreads
		{
			get { return m_GrabberThreads; }
			set { m_GrabberThreads = value; }
		}

		[NonSerialized]
		GrabberEventArgs[] m_GrabberEventArgs = new GrabberEventArgs[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual GrabberEventArgs[] GrabberEventArgs
		{
			get { return m_GrabberEventArgs; }
			set { m_GrabberEventArgs = value; }
		}

		/// <summary>
		/// Records whether each grabber thread was busy when Grabber_Prepare halted it;
		/// Grabber_Restore restarts only those. Grabber_Setup sizes this array to match
		/// GrabberThreads.
		/// </summary>
		[NonSerialized]
		bool[] m_GrabberPreStatus = new bool[0];
		[XmlIgnore]
		[Browsable(false)]
		public virtual bool[] GrabberPreStatus
		{
			get { return m_GrabberPreStatus; }
			set { m_GrabberPreStatus = value; }
		}

		/// <summary>
		/// Grabber 장치를 설정합니다.
		/// </summary>
		public virtual void Grabber_Setup()
		{
			// Threads from a previous call are released before the arrays are replaced, so
			// repeated Setup calls do not leave earlier grabber objects in place.
			Grabber_Dispose();

			int count = this.GrabberInfos.Length;
			// All three arrays get the length of GrabberInfos, so index i refers to the same
			// grabber in each of them.
			this.GrabberThreads = new GrabberThread[count];
			this.GrabberEventArgs = new GrabberEventArgs[count];
			this.GrabberPreStatus = new bool[count];

			for (int i = 0; i < GrabberInfos.Length; i++)
			{
				try
				{
					GrabberInfo info = GrabberInfos[i];

					// Paths are resolved on a copy, so GrabberInfos keeps the configured values
					// and still compares equal to what was loaded.
					GrabberInfo clone = new GrabberInfo();
					clone.CopyFrom(info);

					string configPath = clone.ConfigFile;
					// A relative path is tried under _SetUp.AppPath and used only if a file exists
					// there; otherwise the configured string passes through unchanged. Example:
					// "cam.cfg" becomes AppPath combined with "cam.cfg" when that file exists.
					if (!Path.IsPathRooted(configPath)) configPath = Path.Combine(_SetUp.AppPath, configPath);
					if (System.IO.File.Exists(configPath)) clone.ConfigFile = configPath;

					string pluginPath = clone.PluginAssembly;
					if (!Path.IsPathRooted(pluginPath)) pluginPath = Path.Combine(_SetUp.AppPath, pluginPath);
					if (System.IO.File.Exists(pluginPath)) clone.PluginAssembly = pluginPath;

					// The thread is created here but not started; in this class only
					// Grabber_Restore calls Start on grabber threads. If Create throws, the slot
					// stays null and the error is logged.
					GrabberThread th = GrabberThread.Create(clone);
					this.GrabberThreads[i] = th;
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error, string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// Grabber 장치의 설정을 해제합니다.
		/// </summary>
		public virtual void Grabber_Dispose()
		{
			try
			{
				for (int i = 0; i < this.GrabberThreads.Length; i++)
				{
					// Slots are cleared after disposal so a second call skips them. The array
					// keeps its length, so GrabberPreStatus indices still line up.
					if (this.GrabberThreads[i] != null) this.GrabberThreads[i].Dispose();
					this.GrabberThreads[i] = null;
				}
			}
			catch (Exception ex)
			{
				ProcessLog.Logs.Add(LogLevel.Error, ex.Message);
			}
		}

		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void Grabber_CopyFrom(object src)
		{
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			// This is the same slot-by-slot clone copy as the camera section, applied to grabber
			// settings.
			this.GrabberInfos = new GrabberInfo[dst.GrabberInfos.Length];
			for (int i = 0; i < this.GrabberInfos.Length; i++)
			{
				if (dst.GrabberInfos[i] != null) this.GrabberInfos[i] = (GrabberInfo)dst.GrabberInfos[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool Grabber_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			if (this.GrabberInfos.Length != dst.GrabberInfos.Length) return false;
			for (int i = 0; i < this.GrabberInfos.Length; i++)
			{
				if (!object.Equals(this.GrabberInfos[i], dst.GrabberInfos[i])) return false;
			}

			return true;
		}

		/// <summary>
		/// 그랩 전처리 작업을 수행합니다.
		/// </summary>
		public virtual void Grabber_Prepare()
		{
			for (int i = 0; i < GrabberThreads.Length; i++)
			{
				try
				{
					if (GrabberThreads[i] != null)
					{
						// The busy flag is read before Abort because the loop below waits until
						// every thread reports not busy. After that, the flag could no longer tell
						// Grabber_Restore which threads had been running.
						this.GrabberPreStatus[i] = this.GrabberThreads[i].IsBusy;
						this.GrabberThreads[i].Abort();
					}
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}

			// Polls every millisecond for up to 1000 ms until no grabber reports IsBusy. On
			// timeout it logs an error and returns without throwing, so the caller continues
			// either way.
			CFviTimeCounter tc = new CFviTimeCounter();
			tc.Start();

			while (true)
			{
				if (1000.0 <= tc.GetTime(false))
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, "GrabberThread is busy."));
					return;
				}

				bool isBusy = false;
				for (int i = 0; i < GrabberThreads.Length; i++)
				{
					try
					{
						// A thread whose IsBusy throws is treated as idle, because the exception
						// is swallowed and isBusy stays false for it.
						if (GrabberThreads[i] != null && GrabberThreads[i].IsBusy)
						{
							isBusy = true;
							break;
						}
					}
					catch { }
				}
				if (!isBusy) break;

				Thread.Sleep(1);
			}
		}
		/// <summary>
		/// 그랩 전처리 작업을 수행하고 상태를 복귀합니다.
		/// </summary>
		public virtual void Grabber_Restore()
		{
			for (int i = 0; i < GrabberThreads.Length; i++)
			{
				try
				{
					// Only threads recorded as busy by Grabber_Prepare are started again, so
					// Prepare must run first. Right after Grabber_Setup every flag is false, so
					// nothing is started.
					if (GrabberThreads[i] != null && this.GrabberPreStatus[i])
					{
						this.GrabberThreads[i].Start();
					}
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		#endregion

		#region DIO
		
		DioInfo[] m_DioInfos = new DioInfo[0];
		[CFviDescription("P:FVIL.Parser.ParserDevice.DioInfos")]
		[Category("AUX")]
		[XmlArrayItem(typeof(DioInfo))]
		public virtual DioInfo[] DioInfos
		{
			get { return m_DioInfos; }
			set { m_DioInfos = value; }
		}

		[NonSerialized]
		DioThread[] m_DioThreads = new DioThread[0];
		[XmlIgnore]
		[Browsable(false)]
		public virtual DioThread[] DioThreads
		{
			get { return m_DioThreads; }
			set { m_DioThreads = value; }
		}

		[NonSerialized]
		DioEventArgs[] m_DioEventArgs = new DioEventArgs[0];
		[XmlIgnore]
		[Browsable(false)]
		public virtual DioEventArgs[] DioEventArgs
		{
			get { return m_DioEventArgs; }
			set { m_DioEventArgs = value; }
		}

		/// <summary>
		/// Digtal I/O 장치를 설정합니다.
		/// </summary>
		public virtual void Dio_Setup()
		{
			// Earlier DIO threads are released first so a repeated setup starts from empty slots.
			this.Dio_Dispose();

			int count = this.DioInfos.Length;
			this.DioThreads = new DioThread[count];
			this.DioEventArgs = new DioEventArgs[count];

			for (int i = 0; i < DioInfos.Length; i++)
			{
				try
				{
					DioInfo info = DioInfos[i];

					DioInfo clone = new DioInfo();
					clone.CopyFrom(info);

					// The plugin path is resolved as in Grabber_Setup: a relative path is tried
					// under _SetUp.AppPath and used only if the file exists, and only the clone
					// changes.
					string pluginPath = clone.PluginAssembly;
					if (!Path.IsPathRooted(pluginPath)) pluginPath = Path.Combine(_SetUp.AppPath, pluginPath);
					if (System.IO.File.Exists(pluginPath)) clone.PluginAssembly = pluginPath;

					// Unlike grabbers, each DIO thread starts as soon as it is created. It is
					// stored in the array before Start, so Dio_Dispose still reaches it if Start
					// throws.
					DioThread th = DioThread.Create(clone);
					this.DioThreads[i] = th;
					th.Start();
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// Digtal I/O 장치의 설정을 해제합니다.
		/// </summary>
		public virtual void Dio_Dispose()
		{
			for (int i = 0; i < DioThreads.Length; i++)
			{
				try
				{
					// Each slot has its own try, so a failing Dispose on one thread does not keep
					// the rest from being released.
					if (DioThreads[i] != null) DioThreads[i].Dispose();
					DioThreads[i] = null;
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error, ex.Message);
				}
			}
		}

		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void Dio_CopyFrom(object src)
		{
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			this.DioInfos = new DioInfo[dst.DioInfos.Length];
			for (int i = 0; i < this.DioInfos.Length; i++)
			{
				if (dst.DioInfos[i] != null) this.DioInfos[i] = (DioInfo)dst.DioInfos[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool Dio_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			if (this.DioInfos.Length != dst.DioInfos.Length) return false;
			for (int i = 0; i < this.DioInfos.Length; i++)
			{
				if (!object.Equals(this.DioInfos[i], dst.DioInfos[i])) return false;
			}

			return true;
		}

		#endregion

		#region Serial Port

		SerialPortInfo[] m_SerialPortInfos = new SerialPortInfo[0];
		[XmlArrayItem(typeof(SerialPortInfo))]
		[Category("AUX")]
		[CFviDescription("P:FVIL.Parser.ParserDevice.SerialPortInfos")]
		public virtual SerialPortInfo[] SerialPortInfos
		{
			get { return m_SerialPortInfos; }
			set { m_SerialPortInfos = value; }
		}

		[NonSerialized]
		SerialPort[] m_SerialPorts = new SerialPort[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual SerialPort[] SerialPorts
		{
			get { return m_SerialPorts; }
			set { m_SerialPorts = value; }
		}

		/// <summary>
		/// Serial Port 장치를 설정합니다.
		/// </summary>
		public virtual void SerialPort_Setup()
		{
			// Ports opened by an earlier call are closed first, since SerialPorts is replaced by a
			// new array just below.
			this.SerialPort_Dispose();

			int count = this.SerialPortInfos.Length;
			this.SerialPorts = new SerialPort[count];

			for (int i = 0; i < SerialPortInfos.Length; i++)
			{
				try
				{
					SerialPortInfo info = SerialPortInfos[i];

					// The port is stored before Open, so a port that fails to open is still closed
					// by SerialPort_Dispose. Camera_Setup writes to these ports by index.
					SerialPort port = info.ToSerialPort();
					this.SerialPorts[i] = port;

					port.Open();
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// Serial Port 장치의 설정을 해제합니다.
		/// </summary>
		public virtual void SerialPort_Dispose()
		{
			for (int i = 0; i < SerialPorts.Length; i++)
			{
				try
				{
					// The slot is cleared after Close so repeated calls skip it, and the array
					// length is kept for index alignment.
					if (SerialPorts[i] != null) SerialPorts[i].Close();
					SerialPorts[i] = null;
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}

		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void SerialPort_CopyFrom(object src)
		{
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			// This is the same slot-by-slot clone copy as the other sections, applied to serial
			// port settings.
			this.SerialPortInfos = new SerialPortInfo[dst.SerialPortInfos.Length];
			for (int i = 0; i < this.SerialPortInfos.Length; i++)
			{
				if (dst.SerialPortInfos[i] != null) this.SerialPortInfos[i] = (SerialPortInfo)dst.SerialPortInfos[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool SerialPort_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			if (this.SerialPortInfos.Length != dst.SerialPortInfos.Length) return false;
			for (int i = 0; i < this.SerialPortInfos.Length; i++)
			{
				if (!object.Equals(this.SerialPortInfos[i], dst.SerialPortInfos[i])) return false;
			}

			return true;
		}

		#endregion

		#region TCP / UDP

		IPInfo[] m_TcpServerInfos = new IPInfo[0];
		[XmlArrayItem(typeof(IPInfo))]
		[Category("AUX")]
		[CFviDescription("P:FVIL.Parser.ParserDevice.TcpServerInfos")]
		public virtual IPInfo[] TcpServerInfos
		{
			get { return m_TcpServerInfos; }
			set { m_TcpServerInfos = value; }
		}

		[NonSerialized]
		TcpServerThread[] m_TcpServerThreads = new TcpServerThread[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual TcpServerThread[] TcpServerThreads
		{
			get { return m_TcpServerThreads; }
			set { m_TcpServerThreads = value; }
		}

		[NonSerialized]
		TcpServerEventArgs[] m_TcpServerEventArgs = new TcpServerEventArgs[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual TcpServerEventArgs[] TcpServerEventArgs
		{
			get { return m_TcpServerEventArgs; }
			set { m_TcpServerEventArgs = value; }
		}

		/// <summary>
		/// Tcp Server Mode 장치를 설정합니다.
		/// </summary>
		public virtual void TcpServer_Setup()
		{
			this.TcpServer_Dispose();

			int count = this.TcpServerInfos.Length;
			this.TcpServerThreads = new TcpServerThread[count];
			this.TcpServerEventArgs = new TcpServerEventArgs[count];

			for (int i = 0; i < TcpServerInfos.Length; i++)
			{
				try
				{
					IPInfo info = TcpServerInfos[i];

					// Each IPInfo entry gets its own server thread. It is stored before Start, so
					// TcpServer_Dispose can release it if Start throws.
					TcpServerThread th = new TcpServerThread(info);
					this.TcpServerThreads[i] = th;

					th.Start();
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// Tcp Server Mode 장치의 설정을 해제합니다.
		/// </summary>
		public virtual void TcpServer_Dispose()
		{
			for (int i = 0; i < TcpServerThreads.Length; i++)
			{
				try
				{
					if (TcpServerThreads[i] != null) TcpServerThreads[i].Dispose();
					TcpServerThreads[i] = null;
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}

		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void TcpServer_CopyFrom(object src)
		{
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			this.TcpServerInfos = new IPInfo[dst.TcpServerInfos.Length];
			for (int i = 0; i < this.TcpServerInfos.Length; i++)
			{
				if (dst.TcpServerInfos[i] != null) this.TcpServerInfos[i] = (IPInfo)dst.TcpServerInfos[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool TcpServer_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			if (this.TcpServerInfos.Length != dst.TcpServerInfos.Length) return false;
			for (int i = 0; i < this.TcpServerInfos.Length; i++)
			{
				if (!object.Equals(this.TcpServerInfos[i], dst.TcpServerInfos[i])) return false;
			}

			return true;
		}

		IPInfo[] m_TcpClientInfos = new IPInfo[0];
		[XmlArrayItem(typeof(IPInfo))]
		[Category("AUX")]
		[CFviDescription("P:FVIL.Parser.ParserDevice.TcpClientInfos")]
		public virtual IPInfo[] TcpClientInfos
		{
			get { return m_TcpClientInfos; }
			set { m_TcpClientInfos = value; }
		}

		[NonSerialized]
		TcpClientThread[] m_TcpClientThreads = new TcpClientThread[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual TcpClientThread[] TcpClientThreads
		{
			get { return m_TcpClientThreads; }
			set { m_TcpClientThreads = value; }
		}

		[NonSerialized]
		TcpClientEventArgs[] m_TcpClientEventArgs = new TcpClientEventArgs[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual TcpClientEventArgs[] TcpClientEventArgs
		{
			get { return m_TcpClientEventArgs; }
			set { m_TcpClientEventArgs = value; }
		}

		/// <summary>
		/// Tcp Client Mode 장치를 설정합니다.
		/// </summary>
		public virtual void TcpClient_Setup()
		{
			this.TcpClient_Dispose();

			int count = this.TcpClientInfos.Length;
			this.TcpClientThreads = new TcpClientThread[count];
			this.TcpClientEventArgs = new TcpClientEventArgs[count];

			for (int i = 0; i < TcpClientInfos.Length; i++)
			{
				try
				{
					IPInfo info = TcpClientInfos[i];

					// These client threads are what Camera_Send uses for Tcp camera parameters, so
					// this setup must finish before Camera_Setup runs.
					TcpClientThread th = new TcpClientThread(info);
					this.TcpClientThreads[i] = th;

					th.Start();
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// Tcp Client Mode 장치의 설정을 해제합니다.
		/// </summary>
		public virtual void TcpClient_Dispose()
		{
			for (int i = 0; i < TcpClientThreads.Length; i++)
			{
				try
				{
					if (TcpClientThreads[i] != null) TcpClientThreads[i].Dispose();
					TcpClientThreads[i] = null;
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}

		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void TcpClient_CopyFrom(object src)
		{
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			this.TcpClientInfos = new IPInfo[dst.TcpClientInfos.Length];
			for (int i = 0; i < this.TcpClientInfos.Length; i++)
			{
				if (dst.TcpClientInfos[i] != null) this.TcpClientInfos[i] = (IPInfo)dst.TcpClientInfos[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool TcpClient_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			if (this.TcpClientInfos.Length != dst.TcpClientInfos.Length) return false;
			for (int i = 0; i < this.TcpClientInfos.Length; i++)
			{
				if (!object.Equals(this.TcpClientInfos[i], dst.TcpClientInfos[i])) return false;
			}

			return true;
		}

		IPInfo[] m_UdpClientInfos = new IPInfo[0];
		[XmlArrayItem(typeof(IPInfo))]
		[Category("AUX")]
		[CFviDescription("P:FVIL.Parser.ParserDevice.UdpClientInfos")]
		public virtual IPInfo[] UdpClientInfos
		{
			get { return m_UdpClientInfos; }
			set { m_UdpClientInfos = value; }
		}

		[NonSerialized]
		UdpClientThread[] m_UdpClientThreads = new UdpClientThread[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual UdpClientThread[] UdpClientThreads
		{
			get { return m_UdpClientThreads; }
			set { m_UdpClientThreads = value; }
		}

		[NonSerialized]
		UdpClientEventArgs[] m_UdpClientEventArgs = new UdpClientEventArgs[0];
		[Browsable(false)]
		[XmlIgnore]
		public virtual UdpClientEventArgs[] UdpClientEventArgs
		{
			get { return m_UdpClientEventArgs; }
			set { m_UdpClientEventArgs = value; }
		}

		/// <summary>
		/// UDP Client Mode 장치를 설정합니다.
		/// </summary>
		public virtual void UdpClient_Setup()
		{
			this.UdpClient_Dispose();

			int count = this.UdpClientInfos.Length;
			this.UdpClientThreads = new UdpClientThread[count];
			this.UdpClientEventArgs = new UdpClientEventArgs[count];

			for (int i = 0; i < UdpClientInfos.Length; i++)
			{
				try
				{
					IPInfo info = UdpClientInfos[i];

					// These client threads are what Camera_Send uses for Udp camera parameters. As
					// with TCP, each is stored before Start so a failed start is still disposed
					// later.
					UdpClientThread th = new UdpClientThread(info);
					this.UdpClientThreads[i] = th;

					th.Start();
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// UDP Client Mode 장치의 설정을 해제합니다.
		/// </summary>
		public virtual void UdpClient_Dispose()
		{
			for (int i = 0; i < UdpClientThreads.Length; i++)
			{
				try
				{
					if (UdpClientThreads[i] != null) UdpClientThreads[i].Dispose();
					UdpClientThreads[i] = null;
				}
				catch (Exception ex)
				{
					ProcessLog.Logs.Add(LogLevel.Error,
					string.Format("{0}: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
				}
			}
		}
		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual void UdpClient_CopyFrom(object src)
		{
			if (object.ReferenceEquals(src, this)) return;
			if (object.ReferenceEquals(src, null)) return;
			DeviceInfo dst = (DeviceInfo)src;

			this.UdpClientInfos = new IPInfo[dst.UdpClientInfos.Length];
			for (int i = 0; i < this.UdpClientInfos.Length; i++)
			{
				if (dst.UdpClientInfos[i] != null) this.UdpClientInfos[i] = (IPInfo)dst.UdpClientInfos[i].Clone();
			}
		}
		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public virtual bool UdpClient_Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			DeviceInfo dst = (DeviceInfo)src;

			if (this.UdpClientInfos.Length != dst.UdpClientInfos.Length) return false;
			for (int i = 0; i < this.UdpClientInfos.Length; i++)
			{
				if (!object.Equals(this.UdpClientInfos[i], dst.UdpClientInfos[i])) return false;
			}

			return true;
		}

		#endregion

		/// <summary>
		/// <see cref="DeviceInfo"/>의 설정을 초기화합니다.
		/// </summary>
		public virtual void Setup()
		{
			// Dispose first releases devices from any earlier Setup. IsSetuped becomes true before
			// the device steps and stays true even when individual devices fail, because each step
			// only logs its own errors.
			this.Dispose();
			this.IsSetuped = true;

			this.Grabber_Setup();
			this.Dio_Setup();
			this.SerialPort_Setup();
			this.TcpServer_Setup();
			this.TcpClient_Setup();
			this.UdpClient_Setup();
			// Camera setup runs last because it sends over the serial ports and TCP/UDP client
			// threads opened by the steps above.
			this.Camera_Setup();
		}
		/// <summary>
		/// 현재 <see cref="DeviceInfo"/> 인스턴스에서 사용하는 모든 리소스를 해제합니다.
		/// </summary>
		public virtual void Dispose()
		{
			// Camera parameters hold no live objects, so there is no camera step here. The
			// settings arrays are left untouched, so a later Setup can rebuild from them.
			this.IsSetuped = false;

			this.Grabber_Dispose();
			this.Dio_Dispose();
			this.SerialPort_Dispose();
			this.TcpServer_Dispose();
			this.TcpClient_Dispose();
			this.UdpClient_Dispose();
		}

		/// <summary>
		/// Runtime-only flag that is not written to XML; Setup and Dispose set it.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public virtual bool IsSetuped
		{
			get { return this.m_IsSetuped; }
			set { this.m_IsSetuped = value; }
		}

		/// <summary>
		/// 동일한 값을 갖는지 검사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		/// <returns><see langword="true"/> if <paramref name="src"/> is equivalent; otherwise, <see langword="false"/>.</returns>
		public override bool Equals(object src)
		{
			// GetHashCode returns 0 for every instance, so hashed collections rely entirely on
			// this method to tell instances apart.
			if (object.ReferenceEquals(src, this)) return true;
			if (object.ReferenceEquals(src, null)) return false;
			// Objects that are not a DeviceInfo are rejected here, before the section methods cast
			// them.
			if (!(src is DeviceInfo)) return false;

			// Sections are compared in order and the first difference returns false. Any
			// exception, such as one from a null settings array on either side, also yields false.
			try
			{
				DeviceInfo dst = (DeviceInfo)src;

				if (!this.Camera_Equals(dst)) return false;
				if (!this.Grabber_Equals(dst)) return false;
				if (!this.Dio_Equals(dst)) return false;
				if (!this.SerialPort_Equals(dst)) return false;
				if (!this.TcpServer_Equals(dst)) return false;
				if (!this.TcpClient_Equals(dst)) return false;
				if (!this.UdpClient_Equals(dst)) return false;

				return true;
			}
			catch (Exception)
			{
			}

			return false;
		}
		/// <summary>
		/// 클론 객체를 생성합니다.
		/// </summary>
		/// <returns>클론 객체.</returns>
		public virtual Object Clone()
		{
			// The copy receives only the settings arrays through CopyFrom. Its runtime arrays stay
			// empty and IsSetuped stays false until Setup is called on it.
			DeviceInfo copy = new DeviceInfo();
			copy.CopyFrom(this);
			return copy;
		}
		/// <summary>
		/// 값을 복사합니다.
		/// </summary>
		/// <param name="src"><see cref="Object"/></param>
		public virtual Object CopyFrom(Object src)
		{
			if (object.ReferenceEquals(this, src)) return this;

			DeviceInfo dst = (DeviceInfo)src;

			// Each section copy repeats the self and null checks. Their order does not matter
			// because each section replaces only its own settings array.
			this.Grabber_CopyFrom(src);
			this.Dio_CopyFrom(src);
			this.SerialPort_CopyFrom(src);
			this.TcpServer_CopyFrom(src);
			this.TcpClient_CopyFrom(src);
			this.UdpClient_CopyFrom(src);
			this.Camera_CopyFrom(src);

			// Returns this instance, which Clone relies on indirectly by calling CopyFrom on a
			// fresh object before returning it.
			return this;
		}
		/// <summary>
		/// 개체의 해시 함수 값을 얻습니다.
		/// </summary>
		/// <returns>항상 0입니다.</returns>
		public override int GetHashCode() { return 0; }
	}
}
