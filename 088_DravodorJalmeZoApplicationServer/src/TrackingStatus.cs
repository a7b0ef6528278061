namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// Constants for the delivery request type enumeration
    /// </summary>
    public enum TrackingStatus
    {
        /// <summary>
        /// Tracking type is not defined
        /// </summary>
        olTrackingNone = 0,

        /// <summary>
        /// Recipient was delivered
        /// </summary>
        olTrackingDelivered = 1,

        /// <summary>
        /// Recipient was not delivered
        /// </summary>
        olTrackingNotDelivered = 2,

        /// <summary>
        /// Recipient not read
        /// </summary>
        olTrackingNotRead = 3,

        /// <summary>
        /// Message recall was failed
        /// </summary>
        olTrackingRecallFailure = 4,

        /// <summary>
        /// Message recall was succeeded
        /// </summary>
        olTrackingRecallSuccess = 5,

        /// <summary>
        /// Recipient read the message
        /// </summary>
        olTrackingRead = 6,

        /// <summary>
        /// Replied
        /// </summary>
        olTrackingReplied = 7
    }
}
