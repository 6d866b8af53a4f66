using System;
using FVIL.Data;

namespace FVIL.Imaging
{
	/// <summary>
	/// Grabberイベントパラメータ
	/// </summary>
	[Serializable]
	public class GrabberEventArgs : EventArgs
	{
		/// <summary>
		/// Not serialized: after binary deserialization this field is null.
		/// </summary>
		[NonSerialized]
		private Exception m_Exception;
		private DateTime m_TimeStamp = DateTime.Now;
		/// <summary>
		/// Also not serialized, and field initializers do not run on deserialization, so a
		/// deserialized instance has null Images, not an empty array.
		/// </summary>
		[NonSerialized]
		private CFviImage[] m_Images = new CFviImage[0]; // コンストラクタに注意

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GrabberEventArgs()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="timestamp">タイムスタンプ</param>
		/// <param name="image">グラブされた画像</param>
		public GrabberEventArgs(DateTime timestamp, CFviImage image)
		{
			this.TimeStamp = timestamp;
			this.Images = new CFviImage[] { image };
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="timestamp">タイムスタンプ</param>
		/// <param name="image">グラブされた画像</param>
		public GrabberEventArgs(DateTime timestamp, CFviImage[] image)
		{
			this.TimeStamp = timestamp;
			// The array is stored as passed, with no copy, so it may be null.
			this.Images = image;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="timestamp">タイムスタンプ</param>
		/// <param name="exception">エラーの原因となった例外</param>
		public GrabberEventArgs(DateTime timestamp, Exception exception)
		{
			this.TimeStamp = timestamp;
			// Images stays the empty array when an error is reported.
			this.Exception = exception;
		}

		/// <summary>
		/// タイムスタンプを指定/取得します。
		/// </summary>
		public virtual DateTime TimeStamp { get { return m_TimeStamp; } set { m_TimeStamp = value; } }
		/// <summary>
		/// グラブした画像を指定/取得します。
		/// </summary>
		public virtual CFviImage[] Images { get { return m_Images; } set { m_Images = value; } }
		/// <summary>
		/// エラーの原因となった例外を指定/取得します。
		/// </summary>
		public virtual Exception Exception { get { return m_Exception; } set { m_Exception = value; } }
	} // public class GrabberEventArgs
} // namespace DRAVELIN.Imaging
