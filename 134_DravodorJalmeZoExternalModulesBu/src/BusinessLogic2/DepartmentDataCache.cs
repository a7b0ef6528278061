/*
 * Caches each employee's department OID, keyed by user OID, and drops entries when object events
 * show that department changing. GetUserDepartment first answers from the dictionary. On a miss it
 * reads the Department property from the store and writes the result back only if no eviction ran
 * in between. The event overrides route through _RemoveEmployeeCache, which checks the category,
 * bumps the shared eviction counter and removes the entry. The dictionary and the counter are only
 * touched while holding _SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using TraceContainer = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main;
using Resource = Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.Resource;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
    class DepartmentDataCache : EventControllerBaseNoSubscribe, IDepartmentCache
    {
        /// <summary>
        /// Only users whose department was read successfully get an entry; failed reads throw and
        /// store nothing.
        /// </summary>
        Dictionary<OID, OID> _UserToDepartment = new Dictionary<OID, OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        object _SyncRoot = new object();
        /// <summary>
        /// Raised on every eviction, for any employee, so a fetch that began earlier can tell and
        /// skip caching. Example: a reader snapshots 5, another thread evicts some other user
        /// making it 6, and the reader returns its value without storing it.
        /// </summary>
        long _EvictionCount;

        internal DepartmentDataCache(ISession session)
            : base(session, "DepartmentDataCache", TraceContainer.Instance)
        {}

        #region IDepartmentCache Members

        public OID GetUserDepartment(OID user)
        {
            OID userDepartmentOID = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            long evictionCount;

            lock (_SyncRoot)
            {
                if (_UserToDepartment.TryGetValue(user, out userDepartmentOID))
                    return userDepartmentOID;
                // The snapshot is taken in the same lock as the miss, so any eviction after this
                // point shows up in the later comparison.
                evictionCount = _EvictionCount;
            }

            // The store is read outside the lock. Two callers may both fetch the value, and the
            // last one to finish writes it to the cache, unless an eviction happened meanwhile.
            ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(user, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag });

            // A null result means the user object itself is absent, reported apart from a missing
            // Department property below.
            if (properties == null)
                throw new DS.ObjectNotExist();

            // An error-typed tag comes back in place of a Department the user doesn't have; the
            // message then names the user by display name.
            if (properties[0].PropertyTag.Type == DS.ptError.ConstVal)
            {
                string userDisplayName = _Session.ObjectDataManager.GetObjectDisplayName(user);

                throw new KeyNotFoundException(String.Format(Resource.NOT_EXIST_PROP_DEPARTMENT, userDisplayName));
            }
            userDepartmentOID = properties[0].Value.GetoidVal();
            lock (_SyncRoot)
            {
                // When the counters differ, the value is still returned but not cached, since it
                // may predate the eviction.
                if (evictionCount == _EvictionCount)
                    _UserToDepartment[user] = userDepartmentOID;
                return userDepartmentOID;
            }
        }

        #endregion

        void _RemoveEmployeeCache(OID userID, OID userCategoryID)
        {
            // Objects outside the Employee category and its descendants are ignored without
            // touching the counter.
            if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(userCategoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID))
                return;

            lock (_SyncRoot)
            {
                // The counter goes up even if userID had no entry, which also stops any fill in
                // flight for other users from being cached.
                _EvictionCount++;
                _UserToDepartment.Remove(userID);
            }
        }

        protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            // The arrays are parallel and indexed by x; only a copied child reference into an
            // employee's Department container counts as a change.
            for (int x = 0; x < parentCategoryOIDs.Length; x++)
            {
                DS.Events._Event ev = events[x];
                if (ev.Info.Discriminator == DS.Events.EventTypeEnum.eChildRefCopied &&
                    containerTags[x].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
                {
                        _RemoveEmployeeCache(parentOIDs[x], parentCategoryOIDs[x]);
                }
            }
        }

        /// <summary>
        /// Deletions evict nothing, so entries stay until an add or modify event on Department.
        /// </summary>
        protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
        }

        protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            for (int x = 0; x < objectOIDs.Length; x++)
            {
                TPropertyTag[] modifiedTag = modifiedTags[x];
                if (modifiedTag == null || modifiedTag.Length == 0)
                    continue;

                for (int y = 0; y < modifiedTag.Length; y++)
                {
                    if (modifiedTag[y].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
                    {
                        _RemoveEmployeeCache(objectOIDs[x], objectCategoryOIDs[x]);
                    }
                }
            }
        }
    }
}
