namespace Dravodor.InternetMail.POP3.Client
{
    /// <summary>
    /// The next command a callback asks the POP3 client to send.
    /// </summary>
    public class Pop3ClientRequest
    {
        public Pop3ClientRequest(Pop3ClientRequestType type)
        {
            Type = type;
        }

        public Pop3ClientRequestType Type { get; private set; }

        /// <summary>The message number; without it LIST and UIDL cover every message.</summary>
        public int? MessageIndex { get; set; }

        /// <summary>The number of body lines TOP returns.</summary>
        public int? LineIndex { get; set; }
    }
}
