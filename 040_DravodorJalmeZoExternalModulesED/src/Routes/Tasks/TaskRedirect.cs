/*
 * Applies users' task redirection settings to the folders a task is delivered to. For each user
 * action folder that belongs to a user, the redirect chain is followed to its final user. If that
 * user differs, their task inbox is queued as an extra delivery folder, they are added as an
 * executor of the task, and the first redirected user is stored as the original executor. The
 * queued folders are then appended to the delivery list, skipping folders that are already
 * present.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.UsersInbox;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// Доступны только переадресации задач по пользовательским папкам
    /// </summary>
    class TaskRedirect
    {
        UsersCache _UsersCache;

        IObjectDataManager _Obj;

        ITransactionManager _Trans;

        public TaskRedirect(UsersCache usersCache, IObjectDataManager obj, ITransactionManager trans)
        {
            this._UsersCache = usersCache ?? throw new ArgumentNullException(nameof(usersCache));
            this._Obj = obj    ?? throw new ArgumentNullException(nameof(obj));            
            this._Trans = trans ?? throw new ArgumentNullException(nameof(trans));
        }
        
        /// <summary>
        /// Follows redirects recursively until it reaches a user without active redirection, and
        /// returns that user. The set of visited IDs stops loops: with A redirecting to B and B
        /// back to A, the call for A visits A and B, then meets A again and returns A, so
        /// ApplyRedirects treats A as not redirected. A missing redirect target or a failed user
        /// lookup also ends the chain at the current user.
        /// </summary>
        private IUser _GetRedirectUser(IUser user, OIDSet antiRecursion)
        {
            if (!user.RedirectTasksActive)
            {
                return user;
            }

            if (antiRecursion.ContainsKey(user.ID))
            {
                return user;
            }

            antiRecursion.Add(user.ID);

            OID userID;
            try
            {
                userID = user.RedirectTasksToUser;
            }
            catch (KeyNotFoundException)
            {
                return user;
            }

            try
            {
                IUser redirectUser = this._UsersCache.GetUser(userID);

                return this._GetRedirectUser(redirectUser, antiRecursion);
            }
            catch (ApplicationServer.JalmeZoException)
            {
                return user;
            }
        }

        public TaskDeliveryInfo ApplyRedirects(TaskDeliveryInfo deliveryInfo)
        {
            if (deliveryInfo == null)
            {
                throw new ArgumentNullException(nameof(deliveryInfo));
            }

            TaskDeliveryFolder[] deliveryFolders = deliveryInfo.DeliveryFolders;
            if (deliveryFolders == null || deliveryFolders.Length == 0)
            {
                return deliveryInfo;
            }

            OIDSet folders = new OIDSet();
            List<TaskDeliveryFolder> redirectFolders = new List<TaskDeliveryFolder>();
            
            for (int i = 0; i < deliveryFolders.Length; i++)
            {
                TaskDeliveryFolder dFolder = deliveryFolders[i];

                folders.Add(dFolder.Folder);
                // Folders without a user, or of any type other than a user action folder, are kept
                // but never redirected. Their IDs still go into the set, so no redirect target
                // duplicates them.
                if (dFolder.User.IsEmptyOrUnspecified() || dFolder.FolderType != TaskDeliveryFolderType.UserActionFolder)
                {
                    continue;
                }

                IUser user = this._UsersCache.GetUser(dFolder.User);
                IUser redirectUser = this._GetRedirectUser(user, new OIDSet());
                if (user.ID.IsEquals(redirectUser.ID))
                {
                    continue;
                }
                OID userID = redirectUser.ID;
                OID taskFolder = redirectUser.TaskInbox;
                TaskDeliveryFolder redirectFolder = new TaskDeliveryFolder(userID, taskFolder, TaskDeliveryFolderType.UserActionFolder);
                redirectFolders.Add(redirectFolder);

                OID taskID = deliveryInfo.Task.TaskID;

                // The executor child is added for every redirected user, even when the target's
                // inbox is already in the delivery list and is not appended later.
                using (ITransaction adminTransaction = this._Trans.BeginTransactionIfNotExist())
                {
                    this._Obj.AddChild(taskID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag, userID);

                    // Only the first redirected user in the list is recorded as the original
                    // executor; later redirects add executors but leave this property unchanged.
                    if (redirectFolders.Count == 1)
                    {
                        ObjectProperty originalExecutor = ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(user.ID, PropertyTags.CA_Task.OriginalExecutor);
                        this._Obj.SetProperties(taskID, new ObjectProperty[] { originalExecutor });
                    }

                    // A commit happens only when a transaction object was returned; with a null
                    // result, the writes are not committed in this method.
                    if (adminTransaction != null)
                    {
                        adminTransaction.Commit();
                    }
                }
            }

            if (redirectFolders.Count > 0)
            {
                List<TaskDeliveryFolder> result = new List<TaskDeliveryFolder>();
                result.AddRange(deliveryInfo.DeliveryFolders);

                foreach (TaskDeliveryFolder redirectFolder in redirectFolders)
                {
                    // Several users redirecting to one target would each add its inbox; only
                    // folders absent from the original list are added, and repeats among targets
                    // are added once.
                    if (!folders.ContainsKey(redirectFolder.Folder))
                    {
                        result.Add(redirectFolder);
                        folders.Add(redirectFolder.Folder);
                    }
                }
                deliveryInfo.DeliveryFolders = result.ToArray();
            }

            return deliveryInfo;
        }
    }
}
