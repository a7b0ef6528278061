/*
 * Brings the users' public folders storage up to schema version 3. The stored version picks the
 * first missing stage, the stages run in ascending order, and the final version is written back.
 * Stage 0 resets inheritance on the storage and, in one call, sets read access for the actors
 * dictionary and full rights for administrators. Stage 1 gives the publishing editor group full
 * rights on the storage. Stage 2 removes administrators from each user's shared folder and gives
 * the shared folder editor group full rights there.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Versioning
{
    /// <summary>
    /// Применяет изменения в публичных папках (EMail, например).
    /// </summary>
    class PublicFoldersVersionUpdater
    {
        /// <summary>
        /// Update public folders.
        /// </summary>
        /// <param name="session">
        /// A <see cref="ISession"/> object.
        /// </param>
        public static void Update(ISession session)
        {
            // Stays 0 when the storage has no Version property of the expected tag type, so every
            // stage runs.
            int newVersion = 0;

            DS.ObjectProperty[] props = session.ObjectDataManager.GetProperties(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
                Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version);

            if (props != null && props[0].PropertyTag.Type == Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version.Type)
            {
                newVersion = props[0].Value.GetlVal();
            }

            // For example, a stored version of 1 runs stages 1 and 2 and then writes 3. A stored
            // version of 3 or more does nothing.
            int maxVersion = Math.Min(newVersion, 3);

            if (maxVersion < 3)
            {
                for (; maxVersion < 3; maxVersion++)
                {
                    switch (maxVersion)
                    {
                        case 0:
                            PublicFoldersVersionUpdater._SetACLUsersPublicFoldersStorage(session);
                            break;
                        case 1:
                            PublicFoldersVersionUpdater._SetACLPublicFoldersStorageForPublishingEditorGroup(session);
                            break;
                        case 2:
                            PublicFoldersVersionUpdater._SetACLSharedFolderEditorGroupToSharedFolders(session);
                            break;
                        default:
                            break;
                    }
                }

                // After the loop maxVersion is always 3, whatever version was stored before.
                session.ObjectDataManager.SetProperties(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
                    Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(maxVersion,
                    Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version));
            }
        }

        private static void _SetACLSharedFolderEditorGroupToSharedFolders(ISession session)
        {
            UserInfo[] users = session.AccessControlManager.UserManagment.UserInfos;
            // No users means no shared folders to change, so stage 2 finishes at once.
            if (users == null || users.Length == 0)
            {
                return;
            }

            OID[] usersOIDs = new OID[users.Length];
            for (int i = 0; i < users.Length; i++)
            {
                usersOIDs[i] = users[i].UserOID;
            }

            // The loop reads sharedFoldersOIDs[i] and users[i] by the same index, so the result is
            // used as if it keeps the order of usersOIDs.
            OID[] sharedFoldersOIDs = session.MessagingManager.GetUsersSharedFolders(usersOIDs);

            for (int i = 0; i < usersOIDs.Length; i++)
            {
                if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(sharedFoldersOIDs[i]))
                {
                    TraceSource.Instance.TraceInformation(string.Format(
                        Resource.SetACLToSharedFolderForUserStarted, users[i].FullName));

                    // удаляем Администраторов из списка акторов, имеющих доступ к общей папке
                    try
                    {
                        // This call and the grant below have their own try blocks. If removing
                        // administrators fails, the editor group is still granted, and the failure
                        // of one user does not stop the others.
                        session.ObjectDataManager.AccessControlManager.RemoveActor(sharedFoldersOIDs[i],
                            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);
                    }
                    catch (Exception ex)
                    {
                        // ignore
                        TraceSource.Instance.TraceError(ex.ToString());
                    }

                    try
                    {
                        // устанавливаем полный доступ для Редакция, так как прав пользователя
                        // недостаточно
                        PublicFoldersVersionUpdater._SetACLAllowedAll(session, sharedFoldersOIDs[i],
                            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.SharedFolderEditorGroupOID);
                    }
                    catch (Exception ex)
                    {
                        // ignore
                        TraceSource.Instance.TraceError(ex.ToString());
                    }

                    TraceSource.Instance.TraceInformation(string.Format(
                        Resource.SetACLToSharedFolderForUserFinished, users[i].FullName));
                }
            }
        }

        private static void _SetACLPublicFoldersStorageForPublishingEditorGroup(ISession session)
        {
            // Gives the publishing editor group full rights on the storage object itself.
            PublicFoldersVersionUpdater._SetACLAllowedAll(session,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.PublishingEditorGroupOID);
        }

        private static void _SetACLAllowedAll(ISession session, OID objectOID, OID actorOID)
        {
            // Builds an entry with every listed permission allowed and writes all of its fields
            // for the given actor on the given object.
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL acl =
                new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL();
            acl.Read = PermissionState.Allowed;
            acl.Modify = PermissionState.Allowed;
            acl.CreateChildren = PermissionState.Allowed;
            acl.Delete = PermissionState.Allowed;
            acl.DeleteChildren = PermissionState.Allowed;
            acl.ChangeOwner = PermissionState.Allowed;
            acl.ModifyAccessRights = PermissionState.Allowed;
            acl.Delegate = PermissionState.Allowed;

            session.ObjectDataManager.AccessControlManager.SetACL(objectOID, actorOID, acl,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.All);
        }

        private static void _SetACLUsersPublicFoldersStorage(ISession session)
        {
            TraceSource.Instance.TraceInformation(Resource.PublicFolderRightsUpdateStarted);

            // Inheritance is reset only when it is currently on, so the two entries below are set
            // directly on the storage.
            if (session.ObjectDataManager.AccessControlManager.GetInheritance(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID))
            {
                session.ObjectDataManager.AccessControlManager.ChangeInheritance(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.InheritanceModificationFlags.Reset);
            }

            // Parallel lists: the actor, ACL and field mask at the same index form one entry. They
            // must be filled in the same order and to the same length before SetACLs.
            List<OID> actorsOIDs = new List<OID>();
            List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL> acls =
                new List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL>();
            List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields> fields =
                new List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields>();

            // pubilc folder 

            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL publicFolderACL =
                new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL();
            // The actors dictionary entry allows only Read. The other listed rights are
            // Unspecified, and Delegate is not assigned here.
            publicFolderACL.Read = PermissionState.Allowed;
            publicFolderACL.Modify = PermissionState.Unspecified;
            publicFolderACL.Delete = PermissionState.Unspecified;
            publicFolderACL.DeleteChildren = PermissionState.Unspecified;
            publicFolderACL.ChangeOwner = PermissionState.Unspecified;
            publicFolderACL.CreateChildren = PermissionState.Unspecified;
            publicFolderACL.ModifyAccessRights = PermissionState.Unspecified;

            actorsOIDs.Add(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
            acls.Add(publicFolderACL);
            fields.Add(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.All);

            // administrators group 

            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL adminsACL =
                new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL();
            adminsACL.Read = PermissionState.Allowed;
            adminsACL.Modify = PermissionState.Allowed;
            adminsACL.CreateChildren = PermissionState.Allowed;
            adminsACL.Delete = PermissionState.Allowed;
            adminsACL.DeleteChildren = PermissionState.Allowed;
            adminsACL.ChangeOwner = PermissionState.Allowed;
            adminsACL.ModifyAccessRights = PermissionState.Allowed;
            adminsACL.Delegate = PermissionState.Allowed;

            actorsOIDs.Add(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);
            acls.Add(adminsACL);
            fields.Add(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.All);

            // Both entries are written on the storage in a single SetACLs call.
            session.ObjectDataManager.AccessControlManager.SetACLs(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
                actorsOIDs.ToArray(), acls.ToArray(), fields.ToArray());

            // Logged only when SetACLs returns normally, since nothing here catches a failure.
            TraceSource.Instance.TraceInformation(Resource.PublicFolderRightsUpdateFinished);
        }
    }
}
