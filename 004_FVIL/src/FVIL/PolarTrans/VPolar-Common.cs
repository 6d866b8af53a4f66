namespace FVIL.PolarTrans
{
    /// <summary>
    /// エラーコード用の抽象クラス．
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        ///  <summary> エラーコードの基数. 25100 </summary> 
        public const int _BASE = 25100;

        //  なし
    }

    /// <summary>
    /// 極座標変換を割り当てる座標系の方向．
    /// 極座標の原点は各々の方向に対して画像の中心となる．
    /// </summary>
    public enum CoordinateMode
    {
        /// <summary> 極座標の原点を画像の上側にとる． </summary>
        Upper = 1,
        /// <summary> 極座標の原点を画像の下側にとる． </summary>
        Lower = 2,
        /// <summary> 極座標の原点を画像の左側にとる． </summary>
        Left = 3,
        /// <summary> 極座標の原点を画像の右側にとる． </summary>
        Right = 4
    }

    /// <summary>
    /// 直交座標系から極座標系に再変換する際の値を
    /// サンプリングルーチンで求める手法．
    /// </summary>
    public enum SamplingMode
    {
        /// <summary>最近傍．</summary>
        NearestNeighbor = 1,
        /// <summary>双一次．</summary>
        Bilinear = 2,
        /// <summary>双三次．</summary>
        Cubic = 4,
    }
}
