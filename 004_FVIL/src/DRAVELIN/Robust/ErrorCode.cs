using FVIL;

namespace DRAVELIN.Robust
{
    /// <summary>
    /// エラーコード用の抽象クラス。
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary> エラーコードの基数 </summary>
        public const int _BASE = 27000;

        //なし
    }
}
