/*
 * Exception type for messaging failures. Each constructor only forwards its arguments to
 * JalmeZoException, including forms that take a format message with args.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    [Serializable()]
    public class MessagingException : JalmeZoException
    {
        public MessagingException()
            : base()
        {
        }

        public MessagingException(string message)
            : base(message)
        {
        }

        public MessagingException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public MessagingException(string message, params object [] args)
            : base(message, args)
        {
        }

        public MessagingException(System.Exception innerException, string message, params object [] args)
            : base(innerException, message, args)
        {
        }

        /// <summary>
        /// Serializable exceptions need this constructor so the runtime can rebuild the instance
        /// from stored data.
        /// </summary>
        protected MessagingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    
    }
}
