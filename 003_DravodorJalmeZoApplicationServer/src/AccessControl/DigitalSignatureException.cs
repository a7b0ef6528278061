/*
 * Serializable JalmeZoException subtype that carries only a message and an optional inner
 * exception. The params overloads build the message with string.Format, and the other overloads
 * take the text as it is.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class DigitalSignatureException : JalmeZoException
    {
        public DigitalSignatureException()
            : base()
        {
        }

        public DigitalSignatureException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public DigitalSignatureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DigitalSignatureException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }

        /// <summary>
        /// Because the inner exception comes first, it cannot be taken for one of the format values
        /// that follow it.
        /// </summary>
        public DigitalSignatureException(System.Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
        }

        /// <summary>
        /// Protected, so it is reached only by the serialization runtime or by subclasses.
        /// </summary>
        protected DigitalSignatureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
