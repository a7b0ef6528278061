namespace Dravodor.InternetMail.POP3
{
    /// <summary>
    /// A message in a POP3 mailbox: its number, unique id and size.
    /// </summary>
    public class POP3Message
    {
        public int MessageNr { get; set; }

        public string MessageID { get; set; }

        public long MessageSize { get; set; }

        /// <summary>Set by DELE; the message is removed when the session ends with QUIT.</summary>
        public bool MarkedForDelete { get; set; }
    }
}
