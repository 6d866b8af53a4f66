/*
 * Base for grabber classes that own a capture device object (the controller) and a worker thread,
 * with static factories that choose the concrete subclass. Create(GrabberInfo) takes a plugin
 * class if one is named; otherwise it picks by config file extension and XML top node, opens the
 * real device or a simulator according to SimulatorOption, wraps it in the matching subclass and
 * sends the configured commands. Setup starts a worker that runs ThreadFunction and polls
 * ThreadOrder: Stop idles, Running calls GrabFunction, Close ends it. Start, Stop and Dispose only
 * write ThreadOrder, and the worker reports back through ThreadStatus, with no locking between the
 * threads.
 */
namespace FVIL.Imaging
{
	using System;
	using System.IO;
	using System.Text;
	using System.Reflection;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	
	using Win32	= FVIL.Win32;
	using FVIL.Data;
	using FVIL.DS;
	using FVIL.GDI;
	using FVIL.Forms;
	using FVIL.Video;
	
	
	/// <summary>
	/// 映像入力装置のスレッド制御クラス
	/// </summary>
	public abstract class GrabberThread : IDisposable
	{
		protected GrabberThread()
		{
		}
		
		
		#region Static-Function
		
		#region Create
		
		/// <summary>
		///映像入力装置のスレッド制御のインスタンスを生成する
		/// </summary>
		public static GrabberThread Create(GrabberInfo info)
		{
			// A non-empty plugin class name takes priority and the config file is not read here;
			// the class is built with the GrabberInfo as its only constructor argument.
			if (info.PluginClassName != "")
			{
				GrabberThread	pgrab	= null;
				pgrab = (GrabberThread)CreateInstance(info.PluginAssembly, info.PluginClassName, info);
				return pgrab;
			}

			string			strParam		= info.ConfigFile;
			int				buffer_num		= info.BufferNum;

			// The extension test ignores case, so ".XML" matches as well.
			if (strParam.EndsWith(".xml", true, null))
			{
				// A CFviGrabberParam file always opens the real grabber as RGB32 and wraps it in
				// GrabberThreadDS; SimulatorOption plays no part in this branch.
				if (FVIL.File.XmlFile.CheckTopNode(strParam, "CFviGrabberParam"))
				{
					GrabberThreadDS				portDS	= null;
					CFviGrabberParam			prm		= new CFviGrabberParam(strParam);
					portDS	= new GrabberThreadDS(new CFviGrabber(prm){ImageType=ImageType.RGB32}, buffer_num, false);
					return portDS;
				}
				else
				if (FVIL.File.XmlFile.CheckTopNode(strParam, "Header"))
				{
					GrabberThread			grab	= null;
					
					CFviVideo				dev		= null;
					// Disable opens the real device and lets failures propagate; Auto tries the real
					// device and falls back to the simulator on any exception; any other option
					// goes straight to the simulator.
					if (info.SimulatorOption == SimulatorOption.Disable)
					{
						dev	= Video.Function.CreateInstance(strParam);
					}
					else
					{
						if (info.SimulatorOption == SimulatorOption.Auto)
						{
							try
							{
								dev	= Video.Function.CreateInstance(strParam);
							}
							catch(Exception ex)
							{
								Log.ProcessLog.Logs.Add(Log.LogLevel.Error, ex.Message);
								dev	= null;
							}
						}
						if (dev == null)
						{
							// kind_int stays 0 unless the file's DeviceType equals DS, in which
							// case it becomes FVC08; the switch below builds a simulator only for
							// FVC08.
							int				kind_int	= 0;
							int				kind;
							int				id;
							int				channel;

							try
							{
								kind_int		= 0;
								kind			= CFviVideoFVC08.GetXmlItem(strParam, "DeviceType");
								id				= CFviVideoFVC08.GetXmlItem(strParam, "DeviceID");
								channel			= CFviVideoFVC08.GetXmlItem(strParam, "Channel");
							}
							catch(CFviException)
							{
								throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
							}
							if (kind == (int)DeviceType.DS)
							{
								kind_int = (int)DeviceType.FVC08;
							}
							Log.ProcessLog.Logs.Add(Log.LogLevel.Trace, "Using simulator. Kind={0} DeviceID={1} CH={2}", (DeviceType)kind_int, id, channel);
							switch((DeviceType)kind_int)
							{
								case DeviceType.FVC08:
									dev	= new FVIL.Video.Simulator.CFviVideoFVC08(info);
									dev.Open(id);
									dev.LoadIniFile(strParam);
									break;
								default :
									throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
							}
						}
					}

					// The wrapper is chosen from the opened device's own type, whether real or
					// simulated; this XML route supports FVC08 only.
					switch(dev.DeviceType)
					{
						case DeviceType.FVC08:
							grab	= new GrabberThreadFVC08(dev, buffer_num, false);
							break;
						default :
							throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
					}
					
					// Each command is sent in order; a failing command is logged and skipped, so
					// one bad command does not stop creation.
					foreach(string cmd in info.Commands)
					{
						try
						{
							grab.SendCommand(cmd);
						}
						catch(Exception ex)
						{
							Log.ProcessLog.Logs.Add(Log.LogLevel.Error, ex.Message);
						}
					}
					return grab;
				}
				else
				{
					throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
				}
			}
			else
			if (strParam.EndsWith(".ini", true, null))
			{
				GrabberThread			grab	= null;
				
				CFviVideo				dev		= null;
				if (info.SimulatorOption == SimulatorOption.Disable)
				{
					dev	= Video.Function.CreateInstance(strParam);
				}
				else
				{
					if (info.SimulatorOption == SimulatorOption.Auto)
					{
						try
						{
							dev	= Video.Function.CreateInstance(strParam);
						}
						catch(Exception ex)
						{
							Log.ProcessLog.Logs.Add(Log.LogLevel.Error, ex.Message);
							dev	= null;
						}
					}
					if (dev == null)
					{
						int				kind;
						int				id;
						int				channel;
						int				config;

						// Any key missing from the INI file reads as -1.
						kind		= Win32.GetPrivateProfileInt("Device", "Kind", -1, strParam);
						id			= Win32.GetPrivateProfileInt("Device", "ID", -1, strParam);
						channel		= Win32.GetPrivateProfileInt("Device", "CH", -1, strParam);
						config		= Win32.GetPrivateProfileInt("Device", "Configuration", -1, strParam);
						
						StringBuilder		sb	= new StringBuilder(256);
						// The grabber name, upper-cased, overrides Kind: for example "apx-3313
						// board" becomes "APX-3313 BOARD" and selects FHC3313; APX-3312 is tested
						// first.
						Win32.GetPrivateProfileString("FRAME_GRABBER", "GRABBER_NAME", "Unknonw", sb, (uint)sb.Capacity, strParam);
						string				name	= sb.ToString().ToUpper();
						if (name.Contains("APX-3312")) kind = (int)DeviceType.FHC3312;
						else
						if (name.Contains("APX-3313")) kind = (int)DeviceType.FHC3313;

						Log.ProcessLog.Logs.Add(Log.LogLevel.Trace, "Using simulator. Kind={0} DeviceID={1} CH={2}", (DeviceType)kind, id, channel);
						switch((DeviceType)kind)
						{
							case DeviceType.RICE001:
								dev	= new FVIL.Video.Simulator.CFviVideoRICE001(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							case DeviceType.FVC05:
								dev	= new FVIL.Video.Simulator.CFviVideoFVC05(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							case DeviceType.FVC06:
								dev	= new FVIL.Video.Simulator.CFviVideoFVC06(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							case DeviceType.FVC07:
								dev	= new FVIL.Video.Simulator.CFviVideoFVC07(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							case DeviceType.GP440:
								dev	= new FVIL.Video.Simulator.CFviVideoGP440(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							case DeviceType.FHC3312:
								dev	= new FVIL.Video.Simulator.CFviVideoFHC3312(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							case DeviceType.FHC3313:
								dev	= new FVIL.Video.Simulator.CFviVideoFHC3313(info);
								dev.Open(id);
								dev.LoadIniFile(strParam);
								break;
							default :
								throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
						}
					}
				}

				// As in the XML route, the wrapper follows the device's reported type, so a real
				// device opened under Auto is wrapped the same way as a simulator.
				switch(dev.DeviceType)
				{
					case DeviceType.RICE001:
						grab	= new GrabberThreadRICE001(dev, buffer_num, false);
						break;
					case DeviceType.FVC05:
						grab	= new GrabberThreadFVC05(dev, buffer_num, false);
						break;
					case DeviceType.FVC06:
						grab	= new GrabberThreadFVC06(dev, buffer_num, false);
						break;
					case DeviceType.FVC07:
						grab	= new GrabberThreadFVC07(dev, buffer_num, false);
						break;
					case DeviceType.FVC08:
						grab	= new GrabberThreadFVC08(dev, buffer_num, false);
						break;
					case DeviceType.GP440:
						grab	= new GrabberThreadGP440(dev, buffer_num, false);
						break;
					case DeviceType.FHC3312:
						grab	= new GrabberThreadFHC3312(dev, buffer_num, false);
						break;
					case DeviceType.FHC3313:
						grab	= new GrabberThreadFHC3313(dev, buffer_num, false);
						break;
					default :
						throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
				}
				
				foreach(string cmd in info.Commands)
				{
					try
					{
						grab.SendCommand(cmd);
					}
					catch(Exception ex)
					{
						Log.ProcessLog.Logs.Add(Log.LogLevel.Error, ex.Message);
					}
				}
				return grab;
			}
			else
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
			}
		}
		/// <summary>
		/// Wraps an existing device object; the first matching type test wins. With is_attach true,
		/// Dispose later leaves the controller undisposed.
		/// </summary>
		public static GrabberThread Create(object controller, int buffer_num, bool is_attach)
		{
			if (controller is CFviGrabber)
			{
				return new GrabberThreadDS(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoFHC3312)
			{
				return new GrabberThreadFHC3312(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoFHC3313)
			{
				return new GrabberThreadFHC3313(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoFVC05)
			{
				return new GrabberThreadFVC05(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoFVC06)
			{
				return new GrabberThreadFVC06(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoFVC07)
			{
				return new GrabberThreadFVC07(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoFVC08)
			{
				return new GrabberThreadFVC08(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoGP440)
			{
				return new GrabberThreadGP440(controller, buffer_num, is_attach);
			}
			if (controller is CFviVideoRICE001)
			{
				return new GrabberThreadRICE001(controller, buffer_num, is_attach);
			}
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, typeof(GrabberThread).GetType().FullName + "." + MethodBase.GetCurrentMethod().Name);
		}
		
		#endregion // Create

		#endregion // Static-Function


		#region Abstract

		public abstract object SendCommand(string command);

		public abstract void Validate();

		public abstract void Validate(CFviImage image);

		public abstract void Validate(IEnumerable<CFviImage> images);

		[XmlIgnore()]
		public abstract int Channels
		{
			get;
		}

		public abstract bool IsGrabbing
		{
			get;
		}

		#endregion // Abstract


		#region Base-Function
		
		#region Setup/Dispose
		
		/// <summary>
		/// Runs once until Dispose clears IsSetuped. The worker starts in Stop so it idles until
		/// Start; because ThreadStatus starts as Close, Start has no effect before Setup.
		/// </summary>
		protected virtual void Setup()
		{
			if (IsSetuped) return;
			Thread				= new Thread(new ThreadStart(ThreadFunction));
			ThreadOrder			= ThreadOrder.Stop;
			ThreadStatus		= ThreadStatus.Stop;
			Thread.Start();
			IsSetuped	= true;
		}

		[XmlIgnore()]
		protected virtual bool IsSetuped
		{
			get	{ return m_IsSetuped; }
			set	{ m_IsSetuped = value; }
		}
		bool	m_IsSetuped;
		
		/// <summary>
		/// Close is written first so the worker leaves its loop; the wait polls Join every 10 ms.
		/// The controller is disposed only when it was not attached and implements IDisposable,
		/// with errors ignored, and IsSetuped is cleared so Setup can start a new worker.
		/// </summary>
		public virtual void Dispose()
		{
			ThreadOrder			= ThreadOrder.Close;
			try
			{
				if (ThreadStatus == ThreadStatus.Busy)
				{
					Abort();
				}
				ThreadStatus		= ThreadStatus.Close;
			}
			catch(Exception)
			{}
			// A worker that ends a counted run can overwrite Close with Stop, so Close is set again
			// until the worker has exited.
			if (Thread != null) while (!Thread.Join(10)) ThreadOrder = ThreadOrder.Close;
			Thread				= null;
			
			try
			{
				if (! IsAttach && Controller is IDisposable)
				{
					((IDisposable)Controller).Dispose();
				}
				Controller			= null;
			}
			catch(Exception)
			{}
			IsSetuped	= false;
		}

		/// <summary>
		/// An empty assembly name looks up the class in the assembly of the calling method; a name
		/// that is an existing file path is loaded from that file, and anything else is treated as
		/// an assembly name for Assembly.Load.
		/// </summary>
		private static object CreateInstance(string asm_name, string class_name, GrabberInfo info)
		{
			if (asm_name == "")
			{
				Assembly	asm		= Assembly.GetCallingAssembly();
				Type		type	= asm.GetType(class_name);
				return Activator.CreateInstance(type, new object[]{info});
			}
			else
			{
				Assembly	asm		= null;
				if (File.Exists(asm_name))
				{
					asm	= Assembly.LoadFile(asm_name);
				}
				else
				{
					asm	= Assembly.Load(asm_name);
				}
				Type		type	= asm.GetType(class_name);
				return Activator.CreateInstance(type, new object[]{info});
			}
		}

		#endregion  // Setup/Dispose


		#region Event

		/// <summary>
		/// Subscribers are stored in m_FrameValid and called by DoEvent; with no subscribers
		/// DoEvent does nothing.
		/// </summary>
		public virtual event GrabberEventHandler FrameValid
		{
			add   { m_FrameValid += value; }
			remove{ m_FrameValid -= value; }
		}
		event GrabberEventHandler m_FrameValid;
		
		protected virtual void DoEvent(object sender, GrabberEventArgs e)
		{
			if (m_FrameValid != null) m_FrameValid(sender, e);
		}

		#endregion // Event


		#region Properties

		[XmlIgnore()]
		public virtual object Controller
		{
			get	{ return m_Controller; }
			set	{ m_Controller = value; }
		}
		object	m_Controller;
		
		[XmlIgnore()]
		public virtual bool IsAttach
		{
			get	{ return m_IsAttach; }
			set	{ m_IsAttach = value; }
		}
		bool	m_IsAttach;
		
		[ReadOnly(true)]
		[XmlIgnore()]
		public virtual int BufferNum
		{
			get	{ return m_BufferNum; }
			protected set	{ m_BufferNum = value; }
		}
		int	m_BufferNum;

		[XmlIgnore()]
		public virtual bool IsBusy
		{
			get	{ return ThreadStatus == ThreadStatus.Busy; }
		}
		[XmlIgnore()]
		public virtual Thread Thread
		{
			get	{ return m_Thread; }
			protected set	{ m_Thread = value; }
		}
		Thread	m_Thread;
		
		[XmlIgnore()]
		protected virtual ThreadOrder ThreadOrder
		{
			get	{ return m_ThreadOrder; }
			set	{ m_ThreadOrder = value; }
		}
		ThreadOrder	m_ThreadOrder;
		
		[XmlIgnore()]
		public virtual ThreadStatus ThreadStatus
		{
			get	{ return m_ThreadStatus; }
			protected set	{ m_ThreadStatus = value; }
		}
		ThreadStatus	m_ThreadStatus = ThreadStatus.Close;
		
		/// <summary>
		/// Start resets the count to 0 and sets the maximum; neither value is read elsewhere in
		/// this base class.
		/// </summary>
		[XmlIgnore()]
		public virtual int ThreadLoopCount
		{
			get	{ return m_ThreadLoopCount; }
			set	{ m_ThreadLoopCount = value; }
		}
		int	m_ThreadLoopCount;
		
		[XmlIgnore()]
		public virtual int ThreadLoopMax
		{
			get	{ return m_ThreadLoopMax; }
			protected set	{ m_ThreadLoopMax = value; }
		}
		int	m_ThreadLoopMax;

		#endregion // Properties


		#region Thread-Control

		public virtual void Start()
		{
			Start(0);
		}

		/// <summary>
		/// Ignored while Close (before Setup or after Dispose) or Busy. Any num of zero or less
		/// stores 0, e.g. Start(-5) gives ThreadLoopMax 0.
		/// </summary>
		public virtual void Start(int num)
		{
			if (ThreadStatus == ThreadStatus.Close) return;
			if (ThreadStatus == ThreadStatus.Busy) return;
			ThreadLoopCount		= 0;
			ThreadLoopMax		= (num <= 0) ? 0 : num;
			ThreadOrder			= ThreadOrder.Running;
		}

		/// <summary>
		/// Never overwrites Close, so a Stop during Dispose cannot keep the worker alive.
		/// </summary>
		public virtual void Stop()
		{
			if (ThreadOrder != ThreadOrder.Close)
			{
				ThreadOrder		= ThreadOrder.Stop;
			}
		}

		/// <summary>
		/// Here Abort only sets Stop, the same as Stop.
		/// </summary>
		public virtual void Abort()
		{
			if (ThreadOrder != ThreadOrder.Close)
			{
				ThreadOrder		= ThreadOrder.Stop;
			}
		}

		protected virtual void GrabFunction()
		{
		}

		/// <summary>
		/// Each idle pass sets ThreadStatus to Stop and sleeps 1 ms instead of spinning; after
		/// Close the status is set to Close as the thread ends.
		/// </summary>
		protected virtual void ThreadFunction()
		{
			while(true)
			{
				if (ThreadOrder == ThreadOrder.Close) break;
				if (ThreadOrder == ThreadOrder.Stop)
				{
					ThreadStatus	= ThreadStatus.Stop;
					Thread.Sleep(1);
				}
				else
				{
					GrabFunction();
				}
			}
			ThreadStatus		= ThreadStatus.Close;
		}

		/// <summary>
		/// Waits in 1 ms steps and returns false as soon as the order becomes Stop or Close, true
		/// once msec has elapsed; for example, a Stop 30 ms into SafeSleep(100) returns false. The
		/// order is checked before the time, so even msec of 0 returns false while stopped.
		/// </summary>
		protected virtual bool SafeSleep(int msec)
		{
			CFviTimeCounter		timer	= new CFviTimeCounter();
			timer.Start();
			while(true)
			{
				if (ThreadOrder == ThreadOrder.Close) return false;
				if (ThreadOrder == ThreadOrder.Stop) return false;
				if (timer.GetTime(false) >= msec) break;
				Thread.Sleep(1);
			}
			return true;
		}

		#endregion // Thread-Control


		#region Dialog

		public virtual Form CreatePropertyDialog(params object[] options)
		{
			return new GrabberPropertyForm(this);
		}

		public virtual Form CreateFocusingDialog(params object[] options)
		{
			return new FocusingForm(this);
		}

		#endregion // Dialog


		#region Parameter

		/// <summary>
		/// Calls the named public method on the controller, or on this object when no controller is
		/// set; an unknown name raises NOT_SUPPORTED.
		/// </summary>
		public virtual object Invoke(string key, params object[] args)
		{
			object			target	= (Controller != null) ? Controller : this;
			MethodInfo		method	= target.GetType().GetMethod(key);
			if (method == null)
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, MethodBase.GetCurrentMethod().Name);
			return method.Invoke(target, args);
		}

		/// <summary>
		/// index is passed on for indexed properties; a plain property gets the empty params array.
		/// </summary>
		public virtual void SetParam(string key, object value, params object[] index)
		{
			object			target	= (Controller != null) ? Controller : this;
			PropertyInfo	prop	= target.GetType().GetProperty(key);
			if (prop == null)
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, MethodBase.GetCurrentMethod().Name);
			prop.SetValue(target, value, index);
		}

		/// <summary>
		/// Reads a property by name from the same target as SetParam, throwing NOT_SUPPORTED when
		/// it is not found.
		/// </summary>
		public virtual object GetParam(string key, params object[] index)
		{
			object			target	= (Controller != null) ? Controller : this;
			PropertyInfo	prop	= target.GetType().GetProperty(key);
			if (prop == null)
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, MethodBase.GetCurrentMethod().Name);
			return prop.GetValue(target, index);
		}

		#endregion // Parameter


		#endregion // Base-Function

	}
}
