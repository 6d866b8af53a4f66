namespace FVIL.Region
{
    /// <summary>
    /// 領域計測クラス。
    /// </summary>
	public abstract class Measure
	{
	}
}
