/*
 * Maintains and reads reference rows in the RELATION_DATA table, each an (OBJECTS_ID, TAGID,
 * VALUE) triple tying an object's container tag to a related object. Caller OIDs are first
 * resolved to integer row IDs, where a negative ID means the object does not exist. Each write
 * batches its SQL into one multi-statement command run on the shared _DatabaseConnection and
 * _DatabaseTransaction. Adding checks each target against its container tag's type, looks up rows
 * already stored and inserts only new pairs, while removing issues one DELETE per pair, and moving
 * deletes from the source container and sends the inserts through AddObjectReferences. Reads
 * choose a parent or child query template, with an optional include or exclude tag filter, and
 * shape the rows into per-object, per-tag lists, sets or counts.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;
using MySql.Data.MySqlClient;
using System.Text;
using System.Collections.Generic;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection
    {

        /// <summary>
        /// Adds, for each object x, the targets objectOIDsToAdd[x][y] to the container tag
        /// containerPropertyTags[x][y], and reports outcomes at the same [x][y][z] positions. It
        /// works in three passes: build a dedup map and check each target against its tag type,
        /// mark pairs already stored as AlreadyExist with one batched SELECT, then copy the
        /// outcomes back to every position and INSERT each NoError pair once.
        /// </summary>
        public ObjectModificationResult2[] AddObjectReferences(OID[] objectOIDs, TPropertyTag[][] containerPropertyTags, OID[][][] objectOIDsToAdd)
        {
            var results = new ObjectModificationResult2[objectOIDs.Length];
            // ResolveReferenceOIDs maps every object and target OID to its row ID, negative when
            // missing. The code below writes results[x].PropertyResultsArray[y][z] directly, so
            // once it returns those arrays must already be shaped like objectOIDsToAdd.
            var referencesMap = ResolveReferenceOIDs(objectOIDs, objectOIDsToAdd, results);
            var selectReferencedObjectsValue = new StringBuilder();
            // Maps object ID to container tag as int, then to target ID, then to a ReferenceInfo.
            // Keying by IDs rather than positions merges duplicates, so the same pair requested at
            // several positions, even under different x, shares one ReferenceInfo, gets one
            // outcome and at most one INSERT.
            var referencedObjectsMap = new Dictionary<int, Dictionary<int, Dictionary<int, ReferenceInfo>>>();
            for (var x = 0; x < objectOIDs.Length; x++)
            {
                var objectID = referencesMap[objectOIDs[x]];
                // An unresolved object gets NotExist and its target slots are left as they are,
                // and it adds no SELECT and no INSERT.
                if (objectID < 0)
                {
                    results[x].ObjectResult = ObjectResult.NotExist;
                    continue;
                }
                Dictionary<int, Dictionary<int, ReferenceInfo>> intIndexcontainerTagsMap;
                if (!referencedObjectsMap.TryGetValue(objectID, out intIndexcontainerTagsMap))
                {
                    intIndexcontainerTagsMap = new Dictionary<int, Dictionary<int, ReferenceInfo>>();
                    referencedObjectsMap.Add(objectID, intIndexcontainerTagsMap);
                }
                var objectsToAddArray = objectOIDsToAdd[x];
                var containerTagsArray = containerPropertyTags[x];
                // containerTagsArray is indexed by y in step with objectsToAddArray, so each
                // object's tag array must be at least as long as its list of target lists.
                for (var y = 0; y < objectsToAddArray.Length; y++)
                {
                    var intIndexContainerTag = PropertyTag.ToInt32(containerTagsArray[y]);
                    var objectOIDsToAdd2 = objectsToAddArray[y];
                    Dictionary<int, ReferenceInfo> containerTagFlaggedObjectsMap;
                    if (!intIndexcontainerTagsMap.TryGetValue(intIndexContainerTag, out containerTagFlaggedObjectsMap))
                    {
                        containerTagFlaggedObjectsMap = new Dictionary<int, ReferenceInfo>();
                        intIndexcontainerTagsMap.Add(intIndexContainerTag, containerTagFlaggedObjectsMap);
                    }
                    for (var z = 0; z < objectOIDsToAdd2.Length; z++)
                    {
                        var flaggedObjectOIDID = referencesMap[objectOIDsToAdd2[z]];
                        if (flaggedObjectOIDID < 0)
                        {
                            // Missing targets never enter the map, so the second pass skips them
                            // and this ObjectNotExist is the final result.
                            results[x].PropertyResultsArray[y][z] = PropertyResult.ObjectNotExist;
                            continue;
                        }
                        ReferenceInfo res;
                        if (!containerTagFlaggedObjectsMap.TryGetValue(flaggedObjectOIDID, out res))
                        {
                            res = new ReferenceInfo();
                            containerTagFlaggedObjectsMap.Add(flaggedObjectOIDID, res);
                        }
                        // Every position is recorded so that the shared outcome can be fanned out
                        // later. For example, targets [B, B] under one ptmvOID tag produce one
                        // ReferenceInfo holding the indexes (x,y,0) and (x,y,1).
                        res.Indexes.Add(new ThreeDimensionIndex(x, y, z));

                        var currentContainerTag = containerTagsArray[y];
                        // The outcome is rewritten each time the pair is visited. For a ptOID tag,
                        // when the same pair appears in lists of different lengths, the last visit
                        // decides its result.
                        switch (currentContainerTag.Type)
                        {
                            // A single-OID (ptOID) container holds a single reference, so a request carrying
                            // more than one target for it is rejected as a whole. The rule is
                            // applied per target, and each one gets the same rejection.
                            case DS.ptOID.ConstVal:
                                if (objectOIDsToAdd2.Length != 1)
                                {
                                    res.Result = PropertyResult.InvalidArgument;
                                    continue;
                                }

                                res.Result = PropertyResult.NoError;
                                continue;
                            case DS.ptmvOID.ConstVal:
                                res.Result = PropertyResult.NoError;
                                continue;
                            // Container types other than ptOID and ptmvOID cannot take references,
                            // so every target is rejected.
                            default:
                                res.Result = PropertyResult.InvalidArgument;
                                continue;
                        }
                    }
                }

                // One SELECT is issued per resolved object and covers all of its requested tags.
                // An object listed twice yields two SELECTs, and these only re-mark the same
                // entries.
                selectReferencedObjectsValue.AppendFormat(
                    "SELECT OBJECTS_ID, TAGID, VALUE FROM RELATION_DATA WHERE OBJECTS_ID = {0} AND TAGID IN ({1});",
                    objectID, _TagsToString(containerTagsArray));
                selectReferencedObjectsValue.AppendLine();
            }

            // If no object resolved, nothing was appended and no query is sent.
            if (selectReferencedObjectsValue.Length != 0)
            {
                using (var command = new MySqlCommand(selectReferencedObjectsValue.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    using (var reader = command.ExecuteReader())
                    {
                        // The batch returns one result set per SELECT, so NextResult is needed to
                        // reach every statement after the first.
                        do
                        {
                            while (reader.Read())
                            {
                                var objectID = reader.GetInt32(0);
                                var containerTag = reader.GetInt32(1);
                                var relatedObjectIDID = reader.GetInt32(2);
                                Dictionary<int, Dictionary<int, ReferenceInfo>> containerTagFlaggedObjectsMap;
                                if (referencedObjectsMap.TryGetValue(objectID, out containerTagFlaggedObjectsMap))
                                {
                                    Dictionary<int, ReferenceInfo> flaggedObjectResultMap;
                                    if (containerTagFlaggedObjectsMap.TryGetValue(containerTag, out flaggedObjectResultMap))
                                    {
                                        ReferenceInfo flaggedObjectResult;
                                        // Only an exact (object, tag, target) match changes an
                                        // outcome, and rows for other targets in the same
                                        // container are ignored. AlreadyExist also overrides an
                                        // InvalidArgument set in the first pass.
                                        if (flaggedObjectResultMap.TryGetValue(relatedObjectIDID, out flaggedObjectResult))
                                        {
                                            flaggedObjectResult.Result = PropertyResult.AlreadyExist;
                                        }
                                    }
                                }
                            }
                        } while (reader.NextResult());
                    }
                }
            }

            // Records the (object, tag, target) triples already queued for INSERT, so a pair
            // reached through several positions is inserted only once.
            var cacheList = new Dictionary<int, Dictionary<int, HashSet<int>>>();

            // The same builder variable is reused to collect the INSERT batch.
            selectReferencedObjectsValue = new StringBuilder();
            // The second pass walks the same positions as the first, and any object or target
            // skipped here keeps the result written in the first pass.
            for (var x = 0; x < objectOIDs.Length; x++)
            {
                var objectID = referencesMap[objectOIDs[x]];
                Dictionary<int, Dictionary<int, ReferenceInfo>> intIndexcontainerTagsMap;
                if (objectID < 0)
                {
                    continue;
                }

                if (!referencedObjectsMap.TryGetValue(objectID, out intIndexcontainerTagsMap))
                {
                    continue;
                }

                var objectsToAddArray = objectOIDsToAdd[x];
                var containerTagsArray = containerPropertyTags[x];
                for (var y = 0; y < objectsToAddArray.Length; y++)
                {
                    var intIndexContainerTag = PropertyTag.ToInt32(containerTagsArray[y]);
                    var objectOIDsToAdd2 = objectsToAddArray[y];
                    Dictionary<int, ReferenceInfo> containerTagFlaggedObjectsMap;
                    if (!intIndexcontainerTagsMap.TryGetValue(intIndexContainerTag, out containerTagFlaggedObjectsMap))
                    {
                        continue;
                    }
                    for (var z = 0; z < objectOIDsToAdd2.Length; z++)
                    {
                        var flaggedObjectOIDID = referencesMap[objectOIDsToAdd2[z]];
                        ReferenceInfo flaggedObjectResult;
                        if (flaggedObjectOIDID < 0)
                        {
                            continue;
                        }

                        if (!containerTagFlaggedObjectsMap.TryGetValue(flaggedObjectOIDID, out flaggedObjectResult))
                        {
                            continue;
                        }
                        // Copies the final outcome to every position that named this pair,
                        // including positions under other x. This repeats each time the pair is
                        // met and writes the same values again.
                        foreach (var index in flaggedObjectResult.Indexes)
                        {
                            results[index.X].PropertyResultsArray[index.Y][index.Z] = flaggedObjectResult.Result;
                        }
                        // Only pairs still at NoError after the type check and the existence check
                        // are inserted, so AlreadyExist and InvalidArgument pairs write nothing.
                        if (flaggedObjectResult.Result != PropertyResult.NoError) continue;
                        Dictionary<int, HashSet<int>> cachedObject;
                        if (!cacheList.TryGetValue(objectID, out cachedObject))
                        {
                            cachedObject = new Dictionary<int, HashSet<int>>();
                            cacheList.Add(objectID, cachedObject);
                        }
                        HashSet<int> cachedFlaggedObjResult;
                        if (!cachedObject.TryGetValue(intIndexContainerTag, out cachedFlaggedObjResult))
                        {
                            cachedFlaggedObjResult = new HashSet<int>();
                            cachedObject.Add(intIndexContainerTag, cachedFlaggedObjResult);
                        }
                        if (!cachedFlaggedObjResult.Contains(flaggedObjectOIDID))
                        {
                            cachedFlaggedObjResult.Add(flaggedObjectOIDID);
                            selectReferencedObjectsValue.AppendFormat(
                                "INSERT INTO RELATION_DATA(OBJECTS_ID, TAGID, VALUE) VALUES({0}, {1}, {2});",
                                objectID, intIndexContainerTag, flaggedObjectOIDID);
                            selectReferencedObjectsValue.AppendLine();
                        }
                    }
                }
            }

            // All inserts go out in one command on the current transaction, and when nothing
            // qualifies no command runs.
            if (selectReferencedObjectsValue.Length != 0)
            {
                using (var command = new MySqlCommand(selectReferencedObjectsValue.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    command.ExecuteNonQuery();
                }
            }

            return results;
        }

        /// <summary>
        /// Removes each target objectOIDsToRemove[i][j][k] from the container tag
        /// containerPropertyTags[i][j] of object i, with one DELETE per pair sent in a single
        /// batch. A resolved target is reported NoError whether or not a matching row existed, and
        /// the container tag's type is not checked here.
        /// </summary>
        public ObjectModificationResult2[] RemoveObjectReferences(OID[] objectOIDs, TPropertyTag[][] containerPropertyTags, OID[][][] objectOIDsToRemove)
        {
            var results = new ObjectModificationResult2[objectOIDs.Length];
            var referencesMap = ResolveReferenceOIDs(objectOIDs, objectOIDsToRemove, results);
            var remBuilder = new StringBuilder();

            for (var i = 0; i < objectOIDs.Length; i++)
            {
                var objectOIDID = referencesMap[objectOIDs[i]];
                // An unresolved object gets NotExist, none of its target slots are written and no
                // DELETE is built for it.
                if (objectOIDID < 0)
                {
                    results[i].ObjectResult = ObjectResult.NotExist;
                    continue;
                }

                var currentContainerTags = containerPropertyTags[i];
                var currentFrom = objectOIDsToRemove[i];
                for (var j = 0; j < currentFrom.Length; j++)
                {
                    var intIndexContainerPropertyTag = PropertyTag.ToInt32(currentContainerTags[j]);
                    var tempFrom = currentFrom[j];
                    for (var k = 0; k < tempFrom.Length; k++)
                    {
                        var tempFromValue = referencesMap[tempFrom[k]];
                        if (tempFromValue < 0)
                        {
                            // A missing target gets ObjectNotExist and produces no DELETE, while
                            // the object's other targets are still processed.
                            results[i].PropertyResultsArray[j][k] = PropertyResult.ObjectNotExist;
                            continue;
                        }

                        results[i].PropertyResultsArray[j][k] = PropertyResult.NoError;

                        remBuilder.AppendFormat("DELETE FROM RELATION_DATA WHERE OBJECTS_ID = {0} AND TAGID = {1} AND VALUE = {2};",
                            objectOIDID, intIndexContainerPropertyTag, tempFromValue);
                        remBuilder.AppendLine();
                    }
                }
            }
            // Nothing resolved means nothing to delete, so no command is sent.
            if (remBuilder.Length != 0)
            {
                using (var command = new MySqlCommand(remBuilder.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    command.ExecuteNonQuery();
                }
            }

            return results;
        }

        /// <summary>
        /// Applies one tag list and one target list to every object by expanding them into the
        /// jagged form. Each row references the same containerPropertyTags and objectOIDsToRemove
        /// arrays, which the main overload only reads. For example, two objects with tags [T] and
        /// targets [[B]] expand to tags [[T],[T]] and targets [[[B]],[[B]]].
        /// </summary>
        public ObjectModificationResult2[] RemoveObjectReferences(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, OID[][] objectOIDsToRemove)
        {
            var objectOIDsToRemoveArrayArray = new OID[objectOIDs.Length][][];
            var containerPropertyTagsArrayArray = new TPropertyTag[objectOIDs.Length][];
            for (var i = 0; i < containerPropertyTagsArrayArray.Length; i++)
            {
                objectOIDsToRemoveArrayArray[i] = objectOIDsToRemove;
                containerPropertyTagsArrayArray[i] = containerPropertyTags;
            }
            return RemoveObjectReferences(objectOIDs, containerPropertyTagsArrayArray, objectOIDsToRemoveArrayArray);
        }

        /// <summary>
        /// For each row i, moves the targets objectsToMoveArray[i] out of sourceContainerTags[i] on
        /// sourceParentObjects[i] and into destinationContainerTags[i] on
        /// destinationParentObjects[i]. All row arrays are indexed by i in step, so they must be at
        /// least as long as sourceParentObjects.
        /// </summary>
        public ObjectModificationResult[] MoveObjectReferences(OID[] sourceParentObjects, TPropertyTag[] sourceContainerTags, OID[] destinationParentObjects, TPropertyTag[] destinationContainerTags, OID[][] objectsToMoveArray)
        {
            var results = new ObjectModificationResult[sourceParentObjects.Length];
            // The target lists plus the source and destination lists, packed as two extra trailing
            // rows, are resolved in a single ResolveOIDs call. Afterwards indexConvertor maps any
            // of these OIDs to its row ID, negative when missing.
            var oids = new OID[objectsToMoveArray.Length + 2][];
            for (var i = 0; i < objectsToMoveArray.Length; i++)
            {
                oids[i] = objectsToMoveArray[i];
            }

            oids[oids.Length - 2] = sourceParentObjects;
            oids[oids.Length - 1] = destinationParentObjects;
            var indexConvertor = ResolveOIDs(oids);
            var remBuilder = new StringBuilder();
            // Maps destination OID to destination tag to target OIDs, where the values are unused
            // nulls. Rows that share a destination and tag merge here, so each destination
            // container is added as one group.
            var objsToAdd = new Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>>(Converters.OID.EqualityComparer.Instance);
            for (var i = 0; i < sourceParentObjects.Length; i++)
            {
                results[i] = new ObjectModificationResult()
                {
                    ObjectResult = ObjectResult.NoError
                };
                var sourceParentObjectID = indexConvertor[sourceParentObjects[i]];
                var destinationParentObjectID = indexConvertor[destinationParentObjects[i]];
                // If either the source or the destination is missing, the whole row gets NotExist
                // and is skipped, and its PropertyResults is not assigned.
                if (sourceParentObjectID < 0 || destinationParentObjectID < 0)
                {
                    results[i].ObjectResult = ObjectResult.NotExist;
                    continue;
                }

                var sourceContainerTag = PropertyTag.ToInt32(sourceContainerTags[i]);
                var objectsToMove = objectsToMoveArray[i];
                var validToMove = new Dictionary<int, object>();
                // A resolved target keeps the array's default entry, and only missing targets are
                // given ObjectNotExist.
                results[i].PropertyResults = new PropertyResult[objectsToMove.Length];
                for (var k = 0; k < objectsToMove.Length; k++)
                {
                    var tempIntObjectsToMove = indexConvertor[objectsToMove[k]];
                    if (tempIntObjectsToMove < 0)
                    {
                        results[i].PropertyResults[k] = PropertyResult.ObjectNotExist;
                        continue;
                    }
                    // validToMove removes repeats by row ID within this row only, and a repeat is
                    // skipped without its result slot being touched.
                    if (validToMove.ContainsKey(tempIntObjectsToMove))
                    {
                        continue;
                    }

                    validToMove[tempIntObjectsToMove] = null;

                    Dictionary<TPropertyTag, Dictionary<OID, object>> aden;
                    if (!objsToAdd.TryGetValue(destinationParentObjects[i], out aden))
                    {
                        aden = new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance);
                        objsToAdd.Add(destinationParentObjects[i], aden);
                    }
                    Dictionary<OID, object> auden;
                    if (!aden.TryGetValue(destinationContainerTags[i], out auden))
                    {
                        auden = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                        aden.Add(destinationContainerTags[i], auden);
                    }
                    auden[objectsToMove[k]] = null;
                }

                // A row with no resolvable targets produces no DELETE.
                if (validToMove.Count == 0)
                {
                    continue;
                }

                // The target IDs form the IN list. For example, source 5, tag 7 and targets 11 and
                // 12 give one DELETE for OBJECTS_ID 5 and TAGID 7 whose VALUE list holds 11 and
                // 12.
                var builder = _IntsToString(validToMove.GetKeyArray());

                remBuilder.AppendFormat(
                    "DELETE FROM RELATION_DATA WHERE OBJECTS_ID = {0} AND TAGID = {1} AND VALUE IN ({2});",
                    sourceParentObjectID, sourceContainerTag, builder);
                remBuilder.AppendLine();
            }

            var moveOIDs = new List<OID>();
            var moveContainerTags = new List<TPropertyTag[]>();
            var moveBuilder = new List<OID[][]>();
            // Flattens the destination map into the parallel arrays that AddObjectReferences
            // expects: one entry per destination, each with its tags and, per tag, its targets.
            foreach (var move1 in objsToAdd)
            {
                moveOIDs.Add(move1.Key);
                var newContainerTags = new List<TPropertyTag>();
                var newBuilder = new List<OID[]>();
                foreach (var move2 in move1.Value)
                {
                    newContainerTags.Add(move2.Key);
                    newBuilder.Add(move2.Value.GetKeyArray());
                }
                moveContainerTags.Add(newContainerTags.ToArray());
                moveBuilder.Add(newBuilder.ToArray());
            }

            if (moveOIDs.Count != 0)
            {
                // AddObjectReferences resolves the OIDs again, checks them against the destination
                // tag's type and skips pairs already stored. Its per-target outcomes are not
                // copied into results.
                AddObjectReferences(moveOIDs.ToArray(), moveContainerTags.ToArray(), moveBuilder.ToArray());
            }

            // The deletes run after the inserts, on the same transaction.
            if (remBuilder.Length != 0)
            {
                using (var cmd = new MySqlCommand(remBuilder.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(cmd);
                    cmd.ExecuteNonQuery();
                }
            }

            return results;
        }

        private MySqlDataReader _PrepareReaderForCollectObjects(int[] objectOIDIDs, TPropertyTag[] containerTags, bool collectParent,
            bool inculdeTags, MySqlCommand command)
        {
            if (containerTags == null)
            {
                command.CommandText = collectParent
                    ? string.Format(GetParentObjectsQueryTemplate, GetParentObjectsHeader)
                    : string.Format(GetChildObjectsQueryTemplate, GetChildObjectsHeader);
            }
            else
            {
                if (inculdeTags)
                {
                    command.CommandText = collectParent
                        ? string.Format(GetParentObjectsByIncludeTagsQueryTemplate, GetParentObjectsHeader)
                        : string.Format(GetChildObjectsByIncludeTagsQueryTemplate, GetChildObjectsHeader);
                }
                else
                {
                    command.CommandText = collectParent
                        ? string.Format(GetParentObjectsByExcludeTagsQueryTemplate, GetParentObjectsHeader)
                        : string.Format(GetChildObjectsByExcludeTagsQueryTemplate, GetChildObjectsHeader);
                }
                AddTagsParameter(command, "@strTags", containerTags);
            }
            // This replacement runs after the template choice, so it applies to every variant.
            command.CommandText = command.CommandText.Replace("@strOIDs", _IntsToString(objectOIDIDs));
            return command.ExecuteReader();
        }

        /// <summary>
        /// Returns one count per input position. Each resolved object gets its own statement: the
        /// template, which already holds the count header, is formatted again with the position i,
        /// and the reader's first column is taken as that position, so every count lands back in
        /// its own slot. Unresolved objects, and rows whose count column is null, leave 0.
        /// </summary>
        private int[] _InternalCollectObjectsCount(OID[] objectOIDs, TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {
            string query;
            if (containerTags == null)
            {
                query = collectParent
                    ? string.Format(GetParentObjectsQueryTemplate, GetParentObjectsCountHeader)
                    : string.Format(GetChildObjectsQueryTemplate, GetChildObjectsCountHeader);
            }
            else if (inculdeTags)
            {
                query = collectParent
                    ? string.Format(GetParentObjectsByIncludeTagsQueryTemplate, GetParentObjectsCountHeader)
                    : string.Format(GetChildObjectsByIncludeTagsQueryTemplate, GetChildObjectsCountHeader);
            }
            else
            {
                query = collectParent
                    ? string.Format(GetParentObjectsByExcludeTagsQueryTemplate, GetParentObjectsCountHeader)
                    : string.Format(GetChildObjectsByExcludeTagsQueryTemplate, GetChildObjectsCountHeader);
            }
            // Here the tags are spliced into each statement as text, whereas
            // _PrepareReaderForCollectObjects binds them as a parameter.
            var tags = _TagsToString(containerTags);
            var objectsIds = GetOIDIDs(objectOIDs);
            var itemBuilder = new StringBuilder();
            for (var i = 0; i < objectsIds.Length; i++)
            {
                if (objectsIds[i] < 0)
                {
                    continue;
                }
                var itemQuery = string.Format(query, i);
                itemQuery = itemQuery.Replace("@strTags", tags);
                itemQuery = itemQuery.Replace("@strOIDs", objectsIds[i].ToString());
                itemQuery += ";";
                itemBuilder.AppendLine(itemQuery);
            }
            var results = new int[objectOIDs.Length];
            // When no object resolved, all zeros are returned without a query.
            if (itemBuilder.Length == 0)
            {
                return results;
            }
            using (var command = new MySqlCommand(itemBuilder.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (var reader = command.ExecuteReader())
                {
                    // There is one result set per statement, and NextResult walks through all of
                    // them.
                    do
                    {
                        while (reader.Read())
                        {
                            var index = reader.GetInt32(0);
                            if (!reader.IsDBNull(1))
                            {
                                results[index] = reader.GetInt32(1);
                            }
                        }
                    } while (reader.NextResult());
                }
            }
            return results;
        }

        /// <summary>
        /// Reads references for the given objects into a map of object to tag to a set of related
        /// OIDs, using Dictionary keys with null values as the set so repeated rows collapse.
        /// Objects with no rows are absent from the result.
        /// </summary>
        private Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>> _InternalCollectObjectSet(OID[] objectOIDs,
            TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {
            var objectOIDIDs = GetOIDIDs(objectOIDs);
            // Maps row IDs back to the caller's OIDs, because the reader returns IDs in column 0.
            // An OID listed twice resolves to a single key.
            var idMap = new Dictionary<int, OID>();
            for (var i = 0; i < objectOIDs.Length; i++)
            {
                idMap[objectOIDIDs[i]] = objectOIDs[i];
            }
            var results = new Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>>(Converters.OID.EqualityComparer.Instance);
            using (var command = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (var reader = _PrepareReaderForCollectObjects(objectOIDIDs, containerTags, collectParent, inculdeTags, command))
                {
                    while (reader.Read())
                    {
                        var objectID = reader.GetInt32(0);
                        var objectOID = idMap[objectID];
                        var containerTag = PropertyTag.FromInt32(reader.GetInt32(1));
                        Dictionary<TPropertyTag, Dictionary<OID, object>> resultMap;
                        if (!results.TryGetValue(objectOID, out resultMap))
                        {
                            results[objectOID] =
                                resultMap = new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance);
                        }

                        Dictionary<OID, object> resultSet;
                        if (!resultMap.TryGetValue(containerTag, out resultSet))
                        {
                            resultMap[containerTag] =
                                resultSet = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                        }

                        OID realOID;
                        // A null related value becomes OID.Unspecified instead of being parsed.
                        if (reader.IsDBNull(2))
                        {
                            realOID = Converters.OID.Unspecified;
                        }
                        else
                        {
                            realOID =
                                Converters.OID.FromString(reader.GetString(2));
                        }
                        resultSet[realOID] = null;
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Performs the same read as _InternalCollectObjectSet, but each tag keeps a List, so
        /// duplicate rows are kept and their order follows the reader.
        /// </summary>
        private Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> _InternalCollectObjects(OID[] objectOIDs,
            TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {
            var objectOIDIDs = GetOIDIDs(objectOIDs);
            var idMap = new Dictionary<int, OID>();
            for (var i = 0; i < objectOIDs.Length; i++)
            {
                idMap[objectOIDIDs[i]] = objectOIDs[i];
            }
            var results = new Dictionary<OID, Dictionary<TPropertyTag, List<OID>>>(Converters.OID.EqualityComparer.Instance);
            using (var command = new MySqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (var reader = _PrepareReaderForCollectObjects(objectOIDIDs, containerTags, collectParent, inculdeTags, command))
                {
                    while (reader.Read())
                    {
                        var objectID = reader.GetInt32(0);
                        var objectOID = idMap[objectID];
                        var containerTag = PropertyTag.FromInt32(reader.GetInt32(1));
                        Dictionary<TPropertyTag, List<OID>> resultMap;
                        if (!results.TryGetValue(objectOID, out resultMap))
                        {
                            results[objectOID] =
                                resultMap = new Dictionary<TPropertyTag, List<OID>>(PropertyTag.EqualityComparer.Instance);
                        }

                        List<OID> resultSet;
                        if (!resultMap.TryGetValue(containerTag, out resultSet))
                        {
                            resultMap[containerTag] =
                                resultSet = new List<OID>();
                        }

                        OID realOID;
                        if (reader.IsDBNull(2))
                        {
                            realOID = Converters.OID.Unspecified;
                        }
                        else
                        {
                            realOID =
                                Converters.OID.FromString(reader.GetString(2));
                        }
                        resultSet.Add(realOID);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Passes collectParent as true, so the parent templates are used and the related OIDs are
        /// deduplicated per tag.
        /// </summary>
        public Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>> GetParentObjectsSet(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectSet(objectOIDs, containerPropertyTags, true, inculdeTags);
        }

        /// <summary>
        /// Uses the parent templates and keeps related OIDs as lists in which duplicates remain.
        /// </summary>
        public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetParentObjects(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjects(objectOIDs, containerPropertyTags, true, inculdeTags);
        }

        /// <summary>
        /// Uses the child templates with collectParent set to false, with results keyed by the
        /// given parent OIDs.
        /// </summary>
        public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjects(parentObjectOIDs, containerPropertyTags, false, inculdeTags);
        }

        public Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>> GetChildObjectsSet(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectSet(objectOIDs, containerPropertyTags, false, inculdeTags);
        }

        /// <summary>
        /// Counts through the child templates, and an object that does not resolve gets 0.
        /// </summary>
        public int[] GetChildObjectsCount(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectsCount(objectOIDs, containerPropertyTags, false, inculdeTags);
        }

        /// <summary>
        /// Counts through the parent templates, with the same rule of 0 for unresolved objects.
        /// </summary>
        public int[] GetParentObjectsCount(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectsCount(objectOIDs, containerPropertyTags, true, inculdeTags);
        }
    }
}
