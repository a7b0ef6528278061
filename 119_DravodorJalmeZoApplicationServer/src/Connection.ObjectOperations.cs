/*
 * Implements the object-level operations of the MySQL connection: merging property tag lists,
 * writing properties in size-bounded batches, deleting objects, deferred deletion, renaming OIDs,
 * copying properties between objects, and mapping between OIDs and numeric OBJECTS.ID values. The
 * delete, mark, rename and copy operations first resolve OIDs to row IDs through ResolveOIDs, then
 * build one multi-statement SQL text. Each command built here runs on _DatabaseConnection inside
 * _DatabaseTransaction after PrepareCommand. Deferred deletion has two phases:
 * MarkObjectsToDeferredDelete removes an object's relations and renames its OID, and
 * DeleteDeferredObjects later deletes up to a given number of objects that take part in no
 * relation. The full-text index control methods throw NotSupportedException.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using MySql.Data.MySqlClient;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection : IConnection, IDisposable, IDataAccess,
        Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.IControl,
        IFullDataIndexProvider, IFullDataIndexProvider2, IFullDataIndex
    {
        #region IConnection Members
        #region OID
        /// <summary>
        /// Returns null for a null or empty input; otherwise one entry per OID, in input order,
        /// holding the simple property tags followed by the container tags. An entry stays null
        /// when neither source returned tags for that object.
        /// </summary>
        public UserPropertyTag[][] GetObjectAllPropertyTags(OID[] objectOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
            {
                return null;
            }

            // Both helpers are indexed by the same positions as objectOIDs, so entry i of each
            // result describes objectOIDs[i].
            UserPropertyTag[][] upt1 = GetObjectSimplePropertyTags(objectOIDs);
            TPropertyTag[][] upt2 = GetObjectContainerPropertyTags(objectOIDs);
            UserPropertyTag[][] upt = new UserPropertyTag[objectOIDs.Length][];
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // l counts the simple tags already copied, so container tags are written after
                // them. For example, 3 simple and 2 container tags give an array of 5, with the
                // container tags at indexes 3 and 4.
                int l = 0;
                if (upt1[i] != null)
                {
                    upt[i] = new UserPropertyTag[upt1[i].Length + (upt2[i] == null ? 0 : upt2[i].Length)];
                    for (; l < upt1[i].Length; l++)
                    {
                        upt[i][l] = upt1[i][l];
                    }
                }
                if (upt2[i] != null)
                {
                    // Reached only when the object has container tags but no simple tags; l is
                    // then 0, so the container tags start at index 0.
                    if (upt[i] == null)
                    {
                        upt[i] = new UserPropertyTag[upt2[i].Length];
                    }
                    for (int n = 0; n < upt2[i].Length; n++)
                    {
                        // Only the Tag member of each element is set, taken from the container
                        // tag.
                        upt[i][n + l].Tag = upt2[i][n];
                    }
                }
            }
            return upt;
        }
        /// <summary>
        /// Writes properties for each object and returns the per-object results of
        /// _WriteObjectProperties in input order. A null input or an empty array returns an empty
        /// array. A non-null userPropertiesArray must have one entry per OID, or ArgumentException
        /// is thrown. Large inputs are split into batches so that each command stays within the
        /// provider's maximum command size.
        /// </summary>
        public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] WriteObjectProperties(DS.OID[] objectOIDs, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty[][] userPropertiesArray, bool createObjectIfNotExist)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
            {
                return new ObjectModificationResult[0];
            }

            if (userPropertiesArray != null && objectOIDs.Length != userPropertiesArray.Length)
            {
                throw new ArgumentException("objectOILength != userPropertiesArray.Length");
            }
            if (userPropertiesArray != null)
            {
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Validate(userPropertiesArray, true);
            }
            #region initialization of _WritePropertiesBulkSize
            // The batch size is computed once and kept in the field. For example, a maximum
            // command size of 16,777,216 bytes divided by 64 KiB gives a batch of 256 objects.
            if (_WritePropertiesBulkSize == 0)
            {
                _WritePropertiesBulkSize = (int)((ProviderFeatures)this.Provider.Features).MaxAllowedCommandSize / (64 * 1024);
            }
            #endregion
            int length = objectOIDs.Length;
            int bulkSize = Math.Min(_WritePropertiesBulkSize, length);

            // When the whole input fits in one batch it is tried as a single call first. A
            // MySqlException for a single object is rethrown. For any other failed call, control
            // falls through to the batched loop below; error code -2147467259 halves the batch
            // size first, never going below 1.
            if (length <= _WritePropertiesBulkSize)
            {
                try
                {
                    return _WriteObjectProperties(objectOIDs, userPropertiesArray, createObjectIfNotExist);
                }
                catch (MySqlException ex)
                {
                    TraceSources.Main.Instance.TraceError(ex.ToString());
                    if (objectOIDs.Length == 1)
                    {
                        throw;
                    }
                    if (ex.ErrorCode == -2147467259)
                    {
                        bulkSize = bulkSize / 2;
                        if (bulkSize == 0)
                        {
                            bulkSize = 1;
                        }
                    }
                }
            }

            // k allows at most three failed batches across all retries before the exception is
            // rethrown.
            int k = 3;
            while (true)
            {
                // Each pass of the outer loop starts at the first OID with a new result list, so
                // the returned array covers only the pass that finished.
                OID[] oids = new OID[bulkSize];
                UserProperty[][] uprops = null;
                if (userPropertiesArray != null)
                {
                    uprops = new UserProperty[bulkSize][];
                }
                List<ObjectModificationResult> result = new List<ObjectModificationResult>();
                bool retry = false;
                for (int i = 0; i < length;)
                {

                    // This shrinks the last batch to the remaining count. For example, 1000
                    // objects with a batch of 256 are written as 256, 256, 256 and 232. The
                    // smaller value is kept for any retry pass that follows.
                    bulkSize = Math.Min(length - i, bulkSize);
                    if (oids.Length != bulkSize)
                    {
                        oids = new OID[bulkSize];
                    }
                    Array.Copy(objectOIDs, i, oids, 0, bulkSize);
                    if (userPropertiesArray != null)
                    {
                        if (uprops.Length != bulkSize)
                        {
                            uprops = new UserProperty[bulkSize][];
                        }
                        Array.Copy(userPropertiesArray, i, uprops, 0, bulkSize);
                    }
                    ObjectModificationResult[] res = null;
                    try
                    {
                        res = _WriteObjectProperties(oids, uprops, createObjectIfNotExist);
                    }
                    catch (MySqlException ex)
                    {
                        TraceSources.Main.Instance.TraceError(ex.ToString());
                        // A single-object batch cannot be split further, so its error goes
                        // straight to the caller.
                        if (oids.Length == 1)
                        {
                            throw;
                        }
                        k--;
                        if (k <= 0)
                        {
                            throw;
                        }
                        // Any other error code goes back to the caller.
                        if (ex.ErrorCode == -2147467259)
                        {
                            // Dividing by four makes the retry batches much smaller. For example,
                            // a failure at 256 retries with 64, then with 16.
                            bulkSize = bulkSize / 4;
                            if (bulkSize == 0)
                            {
                                bulkSize = 1;
                            }
                            retry = true;
                            break;
                        }
                        throw;
                    }
                    result.AddRange(res);
                    i = i + bulkSize;
                }
                if (retry)
                {
                    continue;
                }
                return result.ToArray();
            }

        }

        /// <summary>
        /// Deletes the OBJECTS rows for all given OIDs in one statement. result[i] is true when
        /// objectOIDs[i] resolved to a positive ID. The ID is added to the IN list whether or not
        /// it is positive.
        /// </summary>
        public bool[] DeleteObjects(OID[] objectOIDs)
        {
            bool[] result = new bool[objectOIDs.Length];

            // resolve ids
            Dictionary<OID, int> ids = ResolveOIDs(objectOIDs);

            StringBuilder s = new StringBuilder();
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                if (i != 0)
                {
                    s.Append(",");
                }
                // The indexer expects ResolveOIDs to return an entry for every requested OID; a
                // missing key would throw KeyNotFoundException.
                int id = ids[objectOIDs[i]];
                s.Append(id);
                result[i] = id > 0;
            }

            // The ID list is built first and the statement text is wrapped around it afterwards.
            s.Insert(0, "DELETE FROM OBJECTS WHERE ID IN(");
            s.Append(");");

            using (MySqlCommand command = new MySqlCommand(s.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                this.PrepareCommand(command);
                command.ExecuteNonQuery();
            }
            return result;
        }
        /// <summary>
        /// Removes every RELATION_DATA row in which the objects appear as the owning object or as
        /// the related value, then renames their OIDs through _ChangeOIDsToDeadFoodOIDs. The
        /// objects stay in OBJECTS until DeleteDeferredObjects selects them. result[i] is true when
        /// objectOIDs[i] resolved to a positive ID.
        /// </summary>
        public bool[] MarkObjectsToDeferredDelete(DS.OID[] objectOIDs)
        {
            bool[] result = new bool[objectOIDs.Length];

            // resolve ids
            var ids = this.ResolveOIDs(objectOIDs);

            StringBuilder s = new StringBuilder();
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                if (i != 0)
                {
                    s.Append(",");
                }
                int id = ids[objectOIDs[i]];
                s.Append(id);
                result[i] = id > 0;
            }

            // Both DELETE statements run in one command, so both sides of the relation are cleared
            // in the same transaction.
            using (MySqlCommand command = new MySqlCommand($@"
				DELETE FROM RELATION_DATA WHERE RELATION_DATA.OBJECTS_ID IN ( {s.ToString()} );
				DELETE FROM RELATION_DATA WHERE RELATION_DATA.VALUE IN ( {s.ToString()} );
			".ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                this.PrepareCommand(command);
                command.ExecuteNonQuery();
            }

            _ChangeOIDsToDeadFoodOIDs(objectOIDs);

            return result;
        }

        /// <summary>
        /// Gives each object a new OID whose first eight characters of its string form are replaced
        /// by a fixed prefix, and keeps the rest of the string. When the renamed OID already
        /// exists, ChangeObjectOIDs reports AlreadyExist and leaves that object unrenamed; those
        /// objects are deleted at once instead. A null or empty input does nothing.
        /// </summary>
        private void _ChangeOIDsToDeadFoodOIDs(params OID[] objectOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
            {
                return;
            }

            // The string form must have at least eight characters, or Substring throws
            // ArgumentOutOfRangeException.
            OID[] newObjectOIDs = objectOIDs
                .Select(a => a.ToStringRepresentation())
                .Select(a => Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("DEADF00D" + a.Substring(8, a.Length - 8)))
                .ToArray();

            var responses = ChangeObjectOIDs(objectOIDs, newObjectOIDs);

            if (responses == null)
            {
                return;
            }

            // The responses share positions with objectOIDs, so index i maps a response back to
            // the OID it was produced for.
            List<OID> oids = new List<OID>();
            for (int i = 0; i < responses.Length; i++)
            {
                if (responses[i] == ObjectResult.AlreadyExist)
                {
                    oids.Add(objectOIDs[i]);
                }
            }

            if (oids.Count == 0)
            {
                return;
            }

            DeleteObjects(oids.ToArray());
        }

        /// <summary>
        /// Selects at most count objects that are missing from both sides of RELATION_DATA,
        /// excluding row id 0, and deletes them. Returns an empty array when none match.
        /// </summary>
        public bool[] DeleteDeferredObjects(int count)
        {
            // The outer query maps each selected ID back to its OID string, because DeleteObjects
            // takes OIDs. DISTINCT removes the duplicates that come from joining the two
            // equivalent subqueries with UNION ALL. count is inserted directly into the LIMIT
            // clause.
            string sql = $@"
				SELECT (SELECT OID FROM OBJECTS T3 WHERE T3.ID = T2.ID ) OID FROM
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
							ID NOT IN ((SELECT VALUE FROM RELATION_DATA))
						AND
							ID NOT IN (SELECT OBJECTS_ID FROM RELATION_DATA)
					) T1
				) T2 LIMIT {count}
				";

            List<OID> result = new List<OID>();

            using (MySqlCommand command = new MySqlCommand(sql.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                this.PrepareCommand(command);
                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        result.Add(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(rdr.GetString(0)));
                    }
                }
            }

            if (result.Count == 0)
            {
                return new bool[0];
            }

            // The returned flags match the OIDs found by the query, not the requested count.
            return DeleteObjects(result.ToArray());
        }
        /// <summary>
        /// Renames objects in place by updating the OID column of their OBJECTS rows. results[i] is
        /// AlreadyExist when newObjectOIDs[i] already resolves to a positive ID. This check runs
        /// first, so it wins over NotExist. results[i] is NotExist when the old OID resolves to a
        /// negative ID, and NoError otherwise. Only NoError entries produce an UPDATE statement.
        /// </summary>
        public ObjectResult[] ChangeObjectOIDs(OID[] oldObjectOIDs, OID[] newObjectOIDs)
        {
            ObjectResult[] results = new ObjectResult[oldObjectOIDs.Length];

            // resolve ids
            var ids = ResolveOIDs(new OID[][] { oldObjectOIDs, newObjectOIDs });

            StringBuilder s = new StringBuilder();
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            // checking for duplicate OID/Name in properties
            for (int i = 0; i < oldObjectOIDs.Length; i++)
            {
                // checking failed
                if (ids[newObjectOIDs[i]] > 0)
                {
                    results[i] = ObjectResult.AlreadyExist;
                    continue;
                }

                int id = ids[oldObjectOIDs[i]];

                // object does not exist
                if (id < 0)
                {
                    results[i] = ObjectResult.NotExist;
                    continue;
                }

                results[i] = ObjectResult.NoError;
                // The row ID is written directly into the SQL, and the new OID string is passed as
                // a parameter whose name carries the index i, which keeps names unique inside the
                // batch.
                s.AppendFormat(@"UPDATE OBJECTS SET OID = @newOID{0} WHERE ID = {1};",
                    i, id);
                s.AppendLine();
                parameters.Add(new MySqlParameter("@newOID" + i, newObjectOIDs[i].ToStringRepresentation()));
            }

            // When no entry needs an update, no command is sent.
            if (s.Length == 0)
            {
                return results;
            }


            using (MySqlCommand command = new MySqlCommand(s.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                foreach (MySqlParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
                this.PrepareCommand(command);
                command.ExecuteNonQuery();
            }

            return results;
        }
        /// <summary>
        /// Copies every typed property row of each source object to the destination at the same
        /// index. The tags in propertyTagsToExclude are skipped. The result is true where both OIDs
        /// resolved to non-negative IDs. Rows are inserted, not replaced, so existing destination
        /// rows are kept.
        /// </summary>
        public bool[] CopyObjectProperties(OID[] sourceObjectsOIDs, OID[] destinationObjectsOIDs, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[] propertyTagsToExclude)
        {
            if (sourceObjectsOIDs == null && destinationObjectsOIDs == null)
            {
                return new bool[0];
            }

            // Two empty arrays return an empty result; arrays of different length throw
            // ArgumentException.
            if (sourceObjectsOIDs.Length == 0 && destinationObjectsOIDs.Length == 0)
            {
                return new bool[0];
            }

            if (sourceObjectsOIDs.Length != destinationObjectsOIDs.Length)
            {
                throw new ArgumentException("sourceObjectsOIDs.Length != destinationObjectsOIDs.Length");
            }

            // resolve ids
            var ids = ResolveOIDs(new OID[][] { sourceObjectsOIDs, destinationObjectsOIDs });

            // An empty or null result from _TagsToString means nothing is excluded, which selects
            // the unfiltered statement set below.
            string notPredicat = this._TagsToString(propertyTagsToExclude);

            bool[] result = new bool[sourceObjectsOIDs.Length];
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < sourceObjectsOIDs.Length; i++)
            {
                int sid = ids[sourceObjectsOIDs[i]];
                int did = ids[destinationObjectsOIDs[i]];
                if (sid < 0 || did < 0)
                {
                    result[i] = false;
                    continue;
                }

                result[i] = true;

                if (string.IsNullOrEmpty(notPredicat))
                {
                    // Ten INSERT ... SELECT statements, one per typed value table, copy TAGID,
                    // OBJECTS_USER_ID and VALUE while replacing OBJECTS_ID with the destination ID
                    // ({0}) in place of the source ID ({1}).
                    s.AppendFormat(@"
INSERT INTO BOOL_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BOOL_DATA WHERE OBJECTS_ID = {1});
INSERT INTO STRING_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM STRING_DATA WHERE OBJECTS_ID = {1});
INSERT INTO INT64_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT64_DATA WHERE OBJECTS_ID = {1});
INSERT INTO SHORT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM SHORT_DATA WHERE OBJECTS_ID = {1});
INSERT INTO INT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT_DATA WHERE OBJECTS_ID = {1});
INSERT INTO FLOAT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FLOAT_DATA WHERE OBJECTS_ID = {1});
INSERT INTO CURRENCY_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM CURRENCY_DATA WHERE OBJECTS_ID = {1});
INSERT INTO FILETIME_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FILETIME_DATA WHERE OBJECTS_ID = {1});
INSERT INTO DOUBLE_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM DOUBLE_DATA WHERE OBJECTS_ID = {1});
INSERT INTO BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BLOB_DATA WHERE OBJECTS_ID = {1});",
                        did, sid);
                }
                else
                {
                    // Same ten statements with TAGID NOT IN ({2}) added, so that the excluded tags
                    // are not copied.
                    s.AppendFormat(@"
INSERT INTO BOOL_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BOOL_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO STRING_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM STRING_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO INT64_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT64_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO SHORT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM SHORT_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO INT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM INT_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO FLOAT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FLOAT_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO CURRENCY_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM CURRENCY_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO FILETIME_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM FILETIME_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO DOUBLE_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM DOUBLE_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));
INSERT INTO BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) (SELECT {0}, TAGID, OBJECTS_USER_ID, VALUE FROM BLOB_DATA WHERE OBJECTS_ID = {1} AND TAGID NOT IN ({2}));",
                        did, sid, notPredicat);
                }
                s.AppendLine();
            }

            // When every pair was skipped, no command is sent and all flags are false.
            if (s.Length == 0)
            {
                return result;
            }

            using (MySqlCommand command = new MySqlCommand(s.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                this.PrepareCommand(command);
                command.ExecuteNonQuery();
            }

            return result;
        }
        /// <summary>
        /// Looks up the OBJECTS row ID for an OID passed as a parameter. It returns 0 when no row
        /// matches; if several rows match, the last one read wins.
        /// </summary>
        public int GetIdByOID(OID objectOID)
        {
            int result = 0;

            StringBuilder s = new StringBuilder();

            s.Append("SELECT ID FROM OBJECTS WHERE OID = @oid;");
            s.AppendLine();

            using (MySqlCommand command = new MySqlCommand(s.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                command.Parameters.AddWithValue("@oid", objectOID.ToStringRepresentation());
                this.PrepareCommand(command);
                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        result = rdr.GetInt32(0);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up the OID stored for a row ID. It returns Converters.OID.Unspecified when no row
        /// matches; if several rows match, the last one read wins.
        /// </summary>
        public OID GetOIDById(int id)
        {
            OID result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            StringBuilder s = new StringBuilder();

            s.AppendFormat("SELECT OID FROM OBJECTS WHERE ID = {0};", id);
            s.AppendLine();

            using (MySqlCommand command = new MySqlCommand(s.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                this.PrepareCommand(command);
                using (var rdr = command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(rdr.GetString(0));
                    }
                }
            }
            return result;
        }



        #endregion
        #endregion

        #region Transactions.IControl Members

        #region DataIndex
        /// <summary>
        /// The connection implements IFullDataIndex itself, so the property returns the same
        /// instance.
        /// </summary>
        public global::Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex.IFullDataIndex FullDataIndex
        {
            get
            {
                return this;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Always throws NotSupportedException; this provider does not change the full-text index
        /// locale.
        /// </summary>
        public void ChangeFullTextIndexLocale(System.Globalization.CultureInfo ci)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public void StopIndexPopulation()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public void StartIndexPopulation()
        {
            throw new NotSupportedException();
        }
    }
}
