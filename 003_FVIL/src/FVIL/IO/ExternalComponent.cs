/*
 * Declares the DioKind and SimulatorOption enums and the delegate type for Dio events, whose
 * handlers receive the sender and a DioEventArgs.
 */
namespace FVIL.IO
{
    #region Enum

    public enum DioKind
    {
        Plugin = 0,
        FIO01  = 1,
        II320  = 2,
    }

    public enum SimulatorOption
    {
        Disable = 0,
        Enable  = 1,
        Auto    = 2,
    }

    #endregion

    #region Delegate

    public delegate void DioEventHandler(object sender, DioEventArgs e);

    #endregion
}
