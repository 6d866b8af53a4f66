/*
 * Selects the line terminator: carriage return, CR followed by LF, or LF alone.
 */
namespace FVIL.Ports
{
    #region Enum

    public enum NewLineType
    {
        CR   = 0,
        CRLF = 1,
        LF   = 2,
    }

    #endregion
}
