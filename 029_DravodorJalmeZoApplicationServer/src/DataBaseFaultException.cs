using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// Исключительная ситуация для любых ошибок при работе с БД.
    /// </summary>
    [Serializable]
    public class DataBaseFaultException : Exception
    {
        public DataBaseFaultException() { }

        public DataBaseFaultException(string message) : base(message) { }

        /// <summary>
        /// Passes message and innerException straight to the base constructor.
        /// The message is not run through string.Format, so braces in message need no escaping.
        /// </summary>
        public DataBaseFaultException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// The message is always formatted, even with no args, so a literal "{" or "}" throws
        /// FormatException.
        /// </summary>
        public DataBaseFaultException(string message, params object[] args) : base(string.Format(message, args)) { }

        public DataBaseFaultException(Exception innerException, string message, params object[] args) : base(string.Format(message, args), innerException) { }

        protected DataBaseFaultException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
