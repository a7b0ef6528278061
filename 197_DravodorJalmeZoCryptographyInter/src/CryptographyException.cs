using System;

namespace Dravodor.JalmeZo.Cryptography.Inter
{
    /// <summary>
    /// The error of a cryptographic operation, with the status that tells callers how to treat it
    /// (the type was missing from the part; written from its callers).
    /// </summary>
    public class CryptographyException : Exception
    {
        public CryptographyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The status of the error.
        /// </summary>
        public ExceptionStatus Status { get; set; }
    }
}
