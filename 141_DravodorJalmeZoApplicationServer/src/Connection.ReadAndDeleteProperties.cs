/*
 * Reads, counts and deletes object properties and parent/child links in a SQL Server database for
 * one `Connection`. Each public method first turns object OIDs into integer database IDs through
 * `ResolveOIDs`, `GetOIDIDs` or `_ResolveOIDIDs`. It then builds one SQL text holding many
 * semicolon-separated statements and runs it on the shared `_DatabaseConnection` inside
 * `_DatabaseTransaction`, after `PrepareCommand`. Results are written back by input position.
 * `GetObjectProperties` splits large requests into chunks of 500 and groups the requested tags by
 * storage type, so each type table is queried once. `_FillObjectProperties` converts raw column
 * values into typed `ObjectProperty` entries. The delete methods return per-object and
 * per-property results in arrays parallel to their inputs.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

internal partial class Connection : IConnection, IDisposable, IDataAccess, Transactions.IControl, FullDataIndex.IFullDataIndexProvider, FullDataIndex.IFullDataIndexProvider2, FullDataIndex.IFullDataIndex
{
    #region public int[] GetChildObjectsCount(DS.OID [][] parentObjectOIDs, DS.TPropertyTag[][]containerTags, DS.TableRestriction searchRestriction)
    /// <summary>
    /// Returns one count per group of parent OIDs. For each group it fills a copy of the query
    /// template with that group's ID list and tag string. All copies go to the server as one batch,
    /// and the rows are read back in order. Example: two groups give two statements, and the first
    /// and second rows read become `result[0]` and `result[1]`.
    /// </summary>
    public int[] GetChildObjectsCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, DS.TableRestriction searchRestriction)
    {
        if (parentObjectOIDs == null || parentObjectOIDs.Length == 0) { throw new ArgumentException("parentObjectOIDs"); }

        if (containerTags == null || containerTags.Length == 0) { throw new ArgumentException("containerTags"); }

        // Groups and tag sets are paired by index, so `containerTags[i]` applies only to
        // `parentObjectOIDs[i]`.
        if (containerTags.Length != parentObjectOIDs.Length) { throw new ArgumentException("containerTags.Length != parentObjectOIDs.Length"); }

        using (SqlCommand command = new SqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
        {
            // No sort order is passed. The generated template holds the `@strOIDs` and `@strTags`
            // placeholders, which the loop below replaces as plain text.
            RDB.QueryBuilder.TableQuery queryBuilder = new RDB.QueryBuilder.TableQuery(searchRestriction, default(DS.SortOrderSet), this._UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.GetChildObjectsCountByContainer, this._Provider));
            // User OID references inside the restriction are resolved to database IDs before the
            // template is generated, so the SQL can use integer IDs.
            this.ResolveUserStringOIDIDs(queryBuilder.UserOIDToUserID);
            string queryFormat = queryBuilder.QueryChildObjectsCount();

            // One resolution call covers the OIDs of all groups. The indexer below throws
            // `KeyNotFoundException` for any OID that is not a key of this map.
            Dictionary<DS.OID, int> oidsIDsMap = ResolveOIDs(parentObjectOIDs);

            System.Text.StringBuilder allBatchesBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < parentObjectOIDs.Length; i++)
            {
                DS.OID[] oids = parentObjectOIDs[i];
                System.Text.StringBuilder oidsSB = new System.Text.StringBuilder();
                foreach (DS.OID oid in oids)
                {
                    // A comma goes before every ID except the first. Example: IDs 7 and 12 give
                    // "7,12".
                    if (oidsSB.Length != 0) { oidsSB.Append(","); }
                    oidsSB.Append(oidsIDsMap[oid]);
                }

                DS.TPropertyTag[] tags = containerTags[i];
                string tagsString = _TagsToString(tags);

                // Each group gets its own copy of the template. The trailing ";" and the newline
                // keep one statement per group in the batch.
                string sql = queryFormat.Replace("@strOIDs", oidsSB.ToString());
                sql = sql.Replace("@strTags", tagsString);
                sql += ";";

                allBatchesBuilder.Append(sql);
                allBatchesBuilder.AppendLine();
            }

            command.CommandText = allBatchesBuilder.ToString();

            PrepareCommand(command);
            using (SqlDataReader reader = command.ExecuteReader())
            {
                int[] result = new int[parentObjectOIDs.Length];
                int index = 0;
                // The do/while reads the first result set and then each following one. `index`
                // keeps growing across sets and is not reset per set.
                do
                {
                    while (reader.Read())
                    {
                        // There is one slot per group. More rows than groups would throw
                        // `IndexOutOfRangeException`, and fewer rows leave the trailing counts at
                        // zero.
                        result[index++] = reader.GetInt32(0);
                    }
                } while (reader.NextResult());

                return result;
            }
        }
    }
    #endregion

    #region public DS.OID[] GetParentObjects(DS.OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly)
    /// <summary>
    /// Collects the parents of the given children into a dictionary used as a set, which drops
    /// duplicates under OID value equality. The returned order is the dictionary's key enumeration
    /// order, not the input order. `oneLevelOnly` is passed through to `_InternalGetParentObjects`.
    /// </summary>
    public DS.OID[] GetParentObjects(DS.OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly)
    {
        // Both arrays must be non-null. The exception carries no parameter name.
        if (childOIDs == null || containerPropertyTags == null) { throw new ArgumentNullException(); }

        // The values are never read. Only the keys matter, and the comparer makes distinct OID
        // instances with equal values count as one key.
        Dictionary<DS.OID, object> resultsDict = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
        _InternalGetParentObjects(childOIDs, containerPropertyTags, searchRestriction, resultsDict, oneLevelOnly);

        DS.OID[] result = new DS.OID[resultsDict.Count];
        resultsDict.Keys.CopyTo(result, 0);

        return result;
    }
    #endregion

    #region public DS.OID[] GetParentObjects(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
    /// <summary>
    /// Runs a single query for all child IDs and returns the parent OIDs in the order the query
    /// yields them, dropping only adjacent repeats. The `sort` order is handed to the query
    /// builder, so duplicates next to each other after sorting collapse to one entry.
    /// </summary>
    public DS.OID[] GetParentObjects(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort)
    {
        if (objectOIDs == null) { throw new ArgumentNullException("objectOIDs"); }
        // Unlike the other overload, an empty array is rejected here rather than answered with an
        // empty result.
        if (objectOIDs.Length == 0) { throw new ArgumentException("objectOIDs.Length == 0"); }

        using (SqlCommand command = new SqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
        {
            RDB.QueryBuilder.TableQuery queryBuilder = new RDB.QueryBuilder.TableQuery(searchRestriction, sort, this._UserOID, new QueryBuilderSite(QueryBuilderSite.QueryType.RemoveXmlClause, this._Provider));
            this.ResolveUserStringOIDIDs(queryBuilder.UserOIDToUserID);
            command.CommandText = queryBuilder.QueryParentObjects();
            // Child OIDs become a comma-separated ID list spliced into the SQL text, while the
            // tags below are passed as a command parameter.
            command.CommandText = command.CommandText.Replace("@strOIDs", _IntsToString(this.GetOIDIDs(objectOIDs)));
            AddTagsParameter(command, "@strTags", containerTags);

            List<DS.OID> result = new List<DS.OID>();
            PrepareCommand(command);
            using (SqlDataReader reader = command.ExecuteReader())
            {
                // `last` holds the previous row's OID string. Example: rows A, A, B, A yield A, B,
                // A, because only neighbours are compared.
                string last = null;
                while (reader.Read())
                {
                    string toAdd;
                    if (reader.IsDBNull(0))
                    {
                        // A NULL parent column becomes the string form of the unspecified OID, so
                        // it goes through the same comparison and parsing as real values.
                        toAdd = DS.OIDExtensions.ToStringRepresentation(Converters.OID.Unspecified);
                    }
                    else
                    {
                        toAdd = reader.GetString(0);
                    }

                    // The comparison is case-sensitive (`ignoreCase` is false), so two strings
                    // differing only in letter case are both kept.
                    if (last == null || string.Compare(last, toAdd, false) != 0)
                    {
                        last = toAdd;
                        result.Add(Converters.OID.FromString(last));
                    }
                }
            }

            return result.ToArray();
        }
    }
    #endregion

    #region public ObjectDataManagment.ObjectModificationResult[] DeleteObjectUserProperties(DS.OID[] objectOIDs, ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
    /// <summary>
    /// Deletes multiuser property rows for each object and tag. The DELETE has no `OBJECTS_USER_ID`
    /// condition, so it removes the rows of every user for that object and tag. Unresolved objects
    /// get `NotExist`. A tag without the multiuser flag throws before any SQL is sent, because
    /// statements are only collected until the end.
    /// </summary>
    public ObjectDataManagment.ObjectModificationResult[] DeleteObjectUserProperties(DS.OID[] objectOIDs, ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
    {
        if (userPropertyTags == null || objectOIDs == null) { throw new ArgumentNullException(); }

        // Tags are matched to objects by index, so both arrays must have the same length.
        if (userPropertyTags.Length != objectOIDs.Length) { throw new ArgumentException("userPropertyTags.Length != objectOIDs.Length"); }

        // Keys are seeded with 0 and `_ResolveOIDIDs` fills in the IDs. A repeated OID collapses
        // to one key, so every position with that OID reads the same ID. The loop below treats a
        // negative value as not found.
        Dictionary<DS.OID, int> objsFromCacheData = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);
        for (int i = 0; i < objectOIDs.Length; i++)
        {
            objsFromCacheData[objectOIDs[i]] = 0;
        }

        _ResolveOIDIDs(objsFromCacheData);

        System.Text.StringBuilder sqlCommand = new System.Text.StringBuilder();
        // Entries are assigned field by field in place. An object with no tags, or with only
        // skipped tags, keeps a result with `NoError` and no queued deletes.
        ObjectDataManagment.ObjectModificationResult[] result = new ObjectDataManagment.ObjectModificationResult[objectOIDs.Length];

        for (int i = 0; i < objectOIDs.Length; i++)
        {
            if (objsFromCacheData[objectOIDs[i]] < 0)
            {
                result[i].ObjectResult = ObjectDataManagment.ObjectResult.NotExist;
            }
            else
            {
                result[i].ObjectResult = ObjectDataManagment.ObjectResult.NoError;

                // There is one slot per requested tag. Tags skipped by `_NeedToSkipTag` keep the
                // default `PropertyResult`.
                result[i].PropertyResults = new ObjectDataManagment.PropertyResult[userPropertyTags[i].Length];

                for (int j = 0; j < userPropertyTags[i].Length; j++)
                {
                    if (!_NeedToSkipTag(userPropertyTags[i][j].Tag))
                    {
                        short type = userPropertyTags[i][j].Tag.Type;

                        // Throwing here aborts the whole call with nothing executed, since the
                        // batch only runs after the loops finish.
                        if (!Converters.PropertyTag.IsMUFlagSet(type))
                        {
                            throw new ArgumentException("Invalid property tag type. It must be multiuser!");
                        }

                        string prefix = string.Empty;

                        // Binary tags live in a table chosen by the provider for that tag. Every
                        // other type maps to a table name derived from its type code.
                        if (Converters.PropertyTag.TypeRemoveFlags(type) == DS.ptBinary.ConstVal)
                        {
                            prefix = _Provider.GetBlobTableName(userPropertyTags[i][j].Tag);
                        }
                        else
                        {
                            prefix = TryMapPropertyTagTypeToProcedurePrefix(type);
                        }

                        // Example: table T, object ID 42 and tag value 1001 queue "DELETE FROM T
                        // WHERE OBJECTS_ID = 42 AND TAGID = 1001;".
                        sqlCommand.AppendFormat("DELETE FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2};", prefix, objsFromCacheData[objectOIDs[i]], Converters.PropertyTag.ToInt32(userPropertyTags[i][j].Tag));
                        sqlCommand.AppendLine();

                        // Records `AccessDenied` for each tag whose DELETE was queued.
                        if (result[i].PropertyResults != null)
                        {
                            result[i].PropertyResults[j] = ObjectDataManagment.PropertyResult.AccessDenied;
                        }
                    }
                }
            }
        }

        // When no statement was queued, the database is not contacted and the results built above
        // are returned.
        if (sqlCommand.Length == 0) { return result; }

        // All queued deletes run as one batch in the current transaction, so they commit or roll
        // back with it.
        using (SqlCommand command = new SqlCommand(sqlCommand.ToString(), _DatabaseConnection, _DatabaseTransaction))
        {
            PrepareCommand(command);
            command.ExecuteNonQuery();
        }

        return result;
    }
    #endregion

    #region public ObjectDataManagment.ObjectModificationResult[] DeleteObjectProperties(DS.OID[] objectOIDs, ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
    /// <summary>
    /// Deletes property rows for each object. Each row is restricted to the user of that tag,
    /// except for OID-typed tags, which are deleted for all users. Objects and user OIDs are
    /// resolved together in one map. A multiuser tag whose user cannot be resolved is reported as
    /// `NotExist` and produces no SQL.
    /// </summary>
    public ObjectDataManagment.ObjectModificationResult[] DeleteObjectProperties(DS.OID[] objectOIDs, ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
    {
        if (userPropertyTags == null || objectOIDs == null) { throw new ArgumentNullException(); }

        if (userPropertyTags.Length != objectOIDs.Length) { throw new ArgumentException("userPropertyTags.Length != objectOIDs.Length"); }

        ObjectDataManagment.ObjectModificationResult[] result = new ObjectDataManagment.ObjectModificationResult[objectOIDs.Length];
        // One map holds both object OIDs and user OIDs. An OID used in both roles shares a single
        // key and ID.
        Dictionary<DS.OID, int> objsFromCacheData = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);
        for (int i = 0; i < objectOIDs.Length; i++)
        {
            ObjectDataManagment.UserPropertyTag[] tags = userPropertyTags[i];
            // -2 is the seed. After resolution, the loop below treats any negative value as not
            // found, for objects and users alike.
            objsFromCacheData[objectOIDs[i]] = -2;
            if (tags != null)
            {
                objsFromCacheData[objectOIDs[i]] = -2;
                for (int j = 0; j < tags.Length; j++)
                {
                    // User OIDs are resolved in the same call so that `userId` can be looked up
                    // per tag without another round trip.
                    objsFromCacheData[tags[j].UserOID] = -2;
                }
            }
        }

        _ResolveOIDIDs(objsFromCacheData);

        System.Text.StringBuilder sqlCommand = new System.Text.StringBuilder();
        for (int i = 0; i < objectOIDs.Length; i++)
        {
            int objId = objsFromCacheData[objectOIDs[i]];
            if (objId < 0)
            {
                result[i].ObjectResult = ObjectDataManagment.ObjectResult.NotExist;
                continue;
            }

            ObjectDataManagment.UserPropertyTag[] tags = userPropertyTags[i];
            // A null tag array for an existing object queues nothing and leaves `PropertyResults`
            // null.
            if (tags == null) { continue; }

            result[i].PropertyResults = new ObjectDataManagment.PropertyResult[tags.Length];
            for (int j = 0; j < tags.Length; j++)
            {
                ObjectDataManagment.UserPropertyTag tag = tags[j];

                int tagIDFotTag = Converters.PropertyTag.ToInt32(tag.Tag);
                int userId = objsFromCacheData[tag.UserOID];

                //Multiuser property not found
                if (Converters.PropertyTag.IsMUFlagSet(tag.Tag.Type) && userId < 0)
                {
                    result[i].PropertyResults[j] = ObjectDataManagment.PropertyResult.NotExist;
                    continue;
                }
                else if (userId < 0) { userId = 0; }

                string prefix = string.Empty;

                if (Converters.PropertyTag.TypeRemoveFlags(tag.Tag.Type) == DS.ptBinary.ConstVal)
                {
                    prefix = _Provider.GetBlobTableName(tag.Tag);
                }
                else
                {
                    prefix = TryMapPropertyTagTypeToProcedurePrefix(tag.Tag.Type);
                }

                // Tags whose base type is OID are deleted for every user, so the user condition is
                // left out of their statement.
                bool ignoreUserProperty = Converters.PropertyTag.TypeRemoveFlags(tag.Tag.Type) == DS.ptOID.ConstVal;
                // Example: table T, object 42, tag 1001 and user 7 produce "... WHERE OBJECTS_ID =
                // 42 AND TAGID = 1001 AND OBJECTS_USER_ID = 7;". The OID form omits the last
                // clause, and the extra format argument is ignored.
                sqlCommand.AppendFormat(ignoreUserProperty
                    ? "DELETE FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2};"
                    : "DELETE FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2} AND OBJECTS_USER_ID = {3};", prefix, objId, tagIDFotTag, userId);
                sqlCommand.AppendLine();

                // Every tag that queued a DELETE is marked `AccessDenied`.
                result[i].PropertyResults[j] = ObjectDataManagment.PropertyResult.AccessDenied;
            }
        }

        // Nothing was queued, for example because every object was missing, so no command is sent.
        if (sqlCommand.Length == 0) { return result; }

        using (SqlCommand command = new SqlCommand(sqlCommand.ToString(), _DatabaseConnection, _DatabaseTransaction))
        {
            PrepareCommand(command);
            command.ExecuteNonQuery();
        }

        return result;
    }
    #endregion

    #region public DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, params ObjectDataManagment.UserPropertyTag[] userPropertyTags)
    /// <summary>
    /// Returns one row of properties per object, in input order. Unresolved objects get a null row.
    /// Inputs of more than 500 objects are read in consecutive chunks, and each chunk's rows are
    /// copied into place.
    /// </summary>
    public DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, params ObjectDataManagment.UserPropertyTag[] userPropertyTags)
    {
        // With no tags requested, every row is null and no database work is done.
        if (userPropertyTags.Length == 0)
        {
            return new DS.ObjectProperty[objectOIDs.Length][];
        }

        int totalCount = objectOIDs.Length;
        if (totalCount <= 500)
        {
            return this._InternalGetObjectProperties(objectOIDs, userPropertyTags);
        }

        // The chunk size starts at 500. Example: 1200 objects are read as 500, 500 and then 200.
        int batchSize = 500;
        DS.OID[] batch = new DS.OID[batchSize];
        DS.ObjectProperty[][] result = new DS.ObjectProperty[totalCount][];
        int offset = 0;
        while (offset < totalCount)
        {
            // `batchSize` carries over between iterations and only ever shrinks, which happens on
            // the final, shorter chunk.
            batchSize = Math.Min(totalCount - offset, batchSize);
            // The chunk buffer is reallocated only when the size changes. Otherwise the same array
            // is refilled, and the inner method keeps no reference to it.
            if (batch.Length != batchSize) { batch = new DS.OID[batchSize]; }

            Array.Copy(objectOIDs, offset, batch, 0, batchSize);
            // The inner call returns exactly `batchSize` rows, which land at the same offset the
            // chunk was taken from.
            Array.Copy(this._InternalGetObjectProperties(batch, userPropertyTags), 0, result, offset, batchSize);
            offset += batchSize;
        }

        return result;
    }
    #endregion

    #region private DS.ObjectProperty[][] _InternalGetObjectProperties(DS.OID[] objectOIDs, params ObjectDataManagment.UserPropertyTag[] userPropertyTags)
    /// <summary>
    /// Builds one row per object with every requested tag preset to an error entry. It groups the
    /// tag IDs by storage type and sends one SELECT per type table in a single batch. Returned
    /// values are grouped by object and tag and then written over the presets. Rows of unresolved
    /// objects stay null.
    /// </summary>
    private DS.ObjectProperty[][] _InternalGetObjectProperties(DS.OID[] objectOIDs, params ObjectDataManagment.UserPropertyTag[] userPropertyTags)
    {
        // Maps each object ID to every input position holding it, so repeated OIDs are queried
        // once and filled at each position.
        Dictionary<int, List<int>> objectsIDsToIndexes = new Dictionary<int, List<int>>();
        // Maps each tag ID to every index where it was requested. A repeated tag appears once in
        // the SQL but is filled at all of its indexes.
        Dictionary<int, List<int>> tagsIDsToTagsIndexes = new Dictionary<int, List<int>>();
        Dictionary<DS.OID, int> tempOIDsDict = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);

        // Maps each storage type to a comma list of its tag IDs. Each key later becomes one SELECT
        // against that type's table.
        Dictionary<short, System.Text.StringBuilder> tagTypesStringsBuilders = new Dictionary<short, System.Text.StringBuilder>();

        for (int i = 0; i < userPropertyTags.Length; i++)
        {
            short ptype = userPropertyTags[i].Tag.Type;
            // A binary tag in the provider's large-binary set is regrouped under `ptBigBinary`,
            // with its multiuser and multi-value flags copied across. This makes it read from
            // `_Provider.BlobTableName`.
            if (Converters.PropertyTag.TypeRemoveFlags(userPropertyTags[i].Tag.Type) == DS.ptBinary.ConstVal &&
                _Provider.IsInLargeBinaryPropertyTagSet(userPropertyTags[i].Tag))
            {
                ptype = ptBigBinary;
                if (Converters.PropertyTag.IsMUFlagSet(userPropertyTags[i].Tag.Type))
                {
                    // Sets the sign bit of the short, which the check further down tests to add
                    // the per-user condition.
                    ptype |= -32768;
                }

                if (Converters.PropertyTag.IsMVFlagSet(userPropertyTags[i].Tag.Type))
                {
                    ptype |= DS.ptfMultiValue.ConstVal;
                }
            }

            System.Text.StringBuilder tagIDsString;
            if (!tagTypesStringsBuilders.TryGetValue(ptype, out tagIDsString))
            {
                tagIDsString = new System.Text.StringBuilder();
                tagTypesStringsBuilders.Add(ptype, tagIDsString);
            }

            int tagID = Converters.PropertyTag.ToInt32(userPropertyTags[i].Tag);

            List<int> tagIndexes;
            // Only the first occurrence of a tag ID is appended to its type's list. Every
            // occurrence still records its index.
            if (!tagsIDsToTagsIndexes.TryGetValue(tagID, out tagIndexes))
            {
                if (tagIDsString.Length != 0) { tagIDsString.Append(","); }
                tagIDsString.Append(tagID);
                tagIndexes = new List<int>();
                tagsIDsToTagsIndexes.Add(tagID, tagIndexes);
            }

            tagIndexes.Add(i);
        }

        for (int i = 0; i < objectOIDs.Length; i++)
        {
            // -1 is the seed. Keys left at -1 or set to -2 count as unresolved below.
            tempOIDsDict[objectOIDs[i]] = -1;
        }

        _ResolveOIDIDs(tempOIDsDict);

        DS.ObjectProperty[][] result = new DS.ObjectProperty[objectOIDs.Length][];

        System.Text.StringBuilder objectsIDsString = new System.Text.StringBuilder();
        for (int i = 0; i < objectOIDs.Length; i++)
        {
            int objectIdKey = tempOIDsDict[objectOIDs[i]];

            // Unresolved objects are skipped, so their rows stay null and their IDs never enter
            // the IN list.
            if (objectIdKey == -1 || objectIdKey == -2) { continue; }

            // Each tag is preset with the error type and a fixed error code. A tag with no stored
            // row therefore comes back as an error entry rather than an empty value.
            result[i] = new DS.ObjectProperty[userPropertyTags.Length];
            for (int j = 0; j < result[i].Length; j++)
            {
                result[i][j].PropertyTag = userPropertyTags[j].Tag;
                result[i][j].PropertyTag.Type = DS.ptError.ConstVal;
                result[i][j].Value.SetlErr(-2147221233);
            }

            List<int> indexes;
            // Each object ID is appended to the IN list once. Every input position that holds it
            // is recorded.
            if (!objectsIDsToIndexes.TryGetValue(objectIdKey, out indexes))
            {
                if (objectsIDsString.Length != 0) { objectsIDsString.Append(","); }
                objectsIDsString.Append(objectIdKey);
                indexes = new List<int>();
                objectsIDsToIndexes.Add(objectIdKey, indexes);
            }
            indexes.Add(i);
        }

        #region Final quit processing for not existed objects (by GUID)
        // When no object resolved, all rows are null and no query runs.
        if (objectsIDsString.Length == 0) { return result; }
        #endregion

        // The template is formatted twice. This first pass inserts the object ID list and re-emits
        // {0} to {3} for the per-type pass: value expression, table, tag list and user condition.
        // The ID list holds only digits and commas, so the second `Format` sees no extra braces.
        string queryTemplate = string.Format("SELECT TDATA.OBJECTS_ID, TDATA.TAGID, {0}" +
                " FROM {1} TDATA WITH(NOLOCK)" +
                " WHERE TDATA.OBJECTS_ID IN ({2})" +
                " AND TDATA.TAGID IN ({3})" +
                " {4} ", "{0}", "{1}", objectsIDsString.ToString(), "{2}", "{3}");
        // The site is sized by the number of requested tags and is used by `_FillObjectProperties`
        // if it has to create a row itself.
        FillObjectPropertiesSiteSimple readerCallbacksSite = new FillObjectPropertiesSiteSimple(userPropertyTags.Length);

        System.Text.StringBuilder sqlCommand = new System.Text.StringBuilder();
        bool hasLargeBinaryTags = false;
        // 4194304 equals 1024 * 1024 * 4, the same limit as the `DATALENGTH` check in the CASE
        // expression below.
        int sqlBinaryInMappingOn = 4194304;
        foreach (KeyValuePair<short, System.Text.StringBuilder> types2TagsPair in tagTypesStringsBuilders)
        {
            string valueAlias = "TDATA.VALUE";
            // OID properties hold object IDs in `VALUE`. The subquery turns them back into OID
            // strings, which `_FillObjectProperties` parses, and it yields NULL when no object has
            // that ID.
            if (types2TagsPair.Key == DS.ptOID.ConstVal || types2TagsPair.Key == DS.ptmvOID.ConstVal)
            {
                valueAlias = "(SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TDATA.VALUE) VALUE";
            }

            // Binary values longer than the limit come back as NULL. For `ptBinary` this becomes
            // an error entry in `_FillObjectProperties`.
            if (types2TagsPair.Key == DS.ptBinary.ConstVal || types2TagsPair.Key == ptBigBinary)
            {
                hasLargeBinaryTags = true;
                valueAlias = "(CASE WHEN DATALENGTH(TDATA.VALUE) > 1024 * 1024 * 4 THEN NULL ELSE TDATA.VALUE END) VALUE";
            }

            string prefix = string.Empty;

            // Flags are removed before the comparison, so flagged big-binary groups also read from
            // the blob table.
            if (Converters.PropertyTag.TypeRemoveFlags(types2TagsPair.Key) == ptBigBinary)
            {
                prefix = _Provider.BlobTableName;
            }
            else
            {
                prefix = TryMapPropertyTagTypeToProcedurePrefix(types2TagsPair.Key);
            }

            // Types that map to no table add no statement, so their tags keep the preset error
            // entries.
            if (!string.IsNullOrEmpty(prefix))
            {
                string multiuserCond = string.Empty;
                // The sign bit set earlier for multiuser tags restricts rows to the current user's
                // ID, `this._UserOIDID`.
                if ((types2TagsPair.Key & -32768) != 0)
                {
                    multiuserCond = string.Format(" AND OBJECTS_USER_ID = {0}", this._UserOIDID);
                }

                sqlCommand.AppendLine(string.Format(queryTemplate, valueAlias, prefix, types2TagsPair.Value.ToString(), multiuserCond));
            }
        }

        if (hasLargeBinaryTags)
        {
            // `SET TEXTSIZE` becomes the first statement of the batch, so it caps the large values
            // returned by the SELECTs that follow it in the same session.
            sqlCommand.Insert(0, string.Format("SET TEXTSIZE {0}{1}", sqlBinaryInMappingOn, Environment.NewLine));
        }

        // Reached when every type group lacked a table name.
        if (sqlCommand.Length == 0)
        {
            return result;
        }

        using (SqlCommand oneCommand = new SqlCommand(sqlCommand.ToString(), _DatabaseConnection, _DatabaseTransaction))
        {
            PrepareCommand(oneCommand);
            // Each SELECT produces its own result set on this one reader. The leading `SET`
            // statement produces none.
            using (SqlDataReader reader = oneCommand.ExecuteReader())
            {
                do
                {
                    // Rebuilt for each result set. It groups the values by object ID and then by
                    // tag ID in row order, because a multi-value property arrives as several rows.
                    Dictionary<int, Dictionary<int, List<object>>> probableMultivalueContainers = new Dictionary<int, Dictionary<int, List<object>>>();

                    while (reader.Read())
                    {
                        int objectID = reader.GetInt32(0);
                        int tagID = reader.GetInt32(1);
                        object value = reader.GetValue(2);

                        Dictionary<int, List<object>> tagValuesContainer;
                        if (!probableMultivalueContainers.TryGetValue(objectID, out tagValuesContainer))
                        {
                            tagValuesContainer = new Dictionary<int, List<object>>();
                            probableMultivalueContainers.Add(objectID, tagValuesContainer);
                        }

                        List<object> values;
                        if (!tagValuesContainer.TryGetValue(tagID, out values))
                        {
                            values = new List<object>();
                            tagValuesContainer.Add(tagID, values);
                        }

                        values.Add(value);
                    }

                    // Groups are filled only after their result set has been read completely, so
                    // the multi-value cases see every row at once.
                    foreach (KeyValuePair<int, Dictionary<int, List<object>>> valuesPerObject in probableMultivalueContainers)
                    {
                        foreach (KeyValuePair<int, List<object>> values in valuesPerObject.Value)
                        {
                            // Both lookups succeed because the SQL filters on exactly the object
                            // and tag IDs stored in these maps.
                            List<int> objsIndexes = objectsIDsToIndexes[valuesPerObject.Key];
                            List<int> tagsIndexes = tagsIDsToTagsIndexes[values.Key];
                            _FillObjectProperties(objsIndexes, tagsIndexes, values.Key, readerCallbacksSite, values.Value, ref result);
                        }
                    }
                } while (reader.NextResult());
            }
        }

        return result;
    }
    #endregion

    /// <summary>
    /// Writes one property value into every pair of object row and tag index for a single tag ID.
    /// The type code, taken from the tag ID with only the multiuser flag removed, selects the
    /// conversion. Scalar types read only the first value, while multi-value types turn all values
    /// into an array in row order.
    /// </summary>
    private void _FillObjectProperties(List<int> objectIndexes, List<int> tagsIndexes, int tagID, IFillObjectPropertiesSite site, List<object> values, ref DS.ObjectProperty[][] result)
    {
        //Process data-type tags
        #region _ProcessDataTypeTag
        DS.TPropertyTag tag = Converters.PropertyTag.FromInt32(tagID);
        for (int j = 0; j < objectIndexes.Count; j++)
        {
            int rowIndex = objectIndexes[j];

            // Rows are normally created earlier. This line covers a null row by sizing a new one
            // from the site's tag count.
            if (result[rowIndex] == null) { result[rowIndex] = new DS.ObjectProperty[site.GetTagsCount(rowIndex)]; }

            foreach (int tagIndex in tagsIndexes)
            {
                // Replaces the preset error tag with the tag rebuilt from its ID. The cases below
                // set the error type again where a value cannot be used.
                result[rowIndex][tagIndex].PropertyTag = tag;
                // Only the multiuser flag is removed, so multi-value types keep their flag and
                // match the `ptmv` cases.
                short type = Converters.PropertyTag.TypeRemoveMUFlag(tag.Type);
                switch (type)
                {
                    #region RTSBINARY
                    case DS.ptBinary.ConstVal:
                        // NULL here comes from the size-limit CASE expression or a stored NULL,
                        // and is reported with a fixed error code.
                        if (values[0] is DBNull)
                        {
                            result[rowIndex][tagIndex].PropertyTag.Type = DS.ptError.ConstVal;
                            result[rowIndex][tagIndex].Value.SetlErr(-2147220731);
                        }
                        else
                        {
                            result[rowIndex][tagIndex].Value.SetbinVal((byte[])values[0]);
                        }
                        break;
                    #endregion
                    #region RTSBOOLEAN
                    case DS.ptBoolean.ConstVal:
                        // These are unboxing casts, so the column's CLR type must match exactly or
                        // an `InvalidCastException` is thrown. For example, a boxed int cannot be
                        // cast straight to long.
                        result[rowIndex][tagIndex].Value.SetbVal((bool)values[0]);
                        break;
                    #endregion
                    #region RTSCURRENCY
                    case DS.ptCurrency.ConstVal:
                        result[rowIndex][tagIndex].Value.SetcurVal((long)values[0]);
                        break;
                    #endregion
                    #region RTSDOUBLE
                    case DS.ptDouble.ConstVal:
                        result[rowIndex][tagIndex].Value.SetdblVal((double)values[0]);
                        break;
                    #endregion
                    #region RTSTIME
                    case DS.ptTime.ConstVal:
                        result[rowIndex][tagIndex].Value.SettVal((long)values[0]);
                        break;
                    #endregion
                    #region RTSFLOAT
                    case DS.ptR4.ConstVal:
                        result[rowIndex][tagIndex].Value.SetfVal((float)values[0]);
                        break;
                    #endregion
                    #region RTSHUGEINTEGER
                    case DS.ptI8.ConstVal:
                        result[rowIndex][tagIndex].Value.SetliVal((long)values[0]);
                        break;
                    #endregion
                    #region DS.TType.RTSINTEGER
                    case DS.ptLong.ConstVal:
                        result[rowIndex][tagIndex].Value.SetlVal((int)values[0]);
                        break;
                    #endregion
                    #region RTSOBJECT
                    case DS.ptOID.ConstVal:
                        // A string here is the OID produced by the subquery. NULL, meaning no
                        // object with the stored ID, leaves an error-typed entry with no value.
                        if (values[0] is string)
                        {
                            result[rowIndex][tagIndex].Value.SetoidVal(Converters.OID.FromString((string)values[0]));
                        }
                        else
                        {
                            result[rowIndex][tagIndex].PropertyTag.Type = DS.ptError.ConstVal;
                        }
                        break;
                    #endregion
                    #region DS.TType.RTSSHORT
                    case DS.ptI2.ConstVal:
                        result[rowIndex][tagIndex].Value.SetiVal((short)values[0]);
                        break;
                    #endregion
                    #region DS.TType.RTSSTRING8
                    case DS.ptString8.ConstVal:
                        // A non-string value, such as `DBNull`, marks the entry as an error
                        // instead of storing a value.
                        if (values[0] is string)
                        {
                            result[rowIndex][tagIndex].Value.SetstrVal((string)values[0]);
                        }
                        else
                        {
                            result[rowIndex][tagIndex].PropertyTag.Type = DS.ptError.ConstVal;
                        }
                        break;
                    #endregion
                    #region DS.TType.RTSSTRING16
                    case DS.ptUnicodeString.ConstVal:
                        if (values[0] is string)
                        {
                            result[rowIndex][tagIndex].Value.SetwstrVal((string)values[0]);
                        }
                        else
                        {
                            result[rowIndex][tagIndex].PropertyTag.Type = DS.ptError.ConstVal;
                        }
                        break;
                    #endregion
                    #region RTSMVBINARY
                    case DS.ptmvBinary.ConstVal:
                        {
                            // Every row becomes one element, in row order. A `DBNull` among them
                            // throws `InvalidCastException`.
                            byte[][] multiValue = new byte[values.Count][];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (byte[])values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVbinVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVCURRENCY
                    case DS.ptmvCurrency.ConstVal:
                        {
                            long[] multiValue = new long[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (long)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVcurVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVDOUBLE
                    case DS.ptmvDouble.ConstVal:
                        {
                            double[] multiValue = new double[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (double)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVdblVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVTIME
                    case DS.ptmvTime.ConstVal:
                        {
                            long[] multiValue = new long[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (long)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVtVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVFLOAT
                    case DS.ptmvR4.ConstVal:
                        {
                            float[] multiValue = new float[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (float)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVfVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVHUGEINTEGER
                    case DS.ptmvI8.ConstVal:
                        {
                            long[] multiValue = new long[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (long)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVliVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVINTEGER
                    case DS.ptmvLong.ConstVal:
                        {
                            int[] multiValue = new int[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (int)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMVlVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVOBJECT
                    case DS.ptmvOID.ConstVal:
                        {
                            // Non-string entries are skipped, so the array can be shorter than the
                            // number of rows returned.
                            List<DS.OID> multiValue = new List<DS.OID>();
                            for (int i = 0; i < values.Count; i++)
                            {
                                if (values[i] is string)
                                {
                                    multiValue.Add(Converters.OID.FromString((string)values[i]));
                                }
                            }
                            result[rowIndex][tagIndex].Value.SetMVoidVal(multiValue.ToArray());
                        }
                        break;
                    #endregion
                    #region RTSMVSHORT
                    case DS.ptmvI2.ConstVal:
                        {
                            short[] multiValue = new short[values.Count];
                            for (int i = 0; i < values.Count; i++)
                            {
                                multiValue[i] = (short)values[i];
                            }
                            result[rowIndex][tagIndex].Value.SetMViVal(multiValue);
                        }
                        break;
                    #endregion
                    #region RTSMVSTRING8
                    case DS.ptmvString8.ConstVal:
                        {
                            // As with the OID list, NULL rows are dropped, so the result counts
                            // only the real strings.
                            List<string> multiValue = new List<string>();
                            for (int i = 0; i < values.Count; i++)
                            {
                                if (values[i] is string)
                                {
                                    multiValue.Add((string)values[i]);
                                }
                            }
                            result[rowIndex][tagIndex].Value.SetMVstrVal(multiValue.ToArray());
                        }
                        break;
                    #endregion
                    #region RTSMVSTRING16
                    case DS.ptmvUnicodeString.ConstVal:
                        {
                            List<string> multiValue = new List<string>();
                            for (int i = 0; i < values.Count; i++)
                            {
                                if (values[i] is string)
                                {
                                    multiValue.Add((string)values[i]);
                                }
                            }
                            result[rowIndex][tagIndex].Value.SetMVwstrVal(multiValue.ToArray());
                        }
                        break;
                    #endregion
                    // An unrecognised type code throws out of the reader loop and aborts the whole
                    // read.
                    default:
                        throw new System.ArgumentException();
                }
            }
        }
        #endregion
    }
}

}
