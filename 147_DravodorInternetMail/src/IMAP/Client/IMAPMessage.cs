namespace Dravodor.InternetMail.IMAP.Client
{
    /// <summary>
    /// A message in the IMAP inbox.
    /// </summary>
    public class IMAPMessage
    {
        /// <summary>The message's unique id in the mailbox.</summary>
        public string MessageUIDL { get; set; }
    }
}
