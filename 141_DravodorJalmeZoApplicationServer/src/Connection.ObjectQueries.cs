/*
 * Answers object queries against SQL Server for a partial Connection class. It refreshes content
 * types in the blob table's full data index, filters OID lists by a restriction, lists and counts
 * objects in containers, and walks parent and child links either one level at a time or
 * recursively. Most query methods follow the same order. They build a TableQuery from the
 * restriction, sort, user OID and a QueryBuilderSite, resolve its user OID map with
 * ResolveUserStringOIDIDs, take the SQL text from the query, swap integer ID lists into the
 * "@strOIDs" placeholder, add the "@strTags" parameter, call PrepareCommand and read the rows.
 * OIDs become integer database IDs before any SQL is built, and rows come back as OID strings that
 * are converted again. Every command runs on the shared _DatabaseConnection inside
 * _DatabaseTransaction.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Restricts;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal partial class Connection : IConnection
    {
        #region Private helper methods
        /// <summary>
        /// Formats with the invariant culture so the decimal separator is a dot whatever the server
        /// culture is, e.g. 1.5 gives "1.5" and not "1,5", which keeps the value valid inside SQL
        /// text.
        /// </summary>
        private string _ToSqlString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// Same invariant formatting as the float overload, for double values.
        /// </summary>
        private string _ToSqlString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// Both tests must hold, so exactly four Type/Id pairs match: (0,0), (0,1), (1,0) and
        /// (1,1). For example, Type 1 with Id 2 is not skipped, and neither is Type 2 with Id 0.
        /// </summary>
        private static bool _NeedToSkipTag(TPropertyTag propertyTag)
        {
            // For COL_ID and TAGID there is no sense in updating full data index
            // because it allow to update only BLOB.
            return ((propertyTag.Type == 1) || (propertyTag.Type == 0)) &&
                   ((propertyTag.Id == 0) || (propertyTag.Id == 1));
        }
        #endregion

        #region IConnection Members

        #region IDataAccess Members

        #region Full Data Index Provider Members
        /// <summary>
        /// Sets VALUE_TYPE on blob rows, one row per user property tag of each object, but only on
        /// rows whose VALUE_TYPE is still NULL. The returned array is parallel to oids. tags,
        /// contentTypes and their inner arrays are indexed alongside it, so contentTypes[i] needs
        /// at least tags[i].Length entries.
        /// </summary>
        public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] UpdateFullDataIndex(
                        OID[] oids, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[][] tags,
                        string[][] contentTypes)
        {
            if (oids == null)
            {
                throw new ArgumentNullException("objectOIDs");
            }

            // tags may be null, and then no rows are updated. When tags is given, its length must
            // match oids. contentTypes is not checked here and is only read once an object has
            // matching rows.
            if ((tags != null) && (oids.Length != tags.Length))
            {
                throw new ArgumentException("objectOILength != userPropertiesArray.Length");
            }

            // Collects every object OID and every user OID named by the tags so that all of them
            // are resolved in a single _ResolveOIDIDs call. An object OID starts at -1, and a
            // value still -1 after resolution is treated as a nonexistent object further down.
            Dictionary<OID, int> ids = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
            for (int oidIndex = 0; oidIndex < oids.Length; oidIndex++)
            {
                // If one OID is both an object and a user of some tag, the later assignment wins.
                // For example, an object listed first and then used as a tag user ends up seeded
                // with 0, not -1.
                ids[oids[oidIndex]] = -1;

                // The loop condition re-tests tags for null on every pass, so with no tags only
                // the object OIDs are collected.
                for (int tagIndex = 0; (tags != null) && (tagIndex < tags[oidIndex].Length); tagIndex++)
                {
                    ids[tags[oidIndex][tagIndex].UserOID] = 0;
                }
            }

            // Entries keep their default value unless set below: NotExist for unresolved objects,
            // or a PropertyResults array for objects that have matching rows.
            var result = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[oids.Length];

            _ResolveOIDIDs(ids);

            // Builds a probe query that finds which objects still have at least one blob row with
            // a NULL VALUE_TYPE for the requested tag and user pairs, so that the UPDATE batches
            // run only for those objects.
            StringBuilder selectBuilder = new StringBuilder("SELECT OBJECTS_ID FROM " + _Provider.BlobTableName + " WHERE ");

            for (int i = 0; i < oids.Length; i++)
            {
                if (ids[oids[i]] == -1)
                {
                    result[i].ObjectResult = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult.NotExist;
                    continue;
                }

                // Each condition selects one object/tag/user triple. For example, object ID 12,
                // tag 5 and user ID 3 give "(OBJECTS_ID = 12 AND TagID = 5 AND OBJECTS_USER_ID = 3
                // AND VALUE_TYPE IS NULL)". All three values are integers formatted straight into
                // the text.
                const string ItemPattern = "(OBJECTS_ID = {0} AND TagID = {1} AND OBJECTS_USER_ID = {2} AND VALUE_TYPE IS NULL)";
                foreach (var tag in (tags != null) ? tags[i] : new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[0])
                {
                    selectBuilder.AppendFormat(ItemPattern, ids[oids[i]], Converters.PropertyTag.ToInt32(tag.Tag), ids[tag.UserOID]);
                    // The separator is appended after every condition, with no spaces around it,
                    // so two conditions read "(...)OR(...)". The last "OR" is cut off after the
                    // loop.
                    selectBuilder.AppendFormat("OR");
                }
            }

            string selectCommand = selectBuilder.ToString();
            // Removes the two characters of the trailing "OR" left by the last condition.
            if (selectCommand.EndsWith("OR"))
            {
                selectCommand = selectCommand.Substring(0, selectCommand.Length - 2);
            }

            // With no conditions at all the WHERE clause gets one that matches no rows.
            if (selectCommand.EndsWith(" WHERE "))
            {
                selectCommand += "1 = 0";
            }

            // Used as a set of object IDs returned by the probe. The values are always null.
            Dictionary<int, object> obectIds = new Dictionary<int, object>();

            using (SqlCommand command = new SqlCommand(selectCommand, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // An object with several matching rows is stored only once.
                        obectIds[reader.GetInt32(0)] = null;
                    }
                }
            }

            // Second pass over the objects. Existing objects that the probe did not return keep
            // their default result and get no PropertyResults array.
            for (int i = 0; i < oids.Length; i++)
            {
                int objectId = ids[oids[i]];
                if (objectId == -1)
                {
                    result[i].ObjectResult = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult.NotExist;
                    continue;
                }

                if (obectIds.ContainsKey(objectId))
                {
                    // tags cannot be null here. With null tags no conditions are built, the WHERE
                    // clause becomes "1 = 0", the probe returns nothing, and so this branch is
                    // never reached.
                    var currentTags = tags[i];
                    // One slot per tag is allocated. This method does not fill the slots, so each
                    // keeps its default value.
                    result[i].PropertyResults = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PropertyResult[currentTags.Length];

                    StringBuilder updateQuery = new StringBuilder();
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    // All UPDATE statements for one object go into one BEGIN...END batch, so each
                    // object costs a single command.
                    updateQuery.AppendLine("BEGIN");

                    for (int j = 0; j < currentTags.Length; j++)
                    {
                        // A null or empty content type writes SQL NULL, which leaves the row
                        // matching "VALUE_TYPE IS NULL" on later calls. Any other value is bound
                        // as a parameter named after the tag position, e.g. "@contentType0" and
                        // "@contentType2", so the names are unique within the batch.
                        string contentType = contentTypes[i][j];
                        if (string.IsNullOrEmpty(contentType))
                        {
                            contentType = "NULL";
                        }
                        else
                        {
                            string parameterName = "@contentType" + j;
                            parameters.Add(new SqlParameter(parameterName, contentType));
                            contentType = parameterName;
                        }
                        var tag = currentTags[j];
                        // Placeholder order matters: {0} is either the literal NULL or a parameter
                        // name, and {4} is the blob table name. The "VALUE_TYPE IS NULL" condition
                        // keeps rows that already have a content type from being overwritten.
                        updateQuery.AppendFormat("UPDATE {4} SET VALUE_TYPE = {0} WHERE OBJECTS_ID = {1} AND TagID = {2} AND OBJECTS_USER_ID = {3} AND VALUE_TYPE IS NULL",
                                                  contentType,
                                                  objectId, Converters.PropertyTag.ToInt32(tag.Tag), 
                                                  ids[tag.UserOID],
                                                  _Provider.BlobTableName);

                        updateQuery.AppendLine();
                    }

                    updateQuery.AppendLine("END");

                    // Runs inside the shared transaction, together with the probe query.
                    using (SqlCommand command = new SqlCommand(updateQuery.ToString(), _DatabaseConnection, _DatabaseTransaction))
                    {
                        command.Parameters.AddRange(parameters.ToArray());
                        PrepareCommand(command);
                        command.ExecuteNonQuery();
                    }
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Return all object OIDs which restrict OIDs apply
        /// </summary>
        /// <param name="oids">OIDs array to restrict</param>
        /// <param name="restriction">Restrict</param>
        /// <returns>valid indexes in the OIDs array</returns>
        public int[] RestrictObjects(OID[] oids, TableRestriction restriction, SortOrderSet sort)
        {
            // Returns positions in oids, not OIDs. An OID that appears several times contributes
            // every one of its positions. The order follows the reader's rows and, within one row,
            // ascending position.
            using (SqlCommand command = new SqlCommand(string.Empty, this._DatabaseConnection, this._DatabaseTransaction))
            {
                TableQuery query = new TableQuery(restriction, sort, this._UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.Normal, _Provider));
                // The user OID map collected by the TableQuery is resolved before any query text
                // is requested from it. Every method here keeps this order.
                this.ResolveUserStringOIDIDs(query.UserOIDToUserID);

                command.CommandText = query.QueryRestrictObjects();

                int[] queryOIDs = GetOIDIDs(oids);
                // The ID list goes into the command text by string replacement. It is not bound as
                // an SQL parameter.
                command.CommandText = command.CommandText.Replace("@strOIDs", _IntsToString(queryOIDs));

                // Maps each database ID to all of its positions in oids. For example, IDs [7, 9,
                // 7] give 7 -> {0, 2} and 9 -> {1}, so a returned row with 7 adds positions 0 and
                // 2.
                Dictionary<int, List<int>> mapping = new Dictionary<int, List<int>>();
                for (int index = 0; index < queryOIDs.Length; index++)
                {
                    List<int> indices;
                    if (!mapping.TryGetValue(queryOIDs[index], out indices))
                    {
                        indices = new List<int>();
                        mapping.Add(queryOIDs[index], indices);
                    }

                    indices.Add(index);
                }

                List<int> result = new List<int>();

                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int oid = reader.GetInt32(0);
                        List<int> indices;
                        // Rows whose ID is not in the mapping are ignored. If the query returns an
                        // ID twice, its positions are added twice.
                        if (mapping.TryGetValue(oid, out indices))
                        {
                            foreach (int index in indices)
                            {
                                result.Add(index);
                            }
                        }
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Breadth-first walk up the container links. allParents collects every parent found and
        /// also acts as the visited set, so each level queries only parents not seen before, and
        /// cycles end once no new parents turn up. The start OIDs are in the result only if some
        /// level returns them as parents.
        /// </summary>
        private void _InternalGetParentObjects(OID[] childObjectOIDs, TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, Dictionary<OID, Object> allParents, bool oneLevel)
        {
            // Passes default(SortOrderSet), which selects the sort-taking GetParentObjects
            // overload: a single level per call.
            var parentObjects = this.GetParentObjects(childObjectOIDs, containerPropertyTags, searchRestriction, default(SortOrderSet));
            if ((parentObjects == null) || (parentObjects.Length == 0))
            {
                return;
            }

            List<OID> newParents = new List<OID>();
            for (int i = 0; i < parentObjects.Length; i++)
            {
                if (!allParents.ContainsKey(parentObjects[i]))
                {
                    allParents[parentObjects[i]] = null;
                    newParents.Add(parentObjects[i]);
                }
            }

            // The newParents check also keeps an empty array from being passed to the next level.
            if ((newParents.Count > 0) && (!oneLevel))
            {
                _InternalGetParentObjects(newParents.ToArray(), containerPropertyTags, searchRestriction, allParents, oneLevel );
            }
        }

        /// <summary>
        /// Same breadth-first walk as the parent version, but downward. allChildren is both the
        /// result and the visited set. It calls the sort-taking GetChildObjects overload, which
        /// rejects an empty OID array, so the next level is entered only when new children exist.
        /// </summary>
        private void _InternalGetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, Dictionary<OID, Object> allChildren, bool oneLevel)
        {
            var childObjects = this.GetChildObjects(parentObjectOIDs, containerPropertyTags, searchRestriction, default(SortOrderSet));
            if ((childObjects == null) || (childObjects.Length == 0))
            {
                return;
            }

            List<OID> newChildren = new List<OID>();
            for (int i = 0; i < childObjects.Length; i++)
            {
                if (!allChildren.ContainsKey(childObjects[i]))
                {
                    allChildren[childObjects[i]] = null;
                    newChildren.Add(childObjects[i]);
                }
            }

            if ((newChildren.Count > 0) && (!oneLevel))
            {
                _InternalGetChildObjects(newChildren.ToArray(), containerPropertyTags, searchRestriction, allChildren, oneLevel);
            }
        }

        /// <summary>
        /// Returns the OIDs visible under the restriction, either among all objects (no container
        /// tags) or inside containers linked through the given tags. Adjacent duplicate rows are
        /// dropped.
        /// </summary>
        public OID[] GetObjectsInContainers(TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, SortOrderSet sort)
        {
            using (SqlCommand command = new SqlCommand(string.Empty, this._DatabaseConnection, this._DatabaseTransaction))
            {
                using (var logger = this._PerformanceLoggerHub.CreateLogger("GetObjectsInContainers"))
                {
                    // With no container tags the In0Empty query type is used, otherwise In1. The
                    // count method below makes the same choice.
                    QueryBuilderSite.QueryType queryType = (containerPropertyTags == null || containerPropertyTags.Length == 0)
                        ? QueryBuilderSite.QueryType.In0Empty
                        : QueryBuilderSite.QueryType.In1;

                    QueryBuilderSite qbs = new QueryBuilderSite(queryType, _Provider);

                    PrepareCommand(command);

                    var tableQuery = new TableQuery(searchRestriction, sort, this._UserOID, qbs);
                    this.ResolveUserStringOIDIDs(tableQuery.UserOIDToUserID);

                    logger.LogStep("ResolveUserStringOIDIDs");

                    // if we have no containers defined - user should get all objects
                    if (containerPropertyTags == null || containerPropertyTags.Length == 0)
                    {
                        bool useOptimizedQuery = false;
                        OID[] categoryOIDs = null;
                        TableRestriction remainder;
                        // When a category condition can be split off the restriction, the
                        // categories are passed as an ID list to a dedicated query, and only the
                        // remainder restriction goes into the TableQuery. Otherwise the full
                        // restriction uses the general no-container query.
                        if (new RestrictCategoryExtractor().ExtractCategoryFromRestriction(searchRestriction, out categoryOIDs, out remainder))
                        {
                            logger.LogStep("Using GetObjectsNoContainersWithObjectCategory");

                            // The TableQuery is rebuilt from the remainder, so its user OID map is
                            // resolved again before its text is requested.
                            tableQuery = new TableQuery(remainder, sort, this._UserOID, qbs);
                            this.ResolveUserStringOIDIDs(tableQuery.UserOIDToUserID);

                            var query = tableQuery.GetObjectsNoContainersWithObjectCategory();
                            query = query.Replace("@strCategory", _IntsToString(GetOIDIDs(categoryOIDs)));
                            command.CommandText = query;

                            useOptimizedQuery = true;
                        }

                        if (!useOptimizedQuery)
                        {
                            logger.LogStep("Using GetObjectsNoContainers() classic");
                            command.CommandText = tableQuery.GetObjectsNoContainers();
                        }
                    }
                    else
                    {
                        logger.LogStep("Using GetObjectsInContainers() classic");
                        command.CommandText = tableQuery.GetObjectsInContainers();
                        AddTagsParameter(command, "@strTags", containerPropertyTags);
                    }

                    List<OID> result = new List<OID>();
                    PrepareCommand(command);
                    // The full SQL text is logged as a step before execution.
                    logger.LogStep(command.CommandText);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // need to filter the same objects because of distinct output
                        string prevObjectOID = null;
                        while (reader.Read())
                        {
                            string objectOID;
                            if (reader.IsDBNull(0))
                            {
                                objectOID = OIDExtensions.ToStringRepresentation(Converters.OID.Unspecified);
                            }
                            else
                            {
                                objectOID = reader.GetString(0);
                            }
                            if (prevObjectOID == null || string.Compare(prevObjectOID, objectOID, false) != 0)
                            {
                                prevObjectOID = objectOID;
                                result.Add(Converters.OID.FromString(prevObjectOID));
                            }
                        }
                    }

                    var resultArray = result.ToArray();
                    // Logs the count and then each OID on its own line.
                    logger.LogStep(string.Format("result {0} objects", resultArray.Length) + Environment.NewLine + string.Join(Environment.NewLine, Array.ConvertAll(resultArray, Converters.OID.ToString)));
                    return resultArray;
                }
            }
        }

        /// <summary>
        /// Counts what GetObjectsInContainers would list, using the same query-type choice and no
        /// sort.
        /// </summary>
        public int GetObjectsInContainersCount(TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction)
        {
            using (SqlCommand command = new SqlCommand(string.Empty, this._DatabaseConnection, this._DatabaseTransaction))
            {
                TableQuery query = new TableQuery(searchRestriction, default(SortOrderSet), this._UserOID,
                    new QueryBuilderSite(
                        (containerPropertyTags == null || containerPropertyTags.Length == 0) ? QueryBuilderSite.QueryType.In0Empty : QueryBuilderSite.QueryType.In1,
                        this._Provider));
                this.ResolveUserStringOIDIDs(query.UserOIDToUserID);

                // if we have no containers defined - user should get all objects
                if (containerPropertyTags == null || containerPropertyTags.Length == 0)
                {
                    command.CommandText = query.GetObjectsNoContainersCount();
                }
                else
                {
                    command.CommandText = query.GetObjectsInContainersCount();
                    AddTagsParameter(command, "@strTags", containerPropertyTags);
                }

                PrepareCommand(command);
                int result = 0;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // If the query returns several rows, the last value is kept. No rows gives
                        // 0.
                        result = reader.GetInt32(0);
                    }
                }

                return result;
            }
        }


        /// <summary>
        /// Returns child objects for list parent objects
        /// </summary>
        /// <param name="parentObjectOIDs">Parents object OIDs.</param>
        /// <param name="containerPropertyTags">Container property tags for determine child objects</param>
        /// <param name="searchRestriction">Restrictions</param>
        /// <param name="oneLevelOnly">Set <code>true</code> if only direct child objects needed, otherwise all children will be retrieved. </param>
        /// <returns>Child OIDs</returns>
        public OID[] GetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, bool oneLevelOnly)
        {
            // Collects all descendants, or only direct children when oneLevelOnly is true, as a
            // distinct set in no particular order. A parent appears in the result only if it is
            // also reached as a child.
            if ((parentObjectOIDs == null) ||
                (containerPropertyTags == null))
            {
                throw new ArgumentNullException();
            }

            Dictionary<OID, Object> allChildren = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            // An empty parentObjectOIDs array reaches the sort-taking overload, which throws
            // ArgumentException for zero length.
            _InternalGetChildObjects(parentObjectOIDs, containerPropertyTags, searchRestriction, allChildren, oneLevelOnly);

            OID[] result = new OID[allChildren.Count];
            allChildren.Keys.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Returns one level of children in query order, with adjacent duplicates merged.
        /// containerTags is not checked for null here.
        /// </summary>
        public OID[] GetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort)
        {
            if (parentObjectOIDs == null)
            {
                throw new ArgumentNullException("parentObjectOIDs");
            }

            if (parentObjectOIDs.Length == 0)
            {
                throw new ArgumentException("parentObjectOIDs.Length == 0");
            }

            using (SqlCommand command = new SqlCommand(string.Empty, this._DatabaseConnection, this._DatabaseTransaction))
            {
                // The RemoveXmlClause query type is used for this child query and for the
                // deep-level queries.
                TableQuery query = new TableQuery(searchRestriction, sort, this._UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.RemoveXmlClause, _Provider));
                this.ResolveUserStringOIDIDs(query.UserOIDToUserID);

                command.CommandText = query.QueryChildObjects();
                command.CommandText = command.CommandText.Replace("@strOIDs", _IntsToString(GetOIDIDs(parentObjectOIDs)));
                AddTagsParameter(command, "@strTags", containerTags);

                PrepareCommand(command);

                List<OID> result = new List<OID>();

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // need to filter the same objects because of distinct output
                    string prevObjectOID = null;
                    while (reader.Read())
                    {
                        string objectOID;
                        if (reader.IsDBNull(0))
                        {
                            objectOID = OIDExtensions.ToStringRepresentation(Converters.OID.Unspecified);
                        }
                        else
                        {
                            objectOID = reader.GetString(0);
                        }
                        if (prevObjectOID == null || string.Compare(prevObjectOID, objectOID, false) != 0)
                        {
                            prevObjectOID = objectOID;
                            result.Add(Converters.OID.FromString(prevObjectOID));
                        }
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Groups rows of the custom inherited-ACL query by the OID in the first column. Every row
        /// goes under the single ParentObjectOID tag key, so each inner dictionary has at most one
        /// entry. The OID in the second column is appended to that list and, when processedObjects
        /// is given, added to it.
        /// </summary>
        public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjectsWithInheritedACL(OID objectOID, Dictionary<OID, Object> processedObjects)
        {
            // The isolation level is saved before any work so that a replacement transaction can
            // be started at the same level if an error leaves the current one detached.
            IsolationLevel originalLevel = _DatabaseTransaction.IsolationLevel;
            try
            {
                Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> result = new Dictionary<OID, Dictionary<TPropertyTag, List<OID>>>(Converters.OID.EqualityComparer.Instance);
                using (SqlCommand command = new SqlCommand(String.Empty, this._DatabaseConnection, this._DatabaseTransaction))
                {
                    // Only this one object is resolved to a database ID. The user ID comes from
                    // _UserOIDID.
                    int objectId = this.GetOIDIDs(new OID[] { objectOID })[0];

                    TPropertyTag tag = ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID;
                    TPropertyTag inheritTag = ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent;

                    // Only the value table of the inherit flag is formatted into the loaded SQL
                    // template; the IDs and tags go as parameters.
                    command.CommandText = String.Format(QueryChildObjectsWithInheritedACLString, TryMapPropertyTagTypeToProcedurePrefix(inheritTag.Type));
                    command.Parameters.AddWithValue("@objectId", objectId);
                    command.Parameters.AddWithValue("@userId", _UserOIDID);
                    command.Parameters.AddWithValue("@parentTag", Converters.PropertyTag.ToInt32(tag));
                    command.Parameters.AddWithValue("@inheritTag", Converters.PropertyTag.ToInt32(inheritTag));

                    PrepareCommand(command);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // NULL columns become the Unspecified OID, so such rows are grouped
                            // under, or listed as, Unspecified.
                            OID valueOID = Converters.OID.Unspecified;
                            OID tagObjectOID = Converters.OID.Unspecified;

                            if (!reader.IsDBNull(0))
                            {
                                valueOID = Converters.OID.FromString(reader.GetString(0));
                            }

                            if (!reader.IsDBNull(1))
                            {
                                tagObjectOID = Converters.OID.FromString(reader.GetString(1));
                            }

                            Dictionary<TPropertyTag, List<OID>> tags;
                            if (!result.TryGetValue(valueOID, out tags))
                            {
                                result[valueOID] = tags = new Dictionary<TPropertyTag, List<OID>>(Converters.PropertyTag.EqualityComparer.Instance);
                            }

                            List<OID> list;
                            if (!tags.TryGetValue(tag, out list))
                            {
                                tags[tag] = list = new List<OID>();
                            }

                            list.Add(tagObjectOID);

                            if (processedObjects != null)
                            {
                                processedObjects[tagObjectOID] = null;
                            }
                        }
                    }
                }

                return result;
            }
            catch (SqlException e)
            {
                MSSQL.TraceSources.Main.Instance.TraceError(string.Format("GetChildObjectsWithInheritedACL failed objectOID: {0}  {1}", objectOID.ToStringRepresentation(), e));

                // SqlTransaction.Connection becomes null once the transaction has been rolled back
                // or completed. In that case a new transaction is begun at the saved level and
                // stored, so later calls on this Connection still have one. The exception is
                // rethrown either way.
                if (_DatabaseTransaction.Connection == null)
                {
                    // Recreate connection
                    _DatabaseTransaction = _DatabaseConnection.BeginTransaction(originalLevel);
                }
                throw;
            }
        }

        public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjectsWithDeepLevel(
            OID[] objectOIDs,
            TPropertyTag[] containerTags,
            TableRestriction searchRestriction,
            bool includeTags,
            int deepLevelLimit,
            Dictionary<OID, Object> processedObjects)
        {
            // Same deep walk as the parent variant, with getChildren set to true.
            return _InternalGetObjectsWithDeepLevel(objectOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit, processedObjects, true);
        }

        public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetParentObjectsWithDeepLevel(
            OID[] objectOIDs,
            TPropertyTag[] containerTags,
            TableRestriction searchRestriction,
            bool includeTags,
            int deepLevelLimit,
            Dictionary<OID, Object> processedObjects)
        {
            // Same deep walk as the child variant, with getChildren set to false.
            return _InternalGetObjectsWithDeepLevel(objectOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit, processedObjects, false);
        }
        #endregion IDataAccess Members

        #region static properties lazy-created

        /// <summary>
        /// Loaded from an embedded resource on first access and cached in a static field. Because
        /// the test is IsNullOrEmpty, an empty resource would be loaded again on every access.
        /// </summary>
        private static string QueryChildObjectsWithInheritedACLString
        {
            get
            {
                if (string.IsNullOrEmpty(Connection._QueryChildObjectsWithInheritedACLString))
                {
                    Connection._QueryChildObjectsWithInheritedACLString = RDB.Schema.ManagementBase.LoadResource(
                        "CustomQueries.QueryChildObjectsWithInheritedACL.sql");
                }
                return Connection._QueryChildObjectsWithInheritedACLString;
            }
        }

        /// <summary>
        /// Same lazy loading and caching as the inherited-ACL query text, for a different resource.
        /// </summary>
        private static string QueryObjectsWithDeepLevelString
        {
            get
            {
                if (string.IsNullOrEmpty(Connection._QueryObjectsWithDeepLevelString))
                {
                    Connection._QueryObjectsWithDeepLevelString = RDB.Schema.ManagementBase.LoadResource(
                        "CustomQueries.QueryObjectsWithDeepLevel.sql");
                }
                return Connection._QueryObjectsWithDeepLevelString;
            }
        }


        #endregion

        /// <summary>
        /// Reads one level of links for objectOIDs in chunks, then recurses on the OIDs not yet
        /// processed. Recursion stops once a level produces no new OIDs or the depth limit is reached.
        /// </summary>
        private Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> _InternalGetObjectsWithDeepLevel(
            OID[] objectOIDs,
            TPropertyTag[] containerTags,
            TableRestriction searchRestriction,
            bool includeTags,
            int deepLevelLimit,
            Dictionary<OID, Object> processedObjects,
            bool getChildren)
        {
            // Keyed by the OID in each row's first column. Results from deeper levels are merged
            // into this map further down.
            Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> result = new Dictionary<OID, Dictionary<TPropertyTag, List<OID>>>(Converters.OID.EqualityComparer.Instance);

            // Empty or null input returns an empty map without touching processedObjects.
            if (objectOIDs == null || objectOIDs.Length == 0)
            {
                return result;
            }

            // A set created here is shared by every level of this recursion, but the caller never
            // sees it.
            if (processedObjects == null)
            {
                processedObjects = new Dictionary<OID, Object>(Converters.OID.EqualityComparer.Instance);
            }

            // One TableQuery is built and resolved per level and reused for every chunk of that
            // level.
            TableQuery tableQuery = new TableQuery(searchRestriction, default(SortOrderSet), this._UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.RemoveXmlClause, _Provider));
            this.ResolveUserStringOIDIDs(tableQuery.UserOIDToUserID);

            Dictionary<OID, object> newOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            {
                int oidsCount = objectOIDs.Length;
                int offset = 0;

                // Split all OIDs to list with 787 items due to Microsoft SQL Server restrictions
                while (offset < oidsCount)
                {
                    // For example, 2000 OIDs are read in chunks of 787, 787 and 426.
                    int count = Math.Min(787, oidsCount - offset);
                    OID[] objects = new OID[count];
                    for (int i = 0; i < count; i++)
                    {
                        objects[i] = objectOIDs[i + offset];
                    }
                    offset += 787;

                    if (objects.Length == 0)
                    {
                        break;
                    }

                    _ReadObjectsWithDeepLevel(
                        objects,
                        containerTags,
                        includeTags,
                        processedObjects,
                        getChildren,
                        result,
                        tableQuery,
                        newOIDs);
                }
            }

            // newOIDs holds only the OIDs first seen at this level. A deepLevelLimit of 1 stops
            // after this level. A limit of 0 or a negative limit never equals 1, so the walk goes
            // on until a level finds no new OIDs.
            OID[] nextCallOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(newOIDs);
            if (nextCallOIDs.Length == 0 || deepLevelLimit == 1)
            {
                return result;
            }

            foreach (KeyValuePair<OID, Dictionary<TPropertyTag, List<OID>>> tagsPair in _InternalGetObjectsWithDeepLevel(
                nextCallOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit - 1, processedObjects, getChildren))
            {
                // A key already present from this level keeps its own tag lists. Deeper entries
                // are added only for keys not yet in the result.
                if (!result.ContainsKey(tagsPair.Key))
                {
                    result[tagsPair.Key] = tagsPair.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs one chunk of a level. The set query's integer VALUE and ID columns are turned back
        /// into OID strings through OBJECTS lookups read WITH(NOLOCK). VALUE becomes the result
        /// key, TAGID the tag, and ID is appended to that tag's list.
        /// </summary>
        private void _ReadObjectsWithDeepLevel(
            OID[] objectOIDs,
            TPropertyTag[] containerTags,
            bool includeTags,
            Dictionary<OID, object> processedObjects,
            bool getChildren,
            Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> result,
            TableQuery tableQuery,
            Dictionary<OID, object> childrenObjects)
        {
            using (SqlCommand command = new SqlCommand(string.Empty, this._DatabaseConnection, this._DatabaseTransaction))
            {
                string queryString;
                // includeTags and getChildren together pick one of four set queries.
                if (includeTags)
                {
                    queryString = getChildren ?
                        tableQuery.QueryChildObjectsSet() :
                        tableQuery.QueryParentObjectsSet();
                }
                else
                {
                    queryString = getChildren ?
                        tableQuery.QueryChildObjectsSetExcludeTags() :
                        tableQuery.QueryParentObjectsSetExcludeTags();
                }

                command.CommandText = String.Format(@"
                    SELECT
                        (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TWRAPPED.VALUE) VALUE,
                        TWRAPPED.TAGID,
                        (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TWRAPPED.ID) ID                                                
                    FROM
                    (
                        {0}
                    ) TWRAPPED", queryString);

                // The IDs of this chunk only are swapped into the text. The container tags are
                // bound as a parameter.
                command.CommandText = command.CommandText.Replace("@strOIDs", _IntsToString(GetOIDIDs(objectOIDs)));
                AddTagsParameter(command, "@strTags", containerTags);

                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        OID resultOID = Converters.OID.FromString(reader.GetString(0));
                        TPropertyTag tag = Converters.PropertyTag.FromInt32(reader.GetInt32(1));
                        OID tagOID = Converters.OID.FromString(reader.GetString(2));

                        Dictionary<TPropertyTag, List<OID>> tags;
                        if (!result.TryGetValue(resultOID, out tags))
                        {
                            result[resultOID] = tags = new Dictionary<TPropertyTag, List<OID>>(Converters.PropertyTag.EqualityComparer.Instance);
                        }

                        List<OID> list;
                        if (!tags.TryGetValue(tag, out list))
                        {
                            tags[tag] = list = new List<OID>();
                        }

                        list.Add(tagOID);

                        // The check comes before the mark, so an OID is queued for the next level
                        // only the first time it appears anywhere in the walk. Repeats within a
                        // chunk, an earlier level or a cycle are not queued again.
                        if (!processedObjects.ContainsKey(tagOID))
                        {
                            childrenObjects[tagOID] = null;
                        }
                        processedObjects[tagOID] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gives every parent group the same container tag array (the same reference) and delegates
        /// to the overload that takes one tag array per group. Null or empty input returns an empty
        /// array without running any query.
        /// </summary>
        public int[] GetChildObjectsCount(OID[][] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction)
        {
            if (parentObjectOIDs == null || parentObjectOIDs.Length == 0)
            {
                return new int[0];
            }

            TPropertyTag[][] tags = new TPropertyTag[parentObjectOIDs.Length][];

            for (int i = 0; i < parentObjectOIDs.Length; i++)
            {
                tags[i] = containerTags;
            }

            return GetChildObjectsCount(parentObjectOIDs, tags, searchRestriction);
        }
        #endregion IConnection Members
    }
}
