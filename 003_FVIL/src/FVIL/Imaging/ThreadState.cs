namespace FVIL.Imaging
{
	/// <summary>
	/// What a grabber worker is told to do. The board threads name the same orders differently;
	/// those names are the same values.
	/// </summary>
	public enum ThreadOrder
	{
		Stop = 0,
		Running = 1,
		Close = 2,
		STOP_LOOP = Stop,
		Grab = Running,
		START_THREAD = Running,
		Abort = Close,
		Destroy = Close,
		Terminate = Close,
		STOP_THREAD = Close,
	}

	/// <summary>
	/// What a grabber worker is doing: idle, grabbing, or exited. The board threads' names are
	/// the same values.
	/// </summary>
	public enum ThreadStatus
	{
		Stop = 0,
		Busy = 1,
		Close = 2,
		Stand = Stop,
		Sleep = Stop,
		Wait = Stop,
		STOPPING = Stop,
		GrabExceedingRate = Busy,
		STARTING = Busy,
		UNAVAILABLE = Close,
	}
}
