using System.IO.Ports;
using FVIL.Forms;

namespace FVIL.Ports
{
	/// <summary>
	/// Select dialog of a SerialPortInfo, or property dialog of an open SerialPort.
	/// </summary>
	public class SerialPortForm : PropertyEditForm
	{
		public SerialPortForm(SerialPortInfo info) : base(info, "Serial Port")
		{
		}

		public SerialPortForm(SerialPort port) : base(port, "Serial Port")
		{
		}
	}
}
