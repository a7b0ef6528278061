namespace Dravodor.InternetMail
{
    /// <summary>
    /// Texts of the reports the library writes (the part came without its resource file; written
    /// from the callers).
    /// </summary>
    internal static class Resource
    {
        /// <summary>Format: {0} the subject of the undelivered message.</summary>
        internal static string SubjectNotDeliveryReport { get { return "Undeliverable: {0}"; } }

        /// <summary>Format: {0} the subject of the delivered message.</summary>
        internal static string SubjectDeliveryReport { get { return "Delivered: {0}"; } }
    }
}
