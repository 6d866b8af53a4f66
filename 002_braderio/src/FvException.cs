/*
 * Wraps an f_err code in an exception. Each constructor stores the code and builds the message
 * from the code's name, adding ':' and the given text when one is passed.
 */
using System;

namespace braderio
{
    public class FvException : Exception
    {
        private f_err m_ErrorCode;

        public FvException(f_err ErrorCode) : base(ErrorCode.ToString())
        {
            this.ErrorCode = ErrorCode;
        }

        public FvException(f_err ErrorCode, string Message) : base(ErrorCode.ToString() + ":" + Message)
        {
            this.ErrorCode = ErrorCode;
        }

        /// <summary>
        /// The int overloads cast to f_err. An int with no named member prints as its digits, so
        /// the message for 99 would be "99".
        /// </summary>
        public FvException(int ErrorCode) : base( ((f_err)ErrorCode).ToString() )
        {
            this.ErrorCode = (f_err)ErrorCode;
        }

        public FvException(int ErrorCode, string Message) : base(((f_err)ErrorCode).ToString() + ":" + Message)
        {
            this.ErrorCode = (f_err)ErrorCode;
        }

        public virtual f_err ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }
            set
            {
                m_ErrorCode = value;
            }
        }
    }
}
