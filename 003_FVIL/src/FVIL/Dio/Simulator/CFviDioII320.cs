/*
 * Simulates a 32-bit digital I/O board through Win32 named objects shared by every instance opened
 * with the same device ID: a manual-reset interrupt event, a mutex, and two 4-byte paging-file
 * mappings holding the input and output words. Open derives the names from the runtime type's name
 * and the ID and creates or joins those objects, and Close aborts any waiter before closing them.
 * DI and DO lock the mutex and copy one UInt32 to or from a mapping. WaitForInterrupt and
 * WaitEvent reset the event and block until it is set, the timeout passes or Abort fires.
 * WaitForInterrupt reports the last two cases by throwing, and WaitEvent reports them with a
 * status code.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using braderio;

using FVIL;
using FVIL.Dio;

namespace FVIL.Dio.Simulator
{
  internal class CFviDioII320:FVIL.Dio.CFviDioII320
  {
    private CFviDriverVersion m_DriverVersion=new CFviDriverVersion();
    private bool m_IsOpen=false;
    private int m_DeviceID=0;
    private int m_Timeout=0;
    /// <summary>
    /// Without an initializer, this stays at the enum's default value until set.
    /// </summary>
    private InterruptEdge m_InterruptEdge;
    private int m_InterruptMode=0;
    private CFviInterruptCtrl m_InterruptCtrlInt;
    private CFviInterruptCtrl m_InterruptCtrlDi;
    private CFviNoiseFilterCtrl m_NoiseFilterInt;
    private CFviNoiseFilterCtrl m_NoiseFilterDi;
    /// <summary>
    /// Set only by Abort and cleared at the start of each wait; both wait methods check it after
    /// waking to tell an abort from an interrupt. Because it is per instance, an Abort from another
    /// instance on the same event is seen here as an interrupt.
    /// </summary>
    private bool IsAbort=false;
    /// <summary>
    /// Cached copies of the shared words; they keep their last value when a mapping cannot be
    /// opened.
    /// </summary>
    private UInt32 m_ShmDI=0;
    private UInt32 m_ShmDO=0;
    private string m_EventName="";
    private IntPtr m_hEvent=IntPtr.Zero;
    private string m_MutexName="";
    private IntPtr m_hMutex=IntPtr.Zero;
    private string m_MapNameDI="";
    /// <summary>
    /// The DI and DO mapping handles are only closed, never used for I/O. Holding them keeps the
    /// named mappings in existence between the per-call opens in MapRead and MapWrite.
    /// </summary>
    private IntPtr m_hMapDI=IntPtr.Zero;
    private string m_MapNameDO="";
    private IntPtr m_hMapDO=IntPtr.Zero;
    public CFviDioII320()
    {
    }

    /// <summary>
    /// Close throws through Abort if the instance was never opened or is already closed, so the
    /// finalizer swallows any exception.
    /// </summary>
    ~CFviDioII320()
    {
      try
      {
        this.Close();
      }
      catch(Exception)
      {
      }
    }

    // override property
    public override bool IsSimulator{get{return true;}}
    /// <summary>
    /// Becomes true only after every handle is open, and false after Close releases them.
    /// </summary>
    public override bool IsOpen{get{return m_IsOpen;} protected set{m_IsOpen=value;}}
    public override int DeviceID{get{return m_DeviceID;}}
    public override CFviDriverVersion DriverVersion{get{return m_DriverVersion;}}
    /// <summary>
    /// Wait limit in milliseconds; a value of zero or less means no limit.
    /// </summary>
    public override int Timeout{get{return m_Timeout;} set{m_Timeout=value;}}
    public override InterruptEdge InterruptEdge{get{return m_InterruptEdge;} set{m_InterruptEdge=value;}}
    public override int InterruptMode{get{return m_InterruptMode;} set{m_InterruptMode=value;}}
    public override CFviInterruptCtrl InterruptCtrlInt{get{return m_InterruptCtrlInt;} set{m_InterruptCtrlInt=value;}}
    public override CFviInterruptCtrl InterruptCtrlDi{get{return m_InterruptCtrlDi;} set{m_InterruptCtrlDi=value;}}
    public override CFviNoiseFilterCtrl NoiseFilterInt{get{return m_NoiseFilterInt;} set{m_NoiseFilterInt=value;}}
    public override CFviNoiseFilterCtrl NoiseFilterDi{get{return m_NoiseFilterDi;} set{m_NoiseFilterDi=value;}}
    /// <summary>
    /// Setting this to true from any instance with the same device ID simulates an interrupt, and
    /// reading it polls the shared event without clearing it.
    /// </summary>
    public virtual bool InterruptStatus
    {
      get
      {
        if(!this.IsOpen) return false;
        // Waiting with a zero timeout only tests the state; the manual-reset event keeps its
        // signal.
        UInt32 status=Win32.WaitForSingleObject(this.m_hEvent,0);
        switch(status)
        {
          case Win32.WAIT_ABANDONED:
          case Win32.WAIT_TIMEOUT:
          case Win32.WAIT_FAILED:
            return false;
          default:
            return true;
        }
      }
      set
      {
        if(!this.IsOpen) return;
        if(value==true)
        {
          Win32.SetEvent(this.m_hEvent);
        }
        else
        {
          Win32.ResetEvent(this.m_hEvent);
        }
      }
    }
    /// <summary>
    /// Because the output word is shared through the DO mapping, every instance with this device ID
    /// sees the same value.
    /// </summary>
    public override UInt32 DO
    {
      get
      {
        if(!this.IsOpen) return 0;
        // The mutex guards both mappings for all sharers, and this call blocks without limit until
        // the mutex is free.
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        MapRead(this.m_MapNameDO,ref this.m_ShmDO);
        Win32.ReleaseMutex(this.m_hMutex);
        return this.m_ShmDO;
      }
      set
      {
        if(!this.IsOpen) return;
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        this.m_ShmDO=value;
        MapWrite(this.m_MapNameDO,this.m_ShmDO);
        Win32.ReleaseMutex(this.m_hMutex);
      }
    }
    /// <summary>
    /// The setter lets a caller inject input values, which Read, WaitForInterrupt and WaitEvent
    /// then report.
    /// </summary>
    public override uint DI
    {
      get
      {
        if(!this.IsOpen) return 0;
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        MapRead(this.m_MapNameDI,ref this.m_ShmDI);
        Win32.ReleaseMutex(this.m_hMutex);
        return this.m_ShmDI;
      }
      set
      {
        if(!this.IsOpen) return;
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        this.m_ShmDI=value;
        MapWrite(this.m_MapNameDI,this.m_ShmDI);
        Win32.ReleaseMutex(this.m_hMutex);
      }
    }

    // override method
    public override bool Equals(object src)
    {
      return object.ReferenceEquals(this,src);
    }
    public override int GetHashCode()
    {
      // The hash is constant, which agrees with reference equality.
      return 0;
    }
    /// <summary>
    /// Both persistence hooks are empty, so saving and loading leave this simulator unchanged.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
    }
    public override void Open(int id)
    {
      // Open throws if the instance is already open, leaving the current handles in place.
      if(this.IsOpen) throw new CFviException((int)CFviLibrary.error.library_is_already_open,MethodBase.GetCurrentMethod().Name);
      // A negative ID maps to device 0.
      this.m_DeviceID=(id<0)?0:id;
      // Device 1, for example, yields "CFviDioII320.Event1" and "CFviDioII320.MapDO1". These
      // fields must be set before the open helpers run, since they read them.
      this.m_EventName=String.Format("{0}.Event{1}",this.GetType().Name,this.DeviceID);
      this.m_MutexName=String.Format("{0}.Mutex{1}",this.GetType().Name,this.DeviceID);
      this.m_MapNameDI=String.Format("{0}.MapDI{1}",this.GetType().Name,this.DeviceID);
      this.m_MapNameDO=String.Format("{0}.MapDO{1}",this.GetType().Name,this.DeviceID);
      this.EventOpen();
      this.MutexOpen();
      this.MapOpen();
      // Set last, so the accessors stay inert until all three objects are open.
      this.IsOpen=true;
    }
    public override void Close()
    {
      // Abort wakes any blocked waiter before the event handle is closed, and it throws if the
      // instance is not open.
      this.Abort();
      this.EventClose();
      this.MutexClose();
      this.MapClose();
      this.IsOpen=false;
    }
    public override BitArray Read()
    {
      // A single DI read gives a consistent 32-bit snapshot.
      UInt32 data=this.DI;
      BitArray result=new BitArray(32);
      for(int i=0;i<result.Count;i++)
      {
        result[i]=FVIL.Math.GetBit(data,i);
      }
      return result;
    }
    public override bool ReadBit(UInt32 bit)
    {
      return FVIL.Math.GetBit(this.DI,(int)bit);
    }
    public override void Write(BitArray bits)
    {
      // Only indices below bits.Count are applied to a zeroed word, so a short array clears the
      // higher outputs.
      UInt32 data=0;
      for(int i=0;i<bits.Count;i++)
      {
        data=FVIL.Math.SetBit(data,i,bits[i]);
      }
      this.DO=data;
    }
    /// <summary>
    /// The read, bit change and write happen inside one mutex hold, so a concurrent writer cannot
    /// overwrite the change. Write instead replaces the entire output word.
    /// </summary>
    public override void WriteBit(UInt32 bit,bool data)
    {
      if(!this.IsOpen) return;
      Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
      MapRead(this.m_MapNameDO,ref this.m_ShmDO);
      this.m_ShmDO=FVIL.Math.SetBit(this.m_ShmDO,(int)bit,data);
      this.MapWrite(this.m_MapNameDO,this.m_ShmDO);
      Win32.ReleaseMutex(this.m_hMutex);
    }
    public override BitArray GetWrite()
    {
      UInt32 data=this.DO;
      BitArray result=new BitArray(32);
      for(int i=0;i<result.Count;i++)
      {
        result[i]=FVIL.Math.GetBit(data,i);
      }
      return result;
    }
    public override bool GetWriteBit(UInt32 bit)
    {
      return FVIL.Math.GetBit(this.DO,(int)bit);
    }
    public override void Abort()
    {
      if(!this.IsOpen) throw new CFviException((int)CFviLibrary.error.library_is_already_close,MethodBase.GetCurrentMethod().Name);
      // An event that is already set is left alone and IsAbort is not raised, so the waiter sees a
      // normal interrupt.
      if(this.InterruptStatus!=true)
      {
        this.IsAbort=true;
        Win32.SetEvent(this.m_hEvent);
      }
    }
    public override BitArray ReadInterrupt()
    {
      UInt32 data=this.WaitForInterrupt();
      BitArray result=new BitArray(32);
      for(int i=0;i<result.Count;i++)
      {
        result[i]=FVIL.Math.GetBit(data,i);
      }
      return result;
    }
    public override UInt32 WaitForInterrupt()
    {
      if(!this.IsOpen) throw new CFviException((int)CFviLibrary.error.library_is_already_close,MethodBase.GetCurrentMethod().Name);
      try
      {
        // Resetting first drops any signal raised before this call, so only a signal set during
        // the wait counts.
        this.IsAbort=false;
        Win32.ResetEvent(this.m_hEvent);
        // A Timeout of 300 waits at most 300 ms; 0 or below waits indefinitely.
        UInt32 timeOut=(this.m_Timeout<=0)?Win32.INFINITE:(UInt32)this.m_Timeout;
        UInt32 status=Win32.WaitForSingleObject(this.m_hEvent,timeOut);
        switch(status)
        {
          // A timeout throws TIMEOUT, and a failed or abandoned wait throws FAILED_TO_ACCESS.
          case Win32.WAIT_TIMEOUT:
            throw new CFviException(FVIL.ErrorCode.TIMEOUT,MethodBase.GetCurrentMethod().Name);
          case Win32.WAIT_FAILED:
          case Win32.WAIT_ABANDONED:
            throw new CFviException(FVIL.Dio.ErrorCode.FAILED_TO_ACCESS,MethodBase.GetCurrentMethod().Name);
        }
        // This is checked after the status switch, so an abort throws ABORT instead of returning
        // the input word.
        if(this.IsAbort==true) throw new CFviException(FVIL.Dio.ErrorCode.ABORT,MethodBase.GetCurrentMethod().Name);
        return this.DI;
      }
      finally
      {
        // The finally clears the event on every exit, so InterruptStatus reads false afterwards.
        Win32.ResetEvent(this.m_hEvent);
      }
    }
    /// <summary>
    /// Like WaitForInterrupt, but timeout and abort are reported through result.Status instead of
    /// exceptions: 1 for an interrupt, 256 for a timeout, 512 for an abort. DI always holds the
    /// input word read after the wait, and DiIntStatus is always 0. Only a failed or abandoned wait
    /// still throws.
    /// </summary>
    public override CFviWaitEventInfo WaitEvent(CFviWaitEventParam param)
    {
      if(!this.IsOpen) throw new CFviException((int)CFviLibrary.error.library_is_already_close,MethodBase.GetCurrentMethod().Name);
      CFviWaitEventInfo result=new CFviWaitEventInfo();
      try
      {
        this.IsAbort=false;
        Win32.ResetEvent(this.m_hEvent);
        // For example, Timeout 200 returns Status 256 after 200 ms with no signal, while Timeout 0
        // waits without limit.
        UInt32 timeOut=(this.m_Timeout<=0)?Win32.INFINITE:(UInt32)this.m_Timeout;
        UInt32 status=Win32.WaitForSingleObject(this.m_hEvent,timeOut);
        switch(status)
        {
          case Win32.WAIT_TIMEOUT:
            result.DI=this.DI;
            result.DiIntStatus=0;
            result.Status=256;
            return result;
          case Win32.WAIT_FAILED:
          case Win32.WAIT_ABANDONED:
            throw new CFviException(FVIL.Dio.ErrorCode.FAILED_TO_ACCESS,MethodBase.GetCurrentMethod().Name);
        }
        // Checked after the switch, so a wake caused by Abort reports 512 rather than 1.
        if(this.IsAbort==true)
        {
          result.DI=this.DI;
          result.DiIntStatus=0;
          result.Status=512;
          return result;
        }
        result.DI=this.DI;
        result.DiIntStatus=0;
        result.Status=1;
        return result;
      }
      finally
      {
        // Runs on every return path, including the early timeout and abort returns, so the event
        // is left clear.
        Win32.ResetEvent(this.m_hEvent);
      }
    }
    private void EventOpen()
    {
      SECURITY_ATTRIBUTES sa=new SECURITY_ATTRIBUTES();
      Win32.SecurityAttrCreate(ref sa);
      // The event is manual-reset and starts clear. If the name already exists, CreateEvent hands
      // back the existing event, so instances share one signal.
      this.m_hEvent=Win32.CreateEvent(ref sa,true,false,this.GetEventName());
      Win32.SecurityAttrDestroy(ref sa);
      if(this.m_hEvent==IntPtr.Zero) this.m_hEvent=Win32.OpenEvent(0x1F0003,false,this.GetEventName());
    }
    private void EventClose()
    {
      Win32.CloseHandle(this.m_hEvent);
      this.m_hEvent=IntPtr.Zero;
    }
    private string GetEventName()
    {
      return this.m_EventName;
    }
    private void MutexOpen()
    {
      SECURITY_ATTRIBUTES sa=new SECURITY_ATTRIBUTES();
      Win32.SecurityAttrCreate(ref sa);
      // Created without initial ownership; a mutex with the same name that already exists is
      // joined.
      this.m_hMutex=Win32.CreateMutex(ref sa,false,this.GetMutexName());
      Win32.SecurityAttrDestroy(ref sa);
      if(this.m_hMutex==IntPtr.Zero) this.m_hMutex=Win32.OpenEvent(0x1F0003,false,this.GetMutexName());
    }
    private void MutexClose()
    {
      Win32.CloseHandle(this.m_hMutex);
      this.m_hMutex=IntPtr.Zero;
    }
    private string GetMutexName()
    {
      return this.m_MutexName;
    }
    private void MapOpen()
    {
      SECURITY_ATTRIBUTES sa=new SECURITY_ATTRIBUTES();
      Win32.SecurityAttrCreate(ref sa);
      // The mapping is backed by the paging file and sized for one UInt32. A fresh mapping starts
      // zeroed, so both words begin at 0.
      this.m_hMapDI=Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE,ref sa,Win32.PAGE_READWRITE,0,this.GetMapSizeDI(),this.m_MapNameDI);
      Win32.SecurityAttrDestroy(ref sa);
      // Every open instance keeps its handle, so the mapping lives until the last one closes.
      Win32.SecurityAttrCreate(ref sa);
      this.m_hMapDO=Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE,ref sa,Win32.PAGE_READWRITE,0,this.GetMapSizeDO(),this.m_MapNameDO);
      Win32.SecurityAttrDestroy(ref sa);
    }
    private void MapClose()
    {
      // Both handles are closed and zeroed whether or not creation succeeded.
      Win32.CloseHandle(this.m_hMapDI);
      this.m_hMapDI=IntPtr.Zero;
      Win32.CloseHandle(this.m_hMapDO);
      this.m_hMapDO=IntPtr.Zero;
    }
    /// <summary>
    /// Each call opens the mapping by name and reads element 0 through UINT_PTR into buf, then
    /// unmaps the view and closes the handle. If any step fails, buf keeps its previous value.
    /// Callers hold the mutex.
    /// </summary>
    private void MapRead(string name,ref UInt32 buf)
    {
      IntPtr hFileMapping=IntPtr.Zero;
      IntPtr hFileView=IntPtr.Zero;
      hFileMapping=Win32.OpenFileMapping(0xF001F,false,name);
      if(hFileMapping!=IntPtr.Zero)
      {
        hFileView=Win32.MapViewOfFile(hFileMapping,0xF001F,0,0,0);
        if(hFileView!=IntPtr.Zero)
        {
          UINT_PTR ptr=new UINT_PTR(hFileView);
          buf=ptr[0];
        }
      }
      // Only the handles actually obtained are released, so a failure partway still cleans up.
      if(hFileView!=IntPtr.Zero) Win32.UnmapViewOfFile(hFileView);
      if(hFileMapping!=IntPtr.Zero) Win32.CloseHandle(hFileMapping);
    }
    private void MapWrite(string name,UInt32 buf)
    {
      IntPtr hFileMapping=IntPtr.Zero;
      IntPtr hFileView=IntPtr.Zero;
      hFileMapping=Win32.OpenFileMapping(0xF001F,false,name);
      if(hFileMapping!=IntPtr.Zero)
      {
        hFileView=Win32.MapViewOfFile(hFileMapping,0xF001F,0,0,0);
        if(hFileView!=IntPtr.Zero)
        {
          UINT_PTR ptr=new UINT_PTR(hFileView);
          ptr[0]=buf;
        }
      }
      if(hFileView!=IntPtr.Zero) Win32.UnmapViewOfFile(hFileView);
      if(hFileMapping!=IntPtr.Zero) Win32.CloseHandle(hFileMapping);
    }
    /// <summary>
    /// One UInt32 of 4 bytes holds all 32 input or output bits.
    /// </summary>
    private UInt32 GetMapSizeDI()
    {
      return sizeof(UInt32);
    }
    private UInt32 GetMapSizeDO()
    {
      return sizeof(UInt32);
    }
  }
}
