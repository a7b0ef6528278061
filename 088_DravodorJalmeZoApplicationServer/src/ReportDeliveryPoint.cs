namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// Possible values for a PidTagReportDestinationName
    /// </summary>
    public enum ReportDeliveryPoint
    {
        /// <summary>
        /// Report to PUBLIC_UA
        /// </summary>
        PUBLIC_UA = 0,
        /// <summary>
        /// Report to a PRIVATE_UA
        /// </summary>
        PRIVATE_UA = 1,
        /// <summary>
        /// Report to an MS
        /// </summary>
        MS = 2,
        /// <summary>
        /// Report to an ML
        /// </summary>
        ML = 3,
        /// <summary>
        /// Report to a PDAU
        /// </summary>
        PDAU = 4,
        /// <summary>
        /// Report to a PDS_PATRON 
        /// </summary>
        PDS_PATRON = 5,
        /// <summary>
        /// Report to any other AU 
        /// </summary>
        OTHER_AU = 6,
    };
}
