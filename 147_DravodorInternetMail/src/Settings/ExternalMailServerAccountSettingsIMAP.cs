namespace Dravodor.InternetMail.Settings
{
    /// <summary>
    /// An IMAP account on an outside mail server, with its password (kept by the base class, where
    /// the mail transport module (182) reads it) and the account's own settings.
    /// </summary>
    public class ExternalMailServerAccountSettingsIMAP : MailServerAccountSettingsIMAP
    {
        /// <summary>The account object's and its owner's ids, as text.</summary>
        public string AccountID { get; set; }

        public string UserID { get; set; }

        public string AccountName { get; set; }

        public string Name { get; set; }

        public int MaximumMessagesCountToDownload { get; set; }

        public bool DisableAccount { get; set; }

        public bool AllowMessageDeletionViaIMAP { get; set; }

        public System.DateTime LastSuccessfulConnection { get; set; }
    }
}
