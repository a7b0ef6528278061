/*
 * Wraps one task object, reading a fixed set of its properties through a properties request, and
 * provides static routines to deliver a new task and instance routines to close it. DeliverTask
 * reads the task's type, author and executor and builds a list of delivery folders. A notification
 * goes to the executor's inbox; other tasks go to the archive, the author's outbox, co-executor
 * inboxes and department folders or member inboxes, with the linked document diverted to a
 * registration folder where a department requires it. It then sends delivery events, writes
 * email-style properties and links the task into the resulting folders; any exception closes the
 * task with an error report and is rethrown. Close stamps the real finish date inside a
 * transaction, and for tasks without a route or for notifications, MoveToFinished removes the task
 * from its folders or moves it to the finished ones.
 */
using System;
using System.Collections.Generic;

using DS;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Employees;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// Предназначен для упрощения работы с задными и их свойствами.
    /// </summary>
    public class Task : Components.Document
    {
        /// <summary>
        /// Per-instance request over the TaskProperties tag list, built in the constructor;
        /// Executor, Author, IsAutoClose, IsReported, IsExamined and TaskType look their values up
        /// in it by tag instead of issuing their own property queries.
        /// </summary>
        private PropertiesRequest _Req;

        /// <summary>
        /// Конструктор задачи.
        /// </summary>
        /// <param name="taskID">OID задачи.</param>
        /// <param name="session">Сессию пользователя.</param>
        public Task(OID taskID, ISession session)
            : base(taskID, session)
        {
            // Each Task gets its own request, so two Task objects for the same OID each hold a
            // separate request; Close builds a further request of its own rather than reusing this
            // one.
            _Req = new PropertiesRequest(taskID, session, TaskProperties);
        }

        /// <summary>
        /// OID сотрудника, назначенного исполнителем для задачи.
        /// </summary>
        public OID Executor
        {
            get
            {
                OID retVal;
                // Uses the indexer rather than TryGetPropertyValue, so unlike TaskType or
                // IsReported there is no fallback to Unspecified; the executor property is
                // expected to be present on the task.
                PropertyValue val = _Req[CA_Task.EDMS_FIELD_EXECUTOR].Value;
                retVal = val.GetoidVal();
                return retVal;
            }
        }

        /// <summary>
        /// OID сотрудника. назачившего документ.
        /// </summary>
        public OID Author
        {
            get
            {
                OID retVal;
                // The author is stored under the worker field; DeliverTask and Close read the same
                // tag as the author ID, so all three agree on who the author is.
                PropertyValue val = _Req[CA_Task.EDMS_FIELD_WORKER].Value;
                retVal = val.GetoidVal();
                return retVal;
            }
        }

        /// <summary>
        /// Свойства задачи
        /// </summary>
        public static TPropertyTag[] TaskProperties
        {
            get
            {
                // A new array is built on every call, so a caller may change the returned array
                // without affecting later calls. It includes every tag that DeliverTask,
                // _ApplyEmailPropsForTask, _SendToRegistration and _DeliveryToDepartment read from
                // their request parameter, such as the type, author, executor, active flag, dates,
                // subject, linked document, content and geolocation flag.
                TPropertyTag[] retVal = {
                                                    BusinessLogic.Routes.Schema.RoutePoint.Attributes.Active.Tag,
                                                    BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag,
                                                    BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag,
                                                    CA_Task.EDMS_FIELD_WORKER,
                                                    CA_Task.EDMS_FIELD_EXECUTOR,
                                                    CA_Task.EDMS_FIELD_DOC_TYPE,
                                                    CA_Task.EDMS_FIELD_LINKED_DOCUMENTS,
                                                    CA_Task.EDMS_FIELD_LINKED_DOCUMENT,
                                                    CA_Task.EDMS_FIELD_DOCUMENT_CONTENT,
                                                    CA_Task.EDMS_FIELD_REPORT_DATE,
                                                    CA_Task.EDMS_FIELD_DATE_EXAMINATION,
                                                    BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag,
                                                    Message.PR_SUBJECT,
                                                    CA_Task.FilterExecutorsByGeolocationIfSentToDepartment,
                                                    ObjectTags.DisplayName,
                                                    ObjectTags.ObjectCategoryOID
                }; ;
                return retVal;
            }
        }

        /// <summary>
        /// Поиск и построение массива папо Входящие указанных сотрудников.
        /// </summary>
        /// <param name="session">Сессия ответы сервера.</param>
        /// <param name="executorOIDs">ID сотрудников.</param>
        /// <returns></returns>
        public static OID[] GetUsersInboxFolders(ISession session, OID[] executorOIDs, List<TaskDeliveryFolder> deliveryFolders)
        {
            // Null or empty input yields null rather than an empty array; in this file
            // MoveToFinished only calls with a non-empty list and _DeliveryToDepartment ignores
            // the return value.
            if (executorOIDs == null || executorOIDs.Length == 0)
                return null;

            // Users are resolved through the per-session users cache; the cache instance is
            // fetched once and reused for every executor in the loop.
            UsersCache cache = UsersCache.GetCurrentInstance(session);
            // The result is index-aligned with executorOIDs: slot i holds the task inbox of
            // executor i, and a slot whose lookup failed keeps the default OID value instead of
            // being removed.
            OID[] inboxFolders = new OID[executorOIDs.Length];
            for (int i = 0; i < executorOIDs.Length; i++)
            {
                // Each executor has its own try, so one unknown user or failing inbox lookup is
                // traced and skipped rather than aborting the rest. For input {A, B, C} where B
                // fails, the result holds A's and C's inboxes with B's slot left at its default,
                // and deliveryFolders receives two entries.
                try
                {
                    IUser user = cache.GetUser(executorOIDs[i]);
                    OID inboxFolder = user.TaskInbox;
                    inboxFolders[i] = inboxFolder;
                    // deliveryFolders is optional; MoveToFinished passes null because it needs
                    // only the folder IDs, while _DeliveryToDepartment passes its list so each
                    // inbox is recorded with its user and the TaskInbox type.
                    if (deliveryFolders != null)
                        deliveryFolders.Add(new TaskDeliveryFolder(user.ID, inboxFolder, TaskDeliveryFolderType.TaskInbox));
                }
                catch (System.Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("Task.GetUsersInboxFolders executor={0} failed:{1}", OIDHelper.ToString(executorOIDs[i]), ex);
                }
            }
            return inboxFolders;
        }

        /// <summary>
        /// Осуществляет поиск сотрудников, для доставки в подразделение.
        /// </summary>
        /// <param name="departmentID"></param>
        /// <returns></returns>
        private static OID[] _GetDepartmentUsers(OID departmentID, ISession session)
        {
            // Finds employees of one department by searching below a single fixed root object
            // under the UserContainer property; only objects reachable from that root are
            // returned.
            IObjectDataManager manager = session.ObjectDataManager;

            // The search root is this one fixed OID parsed from a string; no other root is
            // searched.
            OID[] ancestors = { OIDHelper.FromString("0000000000000002000000000000000000000000") };
            TPropertyTag[] propTags = { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer };

            // Both conditions must hold (combined with AND below): the object's category equals
            // the Employee category, and its Department attribute equals departmentID exactly, so
            // a match depends on the stored Department value, not on department nesting.
            IRestrictionHelper[] restrictions = new IRestrictionHelper[]{
                new PropertyRestrictionHelper(ObjectTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, PropertyRestrictionHelper.Operations.Equal),
                new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag, departmentID, PropertyRestrictionHelper.Operations.Equal)
            };

            TableRestrictionHelper restriction = new TableRestrictionHelper(TableRestrictionHelper.RestrictionOperations.AND, restrictions);
            // The array from GetChildren is returned as is; callers in this file check it for null
            // and zero length before using it.
            OID[] usersIDs = manager.GetChildren(ancestors, propTags, restriction.GetTableRestriction(), true, true);

            return usersIDs;
        }

        /// <summary>
        /// Метод осуществляет поиск сотрудником в подразделении.
        /// </summary>
        /// <param name="department">Подразделения.</param>
        /// <returns></returns>
        private static OID[] _GetExecutersForDeliverTaskInDepartment(ISession session, IDepartment department, out OID incomingToDepartmentFolder)
        {
            // department is dereferenced for its Name here, so a null department fails at this
            // line before anything else is done.
            TraceSources.Main.Instance.TraceInformation("_GetExecutersForDeliverTaskInDepartment department={0}", department.Name);
            OID[] usersIDs = null;

            // Set before the try so the out parameter has a value even when the folder getter
            // throws; callers test it with IsEmptyOrUnspecified to choose between delivery to the
            // department folder and delivery to members' inboxes.
            incomingToDepartmentFolder = OIDHelper.Unspecified;
            // The cast requires the department object to implement IDepartmentInternal; any other
            // implementation throws InvalidCastException here, outside the try below.
            IDepartmentInternal department_internal = (IDepartmentInternal)department;
            try
            {
                // A department without this folder surfaces as KeyNotFoundException, which the
                // empty catch swallows, leaving the out value Unspecified; other exception types
                // still propagate.
                incomingToDepartmentFolder = department_internal.IncomingToDepartmentOriginal;
                TraceSources.Main.Instance.TraceInformation("_GetExecutersForDeliverTaskInDepartment department={0}, incomingToDepartmentFolder={1}", department.Name, OIDHelper.ToString(incomingToDepartmentFolder));
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
            }

            // Members are looked up whether or not a folder was found, so callers get both the
            // folder for department delivery and the users for the Executors list and the per-user
            // inbox fallback.
            usersIDs = _GetDepartmentUsers(department.ID, session);
            return usersIDs;
        }

        /// <summary>
        /// Запись свойств для задачи, которые будут использоваться для email-коммуникаций
        /// </summary>
        /// <param name="session"></param>
        /// <param name="createdTask">созданная задача</param>
        /// <param name="taskProps">уже запрошенные свойства задачи</param>
        /// <param name="author"></param>
        /// <param name="executor"></param>
        private static void _ApplyEmailPropsForTask(ISession session, Task createdTask, PropertiesRequest taskProps, string author, string executor)
        {
            // Collects all properties for one SetProperties call on the task; the read flag is
            // written separately below because it needs a different acting identity.
            List<ObjectProperty> propsToSet = new List<ObjectProperty>();

            ObjectProperty _;
            // If the task request already has a subject, the method returns before writing
            // anything, so sender names, times, display-to and the read flag are filled only on a
            // task without a subject.
            if (taskProps.TryGetPropertyValue(Message.PR_SUBJECT, out _))
                return;

            // ObjectReaded is written only when author and executor differ; a task a user assigns
            // to themselves is left without the flag being set by this method.
            bool setObjectReadedToCorrectValue = false;
            if (!OIDHelper.Equals(createdTask.Author, createdTask.Executor))
                setObjectReadedToCorrectValue = true;

            // The same author name is used for both the sender name and the sent-representing
            // name.
            propsToSet.Add(ObjectPropertyBuilder.Create(author, Message.PR_SENDER_NAME));
            propsToSet.Add(ObjectPropertyBuilder.Create(author, Message.PR_SENT_REPRESENTING_NAME));

            // Stays empty when the task has no linked document, so the subject then comes from the
            // content alone.
            string linkDocSubject = string.Empty;
            ObjectProperty prop;
            if (taskProps.TryGetPropertyValue(CA_Task.EDMS_FIELD_LINKED_DOCUMENT, out prop))
            {
                OID linkedDocOID = prop.Value.GetoidVal();
                // The linked document's display name is fetched from the server with its OID; it
                // is not part of the task's own properties.
                linkDocSubject = session.ObjectDataManager.GetObjectDisplayName(linkedDocOID);
            }

            string docContent = string.Empty;
            if (taskProps.TryGetPropertyValue(CA_Task.EDMS_FIELD_DOCUMENT_CONTENT, out prop))
            {
                docContent = prop.Value.GetstrVal();
            }

            // Joins the two parts with one space, each part empty when missing; for example a
            // display name of "Contract 12" and empty content give "Contract 12 ", which the Trim
            // below turns into "Contract 12".
            string subject = string.Format("{0} {1}", linkDocSubject, docContent);
            subject = subject.Trim(); // because we never know what users will write in these not mandatory fields
            // A subject that is empty after trimming, because both parts were missing or blank, is
            // not written at all.
            if (!String.IsNullOrEmpty(subject))
                propsToSet.Add(ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT));

            DateTime sentLocalTime;
            ObjectProperty taskDateStart;
            // admin refers to the same session object as session; it is used only to make the
            // clone for the writes below.
            ISession admin = session;

            // The default send time is the session's UTC time converted to the local time zone of
            // the process.
            DateTime timeUTC = session.UTCTime;
            sentLocalTime = timeUTC.ToLocalTime();
            // With no start date on the task, the current local time is written as its start date
            // and used as send time; with a start date, its stored value is read as a Windows file
            // time and used instead, so delivery and submit times equal the task's start.
            if (!taskProps.TryGetPropertyValue(BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag, out taskDateStart))
            {
                taskDateStart = ObjectPropertyBuilder.Create(sentLocalTime, BusinessLogic.Routes.Schema.Route.Attributes.StartDate.Tag);
                propsToSet.Add(taskDateStart);
            }
            else
            {
                // DateTime.FromFileTime already returns local time, so the following ToLocalTime
                // leaves the value unchanged.
                sentLocalTime = DateTime.FromFileTime(taskDateStart.Value.GettVal()).ToLocalTime();
            }

            // Delivery time and submit time are each written as a separate property holding the
            // send time.
            propsToSet.Add(ObjectPropertyBuilder.Create(sentLocalTime, InboundMessage.PR_MESSAGE_DELIVERY_TIME));

            propsToSet.Add(ObjectPropertyBuilder.Create(sentLocalTime, Message.PR_CLIENT_SUBMIT_TIME));

            // The display-to text is the executor string passed in: the executor's name for
            // notifications, or the text from TaskExecutors otherwise, which may be empty.
            propsToSet.Add(ObjectPropertyBuilder.Create(executor, Message.PR_DISPLAY_TO));


            if (propsToSet.Count > 0)
            {
                // The writes run on a cloned session inside the scope returned by
                // BeginIgnoreObjectLocks; the two using blocks dispose in reverse order when the
                // block exits, also on exception.
                using (ISession session2 = admin.Clone())
                using (session2.ObjectDataManager.BeginIgnoreObjectLocks())
                {
                    session2.ObjectDataManager.SetProperties(createdTask.ID, propsToSet.ToArray());

                    if (setObjectReadedToCorrectValue)
                    {
                        // Built as a separate property and written in a second SetProperties call
                        // because it must be set while acting as the author, not with the clone's
                        // own identity.
                        var readFlagProp = new ObjectProperty();
                        readFlagProp.PropertyTag = ObjectTags.ObjectReaded;
                        readFlagProp.Value.SetbVal(true);

                        // BeginActAs switches the clone to the author's identity; EndActAs in the
                        // finally block restores it even if SetProperties throws.
                        session2.AccessControlManager.RoleManager.BeginActAs(createdTask.Author);
                        try
                        {
                            session2.ObjectDataManager.SetProperties(createdTask.ID, readFlagProp);
                        }
                        finally
                        {
                            session2.AccessControlManager.RoleManager.EndActAs();
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Закрытие задачи с сообщением об ошибке.
        /// </summary>
        /// <param name="session">Сессия пользовательских ответов.</param>
        /// <param name="taskID">ID задачи.</param>
        /// <param name="exception">Ошибка в виде текстового сообщения.</param>
        public static void CloseTaskWithException(ISession session, OID taskID, string exception)
        {

            // Writes in one call on a cloned session inside the BeginIgnoreObjectLocks scope: the
            // error text as executor report, the NotAgree coordination result, and the current
            // local time as finish date.
            using (ISession session2 = session.Clone())
            using (session2.ObjectDataManager.BeginIgnoreObjectLocks())
            {
                // Once this finish date is present and the task's Active flag is false, a later
                // DeliverTask for the task returns early as already finished.
                session2.ObjectDataManager.SetProperties(taskID,
                      ObjectPropertyBuilder.Create(exception, CA_Task.EDMS_FIELD_EXECUTOR_REPORT),
                      ObjectPropertyBuilder.Create(Result.NotAgreeOID, BusinessLogic.Coordination.Schema.CoordinatePoint.Attributes.CoordinationResult.Tag),
                      ObjectPropertyBuilder.Create(session2.UTCTime.ToLocalTime(), BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag));
            }
        }


        /// <summary>
        /// Отсылает документ на регистрацию, если необходимо
        /// </summary>
        private static bool _SendToRegistration(ISession session, Task createdTask, PropertiesRequest taskProps, IUser executor, IDepartment executorDepartment)
        {
            // Returns true only when the linked document was added to the department's
            // registration folder and the task was marked as delayed. A Registration-type task
            // still adds the document but returns false, so the caller continues normal delivery.
            TraceSources.Main.Instance.TraceInformation("_SendToRegistration: createdTask.ID=" + OIDHelper.ToString(createdTask.ID));
            bool sendToRegistrationDocument = false;

            ObjectProperty linkedDocProp;
            // Without a linked document there is nothing to register, so the method returns false
            // before touching the department.
            bool haveLinkedDoc = taskProps.TryGetPropertyValue(CA_Task.EDMS_FIELD_LINKED_DOCUMENT, out linkedDocProp);
            if (!haveLinkedDoc)
            {
                TraceSources.Main.Instance.TraceInformation("_SendToRegistration: no linked document, return " + sendToRegistrationDocument);
                return sendToRegistrationDocument;
            }
            OID linkedDocID = linkedDocProp.Value.GetoidVal();

            OID taskType = _GetTaskType(taskProps);
            // Registration-type tasks skip the checks on task kind and existing registration
            // records further down.
            bool documentMustBeSendForRegistration = OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Registration, taskType);

            IDepartmentInternal executorDepartment_internal = (IDepartmentInternal)executorDepartment;
            // Continues only if the department is set to send incoming documents for registration
            // or the task is of Registration type; for example a non-Registration task to a
            // department with that setting off returns false here.
            if (!executorDepartment_internal.SendIncomingForExecutionDocumentsForRegistration && !documentMustBeSendForRegistration)
            {
                TraceSources.Main.Instance.TraceInformation("_SendToRegistration: SendIncomingForExecutionDocumentsForRegistration == false && taskForRegistration==false - return " + sendToRegistrationDocument);
                return sendToRegistrationDocument;
            }

            IDepartment executorDepartment2 = executorDepartment;
            OID inboxForRegistrationFolder = OIDHelper.Unspecified;
            // A department without a registration folder throws from this getter; any exception
            // ends the method with false, so delivery falls back to the ordinary folders.
            try
            {
                inboxForRegistrationFolder = executorDepartment2.InboxFolderForRegistrationFolder;
            }
            catch (Exception)
            {
                TraceSources.Main.Instance.TraceInformation("_SendToRegistration: no inboxForRegistrationFolder - return " + sendToRegistrationDocument);
                return sendToRegistrationDocument;
            }

            bool addToInbox = false;
            // For Registration-type tasks the document is added whether or not it already has
            // registration records.
            if (documentMustBeSendForRegistration)
            {
                addToInbox = true;
                TraceSources.Main.Instance.TraceInformation("_SendToRegistration: documentMustBeSendForRegistration = true");
            }
            else // check if document has already been successfully registered and registration record can't be added again
            {
                // This is the category of the task itself, not of the linked document; it is
                // compared with vise categories below, while taskType is compared with task types.
                OID docCategoryID = session.ObjectDataManager.CategoriesManager.GetObjectCategory(createdTask.ID);
                if ( // registration of tasks with certain type is prohibited
                   OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Approval, taskType)
                || OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.ViseOfApproval.Category.OID, docCategoryID)
                || OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Signing, taskType)
                || OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.ViseOfSignature.Category.OID, docCategoryID)
                || OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.ViseOfRegistration.Category.OID, docCategoryID)
                || OIDHelper.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Notification, taskType) // tasks with Notification type don't have questionnaires where we can assign registration record
                    )
                {
                    // For Approval, Signing and Notification task types and for tasks in the
                    // approval, signature or registration vise categories, nothing is added and
                    // false is returned.
                    TraceSources.Main.Instance.TraceInformation("_SendToRegistration: non-registrable task type");
                }
                else
                {
                    OID linkedDocCategory = session.ObjectDataManager.CategoriesManager.GetObjectCategory(linkedDocID);
                    // Only a linked document whose category is or inherits from the registration
                    // Document category can be registered.
                    bool canBeRegistered = session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(linkedDocCategory, BusinessLogic.Registration.Schema.Document.Category.OID);

                    if (!canBeRegistered)
                    {
                        TraceSources.Main.Instance.TraceInformation("_SendToRegistration: canBeRegistered == false");
                    }
                    else
                    {
                        // Reads only the DocumentRegistration property of the linked document; a
                        // document with no value there is skipped, so only documents that already
                        // have registration data are checked further.
                        PropertiesRequest docProps = new PropertiesRequest(linkedDocID, session, CA_IncomingLetter.DocumentRegistration);
                        ObjectProperty docRegister;
                        var hasRegistrationRecords = docProps.TryGetPropertyValue(CA_IncomingLetter.DocumentRegistration, out docRegister);
                        if (!hasRegistrationRecords)
                        {
                            TraceSources.Main.Instance.TraceInformation("_SendToRegistration: canBeRegistered but no registration records, skipping");
                        }
                        else
                        {
                            // If is any registration record for our department?
                            int restrictionOperation = TableRestrictionHelper.RestrictionOperations.AND;
                            // Searches the document's RegistrationRecords children for records
                            // whose RegDepartment equals the executor's department. For example,
                            // records for D1 and D2 with an executor in D3 give no match, so
                            // addToInbox becomes true; an executor in D1 gets a match and nothing
                            // is added.
                            IRestrictionHelper[] restrictionHelpers = new IRestrictionHelper[]{
                            new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDepartment.Tag, executorDepartment2.ID, PropertyRestrictionHelper.Operations.Equal)};

                            TableRestrictionHelper helper = new TableRestrictionHelper(restrictionOperation, restrictionHelpers);

                            TableRestriction restriction = helper.GetTableRestriction();
                            IObjectDataManager manager = session.ObjectDataManager;

                            OID[] linkedDocIDs = { linkedDocID };
                            TPropertyTag[] propTags = { BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag };

                            OID[] regRecordsIDs = manager.GetChildren(linkedDocIDs, propTags, restriction, true, true);
                            // An empty result means this department has no registration record for
                            // the document yet, which is the only case in this branch that adds
                            // it.
                            if (regRecordsIDs.Length == 0)
                            {
                                addToInbox = true;
                                TraceSources.Main.Instance.TraceInformation("_SendToRegistration: regRecordsIDs.Length == 0");
                            }
                        }
                    }
                }
            }

            if (addToInbox)
            {
                TraceSources.Main.Instance.TraceInformation("_SendToRegistration: adding document for registration folder: documentID=" + OIDHelper.ToString(linkedDocID));
                // The linked document, not the task, is placed in the department's registration
                // folder.
                session.ObjectDataManager.AddChild(inboxForRegistrationFolder, Folder.Attributes.Documents.Tag, linkedDocID);

                if (!documentMustBeSendForRegistration) // then we notify sender that document has been sent for registration
                {
                    // executor is null when called from _DeliveryToDepartment, so the department's
                    // IncomingToDepartment folder is recorded instead of a user's task inbox.
                    if (executor != null)
                    {
                        // Records the target folder on the task under DelaySend, so the task is
                        // linked to the folder it was withheld from.
                        createdTask.MarkAsDelay(executor.TaskInbox);
                        TraceSources.Main.Instance.TraceInformation("_SendToRegistration: createdTask.MarkAsDelay(executor.TaskInbox)");
                    }
                    else
                    {
                        createdTask.MarkAsDelay(executorDepartment.IncomingToDepartment);
                        TraceSources.Main.Instance.TraceInformation("_SendToRegistration: createdTask.MarkAsDelay(executorDepartment.IncomingToDepartment)");
                    }

                    // This is the only path that returns true; the caller then skips the
                    // co-executor's inbox or the whole department delivery.
                    sendToRegistrationDocument = true;
                }
            }

            return sendToRegistrationDocument;
        }


        /// <summary>
        /// тип задачи
        /// </summary>
        /// <param name="taskProps"></param>
        /// <returns></returns>
        private static OID _GetTaskType(PropertiesRequest taskProps)
        {
            ObjectProperty objectProp;
            // Returns Unspecified when the type property is absent, so comparisons with specific
            // task types come out false instead of throwing.
            if (taskProps.TryGetPropertyValue(CA_Task.EDMS_FIELD_DOC_TYPE, out objectProp))
                return objectProp.Value.GetoidVal();
            
            return OIDHelper.Unspecified;
        }


        /// <summary>
        /// Ставит документ на доступ
        /// </summary>
        /// <param name="createdTask"></param>
        /// <param name="destFoldersOIDs"></param>
        /// <param name="taskType"></param>
        /// <param name="taskProps"></param>
        private static void _CopyRefsToFolders(Task createdTask, OID[] destFoldersOIDs, OID taskType, PropertiesRequest taskProps)
        {
            // The whole method runs inside an ExecutionTimeTrace scope on the main trace source,
            // which is disposed when the block ends.
            using (new ExecutionTimeTrace(TraceSources.Main.Instance, "_CopyRefsToFolders"))
            {
                IObjectDataManager manager = createdTask.Session.ObjectDataManager;

                ObjectProperty linkedDocProp;
                // For every task type except Notification, the task is added as a child of its
                // linked document under the document-execution property, linking the document to
                // this task.
                if (!OIDHelper.Equals(taskType, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Notification))
                {
                    if (taskProps.TryGetPropertyValue(CA_Task.EDMS_FIELD_LINKED_DOCUMENT, out linkedDocProp))
                    {
                        OID docID = linkedDocProp.Value.GetoidVal();

                        // A failure to link the task to the document is traced and does not stop
                        // the folder links below.
                        try
                        {
                            manager.AddChild(docID, CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION, createdTask.ID);
                        }
                        catch (System.Exception e)
                        {
                            TraceSources.Main.Instance.TraceError("Copyref failed to document execution: " + e.ToString());
                        }
                    }
                }

                // A null folder array links nothing; each folder is linked in its own try, so one
                // failing folder is traced and the rest still receive the task.
                if (destFoldersOIDs != null)
                {
                    for (int i = 0; i < destFoldersOIDs.Length; i++)
                    {
                        try
                        {
                            // Duplicate folder IDs in the array are each passed to AddChild, one
                            // call per array element.
                            manager.AddChild(destFoldersOIDs[i], Folder.Attributes.Documents.Tag, createdTask.ID);
                        }
                        catch (System.Exception e)
                        {
                            string message = string.Format("Task {0} failed to add to folder {1}: {2}", createdTask.ID.ToStringRepresentation(), destFoldersOIDs[i].ToStringRepresentation(), e.ToString());
                            TraceSources.Main.Instance.TraceError(message);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// помечает задание как отложенное
        /// </summary>
        /// <param name="executorTaskInboxID"></param>
        public void MarkAsDelay(OID executorTaskInboxID)
        {
            // Adds the given folder as a child of this task under DelaySend; _SendToRegistration
            // passes either the co-executor's task inbox or the department's incoming folder.
            _ObjectDataManagement.AddChild(ID, TaskSubsystem_DelayedTask.DelaySend, executorTaskInboxID);
        }

        /// <summary>
        /// обработка задачи
        /// </summary>
        /// <param name="taskID"></param>
        /// <param name="req"></param>
        /// <param name="taskInternalMgr"></param>
        internal static void DeliverTask(ISession session, OID taskID, PropertiesRequest req, TaskInternalManager taskInternalMgr)
        {
            // tdi collects the task's identity and its delivery folders; it goes to
            // SendTaskDeliveryEvents, whose returned value replaces it, and the folders in that
            // returned value are the ones the task is finally linked to.
            TaskDeliveryInfo tdi = new TaskDeliveryInfo();

            tdi.Task = new TaskInformation();
            tdi.Task.TaskID = taskID;
            // Stays Unspecified unless TaskExecutors reports an executor category, which happens
            // only for non-notification tasks.
            tdi.Task.ExecutorCategoryID = OIDHelper.Unspecified;

            List<TaskDeliveryFolder> deliveryFolders = new List<TaskDeliveryFolder>();
            // Created before the try so both catch blocks can use its ID to close the task with
            // the error text.
            Task createdTask = new Task(taskID, session);
            try
            {
                OID taskType = OIDHelper.Unspecified;

                ObjectProperty prop;
                // Without a type property the task stays Unspecified and takes the
                // non-notification path below.
                if (req.TryGetPropertyValue(CA_Task.EDMS_FIELD_DOC_TYPE, out prop))
                {
                    taskType = prop.Value.GetoidVal();
                }

                // Category, author and executor are read with the indexer, so these three
                // properties are required on the task for delivery to proceed.
                tdi.Task.CategoryID = req[ObjectTags.ObjectCategoryOID].Value.GetoidVal();
                OID authorID = tdi.Task.AuthorID = req[CA_Task.EDMS_FIELD_WORKER].Value.GetoidVal();
                OID executorID = tdi.Task.ExecutorID = req[CA_Task.EDMS_FIELD_EXECUTOR].Value.GetoidVal();

                ObjectProperty active;
                ObjectProperty isClose;
                // The finish date is only tested for presence; its value is not read.
                bool isSetIsClose = req.TryGetPropertyValue(BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag, out isClose);
                bool isActive = false;
                if (req.TryGetPropertyValue(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Active.Tag, out active))
                {
                    isActive = active.Value.GetbVal();
                }

                // Delivery is skipped only when the point is inactive and already has a finish
                // date. For example, Active false with a finish date returns here, while a missing
                // Active flag counts as false and with no finish date the task is delivered; this
                // return happens inside the try without closing the task.
                if (!isActive)
                {
                    if (isSetIsClose)
                    {
                        TraceSources.Main.Instance.TraceInformation("DeliverTask id={0} - point already finished, delivering not necessary!", OIDHelper.ToString(createdTask.ID));
                        return;
                    }
                }

                TraceSources.Main.Instance.TraceInformation("DeliverTask taskID={0}, authorID={1}, executorID={2}", OIDHelper.ToString(taskID), OIDHelper.ToString(authorID), OIDHelper.ToString(executorID));

                UsersCache userCache = UsersCache.GetCurrentInstance(session);
                DepartmentsCache depCache = DepartmentsCache.GetCurrentInstance(session);

                // The author is needed for the outbox folder and for the sender name in the email
                // properties, for every task type.
                IUser authorUser = userCache.GetUser(authorID);

                string executorInformationForAuthor = String.Empty;
                // A notification goes only to the executor's task inbox, with the executor's name
                // as display-to text; no archive, outbox, co-executor, department or registration
                // handling takes place.
                if (taskType.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Notification))
                {
                    IUser executorUser = userCache.GetUser(executorID);
                    executorInformationForAuthor = executorUser.Name;
                    deliveryFolders.Add(new TaskDeliveryFolder(executorUser.ID, executorUser.TaskInbox, TaskDeliveryFolderType.TaskInbox));
                }
                else
                {
                    // Every other task is always recorded for the shared task archive folder and
                    // the author's outbox, before any executors are handled.
                    deliveryFolders.Add(new TaskDeliveryFolder(OIDHelper.Unspecified, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskArchiveFolder, TaskDeliveryFolderType.TaskInArchive));
                    deliveryFolders.Add(new TaskDeliveryFolder(authorUser.ID, authorUser.TaskOutBox, TaskDeliveryFolderType.TaskOutbox));

                    TaskExecutors taskExecutors = new TaskExecutors(session, taskID, req);
                    // The coExecutors are resolved below as users and the goExecutors as
                    // departments; the executor category and the text for the author are also
                    // taken from here, and the third out value is discarded.
                    taskExecutors.GetExecutors(out OID[] coExecutors, out OID[] goExecutors, out OID _, out OID executorCategory, out executorInformationForAuthor);
                    tdi.Task.ExecutorCategoryID = executorCategory;
                    tdi.Task.CoExecutors = coExecutors;
                    if (coExecutors != null)
                    {
                        // Each co-executor is checked against the registration rules of their own
                        // department; if the linked document was diverted to registration, that
                        // user's inbox is not added.
                        foreach (OID coinID in coExecutors)
                        {
                            IUser user = userCache.GetUser(coinID);

                            IDepartment department = depCache.GetDepartment(user.Department);
                            bool documentWasSendToRegistration = _SendToRegistration(session, createdTask, req, user, department);
                            if (!documentWasSendToRegistration)
                            {
                                deliveryFolders.Add(new TaskDeliveryFolder(user.ID, user.TaskInbox, TaskDeliveryFolderType.TaskInbox));
                            }
                        }
                    }

                    if (goExecutors != null)
                    {
                        // execs holds the co-executors so department members who are already
                        // co-executors are not added again; a Dictionary is used only as a set of
                        // OIDs.
                        Dictionary<OID, object> execs = new Dictionary<OID, object>(OIDHelper.EqualityComparer.Instance);
                        if (coExecutors != null && coExecutors.Length > 0)
                            Sets.FillDictionary(execs, coExecutors);

                        // Collects the remaining members of all departments; because they are
                        // dictionary keys, a user in two departments appears once.
                        Dictionary<OID, object> validatedExecs = new Dictionary<OID, object>(OIDHelper.EqualityComparer.Instance);
                        foreach (OID departmID in goExecutors)
                        {
                            IDepartment dc = depCache.GetDepartment(departmID);
                            OID IncomingToDepartmentFolder;

                            // Also yields the department's incoming folder, which decides below
                            // whether the department folder or the members' inboxes are used.
                            OID[] depExecs = _GetExecutersForDeliverTaskInDepartment(session, dc, out IncomingToDepartmentFolder);
                            List<OID> toPrepUsers = new List<OID>();

                            if (depExecs != null && depExecs.Length > 0)
                            {
                                for (int j = 0; j < depExecs.Length; j++)
                                {
                                    OID userID = depExecs[j];
                                    // For example co-executors {U1} and department members {U1,
                                    // U2}: only U2 goes to toPrepUsers and validatedExecs.
                                    if (!execs.ContainsKey(userID))
                                    {
                                        toPrepUsers.Add(userID);
                                        validatedExecs[userID] = null;
                                    }
                                }

                                // Called only when the department has at least one member, so a
                                // department with no employees gets no folder even if it has an
                                // incoming folder; toPrepUsers may still be empty when every
                                // member is a co-executor.
                                _DeliveryToDepartment(session, createdTask, authorID, req, dc, IncomingToDepartmentFolder, toPrepUsers.ToArray(), deliveryFolders);
                            }
                        }
                        // Sets.GetKeyArray returns the filtered department members from all
                        // departments in one array.
                        OID[] prepExecs = Sets.GetKeyArray(validatedExecs);

                        // These members are added as children under the Executors property of the
                        // task, where UserInExecutors and Close look them up; co-executors are not
                        // added by this call.
                        session.ObjectDataManager.AddChildren(createdTask.ID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag, prepExecs);
                    }
                }

                tdi.DeliveryFolders = deliveryFolders.ToArray();

                // Delivery events receive the folder list and may return a changed one; the
                // returned tdi decides which folders the task is linked into below.
                tdi = taskInternalMgr.SendTaskDeliveryEvents(tdi);
                // Email properties are written after the events and before the task is linked into
                // folders, using the author's name and the executor text gathered above.
                _ApplyEmailPropsForTask(session, createdTask, req, authorUser.Name, executorInformationForAuthor);

                // If the returned info has no folders, the task is not linked to any folder or to
                // its linked document.
                if (tdi.DeliveryFolders != null && tdi.DeliveryFolders.Length > 0)
                {
                    OID[] foldersIDs = TaskDeliveryFolder.GetFoldersIDs(tdi.DeliveryFolders);
                    _CopyRefsToFolders(createdTask, foldersIDs, taskType, req);
                }
            }
            catch (JalmeZoException ex)
            {
                // For JalmeZoException only the message becomes the executor report; the task is
                // closed with the NotAgree result and the exception is rethrown with its stack
                // kept.
                TraceSources.Main.Instance.TraceError(ex.ToString());
                CloseTaskWithException(session, createdTask.ID, ex.Message);
                throw;
            }
            catch (System.Exception ex)
            {
                TraceSources.Main.Instance.TraceError(ex.ToString());
                // For unexpected exceptions the full text, with stack trace, is stored in the
                // report; for JalmeZoException only the message.
                CloseTaskWithException(session, createdTask.ID, ex.ToString());
                // Rethrows the original exception after the task has been closed, so callers still
                // see the failure.
                throw;
            }
        }

        /// <summary>
        /// Handles one department: adds nothing if the linked document was diverted to its
        /// registration folder, otherwise adds the department's incoming folder when it has one,
        /// else the task inboxes of the given users, optionally only those in the author's
        /// geographical location.
        /// </summary>
        private static void _DeliveryToDepartment(ISession session, Task createdTask, OID authorID, PropertiesRequest req, IDepartment executorDepartment, OID incomingToDepartmentFolder, OID[] executorOIDs, List<TaskDeliveryFolder> deliveryFolders)
        {
            bool documentWasSendToRegistration = _SendToRegistration(session, createdTask, req, null, executorDepartment);
            if (documentWasSendToRegistration)
                return;

            TaskDeliveryFolder deliveryFolder;
            // The department folder takes precedence: when it is set, the users get no individual
            // inbox entries; the folder is recorded with an Unspecified user and the TaskInArchive
            // type.
            if (!incomingToDepartmentFolder.IsEmptyOrUnspecified())
            {
                deliveryFolder = new TaskDeliveryFolder(OIDHelper.Unspecified, incomingToDepartmentFolder, TaskDeliveryFolderType.TaskInArchive);
                deliveryFolders.Add(deliveryFolder);
            }
            else
            {
                // Without a department folder and without users there is nothing to deliver for
                // this department.
                if (executorOIDs == null || executorOIDs.Length == 0)
                    return;

                bool filterExecutorsByGeolocationIfSentToDepartment = false;
                ObjectProperty val;
                // The geolocation filter is off unless the task has this flag and it is true.
                if (req.TryGetPropertyValue(CA_Task.FilterExecutorsByGeolocationIfSentToDepartment, out val))
                {
                    filterExecutorsByGeolocationIfSentToDepartment = val.Value.GetbVal();
                }

                if (filterExecutorsByGeolocationIfSentToDepartment)
                {
                    ObjectProperty[] authorGeographicalLocationProps =
                        session.ObjectDataManager.GetProperties(authorID, ObjectWithLocation.Attributes.GeographicalLocation.Tag);

                    // Filtering applies only when the author's first returned property carries the
                    // location tag; if the author has no location, executorOIDs is left
                    // unfiltered.
                    if (authorGeographicalLocationProps != null && authorGeographicalLocationProps[0].PropertyTag.IsEquals(ObjectWithLocation.Attributes.GeographicalLocation.Tag))
                    {
                        OID authorGeographicalLocation = authorGeographicalLocationProps[0].Value.GetoidVal();

                        // One batch call returns one property array per executor, index-aligned
                        // with executorOIDs.
                        ObjectProperty[][] executorsGeographicalLocationProps =
                            session.ObjectDataManager.GetProperties(executorOIDs, ObjectWithLocation.Attributes.GeographicalLocation.Tag);

                        List<OID> newExecutorsOIDs = new List<OID>();
                        for (int i = 0; i < executorOIDs.Length; i++)
                        {
                            ObjectProperty[] executorGeographicalLocationProps = executorsGeographicalLocationProps[i];
                            if (executorGeographicalLocationProps != null && executorGeographicalLocationProps[0].PropertyTag.IsEquals(ObjectWithLocation.Attributes.GeographicalLocation.Tag))
                            {
                                OID executorGeographicalLocation = executorGeographicalLocationProps[0].Value.GetoidVal();

                                // For example, with the author in L1 and executors E1 in L1, E2 in
                                // L2 and E3 without a location, only E1 remains; if none match,
                                // the array becomes empty and no inbox is added.
                                if (executorGeographicalLocation.IsEquals(authorGeographicalLocation))
                                {
                                    newExecutorsOIDs.Add(executorOIDs[i]);
                                }
                            }
                        }
                        executorOIDs = newExecutorsOIDs.ToArray();
                    }
                }

                // The return value is discarded; the inboxes reach the caller only through the
                // entries appended to deliveryFolders.
                Task.GetUsersInboxFolders(session, executorOIDs, deliveryFolders);
            }
        }

        /// <summary>
        /// Можно ли автоматически закрить задачу, при добавлении рецензии, согласования или подписания.
        /// </summary>
        public bool IsAutoClose
        {
            get
            {
                ObjectProperty prop;
                // No type property means false; otherwise the result comes from the auto-close
                // setting of the task type object built from the type OID.
                bool retVal = _Req.TryGetPropertyValue(CA_Task.EDMS_FIELD_DOC_TYPE, out prop);
                if (retVal)
                {
                    OID taskType = prop.Value.GetoidVal();
                    TaskType t = new TaskType(taskType, _Session);
                    return t.IsDocTypeAutoClose;
                }

                return false;
            }
        }

        /// <summary>
        /// На этой задача сделан отчет?
        /// </summary>
        public bool IsReported
        {
            get
            {
                ObjectProperty prop;
                // Only the presence of a report date is checked; its value is not read.
                bool retVal = _Req.TryGetPropertyValue(CA_Task.EDMS_FIELD_REPORT_DATE, out prop);
                return retVal;
            }
        }

        /// <summary>
        /// Закрыть задачу
        /// </summary>
        public void Close()
        {
            // Closes without writing a report date; CloseExaminationTask uses the other overload
            // with true.
            Close(false);
        }

        /// <summary>
        /// Закрыть задачу
        /// </summary>
        /// <param name="forceReportDate">устанавливает CA_Task.EDMS_FIELD_REPORT_DATE при закрытии задачи</param>
        public void Close(bool forceReportDate)
        {
            // A fresh request, separate from _Req, so the checks below see the current worker,
            // executor, real finish date, route and executors of the task.
            PropertiesRequest req = new PropertiesRequest(_ObjectID, _Session, CA_Task.EDMS_FIELD_WORKER, CA_Task.EDMS_FIELD_EXECUTOR, CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag);
            // RequestProperties is called explicitly before any lookup on this new request.
            req.RequestProperties();

            ObjectProperty isClose;
            bool isSetIsClose = req.TryGetPropertyValue(CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL, out isClose);
            // The real finish date marks a closed task; closing a task that already has one throws
            // with the TaskAlreadyClosed resource text and writes nothing.
            if (isSetIsClose)
                throw new Exception(Resources.TaskAlreadyClosed);

            OID autorID = req[CA_Task.EDMS_FIELD_WORKER].Value.GetoidVal();
            OID executorID = req[CA_Task.EDMS_FIELD_EXECUTOR].Value.GetoidVal();
            OID[] coExecutors = null;
            ObjectProperty coExealue;
            // The Executors list includes the department members that DeliverTask added, so
            // MoveToFinished handles their inboxes too.
            if (req.TryGetPropertyValue(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag, out coExealue))
            {
                coExecutors = coExealue.Value.GetMVoidVal();
            }

            // When BeginTransactionIfNotExist returns null, no commit is made in this method.
            using (ITransaction transaction = this._Session.TransactionManager.BeginTransactionIfNotExist())
            {
                List<ObjectProperty> propsToSet = new List<ObjectProperty>();
                DateTime timeMoscow = this._Session.UTCTime.ToLocalTime();
                ObjectProperty executionDate = ObjectPropertyBuilder.Create(timeMoscow, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL);
                propsToSet.Add(executionDate);

                // The report date gets the same timestamp as the real finish date.
                if (forceReportDate)
                {
                    propsToSet.Add(ObjectPropertyBuilder.Create(timeMoscow, CA_Task.EDMS_FIELD_REPORT_DATE));
                }

                this._ObjectDataManagement.SetProperties(this._ObjectID, propsToSet.ToArray());

                ObjectProperty route;
                // Folders are rearranged only for tasks without a Route property or for
                // notifications; other tasks get only the dates here. The type is read through
                // this.TaskType, that is from _Req.
                if (!req.TryGetPropertyValue(BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag, out route) || OIDHelper.Equals(this.TaskType, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Notification))
                {
                    MoveToFinished(autorID, executorID, coExecutors);
                }
                // The commit comes after MoveToFinished, so the date writes and the folder moves
                // belong to the same transaction.
                if (transaction != null)
                    transaction.Commit();
            }
        }

        /// <summary>
        /// Перемещает задачу в папки, для закрытых задач.
        /// </summary>
        /// <param name="authorID">OID автора задачи.</param>
        /// <param name="executorID">OID первичного испольнителя задачи.</param>
        /// <param name="coExecutors">OID соиспольнителей задачи.</param>
        public void MoveToFinished(OID authorID, OID executorID, params OID[] coExecutors)
        {
            // The author is resolved first because the author's outgoing folders are handled for
            // every executor kind.
            UsersCache uc = UsersCache.GetCurrentInstance(_Session);
            IUser authorUser = uc.GetUser(authorID);

            // When the executor is a department, the task is removed from the department's
            // IncomingToDepartment folder or, if the department has none, from the task inboxes of
            // all its employees.
            if (_Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(executorID, BusinessLogic.Schema.Department.Category.OID, true))
            {
                TraceSources.Main.Instance.TraceInformation("MoveToFinished executorID={0} - department", OIDHelper.ToString(executorID));
                DepartmentsCache dc = DepartmentsCache.GetCurrentInstance(_Session);
                IDepartment department = dc.GetDepartment(executorID);

                Dictionary<OID, OID> toDeleteFrom = new Dictionary<OID, OID>(OIDHelper.EqualityComparer.Instance);
                OID outFolder;
                try
                {
                    // A department without an incoming folder throws KeyNotFoundException here,
                    // which selects the per-member branch.
                    outFolder = department.IncomingToDepartment;
                    toDeleteFrom[outFolder] = outFolder;
                }
                catch (KeyNotFoundException)
                {
                    OID IncomingToDepartmentFolder;
                    OID[] depExecs = _GetExecutersForDeliverTaskInDepartment(_Session, department, out IncomingToDepartmentFolder);
                    if (depExecs != null && depExecs.Length > 0)
                    {
                        OID[] inboxs = GetUsersInboxFolders(_Session, depExecs, null);
                        // With null deliveryFolders only inbox IDs come back; as dictionary keys,
                        // duplicate inboxes are removed once.
                        Sets.FillDictionary(toDeleteFrom, inboxs);
                    }
                }

                OID[] foldersForRemove = Sets.GetKeyArray(toDeleteFrom);
                if (foldersForRemove != null && foldersForRemove.Length > 0)
                {
                    // RemoveChildren2 takes a parallel array, one child list per folder, each
                    // holding only this task.
                    OID[][] childrenIDs = new OID[foldersForRemove.Length][];
                    for (int i = 0; i < foldersForRemove.Length; i++)
                    {
                        childrenIDs[i] = new OID[] { _ObjectID };
                    }

                    _ObjectDataManagement.RemoveChildren2(foldersForRemove, Folder.Attributes.Documents.Tag, childrenIDs);
                }
            }

            // The author's outgoing task folder and its finished counterpart are read from the
            // user object.
            OID taskInboxAuthor = authorUser.TaskOutBox;
            OID taskInboxFinishedAuthor = authorUser.TaskOutBoxFinished;
            TraceSources.Main.Instance.TraceInformation("MoveToFinished taskID={0}, authorTasksOutBox={1}, authorTasksOutBoxFinished={2} ", OIDHelper.ToString(_ObjectID), OIDHelper.ToString(taskInboxAuthor), OIDHelper.ToString(taskInboxFinishedAuthor));

            // For non-notification tasks, the task moves from the author's outgoing folder to the
            // finished one only when that folder's Move_The_Closed_Tasks_In_The_Folder_Finished
            // flag is true.
            if (!OIDHelper.Equals(this.TaskType, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Notification))
            {
                bool moveClosedTasks = false;

                ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(taskInboxAuthor, Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksOutgoingFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished);
                // The flag counts only if the first returned property carries the requested tag;
                // otherwise moveClosedTasks stays false.
                if (props != null && PropertyTag.Equals(props[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksOutgoingFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished))
                {
                    moveClosedTasks = props[0].Value.GetbVal();
                }

                if (moveClosedTasks)
                {
                    Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources.Main.Instance.TraceInformation("MoveToFinished - MoveChildren from taskOutBoxAuthor to taskOutBoxFinishedAuthor");

                    this._ObjectDataManagement.MoveChildren(taskInboxAuthor, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, taskInboxFinishedAuthor, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, _ObjectID);
                }
            }

            // For an employee executor, a notification is removed from the inbox outright, while
            // other tasks move to the finished inbox only when that inbox's flag is true.
            if (_Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(executorID, BusinessLogic.Schema.Employee.Category.OID, true))
            {
                IUser executorUser = uc.GetUser(executorID);
                OID taskInboxExecutor = executorUser.TaskInbox;
                OID taskInboxFinishedExecutor = executorUser.TaskInboxFinished;

                TraceSources.Main.Instance.TraceInformation("MoveToFinished - executor={0} - is employee, taskInboxExecutor={1}, taskInboxFinishedExecutor={2}", OIDHelper.ToString(executorID), OIDHelper.ToString(taskInboxExecutor), OIDHelper.ToString(taskInboxFinishedExecutor));

                if (OIDHelper.Equals(this.TaskType, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Notification))
                {
                    Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources.Main.Instance.TraceInformation("MoveToFinished - RemoveChild - TaskType is notification");
                    _ObjectDataManagement.RemoveChild(taskInboxExecutor, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, _ObjectID);
                }
                else
                {
                    bool moveClosedTasks = false;

                    // The flag is read from the executor's inbox folder, so each user's folder
                    // setting decides independently.
                    ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(taskInboxExecutor, Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished);
                    if (props != null && PropertyTag.Equals(props[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished))
                    {
                        moveClosedTasks = props[0].Value.GetbVal();
                    }

                    if (moveClosedTasks)
                    {
                        Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources.Main.Instance.TraceInformation("MoveToFinished - MoveChildren taskID={0} from taskInboxExecutor={1} to taskInboxFinishedExecutor={2}", OIDHelper.ToString(_ObjectID), OIDHelper.ToString(taskInboxExecutor), OIDHelper.ToString(taskInboxFinishedExecutor));
                        this._ObjectDataManagement.MoveChildren(taskInboxExecutor, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, taskInboxFinishedExecutor, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, _ObjectID);
                    }
                }
            }

            if (coExecutors != null && coExecutors.Length > 0)
            {
                // Each co-executor is handled in its own try; a failure is traced with the user's
                // OID and the loop continues with the next one.
                for (int i = 0; i < coExecutors.Length; i++)
                {
                    OID user = coExecutors[i];
                    try
                    {
                        IUser taskUser = uc.GetUser(user);

                        OID taskInboxuser = taskUser.TaskInbox;
                        OID taskInboxFinisheduser = taskUser.TaskInboxFinished;

                        bool moveClosedTasks = false;

                        // Same rule as for the main executor: the move happens only when this
                        // user's inbox has the flag set to true.
                        ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(taskInboxuser, Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished);
                        if (props != null && PropertyTag.Equals(props[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished))
                        {
                            moveClosedTasks = props[0].Value.GetbVal();
                        }

                        if (moveClosedTasks)
                        {
                            TraceSources.Main.Instance.TraceInformation("MoveToFinished - MoveChildren taskID={0} from taskInboxExecutor={1} to taskInboxFinishedExecutor={2}", OIDHelper.ToString(_ObjectID), OIDHelper.ToString(taskInboxuser), OIDHelper.ToString(taskInboxFinisheduser));
                            this._ObjectDataManagement.MoveChildren(taskInboxuser, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, taskInboxFinisheduser, BusinessLogic.Schema.Folder.Attributes.Documents.Tag, _ObjectID);
                        }
                    }
                    catch (Exception ex)
                    {
                        Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources.Main.Instance.TraceError("MoveToFinished coExecutor {0} {1}", user.ToStringRepresentation(), ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Имеет ли документ результат осмотра?
        /// </summary>
        public bool IsExamined
        {
            get
            {
                ObjectProperty prop;
                // Only the presence of an examination date is checked; its value is not read.
                bool retVal = _Req.TryGetPropertyValue(CA_Task.EDMS_FIELD_DATE_EXAMINATION, out prop);
                return retVal;
            }
        }

        /// <summary>
        /// Закрыта ли задача?
        /// </summary>
        public bool IsClosed
        {
            get
            {
                ObjectProperty prop;
                // Looks for the same real finish date that Close writes and treats its presence as
                // closed.
                bool retVal = _Req.TryGetPropertyValue(CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL, out prop);
                return retVal;
            }
        }

        /// <summary>
        /// Закрывает осмотр документа
        /// </summary>
        /// <returns>
        /// Закрывает задачу на документ.
        /// </returns>
        public bool CloseExaminationTask()
        {
            bool retVal = false;
            // Only Examination tasks are closed here, with the report date forced; other types
            // return false unchanged, and Close still throws if the task is already closed.
            if (this.TaskType.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination))
            {
                Close(true);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Тип задачи.
        /// </summary>
        private OID TaskType
        {
            get
            {
                ObjectProperty prop;
                // Read from _Req, so this reflects the type as loaded when the instance was
                // created.
                if (_Req.TryGetPropertyValue(CA_Task.EDMS_FIELD_DOC_TYPE, out prop))
                {
                    return prop.Value.GetoidVal();
                }

                return OIDHelper.Unspecified;
            }
        }

        /// <summary>
        /// OID категории исполнителя.
        /// </summary>
        public OID ExecutorCategory
        {
            get
            {
                OID retVal = OIDHelper.Unspecified;
                // The executor's category is queried from the server on each call, not taken from
                // _Req; it stays Unspecified unless the first returned property carries the
                // category tag.
                ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(Executor, ObjectTags.ObjectCategoryOID);
                if (props != null && props[0].PropertyTag.IsEquals(ObjectTags.ObjectCategoryOID))
                {
                    retVal = props[0].Value.GetoidVal();
                }

                return retVal;
            }
        }

        /// <summary>
        /// хотя бы один из executors
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool UserInExecutors(OID user)
        {
            bool retVal = false;
            // The Executors children are queried through the object data manager on each call, not
            // from _Req; the loop stops at the first match, and a null result gives false.
            OID[] exes = _Session.ObjectDataManager.GetChildren(ID, BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag);
            if (exes != null)
            {
                for (int i = 0; i < exes.Length; i++)
                {
                    OID go = exes[i];

                    if (go.IsEquals(user))
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }
    }
}
