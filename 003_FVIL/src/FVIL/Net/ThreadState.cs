namespace FVIL.Net
{
    /// <summary>
    /// Order given to the TCP/UDP worker threads. The TCP and UDP files name the same
    /// states differently, so the aliases share values.
    /// </summary>
    public enum ThreadOrder
    {
        Stop = 0,
        Nothing = 0,
        Start = 1,
        Work = 1,
        Dispose = 2,
        End = 2,
    }

    /// <summary>
    /// Status reported by the TCP/UDP worker threads (aliases as in ThreadOrder).
    /// </summary>
    public enum ThreadStatus
    {
        Stop = 0,
        Ready = 0,
        Busy = 1,
        Dispose = 2,
        End = 2,
    }
}
