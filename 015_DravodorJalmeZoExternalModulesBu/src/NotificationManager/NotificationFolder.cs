/*
 * Describes one notification folder by folder identifier, unique name, display name and owning
 * user, and can be built from a semicolon-separated settings string. Both identifiers start as
 * OID.Unspecified, so IsValid stays false until each one is set.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using System;


    using Dravodor.JalmeZo.ApplicationServer.Converters;

    [Serializable]
    public class NotificationFolder
    {
        public NotificationFolder()
        {
            this.UserOID = OID.Unspecified;
            this.FolderOID = OID.Unspecified;
        }

        /// <summary>
        /// Expects "folderOID;uniqueName;displayName;userOID", and a null string throws at Split.
        /// Parts that are empty or missing, and identifiers not exactly 40 characters long, are
        /// skipped and keep their defaults. For example, 40 hex characters followed by ";Inbox" set
        /// FolderOID and FolderUniqueName but leave UserOID unspecified, so IsValid returns false.
        /// </summary>
        public NotificationFolder(string settings)
        {
            this.UserOID = OID.Unspecified;
            this.FolderOID = OID.Unspecified;

            string[] comps = settings.Split(';');
            // The 40-character check keeps parts of any other length from reaching OID.FromString.
            if (comps.Length >= 1 && !string.IsNullOrEmpty(comps[0]) && comps[0].Length == 40)
                this.FolderOID = OID.FromString(comps[0]);

            if (comps.Length >= 2 && !string.IsNullOrEmpty(comps[1]))
                this.FolderUniqueName = comps[1];

            if (comps.Length >= 3 && !string.IsNullOrEmpty(comps[2]))
                this.FolderDisplayName = comps[2];

            if (comps.Length >= 4 && !string.IsNullOrEmpty(comps[3]) && comps[3].Length == 40)
                this.UserOID = OID.FromString(comps[3]);
        }

        /// <summary>
        /// True only when both identifiers are neither empty nor unspecified; the names play no
        /// part.
        /// </summary>
        public bool IsValid()
        {
            return !DS.OIDExtensions.IsEmptyOrUnspecified(this.FolderOID) && !DS.OIDExtensions.IsEmptyOrUnspecified(this.UserOID);
        }

        public DS.OID UserOID { get; set; }

        public DS.OID FolderOID { get; set; }

        public string FolderUniqueName { get; set; }

        public string FolderDisplayName { get; set; }
    }
}
