namespace FVIL.GeoTrans
{
    /// <summary>
    /// Derived class of Errors, for GeoTrans libraries.
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary> Base of the error code for GeoTrans libraries</summary>
        public const int _BASE = 16100;
    }

    /// <summary>
    /// サンプリング方式
    /// </summary>
    public enum SamplingMode
    {
        /// <summary> 最近傍法 </summary>
        NearestNeighbor = 1,
        /// <summary> 双一次法 </summary>
        Bilinear = 2,
        /// <summary> 双三次畳み込み </summary>
        Cubic = 4,
        /// <summary> Lanczos 法 </summary>
        Lanczos = 8,
        /// <summary> Super Sampling </summary>
        Super = 0x10,
        /// <summary> Adaptive Super Sampling </summary>
        Adapt = 0x20
    }

    /// <summary>
    /// 鏡映の方向
    /// </summary>
    public enum MirrorDirection
    {
        /// <summary> 左右 </summary>
        XDirection = 0,
        /// <summary> 上下 </summary>
        YDirection = 1,
        /// <summary> 左右＆上下 </summary>
        XYDirection = 2
    }
}
