// Sort comparers of the array item structs (Comparison<T> delegates the typed arrays use).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

internal unsafe partial class Module1
{
	// (from Module1.IntPntArrays.cs)
    /// <summary>
    /// HCD_CIRCLE_T構造体の昇順比較メソッド
    /// ・xc
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が小さい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が大きい    →0より小さい
    /// </returns>
    internal static int CompareCircleXcAscending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Ascending order on xc. Under double.CompareTo a NaN sorts before every number and equals
        // another NaN, so the sort order stays consistent.
        return ope1.xc.CompareTo(ope2.xc);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の降順比較メソッド
    /// ・xc
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が大きい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が小さい    →0より小さい
    /// </returns>
    internal static int CompareCircleXcDescending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Descending order comes from swapping the operands, not from negating an ascending
        // result. Swapping gives a positive value when ope2.xc is larger.
        return ope2.xc.CompareTo(ope1.xc);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の昇順比較メソッド
    /// ・yc
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が小さい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が大きい    →0より小さい
    /// </returns>
    internal static int CompareCircleYcAscending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Ascending order on yc. Ties return 0, so List.Sort may reorder circles with equal yc.
        return ope1.yc.CompareTo(ope2.yc);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の降順比較メソッド
    /// ・yc
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が大きい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が小さい    →0より小さい
    /// </returns>
    internal static int CompareCircleYcDescending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Descending order on yc, made by comparing ope2 with ope1.
        return ope2.yc.CompareTo(ope1.yc);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の昇順比較メソッド
    /// ・r
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が小さい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が大きい    →0より小さい
    /// </returns>
    internal static int CompareCircleRadiusAscending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Ascending order on r, using the same double comparison as for xc.
        return ope1.r.CompareTo(ope2.r);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の降順比較メソッド
    /// ・r
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が大きい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が小さい    →0より小さい
    /// </returns>
    internal static int CompareCircleRadiusDescending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Descending order on r, made by swapping the operands.
        return ope2.r.CompareTo(ope1.r);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の昇順比較メソッド
    /// ・score
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が小さい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が大きい    →0より小さい
    /// </returns>
    internal static int CompareCircleScoreAscending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        return ope1.score.CompareTo(ope2.score);
    }
    /// <summary>
    /// HCD_CIRCLE_T構造体の降順比較メソッド
    /// ・score
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が大きい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が小さい    →0より小さい
    /// </returns>
    internal static int CompareCircleScoreDescending(braderio.HCD_CIRCLE_T ope1, braderio.HCD_CIRCLE_T ope2)
    {
        // Descending order on score. For example, scores 80 and 90 return a positive value, so 90
        // sorts first.
        return ope2.score.CompareTo(ope1.score);
    }
    /// <summary>
    /// PNT_T構造体の昇順比較メソッド
    /// ・x
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が小さい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が大きい    →0より小さい
    /// </returns>
    internal static int ComparePointXAscending(braderio.PNT_T ope1, braderio.PNT_T ope2)
    {
        // Ascending order on x. Using CompareTo means no subtraction takes place that could
        // overflow at the int extremes.
        return ope1.x.CompareTo(ope2.x);
    }
    /// <summary>
    /// PNT_T構造体の降順比較メソッド
    /// ・x
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が大きい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が小さい    →0より小さい
    /// </returns>
    internal static int ComparePointXDescending(braderio.PNT_T ope1, braderio.PNT_T ope2)
    {
        // Descending order on x, made by swapping the operands.
        return ope2.x.CompareTo(ope1.x);
    }
    /// <summary>
    /// PNT_T構造体の昇順比較メソッド
    /// ・y
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が小さい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が大きい    →0より小さい
    /// </returns>
    internal static int ComparePointYAscending(braderio.PNT_T ope1, braderio.PNT_T ope2)
    {
        // Ascending order on y. Equal values return 0, so points with the same y may change order
        // in an unstable sort.
        return ope1.y.CompareTo(ope2.y);
    }
    /// <summary>
    /// PNT_T構造体の降順比較メソッド
    /// ・y
    /// </summary>
    /// <param name="ope1">比較する値1</param>
    /// <param name="ope2">比較する値2</param>
    /// <returns>
    /// ope1の値よりope2の値の方が大きい    →0より大きい
    /// ope1の値とope2の値が同じ            →0
    /// ope1の値よりope2の値の方が小さい    →0より小さい
    /// </returns>
    internal static int ComparePointYDescending(braderio.PNT_T ope1, braderio.PNT_T ope2)
    {
        // Descending order on y, made by swapping the operands.
        return ope2.y.CompareTo(ope1.y);
    }
	// (from Module1.Edge.cs)
    /// <summary>
    /// Comparison pairs for sorting: the first of each pair sorts ascending and the second, which
    /// swaps its operands, sorts descending; they cover x, y, q (angle) and mag in that order.
    /// </summary>
    internal static int CompareFDedgeByXAscending(F_DEDGE ope1, F_DEDGE ope2)
    {
        // double.CompareTo orders NaN before every number, so edges with a NaN coordinate collect
        // at the start of an ascending sort.
        return ope1.x.CompareTo(ope2.x);
    }
    internal static int CompareFDedgeByXDescending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope2.x.CompareTo(ope1.x);
    }
    internal static int CompareFDedgeByYAscending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope1.y.CompareTo(ope2.y);
    }
    internal static int CompareFDedgeByYDescending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope2.y.CompareTo(ope1.y);
    }
    internal static int CompareFDedgeByQAscending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope1.q.CompareTo(ope2.q);
    }
    internal static int CompareFDedgeByQDescending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope2.q.CompareTo(ope1.q);
    }
    internal static int CompareFDedgeByMagAscending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope1.mag.CompareTo(ope2.mag);
    }
    internal static int CompareFDedgeByMagDescending(F_DEDGE ope1, F_DEDGE ope2)
    {
        return ope2.mag.CompareTo(ope1.mag);
    }
    /// <summary>
    /// Integer twins of the F_DEDGE comparers, with the same ascending/descending pairing by x, y,
    /// q and mag.
    /// </summary>
    internal static int CompareFEdgeByXAscending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope1.x.CompareTo(ope2.x);
    }
    internal static int CompareFEdgeByXDescending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope2.x.CompareTo(ope1.x);
    }
    internal static int CompareFEdgeByYAscending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope1.y.CompareTo(ope2.y);
    }
    internal static int CompareFEdgeByYDescending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope2.y.CompareTo(ope1.y);
    }
    internal static int CompareFEdgeByQAscending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope1.q.CompareTo(ope2.q);
    }
    internal static int CompareFEdgeByQDescending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope2.q.CompareTo(ope1.q);
    }
    internal static int CompareFEdgeByMagAscending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope1.mag.CompareTo(ope2.mag);
    }
    internal static int CompareFEdgeByMagDescending(F_EDGE ope1, F_EDGE ope2)
    {
        return ope2.mag.CompareTo(ope1.mag);
    }
    // 比較ルーチン realで昇順
    internal static int CompareComplexByRealAscending(braderio.FCOMPLEX ope1, braderio.FCOMPLEX ope2) {
        // Sorting complex values by the real or imaginary part; descending order comes from
        // swapping the operands.
        return ope1.real.CompareTo(ope2.real);
    }
    // 比較ルーチン realで降順
    internal static int CompareComplexByRealDescending(braderio.FCOMPLEX ope1, braderio.FCOMPLEX ope2) {
        return ope2.real.CompareTo(ope1.real);
    }
    // 比較ルーチン imageで昇順
    internal static int CompareComplexByImageAscending(braderio.FCOMPLEX ope1, braderio.FCOMPLEX ope2) {
        return ope1.image.CompareTo(ope2.image);
    }
    // 比較ルーチン imageで降順
    internal static int CompareComplexByImageDescending(braderio.FCOMPLEX ope1, braderio.FCOMPLEX ope2) {
        return ope2.image.CompareTo(ope1.image);
    }
	// (from Module1.DpntDoubleArrays.cs)
  /// <summary>
  /// Comparison delegates for sorting points: CompareDpntByXAscending orders by ascending X and
  /// CompareDpntByXDescending by descending X, done by swapping the operands rather than negating
  /// the result.
  /// </summary>
  internal static int CompareDpntByXAscending(DPNT_T ope1, DPNT_T ope2) {
    return (ope1.x).CompareTo((ope2.x));
  }
  internal static int CompareDpntByXDescending(DPNT_T ope1, DPNT_T ope2) {
    return (ope2.x).CompareTo((ope1.x));
  }
  /// <summary>
  /// CompareDpntByYAscending orders by ascending Y and CompareDpntByYDescending by descending Y.
  /// Points with equal keys compare as 0, and List.Sort is not stable, so their relative order is
  /// not kept.
  /// </summary>
  internal static int CompareDpntByYAscending(DPNT_T ope1, DPNT_T ope2) {
    return (ope1.y).CompareTo((ope2.y));
  }
  internal static int CompareDpntByYDescending(DPNT_T ope1, DPNT_T ope2) {
    return (ope2.y).CompareTo((ope1.y));
  }
}
