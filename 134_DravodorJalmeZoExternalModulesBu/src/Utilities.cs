/*
 * Helpers that turn property values into strings, plus helpers that read the child table of an
 * object along a hierarchy tag. Each table helper opens the container table, sets columns, sort
 * order or restriction, then reads rows in batches of 100 until an empty batch. In a finally block
 * it destroys the table, so the table is released even when a conversion throws. Names come back
 * as strings, and children as OIDs or as location strings made from those OIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;


using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    static class Utilities
    {
        /// <summary>
        /// A shared zero-length array; it is a public static field, so callers share one instance.
        /// </summary>
        public static string[] EmptyStringArray = new string[0];

        public static string GetPropertyStringValue(DS.PropertyValue property)
        {
            return ApplicationServer.Converters.Properties.GetPropertyStringValue(property);
        }
        /// <summary>
        /// Any exception during conversion is swallowed and yields string.Empty, so callers cannot
        /// tell a failed value from an empty one.
        /// </summary>
        public static string GetPropertyStringValueSafe(DS.PropertyValue property)
        {
            try
            {
                return ApplicationServer.Converters.Properties.GetPropertyStringValue(property);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string[] GetPropertyStringValues(DS.PropertyValue property)
        {
            return ApplicationServer.Converters.Properties.GetPropertyStringValues(property);
        }

        /// <summary>
        /// Возвращает имена объектов-детей, отсортированных по указанному свойству имени
        /// </summary>
        public static string[] GetObjectNames(DS.IDataStoragesManager DataStoragesManager, DS.IObject Object,
            DS.TPropertyTag Hierarchy, DS.TPropertyTag NameTag)
        {
            // The only column is NameTag, sorted ascending, so names come back in that order.
            DS.IContainerTable containerTable = Object.GetContainerTable(Hierarchy);
            try
            {
                containerTable.Columns = new DS.TPropertyTag[] { NameTag };

                DS.SortOrderSet SOS = new DS.SortOrderSet();
                SOS.SortOrders = new DS.SortOrder[1];
                SOS.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                SOS.SortOrders[0].SortProperty.SetPropertyTag(NameTag);
                containerTable.SetSortOrder(SOS);

                List<string> objectNames = new List<string>();

                DS.ObjectProperty[][] P;

                for (; ; )
                {
                    P = containerTable.QueryRows(100, false);

                    // An empty batch is the only exit from the loop; batches of 100 are read until
                    // then.
                    if (P.Length == 0)
                        break;

                    for (int i = 0; i < P.Length; i++)
                    {
                        DS.ObjectProperty OP = P[i][0];
                        // Rows whose name came back with an error-typed tag are dropped, so the
                        // result can hold fewer names than the object has children.
                        if (OP.PropertyTag.Type != DS.ptError.ConstVal)
                            objectNames.Add(GetPropertyStringValue(OP.Value));
                    }
                }

                return objectNames.ToArray();
            }
            finally
            {
                containerTable.Destroy();
            }
        }

        /// <summary>
        /// возвращает идентификатор объекта-ребенка по имени
        /// </summary>
        public static DS.OID GetObjectOIDByName(DS.IObject Object, DS.TPropertyTag Hierarchy,
            string Name, DS.TPropertyTag NameTag)
        {
            DS.IContainerTable containerTable = Object.GetContainerTable(Hierarchy);
            try
            {
                // The single column uses a tag built from fixed numbers, and its value is read
                // below as an OID.
                containerTable.Columns = new DS.TPropertyTag[]
                {
                    new DS.TPropertyTag(3840, -4083)
                };

                DS.PropertyRestriction OR = new DS.PropertyRestriction();
                OR.PropertyValue.PropertyTag = OR.PropertyTag = NameTag;
                OR.relop = DS.relopEQ.ConstVal;
                OR.PropertyValue.Value.SetwstrVal(Name);

                // The table is restricted to rows whose NameTag equals Name exactly.
                containerTable.Restrict(new DS.TableRestriction(DS.resAND.ConstVal, new object[] { OR }));

                DS.ObjectProperty[][] OPA;
                // At most one row is requested, so only the first match is seen; no match throws
                // ArgumentException.
                OPA = containerTable.QueryRows(1, false);

                if (OPA.Length == 0 || OPA.Length != 1)
                    throw new ArgumentException();

                DS.ObjectProperty OP;

                OP = OPA[0][0];

                // An error-typed value in the matched row also throws ArgumentException.
                if (OP.PropertyTag.Type == DS.ptError.ConstVal)
                    throw new ArgumentException();

                return OP.Value.GetoidVal();
            }
            finally
            {
                containerTable.Destroy();
            }
        }

        public static string GetObjectLocationStringByName(DS.IDataStoragesManager DataStoragesManager, DS.IObject Object,
            DS.TPropertyTag Hierarchy, string Name, DS.TPropertyTag NameTag)
        {
            // Throws ArgumentException from GetObjectOIDByName when no child has that name.
            DS.OID oid = GetObjectOIDByName(Object, Hierarchy, Name, NameTag);

            return DataStoragesManager.LocationStringFromOID(oid);
        }

        public static string[] GetLocationStrings(DS.IDataStoragesManager DataStoragesManager, DS.IObject Object,
            DS.TPropertyTag Hierarchy, DS.TPropertyTag NameTag)
        {
            DS.IContainerTable containerTable = Object.GetContainerTable(Hierarchy);
            try
            {
                // Columns are not set here, so the first column of each returned row is read as an
                // OID and turned into a location string; rows are sorted ascending by NameTag.
                DS.SortOrderSet SOS = new DS.SortOrderSet();
                SOS.SortOrders = new DS.SortOrder[1];
                SOS.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                SOS.SortOrders[0].SortProperty.SetPropertyTag(NameTag);
                containerTable.SetSortOrder(SOS);

                List<string> locationStrings = new List<string>();

                DS.ObjectProperty[][] P;

                for (; ; )
                {
                    P = containerTable.QueryRows(100, false);

                    if (P.Length == 0)
                        break;

                    for (int i = 0; i < P.Length; i++)
                    {
                        DS.ObjectProperty[] RowProps = P[i];
                        locationStrings.Add(DataStoragesManager.LocationStringFromOID(RowProps[0].Value.GetoidVal()));
                    }
                }

                return locationStrings.ToArray();
            }
            finally
            {
                containerTable.Destroy();
            }
        }

        /// <summary>
        /// Gets the location strings and names.
        /// </summary>
        /// <param name="DataStoragesManager">The data storages manager.</param>
        /// <param name="Object">The object.</param>
        /// <param name="Hierarchy">The hierarchy.</param>
        /// <param name="NameTag">The name tag.</param>
        public static CallaTia.TLocationStringAndName[] GetLocationStringsAndNames(DS.IDataStoragesManager DataStoragesManager, DS.IObject Object,
            DS.TPropertyTag Hierarchy, DS.TPropertyTag NameTag)
        {
            // Passing null as the restriction reads all children unfiltered.
            return GetLocationStringsAndNames(DataStoragesManager, Object, Hierarchy, NameTag, null);
        }

        public static CallaTia.TLocationStringAndName[] GetLocationStringsAndNames(DS.IDataStoragesManager DataStoragesManager, DS.IObject Object,
            DS.TPropertyTag Hierarchy, DS.TPropertyTag NameTag, DS.TableRestriction? TableRestriction)
        {
            DS.IContainerTable containerTable = Object.GetContainerTable(Hierarchy);
            try
            {
                // Column 0 holds the OID used for the location string, and column 1 holds the
                // name.
                containerTable.Columns = new DS.TPropertyTag[]
                {
                    new DS.TPropertyTag(3840, -4083),
                    NameTag
                };

                DS.SortOrderSet SOS = new DS.SortOrderSet();
                SOS.SortOrders = new DS.SortOrder[1];
                SOS.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                SOS.SortOrders[0].SortProperty.SetPropertyTag(NameTag);
                containerTable.SetSortOrder(SOS);

                // The restriction is applied after the sort order is set, and only when one is
                // given.
                if (TableRestriction.HasValue)
                    containerTable.Restrict(TableRestriction.Value);

                List<CallaTia.TLocationStringAndName> locationStrings = new List<CallaTia.TLocationStringAndName>();

                DS.ObjectProperty[][] P;

                for (; ; )
                {
                    P = containerTable.QueryRows(100, false);

                    if (P.Length == 0)
                        break;

                    for (int i = 0; i < P.Length; i++)
                    {
                        DS.ObjectProperty[] RowProps = P[i];

                        CallaTia.TLocationStringAndName item;
                        item.LocationString =
                            DataStoragesManager.LocationStringFromOID(RowProps[0].Value.GetoidVal());

                        // A name that came back with an error-typed tag becomes an empty string,
                        // so every row still yields an entry.
                        if (RowProps[1].PropertyTag.Type != DS.ptError.ConstVal)
                            item.Name = GetPropertyStringValue((DS.PropertyValue)RowProps[1].Value);
                        else
                            item.Name = string.Empty;

                        locationStrings.Add(item);
                    }
                }

                return locationStrings.ToArray();
            }
            finally
            {
                containerTable.Destroy();
            }
        }
    }
}
