/*
 * Bundles a sender context, account settings, login, authentication type and a progress value as
 * public fields with no behaviour.
 */
using Dravodor.InternetMail.Settings;
using Dravodor.InternetMail.Authentication;

namespace Dravodor.InternetMail.SMTP.Client
{
    internal class SubmittingStateObject
    {
        public SMTPSenderContext SenderContext;
        public ExternalMailServerAccountSettings ExternalMailServerAccountSettings;
        public int ProgressItemValue;
        public string Login;
        public AuthenticationType AuthenticationType;
    }
}
