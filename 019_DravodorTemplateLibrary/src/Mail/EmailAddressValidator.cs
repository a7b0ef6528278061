/*
 * Reports whether an address matches the shared SMTP regex instance, returning that IsMatch result
 * directly.
 */
using Dravodor.TemplateLibrary.Regexs;

namespace Dravodor.TemplateLibrary.Mail
{
    public static class EmailAddressValidator
    {
        public static bool IsValidSMTPAddress(string emailAddress)
        {
            return RegexFactory.SMTPRegexFactory.Instance.IsMatch(emailAddress);
        }
    }
}
