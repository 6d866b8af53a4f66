/*
 * Wraps a native mask operation that takes two source images and produces one destination image,
 * and exposes its single ClearBackMode parameter. Both constructors size the image lists to those
 * counts. Copy, equality and binary serialization add ClearBackMode on top of the base class.
 * Execute and both Validate overloads rethrow native errors with the original error code and a
 * location naming this class.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using FVCL;
using FVIL.Data;
using Boolean = System.Boolean;
using Byte = System.Byte;
using SByte = System.SByte;
using Int16 = System.Int16;
using UInt16 = System.UInt16;
using Int32 = System.Int32;
using UInt32 = System.UInt32;
using Int64 = System.Int64;
using UInt64 = System.UInt64;
using Char = System.Char;
using String = System.String;
using IntPtr = System.IntPtr;

namespace FVIL.Operation
{
  ////////////////////////////////////////////////////////////////////////////////
  //-- CFviMaskOperation ------------------------------------------------------//
  ////////////////////////////////////////////////////////////////////////////////
  [Serializable]
  public partial class CFviMaskOperation : CFviOperation
  {
    /// <summary>
    /// Hides the base counts: two source images and one destination image.
    /// </summary>
    public new const int SrcImageCount = 2;
    public new const int DstImageCount = 1;
    // コンストラクタ

    internal new void _Constructor()
    {
      ResizeSrcImages(SrcImageCount);
      ResizeDstImages(DstImageCount);
    }

    /// <summary>
    /// Sizes the image lists directly rather than through _Constructor. If either resize throws,
    /// the base is disposed before the exception propagates.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public CFviMaskOperation(IntPtr body)
      : base(body)
    {
      bool _fviok = false;
      try
      {
        ResizeSrcImages(SrcImageCount);
        ResizeDstImages(DstImageCount);

        _fviok = true;
      } // try
      finally
      {
        if (!_fviok)
          base.Dispose(true);
      } // finally
    }

    //--------------------------------------------------------------------------

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Writes ClearBackMode after the base fields as a boxed bool.
      base.GetObjectData(info, context);

      object _ClearBackMode = ClearBackMode;
      info.AddValue("ClearBackMode", _ClearBackMode);
    }

    public override object Clone()
    {
      CFviMaskOperation _object = new CFviMaskOperation();
      _object.CopyFrom(this);
      return _object;
    }
    /// <summary>
    /// Copying onto itself returns at once. A source of another type fails at the cast after
    /// base.CopyFrom has run.
    /// </summary>
    public override object CopyFrom(object @object)
    {
      if (ReferenceEquals(@object, this))
        return this;
      base.CopyFrom(@object);

      CFviMaskOperation _object = (CFviMaskOperation)@object;
      ClearBackMode = _object.ClearBackMode;

      return this;
    }
    /// <summary>
    /// Compares ClearBackMode before the base state. Any exception while comparing yields false.
    /// </summary>
    public override bool Equals(object @object)
    {
      if (!GetType().IsInstanceOfType(@object))
        return false;

      try
      {
        CFviMaskOperation _object = (CFviMaskOperation)@object;
        if (ClearBackMode != _object.ClearBackMode)
          return false;
        return base.Equals(@object);
      } // try
      catch (Exception)
      {
        return false;
      } // catch
    }
    public override Int32 GetHashCode()
    {
      // A constant hash stays consistent with Equals whatever the parameter values are.
      return 0;
    }

    public static bool operator == (CFviMaskOperation ope1, CFviMaskOperation ope2)
    {
      if (ReferenceEquals(ope1, null))
        return ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }
    public static bool operator != (CFviMaskOperation ope1, CFviMaskOperation ope2)
    {
      return !(ope1 == ope2);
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

    public override void Execute()
    {
      try
      {
        base.Execute();
      } // try
      catch (CFviException ex)
      {
        throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviMaskOperation::Execute");
      } // catch
    }
    public override bool IsValid()
    {
      return base.IsValid();
    }

    /// <summary>
    /// Unlike the histogram wrapper, both overloads keep the base error code and change only the
    /// location text.
    /// </summary>
    public override void Validate(Int32 option)
    {
      try
      {
        base.Validate(option);
      } // try
      catch (CFviException ex)
      {
        throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviMaskOperation::Validate");
      } // catch
    }
    public override void Validate()
    {
      try
      {
        base.Validate();
      } // try
      catch (CFviException ex)
      {
        throw new CFviException(ex.ErrorCode, "FVIL::Operation::CFviMaskOperation::Validate");
      } // catch
    }

    /// <summary>
    /// Passes both images' native pointers, so a null image raises NullReferenceException before
    /// native code runs.
    /// </summary>
    public static unsafe Int32 CheckValidity(CFviImage src1, CFviImage src2)
    {
      return Module1.CheckMaskOperationSources(src1._fvcl(), src2._fvcl());
    }

    //--------------------------------------------------------------------------

    //-------- Parameter

    [Category("Parameter")]
    [CFviDescription("P:FVIL.Operation.CFviMaskOperation.ClearBackMode")]
    public virtual unsafe bool ClearBackMode
    {
      get
      {
        byte* position = (byte*)Body;
        return Module1.GetClearBackMode((FVCL.Operation.CFvMaskOperation*)position);
      }
      // Throws INVALID_PARAMETER when the native setter returns false.
      set
      {
        byte* position = (byte*)Body;
        if (!Module1.SetClearBackMode((FVCL.Operation.CFvMaskOperation*)position, value))
          throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Operation::CFviMaskOperation::ClearBackMode::set");
      }
    }

    //--------------------------------------------------------------------------
    // Get unmanaged FVCL object
    internal unsafe FVCL.Operation.CFvMaskOperation* _fvcl()
    {
      byte* position = (byte*)Body;
      return (FVCL.Operation.CFvMaskOperation*)position;
    }

    //--------------------------------------------------------------------------
    // Dispose

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool A_0)
    {
      // Both branches only forward to the base, because this class holds nothing of its own to
      // release.
      if (A_0)
      {
        base.Dispose(true);
      } // if
      else
      {
        base.Dispose(false);
      } // else
    }
  }
}
