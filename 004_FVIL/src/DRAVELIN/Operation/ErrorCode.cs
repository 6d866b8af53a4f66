using FVIL;

namespace DRAVELIN.Operation
{
    /// <summary>
    /// エラーコード用の抽象クラスです。ErrorCodeクラスの派生クラスとして実装します。
    /// 
    /// <remarks>
    /// 赤外線反射モデルの計算(OpInfra)で利用しています。
    /// </remarks>
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary>エラーコードのベース値です</summary>
        public const int _BASE = 24000;
    }
}
