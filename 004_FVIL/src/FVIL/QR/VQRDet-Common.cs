namespace FVIL.QR
{
    /// <summary>
    /// 2値化のモード
    /// </summary>
    public enum BinMethod
    {
        /// <summary>1次元配列上で平均値法2値化</summary>
        Average = 0,
        /// <summary> 背景色閾値＋αを平均値から確定(2004/8/20追加) </summary>
        AverageOffset = 3,
        /// <summary>固定閾値で2値化処理</summary> 
        Fix = 1,
        /// <summary>2次元配列上で重心位置を考慮した判別分析法による２値化</summary>
        Discrimination = 2,
        /// <summary>Kittler法2次元重心2値化</summary>
        Kittler = 4,
    }

    /// <summary>
    /// QRコードの検出モード
    /// </summary>
    public enum EffortLevel
    {
        /// <summary>検出しようとするQRコードのサイズを指定</summary>
        Normal = 100,
        /// <summary>検出できる可能性のあるQRコードを残らず検出する</summary>
        Maximum = 101

    }
}
