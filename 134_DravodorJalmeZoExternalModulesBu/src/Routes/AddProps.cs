/*
 * Merges properties into per-object property lists. AddProp appends the given properties to the
 * list for an OID and creates an empty list the first time that OID is seen. AddPropEx applies the
 * same properties to two dictionaries.
 */
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    internal class AddProps
    {
        public static void AddPropEx(IDictionary<OID, ObjectPropertyList> dict1, IDictionary<OID, ObjectPropertyList> dict2, OID oid, params ObjectProperty[] props)
        {
            AddProp(dict1, oid, props);
            AddProp(dict2, oid, props);
        }

        public static void AddProp(IDictionary<OID, ObjectPropertyList> oidsToModifyToProps,
            OID oid, params ObjectProperty[] props)
        {
            ObjectPropertyList objectPropertyList;

            if (!oidsToModifyToProps.TryGetValue(oid, out objectPropertyList))
            {
                // The new list is stored in the dictionary before AddRange, so later calls for the
                // same OID append to this same list.
                objectPropertyList = oidsToModifyToProps[oid] = new ObjectPropertyList();
            }

            objectPropertyList.AddRange(props);
        }
    }
}
