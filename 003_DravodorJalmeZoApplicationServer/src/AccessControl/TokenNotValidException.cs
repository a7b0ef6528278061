/*
 * Serializable JalmeZoException subtype offering parameterless, plain, formatted and
 * inner-exception constructors. The formatted ones run string.Format on the message before passing
 * it to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class TokenNotValidException : JalmeZoException
    {
        public TokenNotValidException()
            : base()
        {
        }

        public TokenNotValidException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public TokenNotValidException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public TokenNotValidException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }

        /// <summary>
        /// string.Format runs before the base constructor, so mismatched braces raise
        /// FormatException in place of this exception.
        /// </summary>
        public TokenNotValidException(System.Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
        }

        protected TokenNotValidException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
