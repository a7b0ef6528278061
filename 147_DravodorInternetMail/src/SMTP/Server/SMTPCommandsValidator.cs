using Dravodor.InternetMail.SMTP.Client;

namespace Dravodor.InternetMail.SMTP.Server
{
    /*
        EHLO | HELO -------> MAIL ------------> RCPT  ---------> DATA = BDAT [must be preceded by at least one RCPT command]
        ^                          -------> BDAT -----
        |                         ----------------- -|
        |                        |                  |
        |                        |               RSET or new MAIL command (new transaction)
        |                        |
        | -------------------> new transaction 
    */
    class SMTPCommandsValidator
    {
        public SMTPCommandsValidator()
        {
        }

        public void Reset() 
        {
            Authenticated   = false;
            MailFromOK      = false;
            RcptToIsOK      = false;
            LastBDATisOK    = false;

        }

        public bool HeloOK { get; set; }
        //
        //AUTH (mandatory)
        public bool Authenticated { get; set; }

        //
        //MAIL (mandatory)
        public bool MailFromOK { get; set; }

        //
        //RCPT (mandatory)
        public bool RcptToIsOK { get; set; }

        //
        //BDAT (optional)
        public bool LastBDATisOK { get; set; }


        public bool MayHandleMAIL  { get { return HeloOK && !MailFromOK; } }
        public bool MayHandleRCPT  { get { return MailFromOK; } }
        public bool MayHandleDATA  { get { return RcptToIsOK; } }
        public bool MayHandleBDAT  { get { return RcptToIsOK && !LastBDATisOK; } }
        public bool MayHandleAUTH { get { return  !Authenticated; } }

    
    }
}
