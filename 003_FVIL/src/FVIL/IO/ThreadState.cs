namespace FVIL.IO
{
	/// <summary>What the DIO worker is told to do.</summary>
	public enum ThreadOrder
	{
		DoNothing = 0,
		Start = 1,
		Exit = 2,
	}

	/// <summary>What the DIO worker is doing: idle, waiting for interrupts, or exited.</summary>
	public enum ThreadStatus
	{
		Running = 0,
		DoFunction = 1,
		Stop = 2,
	}
}
