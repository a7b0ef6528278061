using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms {
    /// <summary>
    /// An exception thats raise when form should be closed but not in common way
    /// </summary>
    [Serializable]
    public class ShutdownFormException : Exception {
        /// <summary>
        /// The standard exception constructor set, including the protected serialization
        /// constructor that the Serializable attribute needs.
        /// </summary>
        public ShutdownFormException() {}
        public ShutdownFormException(string message) : base(message) {}
        public ShutdownFormException(string message, Exception inner) : base(message, inner) {}

        protected ShutdownFormException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) {}
    }
}
