/*
 * Implements the object-level operations of the MSSQL connection: reading property tags, deleting
 * objects now or in two deferred phases, renaming OIDs, copying properties, looking up ids and
 * OIDs, controlling the full-text index and writing properties in batches. Most methods first map
 * the given OIDs to numeric database ids through ResolveOIDs. They then build one SQL batch with
 * those ids written into its text and run it on the shared _DatabaseConnection and
 * _DatabaseTransaction after PrepareCommand. Results are arrays parallel to the input OIDs.
 * Deferred deletion has two phases: MarkObjectsToDeferredDelete drops an object's relation rows
 * and renames its OID, and DeleteDeferredObjects later picks up objects with no relation rows and
 * passes them to DeleteObjects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    partial class Connection : DatabaseProvider.IConnection
    {
        /// <summary>
        /// Renames each object by keeping its OID string after the first eight characters and
        /// putting the fixed prefix "DEADF00D" in front. For example, "12345678ABCD" becomes
        /// "DEADF00DABCD". Each string representation must be at least eight characters long, or
        /// Substring throws.
        /// </summary>
        void _ChangeOIDsToDeadFoodOIDs(params OID[] objectOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
                return;

            OID[] deadFodOIDs = objectOIDs.Select(a => a.ToStringRepresentation()).Select(a => Converters.OID.FromString("DEADF00D" + a.Substring(8, a.Length - 8))).ToArray();
            // The renamed OIDs are built in input order, so ChangeObjectOIDs can pair old and new
            // by position.
            ObjectResult[] result = ChangeObjectOIDs(objectOIDs, deadFodOIDs);

            if (result == null)
                return;

            List<OID> fallback = new List<OID>();

            for (int i = 0; i < result.Length; i++)
            {
                // The result array is parallel to objectOIDs, so index i names the same object in
                // both. Objects whose renamed OID is already taken get AlreadyExist and are deleted
                // outright instead.
                if (result[i] == ObjectResult.AlreadyExist)
                    fallback.Add(objectOIDs[i]);
            }

            // Objects that collided are removed completely, with their typed data and ACL rows, so
            // no object is left under its original OID.
            if (fallback.Count != 0)
                DeleteObjects(fallback.ToArray());
        }
        /// <summary>
        /// Returns, for each input position, the distinct tags found in RELATION_DATA rows owned by
        /// that object. A position stays null when its OID does not resolve, resolves to a negative
        /// id, or has no relation rows.
        /// </summary>
        public TPropertyTag[][] GetObjectContainerPropertyTags(OID[] objectOIDs)
        {
            Dictionary<int, HashSet<TPropertyTag>> tagsBuffer = new Dictionary<int, HashSet<TPropertyTag>>();

            StringBuilder sqlCommand = new StringBuilder();
            Dictionary<OID, int> oidToId = ResolveOIDs(objectOIDs);
            // Maps one database id to every input position holding that OID, so a duplicated OID
            // gets its tags at each of its positions.
            Dictionary<int, List<int>> indexInOutputsForId = new Dictionary<int, List<int>>();

            for (int i = 0; i < objectOIDs.Length; i++)
            {
                int id;
                if (!oidToId.TryGetValue(objectOIDs[i], out id))
                    continue;

                // Negative ids are removed from oidToId so they never reach the IN list. When none
                // remain, the query is skipped and every entry of the result stays null.
                if (id < 0)
                {
                    oidToId.Remove(objectOIDs[i]);
                    continue;
                }

                List<int> indexes;

                if (!indexInOutputsForId.TryGetValue(id, out indexes))
                {
                    indexes = new List<int>();
                    indexInOutputsForId[id] = indexes;
                }

                indexes.Add(i);
            }

            if (oidToId.Count != 0)
            {
                // The ids are written into the SQL text by _AppendInts from the values left in
                // oidToId.
                sqlCommand.AppendFormat("SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID FROM RELATION_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );", _AppendInts(Sets.GetValueArray(oidToId)));

                using (SqlCommand command = new SqlCommand(sqlCommand.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // The do/while over NextResult drains every result set the batch returns,
                        // although the batch holds a single SELECT.
                        do
                        {
                            while (reader.Read())
                            {
                                // Looks up the id with the indexer, not TryGetValue, so every
                                // OBJECTS_ID returned must be one that was registered in the loop
                                // above.
                                List<int> indexes = indexInOutputsForId[reader.GetInt32(0)];
                                TPropertyTag tag = Converters.PropertyTag.FromInt32(reader.GetInt32(1));

                                foreach (int i in indexes)
                                {
                                    HashSet<TPropertyTag> tags;

                                    if (!tagsBuffer.TryGetValue(i, out tags))
                                        tagsBuffer[i] = tags = new HashSet<TPropertyTag>(Converters.PropertyTag.EqualityComparer.Instance);

                                    tags.Add(tag);
                                }
                            }
                        } while (reader.NextResult());
                    }
                }
            }

            // Only positions that received at least one tag get an array. The others remain null
            // rather than empty.
            TPropertyTag[][] result = new TPropertyTag[objectOIDs.Length][];

            foreach (var pair in tagsBuffer)
            {
                result[pair.Key] = new TPropertyTag[pair.Value.Count];
                pair.Value.CopyTo(result[pair.Key]);
            }

            return result;
        }
        /// <summary>
        /// Merges the simple tags from GetObjectSimplePropertyTags with the container tags from
        /// GetObjectContainerPropertyTags, one array per input position, with simple tags first. A
        /// null or empty input returns null.
        /// </summary>
        public UserPropertyTag[][] GetObjectAllPropertyTags(OID[] objectOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
                return null;

            UserPropertyTag[][] result = GetObjectSimplePropertyTags(objectOIDs);
            TPropertyTag[][] container = GetObjectContainerPropertyTags(objectOIDs);

            UserPropertyTag[][] accumulated = new UserPropertyTag[objectOIDs.Length][];

            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // offset ends up equal to the number of simple tags, so container tags are placed
                // after them. For example, 2 simple and 3 container tags give a length-5 array
                // with the container tags at indexes 2 to 4.
                int offset = 0;

                if (result[i] != null)
                {
                    accumulated[i] = new UserPropertyTag[result[i].Length + (container[i] == null ? 0 : container[i].Length)];
                    for (; offset < result[i].Length; offset++)
                    {
                        accumulated[i][offset] = result[i][offset];
                    }
                }

                if (container[i] != null)
                {
                    // With no simple tags, the array is sized to the container tags alone and
                    // offset stays 0.
                    if (accumulated[i] == null)
                        accumulated[i] = new UserPropertyTag[container[i].Length];

                    for (int j = 0; j < container[i].Length; j++)
                    {
                        // Only the Tag member is written for container entries.
                        accumulated[i][j + offset].Tag = container[i][j];
                    }
                }
            }

            // A position with neither kind of tag stays null.
            return accumulated;
        }
        /// <summary>
        /// Removes the objects and all their stored rows in one batch. result[i] is true only when
        /// the resolved id is positive. The indexer lookup needs ResolveOIDs to return a key for
        /// every input OID, or a KeyNotFoundException is thrown.
        /// </summary>
        public bool[] DeleteObjects(OID[] objectOIDs)
        {
            bool[] result = new bool[objectOIDs.Length];
            Dictionary<OID, int> oidToId = ResolveOIDs(objectOIDs);

            StringBuilder iDsString = new StringBuilder();

            // The id list keeps input order and includes every resolved id, positive or not.
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                if (i != 0)
                    iDsString.Append(",");

                int id = oidToId[objectOIDs[i]];
                iDsString.Append(id);
                result[i] = id > 0;
            }

            // ACL rows go first, then relation rows where the object is either the owner or the
            // value, then each typed data table. The OBJECTS row is deleted last, after every row
            // that refers to its id.
            string sqlCommand = $@"
	DELETE ACL WHERE ACL.OBJECTS_ID IN ( {iDsString} );
	
	DELETE RELATION_DATA WHERE RELATION_DATA.OBJECTS_ID IN ( {iDsString} );
	DELETE RELATION_DATA WHERE RELATION_DATA.VALUE IN ( {iDsString} );

	DELETE BOOL_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE CURRENCY_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE DOUBLE_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE FILETIME_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE FLOAT_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE INT64_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE INT_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE SHORT_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE STRING_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	DELETE BLOB_DATA WHERE OBJECTS_ID IN ( {iDsString} );
	
	DELETE OBJECTS WHERE OBJECTS.ID IN ( {iDsString} );";

            // STREAM_DATA exists in the delete only when the provider stores binary data with
            // FILESTREAM. Its statement is appended after the OBJECTS delete.
            if (_Provider.BinaryDataUseFileStream)
                sqlCommand += Environment.NewLine + $"DELETE STREAM_DATA WHERE OBJECTS_ID IN ( {iDsString} );";

            using (SqlCommand command = new SqlCommand(sqlCommand, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                command.ExecuteNonQuery();
                // The log entry is written only after ExecuteNonQuery returns. An exception from
                // the batch skips it.
                Loger.WriteDelete(iDsString.ToString());
            }

            return result;
        }
        /// <summary>
        /// First phase of deferred deletion. It deletes only the relation rows in both directions,
        /// keeps the typed data and the OBJECTS row, and then renames the OIDs. result[i] follows
        /// the same positive-id rule as DeleteObjects.
        /// </summary>
        public bool[] MarkObjectsToDeferredDelete(OID[] objectOIDs)
        {
            bool[] result = new bool[objectOIDs.Length];
            Dictionary<OID, int> oidToId = ResolveOIDs(objectOIDs);

            StringBuilder iDsString = new StringBuilder();

            for (int i = 0; i < objectOIDs.Length; i++)
            {
                if (i != 0)
                    iDsString.Append(",");

                int id = oidToId[objectOIDs[i]];
                iDsString.Append(id);
                result[i] = id > 0;
            }

            // Unlinking happens before the rename, so the renamed objects already have no relation
            // rows when DeleteDeferredObjects looks for such objects.
            using (SqlCommand command = new SqlCommand($@"
				DELETE RELATION_DATA WHERE RELATION_DATA.OBJECTS_ID IN ( {iDsString} );
				DELETE RELATION_DATA WHERE RELATION_DATA.VALUE IN ( {iDsString} );
			", _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                command.ExecuteNonQuery();
                Loger.WriteDelete(iDsString.ToString());
            }

            // After the rename, the original OIDs no longer match these rows. Colliding objects
            // are deleted outright inside this call.
            _ChangeOIDsToDeadFoodOIDs(objectOIDs);
            return result;
        }
        /// <summary>
        /// Finds up to count objects, other than id 0, that appear in RELATION_DATA neither as
        /// owner nor as value, and deletes them through DeleteObjects. The query has no OID filter,
        /// so any unlinked object qualifies, not only renamed ones.
        /// </summary>
        public bool[] DeleteDeferredObjects(int count)
        {
            // Both UNION ALL branches apply the same two NOT IN conditions, so each id appears
            // twice and DISTINCT merges the pair. The outer subquery maps each id back to its OID,
            // because DeleteObjects takes OIDs.
            string sqlDelete = $@"
				SELECT  TOP {count} (SELECT OID FROM OBJECTS T3 WHERE T3.ID = T2.ID ) OID FROM
				(
					SELECT DISTINCT ID FROM
					(
						SELECT 
								ID
							FROM 
								OBJECTS
							WHERE
								ID != 0
							AND
								ID NOT IN (SELECT OBJECTS_ID FROM RELATION_DATA)
							AND
								ID NOT IN (SELECT VALUE FROM RELATION_DATA)
						UNION ALL
						SELECT 
								ID
							FROM 
								OBJECTS
							WHERE
								ID != 0
							AND
								ID NOT IN (SELECT VALUE FROM RELATION_DATA)
							AND
								ID NOT IN (SELECT OBJECTS_ID FROM RELATION_DATA)
					) T1
				) T2 
			";

            List<OID> oidsToDelete = new List<OID>();

            using (SqlCommand execSelectToDelete = new SqlCommand(sqlDelete, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(execSelectToDelete);
                using (SqlDataReader reader = execSelectToDelete.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        oidsToDelete.Add(Converters.OID.FromString(reader.GetString(0)));
                    }
                }
            }

            // When nothing qualifies, an empty array is returned and no DELETE batch is sent.
            if (oidsToDelete.Count == 0)
                return new bool[0];

            return DeleteObjects(oidsToDelete.ToArray());
        }
        /// <summary>
        /// Renames objects position by position. Both arrays are resolved in one ResolveOIDs call.
        /// newObjectOIDs must be at least as long as oldObjectOIDs, or indexing it throws.
        /// </summary>
        public ObjectResult[] ChangeObjectOIDs(OID[] oldObjectOIDs, OID[] newObjectOIDs)
        {
            ObjectResult[] result = new ObjectResult[oldObjectOIDs.Length];
            OID[][] arrayof = new OID[][] { oldObjectOIDs, newObjectOIDs };

            Dictionary<OID, int> oidToId = ResolveOIDs(arrayof);

            StringBuilder commands = new StringBuilder();

            for (int i = 0; i < oldObjectOIDs.Length; i++)
            {
                // The target check comes first, so a position whose new OID is taken reports
                // AlreadyExist even when the old OID does not exist.
                if (oidToId[newObjectOIDs[i]] > 0)
                {
                    result[i] = ObjectResult.AlreadyExist;
                    continue;
                }

                int id = oidToId[oldObjectOIDs[i]];

                // A negative id means the old OID has no object. Zero is not caught here, so it
                // gets an UPDATE WHERE ID = 0.
                if (id < 0)
                {
                    result[i] = ObjectResult.NotExist;
                    continue;
                }

                result[i] = ObjectResult.NoError;
                // All renames go into one batch. The new OID's string form is written between
                // quotes in the SQL text.
                commands.AppendFormat("UPDATE OBJECTS SET OID = '{0}' WHERE ID = {1};", newObjectOIDs[i].ToStringRepresentation(), id);
                commands.AppendLine();
            }

            // When every position failed, the method returns without a round trip to the database.
            if (commands.Length == 0)
                return result;

            using (SqlCommand command = new SqlCommand(commands.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                command.ExecuteNonQuery();
            }

            return result;
        }
        /// <summary>
        /// Copies every typed property row from each source object to the destination at the same
        /// position, optionally leaving out some tags. Existing destination rows are not removed
        /// first. result[i] being true means the copy statements were queued, not that any rows
        /// existed.
        /// </summary>
        public bool[] CopyObjectProperties(OID[] sourceObjectsOIDs, OID[] destinationObjectsOIDs, UserPropertyTag[] propertyTagsToExclude)
        {
            if (sourceObjectsOIDs == null && destinationObjectsOIDs == null)
                return new bool[0];
            if (sourceObjectsOIDs.Length == 0 && destinationObjectsOIDs.Length == 0)
                return new bool[0];

            // Positions pair sources with destinations, so different lengths are rejected before
            // any lookup.
            if (sourceObjectsOIDs.Length != destinationObjectsOIDs.Length)
                throw new ArgumentException("sourceObjectsOIDs.Length != destinationObjectsOIDs.Length");

            OID[][] arrayof = new OID[][] { sourceObjectsOIDs, destinationObjectsOIDs };
            Dictionary<OID, int> oidToId = ResolveOIDs(arrayof);
            // An empty or null string from _TagsToString selects the statements without the TAGID
            // NOT IN filter.
            string exclude = _TagsToString(propertyTagsToExclude);

            bool[] result = new bool[sourceObjectsOIDs.Length];
            StringBuilder commands = new StringBuilder();

            for (int i = 0; i < sourceObjectsOIDs.Length; i++)
            {
                int sourceId = oidToId[sourceObjectsOIDs[i]];
                int destinationId = oidToId[destinationObjectsOIDs[i]];

                // Only negative ids are rejected, so an id of 0 still gets copy statements.
                if (sourceId < 0 || destinationId < 0)
                {
                    result[i] = false;
                    continue;
                }

                result[i] = true;

                if (string.IsNullOrEmpty(exclude))
                {
                    // Each INSERT ... SELECT writes the destination id in place of OBJECTS_ID and
                    // keeps TAGID, OBJECTS_USER_ID and VALUE from the source rows.
                    commands.AppendFormat(@"
INSERT INTO BOOL_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BOOL_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO STRING_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM STRING_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO INT64_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT64_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO SHORT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM SHORT_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO INT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO FLOAT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FLOAT_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO CURRENCY_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM CURRENCY_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO FILETIME_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FILETIME_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO DOUBLE_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM DOUBLE_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});
INSERT INTO BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BLOB_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});",
destinationId, sourceId);

                    // STREAM_DATA is copied only when the provider stores binary data with
                    // FILESTREAM, the same condition DeleteObjects uses.
                    if (_Provider.BinaryDataUseFileStream)
                        commands.AppendFormat("INSERT INTO STREAM_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM STREAM_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1});", destinationId, sourceId);
                }
                else
                {
                    commands.AppendFormat(@"
INSERT INTO BOOL_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BOOL_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO STRING_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM STRING_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO INT64_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT64_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO SHORT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM SHORT_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO INT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO FLOAT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FLOAT_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO CURRENCY_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM CURRENCY_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO FILETIME_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FILETIME_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO DOUBLE_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM DOUBLE_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BLOB_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));",
destinationId, sourceId, exclude);

                    if (_Provider.BinaryDataUseFileStream)
                        commands.AppendFormat("INSERT INTO STREAM_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM STREAM_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));", destinationId, sourceId, exclude);
                }

                commands.AppendLine();
            }

            // commands is empty only when every pair had an unresolved id.
            if (commands.Length == 0)
                return result;

            // Copies for all pairs run as one batch in a single ExecuteNonQuery.
            using (SqlCommand command = new SqlCommand(commands.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                command.ExecuteNonQuery();
            }

            return result;
        }
        /// <summary>
        /// Returns the OBJECTS id stored for the OID, or 0 when no row matches. If several rows
        /// match, the last one read wins.
        /// </summary>
        public int GetIdByOID(OID objectOID)
        {
            int result = 0;

            StringBuilder commands = new StringBuilder();
            commands.AppendFormat("SELECT ID FROM OBJECTS WHERE OID = '{0}';", objectOID.ToStringRepresentation());
            commands.AppendLine();

            using (SqlCommand command = new SqlCommand(commands.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = reader.GetInt32(0);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the OID stored for the id, or Converters.OID.Unspecified when no row matches. If
        /// several rows match, the last one read wins.
        /// </summary>
        public OID GetOIDById(int id)
        {
            OID result = Converters.OID.Unspecified;

            StringBuilder commands = new StringBuilder();
            commands.AppendFormat("SELECT OID FROM OBJECTS WHERE ID = {0};", id);
            commands.AppendLine();

            using (SqlCommand command = new SqlCommand(commands.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = Converters.OID.FromString(reader.GetString(0));
                    }
                }
            }

            return result;
        }

        #region FullDataIndex
        /// <summary>
        /// The connection itself serves as the full-text index interface.
        /// </summary>
        public DatabaseProvider.FullDataIndex.IFullDataIndex FullDataIndex
        {
            get { return this; }
        }
        /// <summary>
        /// Builds a new management object on the same connection for each call. The FILESTREAM
        /// variant is chosen by the same provider setting used for STREAM_DATA.
        /// </summary>
        Schema.FullTextIndexManagment _CreateFullTextIndexManagment()
        {
            if (!_Provider.BinaryDataUseFileStream)
                return new Schema.FullTextIndexManagment(_DatabaseConnection);
            else
                return new Schema.FullTextIndexManagmentForFilestream(_DatabaseConnection);
        }
        public void ChangeFullTextIndexLocale(CultureInfo ci)
        {
            // The locale is passed on as the culture's LCID. A null culture throws on the LCID
            // access.
            _CreateFullTextIndexManagment().ChangeLocale(ci.LCID);
        }
        public void StopIndexPopulation()
        {
            _CreateFullTextIndexManagment().StopIndexPopulation();
        }
        public void StartIndexPopulation()
        {
            _CreateFullTextIndexManagment().StartIndexPopulation();
        }
        #endregion

        /// <summary>
        /// Validates the input, then writes properties in chunks of at most
        /// _WritePropertiesBulkSize objects and joins the per-chunk results in input order. A null
        /// userPropertiesArray is allowed and is passed to every chunk as null.
        /// </summary>
        public ObjectModificationResult[] WriteObjectProperties(OID[] objectOIDs, UserProperty[][] userPropertiesArray, bool createObjectIfNotExist)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
                return new ObjectModificationResult[0];

            if (userPropertiesArray != null && objectOIDs.Length != userPropertiesArray.Length)
                throw new ArgumentException("objectOILength != userPropertiesArray.Length");

            if (userPropertiesArray != null)
                UserProperty.Validate(userPropertiesArray, true);

            int objectOILength = objectOIDs.Length;

            // Inputs that fit in one chunk are passed through without copying.
            if (objectOILength <= _WritePropertiesBulkSize)
                return _WriteObjectProperties(objectOIDs, userPropertiesArray, createObjectIfNotExist);

            int count = _WritePropertiesBulkSize;

            OID[] oidsBuffer = new OID[count];
            UserProperty[][] propertiesBuffer = null;

            if (userPropertiesArray != null)
                propertiesBuffer = new UserProperty[count][];

            List<ObjectModificationResult> result = new List<ObjectModificationResult>();

            for (int offset = 0; offset < objectOILength; )
            {
                // count shrinks only for the final, partial chunk. For example, 250 objects with a
                // bulk size of 100 give chunks of 100, 100 and 50.
                count = Math.Min(objectOILength - offset, count);

                // The buffers are reallocated when count changes, because _WriteObjectProperties
                // is given the whole buffer and its length sets the chunk size. In the 250-object
                // example only the last chunk gets new arrays.
                if (oidsBuffer.Length != count)
                    oidsBuffer = new OID[count];

                if (propertiesBuffer != null && propertiesBuffer.Length != count)
                    propertiesBuffer = new UserProperty[count][];

                Array.Copy(objectOIDs, offset, oidsBuffer, 0, count);

                if (userPropertiesArray != null)
                    Array.Copy(userPropertiesArray, offset, propertiesBuffer, 0, count);

                result.AddRange(_WriteObjectProperties(oidsBuffer, propertiesBuffer, createObjectIfNotExist));
                offset += count;
            }

            return result.ToArray();
        }
    }
}
