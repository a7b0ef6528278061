/*
 * Builds and runs MySQL queries that find objects by restriction and by container links. They
 * filter a given OID set, list objects in containers, find children and parents one level down,
 * across all levels or to a depth limit, and count children per group. Each query method follows
 * one sequence: prepare a command on the current connection and transaction, build a TableQuery
 * from the restriction and sort, resolve the builder's user OIDs, take the SQL text from the
 * builder, put OID id lists or tags into its placeholders, then read OIDs back from the reader.
 * Multi-level walks call the one-level child or parent query repeatedly, with one dictionary
 * serving as both the visited set and the result.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB;
using Pr = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Ob = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger;
using System.Globalization;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Restricts;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection
    {
        /// <summary>
        /// Formats with the invariant culture so the decimal separator is always a period: 1.5f
        /// becomes "1.5" even where the thread culture would write "1,5", which SQL text could not
        /// read as one number.
        /// </summary>
        private string _ToSqlString(float value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Uses the same invariant formatting for doubles, so the text does not depend on the
        /// culture the server runs under.
        /// </summary>
        private string _ToSqlString(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns true for a string-typed tag (8-bit or Unicode) whose Id is the ObjectOID or
        /// ObjectSize schema tag, and for any tag with Id 0 or 1 and Type 0 or 1; every other tag
        /// is kept.
        /// </summary>
        private static bool _NeedToSkipTag(DS.TPropertyTag propertyTag)
        {
            // Both the type and the Id must match here, so an ObjectOID tag of a non-string type
            // falls through to the next check.
            if ((propertyTag.Type == DS.ptString8.ConstVal || propertyTag.Type == DS.ptUnicodeString.ConstVal) && 
                (propertyTag.Id == ObjectDataManagment.Schema.PropertyTags.ObjectOID.Id || propertyTag.Id == ObjectDataManagment.Schema.PropertyTags.ObjectSize.Id))
                return true;
            // A tag the server's validator denies to write arrives as Id 1, Type 0 (133 Validator.ValidateObjectProperties), a value not read (another
            // user's per-user value in an export) as the empty tag; skipped, as in the MSSQL provider.
            if ((propertyTag.Id == 0 || propertyTag.Id == 1) && (propertyTag.Type == 0 || propertyTag.Type == 1))
                return true;
            
            return false;
        }

        #region Methods

        #region Restrict
        /// <summary>
        /// Searching object oids that meet the conditions restriction
        /// </summary>
        /// <param name="oids">Indexes objects will apply conditions</param>
        /// <param name="restriction">Condition restriction</param>
        /// <returns>Indexes objects that meet the conditions restriction</returns>
        public int[] RestrictObjects(DS.OID[] oids, DS.TableRestriction restriction, DS.SortOrderSet sort)
        {
            // The result holds positions in the oids argument, not database ids, so callers index
            // back into their own array; the sort goes to the query builder, and the result order
            // follows the reader rows.
            using (var cmd = new MySqlCommand(string.Empty, _DatabaseConnection,_DatabaseTransaction))
            {
                PrepareCommand(cmd);

                var t = new TableQuery(restriction, sort, _UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.Normal, _Provider.FullTextIndexEnabled));
                // The builder's UserOIDToUserID map is resolved before any SQL text is taken from
                // the builder; every method here keeps that order.
                ResolveUserStringOIDIDs(t.UserOIDToUserID); //Resolve top level OIDs

                cmd.CommandText = t.QueryRestrictObjects();
                int[] indexes = GetOIDIDs(oids);

                // The resolved id list is written into the command text in place of @strOIDs
                // rather than bound as a parameter.
                cmd.CommandText = cmd.CommandText.Replace(@"@strOIDs", _IntsToString(indexes));
                // Maps each id to every position where it occurs, so duplicate OIDs in the input
                // are each reported. Example: oids resolving to [7, 9, 7] give {7: [0, 2], 9:
                // [1]}, and a returned row 7 adds positions 0 and 2.
                Dictionary<int, List<int>> ids = new Dictionary<int, List<int>>(indexes.Length);
                for (int i = 0; i < indexes.Length; i++)
                {
                    List<int> idx;
                    if (!ids.TryGetValue(indexes[i], out idx))
                    {
                        idx = new List<int>();
                        ids.Add(indexes[i], idx);
                    }
                    idx.Add(i);
                }

                List<int> result = new List<int>();
                using (var dr = cmd.ExecuteReader())
                    while (dr.Read())
                    {
                        int oidid = dr.GetInt32(0);
                        List<int> idx;
                        // A returned id that is not among the input ids is ignored.
                        if (ids.TryGetValue(oidid, out idx))
                            foreach (var i in idx)
                                result.Add(i);
                    }
                return result.ToArray();
            }
        }
        #endregion

        #region GetParentObjects
        /// <summary>
        /// Walks upward breadth-first. Each call fetches the direct parents of the whole current
        /// set in one query, records those not yet in allParents and recurses only on the new ones,
        /// so a cycle ends once no new parent appears. allParents is both the visited set and the
        /// output, and the starting children are never put into it.
        /// </summary>
        private void _InternalGetParentObjects(DS.OID[] childObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, Dictionary<DS.OID, object> allParents, bool oneLevel)
        {
            // The one-level query runs with no sort order. It throws ArgumentException on an empty
            // array, which the needRecur count check prevents after the first call.
            DS.OID[] parentOidsOneLevel = this.GetParentObjects(childObjectOIDs, containerPropertyTags, searchRestriction, default(DS.SortOrderSet));
            if (null == parentOidsOneLevel || parentOidsOneLevel.Length == 0)
                return;

            List<DS.OID> needRecur = new List<DS.OID>();
            for (int i = 0; i < parentOidsOneLevel.Length; i++)
            {
                if (!allParents.ContainsKey(parentOidsOneLevel[i]))
                {
                    allParents[parentOidsOneLevel[i]] = null;
                    needRecur.Add(parentOidsOneLevel[i]);
                }
            }

            // With oneLevel set, only the direct parents are gathered; otherwise the recursion
            // depth equals the number of ancestor levels reached.
            if (needRecur.Count > 0 && !oneLevel)
                _InternalGetParentObjects(needRecur.ToArray(), containerPropertyTags, searchRestriction, allParents, oneLevel);
        }
        #endregion

        #region GetChildObjects
        /// <summary>
        /// Runs the same breadth-first walk downward: each level's new children are recorded once
        /// in allChildren and only those are expanded further, with no sort order passed to the
        /// one-level query.
        /// </summary>
        private void _InternalGetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, Dictionary<DS.OID, object> allChildren, bool oneLevel)
        {
            DS.OID[] childrenOidsOneLevel = this.GetChildObjects(parentObjectOIDs, containerPropertyTags, searchRestriction, default(DS.SortOrderSet));
            if (null == childrenOidsOneLevel || childrenOidsOneLevel.Length == 0)
                return;

            List<DS.OID> needRecur = new List<DS.OID>();
            for (int i = 0; i < childrenOidsOneLevel.Length; i++)
            {
                if (!allChildren.ContainsKey(childrenOidsOneLevel[i]))
                {
                    allChildren[childrenOidsOneLevel[i]] = null;
                    needRecur.Add(childrenOidsOneLevel[i]);
                }
            }

            if (needRecur.Count > 0 && !oneLevel)
                _InternalGetChildObjects(needRecur.ToArray(), containerPropertyTags, searchRestriction, allChildren, oneLevel);
        }
        #endregion

        #region GetObjectsInContainers
        public DS.OID[] GetObjectsInContainers(DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
        {
            using (var cmd = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                using (var logger = _PerformanceLoggerHub.CreateLogger("GetObjectsInContainers"))
                {
                    // With no container tags the Normal query type is used; with tags it is
                    // RemoveXmlClause.
                    QueryBuilderSite.QueryType queryType = containerPropertyTags == null || containerPropertyTags.Length == 0 ? QueryBuilderSite.QueryType.Normal : QueryBuilderSite.QueryType.RemoveXmlClause;
                    QueryBuilderSite site = new QueryBuilderSite(queryType, _Provider.FullTextIndexEnabled);
                    PrepareCommand(cmd);

                    TableQuery q = new TableQuery(searchRestriction, sort, _UserOID, site);
                    ResolveUserStringOIDIDs(q.UserOIDToUserID);

                    logger.LogStep("ResolveUserStringOIDIDs");

                    if (containerPropertyTags == null || containerPropertyTags.Length == 0)
                    {
                        bool queryBuilt = false;
                        // If the extractor can separate an object-category condition from the
                        // restriction, a dedicated category query is built from the remaining
                        // restriction and the category OIDs; otherwise the classic no-containers
                        // query runs.
                        if (new RestrictCategoryExtractor().ExtractCategoryFromRestriction(searchRestriction, out DS.OID[] categories, out DS.TableRestriction extractedRestriction))
                        {
                            logger.LogStep("Using GetObjectsNoContainersWithObjectCategory");

                            // A new builder is made for the reduced restriction, so its user OIDs
                            // are resolved again, because the first builder's map does not carry
                            // over.
                            q = new TableQuery(extractedRestriction, sort, _UserOID, site);
                            ResolveUserStringOIDIDs(q.UserOIDToUserID);

                            var queryText = q.GetObjectsNoContainersWithObjectCategory();
                            // Category OIDs are turned into database ids and written in place of
                            // @strCategory.
                            queryText = queryText.Replace("@strCategory", _IntsToString(GetOIDIDs(categories)));

                            cmd.CommandText = queryText;

                            queryBuilt = true;
                        }

                        if (!queryBuilt)
                        {
                            logger.LogStep("Using GetObjectsNoContainers() classic");

                            cmd.CommandText = q.GetObjectsNoContainers();
                        }                            
                    }
                    else
                    {
                        logger.LogStep("Using GetObjectsInContainers() classic");

                        cmd.CommandText = q.GetObjectsInContainers();
                        // Container tags are supplied through AddTagsParameter under the @strTags
                        // name.
                        AddTagsParameter(cmd, @"@strTags", containerPropertyTags);
                    }

                    // The full SQL text is logged as a performance step.
                    logger.LogStep(cmd.CommandText);

                    List<DS.OID> buffer = new List<DS.OID>();

                    using (var dr = cmd.ExecuteReader())
                    {
                        string preOID = null;
                        while (dr.Read())
                        {
                            string oidStringRepresentation;
                            // A NULL first column becomes the Unspecified OID, so a row without a
                            // parent still gives an entry.
                            if (dr.IsDBNull(0))
                                //After a left outer join, parent object OID is null
                                oidStringRepresentation = DS.OIDExtensions.ToStringRepresentation(Ob.Unspecified);
                            else
                                oidStringRepresentation = dr.GetString(0);
                            // Only consecutive repeats are dropped: rows A, A, B give [A, B], but
                            // rows A, B, A give [A, B, A].
                            if (null == preOID || string.Compare(preOID, oidStringRepresentation) != 0)
                            {
                                preOID = oidStringRepresentation;
                                buffer.Add(Ob.FromString(preOID));
                            }
                        }
                    }

                    DS.OID[] result = buffer.ToArray();

                    // The log step lists every returned OID, one per line, after the count.
                    logger.LogStep($"result {result.Length} objects{Environment.NewLine}{string.Join(Environment.NewLine, Ob.ToStrings(result))}");

                    return result;
                }
            }
        }

        /// <summary>
        /// Counts instead of listing. It makes the same choice between the no-containers and
        /// in-containers queries, but has no category path and no sort order.
        /// </summary>
        public int GetObjectsInContainersCount(DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction)
        {
            using (MySqlCommand cmd = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(cmd);

                DS.TableRestriction cleanRestriction = searchRestriction;

                QueryBuilderSite.QueryType queryType = containerPropertyTags == null || containerPropertyTags.Length == 0 ? QueryBuilderSite.QueryType.Normal : QueryBuilderSite.QueryType.RemoveXmlClause;
                TableQuery q = new TableQuery(cleanRestriction, default(DS.SortOrderSet), _UserOID, new QueryBuilderSite(queryType, _Provider.FullTextIndexEnabled));
                ResolveUserStringOIDIDs(q.UserOIDToUserID);

                if (containerPropertyTags == null || containerPropertyTags.Length == 0)
                {
                    cmd.CommandText = q.GetObjectsNoContainersCount();
                }
                else
                {
                    cmd.CommandText = q.GetObjectsInContainersCount();
                    AddTagsParameter(cmd, @"@strTags", containerPropertyTags);
                }

                // The count comes from the first column of the last row read; if no row comes back
                // it stays 0.
                int resultCount = 0;
                using (MySqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        resultCount = dr.GetInt32(0);
                    }
                }

                return resultCount;
            }
        }
        #endregion

        #region GetChildObjects
        /// <summary>
        /// Both arrays must be non-null, and an empty parentObjectOIDs raises ArgumentException
        /// from the one-level overload. The result holds each descendant found once, in the order
        /// of the dictionary's keys rather than any query order.
        /// </summary>
        public DS.OID[] GetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly)
        {
            if (null == parentObjectOIDs || null == containerPropertyTags)
                throw new ArgumentNullException();

            // Ob.EqualityComparer.Instance decides which OIDs count as the same entry, both for
            // visiting and for the result.
            Dictionary<DS.OID, object> allChildren = new Dictionary<DS.OID, object>(Ob.EqualityComparer.Instance);
            _InternalGetChildObjects(parentObjectOIDs, containerPropertyTags, searchRestriction, allChildren, oneLevelOnly);

            DS.OID[] result = new DS.OID[allChildren.Count];
            allChildren.Keys.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Returns the direct children of all given parents under the container tags in a single
        /// query. Rows get the same NULL-to-Unspecified handling and consecutive-duplicate rule as
        /// in GetObjectsInContainers.
        /// </summary>
        public DS.OID[] GetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
        {
            if (null == parentObjectOIDs)
                throw new ArgumentNullException(@"parentObjectOIDs");
            if (0 == parentObjectOIDs.Length)
                throw new ArgumentException(@"parentObjectOIDs.Length == 0");

            using (var cmd = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(cmd);

                var t = new TableQuery(searchRestriction, sort, _UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.RemoveXmlClause, _Provider.FullTextIndexEnabled));
                ResolveUserStringOIDIDs(t.UserOIDToUserID);

                cmd.CommandText = t.QueryChildObjects();
                cmd.CommandText = cmd.CommandText.Replace(@"@strOIDs", _IntsToString(GetOIDIDs(parentObjectOIDs)));
                AddTagsParameter(cmd, @"@strTags", containerTags);

                List<DS.OID> buffer = new List<DS.OID>();

                using (var dr = cmd.ExecuteReader())
                {
                    string preOID = null;
                    while (dr.Read())
                    {
                        string oidStringRepresentation;
                        if (dr.IsDBNull(0))
                            oidStringRepresentation = DS.OIDExtensions.ToStringRepresentation(Ob.Unspecified);
                        else
                            oidStringRepresentation = dr.GetString(0);
                        if (null == preOID || string.Compare(preOID, oidStringRepresentation) != 0)
                        {
                            preOID = oidStringRepresentation;
                            buffer.Add(Ob.FromString(preOID));
                        }
                    }
                }

                return buffer.ToArray();
            }
        }
        
        /// <summary>
        /// Loads the embedded SQL resource on first use and caches it in a static field; if the
        /// cached value is null or empty, the next access loads it again.
        /// </summary>
        private static string QueryChildObjectsWithInheritedACLString
        {
            get
            {
                if (string.IsNullOrEmpty(_QueryChildObjectsWithInheritedACLString))
                {
                    _QueryChildObjectsWithInheritedACLString = RDB.Schema.ManagementBase.LoadResource(@"CustomQueries.QueryChildObjectsWithInheritedACL.sql");
                }

                return _QueryChildObjectsWithInheritedACLString;
            }
        }

        /// <summary>
        /// Loads and caches the deep-level query resource the same way.
        /// </summary>
        private static string QueryObjectsWithDeepLevelString
        {
            get
            {
                if (string.IsNullOrEmpty(_QueryObjectsWithDeepLevelString))
                {
                    _QueryObjectsWithDeepLevelString = RDB.Schema.ManagementBase.LoadResource(@"CustomQueries.QueryObjectsWithDeepLevel.sql");
                }

                return _QueryObjectsWithDeepLevelString;
            }
        }

        /// <summary>
        /// Returns, for each object found, its linked objects grouped by tag, following children
        /// when getChildren is true and parents otherwise, level by level until no new object
        /// appears or deepLevelLimit levels are read; zero or less means no limit.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> _InternalGetObjectsWithDeepLevel(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<DS.OID, object> processedObjects, bool getChildren)
        {
            // A null or empty input returns an empty map without touching the database, which also
            // ends the recursion.
            var result = new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>>(Ob.EqualityComparer.Instance);
            if (objectOIDs == null || objectOIDs.Length == 0)
            {
                return result;
            }
            // A null processedObjects starts a fresh visited set. A supplied one is changed in
            // place, so the caller sees every object reached, though the starting objects
            // themselves are not added.
            if (null == processedObjects)
            {
                processedObjects = new Dictionary<DS.OID, object>(Ob.EqualityComparer.Instance);
            }

            TableQuery t = new TableQuery(searchRestriction, default(DS.SortOrderSet), _UserOID,
                new QueryBuilderSite(QueryBuilderSite.QueryType.RemoveXmlClause, _Provider.FullTextIndexEnabled));
            ResolveUserStringOIDIDs(t.UserOIDToUserID);

            Dictionary<DS.OID, object> newProcessedObjects = new Dictionary<DS.OID, object>(Ob.EqualityComparer.Instance);

            using (var cmd = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(cmd);

                string query;
                // Four builder queries cover the combinations of direction and of whether tags are
                // included.
                if (includeTags)
                    if (getChildren)
                        query = t.QueryChildObjectsSet();
                    else
                        query = t.QueryParentObjectsSet();
                else
                    if (getChildren)
                        query = t.QueryChildObjectsSetExcludeTags();
                    else
                        query = t.QueryParentObjectsSetExcludeTags();

                // The builder's inner query yields numeric ids, and this wrapper looks up the OID
                // strings for its VALUE and ID columns, giving rows of (VALUE OID, TAGID, ID OID).
                cmd.CommandText = string.Format(@"
                    SELECT
                        (SELECT OID FROM OBJECTS WHERE ID = TWRAPPED.VALUE) VALUE,
                        TWRAPPED.TAGID,
                        (SELECT OID FROM OBJECTS WHERE ID = TWRAPPED.ID) ID
                    FROM
                    (
                        {0}
                    ) TWRAPPED", query);
                cmd.CommandText = cmd.CommandText.Replace(@"@strOIDs", _IntsToString(GetOIDIDs(objectOIDs)));
                AddTagsParameter(cmd, @"@strTags", containerTags);

                using (var dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The VALUE column keys the outer map, and the ID column is the linked
                        // object listed under the tag; only these ID objects feed the next level.
                        DS.OID oid = Ob.FromString(dr.GetString(0));
                        DS.TPropertyTag tag = Pr.FromInt32(dr.GetInt32(1));
                        DS.OID part = Ob.FromString(dr.GetString(2));

                        Dictionary<DS.TPropertyTag, List<DS.OID>> tags = null;
                        if (!result.TryGetValue(oid, out tags))
                        {
                            result[oid] = tags = new Dictionary<DS.TPropertyTag, List<DS.OID>>(Pr.EqualityComparer.Instance);
                        }
                        List<DS.OID> parts = null;
                        if (!tags.TryGetValue(tag, out parts))
                        {
                            tags[tag] = parts = new List<DS.OID>();
                        }
                        parts.Add(part);

                        // An object goes into newProcessedObjects only if no earlier level and no
                        // earlier row of this level reached it, so reached objects are not
                        // expanded again.
                        if (!processedObjects.ContainsKey(part))
                        {
                            newProcessedObjects[part] = null;
                        }

                        processedObjects[part] = null;
                    }
                }
            }

            // Only objects first seen at this level are expanded further; if none, or if the depth
            // limit is reached, this level is the last.
            DS.OID[] newOids = TemplateLibrary.Sets.GetKeyArray(newProcessedObjects);
            // Depth counts down by one per level: a limit of 2 reads this level and recurses with
            // 1, and that call reads once more and stops. A limit of 0 or less goes to -1, -2 and
            // so on and never equals 1, so only the lack of new objects ends it.
            if (newOids.Length == 0 || deepLevelLimit == 1)
                return result;


            var nestedResult = _InternalGetObjectsWithDeepLevel(newOids, containerTags, searchRestriction, includeTags, deepLevelLimit - 1, processedObjects, getChildren);
            foreach (var v in nestedResult)
            {
                //Do not overwrite objects that have been processed at the recent levels
                if (!result.ContainsKey(v.Key))
                {
                    result[v.Key] = v.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Child-direction entry point. processedObjects may be null, or a caller's set kept across
        /// calls so objects already reached are not expanded again.
        /// </summary>
        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetChildObjectsWithDeepLevel(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit,  Dictionary<DS.OID, object> processedObjects)
        {
            return _InternalGetObjectsWithDeepLevel(objectOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit, processedObjects, true);
        }

        /// <summary>
        /// Parent-direction entry point, with the same rules for the depth limit and for
        /// processedObjects.
        /// </summary>
        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetParentObjectsWithDeepLevel(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<DS.OID, object> processedObjects)
        {
            return _InternalGetObjectsWithDeepLevel(objectOIDs, containerTags, searchRestriction, includeTags, deepLevelLimit, processedObjects, false);
        }
        #endregion

        #region GetChildObjectsCount

        /// <summary>
        /// Applies one tag array to every group. Unlike the per-group overload, a null or empty
        /// group list yields an empty array instead of an exception.
        /// </summary>
        public int[] GetChildObjectsCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction)
        {
            if (null == parentObjectOIDs || 0 == parentObjectOIDs.Length)
                return new int[0];

            DS.TPropertyTag[][] tags = new DS.TPropertyTag[parentObjectOIDs.Length][];
            for (int i = 0; i < parentObjectOIDs.Length; i++)
                tags[i] = containerTags;

            return this.GetChildObjectsCount(parentObjectOIDs, tags, searchRestriction);
        }

        /// <summary>
        /// Builds one count statement per group, joins them into a single batch and reads each
        /// result set in turn; counts[i] belongs to parentObjectOIDs[i] with containerTags[i].
        /// </summary>
        public int[] GetChildObjectsCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, DS.TableRestriction searchRestriction)
        {
            if (null == parentObjectOIDs || 0 == parentObjectOIDs.Length)
                throw new ArgumentException(@"parentObjectOIDs");

            if (null == containerTags || 0 == containerTags.Length)
                throw new ArgumentException(@"containerTags");

            if (containerTags.Length != parentObjectOIDs.Length)
                throw new ArgumentException(@"containerTags.Length != parentObjectOIDs.Length");

            using (var cmd = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(cmd);

                TableQuery t = new TableQuery(searchRestriction, default(DS.SortOrderSet), _UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.GetChildObjectsCountByContainer, _Provider.FullTextIndexEnabled));
                ResolveUserStringOIDIDs(t.UserOIDToUserID);

                string query = t.QueryChildObjectsCount();

                // The OIDs of all groups are resolved to database ids in one call before any
                // statement is assembled.
                Dictionary<DS.OID, int> oidsDic = ResolveOIDs(parentObjectOIDs);

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < parentObjectOIDs.Length; i++)
                {
                    DS.OID[] oids = parentObjectOIDs[i];
                    System.Text.StringBuilder sbOIDs = new System.Text.StringBuilder();
                    foreach (DS.OID oid in oids)
                    {
                        if (0 != sbOIDs.Length)
                            sbOIDs.Append(",");
                        // Each group's ids become a comma-separated list, so an empty group leaves
                        // an empty list in its statement.
                        sbOIDs.Append(oidsDic[oid]);
                    }

                    DS.TPropertyTag[] tags = containerTags[i];
                    string sTags = _TagsToString(tags);

                    // Each statement gets its own copy of the builder text with that group's ids
                    // and tags filled in, and ends with a semicolon so the batch runs as separate
                    // statements.
                    string oneQuery = query.Replace(@"@strOIDs", sbOIDs.ToString());
                    oneQuery = oneQuery.Replace(@"@strTags", sTags);

                    oneQuery += ";";

                    sb.Append(oneQuery);
                    sb.AppendLine();
                }

                cmd.CommandText = sb.ToString();


                using (var dr = cmd.ExecuteReader())
                {
                    int[] counts = new int[parentObjectOIDs.Length];
                    int index = 0;
                    // The index advances once per row across all result sets, so counts line up
                    // with groups only when every statement returns exactly one row.
                    do
                    {
                        while (dr.Read())
                        {
                            counts[index++] = dr.GetInt32(0);
                        }
                    }
                    while (dr.NextResult());
                    return counts;
                }
            }
        }
        #endregion

        #region GetParentObjects
        /// <summary>
        /// Retrieve parent indexes of a indexes
        /// </summary>
        /// <param name="oneLevelOnly">If true, only retrieves up 1 level</param>
        public DS.OID[] GetParentObjects(DS.OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly)
        {
            // Both arrays must be non-null, and an empty childOIDs raises ArgumentException from
            // the one-level overload. The result holds every ancestor found, each once, in
            // dictionary key order.
            if (null == childOIDs || null == containerPropertyTags)
                throw new ArgumentNullException();

            Dictionary<DS.OID, object> allParents = new Dictionary<DS.OID, object>(Ob.EqualityComparer.Instance);
            _InternalGetParentObjects(childOIDs, containerPropertyTags, searchRestriction, allParents, oneLevelOnly);

            DS.OID[] result = new DS.OID[allParents.Count];
            allParents.Keys.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Returns the direct parents of all given objects under the container tags in a single
        /// query, with the same NULL handling and consecutive-duplicate rule as the child query.
        /// </summary>
        public DS.OID[] GetParentObjects(DS.OID[]objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
        {
            if (null == objectOIDs)
                throw new ArgumentNullException(@"objectOIDs");
            if (0 == objectOIDs.Length)
                throw new ArgumentException(@"objectOIDs.Length == 0");

            using (var cmd = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(cmd);

                   TableQuery t = new TableQuery(searchRestriction, sort, _UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.RemoveXmlClause, _Provider.FullTextIndexEnabled));
                ResolveUserStringOIDIDs(t.UserOIDToUserID);

                cmd.CommandText = t.QueryParentObjects();
                cmd.CommandText = cmd.CommandText.Replace(@"@strOIDs", _IntsToString(GetOIDIDs(objectOIDs)));
                AddTagsParameter(cmd, @"@strTags", containerTags);

                List<DS.OID> buffer = new List<DS.OID>();

                using (var dr = cmd.ExecuteReader())
                {
                    string preOID = null;
                    while (dr.Read())
                    {
                        string oidStringRepresentation;
                        if (dr.IsDBNull(0))
                            oidStringRepresentation = DS.OIDExtensions.ToStringRepresentation(Ob.Unspecified);
                        else
                            oidStringRepresentation = dr.GetString(0);
                        if (null == preOID || string.Compare(preOID, oidStringRepresentation) != 0)
                        {
                            preOID = oidStringRepresentation;
                            buffer.Add(Ob.FromString(preOID));
                        }
                    }
                }

                return buffer.ToArray();
            }
        }
        #endregion        

        #endregion
    }
}
