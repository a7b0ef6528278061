/*
 * Turns object-store events into notifications and hands them to a NotificationInternalManager.
 * The constructor builds a map from employee OIDs to the NotificationFolder entries parsed from
 * each user's notification Settings property. _OnRowsModified keeps that map current when a
 * Settings value changes or is deleted. _OnRowsAdded checks each object added to a folder's
 * Documents container against the map and sends at most one notification per matching user, with
 * task data added when the object is a route point. _OnNonContainerEvents forwards new-mail events
 * to the owner of the mail's parent object.
 */
using System;
using System.Collections.Generic;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using OID = DS.OID;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications
{
    public class Controller : EventControllerBase2
    {
        /// <summary>
        /// Shared dispatcher that receives every notification this controller builds; it is set
        /// once in the constructor.
        /// </summary>
        private NotificationInternalManager m_NotificationInternalManager;

        /// <summary>
        /// Keyed by user OID with an OID-aware comparer, so equal OIDs from different calls hit the
        /// same entry. Lists hold only folders that parsed and passed IsValid. After construction,
        /// users with no valid folder have no key, but _OnRowsModified may store an empty list.
        /// </summary>
        private Dictionary<OID, List<NotificationFolder>> _UserOnUserNotificationFolders =
            new Dictionary<OID, List<NotificationFolder>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        public Controller(ISession session, NotificationInternalManager notificationInternalManager)
            : base(session, "Notifications.Controller", TraceSources.Main.Instance)
        {
            m_NotificationInternalManager = notificationInternalManager;

            //Загрузка всех пользователей
            PropertyRestrictionHelper categoryRestriction = new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                Employee.Category.OID,
                DS.relopEQ.ConstVal);
            // Single-term AND restriction that keeps only children whose category OID equals the
            // Employee category.
            TableRestrictionHelper restrictions = new TableRestrictionHelper(DS.resAND.ConstVal,
                new IRestrictionHelper[] { categoryRestriction });

            // Users are the children under the actors dictionary's user container, filtered as
            // above. A null or empty result leaves the map empty.
            OID[] userObjects = _Session.ObjectDataManager.GetChildren(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer }, restrictions);
            if ((userObjects != null) && (userObjects.Length > 0))
            {
                for (int i = 0; i < userObjects.Length; i++)
                {
                    OID user = userObjects[i];

                    // Only the Settings tag is requested, so slot 0 holds its result. The tag is
                    // compared before reading the value.
                    var propTemp = _Session.ObjectDataManager.GetProperties(user, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.Notification.Attributes.Settings.Tag });
                    if ((propTemp != null) && propTemp[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.Notification.Attributes.Settings.Tag))
                    {
                        // Settings is multi-valued, and each string describes one
                        // NotificationFolder.
                        foreach (string _NotificationFolderString in propTemp[0].Value.GetMVstrVal())
                        {
                            NotificationFolder _NotifFolder = null;
                            try
                            {
                                _NotifFolder = new NotificationFolder(_NotificationFolderString);
                                // Strings that fail IsValid are dropped silently, and parse
                                // exceptions are traced and skipped, so one bad string does not
                                // stop loading the rest.
                                if (!_NotifFolder.IsValid())
                                {
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                TraceSources.Main.Instance.TraceError("UserID: {0}, failed to construct NotificationFolder with line:{1}, {2}",
                                    user.ToStringRepresentation(),
                                    _NotificationFolderString,
                                    ex.ToString());
                                continue;
                            }

                            if (_NotifFolder != null)
                            {
                                // The first valid folder for a user creates that user's list.
                                if (_UserOnUserNotificationFolders.ContainsKey(user))
                                {
                                    _UserOnUserNotificationFolders[user].Add(_NotifFolder);
                                }
                                else
                                {
                                    _UserOnUserNotificationFolders[user] = new List<NotificationFolder>();
                                    _UserOnUserNotificationFolders[user].Add(_NotifFolder);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each added row whose container is a folder's Documents property, notifies every user
        /// who has a NotificationFolder for that parent folder.
        /// </summary>
        protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();
            // The argument arrays are read in parallel, so index i in each one describes the same
            // added row.
            for (int i = 0; i < events.Length; i++)
            {
                if (containerTags[i].IsEquals(Folder.Attributes.Documents.Tag))
                {
                    OID oid = newObjectOIDs[i];
                    OID categoryId = newObjectCategoryOIDs[i];
                    OID parentOid = parentOIDs[i];
                    // Both names are fetched in one call, and the result follows input order with
                    // the parent first.
                    string[] folderNames = _Session.ObjectDataManager.GetObjectDisplayNames(new[] {
                                parentOid, oid
                            });
                    string folderName = folderNames[0];
                    string objectName = folderNames[1];

                    // A user gets at most one notification per added object, because both the skip
                    // after the read check and the send end with break.
                    foreach (var userNotifFolders in _UserOnUserNotificationFolders)
                    {
                        foreach (var userNotifFolder in userNotifFolders.Value)
                        {
                            if (userNotifFolder.FolderOID.IsEquals(parentOid))
                            {
                                NotificationInfo _NotificationInfo = new NotificationInfo();
                                _NotificationInfo.UserID = userNotifFolders.Key;

                                _NotificationInfo.ObjectID = oid;
                                _NotificationInfo.CategoryObjectID = categoryId;
                                _NotificationInfo.ParentOID = parentOid;

                                // Starts as true, so a missing ObjectReaded value still lets the
                                // notification go out. When the value is present the flag is its
                                // negation: ObjectReaded true gives false, and the user is
                                // skipped.
                                bool readed = true;
                                // The cloned session acts as the target user, so ObjectReaded is
                                // evaluated for that user and not for the controller's own
                                // identity. Object locks are ignored for the read, and using
                                // disposes the clone afterward.
                                using (ISession actSession = _Session.Clone())
                                {
                                    using (actSession.ObjectDataManager.BeginIgnoreObjectLocks())
                                    {
                                        actSession.AccessControlManager.RoleManager.BeginActAs(_NotificationInfo.UserID);
                                        // The finally block ends the act-as even if GetProperties
                                        // throws, before the clone is disposed.
                                        try
                                        {
                                            var properties = actSession.ObjectDataManager.GetProperties(newObjectOIDs[i],
                                                new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded });
                                            if ((properties != null) && properties[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded))
                                            {
                                                readed = !properties[0].Value.GetbVal();
                                            }
                                        }
                                        finally
                                        {
                                            actSession.AccessControlManager.RoleManager.EndActAs();
                                        }
                                    }
                                }

                                if (!readed)
                                {
                                    // Leaves this user's folder loop and moves on to the next
                                    // user.
                                    break;
                                }

                                // Default type, replaced below for route points.
                                _NotificationInfo.TypeOfNotification = NotificationType.DocumentCreated;


                                // Route points, including categories inheriting from RoutePoint,
                                // get task details and the WorkflowPointDelivery type.
                                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryId, RoutePoint.Category.OID))
                                {
                                    _NotificationInfo.Task = new NotificationTaskInformation();

                                    // Results come back in request order, so slots 0 to 6 are
                                    // Content, EstimatedFinishDate, Author, LinkedDocument,
                                    // document type, Executor and Executors. Each slot's tag is
                                    // compared before reading, and a slot carrying another tag
                                    // leaves that task field unset.
                                    var taskInformationProperties =
                                        _Session.ObjectDataManager.GetProperties(_NotificationInfo.ObjectID,
                                            new[]
                                            {
                                                RoutePoint.Attributes.Content.Tag,
                                                RoutePoint.Attributes.EstimatedFinishDate.Tag,
                                                RoutePoint.Attributes.Author.Tag,
                                                RoutePoint.Attributes.LinkedDocument.Tag,
                                                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE,
                                                RoutePoint.Attributes.Executor.Tag,
                                                RoutePoint.Attributes.Executors.Tag
                                            });
                                    if (taskInformationProperties != null)
                                    {
                                        if (taskInformationProperties[0].PropertyTag.IsEquals(RoutePoint.Attributes.Content.Tag))
                                        {
                                            _NotificationInfo.Task.TaskContent = taskInformationProperties[0].Value.GetstrVal();
                                        }
                                        if (taskInformationProperties[1].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
                                        {
                                            // The date is stored as a Windows FILETIME count and
                                            // converted to a local DateTime.
                                            _NotificationInfo.Task.TaskTermDate = DateTime.FromFileTime(taskInformationProperties[1].Value.GettVal()).ToLocalTime();
                                        }
                                        if (taskInformationProperties[2].PropertyTag.IsEquals(RoutePoint.Attributes.Author.Tag))
                                        {
                                            _NotificationInfo.Task.AuthorID = taskInformationProperties[2].Value.GetoidVal();
                                        }
                                        if (taskInformationProperties[3].PropertyTag.IsEquals(RoutePoint.Attributes.LinkedDocument.Tag))
                                        {
                                            _NotificationInfo.Task.LinkedDocumentOID = taskInformationProperties[3].Value.GetoidVal();
                                        }
                                        if (taskInformationProperties[4].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
                                        {
                                            _NotificationInfo.Task.TaskTypeOID = taskInformationProperties[4].Value.GetoidVal();
                                        }
                                        if (taskInformationProperties[5].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
                                        {
                                            _NotificationInfo.Task.ExecutorID = taskInformationProperties[5].Value.GetoidVal();
                                            // The executor's category is fetched with an extra
                                            // call, made only when an executor value is present.
                                            _NotificationInfo.Task.ExecutorCategoryID =
                                                _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(
                                                    _NotificationInfo.Task.ExecutorID);
                                        }
                                        if (taskInformationProperties[6].PropertyTag.IsEquals(RoutePoint.Attributes.Executors.Tag))
                                        {
                                            // Co-executors come from the multi-valued Executors
                                            // property as an OID array.
                                            _NotificationInfo.Task.CoExecutors = taskInformationProperties[6].Value.GetMVoidVal();
                                        }
                                    }
                                    _NotificationInfo.TypeOfNotification = NotificationType.WorkflowPointDelivery;
                                }

                                // The send is synchronous, and the value returned by the manager
                                // is not kept.
                                m_NotificationInternalManager.SendNotification(_NotificationInfo);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the folder map in step with changes to any object's Settings property.
        /// </summary>
        protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            _SetupThreadCulture();
            for (int i = 0; i < events.Length; i++)
            {
                // An event can carry several modified tags, and only the Settings tag is acted on.
                for (int y = 0; y < modifiedTags[i].Length; y++)
                {
                    OID oid = objectOIDs[i];

                    if (modifiedTags[i][y].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.Notification.Attributes.Settings.Tag))
                    {
                        if (events[i].Info.Discriminator == EventTypeEnum.eObjectModified)
                        {
                            // Deleting the property removes the whole entry for that OID. The
                            // continue moves on to the next tag of the same event.
                            if (events[i].Info.GetaObjectModified().ModificationInfo == ObjectModificationInfo.ePropertiesDelete)
                            {
                                // Writes to the map here are made under a lock on the dictionary
                                // itself.
                                lock (_UserOnUserNotificationFolders)
                                {
                                    _UserOnUserNotificationFolders.Remove(oid);
                                }
                                continue;
                            }

                            // Re-reads the full current value instead of applying only the change.
                            var propTemp = _Session.ObjectDataManager.GetProperties(oid, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.Notification.Attributes.Settings.Tag });
                            if (propTemp[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.Notification.Attributes.Settings.Tag))
                            {

                                string[] notificationFolders = propTemp[0].Value.GetMVstrVal();

                                // The list is rebuilt from scratch with the same parse-and-skip
                                // rules as the constructor.
                                List<NotificationFolder> newNotificationFolders = new List<NotificationFolder>();

                                for (int k = 0; k < notificationFolders.Length; k++)
                                {
                                    try
                                    {
                                        NotificationFolder notificationFolder = new NotificationFolder(notificationFolders[k]);
                                        if (notificationFolder.IsValid())
                                        {
                                            newNotificationFolders.Add(notificationFolder);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        TraceSources.Main.Instance.TraceError("UserID: {0}, failed to construct NotificationFolder with line:{1}, {2}",
                                            oid.ToStringRepresentation(),
                                            notificationFolders[k],
                                            ex.ToString());
                                    }
                                }
                                lock (_UserOnUserNotificationFolders)
                                {
                                    // Replaces any previous list. A value with no valid folders
                                    // stores an empty list, which matches no added document. Any
                                    // object whose Settings changes gets an entry keyed by its
                                    // OID.
                                    _UserOnUserNotificationFolders[oid] = newNotificationFolders;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Only eNewMail events are handled, and all other events are ignored.
        /// </summary>
        protected override void _OnNonContainerEvents(_Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                if (events[i].Info.Discriminator == EventTypeEnum.eNewMail)
                {
                    NewMail _NewMail = events[i].Info.GetaNewMail();
                    NotificationInfo _NotificationInfo = new NotificationInfo();
                    _NotificationInfo.ObjectID = _NewMail.ObjectId;
                    // The category is set only when the mail event carries one; otherwise it keeps
                    // its default.
                    if (_NewMail.ObjectCategory.Discriminator)
                    {
                        _NotificationInfo.CategoryObjectID = _NewMail.ObjectCategory.GetValueCategory();
                    }
                    _NotificationInfo.ParentOID = _NewMail.ParentObjectId;
                    _NotificationInfo.TypeOfNotification = NotificationType.NewEmail;
                    // The recipient is the owner of the mail's parent object. If that property is
                    // missing, UserID stays unset.
                    var owner = _Session.ObjectDataManager.GetProperties(_NewMail.ParentObjectId, new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID });
                    if ((owner != null) && owner[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
                    {
                        _NotificationInfo.UserID = owner[0].Value.GetoidVal();
                    }
                    // Mail notifications carry no task details.
                    _NotificationInfo.Task = null;
                    m_NotificationInternalManager.SendNotification(_NotificationInfo);
                }
            }
        }
    }
}
