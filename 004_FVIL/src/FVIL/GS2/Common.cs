namespace FVIL.GS2
{
    /// <summary>再実行オプション</summary>
    public enum ContinueOption
    {
        /// <summary>直前の計算結果を破棄します。</summary>
        None,
        /// <summary>直前の計算の続きから計算を開始します。</summary>
        Continue
    }

    /// <summary>実行オプション</summary>
    public enum ExecuteOption
    {
        /// <summary>省略値。サブピクセルで必要な境界ピクセル数がない場合は、切り捨てて処理を行う</summary>
        Default,
        /// <summary>指定の幅でサブピクセルを処理する。必要な境界ピクセル数がない場合は、ゼロパディングで画像の外側をサンプリングする</summary>
        Enforce,
        /// <summary>指定の幅でサブピクセルを処理する。必要な境界ピクセル数がない場合は、ミラーリングで画像の外側をサンプリングする</summary>
        Enforce2
    }

    /// <summary>平滑化フィルタ</summary>
    public enum Filter
    {
        /// <summary>１－２－１型フィルタ</summary>
        Smooth,
        /// <summary>Minフィルタ</summary>
        Min,
        /// <summary>Maxフィルタ</summary>
        Max,
        /// <summary>Avarageフィルタ</summary>
        Avarage2
    }

    /// <summary>分割精度</summary>
    public enum Precision
    {
        /// <summary>1倍の精度で最後のトレースを行います。</summary>
        Normal = 1,
        /// <summary>2倍の精度で最後のトレースを行います。</summary>
        High = 2,
        /// <summary>3倍の精度で最後のトレースを行います。</summary>
        Super = 3,
        /// <summary>4倍の精度で最後のトレースを行います。</summary>
        UltraSuper = 4
    }

    /// <summary>旧バージョン評価における座標値の扱い</summary>
    public enum Subpxl
    {
        /// <summary>座標値が４近傍の主成分から離れているかいなか。</summary>
        Neib4,
        /// <summary>座標値が８近傍の主成分から離れているかいなか。</summary>
        Neib8
    }
}
