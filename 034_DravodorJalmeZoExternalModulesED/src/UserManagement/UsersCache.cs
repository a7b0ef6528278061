/*
 * Caches IUser objects for employees and drops an entry whenever a server event shows that the
 * user's data changed. A single instance is built on first request from an administrator session.
 * Its tag set is made of the container attributes of the user subsystem categories plus display
 * name, login, department and the task-redirect flag. _ProcessEvent matches user, object,
 * child-reference and group-membership events against that tag set and the employee category, and
 * each match removes that user's entry. Destroy disposes the instance and clears the reference.
 */
using System;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement
{
    public class UsersCache : CacheBaseWithMonitoredTags
    {
        /// <summary>
        /// Single shared instance. It is written only under _LockRoot but read without the lock on
        /// the fast path of GetCurrentInstance.
        /// </summary>
        private static UsersCache _UsersCache;
        private UsersCache(ISession session, TagSet monitoredTags)
            : base(session, monitoredTags, "UsersCache", TraceSources.Main.Instance)
        {
            _TraceInfo("ctor for session: USID={0}", Converters.OID.ToString(session.USID));
        }

        protected override bool _RaiseOldOnEvent
        {
            get { return true; }
        }

        private static object _LockRoot = new object();
        /// <summary>
        /// Once an instance exists, it is returned for any session, even null, without the
        /// administrator check; the checks below apply only to the call that builds it. The second
        /// check inside the lock makes two concurrent first calls build a single instance.
        /// </summary>
        public static UsersCache GetCurrentInstance(ISession session)
        {
            if (_UsersCache != null)
                return _UsersCache;

            if (session == null)
                throw new ArgumentNullException("session");

            Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager accessControlManager = session.AccessControlManager;
            if (accessControlManager == null)
                throw new ApplicationException("acc == null");
            // The building session becomes _Session and is later used to load every user, and it
            // must belong to the administrator account; any other user causes
            // ApplicationException.
            if (!accessControlManager.CurrentUserOID.IsEquals(ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
                throw new ApplicationException("Non-administrative session: CurrentUserOID=" + session.AccessControlManager.CurrentUserOID.ToStringRepresentation());

            //Если не кэширован, создадим
            lock (_LockRoot)
            {
                if (_UsersCache != null)
                    return _UsersCache;

                TagSet tagSetUsersMonitored = new TagSet();
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager categoriesManager = session.ObjectDataManager.CategoriesManager;
                //Добавим поля-контейнеры (которые определяют структуру - составлю некоторую иерархию).
                OID[] subsystemCategories = new OID[]
                {
                     User_ProjectSubsystem.CategoryId,
                     User_TaskSubsystem.CategoryId,
                     User_WorkTasks_Subsystem.CategoryId,
                     RemindersEmployee.Category.OID,
                     TasksRedirect.Category.ID //Альтернативно исполнитель и перенаправление
                };
                // Only the Tag field of each attribute is requested. A null result and null
                // entries are skipped, and only container tags are kept, so a category with no
                // container attributes adds nothing.
                AttributeDescription[] subsystemsAttrs = categoriesManager.GetCategoriesAttributeDescriptions(subsystemCategories, AttributeDescription.Fields.Tag);
                if (subsystemsAttrs != null)
                {
                    foreach (AttributeDescription attr in subsystemsAttrs)
                    {
                        if (attr == null)
                            continue;
                        if (!attr.Tag.IsContainerTag())
                            continue;

                        tagSetUsersMonitored.Add(attr.Tag);
                    }
                }



                //ДопСвойства
                tagSetUsersMonitored.Add(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                // These single properties are monitored as well, so a change to a user's name,
                // login, department or redirect flag also invalidates the entry.
                tagSetUsersMonitored.Add(ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin);
                tagSetUsersMonitored.Add(Employee.Attributes.Department.Tag);
                tagSetUsersMonitored.Add(TasksRedirect.Attributes.TasksRedirectActive.Tag);

                _UsersCache = new UsersCache(session, tagSetUsersMonitored);
                return _UsersCache;
            }
        }

        /// <summary>
        /// The employee category check runs before the User is constructed, so a User is created
        /// only after that check returns.
        /// </summary>
        protected override object _CreateNewObject(DS.OID objectID)
        {
            User.CheckEmployeeCategory(objectID, _Session);
            return new User(objectID, _Session);
        }


        public IUser GetUser(DS.OID userID)
        {
            return (IUser)this.GetObject(userID);
        }

        protected void _ProcessUserModified(DS.OID userID, string description)
        {
            _TraceInfo("User modified and will be removed from cache:user ID={0} - {1}", Converters.OID.ToString(userID), description);
            // The entry is removed rather than updated in place.
            _RemoveObjectFromCache(userID);
        }

        /// <summary>
        /// Events are checked by discriminator in sequence. An event has one discriminator, so at
        /// most one branch handles it, and events of any other type are ignored.
        /// </summary>
        protected override void _ProcessEvent(_Event serverEvent)
        {
            if (serverEvent.Info.Discriminator == EventTypeEnum.eUserModified)
            {
                OID modifiedUserId = serverEvent.Info.GetaUserModified().UserInfo.AgentId;
                _ProcessUserModified(modifiedUserId, "eUserModified");
                return;
            }

            if (serverEvent.Info.Discriminator == EventTypeEnum.eObjectModified)
            {
                ObjectModified evData = serverEvent.Info.GetaObjectModified();
                // The branch applies only when the event carries a category. The first monitored
                // tag found among the changed tags is kept for the trace text. The user is removed
                // only if the object's category is Employee or inherits from it; a DisplayName
                // change on an object of another category is ignored.
                if (evData.ObjectCategory.Discriminator)
                {
                    OID categoryOfModifiedObject = evData.ObjectCategory.GetValueCategory();
                    bool thisMonitoredTagModified = false;
                    TPropertyTag thisMonitoredTagModified_Tag = default(TPropertyTag);
                    if (evData.ObjectPropertyTags != null)
                    {
                        foreach (TPropertyTag objectTag in evData.ObjectPropertyTags)
                        {
                            if (_MonitoredTags.Contains(objectTag))
                            {
                                thisMonitoredTagModified = true;
                                thisMonitoredTagModified_Tag = objectTag;
                                break;
                            }
                        }
                    }
                    if (thisMonitoredTagModified && _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryOfModifiedObject, Employee.Category.OID))
                    {
                        _ProcessUserModified(evData.ObjectId, "eObjectModified: " + thisMonitoredTagModified_Tag.ToStringRepresentation());
                        return;
                    }
                }
            }

            if (serverEvent.Info.Discriminator == EventTypeEnum.eChildRefCopied)
            {
                ChildRefCopied evData = serverEvent.Info.GetaChildRefCopied();
                // Unlike the object-modified case, this compares the parent's category to Employee
                // exactly, so a derived category does not match. The entry removed is the parent
                // card, not the copied child.
                if (evData.DestinationParentObjectCategory.Discriminator && OID.Equals(evData.DestinationParentObjectCategory.GetValueCategory(), Employee.Category.OID))
                {
                    OID cardId = evData.DestinationParentObjectId;
                    _ProcessUserModified(cardId, "eChildRefCopied: " + evData.NewParentContainerPropertyTag.ToStringRepresentation());
                }
            }

            if (serverEvent.Info.Discriminator == EventTypeEnum.eChildRefDeleted)
            {
                ChildRefDeleted evData = serverEvent.Info.GetaChildRefDeleted();
                // The same exact-category rule applies to a deleted child reference, and the
                // parent card's ID is the one removed.
                if (evData.ParentObjectCategory.Discriminator && OID.Equals(evData.ParentObjectCategory.GetValueCategory(), Employee.Category.OID))
                {
                    OID cardId = evData.ParentObjectId;
                    _ProcessUserModified(cardId, "eChildRefDeleted: " + evData.ContainerPropertyTag.ToStringRepresentation());
                }
            }

            if (serverEvent.Info.Discriminator == EventTypeEnum.eGroupChildUserAdded)
            {
                // Membership changes invalidate the child user without any category check; the
                // group ID appears only in the trace text.
                GroupChildUserAdded evData = serverEvent.Info.GetaGroupChildUserAdded();
                OID userId = evData.ChildUserInfo.AgentId;
                _ProcessUserModified(userId, "eGroupChildUserAdded group:" + evData.ParentGroupInfo.AgentId.ToStringRepresentation());
            }

            if (serverEvent.Info.Discriminator == EventTypeEnum.eGroupChildUserRemoved)
            {
                GroupChildUserRemoved evData = serverEvent.Info.GetaGroupChildUserRemoved();
                OID userId = evData.ChildUserInfo.AgentId;
                _ProcessUserModified(userId, "eGroupChildUserRemoved group:" + evData.ParentGroupInfo.AgentId.ToStringRepresentation());
            }
        }

        /// <summary>
        /// Disposes the shared instance and clears the field, so a later GetCurrentInstance builds
        /// a new one and again requires an administrator session.
        /// </summary>
        public static void Destroy()
        {
            Disposable.TryDisposeAndClear(ref _UsersCache);
        }
    }
}
