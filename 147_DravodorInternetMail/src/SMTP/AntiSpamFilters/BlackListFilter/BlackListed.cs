namespace Dravodor.InternetMail.SMTP.AntiSpamFilters.BlackListFilter
{
    /// <summary>
    /// The result of a DNS blacklist lookup: listed or not, and by which server.
    /// </summary>
    public class BlackListed
    {
        public BlackListed(bool isListed, string blackListServer)
        {
            IsListed = isListed;
            BlackListServer = blackListServer;
        }

        public bool IsListed { get; private set; }

        public string BlackListServer { get; private set; }
    }
}
