using FVIL;
namespace DRAVELIN.Morphology
{
    /// <summary>
    /// エラーコード用の抽象クラス。
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary> エラーコードの基数 </summary>
        public const int _BASE = 22100;

        /// <summary> 不正な構造要素配列。 </summary>
        public const int INVALID_ELEMENT = _BASE + 1;
    }

    /// <summary>
    /// モルフォロジーフィルタの近傍モード。
    /// </summary>
    public enum Mode
    {
        /// <summary>8近傍</summary>
        Eight = 0,
        /// <summary>4近傍</summary>
        Four = 1
    }

    /// <summary>
    /// 花弁モルフォロジーフィルタの構造要素読み込み用列挙。
    /// </summary>
    public enum PairedSE
    {
        /// <summary>
        ///4近傍十字列構造要素で初期化（計算前画像）
        /// </summary>
        L4,
        /// <summary>
        /// 8近傍十字列構造要素で初期化（計算前画像）
        /// </summary>
        L8,

        /// <summary>
        ///4近傍十字列構造要素で初期化２回目（計算後画像）
        /// </summary>
        E4,
        /// <summary>
        ///8近傍十字列構造要素で初期化２回目（計算後画像）
        /// </summary>
        E8,

        /// <summary>
        ///4近傍十字列構造要素で初期化３回目（計算後画像回転90度）
        /// </summary>
        I4,
        /// <summary>
        ///8近傍十字列構造要素で初期化３回目（計算後画像回転90度）
        /// </summary>
        I8,
    }

    /// <summary>
    /// ユーザサイズ指定による初期化モードで
    /// 対応する構造要素（SE）の形状を定義。
    /// </summary>
    public enum SE_Shape
    {
        /// <summary>
        /// フォワードスラッシュ型. 
        /// </summary>
        FSlash = 2,

        /// <summary>
        /// バックスラッシュ型
        /// </summary>
        BSlash = 3,

        /// <summary>
        /// 縦線型
        /// </summary>
        VLine = 4,

        /// <summary>
        /// 横線型
        /// </summary>
        HLine = 5,

        /// <summary>
        /// 十字型
        /// </summary>
        Cross = 6,
    }
}
