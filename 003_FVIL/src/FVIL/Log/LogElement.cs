using System;

namespace FVIL.Log
{
	/// <summary>
	/// A LogLevel represents the type of LogElement.
	/// </summary>
	public class LogLevel
	{
		/// <summary>
		/// Initializes a new instance of the LogLevel class.
		/// </summary>
		public LogLevel() {
		}
		
		/// <summary>
		/// The number of Trace type LogElement.
		/// </summary>
		public static int Trace   = 0;
		/// <summary>
		/// The number of Sensor type LogElement.
		/// </summary>
		public static int Sensor  = 1;
		/// <summary>
		/// The number of I/O type LogElement.
		/// </summary>
		public static int IO  = 2;
		/// <summary>
		/// The number of Network type LogElement.
		/// </summary>
		public static int Network = 3;
		/// <summary>
		/// The number of Error type LogElement.
		/// </summary>
		public static int Error = 4;
	}

	/// <summary>
	/// A LogElement corresponds to a record of log data.
	/// </summary>
	public class LogElement
	{
		//
		// Private Member Variables
		private			uint		m_Number;
		private			int			m_Type;
		private			DateTime	m_Time;
		private			string		m_Message;
		public			bool		fetch;
		
		/// <summary>
		/// Initializes a new instance of the LogElement class.
		/// </summary>
		/// <param name="number">The serial number of the log.</param>
		/// <param name="type">The type of log(LogLevel).</param>
		/// <param name="message">The message of the log entry.</param>
		public LogElement(uint number, int type, string message) {
			// Number is stored as given; this class doesn't assign or check serial numbers.
			m_Number			= number;
			// Type takes a LogLevel value such as Error (4) and is not range-checked.
			m_Type				= type;
			// Time is taken when the entry is constructed, in local time.
			m_Time				= DateTime.Now;
			m_Message			= message;
			// fetch starts false for every new entry; as a public field, callers can change it
			// directly.
			fetch				= false;
		}
		/// <summary>
		/// Returns the serial number of the log entry.
		/// </summary>
		public uint Number {
			get { return m_Number; }
		}
		/// <summary>
		/// Returns the type of log entry(LogLevel).
		/// </summary>
		public int Type {
			get { return m_Type; }
		}
		/// <summary>
		/// Returns the time of the log entry.
		/// </summary>
		public DateTime Time {
			get { return m_Time; }
		}
		/// <summary>
		/// Returns the message of the log entry.
		/// </summary>
		public string Message {
			get { return m_Message; }
		}
	}
};
