/*
 * When a task is closed, notifies the other party by creating a new examination task on a fresh
 * route and starting it. Both public entry points call one private method and differ only in
 * whether the executor did the closing. That method reads four properties of the closed task in
 * one request and stops early under several conditions. Otherwise it builds the task text from the
 * operating user's name and the task content, creates a route object under the route storage, adds
 * the task to it, validates the route against the linked document and starts it.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.RemovedBy
{
    using Components;
    using ExternalModules.BusinessLogic.Routes.Schema;
    using EDMS.Schema;
    using static EDMS.Schema.Documents;
    using TaskModified;
    using Components.UserManagement;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
    using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

    /// <summary>
    /// Отсылка заданий и сообщений об окончании исполнения заданий
    /// </summary>
    class TaskRemovedByUser : ITaskRemovedByUser
    {
        ISession _AdminSession;

        UsersCache _UsersCache;

        public TaskRemovedByUser(ISession adminSession, UsersCache usersCache)
        {
            this._AdminSession = adminSession      ?? throw new ArgumentNullException(nameof(adminSession));            
            this._UsersCache   = usersCache        ?? throw new ArgumentNullException(nameof(usersCache));   
        }

        public void SendTaskClosedByExecutor(TaskPointEx2 task, ISession userSession, OID operationUserID)
        {
            this._SendTaskClosedByAuthorNotification(task, userSession, true, operationUserID);
        }

        public void SendTaskClosedByOtherPerson(TaskPointEx2 task, ISession userSession, OID operationUserID)
        {
            this._SendTaskClosedByAuthorNotification(task, userSession, false, operationUserID);
        }

        static readonly DS.TPropertyTag[] _TAGS = new DS.TPropertyTag[]
        {
            BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag,
            PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE,
            PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT,
            PropertyTags.EDMS_Routes_VisePoint.SendToAuthor
        };
        /// <summary>
        /// Nothing is sent when SendToAuthor is present and false, when the document type is
        /// missing or is Examination, when there is no linked document, or when author and executor
        /// are the same. A missing SendToAuthor does not stop sending.
        /// </summary>
        private void _SendTaskClosedByAuthorNotification(TaskPointEx2 task, ISession userSession, bool closedByExecutor, OID operationUserID)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            if (userSession == null)
            {
                throw new ArgumentNullException(nameof(userSession));
            }

            IObjectDataManager obj = userSession.ObjectDataManager;

            string operationUserName;
            // If the cache lookup throws for any reason, the display name stored on the object is
            // used instead, so a failed cache lookup does not stop the notification.
            try
            {
                operationUserName = this._UsersCache.GetUser(operationUserID).Name;
            }
            catch (Exception)
            {
                operationUserName = obj.GetObjectDisplayName(operationUserID);
            }

            PropertiesRequest taskProps = new PropertiesRequest(task.ID, obj, _TAGS);

            DS.ObjectProperty sendToAuthorProp;
            if (taskProps.TryGetPropertyValue(PropertyTags.EDMS_Routes_VisePoint.SendToAuthor, out sendToAuthorProp))
            {
                if (!sendToAuthorProp.Value.GetbVal())
                {
                    return;
                }
            }

            DS.ObjectProperty taskTypeProp;
            if (!taskProps.TryGetPropertyValue(PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE, out taskTypeProp))
            {
                return;
            }
            if (taskTypeProp.Value.GetoidVal().IsEquals(Task.TaskType.Examination))
            {
                return; //Не отсылаем сообщения об удалении заданий на ознакомление
            }

            DS.ObjectProperty linkedDocument;
            if (!taskProps.TryGetPropertyValue(RoutePoint.Attributes.LinkedDocument.Tag, out linkedDocument))
            {
                return;
            }

            if (task.Author.IsEquals(task.Executor))
            {
                return;
            }

            string content = string.Empty;
            DS.ObjectProperty taskContentProp;
            if (taskProps.TryGetPropertyValue(PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT, out taskContentProp))
            {
                content = taskContentProp.Value.GetstrVal();
            }

            // The notification goes to the other party. When the executor closed the task, the
            // roles swap: the executor becomes the author of the new task and the original author
            // receives it. Otherwise the original author sends it to the original executor.
            OID author = task.Author;
            OID executor = task.Executor;
            if (closedByExecutor)
            {
                author = task.Executor;
                executor = task.Author;
            }

            OID linkedDocumentID = linkedDocument.Value.GetoidVal();
            using (BusinessLogic.Routes.IRouteManager routeManager = (BusinessLogic.Routes.IRouteManager)userSession.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(BusinessLogic.Routes.IRouteManager).FullName))
            {
                string authorName = UsersCache.GetCurrentInstance(_AdminSession).GetUser(author).Name;

                // The new task is always of Examination type, so removing it later through this
                // path returns early at the type check and sends no further notification. It is
                // due three days after the session's current UTC time converted to local time.
                EDMS.Interfaces.TaskInfo taskInfo = new EDMS.Interfaces.TaskInfo
                {
                    Author = author,
                    Executor = executor,
                    TaskType = Schema.Documents.Task.TaskType.Examination,
                    PlannedExecutionDate = userSession.UTCTime.ToLocalTime() + new TimeSpan(3, 0, 0, 0),//3 суток
                    LinkedDocument = linkedDocumentID,
                    LinkedDocuments = new OID[] { linkedDocumentID },
                    Text = String.Format(Resources.TaskCancelledByUser, operationUserName, content)
                };

                // The route object gets the execution category, the author's name as its display
                // name, and the author as the route author.
                DS.ObjectProperty[] userProps = new DS.ObjectProperty[]
                {
                    ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(EDMS.Schema.Routes.Execution.Category.OID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                    ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(authorName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                    ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(author, Route.Attributes.Author.Tag)
                };

                OID parent = ApplicationServer.Converters.OID.Unspecified;

                BusinessLogic.Routes.IRouteStorageManager routesManager = (BusinessLogic.Routes.IRouteStorageManager)userSession.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(BusinessLogic.Routes.IRouteStorageManager).FullName);
                parent = routesManager.GetRouteStorage();

                // The task is created inside the route's points, so the route must exist first,
                // and the route is validated against the linked document before it is started.
                OID route = obj.CreateObject(parent, RoutesStorage.Attributes.Routes.Tag, userProps);
                taskInfo.CreateTask(userSession, route, Route.Attributes.RoutePoints.Tag, new DS.ObjectProperty[0]);
                routeManager.ValidateRoute(route, linkedDocumentID);
                routeManager.StartRoutes(new OID[] { route });
            }
        }
    }
}
