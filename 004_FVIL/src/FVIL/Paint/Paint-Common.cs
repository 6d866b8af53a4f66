namespace FVIL.Paint
{
    /// <summary>
    /// エラーコード用の抽象クラスです。ErrorCodeクラスの派生クラスとして実装します。
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary>エラーコードのベース値です</summary>
        public const int _BASE = 25000;

        // なし
    }

    /// <summary>
    /// 多角形の描画を基準とした、曲線の描画方法を指定する列挙型です。
    /// </summary>
    public enum CurveMode
    {
        /// <summary>3次Bスプライン曲線</summary>
        CubicBSpline = 0,
        /// <summary>2次ベジエ曲線</summary>
        QuadraticBezier = 1,
        /// <summary>3次カトマル・ロム曲線</summary>
        CubicCatmullRom = 2,

        /// <summary>通常の多角形</summary>
        PolygonalLine = 99
    }

    /// <summary>
    /// 外部輪郭線の描画位置による処理方法の違いを指定する列挙型です。
    /// </summary>
    public enum FillMode
    {
        /// <summary>輪郭線内部で塗りつぶす</summary>
        Line,
        /// <summary>輪郭線の上を塗りつぶす</summary>
        FillIn,
        /// <summary>輪郭線の外を塗りつぶす</summary>
        FillOut
    }
}
