using System;
using System.Text;
using System.Windows.Forms;

namespace FVIL.Ports
{
    public static class SerialPortTool
    {
        /// <summary>
        /// options are ignored.
        /// </summary>
        public static Form CreatePropertyDialog(System.IO.Ports.SerialPort src, params object[] options)
        {
            return new SerialPortForm(src);
        }

		/// <summary>
		/// Polls ReadExisting until a chunk contains ack, or any CR or LF when ack is empty, or
		/// timeout milliseconds pass. The ack is searched in all text read so far (it may arrive
		/// split across reads); line ends only in the latest chunk. Returns everything read,
		/// which may be empty.
		/// </summary>
		public static String WaitForAsciiData(System.IO.Ports.SerialPort src, string ack, int timeout)
		{
            StringBuilder sb = new StringBuilder();

            // A negative timeout acts as 0, so an empty first read ends the wait at once.
            if (timeout < 0) timeout = 0;
            CFviTimeCounter tick = new CFviTimeCounter();
            tick.Start();

			while ( true )
			{
				string v = src.ReadExisting();
				if ( v == null || v == "" ) {
					if ( tick.GetTime(false) < timeout ) {
						System.Threading.Thread.Sleep(1);
						continue;
					}
					break;
				}

				sb.Append(v);

				if ( ack != "" ) {
					if ( sb.ToString().IndexOf(ack) < 0 ) {
                    	if ( timeout <= tick.GetTime(false) ) {
                        	break;
                    	}
						continue;
					}
					break;
				}
				if (v.IndexOf(NewLineString.CRLF) < 0 && v.IndexOf(NewLineString.CR) < 0 && v.IndexOf(NewLineString.LF) < 0)
				{
                    if (timeout <= tick.GetTime(false))
                    {
                        break;
                    }
					continue;
				}

				break;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Reads exactly length bytes, each ReadByte blocking under the port's ReadTimeout. On
		/// return, received always equals length; a negative length yields an empty array.
		/// </summary>
		public static byte[] WaitForBinaryData(System.IO.Ports.SerialPort src, int length, out int received)
		{
			if ( length < 0 ) length = 0;
            int index = 0;
            byte[] data = new byte[length];

			while ( length > index ) {

				int v = src.ReadByte();
                data[index++] = (byte)v;

			}

            received = index;
			return data;
		}
    }
    /// <summary>
    /// 改行文字たち
    /// </summary>
    public class NewLineString
    {
        /// <summary>
        /// CRLF
        /// </summary>
        public static String CRLF = new string(new char[] { '\r', '\n' });
        /// <summary>
        /// CR
        /// </summary>
        public static String CR = new string(new char[] { '\r' });
        /// <summary>
        /// LF
        /// </summary>
        public static String LF = new string(new char[] { '\n' });
    }
}
