/*
 * Declares the parser's event reason, index, saving and visibility enums. Each starts at zero, so
 * an unset field holds ProgressChanged, Fixed, None or Disable.
 */
namespace FVIL.Parser
{
    #region Enum

    public enum EventReason
    {
        ProgressChanged = 0,
        ValueChanged    = 1,
    }

    public enum IndexMode
    {
        Fixed      = 0,
        Sequential = 1,
        Random     = 2,
    }

    public enum SavingLevel
    {
        None   = 0,
        Error  = 1,
        Always = 2,
    }

    public enum VisibleLevel
    {
        Disable  = 0,
        Enable   = 1,
        Enable2  = 2,
        Active   = 3,
    }

    #endregion
}
