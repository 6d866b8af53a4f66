namespace FVIL.CG
{
	/// <summary>
	/// Functions of the CG family (vectorization, point-set fitting). Being abstract, it is never instantiated.
	/// </summary>
	public abstract partial class Function
	{
	}
}
