/*
 * Handler type for parser events, taking the sender and a ParserEventArgs.
 */
namespace FVIL.Parser
{
    #region Delegate

    public delegate void ParserEventHandler(object sender, ParserEventArgs e);

    #endregion
}
