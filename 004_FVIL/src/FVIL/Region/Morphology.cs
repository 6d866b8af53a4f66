namespace FVIL.Region
{
    /// <summary>
    /// 領域モルフォロジークラス。
    /// </summary>
	public abstract class Morphology
	{
	}
}
