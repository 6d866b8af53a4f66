/*
 * Enumerates four focus options; Default is the zero value, so an unset field holds it.
 */
namespace FVIL.Forms
{

    #region Enum

    public enum FocusMode
    {
        Default   = 0,
        Enter     = 1,
        LeftDown  = 2,
        RightDown = 3,
    }

    #endregion
}
