/*
 * Caches which groups the session's acting user belongs to, and answers membership checks from
 * that cache. The first query loads the group list from the session's user management into a
 * dictionary. The constructor registers the instance for container events, and added or removed
 * group-child-user events that name the cached user drop the dictionary so the next query reloads
 * it. Dispose undoes that registration.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
    using System;
    using System.Collections.Generic;

    using T_ = Dravodor.JalmeZo.ApplicationServer;
    using U_ = Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
    using S_ = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    using V_ = Dravodor.TemplateLibrary;
    using W_ = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

    public class GroupsCache : V_.Disposable, U_.IObjectContainerNotifierEx
    {
        T_.Events.IEventManager _EventManager;
        /// <summary>
        /// Only the keys are used. Null means the groups are not loaded yet or were invalidated by
        /// an event.
        /// </summary>
        Dictionary<DS.OID, object> _GroupsDictionary;
        JalmeZoSession _Session;
        /// <summary>
        /// Taken once at construction and used only to match incoming events, while a reload reads
        /// ActAsUserOID from the session again.
        /// </summary>
        DS.OID _UserID;

        public GroupsCache(JalmeZoSession session)
        {
            _Session = session;
            _UserID = _Session.ActAsUserOID;
            _EventManager = _Session.EventManager;
            // This registration is undone only in Dispose.
            _EventManager.AdviseOnContainerEvents(this);
        }

        /// <summary>
        /// Returns a flag for each input position. For groups [A, B] with the user only in B, the
        /// result is [false, true]. Duplicates are each answered, and an empty input still triggers
        /// the load.
        /// </summary>
        public bool[] IsUserInGroups(params DS.OID[] groups)
        {
            if (groups == null)
            {
                throw new ArgumentNullException();
            }

            bool[] result = new bool[groups.Length];

            if (_GroupsDictionary == null)
            {
                _GroupsDictionary = new Dictionary<DS.OID, object>(S_.EqualityComparer.Instance);
                DS.OID[] groupOids = _Session.AccessControlManager.UserManagment.GetUserGroups(_Session.ActAsUserOID);
                // A null or empty answer leaves an empty but non-null dictionary, so every query
                // returns false until an event invalidates it.
                if (groupOids != null && groupOids.Length > 0)
                {
                    V_.Sets.FillDictionary(_GroupsDictionary, groupOids);
                }
            }

            for (int index = 0; index < groups.Length; ++index)
            {
                if (_GroupsDictionary.ContainsKey(groups[index]))
                {
                    result[index] = true;
                }
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // Unregistering here stops further callbacks into a disposed instance before the
                // reference is dropped.
                _EventManager.UnadviseFromContainerEvents(this);
                _EventManager = null;
            }
        }

        #region IObjectContainerNotifierEx Members

        public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            for (int index = 0; index < events.Length; ++index)
            {
                // Only this event type matters here; other added rows are ignored.
                if (events[index].Info.Discriminator == DS.Events.EventTypeEnum.eGroupChildUserAdded)
                {
                    DS.Events.GroupChildUserAdded groupChildUserAdded = events[index].Info.GetaGroupChildUserAdded();
                    if (S_.Equals(_UserID, groupChildUserAdded.ChildUserInfo.AgentId))
                    {
                        // Invalidation only clears the cache, and the reload happens on the next
                        // IsUserInGroups call.
                        _GroupsDictionary = null;
                    }
                }
            }
        }

        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            for (int index = 0; index < events.Length; ++index)
            {
                if (events[index].Info.Discriminator == DS.Events.EventTypeEnum.eGroupChildUserRemoved)
                {
                    DS.Events.GroupChildUserRemoved groupChildUserRemoved = events[index].Info.GetaGroupChildUserRemoved();
                    if (S_.Equals(_UserID, groupChildUserRemoved.ChildUserInfo.AgentId))
                    {
                        _GroupsDictionary = null;
                    }
                }
            }
        }

        /// <summary>
        /// Modified rows never change membership here, so the cache is kept.
        /// </summary>
        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            // Do nothing.
        }
        #endregion
    }
}
