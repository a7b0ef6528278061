/*
 * Determines the route level of an address-book folder from its depth below the global address
 * book. A direct child of the global address book is C, and the levels below it are ADMD, PRMD,
 * ORG, OU and PN in that order. Each known result is cached per instance in one of six OID-keyed
 * sets. Unknown results are not cached and are recomputed on every call. The cache is never
 * cleared, so a folder keeps its first computed level for the lifetime of this helper.
 */
using System;
using System.Collections.Generic;
using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
namespace Dravodor.JalmeZo.GalviNor.Plugin
{
    public class ObjectLevelHelper
    {
        public RouteLevel GetObjectLevel(IObjectHolder objectHolder)
        {
            if (objectHolder == null) return RouteLevel.Unknown;

            // The cache sets are checked before walking the parent chain. An OID appears in at
            // most one set, because it is stored only in the set matching its computed level.
            if (_C.ContainsKey(objectHolder.Id)) return RouteLevel.C;
            if (_ADMD.ContainsKey(objectHolder.Id)) return RouteLevel.ADMD;
            if (_PRMD.ContainsKey(objectHolder.Id)) return RouteLevel.PRMD;
            if (_ORG.ContainsKey(objectHolder.Id)) return RouteLevel.ORG;
            if (_OU.ContainsKey(objectHolder.Id)) return RouteLevel.OU;
            if (_PN.ContainsKey(objectHolder.Id)) return RouteLevel.PN;

            // The walk starts at depth 0 with the folder itself.
            var toRet = _GetObjectLevelRecursive(objectHolder, 0);

            switch (toRet)
            {
                // Only the six known levels are stored; Unknown hits no case and is left uncached.
                case RouteLevel.C: _C[objectHolder.Id] = null;
                    break;
                case RouteLevel.ADMD: _ADMD[objectHolder.Id] = null;
                    break;
                case RouteLevel.PRMD: _PRMD[objectHolder.Id] = null;
                    break;
                case RouteLevel.ORG: _ORG[objectHolder.Id] = null;
                    break;
                case RouteLevel.OU: _OU[objectHolder.Id] = null;
                    break;
                case RouteLevel.PN: _PN[objectHolder.Id] = null;
                    break;
            }

            return toRet;
        }//GetObjectLevel

        /// <summary>
        /// The dictionaries act as sets: only the keys matter and every value is null. They compare
        /// OIDs with OID.EqualityComparer.
        /// </summary>
        private Dictionary<DS.OID, object> _C = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, object> _ADMD = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, object> _PRMD = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, object> _ORG = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, object> _OU = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, object> _PN = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

        private RouteLevel _GetObjectLevelRecursive(IObjectHolder objectHolder, int level)
        {
            // Depth 7 ends the walk. Depth 6 already maps to Unknown through the default case of
            // _GetRouteLevel, so the walk never goes deeper than that.
            if (level == 7) return RouteLevel.Unknown;

            // Every object on the way up must be an address book folder. Reaching any other
            // category, or an object without a parent, gives Unknown.
            if (!objectHolder.Category.IsOrInheritedFrom(AddressBookFolder.Category.OID)) return RouteLevel.Unknown;
            if (objectHolder.Parent == null) return RouteLevel.Unknown;

            // For example, if a folder's grandparent is the global address book, the check fails
            // at depth 0, succeeds for the parent at depth 1, and the result is ADMD.
            if (OID.Equals(objectHolder.Parent.Id, GlobalAddressBook.Objects.GlobalAddressBookOID))
                return _GetRouteLevel(level);
                

            return _GetObjectLevelRecursive(objectHolder.Parent, level + 1);
        }

        private RouteLevel _GetRouteLevel(int level)
        {
            switch (level)
            {
                case 0: return RouteLevel.C;
                case 1: return RouteLevel.ADMD;
                case 2: return RouteLevel.PRMD;
                case 3: return RouteLevel.ORG;
                case 4: return RouteLevel.OU;
                case 5: return RouteLevel.PN;
                default: return RouteLevel.Unknown;
            }
        }

    }//class
}//namespace
