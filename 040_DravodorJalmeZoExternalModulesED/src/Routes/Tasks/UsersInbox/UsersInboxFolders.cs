/*
 * Looks up the task inbox folder of each executor through the users cache. When a list is passed
 * in, it also records a user action delivery folder for each executor found.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.UsersInbox
{
    /// <summary>
    /// Выбор папки заданий у пользователя
    /// </summary>
    class UsersInboxFolders : IUsersInboxFolders
    {
        UsersCache _UsersCache;
        
        public UsersInboxFolders(UsersCache usersCache)
        {
            this._UsersCache = usersCache ?? throw new ArgumentNullException("usersCache");
        }
        
        /// <summary>
        /// Returns null for a null or empty executor list; otherwise it returns an array parallel
        /// to the input. A failed lookup is logged and its slot keeps the default OID value. For
        /// example, with three executors where the second fails, slots 0 and 2 hold inboxes and
        /// only two delivery folders are added.
        /// </summary>
        public OID[] GetUsersInboxFolders(OID[] executorOIDs, IList<TaskDeliveryFolder> deliveryFolders)
        {
            if (executorOIDs == null || executorOIDs.Length == 0)
            {
                return null;
            }

            OID[] inboxFolders = new OID[executorOIDs.Length];
            for (int i = 0; i < executorOIDs.Length; i++)
            {
                try
                {
                    IUser user = this._UsersCache.GetUser(executorOIDs[i]);

                    OID folder = user.TaskInbox;
                    inboxFolders[i] = folder;

                    if (deliveryFolders != null)
                    {
                        deliveryFolders.Add(new TaskDeliveryFolder(user.ID, folder, TaskDeliveryFolderType.UserActionFolder));
                    }
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("UsersInboxFolders.GetUsersInboxFolders executor={0} failed:{1}", ApplicationServer.Converters.OID.ToString(executorOIDs[i]), ex);
                }
            }

            return inboxFolders;
        }
    }
}
