using System.Security.Permissions;


namespace FVIL.Region
{
    /// <summary>
    /// 領域処理クラス。
    /// </summary>
	public abstract class Operation
	{
	}
}
