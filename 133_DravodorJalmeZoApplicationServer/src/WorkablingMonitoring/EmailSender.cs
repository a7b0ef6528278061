/*
 * Sends one email per recipient about a monitored error, using the SMTP server, port, sender
 * address and password from ISettings. The subject joins the product name, module name and
 * subject, and the body is the error time followed by the error text.
 */
using System;
using System.Net;
using System.Net.Mail;

using Dravodor.JalmeZo;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;

namespace  Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    class EmailSender : IEmailSender
    {
        public EmailSender()
        { 
        }

        public void SendEventEmail(ISettings settings, MonitoringFile monitoringFile)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            if (monitoringFile == null)
            {
                throw new ArgumentNullException("monitoringFile");
            }

            string recipientAddressesJoined = settings.RecipientAddresses;
            string senderAddress = settings.SenderAddress;
            string smtpServer = settings.SMTPServer;
            int port = settings.Port;
            string password = settings.Password;

            // Recipients are separated by ';'. For example, "a; ;b" gives three parts; the blank
            // one is skipped after trimming, so two messages are sent.
            string[] recipients = recipientAddressesJoined.Split(new char[]{';'});

            foreach(string recipient in recipients)
            {
                string trimmedRecipient = recipient.Trim();
                if (trimmedRecipient.Length == 0)
                {
                    continue;
                }
                using (MailMessage message = new MailMessage(senderAddress, trimmedRecipient))
                {
                message.Subject = string.Format("{0} - {1} - {2}", ProductName.Name, monitoringFile.ModuleName, monitoringFile.Subject);
                message.Body =string.Format("{0}{1}{2}", monitoringFile.ErrorTime.ToString(), System.Environment.NewLine, monitoringFile.Error);

                // A new SmtpClient is used for each recipient, with SSL on and the sender address
                // as the login name.
                using (SmtpClient SMTPClient = new SmtpClient(smtpServer))
                {
                SMTPClient.Port = port;
                NetworkCredential nc = new NetworkCredential(senderAddress, password);
                SMTPClient.Credentials = nc;
                SMTPClient.EnableSsl = true;

                // Sending is synchronous. An exception here leaves the loop, so recipients after
                // the failing one get no mail.
                SMTPClient.Send(message);
                }
                }
            }
        }
    }
}
