/*
 * Wraps a native digital I/O object held through the Body pointer and forwards open, close, read,
 * write, interrupt read, interrupt edge and timeout to the CFviDio base. Each forwarded member
 * re-raises a CFviException with the same error code and a location string naming this class's
 * member. Disposal runs member cleanup before the base release, and equality defers to the base
 * after reference, null and runtime-type checks. Alongside the class sit four value types,
 * CFviInterruptCtrl, CFviNoiseFilterCtrl, CFviWaitEventInfo and CFviWaitEventParam, each holding
 * unsigned words behind plain properties. CFviDioII320 reads and writes CFviInterruptCtrl through
 * its InterruptCtrlInt property to implement its interrupt edge.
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
  public partial class CFviDioFIO01 : CFviDio
  {
    /// <summary>
    /// Passes the native pointer straight to the base constructor; there are no fields of its own
    /// to set, so unlike the II320 wrapper there is no rollback path.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviDioFIO01(IntPtr body)
      : base(body)
    {
    }

    /// <summary>
    /// Reinterprets Body as a pointer to the native FIO01 class; the cast performs no check, so the
    /// result is meaningful only while Body points at that native type.
    /// </summary>
    private unsafe FVCL.Dio.CFvDioFIO01* _fvcl()
    {
      return (FVCL.Dio.CFvDioFIO01*)Body.ToPointer();
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      // On explicit disposal, member cleanup runs first and the base release sits in finally, so
      // the base is still disposed if member cleanup throws; the finalizer path skips member
      // cleanup entirely.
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

    /// <summary>
    /// Holds no managed members to release, so it does nothing; it is the hook Dispose calls before
    /// the base release.
    /// </summary>
    private void _memberwiseDispose()
    {
    }

    /// <summary>
    /// A null left operand is settled by reference comparison so that Equals is never called on
    /// null: null == null gives true, null == x gives false; otherwise the left operand's Equals
    /// decides.
    /// </summary>
    public static bool operator ==(CFviDioFIO01 ope1, CFviDioFIO01 ope2)
    {
      if (object.ReferenceEquals(ope1, null))
      {
        return object.ReferenceEquals(ope2, null);
      }

      return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviDioFIO01 ope1, CFviDioFIO01 ope2)
    {
      return !(ope1 == ope2);
    }

    /// <summary>
    /// True for the same reference; otherwise the argument must be non-null and an instance of this
    /// object's runtime type or a type derived from it before the base comparison runs, and any
    /// exception from that comparison becomes false instead of propagating.
    /// </summary>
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

    /// <summary>
    /// Returns the same value for every instance, so any two objects that Equals treats as equal
    /// also share a hash code, whatever the base comparison looks at.
    /// </summary>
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

    /// <summary>
    /// A CFviException from the base is replaced by a new one with the same error code and this
    /// method as its location; the original exception is not attached, and exceptions of other
    /// types pass through untouched. The members below follow the same pattern.
    /// </summary>
    public override void Open(int id)
    {
      try
      {
        base.Open(id);
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioFIO01::Open");
      }
    }

    /// <summary>
    /// Passes -1 as the id to the base Open; errors carry the same location string as Open(int).
    /// </summary>
    public virtual void Open()
    {
      try
      {
        base.Open(-1);
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioFIO01::Open");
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
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioFIO01::Close");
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
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioFIO01::Read");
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
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioFIO01::Write");
      }
    }

    public override BitArray ReadInterrupt()
    {
      BitArray retval;
      try
      {
        retval = base.ReadInterrupt();
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode, "FVIL::Dio::CFviDioFIO01::ReadInterrupt");
      }
      return retval;
    }

    /// <summary>
    /// Both accessors forward to the base and tag re-raised errors with ::get or ::set, so the
    /// caller can tell which direction failed; XmlIgnore keeps the value out of XML serialization.
    /// </summary>
    [CFviDescription("P:FVIL.Dio.CFviDioFIO01.InterruptEdge")]
    [XmlIgnore()]
    public override InterruptEdge InterruptEdge
    {
      get
      {
        try
        {
          return base.InterruptEdge;
        }
        catch (FVIL.CFviException igore)
        {
          throw new FVIL.CFviException(igore.ErrorCode,
            "FVIL::Dio::CFviDioFIO01::InterruptEdge::get");
        }
      }
      set
      {
        try
        {
          base.InterruptEdge = value;
        }
        catch (FVIL.CFviException igore)
        {
          throw new FVIL.CFviException(igore.ErrorCode,
            "FVIL::Dio::CFviDioFIO01::InterruptEdge::set");
        }
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviDioFIO01.Timeout")]
    [XmlIgnore()]
    public override int Timeout
    {
      get
      {
        try
        {
          return base.Timeout;
        }
        catch (FVIL.CFviException igore)
        {
          throw new FVIL.CFviException(igore.ErrorCode,
            "FVIL::Dio::CFviDioFIO01::Timeout::get");
        }
      }
      set
      {
        try
        {
          base.Timeout = value;
        }
        catch (FVIL.CFviException igore)
        {
          throw new FVIL.CFviException(igore.ErrorCode,
            "FVIL::Dio::CFviDioFIO01::Timeout::set");
        }
      }
    }
  }

  public partial struct CFviInterruptCtrl
  {
    /// <summary>
    /// Kept as raw unsigned words; CFviDioII320 treats any nonzero Edge as rising and sets Enable
    /// to 1 whenever its edge is assigned.
    /// </summary>
    private uint m_Edge;
    private uint m_Enable;

    public CFviInterruptCtrl(uint edge, uint enable)
    {
      m_Edge = edge;
      m_Enable = enable;
    }

    /// <summary>
    /// Returns the negation of op_Equality on the same two arguments, which are typed as ValueType,
    /// so they arrive boxed.
    /// </summary>
    [SpecialName()]
    public static bool op_Inequality(ValueType ope1, ValueType ope2)
    {
      return !op_Equality(ope1, ope2);
    }

    /// <summary>
    /// Constant for every value, so values that compare equal always hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      return 0;
    }

    [CFviDescription("P:FVIL.Dio.CFviInterruptCtrl.Edge")]
    public uint Edge
    {
      get
      {
        return m_Edge;
      }
      set
      {
        m_Edge = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviInterruptCtrl.Enable")]
    public uint Enable
    {
      get
      {
        return m_Enable;
      }
      set
      {
        m_Enable = value;
      }
    }
  }

  public partial struct CFviNoiseFilterCtrl
  {
    private uint m_Width;
    private uint m_Scale;

    public CFviNoiseFilterCtrl(uint width, uint scale)
    {
      m_Width = width;
      m_Scale = scale;
    }

    [SpecialName()]
    public static bool op_Inequality(ValueType ope1, ValueType ope2)
    {
      return !op_Equality(ope1, ope2);
    }

    public override int GetHashCode()
    {
      return 0;
    }

    [CFviDescription("P:FVIL.Dio.CFviNoiseFilterCtrl.Width")]
    public uint Width
    {
      get
      {
        return m_Width;
      }
      set
      {
        m_Width = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviNoiseFilterCtrl.Scale")]
    public uint Scale
    {
      get
      {
        return m_Scale;
      }
      set
      {
        m_Scale = value;
      }
    }
  }

  public partial struct CFviWaitEventInfo
  {
    private uint m_Status;
    private uint m_DiIntStatus;
    private uint m_DI;

    public CFviWaitEventInfo(uint status,uint diint_status,uint di)
    {
      m_Status = status;
      m_DiIntStatus = diint_status;
      m_DI = di;
    }

    [SpecialName()]
    public static bool op_Inequality(ValueType ope1, ValueType ope2)
    {
      return !op_Equality(ope1, ope2);
    }

    public override int GetHashCode()
    {
      return 0;
    }

    [CFviDescription("P:FVIL.Dio.CFviWaitEventInfo.Status")]
    public uint Status
    {
      get
      {
        return m_Status;
      }
      set
      {
        m_Status = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviWaitEventInfo.DiIntStatus")]
    public uint DiIntStatus
    {
      get
      {
        return m_DiIntStatus;
      }
      set
      {
        m_DiIntStatus = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviWaitEventInfo.DI")]
    public uint DI
    {
      get
      {
        return m_DI;
      }
      set
      {
        m_DI = value;
      }
    }
  }

  public partial struct CFviWaitEventParam
  {
    /// <summary>
    /// The constructor's second argument, named int_status, is stored in m_IntEnable and is
    /// therefore read back through IntEnable.
    /// </summary>
    private uint m_Timeout;
    private uint m_IntEnable;
    private uint m_DiIntEnable;
    private uint m_DiIntMode;

    public CFviWaitEventParam(uint timeout, uint int_status, uint diint_enable, uint diint_mode)
    {
      m_Timeout = timeout;
      m_IntEnable = int_status;
      m_DiIntEnable = diint_enable;
      m_DiIntMode = diint_mode;
    }

    [SpecialName()]
    public static bool op_Inequality(ValueType ope1, ValueType ope2)
    {
      return !op_Equality(ope1, ope2);
    }

    public override int GetHashCode()
    {
      return 0;
    }

    [CFviDescription("P:FVIL.Dio.CFviWaitEventParam.Timeout")]
    public uint Timeout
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

    [CFviDescription("P:FVIL.Dio.CFviWaitEventParam.IntEnable")]
    public uint IntEnable
    {
      get
      {
        return m_IntEnable;
      }
      set
      {
        m_IntEnable = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviWaitEventParam.DiIntEnable")]
    public uint DiIntEnable
    {
      get
      {
        return m_DiIntEnable;
      }
      set
      {
        m_DiIntEnable = value;
      }
    }

    [CFviDescription("P:FVIL.Dio.CFviWaitEventParam.DiIntMode")]
    public uint DiIntMode
    {
      get
      {
        return m_DiIntMode;
      }
      set
      {
        m_DiIntMode = value;
      }
    }
  }
}
