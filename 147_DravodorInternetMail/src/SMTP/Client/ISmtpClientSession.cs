using System.Collections.Generic;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The client side of an SMTP session, as SmtpClientBase drives it.
    /// </summary>
    public abstract class ISmtpClientSession : NetworkSessionBase
    {
        /// <summary>The name the client gives itself in EHLO/HELO.</summary>
        public abstract string FQDN { get; set; }

        public abstract string Hostname { get; set; }

        /// <summary>The current state is First; states to come follow it.</summary>
        public abstract LinkedList<SmtpClientState> States { get; }

        /// <summary>Recipients sent with RCPT whose replies have not been read yet.</summary>
        public abstract LinkedList<string> Rcpts { get; }

        public abstract IEnumerator<string> Addresses { get; set; }

        public abstract Dictionary<string, object> CustomData { get; }

        public abstract ISMTPResponseParser MultiLineParser { get; }

        /// <summary>The SIZE the server announced.</summary>
        public abstract int OptionMaxMessageSize { get; set; }

        public abstract AuthenticationType AuthenticationType { get; }

        public abstract void ResetOptions();

        public abstract void SetOptionSupported(SmtpClientOptions option);

        public abstract bool GetOptionSupported(SmtpClientOptions option);

        public abstract void CompleteAuthentification();
    }
}
