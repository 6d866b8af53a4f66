/*
 * Wraps a native continuous-grab object through Body and keeps the managed list of images used for
 * the grab. MemoryLock(image) releases any existing lock, rejects a null image, replaces Images
 * with a one-element list and calls the count-based MemoryLock overload with that count.
 * IsMemoryLocked reports the m_lock flag, which the constructor clears. GrabWait and GrabStatus
 * forward to the base and re-raise CFviException with this class's location, while SaveToBody and
 * LoadFromBody are empty overrides, so no base state transfer runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.Video
{
  public partial class CFviContinuousGrabFHC3313 : CFviContinuousGrab
  {
    /// <summary>
    /// Image list handed to the count-based lock; it is null until MemoryLock(image) or the Images
    /// setter assigns it.
    /// </summary>
    private List<CFviImage> m_Images;

    protected bool m_lock;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviContinuousGrabFHC3313(IntPtr body)
      : base(body)
    {
      // If the field setup throws, the finally disposes the base before the exception leaves the
      // constructor.
      bool bSuccess = false;
      try
      {
        m_lock = false;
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

    private unsafe FVCL.Video.CFvVideoFHC3313* _fvcl()
    {
      return (FVCL.Video.CFvVideoFHC3313*)Body.ToPointer();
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

    public static bool operator ==(CFviContinuousGrabFHC3313 ope1, CFviContinuousGrabFHC3313 ope2)
    {
      if (object.ReferenceEquals(ope1, null))
      {
        return object.ReferenceEquals(ope2, null);
      }

      return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviContinuousGrabFHC3313 ope1, CFviContinuousGrabFHC3313 ope2)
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

    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFHC3313.Images")]
    public virtual List<CFviImage> Images
    {
      get
      {
        return m_Images;
      }
      set
      {
        m_Images = value;
      }
    }

    // 連続グラブに使用する画像メモリのロックを行います。
    public virtual void MemoryLock(FVIL.Data.CFviImage image)
    {
      // Unlocking comes before the null check, so a previous lock is released even when the call
      // then throws for a null image.
      if (IsMemoryLocked())
      {
        MemoryUnlock();
      }

      if (object.ReferenceEquals(image, null))
      {
        throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER,
          "FVIL::Video::CFviContinuousGrabFHC3313::MemoryLock",
          String.Format("Image is null"));
      }

      // A fresh list is built on each call, so images from an earlier lock are dropped and the
      // count passed on is always 1.
      Images = null;
      Images = new List<CFviImage>();
      Images.Add(image);
      MemoryLock((uint)Images.Count);
    }

    // 連続グラブが有効かをチェックします。
    public override bool IsMemoryLocked()
    {
      return m_lock ? true : false;
    }

    // 連続グラブに使用した複数画像をすべて取得するまで待機します。
    public override void GrabWait()
    {
      // A CFviException from the base wait is replaced by one with the same error code and this
      // method as its location.
      try
      {
        base.GrabWait();
      }
      catch (FVIL.CFviException igore)
      {
        throw new FVIL.CFviException(igore.ErrorCode,"FVIL::Video::CFviContinuousGrabFHC3313::GrabWait");
      }
    }

    /// <summary>
    /// Read-only here; base errors are re-raised with a ::get location.
    /// </summary>
    [CFviDescription("P:FVIL.Video.CFviContinuousGrabFHC3313.GrabStatus")]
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
          throw new FVIL.CFviException(igore.ErrorCode,"FVIL::Video::CFviContinuousGrabFHC3313::GrabStatus::get");
        }
      }
    }
  }
}
