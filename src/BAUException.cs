using System;

namespace VMC.BAU
{
    /// <summary>
    /// Carries a StatusCode that ExecutionContext.Run turns into the process exit code; BAUMsg and
    /// InnerException make up the logged message.
    /// </summary>
    internal class BAUException : ApplicationException
    {
        #region Public/Internal Properties

        public StatusCode StatusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        public string BAUMsg
        {
            get { return _message; }
            set { _message = value; }
        }

        public new Exception InnerException
        {
            get { return _innerException; }
        }
        #endregion
        #region Member Variables
        StatusCode _statusCode;
        string _message;
        Exception _innerException;   
        #endregion
        #region Public/Internal Methods

        /// <summary>
        /// e may be null, and Run then logs BAUMsg alone.
        /// </summary>
        public BAUException(StatusCode statusCode, string message, Exception e)
        {
            _innerException = e;
            _statusCode = statusCode;
            _message = message;           
        }  
        #endregion
    }
}
