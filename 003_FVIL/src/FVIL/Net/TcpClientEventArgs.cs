/*
 * Carries one receive outcome of a TcpClientThread: a timestamp plus either the received bytes or
 * the exception, with the other left null.
 */
using System;
using System.IO;

namespace FVIL.Net
{
    /// <summary>
    /// Data received by a TcpClientThread, or the exception that ended a receive.
    /// </summary>
    public class TcpClientEventArgs : EventArgs
    {
        public TcpClientEventArgs()
        {
        }

        public TcpClientEventArgs(DateTime timestamp, MemoryStream data)
        {
            this.TimeStamp = timestamp;
            this.Data = data;
        }

        public TcpClientEventArgs(DateTime timestamp, Exception exception)
        {
            this.TimeStamp = timestamp;
            this.Exception = exception;
        }

        /// <summary>
        /// Defaults to the moment of construction, so even the parameterless constructor carries a
        /// time; the other constructors replace it with the given timestamp.
        /// </summary>
        public virtual DateTime TimeStamp { get; set; } = DateTime.Now;
        public virtual MemoryStream Data { get; set; } = null;
        public virtual Exception Exception { get; set; } = null;
    }
}
