using FVIL;

namespace DRAVELIN.GSearch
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

    /// <summary>エラーコード</summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary>エラーコードベース</summary>
        public const int _BASE = 28100;

        /// <summary>不正なパターンデータ</summary>
        public const int INVALID_PATTERN_DATA = 28101;
        /// <summary>不正なパターンサイズ</summary>
        public const int INVALID_PATTERN_SIZE = 28102;
        /// <summary>不正なパターンマーク位置</summary>
        public const int INVALID_PATTERN_MARK_POS = 28103;
        /// <summary>不正なパターンコントラスト</summary>
        public const int INVALID_PATTERN_CONTRAST = 28104;
        /// <summary>不正な抽出マスクサイズ</summary>
        public const int INVALID_MASK_SIZE = 28105;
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
