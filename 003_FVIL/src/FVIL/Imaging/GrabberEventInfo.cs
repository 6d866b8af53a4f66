namespace FVIL.Imaging
{
	/// <summary>
	/// Grabberの処理情報
	/// </summary>
	public class GrabberEventInfo
	{
		/// <summary>
		/// Typed object, so the setter accepts any sender even though the constructor takes only a
		/// GrabberThread.
		/// </summary>
		private object m_Sender;
		private GrabberEventArgs m_Args;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="args">送信情報</param>
		public GrabberEventInfo(GrabberThread sender, GrabberEventArgs args)
		{
			// Args is stored as passed and may be null.
			this.Sender = sender;
			this.Args = args;
		}

		/// <summary>
		/// 送信元を指定/取得します。
		/// </summary>
		public virtual object Sender { get { return m_Sender; } set { m_Sender = value; } }

		/// <summary>
		/// 送信情報を取得/指定します。
		/// </summary>
		public virtual GrabberEventArgs Args { get { return m_Args; } set { m_Args = value; } }
	} // public class GrabberEventInfo
} // namespace DRAVELIN.Imaging
