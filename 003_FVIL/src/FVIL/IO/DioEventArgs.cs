/*
 * Carries one input update to event handlers: the time it was received plus either the raw input
 * word or the exception that occurred instead. When the object is serialized, the exception is
 * left out and only the timestamp and input value are kept.
 */
using System;

using FVIL;
using FVIL.Data;



namespace FVIL.IO
{
    /// <summary>
    /// 入力情報が更新された際に通知される情報のクラス
    /// </summary>
    [Serializable]
    public class DioEventArgs : EventArgs
    {
        #region Constructors

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public DioEventArgs()
        {}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timestamp">入力を受けたタイムスタンプ</param>
        /// <param name="di">入力値</param>
        public DioEventArgs(DateTime timestamp, uint di)
        {
            TimeStamp = timestamp;
            DI = di;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timestamp">入力を受けたタイムスタンプ</param>
        /// <param name="exception">発生した例外</param>
        public DioEventArgs(DateTime timestamp, Exception exception)
        {
            TimeStamp = timestamp;
            // The exception constructor sets the input to zero, so a zero DI alone does not show
            // whether a value was read; check Exception as well.
            DI = 0;
            Exception = exception;
        }

        #endregion

        #region Values
        private uint m_DI;
        /// <summary>
        /// Because of NonSerialized, a deserialized copy always has a null Exception.
        /// </summary>
        [NonSerialized()]
        private Exception m_Exception;

        #endregion

        #region Properties

        /// <summary>
        /// The parameterless constructor keeps this default, so the timestamp is the moment the
        /// object was created.
        /// </summary>
        private DateTime m_TimeStamp = DateTime.Now;

        public virtual DateTime TimeStamp
        {
            get { return m_TimeStamp; }
            set { m_TimeStamp = value; }
        }

        public virtual uint DI
        {
            get { return m_DI; }
            set { m_DI = value; }
        }

        public virtual Exception Exception
        {
            get { return m_Exception; }
            set { m_Exception = value; }
        }

        #endregion

    }
}
