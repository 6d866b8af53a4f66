namespace FVIL.CG
{
	/// <summary>
	/// This class has no members. Being abstract, it is never instantiated.
	/// </summary>
	public abstract class Function
	{
	}
}
