/*
 * Defines the exception raised to signal that sending a message should stop; its three
 * constructors only pass an optional message and inner exception on to the base Exception.
 */
using System;

namespace Dravodor.JalmeZo.Messaging.Plugin.Exceptions
{
    /// <summary>
    /// Genereted if Message sending should be stopped.
    /// </summary>
    public class MessageSendingCancelException : Exception
    {
        public MessageSendingCancelException()
        {
        }

        public MessageSendingCancelException(String message)
            : base(message)
        {
        }

        public MessageSendingCancelException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
