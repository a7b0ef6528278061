/*
 * Serializable JalmeZoException subtype offering plain, formatted and inner-exception
 * constructors. It adds no fields of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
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
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public MobileIDException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Braces in message are format items here, so literal braces must be doubled and each
        /// index needs a value, or string.Format throws FormatException.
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
