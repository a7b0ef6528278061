namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Names of the header fields listed in MailHeaderID, as they are written in a message.
    /// </summary>
    internal static class MailHeaderInfo
    {
        private static readonly string[] _Names =
        {
            "Bcc", "Cc", "Content-Disposition", "Content-ID", "Content-Location", "Content-Transfer-Encoding",
            "Content-Type", "Date", "Disposition-Notification-To", "From", "Importance", "In-Reply-To",
            "Message-ID", "MIME-Version", "References", "Reply-To", "Return-Receipt-To", "Sender", "Subject", "To",
            "X-Priority", "Original-Envelope-Id", "Reporting-MTA", "Final-Recipient", "Original-Recipient",
            "Action", "Status", "Diagnostic-Code", "Reporting-UA", "Original-Message-ID", "Disposition"
        };

        internal static string GetString(MailHeaderID id)
        {
            return _Names[(int)id];
        }
    }
}
