namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// An account on an outside mail server, with its SMTP and POP3 passwords (kept by the base
    /// class, where the mail transport module (182) reads them) and the account's own settings.
    /// </summary>
    [System.Serializable]
    public class ExternalMailServerAccountSettings : MailServerAccountSettings
    {
        /// <summary>The account object's and its owner's ids, as text.</summary>
        public string AccountID { get; set; }

        public string UserID { get; set; }

        public string AccountName { get; set; }

        public string Name { get; set; }

        public int MaximumMessagesCountToDownload { get; set; }

        public bool DisableAccount { get; set; }

        public bool AllowMessageDeletionViaPOP3 { get; set; }

        /// <summary>Whether the owner was told that the account cannot be reached.</summary>
        public bool UnableConnectMessageSend { get; set; }

        public System.DateTime LastSuccessfulConnection { get; set; }
    }
}
