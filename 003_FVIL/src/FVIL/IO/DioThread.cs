/*
 * Wraps a digital I/O controller in a background worker thread that repeatedly blocks on the
 * controller's interrupt wait and raises Interrupted with each result. Create chooses a plugin
 * class, a hardware board or a simulator controller, then replays the configured text commands
 * through SendCommand. Subclass constructors subscribe OnInterrupted before Setup, so each
 * interrupt stores its event args and signals an auto-reset handle that Wait consumes. Start,
 * Stop, Abort and Dispose steer the worker only through the shared ThreadOrder field, and the
 * worker reports back through ThreadStatus.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVIL;
using FVIL.Dio;
using FVIL.Log;

namespace FVIL.IO {
	// ==============
	// DioThread
	// ==============
	public abstract class DioThread : IDisposable {
		
		// Factory
		public static DioThread Create(DioInfo info) {
			// Load dll
			if(info.PluginClassName != "") {
				// When PluginClassName is non-empty, the plugin class is built with the DioInfo as
				// its only constructor argument, and the simulator option and Commands are not
				// applied here.
				return (DioThread)CreateInstance(info.PluginAssembly, info.PluginClassName, info);
			}
			
			// Factory
			DioThread thread = null;
			
			// Open
			CFviDio ctrl = null;
			// Disable means the board only, as for the grabbers; Enable and a failed Auto use the simulator.
			if(info.SimulatorOption == SimulatorOption.Disable) {
				// With Disable, the subclass constructor opens the board by DeviceID itself, so an
				// open failure reaches the caller with no simulator fallback.
				switch(info.Kind) {
					case DioKind.FIO01:					thread			= new DioThreadFIO01(info.DeviceID);			break;
					case DioKind.II320:					thread			= new DioThreadII320(info.DeviceID);			break;
					default:							throw new CFviException(Err.NotImpl,	typeof(DioThread).FullName + "." + MethodInfo.GetCurrentMethod().Name);
				}
			}
			else {
				if(info.SimulatorOption == SimulatorOption.Auto) {
					// Auto tries the real board first; any exception from construction or Open is
					// logged and ctrl is cleared so the simulator branch below takes over.
					try {
						switch(info.Kind) {
							case DioKind.FIO01:	ctrl		= new CFviDioFIO01();							ctrl.Open(info.DeviceID);	break;
							case DioKind.II320: ctrl		= new CFviDioII320();							ctrl.Open(info.DeviceID);	break;
						}
					}
					catch(Exception ex) {
						// InternalException
						ProcessLog.Logs.Add(LogLevel.Error, ex.Message);
						ctrl		= null;
					}
				}
				// ctrl is still null here when Auto failed, when Kind has no hardware case, or
				// when the option is Enable.
				if(ctrl == null) {
					// Use Simulator
					ProcessLog.Logs.Add(LogLevel.Trace, "Using simulator. Kind={0} DeviceID={1}", info.Kind, info.DeviceID);
					// The simulator classes reuse the board class names under Dio.Simulator, so
					// the same subclasses can wrap them; an unknown Kind throws NotImpl here.
					switch(info.Kind) {
						case DioKind.FIO01:	ctrl		= new Dio.Simulator.CFviDioFIO01();				ctrl.Open(info.DeviceID);	break;
						case DioKind.II320: ctrl		= new Dio.Simulator.CFviDioII320();				ctrl.Open(info.DeviceID);	break;
						default:															throw new CFviException(Err.NotImpl,	typeof(DioThread).FullName + "." + MethodInfo.GetCurrentMethod().Name);
					}
				}
				// The controller is passed with is_attach false, so disposing the thread also
				// disposes the controller created above.
				switch(info.Kind) {
					case DioKind.FIO01:	thread			= new DioThreadFIO01(ctrl, false);				break;
					case DioKind.II320:	thread			= new DioThreadII320(ctrl, false);				break;
					default:							throw new CFviException(Err.NotImpl,	typeof(DioThread).FullName + "." + MethodInfo.GetCurrentMethod().Name);
				}
			}
			// SendCommand
			foreach(string command in info.Commands) {
				// Commands are applied in order, and a failing one is logged while the rest still
				// run. For example, "Timeout=abc" logs the parse error and the next command is
				// still sent, so the thread is returned even if no command succeeded.
				try {
					thread.SendCommand(command);
				}
				catch(Exception ex) {
					// InternalException
					ProcessLog.Logs.Add(LogLevel.Error, ex.Message);
					continue;
				}
			}
			return thread;
		}
		
		// Factory
		public static DioThread Create(object controller, bool is_attach) {
			// Dispatch is by runtime type; is_attach true leaves ownership with the caller, and
			// Dispose will then not dispose the controller.
			if(controller is CFviDioFIO01)							return new DioThreadFIO01(controller, is_attach);
			if(controller is CFviDioII320)							return new DioThreadII320(controller, is_attach);
			throw new CFviException(Err.NotImpl,			typeof(DioThread).FullName + "." + MethodInfo.GetCurrentMethod().Name);
		}
		// Destructor
		~DioThread() {
			// The finalizer runs the full Dispose, including the Join on the worker thread.
			Dispose();
		}
		/// <summary>
		/// Setup runs once per setup cycle because of the IsSetuped guard. The worker starts in
		/// DoNothing and idles until Start. ThreadStatus is set to Running before the thread starts
		/// because Start ignores calls while the status is still the initial Stop.
		/// </summary>
		protected virtual void Setup() {
			if(IsSetuped) return;
			
			Mutex			= new Mutex();
			Thread			= new Thread(new ThreadStart(ThreadFunction));
			ThreadOrder		= ThreadOrder.DoNothing;
			ThreadStatus	= ThreadStatus.Running;
			Thread.Start();
			
			IsSetuped		= true;
		}
		[XmlIgnore] 
		protected virtual bool IsSetuped { 
			get { return m_IsSetuped;	}
			set { m_IsSetuped = value;	}
		}
		private bool m_IsSetuped;
		[XmlIgnore]
		public virtual object Controller { 
			get { return m_Controller;	}
			set { m_Controller = value;	}
		}
		private object m_Controller;
		[XmlIgnore]
		public virtual bool IsAttach { 
			get { return m_IsAttach;	}
			set { m_IsAttach = value;	}
		}
		private bool m_IsAttach;
		[XmlIgnore]	   
		public virtual bool IsBusy { 
			// True only while the worker is inside a wait-and-dispatch cycle.
			get { return ThreadStatus == ThreadStatus.DoFunction;	}
		}
		[XmlIgnore]
		public virtual Thread Thread { 
			get { return m_Thread;		}
			protected set { m_Thread = value;		}
		}
		private Thread m_Thread;
		[XmlIgnore]
		public virtual Mutex Mutex { 
			get { return m_Mutex;		}
			protected set { m_Mutex = value;		}
		}
		private Mutex m_Mutex;
		[XmlIgnore]
		protected virtual ThreadOrder ThreadOrder { 
			get { return m_ThreadOrder;	}
			set { m_ThreadOrder = value;	}
		}
		private ThreadOrder m_ThreadOrder;
		[XmlIgnore]
		public virtual ThreadStatus ThreadStatus { 
			get { return m_ThreadStatus;	}
			protected set { m_ThreadStatus = value;	}
		}
		/// <summary>
		/// Starting at Stop makes Start a no-op until Setup has run; the worker sets the status
		/// back to Stop when it exits.
		/// </summary>
		private ThreadStatus m_ThreadStatus = ThreadStatus.Stop;
		[XmlIgnore]  
		public virtual int ThreadLoopCount { 
			get { return m_ThreadLoopCount;	}
			set { m_ThreadLoopCount = value;	}
		}
		private int m_ThreadLoopCount;
		[XmlIgnore]
		public virtual int ThreadLoopMax { 
			get { return m_ThreadLoopMax;	}
			protected set { m_ThreadLoopMax = value;	}
		}
		private int m_ThreadLoopMax;
      
		// Dispose
		public virtual void Dispose() {
			// Exit is set first so every order check in ThreadFunction breaks out. Abort then
			// releases a pending controller wait, which lets the Join below return.
			ThreadOrder = ThreadOrder.Exit;
			try {
				if(ThreadStatus == ThreadStatus.DoFunction) Abort();
				ThreadStatus = ThreadStatus.Stop;
			}
			catch(Exception) {}
			
			// Join waits until ThreadFunction has left its loop.
			if(Thread != null) Thread.Join();
			Thread = null;
			
			// Mutex
			if(Mutex != null) Mutex.Close();
			Mutex = null;
			
			// Controller
			try {
				// Only controllers that the thread owns, meaning those not attached, are disposed
				// here.
				if(!IsAttach) {
					if(Controller is IDisposable) ((IDisposable)Controller).Dispose();
				}
				Controller = null;
			}
			catch(Exception) {
			}
			// Clearing the flag lets a later Setup call build a new worker and mutex.
			IsSetuped = false;
		}
		// Create Instance
		private static object	CreateInstance(string asm_name, string class_name, DioInfo info) {
			// With no assembly name, the type is resolved in the assembly that called this method,
			// which is the one that contains Create. The class needs a constructor that takes one
			// DioInfo argument; if GetType finds nothing, it returns null and Activator throws.
			if(asm_name == "") {
				Assembly	asm 	= Assembly.GetCallingAssembly();
				Type		type 	= asm.GetType(class_name);
				
				return			Activator.CreateInstance(type, new object[] {info});
			}
			else {
				Assembly	asm 	= null;
				// An existing file path is loaded from disk; any other string is treated as an
				// assembly name for Assembly.Load.
				if(System.IO.File.Exists(asm_name)) {
					// FileName
					asm 			= Assembly.LoadFile(asm_name);
				}
				else {
					// Assembly
					asm 			= Assembly.Load(asm_name);
				}
				Type		type 	= asm.GetType(class_name);
				
				return			Activator.CreateInstance(type, new object[] {info});
			}
		}
		
		// Interrupted
		public virtual event DioEventHandler Interrupted {
			// The explicit accessors wrap a private event, which lets the base class raise it
			// directly from ThreadFunction.
			add    { m_Interrupted += value; }
			remove { m_Interrupted -= value; }
		}
		private event DioEventHandler m_Interrupted;
		
		// MakeThread
		public virtual void Start() {
			// Start is ignored while the worker is stopped or already in a cycle. Reset clears any
			// stale signal, so the next Wait only sees interrupts raised after this Start.
			if(ThreadStatus == ThreadStatus.Stop) return;
			if(ThreadStatus == ThreadStatus.DoFunction) return;
			
			WaitHandle.Reset();
			ThreadLoopCount	= 0;
			ThreadOrder		= ThreadOrder.Start;
		}
		// StopThread
		public virtual void Stop() {
			// Stop does not break a blocked wait. The worker finishes its current WaitForInterrupt
			// and then drops that result without raising the event. Exit is never downgraded, so a
			// pending Dispose still ends the worker.
			if(ThreadOrder != ThreadOrder.Exit) ThreadOrder = ThreadOrder.DoNothing;
		}
		// AbortThread
		public virtual void Abort() {
			if(ThreadOrder != ThreadOrder.Exit) ThreadOrder = ThreadOrder.DoNothing;
			try {
				// Beyond what Stop does, Abort asks a CFviDio controller to release its blocking
				// wait, but only while a cycle is running; any failure is swallowed.
				if(ThreadStatus == ThreadStatus.DoFunction && Controller is CFviDio) ((CFviDio)Controller).Abort();
			}
			catch(Exception) {}
		}
		// Wait
		public virtual DioEventArgs Wait(int timeout) {
			// Returns null on timeout; otherwise it takes the args stored by OnInterrupted and
			// clears them. Because the handle is auto-reset, one signal releases one Wait.
			// Interrupts that arrive between Wait calls overwrite EventArgs, so only the latest
			// one is seen.
			if(! WaitHandle.WaitOne(timeout)) return null;
			DioEventArgs e	= EventArgs;
			EventArgs		= null;
			return e;
		}
		// Thread : WaitForInterrupt
		protected virtual void ThreadFunction() {
			// While idle, the loop polls the order every millisecond.
			while(true) {
				// Thread Exit
				if(ThreadOrder == ThreadOrder.Exit) break;
				
				// Thread Stop
				if(ThreadOrder == ThreadOrder.DoNothing) {
					ThreadStatus	= ThreadStatus.Running;
					Thread.Sleep(1);
					continue;
				}
				
				// Thread Start
				ThreadStatus		= ThreadStatus.DoFunction;
				
				try {
					// Interrupt
					DioEventArgs e	= WaitForInterrupt(Controller);
					if(ThreadOrder == ThreadOrder.Exit) break;
					if(ThreadOrder == ThreadOrder.DoNothing) continue;
					// A null result, which happens when the controller is not a CFviDio, sends the
					// worker to idle instead of looping on it.
					if(e == null) {
						ThreadOrder	= ThreadOrder.DoNothing;
						continue;
					}
					
					// Invoke
					if(m_Interrupted != null)	m_Interrupted(this, e);
					
					// Loop Limit
					ThreadLoopCount++;
					// For example, with ThreadLoopMax 3, the third dispatch makes the count 3,
					// which is at least 3, so the worker goes idle until the next Start. A
					// negative count means the int wrapped past int.MaxValue; the next line
					// restarts it at 0.
					if(0 < ThreadLoopMax) {
						if(ThreadLoopCount >= ThreadLoopMax || ThreadLoopCount < 0) {
							ThreadOrder = ThreadOrder.DoNothing;
						}
					}
					if(ThreadLoopCount < 0)	ThreadLoopCount = 0;
				}
				catch(Exception err) {
					// A failure in the wait or in a handler is delivered as DioEventArgs carrying
					// the exception, unless the worker is stopping. The order stays Start, so the
					// worker retries, and the 1 ms sleep keeps a repeatedly failing controller
					// from spinning.
					if(ThreadOrder == ThreadOrder.Exit) break;
					if(ThreadOrder == ThreadOrder.DoNothing) continue;
					if(m_Interrupted != null)	m_Interrupted(this, new DioEventArgs(DateTime.Now, err));
						
					Thread.Sleep(1);
				}
			}
			// Once the status is Stop, later Start calls do nothing.
			ThreadStatus		= ThreadStatus.Stop;
		}
		// Thread : WaitForInterrupt
		protected virtual DioEventArgs WaitForInterrupt(object controller) {
			// The controller's return value is passed as the event data, timestamped after the
			// wait returns.
			if(controller is CFviDio) {
				// CFviDio
				uint		di	= ((CFviDio)controller).WaitForInterrupt();
				DateTime	now	= DateTime.Now;
				return	new DioEventArgs(now, di);
			}
			return		null;
		}
		// Handler : Interrupted
		protected virtual void OnInterrupted(object sender, DioEventArgs e) {
			// EventArgs must be stored before Set, because Wait reads it as soon as WaitOne
			// returns.
			EventArgs = e;
			WaitHandle.Set();
		}
		[NonSerialized] private DioEventArgs m_EventArgs;
		[ReadOnly(true)]
		[XmlIgnore]
		[Browsable(false)]
		protected virtual DioEventArgs EventArgs { 
			get { return m_EventArgs;	}
			set { m_EventArgs = value;	}
		}
		/// <summary>
		/// The handle starts unsignaled and resets itself after releasing a single waiter.
		/// </summary>
		[NonSerialized] private EventWaitHandle m_WaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
		[ReadOnly(true)]
		[XmlIgnore]
		[Browsable(false)]
		protected virtual EventWaitHandle WaitHandle { 
			get { return m_WaitHandle;	}
			set { m_WaitHandle = value;	}
		}
		
		// CreatePropertyPage
		public virtual Form CreatePropertyDialog(params object[] options) 						{ return new DioPropertyForm(this); }
		// CreateTestPage
		public virtual Form CreateTestDialog(params object[] options) 							{ return new DioTestForm32(this); }
		
		// Param Access
		public virtual object	Invoke(string key, params object[] args) {
			// Invoke, SetParam and GetParam act by reflection on the controller when there is one,
			// and otherwise on this object. Only public members are found by name; for example,
			// GetParam("Timeout") reads the controller's Timeout property. An unknown name throws
			// NotImpl.
			object	o 		= Controller != null ? Controller : this;
			MethodInfo 	mi 	= o.GetType().GetMethod(key);
			if(mi == null)	throw new CFviException(Err.NotImpl, MethodInfo.GetCurrentMethod().Name);
			return		mi.Invoke(o, args);
		}
		public virtual void		SetParam(string key, object value, params object[] index) {
			object	o 		= Controller != null ? Controller : this;
			PropertyInfo	pi 	= o.GetType().GetProperty(key);
			if(pi == null)	throw new CFviException(Err.NotImpl, MethodInfo.GetCurrentMethod().Name);
			pi.SetValue(o, value, index);
		}
		public virtual object	GetParam(string key, params object[] index) {
			object	o 		= Controller != null ? Controller : this;
			PropertyInfo	pi 	= o.GetType().GetProperty(key);
			if(pi == null)	throw new CFviException(Err.NotImpl, MethodInfo.GetCurrentMethod().Name);
			return		pi.GetValue(o, index);
		}
		
		// SendCommand
		public abstract object	SendCommand(string command);
		// DI
		[XmlIgnore]
		public abstract uint DI { get; set; }
		// DO
		[XmlIgnore]
		public abstract uint DO { get; set; }
		// DI Bits
		[XmlIgnore]	public abstract int DIBits { get; }
		// DO Bits
		[XmlIgnore]	public abstract int DOBits { get; }
	};

	// ==============
	// FVIL.IO.DioThreadFIO01
	// ==============
	class DioThreadFIO01 : DioThread, IDisposable {
		/// <summary>
		/// Handlers are subscribed before Setup starts the worker, so OnInterrupted feeds Wait from
		/// the first dispatch.
		/// </summary>
		public DioThreadFIO01() {
			CFviDioFIO01	ctrl	= new CFviDioFIO01();
			ctrl.Open(-1);
			Interrupted				+= new DioEventHandler(OnInterrupted);

			Controller				= ctrl;
			Setup();
		}
		public DioThreadFIO01(int id) {
			CFviDioFIO01	ctrl	= new CFviDioFIO01();
			ctrl.Open(id);
			Interrupted				+= new DioEventHandler(OnInterrupted);

			Controller				= ctrl;
			Setup();
		}
		public DioThreadFIO01(object controller, bool is_attach) {
			// Only a CFviDioFIO01 is accepted. The two constructors above create and own their
			// controller, because IsAttach stays false.
			if(!(controller is CFviDioFIO01)) throw new CFviException(Err.InvalidArg, GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);
			
			Interrupted				+= new DioEventHandler(OnInterrupted);

			Controller				= controller;
			IsAttach				= is_attach;
			Setup();
		}
		// Controller
		public virtual CFviDioFIO01 GetController()					{ return (CFviDioFIO01)Controller; }
		// CreatePropertyDialog
		public override Form CreatePropertyDialog(params object[] options) 						{ return new DioPropertyForm(this); }
		// CreateTestDialog
		public override Form CreateTestDialog(params object[] options) 							{ return new DioTestForm16(this); }

		// DI
		[XmlIgnore][ReadOnly(true)]
		public override uint			DI									{ get { return GetController().DI;	}		set { GetController().DI = value;	}	}
		// DO
		[XmlIgnore][ReadOnly(true)]
		public override uint			DO									{ get { return GetController().DO;	}		set { GetController().DO = value;	}	}
		// DI Bits
		[XmlIgnore][ReadOnly(true)]
		public override int				DIBits								{ get { return 16; }	}
		// DO Bits
		[XmlIgnore][ReadOnly(true)]
		public override int				DOBits								{ get { return 16; }	}
		
		// SendCommand
		public override object			SendCommand(string command)			{
			if(Controller == null) 										throw new CFviException(Err.InvalidObject, MethodInfo.GetCurrentMethod().Name);
			// Commands have the form "Key=value[,value...]": the text is split at the first '=',
			// and the value part at commas. "Timeout=500" sets the controller Timeout to 500 and
			// returns the assigned value boxed. Text without '=' fails on ss[1], and an unknown
			// key throws NotImpl.
			string[]	ss 												= command.Split(new char[] {'='}, 2);
			string	s1													= ss[0];
			string[]	ss2												= ss[1].Split(new char[] {','});

			switch(s1) {
				case "Timeout"											:	return GetController().Timeout							= int.Parse(ss2[0]);
				// Enum.Parse takes a member name or a numeric string, and the match is
				// case-sensitive.
				case "InterruptEdge"									:	return GetController().InterruptEdge					= (InterruptEdge)Enum.Parse(typeof(InterruptEdge), ss2[0]);
				
				case "DO"												:	return GetController().DO								= uint.Parse(ss2[0]);
				case "DI"												:	return GetController().DI								= uint.Parse(ss2[0]);
			}
			throw new CFviException(Err.NotImpl, MethodInfo.GetCurrentMethod().Name);
		}
	};

	// ==============
	// FVIL.IO.DioThreadII320
	// ==============
	class DioThreadII320 : DioThread, IDisposable {
		/// <summary>
		/// The II320 constructors mirror FIO01 but wrap a CFviDioII320, and DIBits and DOBits
		/// report 32 instead of 16.
		/// </summary>
		public DioThreadII320() {
			CFviDioII320	ctrl	= new CFviDioII320();
			ctrl.Open(-1);
			Interrupted				+= new DioEventHandler(OnInterrupted);

			Controller				= ctrl;
			Setup();
		}
		public DioThreadII320(int id) {
			CFviDioII320	ctrl	= new CFviDioII320();
			ctrl.Open(id);
			Interrupted				+= new DioEventHandler(OnInterrupted);

			Controller				= ctrl;
			Setup();
		}
		public DioThreadII320(object controller, bool is_attach) {
			if(!(controller is CFviDioII320)) throw new CFviException(Err.InvalidArg, GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);
			
			Interrupted				+= new DioEventHandler(OnInterrupted);

			Controller				= controller;
			IsAttach				= is_attach;
			Setup();
		}
		// Controller
		public virtual CFviDioII320 GetController()					{ return (CFviDioII320)Controller; }
		// CreatePropertyDialog
		public override Form CreatePropertyDialog(params object[] options) 						{ return new DioPropertyForm(this); }
		// CreateTestDialog
		public override Form CreateTestDialog(params object[] options) 							{ return new DioTestForm32(this); }

		// DI
		[XmlIgnore][ReadOnly(true)]
		public override uint			DI									{ get { return GetController().DI;	}		set { GetController().DI = value;	}	}
		// DO
		[XmlIgnore][ReadOnly(true)]
		public override uint			DO									{ get { return GetController().DO;	}		set { GetController().DO = value;	}	}
		// DI Bits
		[XmlIgnore][ReadOnly(true)]
		public override int				DIBits								{ get { return 32; }	}
		// DO Bits
		[XmlIgnore][ReadOnly(true)]
		public override int				DOBits								{ get { return 32; }	}
		
		// SendCommand
		public override object			SendCommand(string command)			{
			if(Controller == null) 										throw new CFviException(Err.InvalidObject, MethodInfo.GetCurrentMethod().Name);
			string[]	ss 												= command.Split(new char[] {'='}, 2);
			string	s1													= ss[0];
			string[]	ss2												= ss[1].Split(new char[] {','});

			switch(s1) {
				case "Timeout"											:	return GetController().Timeout							= int.Parse(ss2[0]);
				case "InterruptEdge"									:	return GetController().InterruptEdge					= (InterruptEdge)Enum.Parse(typeof(InterruptEdge), ss2[0]);

				case "DO"												:	return GetController().DO								= uint.Parse(ss2[0]);
				case "DI"												:	return GetController().DI								= uint.Parse(ss2[0]);

				case "InterruptCtrlInt"									:	{
					// Each of the two values is read as hex when it starts with 0x or 0X, and as
					// decimal otherwise. For "InterruptCtrlInt=0x0F,3", "0F" parses to 15 and x2
					// is 3. A single value fails on ss2[1].
					UInt32	x1											= (ss2[0].StartsWith("0x") || ss2[0].StartsWith("0X")) ? uint.Parse(ss2[0].Substring(2, ss2[0].Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier) : uint.Parse(ss2[0]);
					UInt32	x2											= (ss2[1].StartsWith("0x") || ss2[1].StartsWith("0X")) ? uint.Parse(ss2[1].Substring(2, ss2[1].Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier) : uint.Parse(ss2[1]);
					return		GetController().InterruptCtrlInt			= new CFviInterruptCtrl(x1, x2);
				}
				case "InterruptCtrlDi"									:	{
					UInt32	x1											= (ss2[0].StartsWith("0x") || ss2[0].StartsWith("0X")) ? uint.Parse(ss2[0].Substring(2, ss2[0].Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier) : uint.Parse(ss2[0]);
					UInt32	x2											= (ss2[1].StartsWith("0x") || ss2[1].StartsWith("0X")) ? uint.Parse(ss2[1].Substring(2, ss2[1].Length - 2), System.Globalization.NumberStyles.AllowHexSpecifier) : uint.Parse(ss2[1]);
					return		GetController().InterruptCtrlDi			= new CFviInterruptCtrl(x1, x2);
				}
				// The noise filter values are parsed as decimal only, with no hex prefix handling,
				// and both values are required.
				case "NoiseFilterInt"									:	return GetController().NoiseFilterInt					= new CFviNoiseFilterCtrl(uint.Parse(ss2[0]), uint.Parse(ss2[1]));
				case "NoiseFilterDi"									:	return GetController().NoiseFilterDi					= new CFviNoiseFilterCtrl(uint.Parse(ss2[0]), uint.Parse(ss2[1]));
			}
			throw new CFviException(Err.NotImpl, MethodInfo.GetCurrentMethod().Name);
		}
	};
};
