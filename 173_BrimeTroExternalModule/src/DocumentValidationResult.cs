/*
 * Outcome of the check before sending: a message plus flag bits where zero means success, so
 * problems combine, e.g. Error | NoFiles gives 5.
 */
using System;

namespace BrimeTro.ExternalModule
{
    [Flags]
    public enum DocumentSendCheckResult
    {
        Success = 0,
        Error = 1,
        DigitalSignaturesNotFoundForSomeFiles = 2,
        NoFiles = 4
    }

    [Serializable]
    public class DocumentValidationResult
    {
        public string Message { get; set; }
        public DocumentSendCheckResult Result { get; set; }
    }
}
