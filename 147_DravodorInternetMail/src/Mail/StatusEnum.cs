namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// Outcome of delivering to one recipient. The code names the three outcomes in more than one
    /// way (the transport's SENT/QUE/KO, the sender's Success/ReopenConnection/Fail, the report's
    /// Recipient*/TransientFailure); the names of one outcome share its value.
    /// </summary>
    public enum StatusEnum
    {
        /// <summary>Delivered (2xx reply).</summary>
        SENT = 0,
        Success = SENT,
        RecipientDelivered = SENT,

        /// <summary>Temporary failure (4xx reply): try another host or send again later.</summary>
        QUE = 1,
        ReopenConnection = QUE,
        TransientFailure = QUE,

        /// <summary>Permanent failure (5xx reply or no server reached).</summary>
        KO = 2,
        Fail = KO,
        RecipientFailed = KO
    }
}
