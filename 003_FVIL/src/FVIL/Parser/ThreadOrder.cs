namespace FVIL.Parser
{
    /// <summary>
    /// Order given to the ParserThread loop.
    /// </summary>
    public enum ThreadOrder
    {
        StopByUser = 0,
        StartByUser = 1,
    }
}
