/*
 * Presents a fixed, caller-supplied list of object OIDs as a container, so lookups run over that
 * list instead of over stored container contents. The list is passed to the base constructor along
 * with the Documents tag. The `DetachedObjectsOIDs` setter can replace it later. Table requests
 * then filter the list through the session's object data manager.
 */
using System.Collections.Generic;

using DravodorNamespace = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    internal class ObjectContainerEx : ObjectContainer, IObjectContainerDetached
    {
        private DS.OID[] _DetachedObjectsOIDs;

        public ObjectContainerEx(IJalmeZoSession session, DS.OID[] detachedObjectsOIDs, Dravodor.JalmeZo.ObjectModel.Data.Cache.CacheManager cacheManager)
            : base(detachedObjectsOIDs, new DS.TPropertyTag[] { DravodorNamespace.Tag }, false, cacheManager, session, null, null)
        {
            _DetachedObjectsOIDs = detachedObjectsOIDs;
        }

        public DS.OID[] DetachedObjectsOIDs
        {
            get
            {
                return _DetachedObjectsOIDs;
            }
            set
            {
                // Drops the inherited `_ObjectOIDs` so the OID list held for the previous detached
                // set is not kept once the set changes.
                if (_ObjectOIDs != null)
                    _ObjectOIDs = null;

                _DetachedObjectsOIDs = value;
            }
        }

        protected override DS.OID[] _InternalGetTable(DS.TableRestriction restriction, Dravodor.JalmeZo.ObjectModel.Data.Collections.ISortOrders sortOrders)
        {
            // A null or empty detached set yields a new empty array and does not call the data
            // manager.
            if (_DetachedObjectsOIDs == null || _DetachedObjectsOIDs.Length == 0)
                return new DS.OID[0];

            // Without a restriction, the stored array instance itself is returned, not a copy.
            if (restriction.Restriction == null)
                return _DetachedObjectsOIDs;

            // `RestrictObjects` returns positions in `_DetachedObjectsOIDs`, not OIDs. For
            // example, set [A,B,C] with indexes [2,0] gives [C,A].
            int[] indexes = _Session.Session.ObjectDataManager.RestrictObjects(_DetachedObjectsOIDs, restriction, sortOrders == null ? default(DS.SortOrderSet) : sortOrders.SortOrderSet);

            List<DS.OID> oidList = new List<DS.OID>();
            for (int i = 0; i < indexes.Length; i++)
            {
                oidList.Add(_DetachedObjectsOIDs[indexes[i]]);
            }

            return oidList.ToArray();
        }
    }
}
