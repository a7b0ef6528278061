/*
 * Publishes a folder into the contacts folders of a set of users and reports which users currently
 * have it. Each user's contacts folder is found with two batched property reads: user to private
 * entry point, then entry point to contacts folder OID. PublishFolder and UnPublishFolder pass
 * those folders, each with PR_FOLDER_CONTENTS and the folder OID, to the data manager's
 * AddChildren or RemoveChildren. After publishing, a pool work item sends notifications through an
 * administrative session. GetFolderActors goes the other way: it takes the folder's parents
 * through PR_FOLDER_CONTENTS and matches them against every user's contacts folder.
 */
#region

using System;
using System.Globalization;
using System.Threading;

using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ThreadManagement;

#endregion

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts
{
    /// <summary>
    /// Для публичных контактов.
    /// </summary>
    internal sealed class Manager : global::Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IManager
    {
        /// <summary>
        /// Serves every property read here and supplies the AddChildren and RemoveChildren methods
        /// passed in as the link action.
        /// </summary>
        private readonly IObjectDataManager _Obj;
        /// <summary>
        /// Used only inside the work item queued by PublishFolder, so notifications go through an
        /// administrative session of their own and not through the caller's.
        /// </summary>
        private readonly ISessionFactory _AdminSessionFactory;
        /// <summary>
        /// Applied to the pool thread in PublishFolder so work done there runs under this culture
        /// and not the one the pool thread already had.
        /// </summary>
        private readonly CultureInfo _Culture;
        private readonly IUserManagment _UserManagment;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Manager(IObjectDataManager obj, IUserManagment userManagment, CultureInfo cult, ISessionFactory adminSessionFactory)
        {
            // Each argument is checked before it is stored, and a null one throws
            // ArgumentNullException naming it.
            if (obj == null)
                throw new ArgumentNullException("obj");

            _Obj = obj;

            if (userManagment == null)
                throw new ArgumentNullException("userManagment");

            _UserManagment = userManagment;

            if (cult == null)
                throw new ArgumentNullException("cult");
            _Culture = cult;

            if (adminSessionFactory == null)
                throw new ArgumentNullException("adminSessionFactory");

            _AdminSessionFactory = adminSessionFactory;
        }

        /// <summary>
        /// Обработка корневых папок пользователей для выкладывания папки.
        /// </summary>
        /// <param name="folderOID"></param>
        /// <param name="usersOIDs"></param>
        /// <param name="action"></param>
        private void _ProcessFolders(OID folderOID, OID[] usersOIDs, LinksAction action)
        {
            // OID корневых папок.
            OID[] contactsFolders = _FastGetContactsFolder(usersOIDs);

            // A null or empty result means no users were given, so there is nothing to link.
            if (contactsFolders == null || contactsFolders.Length == 0)
                return;

            // Загружаем раздачи содержимого корневых папок пользователя.
            List<OID> contactsFoldersNotEmpty = new List<OID>();
            // The three lists stay parallel: entry k names one target folder, the single tag
            // PR_FOLDER_CONTENTS and a one-element value array holding folderOID.
            List<TPropertyTag[]> propTags = new List<TPropertyTag[]>();
            List<OID[][]> propTagsValues = new List<OID[][]>();

            for (int i = 0; i < contactsFolders.Length; i++)
            {
                // Users without an entry point or contacts folder come back Unspecified and are
                // skipped. Example: folders [FA, Unspecified, FC] give the action [FA, FC].
                if (Converters.OID.IsEmptyOrUnspecified(contactsFolders[i]))
                    continue;

                contactsFoldersNotEmpty.Add(contactsFolders[i]);
                propTags.Add(new[] { Schema.MessagesFolder.PR_FOLDER_CONTENTS });
                propTagsValues.Add(new[] { new OID[] { folderOID } });
            }

            // When every user was skipped the action is not called.
            if (contactsFoldersNotEmpty.Count == 0)
                return;

            // Выкладывание папки.
            action(contactsFoldersNotEmpty.ToArray(), propTags.ToArray(), propTagsValues.ToArray());
        }

        /// <summary>
        /// Получение папок контактов пользователей.
        /// </summary>
        /// <param name="usersOIDs">OID-ы пользователей.</param>
        private OID[] _FastGetContactsFolder(OID[] usersOIDs)
        {
            // Result slots line up with usersOIDs by index, so callers can pair each user with
            // their folder.
            OID[] contactsFolders = new OID[usersOIDs.Length];
            // One batched read for all users; row i belongs to usersOIDs[i].
            var prop1 = _Obj.GetProperties(usersOIDs, new[] { AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

            Dictionary<OID, int> point_user = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < prop1.Length; i++)
            {
                // A null row, or a first value whose type differs from the requested tag, is taken
                // as no entry point, and the slot is set to Unspecified.
                if (prop1[i] == null || prop1[i][0].PropertyTag.Type != AccessControl.Schema.PropertyTags.UserPrivateEntryPoint.Type)
                {
                    contactsFolders[i] = Converters.OID.Unspecified;
                    continue;
                }

                // Maps each entry point to its user's index; if two users had the same entry
                // point, only the later index is kept.
                point_user[prop1[i][0].Value.GetoidVal()] = i;
            }

            OID[] points = point_user.GetKeyArray();

            // A second batched read, only for users that have an entry point; row i belongs to
            // points[i].
            var prop2 = _Obj.GetProperties(points, new[] { Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID });

            for (int i = 0; i < prop2.Length; i++)
            {
                // Stays Unspecified when the entry point carries no contacts folder property.
                OID contactsOID = Converters.OID.Unspecified;
                if (prop2[i] != null && prop2[i][0].PropertyTag.Type == Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID.Type)
                    contactsOID = prop2[i][0].Value.GetoidVal();

                int userIndex = -1;

                // Example: users [U0, U1] where only U1 has point P1 with contacts C give points
                // [P1], and C is written to slot 1 while slot 0 stays Unspecified.
                if (point_user.TryGetValue(points[i], out userIndex))
                    contactsFolders[userIndex] = contactsOID;
            }

            return contactsFolders;
        }

        #region IManager Members

        #region PublishFolder
        /// <summary>
        /// Выложить папку в public contacts.
        /// </summary>
        /// <param name="folderOID">Папка.</param>
        /// <param name="usersOIDs">Пользователи, которым выкладывается папка.</param>
        public void PublishFolder(OID folderOID, params OID[] usersOIDs)
        {
            // Links are added synchronously before the notification work is queued, so the folder
            // is already linked when the call returns.
            _ProcessFolders(folderOID, usersOIDs, _Obj.AddChildren);

            // запуск нового потока для асинхронной записи обработчика события.
            MonitoredThreadPool.QueueUserWorkItem(delegate
            {
                // Setting the culture for the reporting to online.
                Thread.CurrentThread.CurrentCulture = _Culture;
                // The UI culture is set too, for resource strings looked up on this thread.
                Thread.CurrentThread.CurrentUICulture = _Culture;
                try
                {
                    // The session is disposed as soon as the notifications have been sent.
                    using (var ses = _AdminSessionFactory.CreateInternalAdministrativeSession())
                    {
                        // Рассылка уведомлений.
                        NotifySender ns = new NotifySender(ses.ObjectDataManager, ses.MessagingManager);
                        // Notifies every user passed in, including users skipped for having no
                        // contacts folder.
                        ns.SendNotification(Schema.Notifications.PublicContactsFolderAddedOID, usersOIDs);
                    }
                }
                catch (Exception err)
                {
                    // The exception is only traced, since nothing on this pool thread would
                    // receive it.
                    TraceSource.Instance.TraceError
                        (String.Format(Resource.MessageSendError, err.ToString()));
                }
            }, "PublicContacts.Manager.PublishFolder");
        }
        #endregion PublishFolder

        #region UnPublishFolder
        /// <summary>
        /// Снять публикацию.
        /// </summary>
        /// <param name="folderOID">Папка.</param>
        /// <param name="usersOIDs">Пользователи, у которых снимается публикация.</param>
        public void UnPublishFolder(OID folderOID, params OID[] usersOIDs)
        {
            // Same lookup as publishing but removing the link; no notification is sent.
            _ProcessFolders(folderOID, usersOIDs, _Obj.RemoveChildren);
        }
        #endregion UnPublishFolder

        #region GetUsersContactsFolder
        /// <summary>
        /// Получить папки контактов пользователей.
        /// </summary>
        /// <param name="usersOIDs">OID-ы пользователей.</param>
        /// <returns>Папки контактов.</returns>
        public OID[] GetUsersContactsFolder(params OID[] usersOIDs)
        {
            // Slots line up with usersOIDs, with Unspecified for users lacking an entry point or
            // contacts folder.
            return _FastGetContactsFolder(usersOIDs);
        }
        #endregion  GetUsersContactsFolder

        #region GetFolderActors
        /// <summary>
        /// Получить OID-ы сущностей-получателей.
        /// </summary>
        public OID[] GetFolderActors(OID folderOID)
        {
            // Returned on each path that finds no users.
            OID[] emptyResult = new OID[0];

            // The parents reached through PR_FOLDER_CONTENTS are the contacts folders the folder
            // was published into.
            OID[] usersRootDirectorys = _Obj.GetParents(new OID[] { folderOID }, new[] { Schema.MessagesFolder.PR_FOLDER_CONTENTS }, default(TableRestriction), true, true);

            if (usersRootDirectorys == null || usersRootDirectorys.Length == 0)
                return emptyResult;

            // Used as a set of those folders for lookup; the values are not used.
            Dictionary<OID, object> directorys = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            directorys.FillDictionary(usersRootDirectorys);

            // Every known user is scanned, not just those the folder was published to.
            OID[] users = _UserManagment.Users;
            var prop1 = _Obj.GetProperties(users, new[] { AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });

            Dictionary<OID, OID> points = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < prop1.Length; i++)
            {
                // Same validity check as in _FastGetContactsFolder; each entry point maps back to
                // its user.
                if (prop1[i] != null && prop1[i][0].PropertyTag.Type == AccessControl.Schema.PropertyTags.UserPrivateEntryPoint.Type)
                    points[prop1[i][0].Value.GetoidVal()] = users[i];
            }

            OID[] pointsOIDs = points.GetKeyArray();

            // No user has an entry point, so no contacts folder can match.
            if (pointsOIDs.Length == 0)
                return emptyResult;

            var prop2 = _Obj.GetProperties(pointsOIDs, new[] { Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID });

            List<OID> publicContactsUsers = new List<OID>();

            for (int i = 0; i < prop2.Length; i++)
            {
                if (prop2[i] != null && prop2[i][0].PropertyTag.Type == Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID.Type)
                {
                    OID contactsOID = prop2[i][0].Value.GetoidVal();
                    // A user counts as an actor when their contacts folder is among the folder's
                    // parents.
                    if (directorys.ContainsKey(contactsOID))
                    {
                        // pointsOIDs[i] is the key of row i, which leads back to the user.
                        publicContactsUsers.Add(points[pointsOIDs[i]]);
                    }
                }
            }

            if (publicContactsUsers.Count == 0)
                return emptyResult;

            return publicContactsUsers.ToArray();
        }
        #endregion GetFolderActors

        #endregion
    }
}
