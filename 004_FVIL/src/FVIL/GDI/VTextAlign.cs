using System;

namespace FVIL.GDI
{
    /// <summary>
    /// 文字配置を指定する列挙型です。Windows のオプションに従います。
    /// </summary>
    [Flags()]
    public enum VTextAlign
    {
        /// <summary>
        /// デバイスコンテキストの位置は変更されません。
        /// </summary>
        NoUpdateCP = 0x0000,
        /// <summary>
        /// テキストを出力するたびにデバイスコンテキストの位置が更新されます。
        /// </summary>
        UpdateCP = 0x0001,
        /// <summary>
        /// 座標を長方形の左端に揃えます。
        /// </summary>
        Left = 0x0000,
        /// <summary>
        /// 座標を長方形の右端に揃えます。
        /// </summary>
        Right = 0x0002,
        /// <summary>
        /// 座標を長方形の水平方向の中心に揃えます。
        /// </summary>
        Center = 0x0006,
        /// <summary>
        /// 座標を長方形の上端に揃えます。
        /// </summary>
        Top = 0x0000,
        /// <summary>
        /// 座標を長方形の下端に揃えます。
        /// </summary>
        Bottom = 0x0008,
        /// <summary>
        /// 座標をテキストのベースラインに揃えます。
        /// </summary>
        Baseline = 0x0018,
        /// <summary>
        /// アラビア語およびヘブライ語表記で、テキストを右から左の読み方に設定します。
        /// 既定値は左から右の読み方です。
        /// 
        /// 詳しくは
        /// http://msdn.microsoft.com/ja-jp/library/windows/desktop/dd145037%28v=vs.85%29.aspx
        /// の「RTL_READING」の項を参照。</summary>
        RTLreading = 0x0100,
        /// <summary>
        /// Union of every defined flag bit: 0x0001 | 0x0008 | 0x0006 | 0x0002 | 0x0018 | 0x0100 =
        /// 0x011F. Left and Top are 0, so they cannot be tested with HasFlag; compare the masked
        /// bits directly, and extend this mask when adding a flag.
        /// </summary>
        Mask = 0x011F,
    }
}
