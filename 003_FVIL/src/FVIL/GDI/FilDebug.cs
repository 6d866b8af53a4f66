namespace FVIL
{
	/// <summary>Debug trace of the library.</summary>
	internal static class FilDebug
	{
		internal static void TraceLine(string message)
		{
			System.Diagnostics.Debug.WriteLine(message);
		}
	}
}
