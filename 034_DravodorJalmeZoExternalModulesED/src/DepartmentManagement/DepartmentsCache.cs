/*
 * Keeps one process-wide cache of Department objects and evicts a department when a server event
 * reports a change that could alter what it holds. GetCurrentInstance builds the single instance
 * on first use under a lock. It collects the monitored tags from the container attributes of the
 * department categories plus a fixed list. _CreateNewObject supplies new Department instances, and
 * _ProcessEvent removes the affected department by ID. Destroy disposes and clears the instance so
 * that a later call rebuilds it.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;
using System;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement
{
    public class DepartmentsCache : CacheBaseWithMonitoredTags
    {
        /// <summary>
        /// The attribute descriptions of these categories are scanned for container tags to
        /// monitor.
        /// </summary>
        static private readonly DS.OID[] _MONITORED_BASE_DEPARTMENT_CATEGORIES =
            new DS.OID[]{Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Department_EDMS.CategoryId,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Department_EDMS_Autoregistration.CategoryId,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ToNumber.DepartmentSettings.Category.ID};
        /// <summary>
        /// The single shared instance; it is null before the first creation and after Destroy.
        /// </summary>
        private static DepartmentsCache _DepartmentsCache;
        private static object _LockRoot = new object();
        private DepartmentsCache(ISession session, ApplicationServer.Utilities.TagSet monitoredTags)
            : base(session, monitoredTags, "DepartmentsCache", TraceSources.Main.Instance)
        {
            _TraceInfo("ctor for session: USID={0}", Converters.OID.ToString(session.USID));
        }
        protected override bool _RaiseOldOnEvent
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns an existing instance for any session, even null, without further checks. Only
        /// the first creation needs a non-null session whose current user is the administrator, and
        /// otherwise it throws. The null check is repeated inside the lock, so two threads racing
        /// to create the cache end up with one instance.
        /// </summary>
        static public DepartmentsCache GetCurrentInstance(ISession session)
        {
            if (_DepartmentsCache != null)
            {
                return _DepartmentsCache;
            }
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            ApplicationServer.AccessControl.IManager acc = session.AccessControlManager;
            if (acc == null)
            {
                throw new ApplicationException("acc == null");
            }
            if (!DS.OIDExtensions.IsEquals(acc.CurrentUserOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
            {
                throw new ApplicationException("Non-administrative session: CurrentUserOID=" + DS.OIDExtensions.ToStringRepresentation(session.AccessControlManager.CurrentUserOID));
            }
            lock (_LockRoot)
            {
                if (_DepartmentsCache != null)
                {
                    return _DepartmentsCache;
                }

                // The set starts empty; container attributes of the monitored categories are added
                // first, then the fixed tags.
                ApplicationServer.Utilities.TagSet monitoredTags = new ApplicationServer.Utilities.TagSet(new DS.TPropertyTag[0] { });
                AttributeDescription[] separators =
                    session.ObjectDataManager.CategoriesManager.GetCategoriesAttributeDescriptions(
                    _MONITORED_BASE_DEPARTMENT_CATEGORIES,
                    AttributeDescription.Fields.Tag);

                if (separators != null)
                {
                    foreach (AttributeDescription attributeDescription in separators)
                    {
                        // Only container tags are taken from the categories, so a child reference
                        // copied into or deleted from such a container can be matched in
                        // _ProcessEvent.
                        if ((attributeDescription != null)
                            && DS.TPropertyTagTypeExtensions.IsContainerTag(attributeDescription.Tag))
                        {
                            monitoredTags.Add(attributeDescription.Tag);
                        }
                    }

                }
                // DisplayName and the registration flag back Department's cached fields; a change
                // to these or to the other fixed tags also evicts the department.
                monitoredTags.Add(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                monitoredTags.Add(FoldersInObjects.Control);
                monitoredTags.Add(FoldersInObjects.TakenOffFromControl);
                monitoredTags.Add(FoldersInObjects.ToControl);
                monitoredTags.Add(Schema.PropertyTags.Department_EDMS.SendIncomingForExecutionDocumentsForRegistration);
                monitoredTags.Add(Schema.PropertyTags.Department_EDMS.IndexForRegistrationNumber);
                monitoredTags.Add(Schema.PropertyTags.Department_EDMS.InheritFolders);
                monitoredTags.Add(Schema.SEV.Integration.NPAProjectsFolder.Tag);
                monitoredTags.Add(Schema.SEV.Integration.NPAProjectsFinishedFolder.Tag);
                _DepartmentsCache = new DepartmentsCache(session, monitoredTags);
                return _DepartmentsCache;
            }
        }
        /// <summary>
        /// Called for an ID that is not cached yet; the new Department loads its properties only
        /// when a getter needs them.
        /// </summary>
        protected override object _CreateNewObject(DS.OID objectID)
        {
            return new Department(objectID, _Session);
        }
        /// <summary>
        /// The cast passes null through and throws InvalidCastException for an object that is not
        /// an IDepartment.
        /// </summary>
        public IDepartment GetDepartment(DS.OID departmentID)
        {
            return (IDepartment)GetObject(departmentID);
        }
        /// <summary>
        /// Removes the entry rather than updating it in place.
        /// </summary>
        protected void _ProcessDepartmentModified(DS.OID objectID)
        {
            var message = string.Format("DepartmentsCache.Department modified and will be removed from cache:department ID={0}", Converters.OID.ToString(objectID));
            TraceSources.Main.Instance.TraceInformation(message);
            _RemoveObjectFromCache(objectID);
        }
        /// <summary>
        /// Three event kinds matter, all limited to the department category. The first is a
        /// modification that touches at least one monitored tag. The others are a child reference
        /// copied into or deleted from a monitored container of a department. Each evicts that one
        /// department; this override ignores all other events.
        /// </summary>
        protected override void _ProcessEvent(DS.Events._Event serverEvent)
        {
            if (serverEvent.Info.Discriminator == DS.Events.EventTypeEnum.eObjectModified)
            {
                DS.Events.ObjectModified info = serverEvent.Info.GetaObjectModified();
                // ObjectCategory can be null if object was physically deleted
                if (info.ObjectCategory.Discriminator && DS.OIDExtensions.IsEquals(info.ObjectCategory.GetValueCategory(), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID))
                {
                    if (info.ObjectPropertyTags != null)
                    {
                        // One matching tag is enough, so the loop stops at the first hit.
                        foreach (DS.TPropertyTag tag in info.ObjectPropertyTags)
                        {
                            if (_MonitoredTags.Contains(tag))
                            {
                                _ProcessDepartmentModified(info.ObjectId);
                                break;
                            }
                        }
                    }
                }
            }
            if (serverEvent.Info.Discriminator == DS.Events.EventTypeEnum.eChildRefCopied)
            {// технолог или орг.структура добавлен в существующий отдел или копируется
                DS.Events.ChildRefCopied info = serverEvent.Info.GetaChildRefCopied();
                // The container tag must be monitored, so references copied into other containers
                // never cause an eviction.
                if (info.DestinationParentObjectCategory.Discriminator &&
                    _MonitoredTags.Contains(info.NewParentContainerPropertyTag))
                {
                    if (DS.OIDExtensions.IsEquals(info.DestinationParentObjectCategory.GetValueCategory(), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID))
                    {
                        DS.OID departmentId = info.DestinationParentObjectId;
                        _ProcessDepartmentModified(departmentId);
                    }
                }
            }
            if (serverEvent.Info.Discriminator == DS.Events.EventTypeEnum.eChildRefDeleted)
            {//технолог или орг.структура удален в существующий отдел или 
                //если удален отдел то он будет в кеше, а не в дочерних 
                DS.Events.ChildRefDeleted info = serverEvent.Info.GetaChildRefDeleted();
                if (info.ParentObjectCategory.Discriminator &&
                    _MonitoredTags.Contains(info.ContainerPropertyTag))
                {

                    if (DS.OIDExtensions.IsEquals(info.ParentObjectCategory.GetValueCategory(), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID))
                    {
                        DS.OID departmentId = info.ParentObjectId;
                        _ProcessDepartmentModified(departmentId);
                    }
                }
            }
        }
        /// <summary>
        /// After this call, GetCurrentInstance builds a new instance and again requires an
        /// administrator session.
        /// </summary>
        static public void Destroy()
        {
            Disposable.TryDisposeAndClear(ref _DepartmentsCache);
        }
    }
}
