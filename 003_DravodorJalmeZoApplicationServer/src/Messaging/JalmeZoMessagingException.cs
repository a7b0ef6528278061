/*
 * Messaging exception type derived from JalmeZoException. Most constructors pass their arguments
 * straight through. Two build the message with string.Format first, so literal braces in those
 * messages must be doubled.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    [Serializable()]
    public class JalmeZoMessagingException : JalmeZoException
    {
        public JalmeZoMessagingException() :
            base()
        {
        }
        public JalmeZoMessagingException(string message) :
            base(message)
        {
        }
        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public JalmeZoMessagingException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
        /// <summary>
        /// For example, ("Folder {0} missing", "Inbox") produces "Folder Inbox missing".
        /// </summary>
        public JalmeZoMessagingException(string message, params object[] args) :
            base(string.Format(message, args))
        {
        }
        /// <summary>
        /// The inner exception comes first, which keeps this call apart from the (message,
        /// innerException) overload when format arguments are given.
        /// </summary>
        public JalmeZoMessagingException(Exception innerException, string message, params object[] args)
            :
            base(string.Format(message, args), innerException)
        {
        }
        /// <summary>
        /// Needed to rebuild the exception during deserialization, as the Serializable attribute
        /// implies.
        /// </summary>
        protected JalmeZoMessagingException(SerializationInfo info, StreamingContext context) : 
            base(info, context)
        {

        }
    }
}
