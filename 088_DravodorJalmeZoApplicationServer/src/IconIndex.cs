namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    ///  Represents mail message icon
    /// </summary>
    public enum IconIndex
    {
        /// <summary>
        /// No icon
        /// </summary>
        None = -1,
        /// <summary>
        /// Report available icon
        /// </summary>
        ReportAvailable = 270,
    }
}
