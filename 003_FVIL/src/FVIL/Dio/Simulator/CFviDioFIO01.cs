/*
 * Simulates a 32-bit digital I/O board with Win32 named kernel objects, so every instance opened
 * with the same device ID (in this or another process) shares one input word, one output word, one
 * interrupt event and one mutex. Open builds the object names from the runtime type's name and the
 * device ID, then creates or joins the event, the mutex and two 4-byte paging-file mappings. Close
 * aborts any waiter and then releases those handles. Each DI or DO access takes the mutex, opens
 * the mapping by name, copies one UInt32 in or out, and releases the mutex. The property accessors
 * and WriteBit do nothing or return 0/false while closed, whereas Abort, Close and
 * WaitForInterrupt throw.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Runtime.ConstrainedExecution;
using System.Reflection;
using braderio;

using FVIL;
using FVIL.Dio;

namespace FVIL.Dio.Simulator
{
  internal class CFviDioFIO01:FVIL.Dio.CFviDioFIO01
  {
    /// <summary>
    /// Returned unchanged by DriverVersion; it is a default-constructed instance.
    /// </summary>
    private CFviDriverVersion m_DriverVersion=new CFviDriverVersion();
    private bool m_IsOpen=false;
    private int m_DeviceID=0;
    private int m_Timeout=0;
    private InterruptEdge m_InterruptEdge=InterruptEdge.DownEdge;
    /// <summary>
    /// Set by Abort just before it signals the event and cleared at the start of each wait, so a
    /// wake caused by Abort can be told from one caused by an interrupt. It is per instance: an
    /// Abort issued by another instance sharing the same event looks like an ordinary interrupt
    /// here.
    /// </summary>
    private bool IsAbort=false;
    /// <summary>
    /// Last values copied from or to the shared words; when a mapping cannot be opened, the getters
    /// return these cached values instead.
    /// </summary>
    private UInt32 m_ShmDI=0;
    private UInt32 m_ShmDO=0;
    private string m_EventName="";
    private IntPtr m_hEvent=IntPtr.Zero;
    private string m_MutexName="";
    private IntPtr m_hMutex=IntPtr.Zero;
    private string m_MapNameDI="";
    /// <summary>
    /// Used only by MapClose: MapRead and MapWrite open their own handle by name, and this one only
    /// keeps the mapping alive between those calls.
    /// </summary>
    private IntPtr m_hMapDI=IntPtr.Zero;
    private string m_MapNameDO="";
    private IntPtr m_hMapDO=IntPtr.Zero;
    public CFviDioFIO01()
    {
    }

    /// <summary>
    /// Close reaches Abort, which throws when the instance is not open, and a finalizer must not
    /// throw, so the exception is swallowed here.
    /// </summary>
    ~CFviDioFIO01()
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
    /// Set to true only at the end of Open, after every handle exists, and back to false at the end
    /// of Close.
    /// </summary>
    public override bool IsOpen{get{return m_IsOpen;} protected set{m_IsOpen=value;}}
    public override int DeviceID{get{return m_DeviceID;}}
    public override CFviDriverVersion DriverVersion{get{return m_DriverVersion;}}
    /// <summary>
    /// Timeout is in milliseconds for WaitForInterrupt, and zero or a negative value means wait
    /// forever.
    /// </summary>
    public override int Timeout{get{return m_Timeout;} set{m_Timeout=value;}}
    public override InterruptEdge InterruptEdge{get{return m_InterruptEdge;} set{m_InterruptEdge=value;}}
    /// <summary>
    /// Reads and drives the shared event, so setting it to true from any instance with this device
    /// ID releases a pending WaitForInterrupt.
    /// </summary>
    public virtual bool InterruptStatus
    {
      get
      {
        if(!this.IsOpen) return false;
        // A zero timeout polls without blocking; because the event is manual-reset, polling does
        // not consume the signal.
        UInt32 status=Win32.WaitForSingleObject(this.m_hEvent,0);
        switch(status)
        {
          case Win32.WAIT_ABANDONED:
          case Win32.WAIT_TIMEOUT:
          case Win32.WAIT_FAILED:
            return false;
          // Any other status, normally WAIT_OBJECT_0 for a signalled event, counts as raised.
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
    /// The output word lives in the shared DO mapping, so a value set by one instance is what every
    /// other instance with the same device ID reads back.
    /// </summary>
    public override UInt32 DO
    {
      get
      {
        if(!this.IsOpen) return 0;
        // The one mutex serialises both mappings across instances and processes, and the INFINITE
        // wait blocks until it is free.
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        // If the mapping cannot be opened or viewed, m_ShmDO is left untouched and the previously
        // cached value is returned.
        this.MapRead(this.m_MapNameDO,ref this.m_ShmDO);
        Win32.ReleaseMutex(this.m_hMutex);
        return this.m_ShmDO;
      }
      set
      {
        if(!this.IsOpen) return;
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        this.m_ShmDO=value;
        this.MapWrite(this.m_MapNameDO,this.m_ShmDO);
        Win32.ReleaseMutex(this.m_hMutex);
      }
    }
    /// <summary>
    /// The input word also has a setter, so another caller can write simulated inputs that Read and
    /// WaitForInterrupt then return.
    /// </summary>
    public override UInt32 DI
    {
      get
      {
        if(!this.IsOpen) return 0;
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        this.MapRead(this.m_MapNameDI,ref this.m_ShmDI);
        Win32.ReleaseMutex(this.m_hMutex);
        return this.m_ShmDI;
      }
      set
      {
        if(!this.IsOpen) return;
        Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
        this.m_ShmDI=value;
        this.MapWrite(this.m_MapNameDI,this.m_ShmDI);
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
      // A constant hash is consistent with the identity equality above, although it puts all
      // instances in one bucket.
      return 0;
    }
    /// <summary>
    /// SaveToBody and LoadFromBody are empty here, so saving and loading do nothing for the
    /// simulator.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
    }
    public override void Open()
    {
      // The parameterless overload always opens device 0.
      this.Open(0);
    }
    public override void Open(int id)
    {
      // A second Open without Close throws, and the handles already held stay in use.
      if(this.IsOpen) throw new CFviException((int)CFviLibrary.error.library_is_already_open,MethodBase.GetCurrentMethod().Name);
      // Negative IDs are clamped, so Open(-5) shares state with Open(0).
      this.m_DeviceID=(id<0)?0:id;
      // For device 3 the names become "CFviDioFIO01.Event3", "CFviDioFIO01.Mutex3",
      // "CFviDioFIO01.MapDI3" and "CFviDioFIO01.MapDO3". The helpers below read these fields, so
      // the names must be set first.
      this.m_EventName=String.Format("{0}.Event{1}",this.GetType().Name,this.DeviceID);
      this.m_MutexName=String.Format("{0}.Mutex{1}",this.GetType().Name,this.DeviceID);
      this.m_MapNameDI=String.Format("{0}.MapDI{1}",this.GetType().Name,this.DeviceID);
      this.m_MapNameDO=String.Format("{0}.MapDO{1}",this.GetType().Name,this.DeviceID);
      this.EventOpen();
      this.MutexOpen();
      this.MapOpen();
      // IsOpen becomes true only after all three objects are opened.
      this.IsOpen=true;
    }
    public override void Close()
    {
      // Abort runs first, so a thread blocked in WaitForInterrupt is woken with ABORT before the
      // event handle is closed.
      this.Abort();
      this.EventClose();
      this.MutexClose();
      this.MapClose();
      this.IsOpen=false;
    }
    public override BitArray Read()
    {
      // DI is read once, so all 32 bits come from the same snapshot.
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
      UInt32 data=0;
      // Starting from 0, only indices below bits.Count are applied, so the outputs above the array
      // length are written as 0 rather than kept.
      for(int i=0;i<bits.Count;i++)
      {
        data=FVIL.Math.SetBit(data,i,bits[i]);
      }
      this.DO=data;
    }
    /// <summary>
    /// This is a read-modify-write of one output bit under a single mutex hold, so another instance
    /// cannot change the word between the read and the write. Write, by contrast, replaces the
    /// whole word.
    /// </summary>
    public override void WriteBit(UInt32 bit,bool data)
    {
      if(!this.IsOpen) return;
      Win32.WaitForSingleObject(this.m_hMutex,Win32.INFINITE);
      this.MapRead(this.m_MapNameDO,ref this.m_ShmDO);
      this.m_ShmDO=FVIL.Math.SetBit(this.m_ShmDO,(int)bit,data);
      this.MapWrite(this.m_MapNameDO,this.m_ShmDO);
      Win32.ReleaseMutex(this.m_hMutex);
    }
    public override BitArray GetWrite()
    {
      // The word may include bits set by other instances sharing the mapping.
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
      // The event is signalled only if it is not already set. If it is, a waiter is already being
      // released as a normal interrupt and IsAbort stays false.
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
        // Clearing IsAbort and resetting the event first discards any earlier signal, so only a
        // set made during this wait releases it.
        this.IsAbort=false;
        Win32.ResetEvent(this.m_hEvent);
        // For example, Timeout 500 waits up to 500 ms, while 0 or -1 waits without limit.
        UInt32 timeOut=(this.m_Timeout<=0)?Win32.INFINITE:(UInt32)this.m_Timeout;
        UInt32 status=Win32.WaitForSingleObject(this.m_hEvent,timeOut);
        switch(status)
        {
          case Win32.WAIT_TIMEOUT:
            throw new CFviException(FVIL.ErrorCode.TIMEOUT,MethodBase.GetCurrentMethod().Name);
          case Win32.WAIT_FAILED:
          case Win32.WAIT_ABANDONED:
            throw new CFviException(FVIL.Dio.ErrorCode.FAILED_TO_ACCESS,MethodBase.GetCurrentMethod().Name);
        }
        // The abort check follows the status switch, so a wake caused by Abort throws ABORT
        // instead of returning data.
        if(this.IsAbort==true) throw new CFviException(FVIL.Dio.ErrorCode.ABORT,MethodBase.GetCurrentMethod().Name);
        // On a real interrupt, the result is the input word read after waking.
        return this.DI;
      }
      finally
      {
        // Resetting the manual-reset event on every exit, including timeouts and exceptions,
        // leaves InterruptStatus false afterwards.
        Win32.ResetEvent(this.m_hEvent);
      }
    }
    private void EventOpen()
    {
      SECURITY_ATTRIBUTES sa=new SECURITY_ATTRIBUTES();
      Win32.SecurityAttrCreate(ref sa);
      // The event is manual-reset and starts clear. If this name already exists, CreateEvent
      // returns a handle to that same event, which is how instances share it.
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
      // The mutex is not initially owned, and an existing mutex with the same name is joined
      // rather than recreated.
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
      // INVALID_HANDLE_VALUE backs the mapping with the paging file. The size is one UInt32, and a
      // newly created mapping starts zeroed, so DI and DO begin at 0.
      this.m_hMapDI=Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE,ref sa,Win32.PAGE_READWRITE,0,this.GetMapSizeDI(),this.m_MapNameDI);
      Win32.SecurityAttrDestroy(ref sa);
      // Every open instance keeps its handle, so the mapping lives until the last one closes.
      Win32.SecurityAttrCreate(ref sa);
      this.m_hMapDO=Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE,ref sa,Win32.PAGE_READWRITE,0,this.GetMapSizeDO(),this.m_MapNameDO);
      Win32.SecurityAttrDestroy(ref sa);
    }
    /// <summary>
    /// CloseHandle on a zero handle just fails, so closing maps that failed to be created is harmless.
    /// </summary>
    private void MapClose()
    {
      Win32.CloseHandle(this.m_hMapDI);
      this.m_hMapDI=IntPtr.Zero;
      Win32.CloseHandle(this.m_hMapDO);
      this.m_hMapDO=IntPtr.Zero;
    }
    /// <summary>
    /// Opens the mapping by name on each call and copies element 0 through UINT_PTR into buf, then
    /// unmaps and closes it. buf is untouched if the open or the view fails, and callers hold the
    /// mutex around this.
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
      // Each handle is released only if it was obtained, so a partial failure still cleans up.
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
    /// Four bytes, one UInt32, holding the 32 I/O bits.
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
