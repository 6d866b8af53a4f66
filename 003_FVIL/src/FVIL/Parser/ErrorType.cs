namespace FVIL
{
	/// <summary>
	/// Error codes under the names ParserProperty throws them with.
	/// </summary>
	public static class ErrorType
	{
		public const int InvalidParam = ErrorCode.INVALID_PARAMETER;
	}
}
