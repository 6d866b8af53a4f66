namespace FVIL.Measure
{
    /// <summary>
    /// 指定方向を示す
    /// </summary>
    public enum Direction
    {
        /// <summary> X方向 </summary>
        X = 0,
        /// <summary> Y方向 </summary>
        Y = 1
    }
    /// <summary>
    /// [MFPatch用]
    /// 特徴量指標の指定
    /// </summary>
    public enum FeatureType
    {
        /// <summary>
        /// 矩形１
        /// ラベル要素の注視点による外接矩形
        /// </summary>
        Rect1 = 1,

        /// <summary>
        /// 矩形２
        /// ラベル要素の検出位置による外接矩形
        /// </summary>
        Rect2 = 2,

        /// <summary>
        /// Feret半径
        /// </summary>
        Feret = 3
    }
}
