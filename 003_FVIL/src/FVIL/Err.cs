namespace FVIL
{
	/// <summary>Error codes the thread classes throw (names for FVIL.ErrorCode values).</summary>
	public abstract class Err
	{
		public const int NotImpl = ErrorCode.NOT_SUPPORTED;
		public const int InvalidArg = ErrorCode.INVALID_PARAMETER;
		public const int InvalidObject = ErrorCode.INVALID_OBJECT;
	}
}
