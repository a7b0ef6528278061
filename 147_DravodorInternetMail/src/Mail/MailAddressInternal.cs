namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// The pieces of a parsed address: display name, local part and domain.
    /// </summary>
    internal class MailAddressInternal
    {
        internal MailAddressInternal(string displayName, string userName, string domain)
        {
            DisplayName = displayName;
            UserName = userName;
            Domain = domain;
        }

        internal string DisplayName { get; private set; }

        internal string UserName { get; private set; }

        internal string Domain { get; private set; }
    }
}
