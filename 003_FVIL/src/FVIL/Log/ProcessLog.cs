using System;
using System.Collections.Generic;

namespace FVIL.Log
{
	/// <summary>
	/// The process-wide log: a numbered list of LogElement entries.
	/// </summary>
	public class ProcessLog
	{
		private static readonly ProcessLog m_Logs = new ProcessLog();
		private readonly List<LogElement> m_Elements = new List<LogElement>();
		private uint m_Number = 0;

		/// <summary>
		/// The shared log of this process.
		/// </summary>
		public static ProcessLog Logs
		{
			get { return m_Logs; }
		}

		/// <summary>
		/// Appends an entry of the given LogLevel and returns it.
		/// </summary>
		public LogElement Add(int type, string message)
		{
			lock (m_Elements)
			{
				LogElement element = new LogElement(m_Number++, type, message);
				m_Elements.Add(element);
				System.Diagnostics.Trace.WriteLine(message);
				return element;
			}
		}

		/// <summary>
		/// Appends an entry whose message is formatted with string.Format.
		/// </summary>
		public LogElement Add(int type, string format, params object[] args)
		{
			return Add(type, string.Format(format, args));
		}

		/// <summary>
		/// A copy of the entries logged so far.
		/// </summary>
		public LogElement[] ToArray()
		{
			lock (m_Elements) return m_Elements.ToArray();
		}
	}
}
