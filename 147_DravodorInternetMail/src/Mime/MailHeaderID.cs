namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// The header fields the library reads and writes itself; MailHeaderInfo gives their names.
    /// </summary>
    internal enum MailHeaderID
    {
        Bcc,
        Cc,
        ContentDisposition,
        ContentID,
        ContentLocation,
        ContentTransferEncoding,
        ContentType,
        Date,
        DispositionNotificationTo,
        From,
        Importance,
        InReplyTo,
        MessageID,
        MimeVersion,
        References,
        ReplyTo,
        ReturnReceiptTo,
        Sender,
        Subject,
        To,
        XPriority,
        OriginalEnvelopeID,
        ReportingMTA,
        FinalRecipient,
        OriginalRecipient,
        Action,
        Status,
        DiagnosticCode,
        ReportingUA,
        OriginalMessageID,
        Disposition
    }
}
