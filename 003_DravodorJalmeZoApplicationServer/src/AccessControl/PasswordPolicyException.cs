/*
 * Serializable JalmeZoException subtype with plain, formatted and inner-exception constructors.
 * The params forms run string.Format, and the rest use the message verbatim.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class PasswordPolicyException : JalmeZoException
    {
        public PasswordPolicyException()
            : base()
        {
        }

        public PasswordPolicyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public PasswordPolicyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public PasswordPolicyException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }

        /// <summary>
        /// Formats the message first, then passes it on with the inner exception; a format error
        /// throws before the exception exists.
        /// </summary>
        public PasswordPolicyException(System.Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
        }

        protected PasswordPolicyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
