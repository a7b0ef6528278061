/*
 * Serializable holder pairing a user identifier with that user's notification folders and,
 * optionally, storages each given as an identifier plus display text. The constructors store the
 * arrays they receive without copying them.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    [Serializable]
    public class NotificationData
    {
        /// <summary>
        /// Keeps a parameterless constructor for code that creates the object first and fills the
        /// properties afterwards.
        /// </summary>
        public NotificationData()
        {
        }

        public NotificationData(OID userOID, NotificationFolder[] notificationFolders)
        {
            this.UserOID = userOID;
            this.NotificationFolders = notificationFolders;
        }

        /// <summary>
        /// Chains to the two-argument constructor and then adds storages; through the other
        /// constructors Storages stays null.
        /// </summary>
        public NotificationData(OID userOID, NotificationFolder[] notificationFolders, Storage[] storages)
            : this(userOID, notificationFolders)
        {
            this.Storages = storages;
        }

        [Serializable]
        public class Storage
        {
            public OID StorageOID { get; set; }
            public string StorageStringView { get; set; }
        }

        public OID UserOID { get; set; }

        public NotificationFolder[] NotificationFolders { get; set; }

        public Storage[] Storages { get; set; }
    }
}
