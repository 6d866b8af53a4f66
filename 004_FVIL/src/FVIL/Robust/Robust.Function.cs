/*
 * Abstract base type with only a public parameterless constructor.
 */
using System;

namespace FVIL.Robust
{
    public abstract class Function : System.Object
    {
        public Function()
        {
        }
    }
}
