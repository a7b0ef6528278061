/*
 * Tracks whether notifications are enabled for the folder in FolderHolder by storing folder keys
 * in the multi-valued Settings attribute of the object whose OID is the session's acting user.
 * NotificationFolderUniqueName builds the key. CheckNotificationForCurrentFolder reads the stored
 * list and tests whether the key is in it. ChangesNotification reads the list, appends or removes
 * the key, and writes the list back through OpenObject and SaveChanges. FolderHolder must be
 * assigned first: without it the check returns false and ChangesNotification does nothing.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.NotificationConfigurator
{
    using System;
    using System.Linq;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;

    public class NotificationConfiguratorHelper
    {
        #region Fields

        /// <summary>
        /// This property tag is read from the folder holder as the folder's unique name. Its value
        /// is used as it stands.
        /// </summary>
        private static readonly TPropertyTag _FolderUniqueNameTag =
            Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x3837001F");

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public NotificationConfiguratorHelper()
        {
        }

        #endregion

        #region Properties

        public IObjectHolder FolderHolder { get; set; }

        public bool CheckNotificationForCurrentFolder
        {
            get
            {
                // A missing holder, a missing acting user or a missing Settings value all give
                // null here, and each case reads as "not subscribed".
                string[] notificationSettings = this.NotificationSettings;
                if (notificationSettings == null)
                {
                    return false;
                }

                // Membership is an exact string match on the whole composite key, so a folder that
                // has been renamed no longer matches an entry stored under its old display name.
                if (notificationSettings.Contains(this.NotificationFolderUniqueName))
                    return true;

                return false;
            }
        }

        private string[] NotificationSettings
        {
            get
            {
                // Returns null rather than throwing when there is no folder, no acting user or no
                // stored Settings value.
                if (this.FolderHolder == null)
                {
                    return null;
                }

                var storageNotificationOID = this.StorageNotificationOID;
                if (storageNotificationOID.IsEmptyOrUnspecified())
                {
                    return null;
                }

                // Reads one attribute from one object, so the only cell of interest is at [0][0].
                var propertyValues = this.FolderHolder.Session.GetObjectsProperties(
                        new OID[] 
                        { 
                            storageNotificationOID,
                        },
                        new TPropertyTag[] 
                        { 
                            Notification.Attributes.Settings.Tag 
                        });

                if (propertyValues == null || !propertyValues[0][0].Exists)
                {
                    return null;
                }

                return propertyValues[0][0].Property.GetMVstrVal();
            }
        }

        //Возвращается текущий пользователь, от имени которого была получена сессия
        private OID StorageNotificationOID
        {
            get
            {
                // The settings live on the acting user's object, so each user has a separate list
                // of subscribed folders.
                return this.FolderHolder.Session.ActAsUserOID;
            }
        }

        /// <summary>
        /// Builds the key "folderId;uniqueName;displayName;userOid". A missing unique name or
        /// display name becomes an empty segment, so a folder with no display name gives
        /// "id;uniq;;user".
        /// </summary>
        public string NotificationFolderUniqueName
        {
            get
            {
                if (this.FolderHolder == null)
                {
                    return null;
                }

                string folderName = string.Empty;
                if (this.FolderHolder[PropertyTags.DisplayName].Exists)
                {
                    folderName = this.FolderHolder[PropertyTags.DisplayName].StringValue;
                }

                string folderUniqueName = string.Empty;
                if (this.FolderHolder[_FolderUniqueNameTag].Exists)
                {
                    folderUniqueName = this.FolderHolder[_FolderUniqueNameTag].StringValue;
                }

                // The acting user's OID is part of the key, so the same folder gives a different
                // key for each user.
                return string.Format("{0};{1};{2};{3}",
                    this.FolderHolder.Id.ToStringRepresentation(),
                    folderUniqueName,
                    folderName,
                    this.FolderHolder.Session.ActAsUserOID.ToStringRepresentation());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turns notification on or off for the current folder by rewriting the whole Settings list
        /// on the acting user's object.
        /// </summary>
        public void ChangesNotification(bool active)
        {
            var uniqueName = this.NotificationFolderUniqueName;

            // With no FolderHolder the key is null, so the method returns before it reads or
            // writes anything.
            if (string.IsNullOrWhiteSpace(uniqueName))
                return;

            var currentNotificationSettings = this.NotificationSettings;

            // A missing list is treated as empty, so the first activation creates a one-element
            // list.
            if (currentNotificationSettings == null)
                currentNotificationSettings = new string[] { };

            // Activating appends the key without checking whether it is already present, so
            // repeated activation stores copies. Deactivating filters out every copy.
            if (active)
            {
                Array.Resize<string>(ref currentNotificationSettings, currentNotificationSettings.Length + 1);
                currentNotificationSettings[currentNotificationSettings.Length - 1] = uniqueName;
            }
            else
            {
                currentNotificationSettings = currentNotificationSettings.Where(
                    val => val != uniqueName).ToArray();

            }

            // The whole list replaces the old value and is saved at once. The holder is disposed
            // after the save.
            using (var notificationHolder = this.FolderHolder.Session.OpenObject(StorageNotificationOID))
            {
                notificationHolder[Notification.Attributes.Settings.Tag].StringValues = currentNotificationSettings;
                notificationHolder.SaveChanges();
            }
        }

        #endregion
    }
}
