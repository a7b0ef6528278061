/*
 * Builds notification tasks for route events and for direct requests. CreateNotification first
 * applies a point's notification-mode rule and then hands over to CreateNotificationInternal. That
 * method resolves the author and executor, gathers the task properties, creates the task and
 * delivers it to the executor. Either user is replaced by the guest account when its category is,
 * or inherits from, the messaging recipient category. All work goes through the session given to
 * the constructor, whose object data manager and categories manager are cached at construction.
 */
using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using BLSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using BLRoutes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using CoordinationSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using ODMSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using SchemaTasks = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications
{
    /// <summary>
    /// Уведомляет о окончании.
    /// Реализация - уведомление с предустановленным текстом
    /// </summary>
    internal class NotificationCreator : INotificationCreator
    {
        /// <summary>
        /// Сессия учётной записи администратора
        /// </summary>
        private ISession _Session;
        /// <summary>
        /// Менеджер категорий
        /// </summary>
        private Categories.IManager _CatMngr;
        /// <summary>
        /// Менеджер данных объектов
        /// </summary>
        private IObjectDataManager _Obj;
        /// <summary>
        /// Менеджер скрытых реквизитов задач
        /// </summary>
        private TaskHiddenProps.ITaskHiddenProperties _TaskHiddenProperties;
        /// <summary>
        /// Доставщик задач, уведомлений
        /// </summary>
        private Tasks.ITaskDeliveryInternal _TaskDeliveryInternal;

        /// <summary>
        /// All three dependencies are required and checked for null. The object data and categories
        /// managers are read from the session once here, so later calls use the managers the
        /// session exposed at construction time.
        /// </summary>
        public NotificationCreator(
            ISession session,
            TaskHiddenProps.ITaskHiddenProperties taskHiddenProperties,
            Tasks.ITaskDeliveryInternal taskDeliveryInternal
        )
        {
            if (session == null)
                throw new ArgumentNullException("session");
            if (taskHiddenProperties == null)
                throw new ArgumentNullException("taskHiddenProperties");
            if (taskDeliveryInternal == null)
                throw new ArgumentNullException("taskDeliveryInternal");

            _Session = session;
            _TaskHiddenProperties = taskHiddenProperties;
            _TaskDeliveryInternal = taskDeliveryInternal;

            _Obj = session.ObjectDataManager;
            _CatMngr = session.ObjectDataManager.CategoriesManager;
        }


        /// <summary>
        /// Учётная запись пользователя "Гость"
        /// </summary>
        public static OID GUEST_USER_ID =
            Converters.OID.FromString("00000000CF64ADF47C9741DDA26DAC68EAF0F7D5");

        /// <summary>
        /// Определяет, нужно ли отправлять уведомление по правилу режима оповещения
        /// </summary>
        private bool _NeedSendNotificationByMode(ObjectProperty propNotificationMode, ObjectProperty propCoordinationResult)
        {
            // Defaults to sending. The rule can only suppress a notification when both properties
            // carry the expected tags, so a missing mode, or a point without a coordination
            // result, always notifies.
            bool b = true;

            if (propNotificationMode.PropertyTag.IsEquals(
                        EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationMode
                ))
            {
                // возможно надо уведомлять
                bool notificationMode = propNotificationMode.Value.GetbVal();

                if (propCoordinationResult.PropertyTag.IsEquals(
                        BLRoutes.Schema.RoutePoint.Attributes.CoordinationResult.Tag
                        ))
                {
                    // это точка согласования
                    OID oidCoordinationResult = propCoordinationResult.Value.GetoidVal();

                    // With mode false, only a NotAgree result notifies, so an agreed result
                    // returns false. With mode true the opposite holds, and a NotAgree result
                    // suppresses the notification.
                    if (notificationMode == false)
                    {
                        // надо уведомлять только в случае отказа от согласования
                        if (!oidCoordinationResult.IsEquals(CoordinationSchema.Result.NotAgreeOID))
                        {
                            // уведомлять не надо
                            b = false;
                        }
                    }
                    else if (oidCoordinationResult.IsEquals(CoordinationSchema.Result.NotAgreeOID))
                    {
                        // уведомлять не надо
                        b = false;
                    }
                }
            }

            return b;
        }

        /// <summary>
        /// Returns the given user unless the first fetched property is the object category OID and
        /// that category is, or inherits from, the messaging recipient category; then the guest
        /// account is returned. props is one per-object row from a GetProperties call that asks
        /// only for the category.
        /// </summary>
        private OID _CheckGuest(OID originalUserID, ObjectProperty[] props)
        {
            OID userID = originalUserID;

            if (props != null && props[0].PropertyTag.IsEquals(ODMSchema.PropertyTags.ObjectCategoryOID))
            {
                OID categoryOID = props[0].Value.GetoidVal();

                if (_CatMngr.IsOrInheritedFrom(categoryOID, MessagingSchema.Recipient.CategoryOID))
                {
                    // В маршруте указан получатель письма, а в задаче указываем гостя
                    userID = GUEST_USER_ID;
                }
            }

            return userID;
        }

        #region INotificationCreator Members

        /// <summary>
        /// Returns silently when the mode rule says no. Otherwise the task OID from
        /// CreateNotificationInternal is discarded, and pointOID is passed on as the task's linked
        /// document.
        /// </summary>
        public void CreateNotification(
            OID routeOID,
            OID pointOID,
            OID author,
            OID executor,
            string contents,
            ObjectProperty propNotificationMode,
            ObjectProperty propCoordinationResult)
        {
            // проверяем режим оповещения текущего шага (если задачу создаёт режим согласования)
            if (!_NeedSendNotificationByMode(propNotificationMode, propCoordinationResult))
            {
                // уведомлять по правилам не надо
                return;
            }

            CreateNotificationInternal(routeOID, pointOID, author, executor, contents);
        }

        /// <summary>
        /// Overload for plain notifications: task type Notification and no container to activate.
        /// </summary>
        public OID CreateNotificationInternal(
            OID routeOID,
            OID linkedDocument,
            OID author,
            OID executor,
            string contents
        )
        {
            return CreateNotificationInternal(
                routeOID, linkedDocument, author, executor, contents,
                SchemaTasks.TaskType.Notification, null
            );
        }
      
        /// <summary>
        /// Creates the task, delivers it to the resolved executor and returns the new task OID.
        /// </summary>
        public OID CreateNotificationInternal(
            OID routeOID,
            OID linkedDocument,
            OID author,
            OID executor,
            string contents,
            OID taskType,
            string activateContainerFormUniqueName
        )
        {
            OID author_userOID = author;
            OID executor_userOID = executor;

            // One round trip fetches both users. Rows are read back by position, index 0 for the
            // author and index 1 for the executor, matching the order of the OID array.
            ObjectProperty[][] objProps =
                _Obj.GetProperties(new OID[] { author_userOID, executor_userOID }, new TPropertyTag[] {
                ODMSchema.PropertyTags.ObjectCategoryOID
            });

            // The resolved IDs, not the originals, are used for the task and for delivery, so a
            // recipient-category executor receives the notification as the guest account.
            author_userOID = _CheckGuest(author, objProps[0]);
            executor_userOID = _CheckGuest(executor, objProps[1]);

            TaskInfo propBag = new TaskInfo();
            propBag.TaskType = taskType;
            propBag.Author = author_userOID;
            propBag.Executor = executor_userOID;
            propBag.Subject = Resources.Subject;
            propBag.Text = contents;
            propBag.LinkedDocument = linkedDocument;
            // TaskNotificationManager passes an unspecified route OID, so those tasks are created
            // without a route link.
            if (!routeOID.IsEmptyOrUnspecified())
            {
                propBag.RouteID = routeOID;
            }

            List<ObjectProperty> props = new List<ObjectProperty>();
            // Hidden properties of the linked document are copied onto the task first. A null or
            // empty result adds nothing.
            ObjectProperty[] taskHiddenProps = _TaskHiddenProperties.GetTaskHiddenDocumentProperties(linkedDocument);
            if (taskHiddenProps != null && taskHiddenProps.Length > 0)
            {
                props.AddRange(taskHiddenProps);
            }

            // The start date is local server time from DateTime.Now.
            ObjectProperty propStartDate = Converters.Properties.ObjectPropertyBuilder.Create(
                DateTime.Now, BLRoutes.Schema.RoutePoint.Attributes.StartDate.Tag);
            props.Add(propStartDate);
         
            // The activated container property is added only for a non-empty form name, so null
            // and an empty string behave the same.
            if (!String.IsNullOrEmpty(activateContainerFormUniqueName))
            {
                ObjectProperty propActivateFormUniqueName = Converters.Properties.ObjectPropertyBuilder.Create(
                    activateContainerFormUniqueName,
                    BLRoutes.Schema.RoutePoint.Attributes.ActivatedContainer.Tag);

                props.Add(propActivateFormUniqueName);
            }
          


            // The task is stored in the task archive folder under its Documents attribute,
            // together with the collected extra properties. Delivery comes after creation, so an
            // exception from CreateTask means nothing is delivered.
            OID task = propBag.CreateTask(
                _Session,
                SchemaTasks.TaskArchiveFolder,
                BLSchema.Folder.Attributes.Documents.Tag,
                props.ToArray());

            _TaskDeliveryInternal.DeliverNotification(task, executor_userOID);

            return task;
        }

        #endregion
    }
}
