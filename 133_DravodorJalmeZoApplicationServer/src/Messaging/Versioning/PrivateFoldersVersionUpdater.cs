/*
 * Brings the users' private folders storage up to schema version 4. It reads the stored version
 * from the storage object, runs each missing stage in ascending order and writes the new version
 * back. Stages 0 and 1 tag the contacts subfolders of each child folder of the storage with the
 * contacts category, and record the first such subfolder on its parent. Stages 2 and 3 reset
 * inheritance on the storage, give administrators full rights there, and give each user full
 * rights on their own private folder.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Versioning
{
    class PrivateFoldersVersionUpdater
    {
        public static void Update(ISession session)
        {
            // Stays 0 when the storage has no Version property, or when the first returned
            // property's tag type differs from the Version tag. A missing version therefore runs
            // every stage.
            int newVersion = 0;
            DS.ObjectProperty[] props = session.ObjectDataManager.GetProperties(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID,
                Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version);
            if (props != null && props[0].PropertyTag.Type ==
                Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version.Type)
            {
                newVersion = props[0].Value.GetlVal();
            }

            // Caps the start stage at 4, so a stored version of 4 or higher skips all work and
            // leaves the stored value untouched.
            int maxVersion = Math.Min(newVersion, 4);

            if (maxVersion < 4)
            {
                for (; maxVersion < 4; maxVersion++)
                {
                    // maxVersion doubles as the stage index. For example, stored 0 runs stages 0,
                    // 1, 2, 3. A negative stored value first passes through the default branch
                    // until it reaches 0.
                    switch (maxVersion)
                    {
                        case 0:
                            PrivateFoldersVersionUpdater._StageOne(session);
                            break;
                        case 1:
                            // Stage 1 repeats stage 0. Folders already marked with
                            // PR_IPM_CONTACTS_OID by an earlier pass are skipped, so a repeat only
                            // handles folders still unmarked.
                            PrivateFoldersVersionUpdater._StageOne(session);
                            break;
                        case 2:
                        case 3: // добавлено в связи с ошибкой в предыдущей версии (3e)
                            // Checks the stored version, not the current stage. Starting from 1
                            // runs _StageOne at stage 1 but skips the ACL change at stages 2 and
                            // 3. Starting from 0, 2 or 3, the ACL change runs once for each of
                            // stages 2 and 3 that is reached.
                            if (newVersion != 1)
                            {
                                // изменим права
                                PrivateFoldersVersionUpdater._ChangeACLOnPrivateFolders(session);
                            }
                            break;
                        default:
                            break;
                    }
                }

                // After the loop maxVersion is always 4, so the storage is marked fully updated
                // even when the stages found nothing to change.
                session.ObjectDataManager.SetProperties(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID,
                    Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(maxVersion,
                    Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version));
            }
        }

        private static void _ChangeACLOnPrivateFolders(ISession session)
        {
            PrivateFoldersVersionUpdater._SetACLOnUsersPrivateFoldersStorageOID(
                session);
            PrivateFoldersVersionUpdater._SetACLOnUsersPrivateFolders(session);
        }

        private static void _SetACLOnUsersPrivateFolders(ISession session)
        {
            UserInfo[] users =
                session.AccessControlManager.UserManagment.UserInfos;
            // No users means no private folders to adjust, so the stage finishes without a
            // messaging call.
            if (users == null || users.Length == 0)
            {
                return;
            }

            OID[] usersOIDs = new OID[users.Length];
            for (int i = 0; i < users.Length; i++)
            {
                usersOIDs[i] = users[i].UserOID;
            }

            // The loop pairs privateFoldersOIDs[i] with users[i] by position, so the result is
            // used as if it keeps the order of usersOIDs.
            OID[] privateFoldersOIDs =
                 session.MessagingManager.GetUsersPrivateFolders(usersOIDs);

            for (int i = 0; i < privateFoldersOIDs.Length; i++)
            {
                // Users with an empty or unspecified private folder are skipped.
                if (!privateFoldersOIDs[i].IsEmptyOrUnspecified())
                {
                    PrivateFoldersVersionUpdater._SetACLAllAllowOnFolder(
                        session, privateFoldersOIDs[i], users[i]);
                }
            }
        }

        private static void _SetACLAllAllowOnFolder(
            ISession session, OID folderOID, UserInfo user)
        {
            TraceSource.Instance.TraceInformation(string.Format(
                Resource.UserPrivateFolderRightsUpdateStarted, user.FullName));

            // Grants the folder's user every listed permission and writes all ACL fields,
            // replacing that user's whole entry on the folder.
            ACL acl = new ACL();
            acl.Read = PermissionState.Allowed;
            acl.Modify = PermissionState.Allowed;
            acl.CreateChildren = PermissionState.Allowed;
            acl.Delete = PermissionState.Allowed;
            acl.DeleteChildren = PermissionState.Allowed;
            acl.ChangeOwner = PermissionState.Allowed;
            acl.ModifyAccessRights = PermissionState.Allowed;
            acl.Delegate = PermissionState.Allowed;

            session.ObjectDataManager.AccessControlManager.SetACL(folderOID,
                user.UserOID, acl, ACL.Fields.All);

            TraceSource.Instance.TraceInformation(string.Format(
                Resource.UserPrivateFolderRightsUpdateFinished, user.FullName));
        }

        private static void _SetACLOnUsersPrivateFoldersStorageOID(
            ISession session)
        {
            TraceSource.Instance.TraceInformation(
                Resource.PrivateFolderRightsUpdateStarted);

            // Inheritance is reset only when it is currently on. The administrators entry below is
            // then written directly on the storage object.
            if (session.ObjectDataManager.AccessControlManager.GetInheritance(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.
                    UsersPrivateFoldersStorageOID))
            {
                session.ObjectDataManager.AccessControlManager.ChangeInheritance(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.
                    UsersPrivateFoldersStorageOID,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.InheritanceModificationFlags.Reset);
            }

            // administrators group

            ACL adminsACL = new ACL();
            adminsACL.Read = PermissionState.Allowed;
            adminsACL.Modify = PermissionState.Allowed;
            adminsACL.CreateChildren = PermissionState.Allowed;
            adminsACL.Delete = PermissionState.Allowed;
            adminsACL.DeleteChildren = PermissionState.Allowed;
            adminsACL.ChangeOwner = PermissionState.Allowed;
            adminsACL.ModifyAccessRights = PermissionState.Allowed;
            adminsACL.Delegate = PermissionState.Allowed;

            session.ObjectDataManager.AccessControlManager.SetACL(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID,
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID,
                adminsACL, ACL.Fields.All);

            TraceSource.Instance.TraceInformation(
                Resource.PrivateFolderRightsUpdateFinished);
        }

        private static void _StageOne(ISession session)
        {
            TraceSource.Instance.TraceInformation(string.Format(
                Resource.PrivateFolderUpdateStarted, 1));

            // The finally block logs the finished message even on the early returns below or on an
            // exception, which still propagates to Update.
            try
            {
                if (!session.ObjectDataManager.GetExistance(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID))
                {
                    return;
                }

                OID[] privateFolders = session.ObjectDataManager.GetChildren(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FoldersContainer);

                // нет пользователей
                if (privateFolders == null || privateFolders.Length == 0)
                {
                    return;
                }

                // Each row holds DisplayName at index 0 and PR_IPM_CONTACTS_OID at index 1. A
                // property is treated as present only when its tag type matches the requested tag.
                ObjectProperty[][] properties = session.ObjectDataManager.GetProperties(
                    privateFolders,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    RootMessagesFolder.PR_IPM_CONTACTS_OID);

                for (int i = 0; i < privateFolders.Length; i++)
                {
                    // A folder that already carries PR_IPM_CONTACTS_OID was handled earlier and is
                    // skipped; so is one with no property row.
                    if (properties[i] == null || properties[i][1].PropertyTag.Type ==
                        RootMessagesFolder.PR_IPM_CONTACTS_OID.Type)
                    {
                        // ранее обновленная папка
                        continue;
                    }

                    // Used only in the trace message; it stays empty when the folder has no
                    // display name.
                    string folderName = string.Empty;
                    if (properties[i][0].PropertyTag.Type ==
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.Type)
                    {
                        folderName = properties[i][0].Value.GetstrVal();
                    }

                    // обновляем COD:4713
                    OID[] contacts = session.ObjectDataManager.GetChildren(
                        new OID[] { privateFolders[i] }, new TPropertyTag[] { MessagesFolder.PR_FOLDER_CONTENTS },
                        new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] {
                        new ContentRestrictionHelper(
                            MessagesFolder.PR_CONTAINER_CLASS,
                            ObjectPropertyBuilder.Create("IPF.Contact", MessagesFolder.PR_CONTAINER_CLASS),
                            DS.flFullString.ConstVal)
                        }).GetTableRestriction());

                    // The search takes subfolders whose PR_CONTAINER_CLASS equals "IPF.Contact" as
                    // a full string. A folder without one is left unmarked, so the next pass looks
                    // at it again.
                    if (contacts == null || contacts.Length == 0)
                    {
                        continue;
                    }

                    TraceSource.Instance.TraceInformation(
                        string.Format(Resource.UpdatingFolder, folderName));

                    // One category per found contacts folder, all the same
                    // ContactsFolder.Category, as SetObjectCategories takes parallel arrays.
                    OID[] categories = new OID[contacts.Length];
                    for (int j = 0; j < categories.Length; j++)
                    {
                        categories[j] = ContactsFolder.Category.OID;
                    }

                    session.ObjectDataManager.CategoriesManager.SetObjectCategories(contacts, categories);
                    // Only the first found contacts folder is recorded. Writing it marks this
                    // private folder as done for later passes.
                    session.ObjectDataManager.SetProperties(privateFolders[i],
                        ObjectPropertyBuilder.Create(contacts[0], RootMessagesFolder.PR_IPM_CONTACTS_OID));
                }
            }
            finally
            {
                TraceSource.Instance.TraceInformation(string.Format(
                    Resource.PrivateFolderUpdateFinished, 1));
            }
        }
    }
}
