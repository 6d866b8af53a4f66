/*
 * Declares handler types for TCP client, TCP server and UDP client events, each with its own args
 * type.
 */
namespace FVIL.Net
{
    #region Delegate

    public delegate void TcpClientEventHandler(object sender, TcpClientEventArgs e);

    public delegate void TcpServerEventHandler(object sender, TcpServerEventArgs e);

    public delegate void UdpClientEventHandler(object sender, UdpClientEventArgs e);

    #endregion
}
