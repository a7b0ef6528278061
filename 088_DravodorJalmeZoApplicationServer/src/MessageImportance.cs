namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// Constants for the message importance
    /// </summary>
    public enum MessageImportance
    {
        /// <summary>
        /// Low importance
        /// </summary>
        Low = 0,
        /// <summary>
        /// Normal importance
        /// </summary>
        Medium = 1,
        /// <summary>
        /// High importance
        /// </summary>
        High = 2
    }
}
