/*
 * Serializable JalmeZoException subtype with the usual set of constructors. The params overloads
 * pass the message through string.Format, while the others keep it verbatim.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class ActAsNotAllowedException : JalmeZoException
    {
        public ActAsNotAllowedException()
            : base()
        {
        }

        public ActAsNotAllowedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public ActAsNotAllowedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// A call whose second argument is an Exception binds to the inner-exception overload
        /// rather than this one, because Exception is a better match than params object[].
        /// </summary>
        public ActAsNotAllowedException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }

        public ActAsNotAllowedException(System.Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
        }

        protected ActAsNotAllowedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
