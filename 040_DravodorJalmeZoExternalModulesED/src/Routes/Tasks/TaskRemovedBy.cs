/*
 * Builds and starts a notification for a task that has been closed. The notification is a new
 * Examination-type task wrapped in its own route. _SendTaskClosedByAuthorNotification reads the
 * closed task's properties and stops early in several cases. Otherwise it builds a TaskInfo and
 * creates a route object in RoutesStorage. It then attaches the task to that route as a route
 * point and validates and starts the route through the "Business logic" module's IRouteManager.
 * The two public methods differ only in which side of the closed task becomes the notification's
 * author and which its recipient.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    using System;
    using Dravodor.TemplateLibrary;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Documents;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;

    using Documents;
    using Category = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.Execution.Category;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
    using ServerPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using EdmsPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
    using DS;

    /// <summary>
    /// Holds one closed task and the session used to read it and to create the notification route.
    /// </summary>
    internal class TaskRemovedBy
    {
        private ISession _Session;
        private OID _TaskID;
        /// <summary>
        /// Supplies Author and Executor, while _TaskID is used to read the remaining properties
        /// from the server.
        /// </summary>
        private Task _Task;

        /// <summary>
        /// Stores the arguments as given with no checks, so taskOID is expected to identify the
        /// same object as task.
        /// </summary>
        public TaskRemovedBy(ISession session, Task task, OID taskOID)
            : base()
        {
            this._Session = session;
            this._TaskID = taskOID;
            this._Task = task;
        }

        /// <summary>
        /// Sends the notification with author and executor swapped, so the original author receives
        /// it.
        /// </summary>
        public void SendTaskClosedByExecutor()
        {
            _SendTaskClosedByAuthorNotification(true);
        }

        /// <summary>
        /// Sends the notification with the original roles kept, so the original executor receives
        /// it.
        /// </summary>
        public void SendTaskClosedByOtherPerson()
        {
            _SendTaskClosedByAuthorNotification(false);
        }

        /// <summary>
        /// Requests all five needed properties in one PropertiesRequest, then reads each from that
        /// result.
        /// </summary>
        private void _SendTaskClosedByAuthorNotification(bool closedByExecutor)
        {
            var propertiesRequest = new PropertiesRequest(_TaskID, _Session, new TPropertyTag[]
            {
            RoutePoint.Attributes.LinkedDocument.Tag,
            EdmsPropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE,
            EdmsPropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT,
            ServerPropertyTags.ObjectCreationTime,
            ServerPropertyTags.DisplayName
            }
            );
            ObjectProperty docTypeProperty;
            // With no document type there is no way to tell whether this is already a
            // notification, so nothing is sent.
            if (!propertiesRequest.TryGetPropertyValue(EdmsPropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE, out docTypeProperty))
                return;
            var docType = propertiesRequest[EdmsPropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE].Value.GetoidVal();
            // Skipping Examination tasks stops the notification created below from producing
            // another notification when it is closed.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(docType, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination))
                return;
            if (!propertiesRequest.TryGetPropertyValue(RoutePoint.Attributes.LinkedDocument.Tag, out docTypeProperty))
                return;
            // When one user is both author and executor there is nobody else to notify.
            if (_Task.Author.IsEquals(_Task.Executor))
                return;
            string taskSubject = string.Empty;
            ObjectProperty subjectProperty;
            if (propertiesRequest.TryGetPropertyValue(ServerPropertyTags.DisplayName, out subjectProperty))
                taskSubject = subjectProperty.Value.GetstrVal();
            // Creation time is read without TryGet, so it must be present. It is a Windows file
            // time, converted to local DateTime.
            var createTime = DateTime.FromFileTime(propertiesRequest[ServerPropertyTags.ObjectCreationTime].Value.GettVal());
            string contentText = string.Empty;
            ObjectProperty contentProperty;
            if (propertiesRequest.TryGetPropertyValue(EdmsPropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT, out contentProperty))
                contentText = contentProperty.Value.GetstrVal();

            OID author = _Task.Author;
            OID executor = _Task.Executor;
            // Example: if the executor closes the task, the notification's author becomes the
            // executor and its executor becomes the original author.
            if (closedByExecutor)
            {
                author = _Task.Executor;
                executor = _Task.Author;
            }
            var linkedDocument = propertiesRequest[RoutePoint.Attributes.LinkedDocument.Tag].Value.GetoidVal();
            var routeManager = (IRouteManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
            var cachedUsers = UsersCache.GetCurrentInstance(_Session);
            IUser authorUser = cachedUsers.GetUser(author);
            // Uses the display name of the author after any swap, and serves both as the route
            // name and as the task subject.
            string routeName = authorUser.Name;
            var newTask = new TaskInfo
            {
                Author = author,
                Executor = executor,
                TaskType = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination,
                PlannedExecutionDate = _Session.UTCTime.ToLocalTime() + new TimeSpan(3, 0, 0, 0), // +3 дн!!!
                LinkedDocument = linkedDocument,
                LinkedDocuments = new OID[] { linkedDocument },
                Subject = routeName,
                Text = string.Format(Resources.TaskClosed, createTime, contentText, taskSubject)
            };

            // Creates the route under RoutesStorage's Routes collection with the route category,
            // the author's name and the author.
            var routeID = _Session.ObjectDataManager.CreateObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesStorage.OID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesStorage.Attributes.Routes.Tag,
                ObjectPropertyBuilder.Create(Category.OID, ServerPropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(routeName, ServerPropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(author, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag));
            // Adds the task to the new route's RoutePoints, which must happen before the route is
            // validated and started.
            newTask.CreateTask(_Session, routeID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag);
            // Validation against the linked document runs before StartRoutes so only a checked
            // route is started.
            routeManager.ValidateRoute(routeID, linkedDocument);
            routeManager.StartRoutes(new OID[] { routeID });
        }
    }
}
