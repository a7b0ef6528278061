using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    /// <summary>
    /// Raised on MobileID errors.
    /// </summary>
    [Serializable]
    public class MobileIDException : JalmeZoException
    {
        public MobileIDException()
            : base()
        {
        }

        public MobileIDException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes the inner exception as a format argument too, so it is used only if the message
        /// contains {0}.
        /// </summary>
        public MobileIDException(string message, Exception innerException)
            : this(innerException, message, innerException)
        {
        }

        /// <summary>
        /// Formats message with args, so braces in message must be balanced.
        /// </summary>
        public MobileIDException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }

        public MobileIDException(System.Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
        }

        protected MobileIDException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
