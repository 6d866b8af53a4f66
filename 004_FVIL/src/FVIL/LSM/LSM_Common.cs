namespace FVIL.LSM
{
    /// <summary>
    /// エラーコード用の抽象クラスです。ErrorCodeクラスの派生クラスとして実装します。
    /// </summary> 
    public abstract class ErrorCode : Errors
    {
        /// <summary>エラーコードのベース値です</summary>
        public const int _BASE = 21000;

        //　なし
    }

    /// <summary>
    /// 最小自乗法の計算モードです。
    /// 
    /// (説明)
    /// ・距離モードは配列上で４近傍処理・８近傍処理です。
    /// </summary>
    public enum CalcMode
    {
        /// <summary>通常モード</summary>
        NormalMode = 0,
        /// <summary>４近傍モード</summary>
        DistModeA = 1,
        /// <summary>番号適用モード</summary>
        NumMode = 2,
        /// <summary>８近傍モード</summary>
        DistModeB = 3
    }
}
