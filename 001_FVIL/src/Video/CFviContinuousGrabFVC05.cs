/*
 * Wraps a native continuous-grab object through Body and holds four managed image lists, two gray
 * and two binary, exposed through plain properties with no checks. Whether memory is locked is
 * judged from m_handle, which the constructor sets to 0, so a new object reports unlocked.
 * GrabWait and GrabStatus forward to the CFviContinuousGrab base and re-raise CFviException with
 * this class's location. SaveToBody and LoadFromBody are empty overrides, so no base state
 * transfer runs, and disposal and equality follow the same pattern as the other wrappers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.Video
{
  public partial class CFviContinuousGrabFVC05 : CFviContinuousGrab
  {
    /// <summary>
    /// The four lists start null and are set only through their properties; nothing here ties them
    /// to each other or checks their lengths.
    /// </summary>
    private List<CFviImage> m_Gray0Images;
    private List<CFviImage> m_Gray1Images;
    private List<CFviImage> m_Bin0Images;
    private List<CFviImage> m_Bin1Images;

    /// <summary>
    /// IsMemoryLocked treats any nonzero value as locked.
    /// </summary>
    protected uint m_handle;
      
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviContinuousGrabFVC05(IntPtr body)
      : base(body)
    {
      // If the field setup throws, the finally disposes the base before the exception leaves the
      // constructor.
      bool bSuccess = false;
      try
      {
        m_handle = 0;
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

    private unsafe FVCL.Video.CFvVideoFVC05* _fvcl()
    {
      return (FVCL.Video.CFvVideoFVC05*)Body.ToPointer();
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      // Member cleanup runs before the base release, and the finally still disposes the base if it
      // throws; the finalizer path goes straight to the base.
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

    public static bool operator ==(CFviContinuousGrabFVC05 ope1, CFviContinuousGrabFVC05 ope2)
    {
      if (object.ReferenceEquals(ope1, null))
      {
        return object.ReferenceEquals(ope2, null);
      }

      return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviContinuousGrabFVC05 ope1, CFviContinuousGrabFVC05 ope2)
    {
      return !(ope1 == ope2);
    }

    /// <summary>
    /// True for the same reference; null, or an object that is not this runtime type or derived
    /// from it, gives false, and an exception from the base comparison also becomes false.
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

    public override int GetHashCode()
    {
      return 0;
    }

    /// <summary>
    /// Empty override, so the base SaveToBody never runs for this class; the same holds for
    /// LoadFromBody below.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void SaveToBody()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void LoadFromBody()
    {
    }

    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC05.Gray0Images")]
    public virtual List<CFviImage> Gray0Images
    {
      get
      {
        return m_Gray0Images;
      }
      set
      {
        m_Gray0Images = value;
      }
    }

    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC05.Gray1Images")]
    public virtual List<CFviImage> Gray1Images
    {
      get
      {
        return m_Gray1Images;
      }
      set
      {
        m_Gray1Images = value;
      }
    }

    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC05.Bin0Images")]
    public virtual List<CFviImage> Bin0Images
    {
      get
      {
        return m_Bin0Images;
      }
      set
      {
        m_Bin0Images = value;
      }
    }

    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC05.Bin1Images")]
    public virtual List<CFviImage> Bin1Images
    {
      get
      {
        return m_Bin1Images;
      }
      set
      {
        m_Bin1Images = value;
      }
    }

    // 連続グラブが有効かをチェックします。
    public override bool IsMemoryLocked()
    {
      return m_handle != 0 ? true : false;
    }

    // 連続グラブに使用した複数画像をすべて取得するまで待機します。
    public override void GrabWait()
    {
      // A CFviException from the base wait is replaced by one with the same error code and this
      // method as its location; other exception types pass through unchanged.
      try
      {
        base.GrabWait();
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode,"FVIL::Video::CFviContinuousGrabFVC05::GrabWait");
      }
    }

    /// <summary>
    /// Read-only here; base errors are re-raised with a ::get location.
    /// </summary>
    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFVC05.GrabStatus")]
    public override Int32 GrabStatus
    {
      get
      {
        try
        {
          return base.GrabStatus;
        }
        catch (FVIL.CFviException igore)
        {
          throw new FVIL.CFviException(igore.ErrorCode,"FVIL::Video::CFviContinuousGrabFVC05::GrabStatus::get");
        }
      }
    }
  }
}
