/*
 * Reads and updates object relations and binary properties in SQL Server through the connection's
 * `_DatabaseConnection` and `_DatabaseTransaction`, and exposes transaction helpers. Each lookup
 * first turns OIDs into integer `OBJECTS.ID` values through `GetOIDIDs`/`ResolveOIDs`, which query
 * `OBJECTS` in batches of 500 and return -2 for unresolved entries and 0 for the default user OID.
 * The relation methods pass a `collectParent` flag into shared helpers that build text SQL, run
 * it, and group the rows by object and tag. Binary access either returns an already fetched value,
 * opens a FILESTREAM row in `STREAM_DATA`, or calls the `UpdateBinaryProperties` procedure and
 * wraps its row in a `BinaryStream`.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using L = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal partial class Connection : IConnection, IDisposable, IDataAccess, Transactions.IControl, IFullDataIndexProvider, IFullDataIndexProvider2, IFullDataIndex
    {
        /// <summary>
        /// Builds one count statement per resolved OID and runs them all as one batch. It returns
        /// an array aligned with `objectOIDs` in which unresolved OIDs and rows with a NULL count
        /// stay 0. `counts[id]` depends on column 0 of each result set holding the position `i`
        /// written into that statement by `string.Format(queryTemplate, i)`.
        /// </summary>
        private int[] _InternalCollectObjectsCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {
            string queryTemplate = string.Empty;
            // A null `containerTags` selects the tag-free template. Otherwise `inculdeTags`
            // chooses between the include and exclude templates, and `collectParent` chooses
            // parent or child in every case.
            if (containerTags == null)
                queryTemplate = collectParent ?
                    string.Format(GetParentObjectsQueryTemplate, GetParentObjectsCountHeader) :
                    string.Format(GetChildObjectsQueryTemplate, GetChildObjectsCountHeader);
            else
                if (inculdeTags)
                    queryTemplate = collectParent ?
                        string.Format(GetParentObjectsByIncludeTagsQueryTemplate, GetParentObjectsCountHeader) :
                        string.Format(GetChildObjectsByIncludeTagsQueryTemplate, GetChildObjectsCountHeader);
                else
                    queryTemplate = collectParent ?
                        string.Format(GetParentObjectsByExcludeTagsQueryTemplate, GetParentObjectsCountHeader) :
                        string.Format(GetChildObjectsByExcludeTagsQueryTemplate, GetChildObjectsCountHeader);


            // Tags and the object ID go in by plain text replacement of `@strTags` and `@strOIDs`,
            // not as SQL parameters, so each statement carries one literal ID.
            string tagsString = _TagsToString(containerTags);
            int[] oids = GetOIDIDs(objectOIDs);
            StringBuilder command = new StringBuilder();
            for (int i = 0; i < oids.Length; i++)
            {
                // Negative IDs (-2 from `GetOIDIDs` for unknown or empty OIDs) get no statement.
                // For example, IDs [17, -2, 42] produce statements for positions 0 and 2 only, and
                // `counts[1]` stays 0.
                if (oids[i] >= 0)
                {
                    string cmd = string.Format(queryTemplate, i);
                    cmd = cmd.Replace("@strTags", tagsString);
                    cmd = cmd.Replace("@strOIDs", oids[i].ToString());
                    cmd += ";";
                    command.AppendLine(cmd);
                }
            }
            int[] counts = new int[objectOIDs.Length];
            // When no OID resolved, the all-zero array is returned without running an empty
            // command.
            if (command.Length == 0)
                return counts;
            using (SqlCommand sqlCommand = new SqlCommand(command.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(sqlCommand);
                // Every appended statement yields its own result set, so the do/while over
                // `NextResult` visits them one after another.
                using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    do
                    {
                        while (reader.Read())
                        {
                            int id = reader.GetInt32(0);
                            if (!reader.IsDBNull(1))
                                counts[id] = reader.GetInt32(1);
                        }
                    } while (reader.NextResult());
            }
            return counts;
        }

        /// <summary>
        /// Groups relation rows as object → tag → set of related OIDs. The inner dictionary's keys
        /// act as a set, so duplicate rows collapse. Unlike `_InternalCollectObjects`, all IDs go
        /// to the reader in a single call without 500-item batching.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> _InternalCollectObjectSet(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {

            int[] oids = GetOIDIDs(objectOIDs);
            // Maps each database ID back to its OID for the rows read below. Duplicate IDs
            // overwrite, so the last OID with that ID wins, and unresolved OIDs all share the key
            // -2. A row whose column 0 is not in this map throws `KeyNotFoundException`.
            Dictionary<int, DS.OID> dict = new Dictionary<int, DS.OID>();
            for (int i = 0; i < objectOIDs.Length; i++)
                dict[oids[i]] = objectOIDs[i];
            Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> collectedObjects =
                new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>>(OID.EqualityComparer.Instance);
            using (SqlDataReader reader = _PrepareReaderForCollectObjects(oids, containerTags, collectParent, inculdeTags))
                while (reader.Read())
                {
                    Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> tags;
                    DS.OID oid = dict[reader.GetInt32(0)];
                    DS.TPropertyTag tag = PropertyTag.FromInt32(reader.GetInt32(1));
                    if (!collectedObjects.TryGetValue(oid, out tags))
                        collectedObjects[oid] = tags = new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance);
                    Dictionary<DS.OID, object> children;
                    if (!tags.TryGetValue(tag, out children))
                        tags[tag] = children = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                    DS.OID childobject;
                    // A NULL related value becomes `OID.Unspecified`, so the tag still appears
                    // with a placeholder entry.
                    if (reader.IsDBNull(2))
                        childobject = OID.Unspecified;
                    else
                        childobject = OID.FromString(reader.GetString(2));
                    // The value is never read. Only the key matters, which removes repeated
                    // related OIDs.
                    children[childobject] = null;
                }
            return collectedObjects;
        }

        /// <summary>
        /// Splits `objectOIDs` into batches of at most 500 and merges the per-batch results. For
        /// example, 1200 OIDs run as 500, 500 and 200. An empty input skips the loop and returns an
        /// empty dictionary. If the same OID appears in two batches, the later batch's entry
        /// replaces the earlier one.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> _InternalCollectObjects(
            DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {
            //делим задачу для избежания выхода за лимит 1024 для параметров @strOIDs
            int batchSize = Math.Min(objectOIDs.Length, 500);
            DS.OID[] tempOIDs = new DS.OID[batchSize];
            Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> collectedObjects =
                new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>>(OID.EqualityComparer.Instance);
            for (int oidIndex = 0; oidIndex < objectOIDs.Length; )
            {
                // `batchSize` only shrinks on the final batch. `tempOIDs` is reallocated when the
                // size changes so that `Array.Copy` fills it completely and no OIDs from the
                // previous batch remain.
                batchSize = Math.Min(objectOIDs.Length - oidIndex, batchSize);
                if (tempOIDs.Length != batchSize)
                    tempOIDs = new DS.OID[batchSize];
                Array.Copy(objectOIDs, oidIndex, tempOIDs, 0, batchSize);
                foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> item in _DoInternalCollectObjects(tempOIDs, containerTags, collectParent, inculdeTags))
                {
                    collectedObjects[item.Key] = item.Value;
                }
                oidIndex += batchSize;
            }
            return collectedObjects;
        }

        /// <summary>
        /// Same grouping as `_InternalCollectObjectSet`, except that related OIDs are kept in a
        /// list in reader order, including duplicates.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> _DoInternalCollectObjects(
            DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
        {

            int[] oids = GetOIDIDs(objectOIDs);
            Dictionary<int, DS.OID> dict = new Dictionary<int, DS.OID>();
            for (int i = 0; i < objectOIDs.Length; i++)
                dict[oids[i]] = objectOIDs[i];
            Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> collectedObjects =
                new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>>(OID.EqualityComparer.Instance);
            using (SqlDataReader reader = _PrepareReaderForCollectObjects(oids, containerTags, collectParent, inculdeTags))
                while (reader.Read())
                {
                    Dictionary<DS.TPropertyTag, List<DS.OID>> tags;
                    DS.OID oid = dict[reader.GetInt32(0)];
                    DS.TPropertyTag tag = PropertyTag.FromInt32(reader.GetInt32(1));
                    if (!collectedObjects.TryGetValue(oid, out tags))
                        collectedObjects[oid] = tags = new Dictionary<DS.TPropertyTag, List<DS.OID>>(PropertyTag.EqualityComparer.Instance);
                    List<DS.OID> children;
                    if (!tags.TryGetValue(tag, out children))
                        tags[tag] = children = new List<DS.OID>();
                    DS.OID childobject;
                    if (reader.IsDBNull(2))
                        childobject = OID.Unspecified;
                    else
                        childobject = OID.FromString(reader.GetString(2));
                    children.Add(childobject);
                }
            return collectedObjects;
        }

        #region IDataAccess Members

        /// <summary>
        /// The set variants return related OIDs as dictionary keys and send every ID at once. The
        /// list variants go through the batched `_InternalCollectObjects`.
        /// </summary>
        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> GetParentObjectsSet(
            DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectSet(objectOIDs, containerPropertyTags, true, inculdeTags);
        }

        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetParentObjects(
            DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjects(objectOIDs, containerPropertyTags, true, inculdeTags);
        }

        /// <summary>
        /// The same helper as `GetParentObjects`, with `collectParent` false, so the query
        /// templates look in the child direction.
        /// </summary>
        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetChildObjects(
            DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjects(parentObjectOIDs, containerPropertyTags, false, inculdeTags);
        }

        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> GetChildObjectsSet(
            DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectSet(objectOIDs, containerPropertyTags, false, inculdeTags);
        }

        /// <summary>
        /// Both count methods return one count per input OID, in input order, with 0 for unresolved
        /// OIDs.
        /// </summary>
        public int[] GetChildObjectsCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectsCount(objectOIDs, containerPropertyTags, false, inculdeTags);
        }

        public int[] GetParentObjectsCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags)
        {
            return _InternalCollectObjectsCount(objectOIDs, containerPropertyTags, true, inculdeTags);
        }

        /// <summary>
        /// For each object, finds the objects it points to through one of `containerTags` that also
        /// point back to it, and returns the tags of those back references. The result is aligned
        /// with `objectOIDs`. An entry stays null, not an empty array, when no row matches.
        /// </summary>
        public DS.TPropertyTag[][] GetObjectContainers(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags)
        {
            // An empty array is rejected the same way as null, with `ArgumentNullException`.
            if (objectOIDs == null || objectOIDs.Length == 0)
                throw new ArgumentNullException("objectOIDs");
            if (containerTags == null || containerTags.Length == 0)
                throw new ArgumentNullException("containerTags.Length");
            Dictionary<int, List<DS.TPropertyTag>> gettedTags = new Dictionary<int, List<DS.TPropertyTag>>();
            const string commandTemplate = @"
SELECT	
    {1}, TCHILDREN.TAGID
FROM	
    RELATION_DATA TPARENTS WITH(NOLOCK),
    RELATION_DATA TCHILDREN  WITH(NOLOCK)
WHERE	
    TPARENTS.OBJECTS_ID = {0}
AND
    TPARENTS.TAGID IN (@strTags)
AND
    TPARENTS.VALUE = TCHILDREN.OBJECTS_ID
AND
    TCHILDREN.VALUE = {0};";
            // Unresolved OIDs map to -2 and still get a statement, unlike in the count query.
            // Duplicate OIDs share one ID and each position gets its own statement.
            Dictionary<DS.OID, int> oids = ResolveOIDs(objectOIDs);
            string tagsString = _TagsToString(containerTags);
            StringBuilder commands = new StringBuilder();
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // `{0}` receives the database ID and `{1}` the position `i`, which becomes column
                // 0 and is the key into `gettedTags`.
                string command = string.Format(commandTemplate, oids[objectOIDs[i]], i);
                command = command.Replace("@strTags", tagsString);
                commands.Append(command);
                commands.AppendLine();
            }
            using (SqlCommand cmd = new SqlCommand(commands.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(cmd);
                using (SqlDataReader reader = cmd.ExecuteReader())
                    do
                    {
                        while (reader.Read())
                        {
                            int index = reader.GetInt32(0);
                            List<DS.TPropertyTag> tags;
                            if (!gettedTags.TryGetValue(index, out tags))
                                gettedTags[index] = tags = new List<DS.TPropertyTag>();
                            tags.Add(PropertyTag.FromInt32(reader.GetInt32(1)));
                        }
                    } while (reader.NextResult());
            }
            DS.TPropertyTag[][] results = new DS.TPropertyTag[objectOIDs.Length][];
            for (int i = 0; i < results.Length; i++)
            {
                List<DS.TPropertyTag> tags;
                if (gettedTags.TryGetValue(i, out tags))
                    results[i] = tags.ToArray();
            }
            return results;
        }

        /// <summary>
        /// Returns the stored byte length of a binary property for an object and user OID. Tags
        /// whose type, with flags removed, is not binary are rejected. An empty or unspecified user
        /// OID uses user ID 0. Otherwise its ID is looked up first, and the blob table name comes
        /// from `_Provider.GetBlobTableName`.
        /// </summary>
        public long GetBinaryProperyLength(DS.OID objectOID, UserPropertyTag userPropertyTag)
        {
            if(PropertyTag.TypeRemoveFlags(userPropertyTag.Tag.Type) != DS.ptBinary.ConstVal)
                throw new ArgumentException("userPropertyTag");
            int useroidid = 0;
            if(!DS.OIDExtensions.IsEmptyOrUnspecified(userPropertyTag.UserOID))
            {
                using(SqlCommand cmd2 = new SqlCommand(string.Format("SELECT ID FROM OBJECTS WITH(NOLOCK) WHERE OID = '{0}'",OID.ToString(userPropertyTag.UserOID).Replace("'", "''")), _DatabaseConnection, _DatabaseTransaction))
                    try
                    {
                        // When no `OBJECTS` row matches, `ExecuteScalar` returns null and the
                        // `(int)` cast throws. The catch turns that and any other failure into
                        // `ArgumentException`.
                        useroidid = (int)cmd2.ExecuteScalar();
                    }
                    catch
                    {
                        throw new ArgumentException("userPropertyTag");
                    }
            }
            using (SqlCommand cmd = new SqlCommand(
                string.Format("SELECT DATALENGTH(VALUE) FROM {3} TDATA WITH(NOLOCK), OBJECTS TOBJECTS WITH(NOLOCK) WHERE TOBJECTS.OID = '{0}' AND TDATA.OBJECTS_ID = TOBJECTS.ID AND TDATA.TAGID = {1} AND TDATA.OBJECTS_USER_ID = {2} ",
                OID.ToString(objectOID).Replace("'", "''"),PropertyTag.ToString(userPropertyTag.Tag),useroidid,_Provider.GetBlobTableName(userPropertyTag.Tag)), _DatabaseConnection, _DatabaseTransaction))
                try
                {
                    object o = cmd.ExecuteScalar();
                    // SQL Server's `DATALENGTH` returns int for most types and bigint for
                    // max-length types, so both boxed forms are accepted.
                    if (o is int)
                        return (int)o;
                    if (o is long)
                        return (long)o;

                }
                catch
                {
                    
                }
            // Reached when there is no row, the value is NULL, the scalar has another type, or the
            // query threw, since the catch above swallows the exception.
            throw new DS.PropertyNotExist();
        }

        /// <summary>
        /// Open the stream over binary property.
        /// </summary>
        /// <param name="objectOID">Jalmezo Object OID</param>
        /// <param name="userPropertyTag">Property user tag.</param>
        /// <param name="stream">Provide <code>null</code> if reading only, or stream to write content.</param>
        /// <param name="fetchKind">StreamFetchKind.</param>
        public void UpdateBinaryStream(
            DS.OID objectOID, 
            UserPropertyTag userPropertyTag, 
            ref Stream stream, 
            StreamFetchKind fetchKind,
            BinaryStreamAccessMode binaryStreamAccessMode)
        {
            #region Sanity/Speed condition checks 

            if (UserPropertyTag.IsMultivalue(userPropertyTag)) // don't support any operations with Multiproperties, because object not fetched
                throw new ArgumentException(Resource.OperationNotSupportMultiProperties);

            // Only `CreateAndReadWrite` lets the lower layers create a missing property row. Every
            // other mode requires the property to exist.
            bool createPropertyIfNotSet = binaryStreamAccessMode == BinaryStreamAccessMode.CreateAndReadWrite;

            // In Read mode the value is fetched as an ordinary property. When it is binary, it is
            // returned before `fetchKind` is checked, so this path does not reject `Detached`. A
            // `NotFound` error throws `PropertyNotExist`. Any other result falls through to the
            // stream path below.
            if (binaryStreamAccessMode == BinaryStreamAccessMode.Read) //speed workaround
            {
                // fetch the object's property has found no instant way to optimize.
                // only support StreamFetchKind.AtOnce since no necessary it's now.
                var names = GetObjectProperties(
                        new DS.OID[]{objectOID}, 
                        new[] {userPropertyTag});
                if (names[0] != null && names[0][0].Value.Discriminator == DS.ptBinary.ConstVal)
                {
                    if (stream == null)
                    {
                        stream = new MemoryStream(names[0][0].Value.GetbinVal());
                        return;
                    }
                    // Writes at the caller stream's current position. The stream is neither
                    // rewound nor truncated.
                    stream.Write(names[0][0].Value.GetbinVal(), 0, names[0][0].Value.GetbinVal().Length);
                    return;
                }
                if (names[0] != null && names[0][0].Value.Discriminator == DS.ptError.ConstVal && names[0][0].Value.GetlErr() == PropertyErrors.NotFound)
                    throw new DS.PropertyNotExist();
            }
            
            #endregion

            // `Detached` is rejected for every request that reaches the stream path.
            if(fetchKind == StreamFetchKind.Detached)
                throw new NotSupportedException(Resource.NotSupportedSelection);

            // FILESTREAM storage is used only when the provider enables it and the tag belongs to
            // its large-binary tag set. All other binary properties use the
            // `UpdateBinaryProperties` procedure.
            if (_Provider.BinaryDataUseFileStream && _Provider.IsInLargeBinaryPropertyTagSet(userPropertyTag.Tag))
                _UpdateBinaryStreamFromSTREAM_DATA(objectOID, userPropertyTag, ref stream, fetchKind, createPropertyIfNotSet);
            else
                _UpdateBinaryStreamFromBLOB_DATA(objectOID, userPropertyTag, ref stream, fetchKind, createPropertyIfNotSet);
        }

        /// <summary>
        /// Loops at most twice. It reads the FILESTREAM path and transaction context of the
        /// property row. If the row is missing and creation is allowed, it inserts a key-only row
        /// and tries once more. A second miss throws `InvalidOperationException`.
        /// </summary>
        private void _UpdateBinaryStreamFromSTREAM_DATA(DS.OID objectOID, UserPropertyTag userPropertyTag, ref Stream stream, StreamFetchKind fetchKind, bool createPropertyIfNotSet)
        {
            // The object must resolve to a non-negative ID. The user OID's resolved value (0 for
            // the default user OID, -2 when unresolved) goes into the query unchecked.
            var oids = ResolveOIDs(new[] { objectOID, userPropertyTag.UserOID });
            if (oids[objectOID] < 0)
                throw new ObjectNotExists();

            bool triedInsert = false;
            while(true)
            {

            const string gettStreamCommandTemplate = @"
					SELECT 
						value.PathName(), GET_FILESTREAM_TRANSACTION_CONTEXT() 
					FROM 
						STREAM_DATA WITH(NOLOCK) 
					WHERE 
						OBJECTS_ID = {0} 
					AND 
						OBJECTS_USER_ID = {1} 
					AND 
						TAGID = {2}
				";

                string gettingStreamCommand = string.Format(
                    gettStreamCommandTemplate,
                    oids[objectOID],
                    oids[userPropertyTag.UserOID],
                    Converters.PropertyTag.ToInt32(userPropertyTag.Tag));

                bool success = false;

                using (var command = new SqlCommand(gettingStreamCommand, _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var pathName = reader.GetSqlString(0);
                            // `GET_FILESTREAM_TRANSACTION_CONTEXT()` returns NULL outside a
                            // transaction, and reading `.Value` of a null `SqlBinary` throws, so
                            // this path needs `_DatabaseTransaction` to be active.
                            var txContext = reader.GetSqlBinary(1);

                            var stream2 = new SqlFileStream(pathName.Value, txContext.Value, FileAccess.ReadWrite);
                            // With no caller stream, the opened `SqlFileStream` itself is handed
                            // back, and the caller owns it and has to close it.
                            if (stream == null)
                                stream = stream2;
                            else
                            {
                                // Here the stored file content is copied into the caller's stream,
                                // which is then sized to the stored length. This is the reverse of
                                // the AtOnce copy in the BLOB path.
                                Converters.StreamCopy.Perform(stream2, stream, 128 * 1024);
                                stream.SetLength(stream2.Length);
                            }
                            success = true;
                        }
                        reader.Close();
                    }
                }
                if (success)
                    return;
                if(!createPropertyIfNotSet)
                    throw new DS.PropertyNotExist();
                // `triedInsert` limits creation to one attempt, so a row that never becomes
                // readable cannot loop forever.
                if(triedInsert)
                    throw new InvalidOperationException("Faield to insert STREAM_DATA row.");
                // Inserts only the key columns and then loops back to read the new row's path and
                // context.
                string insertStreamCommand = string.Format(
                    "INSERT INTO STREAM_DATA ( OBJECTS_ID, OBJECTS_USER_ID, TAGID) VALUES ({0}, {1}, {2}); ",
                    oids[objectOID],
                    oids[userPropertyTag.UserOID],
                    Converters.PropertyTag.ToInt32(userPropertyTag.Tag));
                using (var command = new SqlCommand(insertStreamCommand, _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    command.ExecuteNonQuery();
                }
                triedInsert = true;
            }
        }

        /// <summary>
        /// Calls `UpdateBinaryProperties` for one object, tag and user, passing the creation flag
        /// and the current user's ID. It wraps the first returned row in a `BinaryStream` built
        /// from columns 1, 5, 2, 3 and 6, with the NULL-ness of column 4 as the second
        /// `StreamReadAccessControl` argument. No row throws `PropertyNotExist`.
        /// </summary>
        private void _UpdateBinaryStreamFromBLOB_DATA(DS.OID objectOID, UserPropertyTag userPropertyTag, ref Stream stream, StreamFetchKind fetchKind, bool createPropertyIfNotSet)
        {
            using(SqlCommand command = new SqlCommand(
                    "UpdateBinaryProperties",
                    _DatabaseConnection, 
                    _DatabaseTransaction))
            {
                PrepareCommand(command);
                command.CommandType = CommandType.StoredProcedure;

                AddOIDsParameter(command, "@strOIDs", new [] {objectOID});
                AddTagParameter(command, "@TAGID", userPropertyTag.Tag);
                AddOIDParameter(command, "@UserTagOID", userPropertyTag.UserOID);
                AddBooleanParameter(command, "@CreatePropertyIfNotExist", createPropertyIfNotSet);
                AddIntParameter(command, "@CurrentUserOIDID", _UserOIDID);

                Stream gcstr = null;
                using(SqlDataReader reader = command.ExecuteReader())
                {
                    if(!reader.Read())
                        throw new DS.PropertyNotExist();

                    // For AtOnce the caller's stream becomes the source. The ref parameter is then
                    // replaced by a stream over the stored value, and the source's content is
                    // written into it.
                    if (fetchKind == StreamFetchKind.AtOnce)
                        gcstr = stream;
                    stream = new StreamReadAccessControl(new BinaryStream(this, reader.GetInt32(1), reader.GetValue(5), reader.GetInt32(2), userPropertyTag.Tag, reader.GetInt32(3), reader.GetInt32(6)), reader.IsDBNull(4));
                } 
                // The copy runs after the reader is disposed, so the connection has no open reader
                // while the new stream is written. `SetLength` then trims or extends the stored
                // value to the source length.
                if(gcstr != null)
                {
                    // copy stream to stream
                    Converters.StreamCopy.Perform(gcstr, stream, 128*1024);
                    stream.SetLength(gcstr.Length);
                }
            }
        }
        #endregion

        #region ITransactionControl Members

        /// <summary>
        /// Each call creates a new `Connection.Transaction` bound to this connection with the given
        /// bulk flag and lock type.
        /// </summary>
        public ITransaction BeginTransaction(bool bulkOperation, L transactionLockType)
        {
            return new Connection.Transaction(this, bulkOperation, transactionLockType);
        }

        /// <summary>
        /// Maps an `IsolationLevel` to its SQL keyword text. `Unspecified`, or any other value not
        /// listed, throws `ArgumentException`.
        /// </summary>
        private string _GetTransactionIsolationLevelAsString(IsolationLevel isolationLevel)
        {
            switch (isolationLevel)
            {
                case IsolationLevel.ReadCommitted:
                    return "READ COMMITTED";
                case IsolationLevel.Chaos:
                    return "CHAOS";
                case IsolationLevel.ReadUncommitted:
                    return "READ UNCOMMITTED";
                case IsolationLevel.RepeatableRead:
                    return "REPEATABLE READ";
                case IsolationLevel.Serializable:
                    return "SERIALIZABLE";
                case IsolationLevel.Snapshot:
                    return "SNAPSHOT";
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// True exactly while `_DatabaseTransaction` is set.
        /// </summary>
        public bool InTransaction
        {
            get{return _DatabaseTransaction != null;}
        }

        #endregion

        /// <summary>
        /// Converts the tags to their integer form and delegates to the integer overload.
        /// </summary>
        static void AddTagsParameter(SqlCommand command, string name, DS.TPropertyTag[] tags)
        {
            AddTagsParameter(command, name, Array.ConvertAll(tags, PropertyTag.ToInt32));
        }

        /// <summary>
        /// Replaces every occurrence of `name` in the command text with the comma-joined IDs
        /// written by `_AppendInts`. `string.Replace` also matches longer placeholders that start
        /// with `name`, so names must not be prefixes of one another.
        /// </summary>
        static void AddTagsParameter(SqlCommand command, string name, int[] tags)
        {
            if (command.CommandType != CommandType.Text)
                throw new InvalidOperationException();//метод работает только для текстовых комманд
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tags.Length; i++)
            {
                if (sb.Length != 0)
                    sb.Append(",");
                _AppendInts(sb, new [] { tags[i]});
            }
            command.CommandText = command.CommandText.Replace(name, sb.ToString());
        }

        #region Full Text Support
        /// <summary>
        /// Converts each OID to its string form and resolves through the string overload, keeping
        /// input order.
        /// </summary>
        private int[] GetOIDIDs(params DS.OID[] oids)
        {
            return GetOIDIDs(Array.ConvertAll(oids, OID.ToString));
        }

        /// <summary>
        /// Resolves every string key and stores its ID as the value. It iterates over a copied key
        /// array, so setting values does not disturb enumeration.
        /// </summary>
        private void ResolveUserStringOIDIDs(Dictionary<string, long> oidids)
        {
            string[] strs = Sets.GetKeyArray(oidids);
            int[] oiids = GetOIDIDs(strs);
            for (int i = 0; i < strs.Length; i++)
                oidids[strs[i]] = oiids[i];
        }

        /// <summary>
        /// Returns one ID per input, in input order. Up to 500 strings take a single query. Larger
        /// inputs run in batches of 500 whose results are appended in sequence, for example 1100
        /// strings as 500, 500 and 100.
        /// </summary>
        private int[] GetOIDIDs(params string[] oids)
        {
            const int ConstBatchSize = 500;
            int count = oids.Length;
            int batchSize = Math.Min(ConstBatchSize, count);
            if (count <= ConstBatchSize)
                return _DoGetOIDIDs(oids);
            string[] tempOids = new string[batchSize];
            List<int> results = new List<int>();
            for (int i = 0; i < count;)
            {
                batchSize = Math.Min(count - i, batchSize);
                if (tempOids.Length != batchSize)
                    tempOids = new string[batchSize];
                Array.Copy(oids, i, tempOids, 0, batchSize);
                int[] oiids = _DoGetOIDIDs(tempOids);
                results.AddRange(oiids);
                i += batchSize;
            }
            return results.ToArray();
        }

        /// <summary>
        /// Every position starts at -2. Null or empty strings keep -2, and the default user string
        /// OID gets 0 without a query. The remaining strings are grouped by distinct value, so
        /// duplicates share one entry in the `IN` list and all their positions receive the same ID.
        /// Strings with no matching row keep -2.
        /// </summary>
        private int[] _DoGetOIDIDs(params string[] oids)
        {
            if (oids == null || oids.Length == 0)
                return new int[0];
            int[] results = new int[oids.Length];
            Dictionary<string, List<int>> oidsMap = new Dictionary<string, List<int>>(StringComparer.Ordinal);
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = -2;
                if (string.IsNullOrEmpty(oids[i]))
                    continue;
                if (string.CompareOrdinal(DefaultUserStringOID, oids[i]) == 0)
                {
                    results[i] = 0;
                    continue;
                }//if it's ignored
                List<int> idxs;
                if (!oidsMap.TryGetValue(oids[i], out idxs))
                {
                    idxs = new List<int>();
                    oidsMap.Add(oids[i], idxs);
                }
                idxs.Add(i);
            }//initialize results and map simple strings and Guids
            // When every entry was empty or the default user OID, no query runs.
            if (oidsMap.Count == 0)
                return results;
            StringBuilder cmd = new StringBuilder();
            foreach (KeyValuePair<string, List<int>> item in oidsMap)
            {
                if (cmd.Length != 0)
                    cmd.Append(",");
                cmd.Append("'");
                cmd.Append(item.Key.Replace("'", "''"));
                cmd.Append("'");
            }
            // The `IN` list is built first and the `SELECT` prefix is inserted ahead of it
            // afterwards.
            cmd.Insert(0, "SELECT ID, OID FROM OBJECTS WITH(NOLOCK) WHERE OID IN (");
            cmd.Append(")");
            using (SqlCommand command = new SqlCommand(cmd.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        int oiid = reader.GetInt32(0);
                        string oid = reader.GetString(1);
                        List<int> idxs;
                        // `oidsMap` compares ordinally, so a returned `OID` that differs from the
                        // requested string only in case is not mapped back and its positions stay
                        // -2.
                        if (oidsMap.TryGetValue(oid, out idxs))
                            foreach (int idx in idxs)
                                results[idx] = oiid;
                    }
            }
            return results;
        }

        /// <summary>
        /// Produces a map from each distinct OID to its database ID. Duplicates collapse into one
        /// key. The -2 placeholder stays for OIDs that do not resolve.
        /// </summary>
        private Dictionary<DS.OID, int> ResolveOIDs(DS.OID[] parentObjectOIDs)
        {
            Dictionary<DS.OID, int> oidids = new Dictionary<DS.OID, int>(OID.EqualityComparer.Instance);
            for (int i = 0; i < parentObjectOIDs.Length; i++)
                oidids[parentObjectOIDs[i]] = -2;
            _ResolveOIDIDs(oidids);
            return oidids;
        }

        /// <summary>
        /// Same as the flat overload, with all inner arrays merged into one map of distinct OIDs.
        /// </summary>
        private Dictionary<DS.OID, int> ResolveOIDs(DS.OID[][] parentObjectOIDs)
        {
            Dictionary<DS.OID, int> oidids = new Dictionary<DS.OID, int>(OID.EqualityComparer.Instance);
            foreach (DS.OID[] oa in parentObjectOIDs)
                foreach (DS.OID o in oa)
                    oidids[o] = -2;
            _ResolveOIDIDs(oidids);
            return oidids;
        }

        /// <summary>
        /// Works from a key array because `GetOIDIDs` returns IDs in the same order as its input.
        /// Writing values by key afterwards avoids changing the dictionary while enumerating it.
        /// </summary>
        private void _ResolveOIDIDs(Dictionary<DS.OID, int> oidids)
        {
            DS.OID[] oids = Sets.GetKeyArray(oidids);
            int[] oiids = GetOIDIDs(oids);
            for (int i = 0; i < oids.Length; i++)
                oidids[oids[i]] = oiids[i];
        }
        #endregion
    }
}
