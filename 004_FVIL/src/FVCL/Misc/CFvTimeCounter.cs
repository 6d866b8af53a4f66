/*
 * Times intervals with Stopwatch ticks kept in an unmanaged record: Start records the current
 * timestamp, first querying the frequency if it is still zero, and Stop converts the elapsed ticks
 * to milliseconds.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace FVCL
{
	/// <summary>Record of CFviTimeCounter: the counter frequency and the reference tick.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFvTimeCounter
	{
		public CFvObject Header;
		public long Frequency;
		public long StartTick;

		public static bool QueryFrequency(CFvTimeCounter* p)
		{
			p->Frequency = Stopwatch.Frequency;
			return p->Frequency > 0;
		}

		public static bool Start(CFvTimeCounter* p)
		{
			if (p->Frequency == 0 && !QueryFrequency(p)) return false;
			p->StartTick = Stopwatch.GetTimestamp();
			return true;
		}

		/// <summary>Milliseconds since Start.</summary>
		public static double Stop(CFvTimeCounter* p)
		{
			if (p->Frequency == 0) QueryFrequency(p);
			// Example: 5,000 ticks at 10,000,000 per second give 0.5 ms.
			return (Stopwatch.GetTimestamp() - p->StartTick) * 1000.0 / p->Frequency;
		}
	}
}
