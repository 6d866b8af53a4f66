using FVIL.Forms;

namespace FVIL.Net
{
	/// <summary>
	/// Property dialog of a TcpClientThread.
	/// </summary>
	public class TcpClientForm : PropertyEditForm
	{
		public TcpClientForm(TcpClientThread thread) : base(thread, "TCP Client")
		{
		}
	}

	/// <summary>
	/// Property dialog of a TcpServerThread.
	/// </summary>
	public class TcpServerForm : PropertyEditForm
	{
		public TcpServerForm(TcpServerThread thread) : base(thread, "TCP Server")
		{
		}
	}

	/// <summary>
	/// Property dialog of a UdpClientThread.
	/// </summary>
	public class UdpClientForm : PropertyEditForm
	{
		public UdpClientForm(UdpClientThread thread) : base(thread, "UDP Client")
		{
		}
	}
}
