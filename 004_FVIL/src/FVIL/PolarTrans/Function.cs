/*
 * Offers a one-call polar unwrap that checks its arguments, creates a new destination image and
 * runs the native transform, turning a nonzero native return code into a CFviException. A shorter
 * overload fills in clear-back on and nearest-neighbour sampling.
 */
using System.Runtime.InteropServices;
using FVIL.Data;
namespace FVIL.PolarTrans
{
  public abstract class Function
  {
  /// <summary>フィルタ処理を行います。</summary>
  /// <remarks>
  /// 展開をおこないます。変換結果用の画像を新たに確保し、返却します。<br/>
  /// </remarks>
    public static unsafe CFviImage Transform(CFviImage src, CFviPolarTransParam param, [MarshalAs(UnmanagedType.U1)]bool invert, [MarshalAs(UnmanagedType.U1)]bool clearback, SamplingMode sampling_mode)
  {
    // A null source or parameter object is rejected with INVALID_PARAMETER before any image is
    // created.
    if (ReferenceEquals(src, null))
      throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::Function::Transform", "src is null");
    if (ReferenceEquals(param, null))
      throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::PolarTrans::Function::Transform", "param is null");

    int ret;
    // A new image is created on every call and handed back to the caller.
    CFviImage dst = new CFviImage();
    ret = Module1.PolarTransform(src._fvcl(), dst._fvcl(), param._fvcl(), invert, clearback, (int)sampling_mode);
    // Zero means success; any other value becomes the exception's error code.
    if (ret != 0) {throw new CFviException(ret, "FVIL::PolarTrans::Function::Transform");}
    return dst;
  }
  /// <summary>フィルタ処理を行います。</summary>
  /// <remarks>
  /// 展開をおこないます。変換結果用の画像を新たに確保し、返却します。<br/>
  /// </remarks>
    public static CFviImage Transform(CFviImage src, CFviPolarTransParam param, [MarshalAs(UnmanagedType.U1)]bool invert)
    { 
      // Defaults to clearback true and NearestNeighbor sampling. Exceptions are rethrown with
      // Function set to this method's name.
      try { return Transform(src, param, invert, true, SamplingMode.NearestNeighbor); }
      catch(CFviException e) { e.Function = "FVIL::PolarTrans::Function::Transform"; throw e; }
    }

    public Function()
    {
    }
  }
} // namespace FVIL.PolarTrans
