namespace FVIL.Morphology
{
    /// <summary>
    /// モルフォロジ演算処理関数
    /// </summary>
    public abstract class Function
    {
        /// <summary>
        /// 構造要素内容をコピー
        /// </summary>
        /// <param name="src">コピー元CFviStructureElementオブジェクト</param>
        /// <param name="dst">コピー先CFviImageオブジェクト</param>
        public static void Copy(CFviStructureElement src, FVIL.Data.CFviImage dst)
        {
            // Copies the element's contents into the image through their native bodies; a null src
            // or dst throws NullReferenceException on the Body access.
            NativeMethods.CopyStructureElement(src.Body, dst.Body);
        }


    }
}
