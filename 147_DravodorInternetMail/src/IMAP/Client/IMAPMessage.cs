namespace Dravodor.InternetMail.IMAP.Client
{
    /// <summary>
    /// A message in the IMAP inbox.
    /// </summary>
    public class IMAPMessage
    {
        /// <summary>The message's unique id in the mailbox.</summary>
        public string MessageUIDL { get; set; }

        /// <summary>Whether the message is to be removed from the mailbox once it is fetched.</summary>
        public bool MarkedForDelete { get; set; }
    }
}
