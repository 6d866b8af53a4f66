/*
 * Wraps a native digital I/O object through Body, forwarding open, close, read and write to the
 * CFviDio base and re-raising its CFviException with this class's location. Unlike the FIO01
 * wrapper, interrupts are handled locally. ReadInterrupt waits for an interrupt and unpacks the
 * 32-bit status into bits, and InterruptEdge maps to and from the Edge word of CFviInterruptCtrl
 * through InterruptCtrlInt. InterruptMode and Timeout live only in fields that _Constructor
 * initialises.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FVIL.Dio
{
  public partial class CFviDioII320 : CFviDio
  {
    /// <summary>
    /// Backing fields for InterruptMode and Timeout; their accessors keep the values here and never
    /// hand them to the base.
    /// </summary>
    private int m_InterruptMode;
    private int m_Timeout;

    private void _Constructor()
    {
      m_InterruptMode = 0;
      m_Timeout = -1;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviDioII320(IntPtr body)
      : base(body)
    {
      // If _Constructor throws, bSuccess stays false and the finally disposes the base before the
      // exception leaves the constructor.
      bool bSuccess = false;
      try
      {
        _Constructor();
        bSuccess = true;
      }
      finally
      {
        if (!bSuccess)
        {
          base.Dispose(true);
        }
      }
    }

    private unsafe FVCL.Dio.CFvDioII320* _fvcl()
    {
      return (FVCL.Dio.CFvDioII320*)Body.ToPointer();
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          _memberwiseDispose();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

    private void _memberwiseDispose()
    {
    }

    public static bool operator ==(CFviDioII320 ope1, CFviDioII320 ope2)
    {
      if (object.ReferenceEquals(ope1, null))
      {
        return object.ReferenceEquals(ope2, null);
      }

      return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviDioII320 ope1, CFviDioII320 ope2)
    {
      return !(ope1 == ope2);
    }

    public override bool Equals(object @object)
    {
      if (object.ReferenceEquals(@object, this))
      {
        return true;
      }
      else if (object.ReferenceEquals(@object, null))
      {
        return false;
      }
      else if (!this.GetType().IsInstanceOfType(@object))
      {
        return false;
      }

      try
      {
        return base.Equals(@object);
      }
      catch
      {
        return false;
      }
    }

    public override int GetHashCode()
    {
      return 0;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
      base.SaveToBody();
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
      base.LoadFromBody();
    }

    public override void Open(int id)
    {
      try
      {
        base.Open(id);
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioII320::Open");
      }
    }

    public override void Close()
    {
      try
      {
        base.Close();
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioII320::Close");
      }
    }

    public override BitArray Read()
    {
      BitArray retval;
      try
      {
        retval = base.Read();
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioII320::Read");
      }
      return retval;
    }

    public override void Write(BitArray value)
    {
      try
      {
        base.Write(value);
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioII320::Write");
      }
    }

    public override BitArray ReadInterrupt()
    {
      // WaitForInterrupt supplies the status word, and bit n of it becomes element n of the
      // 32-element result; for a status of 5, elements 0 and 2 are true and the rest false. For n
      // = 31, 1 << 31 is negative as an int, but int & uint is evaluated as long, so bit 31 is
      // still tested correctly.
      uint uiStatus = WaitForInterrupt();
      BitArray retval = new BitArray(32);
      uint ui;

      for (ui = 0; ui < 32; ui++)
      {
        retval[(int)ui] = ((1 << (int)ui) & uiStatus) != 0 ? true : false;
      }

      return retval;
    }

    [CFviDescription("P:FVIL.Dio.CFviDioII320.InterruptEdge")]
    [XmlIgnore()]
    public override InterruptEdge InterruptEdge
    {
      get
      {
        // CFviInterruptCtrl is a struct, so ctrl is a copy that the getter only reads: a nonzero
        // Edge is reported as Rise, zero as Fall.
        CFviInterruptCtrl ctrl = InterruptCtrlInt;
        return (ctrl.Edge != 0) ? InterruptEdge.Rise : InterruptEdge.Fall;
      }
      set
      {
        // Read-modify-write on a copy: any value other than Fall stores Edge 1, Fall stores 0, and
        // Enable is forced to 1. The copy must be assigned back to InterruptCtrlInt for the change
        // to take effect.
        CFviInterruptCtrl ctrl = InterruptCtrlInt;
        ctrl.Edge = (value != InterruptEdge.Fall) ? 1u : 0u;
        ctrl.Enable = 1;
        InterruptCtrlInt = ctrl;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviDioII320.InterruptMode")]
    [XmlIgnore()]
    public virtual int InterruptMode
    {
      get
      {
        return m_InterruptMode;
      }
      set
      {
        m_InterruptMode = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviDioII320.Timeout")]
    [XmlIgnore()]
    public override int Timeout
    {
      // Returns the stored field, which is -1 unless set; unlike the FIO01 wrapper, this does not
      // consult the base.
      get
      {
        return m_Timeout;
      }
      set
      {
        m_Timeout = value;
      }
    }
  }
}
