/*
 * Declares an abstract base class with no members apart from a public parameterless constructor.
 */
using System.Security;
using System.Security.Permissions;

namespace FVIL.Caliper
{
	public abstract class Function
	{
		public Function()
		{
		}
	}
}
