using FVIL;

namespace DRAVELIN.Hough
{
    /// <summary>
    /// Errors が返す VException に含まれる ErrorCode の値
    /// (1) ErrorCode : 検出アルゴリズム名の定義
    /// ＋
    /// (2) 検出アルゴリズム毎の検出要求の定義
    /// ErrorCode : 検出アルゴリズム名の定義
    /// </summary>
    public abstract class ErrorCode : Errors
    {
        /// <summary> ErrorCode の BASE の値の定義 </summary>
        public const int _BASE = 17000;
        /// <summary> エッジ数が足りず計算ができない場合のエラーコード </summary>
        public const int NOT_ENOUGH_EDGES = _BASE + 1;
        /// <summary> 計算オーバーフローの場合のエラーコード </summary>
        public const int CALC_OVERFLOW = _BASE + 2;
    }

    /// <summary>
    /// 直線が明線か暗線か黒線か白線か白黒両方かのいずれかを指定する
    /// ObjectColor 型の定義
    /// </summary>
    public enum ObjectColor
    {
        /// <summary> 直線が暗線であることを意味する値<para>
        /// 直線の方向が傾斜に一致する </para></summary>
        Black,
        /// <summary> 直線が明線であることを意味する値<para>
        /// 直線の方向が傾斜に直交する </para></summary>
        White,
        /// <summary> 直線が白黒両方であることを意味する値<para>
        /// 直線の方向の指定はなく、処理は直線の方向の算出に限定される</para></summary>
        BlackOrWhite
    }

    /// <summary>
    /// 処理が継続を必要とするかしないかを
    /// 指定する ContinueOption 型の定義
    /// </summary>
    public enum ContinueOption
    {
        /// <summary> 計算結果を破棄し継続しないことを意味する値 </summary>
        None,
        /// <summary> 計算が継続することを意味する値 </summary>
        Continue
    }

    /// <summary>
    /// 精度上げ処理の必要性を指定する
    /// RefineFlag 型の定義
    /// </summary>
    public enum RefineFlag
    {
        /// <summary> 精度上げ処理を行わないことを意味する値 </summary>
        None,
        /// <summary> 精度上げ処理を行うことを意味する値 </summary>
        Refine
    }

    /// <summary>
    /// ソートの基準を指定する
    /// SortType 型の定義
    /// </summary>
    public enum SortType
    {
        /// <summary> X 座標に関するソート処理を行うことを意味する値</summary>
        XSort,
        /// <summary> Y 座標に関するソート処理を行うことを意味する値</summary>
        YSort
    }

}
