/*
 * An empty internal abstract base class with only a parameterless constructor.
 */
namespace FVIL.Matrix
{
	internal abstract class Function
	{
		public Function()
		{
		}
	}
}
