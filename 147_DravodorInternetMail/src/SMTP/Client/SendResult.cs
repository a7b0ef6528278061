using Dravodor.InternetMail.Mail;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The server's answer for one recipient: the reply code and text, and the outcome it means.
    /// </summary>
    public class SendResult
    {
        public SendResult(string to, string message, int status, ISMTPTrySendToHost host)
        {
            To = to;
            Message = message;
            Status = status;
            SuccessSenderInformation = host;
        }

        public string To { get; private set; }

        public string Message { get; private set; }

        /// <summary>The SMTP reply code.</summary>
        public int Status { get; private set; }

        /// <summary>The host that answered, when known.</summary>
        public ISMTPTrySendToHost SuccessSenderInformation { get; private set; }

        /// <summary>2xx: sent; 4xx: temporary, try again; anything else: failed.</summary>
        public StatusEnum StatusCode
        {
            get
            {
                if (Status >= 200 && Status < 300)
                {
                    return StatusEnum.SENT;
                }
                return Status >= 400 && Status < 500 ? StatusEnum.QUE : StatusEnum.KO;
            }
        }
    }
}
