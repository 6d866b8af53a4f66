using System.Runtime.InteropServices;

namespace DRAVELIN.Ipl
{
    /// <summary>
    /// IPLImage 構造体を渡すための画像情報構造体
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct IplImageSize
    {
        /// <summary> 画像の幅 [画素数] </summary>
        public int width;
        /// <summary> 画像の高さ [画素数] </summary>
        public int height;
        /// <summary> 画像の深さ [bit] </summary>
        public int depth;
        /// <summary> 画像のチャンネル数 </summary>
        public int channels;
    }
}
