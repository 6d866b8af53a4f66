/*
 * Carries a DirectShow grabber event's status and, when supplied, the captured image, its time, a
 * running frame total and any error; values are set only through the constructors.
 */
using System;
using FVIL.Data;

namespace FVIL.DS
{
	/// <summary>A DirectShow grabber's frame event: status, image, time, frame count and error.</summary>
	public class GrabberEventArgs : EventArgs
	{
		/// <summary>
		/// Stamps the current local time; Image and Exception stay null and FrameTotal stays zero.
		/// </summary>
		public GrabberEventArgs(GrabberEventStatus status)
		{
			Status = status;
			TimeStamp = DateTime.Now;
		}

		public GrabberEventArgs(GrabberEventStatus status, CFviImage image, DateTime timestamp, int frame_total, Exception exception)
		{
			Status = status;
			Image = image;
			// Keeps the caller's time rather than the time of construction.
			TimeStamp = timestamp;
			FrameTotal = frame_total;
			Exception = exception;
		}

		public GrabberEventStatus Status { get; private set; }
		public CFviImage Image { get; private set; }
		public DateTime TimeStamp { get; private set; }
		public int FrameTotal { get; private set; }
		public Exception Exception { get; private set; }
	}
}
