/*
 * Defines the digital I/O error codes as constants on a shared base of 13200, so each code is that
 * base plus a small index, for example NOT_FOUND_DEVICE is 13201.
 */
using FVIL.Data;

namespace FVIL.Dio
{
	public abstract class ErrorCode : Errors
	{
		public const int _BASE = 13200;
		/// <summary>デバイスが見つかりませんでした</summary>
		public const int NOT_FOUND_DEVICE = _BASE + 0x00001;
		/// <summary>デバイスの使用権を得ることができませんでした</summary>
		public const int FAILED_TO_ACCESS = _BASE + 0x00002;
		/// <summary>割込み位置でタイムアウトしました</summary>
		public const int WAITING_INTERRUPT = _BASE + 0x00003;
		/// <summary>中断されました</summary>
		public const int ABORT = _BASE + 0x00004;
	}
}
