namespace FVIL.GSearch
{
    /// <summary>次回描画時の再実行オプション</summary>
    public enum ContinueOption
    {
        /// <summary>再実行オプションを有効にしていても、パターン定義を変更するごとに再実行の準備を行います。</summary>
        DisagreePattern,
        /// <summary>パターンの定義に変更を加えたくないときに指定します。</summary>
        SameImage
    }

    /// <summary>アフィン変換の中心位置</summary>
    public enum CorrelationPosition
    {
        /// <summary>マーク位置を変形の中心とします。</summary>
        Basic,
        /// <summary>鋳型の中心位置を変形の中心とします。</summary>
        Center
    }


    /// <summary>
    /// サンプリングフィルタ．
    /// </summary>
    public enum Filter
    {
        /// <summary>スムージングフィルタ．</summary>
        SmoothSample,
        /// <summary>近傍最小濃度値のもつ．</summary>
        MinSample,
        /// <summary>近傍最大濃度値のもつ．</summary>
        MaxSample,
        /// <summary>近傍平均化．</summary>
        AvavSample,
        /// <summary>超スムージング．</summary>
        SuperSmooth
    }

    /// <summary>
    /// フィルタのモード．
    /// </summary>
     public enum FilterMode
     {
        ///<summary>標準パターンモード．</summary>
        NormalPattern,
         /// <summary>黒線パターンモード．</summary>
        BlackLinePattern,
         /// <summary>白線パターンモード．</summary>
        WhiteLinePattern,
         /// <summary>不安定パターンモード．</summary>
        UnstablePattern,
    }

    /// <summary>分割度．</summary>
    public enum Precision
     {
         /// <summary>全画素．</summary>
        Normal = 1,
        /// <summary>２分割．</summary>
        High = 2,
        /// <summary>３分割．</summary>
        SuperHigh = 3,
    }
}
