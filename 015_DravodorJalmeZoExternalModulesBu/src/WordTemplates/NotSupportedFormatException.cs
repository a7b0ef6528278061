/*
 * A serializable exception type with the usual constructors, plus two overloads that build the
 * message with string.Format from a format string and arguments.
 */
using System;
using System.Runtime.Serialization;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates
{
    [Serializable]
    public class NotSupportedFormatException : Exception
    {
        public NotSupportedFormatException()
        {
        }

        public NotSupportedFormatException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public NotSupportedFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Here the braces in message are placeholders: ("Format {0} not supported", "x") gives
        /// "Format x not supported", and a literal brace must be doubled or string.Format throws
        /// FormatException.
        /// </summary>
        public NotSupportedFormatException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }

        public NotSupportedFormatException(Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
        }

        /// <summary>
        /// Used by runtime serialization to rebuild the exception from stored data.
        /// </summary>
        protected NotSupportedFormatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
