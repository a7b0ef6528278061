/*
 * Tracks which SMTP commands a session has completed, and from those flags decides whether MAIL,
 * RCPT, DATA, BDAT or AUTH may be handled next.
 */
namespace Dravodor.InternetMail.SMTP.Server {
    internal class SMTPCommandsValidator {
        /// <summary>
        /// HeloOK is left set, so after a reset a new MAIL can be accepted without repeating HELO.
        /// </summary>
        public void Reset()
        {
            Authenticated = false;
            MailFromOK = false;
            RcptToIsOK = false;
            LastBDATisOK = false;
        }

        public bool HeloOK { get; set; }

        public bool Authenticated { get; set; }

        public bool MailFromOK { get; set; }

        public bool RcptToIsOK { get; set; }

        public bool LastBDATisOK { get; set; }

        public bool MayHandleMAIL { get { return HeloOK && !MailFromOK; } }

        public bool MayHandleRCPT { get { return MailFromOK; } }

        public bool MayHandleDATA { get { return RcptToIsOK; } }

        public bool MayHandleBDAT { get { return RcptToIsOK && !LastBDATisOK; } }

        public bool MayHandleAUTH { get { return !Authenticated; } }
    }
}
