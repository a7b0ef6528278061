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
        /// Passes innerException as the first argument so this call goes to the format overload.
        /// That overload runs message through string.Format, so braces in message must be escaped.
        /// </summary>
        public DataBaseFaultException(string message, Exception innerException) : this(innerException, message, innerException) { }

        /// <summary>
        /// The message is always formatted, even with no args, so a literal "{" or "}" throws
        /// FormatException.
        /// </summary>
        public DataBaseFaultException(string message, params object[] args) : base(string.Format(message, args)) { }

        public DataBaseFaultException(Exception innerException, string message, params object[] args) : base(string.Format(message, args), innerException) { }

        protected DataBaseFaultException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
