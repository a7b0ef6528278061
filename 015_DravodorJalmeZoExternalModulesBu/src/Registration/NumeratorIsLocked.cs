using System;
using System.Runtime.Serialization;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Thrown when a numerator is locked.
    /// </summary>
    [Serializable]
    public class NumeratorIsLocked : JalmeZoException
    {
        public NumeratorIsLocked()
            : base()
        {
        }

        public NumeratorIsLocked(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes the inner exception both as the format argument and as the cause, so any {0} in
        /// the message is filled with the inner exception. A message that is not a valid pattern is
        /// used as it is.
        /// </summary>
        public NumeratorIsLocked(string message, Exception innerException)
            : base(FormatWithInner(message, innerException), innerException)
        {
        }

        private static string FormatWithInner(string message, Exception innerException)
        {
            try
            {
                return String.Format(message, innerException);
            }
            catch (FormatException)
            {
                return message;
            }
        }

        /// <summary>
        /// Message is used as a String.Format pattern, so stray braces in it throw a
        /// FormatException.
        /// </summary>
        public NumeratorIsLocked(string message, params object[] args)
            : base(String.Format(message, args))
        {
        }

        public NumeratorIsLocked(Exception innerException, string message, params object[] args)
            : base(String.Format(message, args), innerException)
        {
        }

        /// <summary>
        /// Needed so the exception can be deserialized, for example when it crosses a process
        /// boundary.
        /// </summary>
        protected NumeratorIsLocked(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }
}
