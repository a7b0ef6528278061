/*
 * Computes the notification folders of one user and, on first use, initializes that user's stored
 * notification settings from the administrative settings. NotificationInfo reads the user's
 * already-loaded flag, Settings lines and both entry points in one call. When the flag is not
 * true, it builds per-user lines with _GetUserSettingsFromAdminSettings, which searches the user's
 * mail and document trees through FoldersCollector. It saves those lines together with the flag
 * through the admin session. It then returns the user's storages, the inbox when notifications
 * apply to it, and one folder for each settings line.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using System;
    using System.Collections.Generic;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;
    using Allied = Dravodor.JalmeZo.ApplicationServer;

    using Foundation = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using Dravodor.TemplateLibrary;
    class UserNotificationData
    {
        DS.OID _UserID;
        /// <summary>
        /// Session acting as the user; used for every read, the inbox lookup and the read-rights
        /// check.
        /// </summary>
        ISession _SessionUser;
        /// <summary>
        /// Admin session; used to save the user's settings and to find the inbox's parent and
        /// owner.
        /// </summary>
        ISession _SessionAdmin;
        public UserNotificationData(DS.OID userID, ISession session, ISession sessionAdmin)
        {
            _SessionUser = session;
            _SessionAdmin = sessionAdmin;
            _UserID = userID;
        }
        /// <exception cref="DS.ObjectNotExist"></exception>
        public NotificationData NotificationInfo
        {
            get
            {
                ObjectDataManagment.IObjectDataManager obj = _SessionUser.ObjectDataManager;
                // The four properties come back in request order, so indexes 0 to 3 are the flag,
                // Settings, private entry point and entry point. A returned tag that differs from
                // the requested one means that property is missing.
                var props = obj.GetProperties(
                    _UserID,
                    new DS.TPropertyTag[]{
                    Schema.Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag,
                    Schema.Notification.Attributes.Settings.Tag,
                    AccessControl.Schema.PropertyTags.UserPrivateEntryPoint,
                    AccessControl.Schema.PropertyTags.UserEntryPoint
                });
                // A null answer is reported as the user object not existing.
                if (props == null)
                {
                    throw new DS.ObjectNotExist();
                }
                
                // Both roots start as Unspecified and stay so when the user lacks the property,
                // which keeps them out of the storages and out of the folder search.
                DS.OID mailRoot = Converters.OID.Unspecified;
                if (props[2].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
                {
                    mailRoot = props[2].Value.GetoidVal();
                }
                DS.OID edmsRoot = Converters.OID.Unspecified;
                if (props[3].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserEntryPoint))
                {
                    edmsRoot = props[3].Value.GetoidVal();
                }

                bool notificationAlreadyLoadedFormAdministrativeSettings = false;
                if (props[0].PropertyTag.IsEquals(Schema.Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag))
                {
                    notificationAlreadyLoadedFormAdministrativeSettings = props[0].Value.GetbVal();
                }
                
                string[] settings = null;
                // When the flag is false or missing, any Settings value already on the user is
                // ignored and rebuilt from the admin settings.
                if (!notificationAlreadyLoadedFormAdministrativeSettings)
                {
                    // load user settings from admin settings and save it
                    var adminSettings = obj.GetProperties(Schema.NotificationDictionary.ObjectOID,
                        new DS.TPropertyTag[] { Schema.Notification.Attributes.Settings.Tag });
                    // Without admin settings nothing is saved and settings stays null, so the next
                    // read attempts the initialization again.
                    if (adminSettings != null && adminSettings[0].PropertyTag.IsEquals(Schema.Notification.Attributes.Settings.Tag))
                    {
                        var sett = adminSettings[0].Value.GetMVstrVal();
                        var settForUser = _GetUserSettingsFromAdminSettings(sett, mailRoot, edmsRoot);
                        // Null here means the admin settings had no lines. An empty array, meaning
                        // no folder matched, is still saved and marks the user as initialized with
                        // no folders.
                        if (settForUser != null)
                        {
                            List<DS.ObjectProperty> propsToSet = new List<DS.ObjectProperty>();
                            propsToSet.Add(Converters.Properties.ObjectPropertyBuilder.Create(true, Schema.Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag));
                            propsToSet.Add(Converters.Properties.ObjectPropertyBuilder.Create(settForUser, Schema.Notification.Attributes.Settings.Tag));
                            // The flag and the new lines are saved together on the user object;
                            // from then on the else branch below reads them back.
                            _SessionAdmin.ObjectDataManager.SetProperties(_UserID, propsToSet.ToArray());
                            settings = settForUser;
                        }
                    }
                }
                else if (props[1].PropertyTag.IsEquals(Schema.Notification.Attributes.Settings.Tag))
                {
                    settings = props[1].Value.GetMVstrVal();
                }

                // The mail root is listed first, then the document root, each with its display
                // name.
                var storages = new List<NotificationData.Storage>();
                if (!mailRoot.IsEmptyOrUnspecified())
                {
                    NotificationData.Storage mailstorage = new NotificationData.Storage();
                    mailstorage.StorageOID = mailRoot;
                    mailstorage.StorageStringView = obj.GetObjectDisplayName(mailRoot);
                    storages.Add(mailstorage);
                }
                if (!edmsRoot.IsEmptyOrUnspecified())
                {
                    NotificationData.Storage edmsroot = new NotificationData.Storage();
                    edmsroot.StorageOID = edmsRoot;
                    edmsroot.StorageStringView = obj.GetObjectDisplayName(edmsRoot);
                    storages.Add(edmsroot);
                }

                // This check runs after the settings step, so a user without roots but with admin
                // settings fails earlier, inside _GetUserSettingsFromAdminSettings.
                if (storages.Count == 0)
                {
                    throw new ApplicationException("User has no mail and document roots (damaged or deleted user)");
                }

                var notifications = new List<NotificationFolder>();

                DS.OID inboundFolder = _SessionUser.MessagingManager.GetSpecialMessagingFolder(Messaging.SpecialMessagingFolder.Inbox);
                // The inbox is offered only if it exists, the acting session can read it, its
                // DoNotNotifyNewMessages is not true, and the owner of its parent equals the
                // session's current user.
                if (!inboundFolder.IsEmptyOrUnspecified())
                {
                    if (_SessionUser.ObjectDataManager.AccessControlManager.CanIReadObjects(new [] { inboundFolder })[0]) 
                    {
                        bool doNotNotifyNewMessages = false;
                        var inbbox = obj.GetProperties(
                            inboundFolder,
                            new DS.TPropertyTag[] { Messaging.Schema.InboundMessagesFolder.Attributes.DoNotNotifyNewMessages.Tag });
                        if (inbbox != null && inbbox.Length > 0)
                        {
                            if (inbbox[0].PropertyTag.IsEquals(Messaging.Schema.InboundMessagesFolder.Attributes.DoNotNotifyNewMessages.Tag))
                            {
                                doNotNotifyNewMessages = inbbox[0].Value.GetbVal();
                            }
                        }
                        if (!doNotNotifyNewMessages)
                        {
                            //только своего пользователя - у админа - инбоксы всех
                            DS.OID inboxesAssistant = _SessionAdmin.ObjectDataManager.AccessControlManager.GetParent(inboundFolder);
                            DS.OID inboxesOwnerUser = _SessionAdmin.ObjectDataManager.AccessControlManager.GetOwner(inboxesAssistant);
                            // The parent and its owner were read through the admin session; a
                            // mismatch with the current user turns notification off for this
                            // inbox.
                            if (!Converters.OID.Equals(_SessionUser.AccessControlManager.CurrentUserOID, inboxesOwnerUser))
                            {
                                doNotNotifyNewMessages = true;
                            }
                            if (!doNotNotifyNewMessages)
                            {
                                NotificationFolder notifInboundInfo = new NotificationFolder();
                                notifInboundInfo.FolderDisplayName = obj.GetObjectDisplayName(inboundFolder);
                                notifInboundInfo.FolderOID = inboundFolder;
                                notifInboundInfo.UserOID = _UserID;
                                // The inbox entry has no unique name, unlike the entries built
                                // from settings lines.
                                notifInboundInfo.FolderUniqueName = null;
                                notifications.Add(notifInboundInfo);
                            }
                        }
                    }
                }

                if (settings != null && settings.Length > 0)
                {
                    for (int i = 0; i < settings.Length; i++)
                    {
                        // Each line is split on ';' into folder OID, unique name and display name,
                        // and lines with fewer than three fields are skipped. A fourth field, the
                        // user ID appended by _GetUserSettingsFromAdminSettings, is ignored here.
                        // Example: 'F1;Reports;Monthly;U7' gives folder F1 with unique name
                        // Reports and display name Monthly.
                        string[] folder = settings[i].Split(';');
                        if (folder != null && folder.Length >= 3)
                        {
                            DS.OID folderID = Converters.OID.FromString(folder[0]);
                            string uniqName = folder[1];
                            string displayName = folder[2];
                            NotificationFolder notifInfo = new NotificationFolder();
                            notifInfo.FolderDisplayName = displayName;
                            notifInfo.FolderOID = folderID;
                            notifInfo.UserOID = _UserID;
                            notifInfo.FolderUniqueName = uniqName;
                            notifications.Add(notifInfo);
                        }
                    }
                }
                return new NotificationData
                {
                    UserOID = _UserID,
                    Storages = storages.ToArray(),
                    NotificationFolders = notifications.ToArray()
                };
            }
        }
        /// <summary>
        /// loads folders from admin settings for user, appends user information as the fourth field
        /// </summary>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        private string[] _GetUserSettingsFromAdminSettings(
            string[] settingsLines, 
            DS.OID mailRoot, 
            DS.OID edmsRoot)
        {
            // Null or empty admin settings give null, which the caller treats as nothing to save.
            if (settingsLines == null || settingsLines.Length == 0)
            {
                return null;
            }
            // load folderIDs, uniqNames, displayNames from settings
            // (filter settingLines)
            // 4. collect folders
            // 5. fill result
            List<DS.OID> startFolders = new List<DS.OID>();
            // The mail root is searched before the document root, and both trees are searched in a
            // single collector call.
            if (!mailRoot.IsEmptyOrUnspecified())
            {
                startFolders.Add(mailRoot);
            }
            if (!edmsRoot.IsEmptyOrUnspecified())
            {
                startFolders.Add(edmsRoot);
            }
            // Reached only when the admin settings have lines, so a user without roots fails here
            // rather than at the storage check in NotificationInfo.
            if (startFolders.Count == 0)
            {
                throw new ApplicationException(string.Format("User {0} has no mail or document folders roots", _UserID.ToStringRepresentation()));
            }
            // 4.
            ObjectDataManagment.IObjectDataManager obj = _SessionUser.ObjectDataManager;
            List<string> lines = new List<string>();
            FoldersCollector collector = new FoldersCollector(obj);
            // The admin settings lines are passed as the unique-name filter, and only descendants
            // of the roots can be returned.
            var collection = collector.LoadFoldersWithUniqNames(startFolders.ToArray(), settingsLines);
            foreach (var kv in collection)
            {
                // Each found folder becomes 'id;unique name;display name;user id', the format that
                // NotificationInfo splits back into fields.
                FolderInfo fi = kv.Value;
                //5.
                string line = string.Format("{0};{1};{2};{3}",
                        fi.ID.ToStringRepresentation(),
                        fi.UniqName,
                        fi.Name,
                        _UserID.ToStringRepresentation());
                lines.Add(line);
            }
            // Order follows the dictionary's enumeration; an empty array means no folder matched.
            return lines.ToArray();
        }
    }
}
