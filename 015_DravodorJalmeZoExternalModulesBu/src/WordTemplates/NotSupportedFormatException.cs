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
        /// Forwards to the format overload with no args, so braces in message must be valid format
        /// syntax.
        /// </summary>
        public NotSupportedFormatException(string message, Exception innerException)
            : this(innerException, message, innerException)
        {
        }

        /// <summary>
        /// message is a composite format string filled from args.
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
        /// Lets the exception cross serialization boundaries.
        /// </summary>
        protected NotSupportedFormatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
