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

        /// <summary>
        /// Makes dst the complement of src: the same size and anchor, the cells src leaves out.
        /// </summary>
        /// <param name="src">Structure element to complement.</param>
        /// <param name="dst">Structure element that receives the complement.</param>
        public static void Not(CFviStructureElement src, CFviStructureElement dst)
        {
            dst.SetSize(src.HorzSize, src.VertSize);
            dst.Anchor = src.Anchor;
            bool any = false;
            for (int y = 0; y < src.VertSize; y++)
                for (int x = 0; x < src.HorzSize; x++)
                {
                    byte b = (byte)(src.GetMask(x, y) == 0 ? 1 : 0);
                    dst.SetMask(x, y, b);
                    any |= b != 0;
                }
            if (src.IsCreate() && any) dst.Create();
        }


    }
}
