/*
 * Declares an empty abstract class named Function in the FVIL.LSM namespace.
 */
namespace FVIL.LSM
{
    public abstract class Function
    {
    }
}
