/*
 * Opens a SQL Server connection on behalf of one user and answers batched questions about stored
 * objects: whether they exist, their nominal sizes, their simple property tags, and their ACL
 * blobs, which it can also write. Each query method turns the incoming OID array into a map from
 * OID (or resolved row id) to every input position holding it, builds one SQL text with each
 * distinct key listed once, and runs it on _DatabaseConnection inside _DatabaseTransaction after
 * PrepareCommand. Result rows are then scattered back to all recorded positions, so duplicate
 * inputs get identical answers. The constructor opens the connection and resolves the user's
 * numeric id at once; setting UserOID re-resolves it and restores both fields on failure. Dispose
 * closes the connection and nulls the field, which also raises IConnection.Disposed through the
 * relayed SqlConnection event.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Schema;
using IProvider = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IProvider;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal partial class Connection : IConnection, Transactions.IControl, IFullDataIndexProvider2
    {
        #region Internals

        /// <summary>
        /// The user this connection acts for; SetUserOIDID keeps _UserOIDID in step with it, and
        /// both the constructor and the UserOID setter depend on that pairing.
        /// </summary>
        private DS.OID _UserOID;
        /// <summary>
        /// Numeric id of _UserOID: 0 for the default user, otherwise the value GetOIDIDs returns,
        /// never negative once set.
        /// </summary>
        private int _UserOIDID;
        private readonly Provider _Provider;

        /// <summary>
        /// Null after Dispose or after a constructor whose user lookup failed; every command in
        /// this class runs on this connection.
        /// </summary>
        internal SqlConnection _DatabaseConnection;
        /// <summary>
        /// Last TEXTSIZE value sent on this connection. It starts at 0 and requests are clamped to
        /// at least DefaultBufferSize, so the first call always sends the statement.
        /// </summary>
        private long _TextSize;

        /// <summary>
        /// 1024 × 1024 = 1,048,576 bytes, the smallest TEXTSIZE this class will ever set.
        /// </summary>
        private const long DefaultBufferSize = 1024L * 1024L;

        /// <summary>
        /// ensures that the text size is correctly set
        /// </summary>
        internal void _EnsureTextSizeWasSet() { _EnsureTextSizeWasSet(DefaultBufferSize); }

        /// <summary>
        /// ensures that the text size is correctly set
        /// </summary>
        /// <param name="bufferLength">length of the target buffer</param>
        internal void _EnsureTextSizeWasSet(long bufferLength)
        {
            // Clamp small requests up: 4,096 becomes 1,048,576, while 5,000,000 is kept as is.
            if (bufferLength < DefaultBufferSize) bufferLength = DefaultBufferSize;
            // Compared after clamping, so repeated requests below 1 MiB cost no round trip once
            // the default is in place.
            if (this._TextSize == bufferLength) return;
            // The command is bound to the current transaction because SqlClient refuses to run a
            // command on a connection with a pending local transaction unless the command carries
            // that transaction.
            using (var command = new SqlCommand("SET TEXTSIZE " + bufferLength.ToString(), this._DatabaseConnection, this._DatabaseTransaction)) {
                PrepareCommand(command);
                command.ExecuteNonQuery();
            }

            // Recorded only after the statement succeeds, so a failed SET leaves the old value and
            // the next call tries again.
            this._TextSize = bufferLength;
        }

        /// <summary>
        /// Backing delegate for the explicit IConnection.Disposed event.
        /// </summary>
        private EventHandler _ConnectionDisposedEventHandler;

        /// <summary>
        /// Relays the SqlConnection's own Disposed event, so subscribers learn when the underlying
        /// connection goes away, including through Dispose below.
        /// </summary>
        private void _DatabaseConnection_Disposed(object sender, EventArgs e) { this.OnDisposed(e); }

        /// <summary>
        /// resolves the value of field _UserOID and sets _UserOIDID
        /// </summary>
        private void SetUserOIDID()
        {
            // The default user maps to id 0 without asking the database.
            if (OID.Equals(this._UserOID, UserPropertyTag.DefaultUserOID))
                this._UserOIDID = 0;
            else {
                // GetOIDIDs is given a one-element array, so index 0 is this user's id; a negative
                // value means the OID was not found.
                this._UserOIDID = this.GetOIDIDs(new DS.OID[] { this._UserOID })[0];

                // An unknown user aborts with an exception; callers (constructor, UserOID setter)
                // undo their own state before rethrowing.
                if (this._UserOIDID < 0)
                    throw new ApplicationException(Resource.ConnectionNotAllowedUserNotExists);
            }
        }

        /// <summary>
        /// Routes every command here through the provider's shared preparation, so all commands in
        /// this class are prepared the same way.
        /// </summary>
        internal static void PrepareCommand(IDbCommand command) { MSSQL.Provider.PrepareCommand(command); }
        #endregion

        #region IConnection Members
        /// <summary>
        /// A second call finds the field null and throws ObjectDisposedException instead of being a
        /// no-op.
        /// </summary>
        public void Dispose()
        {
            if (this._DatabaseConnection == null)
                throw new ObjectDisposedException(this.ToString());

            try {
                this._DatabaseConnection.Close();
                this._DatabaseConnection.Dispose();
            }
            finally {
                // Nulled in finally, so even if Close or Dispose throws the instance counts as
                // disposed afterwards.
                this._DatabaseConnection = null;
            }
        }

        public IProvider Provider {
            get { return this._Provider; }
        }

        /// <summary>
        /// Explicit implementation: subscribers reach this event only through an IConnection
        /// reference.
        /// </summary>
        event EventHandler IConnection.Disposed {
            add { this._ConnectionDisposedEventHandler += value; }
            remove { this._ConnectionDisposedEventHandler -= value; }
        }

        private void OnDisposed(EventArgs e)
        {
            // Raised with this Connection as sender, not the SqlConnection that fired the original
            // event.
            if (this._ConnectionDisposedEventHandler != null)
                this._ConnectionDisposedEventHandler(this, e);
        }
        #endregion

        #region IDataAccess Members

        public DS.OID UserOID {
            get { return this._UserOID; }
            set {
                // Assigning the current user again is a no-op and issues no query.
                if (OID.Equals(this._UserOID, value))
                    return;

                // Both old values are saved so a failed lookup can restore them together, keeping
                // _UserOID and _UserOIDID consistent.
                var previousUserOID = this._UserOID;
                var previousUserOIDID = this._UserOIDID;
                this._UserOID = value;
                try {
                    this.SetUserOIDID();
                }
                catch {
                    this._UserOID = previousUserOID;
                    this._UserOIDID = previousUserOIDID;
                    throw;
                }
            }
        }

        /// <summary>
        /// Clear the entire storage. Dangerous! May cause inconsistency exceptions whene used improperly.
        /// </summary>
        public void ClearStorage()
        {
            // Works from the provider's connection string through a Management object rather than
            // through _DatabaseConnection and its transaction.
            using (var manager = new Management(this.Provider.ConnectionString))
            {
                manager.Drop.All();
            }
        }

        /// <summary>
        /// Test if the objects in the specified list exist.
        /// </summary>
        /// <returns>Bits, true if the corresponding object exists.</returns>
        public bool[] GetObjectsExistance(DS.OID[] oids)
        {
            // Empty input returns an empty array without a query, which also avoids sending an
            // empty IN () list that SQL Server rejects.
            if (oids.Length == 0) return new bool[0];
            //get the things sorted out

            Dictionary<string, List<int>> oidPositions = new Dictionary<string, List<int>>();
            // Objects are matched by their string form, which is both the dedupe key and the value
            // compared with the OID column read back.
            string[] oidsStr = Array.ConvertAll(oids, OID.ToString);

            StringBuilder sb = new StringBuilder();
            int i = 0;
            // Each distinct string enters the IN list once; repeats only add a position. Example:
            // [A, B, A] gives IN('A', 'B') with A → {0, 2} and B → {1}.
            foreach (string oidStr in oidsStr)
            {
                List<int> positions;
                if (oidPositions.TryGetValue(oidStr, out positions)) { positions.Add(i++); }
                else
                {
                    positions = new List<int>();
                    oidPositions[oidStr] = positions;
                    positions.Add(i++);

                    if (sb.Length != 0) sb.Append(", ");
                    sb.AppendFormat("'{0}'", oidStr);
                }
            }

            // The SELECT prefix is inserted in front once the comma-separated list is complete.
            sb.Insert(0, "SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE OID IN( ");
            sb.Append(")");

            using (SqlCommand command = new SqlCommand(sb.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(command);
                // Every slot starts false; only positions whose OID comes back are set. If only A
                // exists in the example above, the result is [true, false, true].
                bool[] result = new bool[oids.Length];
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string oidStr = reader.GetString(0);
                        List<int> position;
                        // A returned string that differs from the OID.ToString form sent leaves
                        // its positions false.
                        if (oidPositions.TryGetValue(oidStr, out position))
                        {
                            foreach (int p in position) result[p] = true;
                        }
                    }
                }
                return result;
            }

        }

        /// <summary>
        /// Gets the nominal (not actual) size of the specified objects, in bytes
        /// </summary>
        /// <param name="objectOIDs">objects to request for their nominal size</param>
        /// <returns>approximate size occupied by the object, in bytes</returns>
        public long[] GetObjectSizes(params DS.OID[] objectOIDs)
        {
            // Zero-filled, so an object with no data rows in any table reports 0.
            long[] result = new long[objectOIDs.Length];

            // Maps each OID to its numeric OBJECTS id; the id list used in every statement below
            // comes from this map's values.
            System.Collections.Generic.Dictionary<DS.OID, int> oids = this.ResolveOIDs(objectOIDs);

            StringBuilder commandText = new StringBuilder();
            Dictionary<int, List<int>> oidPositions = new Dictionary<int, List<int>>();

            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                // Every input OID must be a key of the resolved map, or this indexer throws
                // KeyNotFoundException before any SQL runs.
                int objectsId = oids[objectOIDs[i]];

                List<int> positions;
                if (!oidPositions.TryGetValue(objectsId, out positions))
                {
                    positions = new List<int>();
                    oidPositions[objectsId] = positions;
                }
                positions.Add(i);
            }
            // Each statement charges a fixed 16 per row plus the value width for its table,
            // grouped by object. For example an INT64_DATA row counts 24, a RELATION_DATA row 16,
            // and a STRING_DATA row 16 plus the DATALENGTH of its value.
            commandText.AppendFormat(@"
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + DATALENGTH(DATA.VALUE)) FROM BLOB_DATA DATA WITH(NOLOCK)WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;", _AppendInts(Dravodor.TemplateLibrary.Sets.GetValueArray(oids)));

            commandText.AppendFormat(@"
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 1) FROM BOOL_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM CURRENCY_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM DOUBLE_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM FILETIME_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 4) FROM FLOAT_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM INT64_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 4) FROM INT_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 2) FROM SHORT_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + DATALENGTH(DATA.VALUE)) FROM STRING_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4) FROM RELATION_DATA DATA WITH(NOLOCK) WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;",
                _AppendInts(Dravodor.TemplateLibrary.Sets.GetValueArray(oids)));
            // STREAM_DATA is summed only when the provider keeps binary data in file stream,
            // adding one more result set to the batch.
            if (_Provider.BinaryDataUseFileStream) {
                commandText.AppendFormat(@"SELECT DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + DATALENGTH(DATA.VALUE)) FROM STREAM_DATA DATA WITH(NOLOCK)WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;", _AppendInts(Dravodor.TemplateLibrary.Sets.GetValueArray(oids)));
            }
            using (SqlCommand command = new SqlCommand(commandText.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(command);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Walks the per-table result sets in turn; an object's size is the sum across
                    // all of them. Example: two INT_DATA rows (2 × 20 = 40) plus a 10-byte string
                    // (16 + 10 = 26) total 66.
                    do
                    {
                        while (reader.Read())
                        {
                            // A null sum contributes nothing.
                            if (reader.IsDBNull(1)) continue;
                            // The row's total is added to every input position that asked for this
                            // object id, so duplicate OIDs report equal sizes.
                            foreach (int position in oidPositions[reader.GetInt32(0)])
                            {
                                object v = reader.GetValue(1);
                                // The sum arrives as either Int32 or Int64 depending on the SQL
                                // type of the summed expression, so both are unboxed.
                                if (v is Int32)
                                    result[position] += (int)v;
                                else
                                    result[position] += (long)v;
                            }
                        }
                    }
                    while (reader.NextResult());
                }
            }
            return result;
        }

        /// <summary>
        /// gets every single property tag for every single given object.
        /// </summary>
        /// <param name="objectOIDs">list of objects to request for</param>
        /// <returns>simple property tags for each corresponding given object</returns>
        public UserPropertyTag[][] GetObjectSimplePropertyTags(DS.OID[] objectOIDs)
        {
            // One set per input position; positions never touched by a row are absent here and end
            // up null in the returned array.
            Dictionary<int, System.Collections.Generic.HashSet<UserPropertyTag>> result = new Dictionary<int, System.Collections.Generic.HashSet<UserPropertyTag>>();

            System.Text.StringBuilder commandText = new System.Text.StringBuilder();
            // This map is trimmed below, so afterwards it holds only OIDs that resolved to a
            // non-negative id.
            System.Collections.Generic.Dictionary<DS.OID, int> oObjectsID = this.ResolveOIDs(objectOIDs);
            Dictionary<int, List<int>> oidPositions = new Dictionary<int, List<int>>();

            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                int objectsId;
                // OIDs missing from the map or resolved to a negative id are dropped and skipped;
                // their result slot stays null.
                if (!oObjectsID.TryGetValue(objectOIDs[i], out objectsId) || objectsId < 0) { oObjectsID.Remove(objectOIDs[i]); continue; }

                List<int> positions;
                if (!oidPositions.TryGetValue(objectsId, out positions))
                {
                    positions = new List<int>();
                    oidPositions[objectsId] = positions;
                }
                positions.Add(i);
            }

            // When nothing resolves, no query is sent and every slot of the result stays null.
            if (oObjectsID.Count != 0)
            {
                string IDs = _AppendInts(Dravodor.TemplateLibrary.Sets.GetValueArray(oObjectsID));
                // One DISTINCT query per data table, each returning object id, tag id, and the OID
                // of the row's OBJECTS_USER_ID, which is null when no object matches that id.
                commandText.AppendFormat(@"
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM BOOL_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM STRING_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM INT64_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM SHORT_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM INT_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM FLOAT_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM CURRENCY_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM FILETIME_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM DOUBLE_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM BLOB_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );",

IDs);
                // STREAM_DATA is queried only when the provider uses file stream for binary data.
                if (_Provider.BinaryDataUseFileStream) {
                    commandText.AppendFormat(@"SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM STREAM_DATA TAGS WITH(NOLOCK) WHERE TAGS.OBJECTS_ID IN ( {0} );", IDs);
                }
                using (SqlCommand command = new SqlCommand(commandText.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
                {
                    PrepareCommand(command);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            while (reader.Read())
                            {
                                // process result one row at a time
                                List<int> positions = oidPositions[reader.GetInt32(0)];
                                // A null user column becomes OID.Unspecified, so tags without a
                                // matching user still appear.
                                var tag = new UserPropertyTag
                                {
                                    Tag = PropertyTag.FromInt32(reader.GetInt32(1)),
                                    UserOID = reader.IsDBNull(2) ? OID.Unspecified : OID.FromString(reader.GetString(2))
                                };
                                // The same tag instance is added to the set of each position that
                                // requested this object.
                                foreach (int p in positions) {
                                    System.Collections.Generic.HashSet<UserPropertyTag> array;
                                    if (!result.TryGetValue(p, out array))
                                        result[p] = array = new System.Collections.Generic.HashSet<UserPropertyTag>();

                                    array.Add(tag);
                                }
                            }
                        }
                        while (reader.NextResult());

                    }
                }
            }

            // Slots for unresolved objects or objects without tags stay null rather than becoming
            // empty arrays.
            UserPropertyTag[][] returnValue = new UserPropertyTag[objectOIDs.Length][];

            foreach (var kvp in result) {
                returnValue[kvp.Key] = new UserPropertyTag[kvp.Value.Count];
                kvp.Value.CopyTo(returnValue[kvp.Key]);
            }
            return returnValue;
        }
        #endregion

        #region ACL
        /// <summary>
        /// Rows per batch: 200 when the provider reports ServerVersionNewerOrEqual_09_00_1399,
        /// otherwise 50. GetACLInfos and both write loops in SetACLInfos use it.
        /// </summary>
        private int _WriteACLBulkSize { get { return this._Provider.ServerVersionNewerOrEqual_09_00_1399 ? 200 : 50; } }
        /// <summary>
        /// Reads in slices and appends each slice's results in order, so result index i still
        /// belongs to objectOIDs[i]. Example: 450 OIDs at a size of 200 are read as 200, 200 and
        /// 50.
        /// </summary>
        public byte[][] GetACLInfos(DS.OID[] objectOIDs)
        {
            int l = objectOIDs.Length;

            List<byte[]> result = new List<byte[]>();

            for (int i = 0; i < l; i += this._WriteACLBulkSize)
            {
                // The final slice takes whatever remains, so it can be shorter than the bulk size.
                int bulkSize = Math.Min(this._WriteACLBulkSize, l - i);
                DS.OID[] slice = new DS.OID[bulkSize];
                for (int j = 0; j < bulkSize; ++j)
                {
                    slice[j] = objectOIDs[j + i];
                }
                result.AddRange(this._GetACLInfosInternal(slice));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Positions here are indexes within the slice, which is why the caller's in-order
        /// concatenation lines up.
        /// </summary>
        private IEnumerable<byte[]> _GetACLInfosInternal(DS.OID[] objectOIDs)
        {
            Dictionary<string, List<int>> oidPositions = new Dictionary<string, List<int>>(StringComparer.InvariantCulture);

            StringBuilder oids = new StringBuilder();
            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                var o = OID.ToString(objectOIDs[i]);
                List<int> positions;
                if (!oidPositions.TryGetValue(o, out positions))
                {
                    if (oids.Length != 0) oids.Append(",");
                    oids.Append("'");
                    oids.Append(o);
                    oids.Append("'");
                    positions = new List<int>();
                    oidPositions.Add(o, positions);
                }
                positions.Add(i);
            }
            // Inner join: an object without an ACL row, or an OID absent from OBJECTS, produces no
            // row, so its slot stays null.
            using (SqlCommand command = new SqlCommand(string.Format("select OID, VALUE from ACL, OBJECTS T1 where T1.OID IN ({0}) AND ACL.OBJECTS_ID = T1.ID", oids), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(command);
                // Sized to the slice so the caller's AddRange contributes exactly one entry per
                // requested position.
                byte[][] result = new byte[objectOIDs.Length][];
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A null OID column is mapped to the string form of OID.Unspecified; that
                        // lookup succeeds only when that form was requested.
                        string oStr = reader.IsDBNull(0) ? DS.OIDExtensions.ToStringRepresentation(OID.Unspecified) : reader.GetString(0);
                        List<int> positions = oidPositions[oStr];
                        // One byte array instance is stored at every position of a duplicated OID.
                        byte[] value = reader.GetSqlBinary(1).Value;
                        foreach (var p in positions)
                        {
                            result[p] = value;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Renders bytes as uppercase two-digit hex for an SQL binary literal: {0x0A, 0xFF} gives
        /// "0AFF"; null gives an empty string.
        /// </summary>
        static string _BinaryToString(byte[] p)
        {
            if (p == null) return string.Empty;

            StringBuilder sb = new StringBuilder(p.Length * 2 + 2);
            for (int i = 0; i < p.Length; ++i)
            {
                sb.Append(p[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// bytes[i] is the ACL for objectOIDs[i]. A left join first finds, per position, the object
        /// id and whether an ACL row already exists; existing rows are updated and missing ones
        /// inserted, both in batches.
        /// </summary>
        public void SetACLInfos(DS.OID[] objectOIDs, byte[][] bytes)
        {
            // Null or empty input writes nothing and sends no query.
            if (objectOIDs == null || objectOIDs.Length == 0) return;
            // Positions whose object has no ACL row yet and so needs an INSERT.
            List<int> missingACLOIDs = new List<int>();
            // Used only as a set of positions whose object already has an ACL row and so needs an
            // UPDATE; the values are always null.
            Dictionary<int, object> missingACLOBJECTIDs = new Dictionary<int, object>();
            // Input position → OBJECTS.ID, the key each UPDATE or INSERT targets.
            Dictionary<int, int> map_ObjectIDID = new Dictionary<int, int>();

            Dictionary<string, List<int>> oidPositions = new Dictionary<string, List<int>>(StringComparer.InvariantCulture);

            StringBuilder oids = new StringBuilder();
            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                var o = OID.ToString(objectOIDs[i]);
                List<int> positions;
                if (!oidPositions.TryGetValue(o, out positions))
                {
                    if (oids.Length != 0) oids.Append(",");
                    oids.Append("'");
                    oids.Append(o);
                    oids.Append("'");
                    positions = new List<int>();
                    oidPositions.Add(o, positions);
                }
                positions.Add(i);
            }
            using (SqlCommand command = new SqlCommand(string.Format("SELECT T1.OID, T1.ID, ACL.OBJECTS_ID FROM OBJECTS T1 LEFT OUTER JOIN ACL ON ACL.OBJECTS_ID = T1.ID WHERE T1.OID IN ({0})", oids), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(command);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string oStr = reader.IsDBNull(0) ? DS.OIDExtensions.ToStringRepresentation(OID.Unspecified) : reader.GetString(0);
                        List<int> positions = oidPositions[oStr];
                        int oid;
                        // A null ACL.OBJECTS_ID from the left join means the object has no ACL row
                        // yet.
                        if (reader.IsDBNull(2))
                        {
                            missingACLOIDs.AddRange(positions);
                        }
                        else
                        {
                            foreach (var position in positions)
                            {
                                missingACLOBJECTIDs[position] = null;
                            }
                        }
                        // OIDs absent from OBJECTS return no row, so their positions appear in
                        // neither list and are never written.
                        oid = reader.GetInt32(1);
                        foreach (var position in positions)
                        {
                            map_ObjectIDID[position] = oid;
                        }
                    }
                }
            }
            // Updates are sent in batches of _WriteACLBulkSize statements.
            if (missingACLOBJECTIDs.Count != 0)
            {
                StringBuilder _UpdateACLCommandString = new StringBuilder();
                int[] keys = new int[missingACLOBJECTIDs.Count];
                missingACLOBJECTIDs.Keys.CopyTo(keys, 0);
                int l = keys.Length;
                for (int i = 0; i < l; i += this._WriteACLBulkSize)
                {
                    int bulkSize = Math.Min(this._WriteACLBulkSize, l - i);
                    for (int j = 0; j < bulkSize; ++j)
                    {
                        int key = keys[j + i];
                        // One UPDATE per position, with the ACL embedded as a hex literal produced
                        // by _BinaryToString.
                        _UpdateACLCommandString.AppendFormat("UPDATE ACL SET VALUE = 0x{1} WHERE OBJECTS_ID = {0} " + Environment.NewLine, map_ObjectIDID[key], _BinaryToString(bytes[key]));
                    }

                    using (SqlCommand command = new SqlCommand(_UpdateACLCommandString.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
                    {
                        PrepareCommand(command);
                        command.ExecuteNonQuery();
                        // The builder is emptied after each batch so the next batch does not
                        // resend earlier statements.
                        _UpdateACLCommandString.Length = 0;
                    }
                }
            }
            // Inserts are batched the same way as the updates above.
            if (missingACLOIDs.Count != 0)
            {
                StringBuilder _CreateACLCommandString = new StringBuilder();
                int l = missingACLOIDs.Count;
                for (int i = 0; i < l; i += _WriteACLBulkSize)
                {
                    int bulkSize = Math.Min(this._WriteACLBulkSize, l - i);

                    for (int j = 0; j < bulkSize; ++j)
                    {
                        int key = missingACLOIDs[j + i];
                        // The INSERT lists no columns, so it relies on ACL's column order being
                        // object id, then value.
                        _CreateACLCommandString.AppendFormat("INSERT ACL VALUES ({0}, 0x{1})" + Environment.NewLine, map_ObjectIDID[key], _BinaryToString(bytes[key]));
                    }
                    using (SqlCommand command = new SqlCommand(_CreateACLCommandString.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
                    {
                        PrepareCommand(command);
                        command.ExecuteNonQuery();
                        _CreateACLCommandString.Length = 0;
                    }
                }
            }
        }
        #endregion

        private const int _WritePropertiesBulkSize = 88;

        #region Constructor Finalizer
        /// <summary>
        /// Takes its lock and lock type from the provider; loggerHub is required, and the user must
        /// resolve or construction fails.
        /// </summary>
        public Connection(Provider provider, string connectionString, DS.OID userOID, ConnectionPerfStub.SQLLogger.IPerformanceLoggerHub loggerHub)
        {
            this._ReaderWriterLock = provider.ReaderWriterLock;
            this._ServerControlledLockType = provider.ServerControlledLockType;
            this._UserOID = userOID;
            this._Provider = provider;
            // Checked before the connection opens, so a null hub leaves no open connection behind.
            this._PerformanceLoggerHub = loggerHub ?? throw new ArgumentNullException("loggerHub");

            this._DatabaseConnection = new SqlConnection(connectionString);
            // The connection stays open for the object's lifetime; the caller owns it and must
            // call Dispose.
            this._DatabaseConnection.Open();
            this._DatabaseConnection.Disposed += new EventHandler(this._DatabaseConnection_Disposed);

            try {
                // Resolves the user id immediately; on failure the freshly opened connection is
                // disposed, the field is nulled, and the exception propagates.
                this.SetUserOIDID();
            }
            catch {
                this._DatabaseConnection.Dispose();
                this._DatabaseConnection = null;
                throw;
            }
        }
        #endregion


        #region Query template fields

        private const string _INCORRECT_SYNTAX = "Incorrect syntax";

        #endregion Query template fields

        #region Attributes

        private static string _QueryChildObjectsWithInheritedACLString;
        private static string _QueryObjectsWithDeepLevelString;

        #endregion Attributes

        /// <summary>
        /// The provider's lock object itself, so every connection built from the same provider
        /// shares one lock.
        /// </summary>
        private System.Threading.ReaderWriterLock _ReaderWriterLock;
        private ServerControlledLockType _ServerControlledLockType;

        #region Statics
        private const int _GetPropertiesBulkSize = 500;
        private const int _GetOIDIDsBulkSize = 500;

        #region Queries
        private const string GetParentObjectsQueryTemplate = @"
SELECT 
{0}
FROM 
    RELATION_DATA WITH(NOLOCK)
WHERE 
    RELATION_DATA.VALUE IN (@strOIDs)";


        private const string GetParentObjectsByIncludeTagsQueryTemplate = @"
SELECT 
{0}
FROM 
    RELATION_DATA WITH(NOLOCK)
WHERE 
    RELATION_DATA.VALUE IN (@strOIDs)
AND
	RELATION_DATA.TAGID IN (@strTags)";


        private const string GetParentObjectsByExcludeTagsQueryTemplate = @"
SELECT 
{0}
FROM 
    RELATION_DATA WITH(NOLOCK)
WHERE 
    RELATION_DATA.VALUE IN (@strOIDs)
AND
	RELATION_DATA.TAGID NOT IN (@strTags)";

        private const string GetChildObjectsQueryTemplate = @"
SELECT	
{0}
FROM
	RELATION_DATA WITH(NOLOCK)
WHERE
    RELATION_DATA.OBJECTS_ID IN (@strOIDs)";

        private const string GetChildObjectsByIncludeTagsQueryTemplate = @"
SELECT	
{0}
FROM
    RELATION_DATA WITH(NOLOCK)
WHERE
    RELATION_DATA.OBJECTS_ID IN (@strOIDs)
AND
    RELATION_DATA.TAGID IN (@strTags)";

        private const string GetChildObjectsByExcludeTagsQueryTemplate = @"
SELECT	
{0}
FROM
    RELATION_DATA WITH(NOLOCK)
WHERE
    RELATION_DATA.OBJECTS_ID IN (@strOIDs)
AND
    RELATION_DATA.TAGID NOT IN (@strTags)";

        /// <summary>
        /// Child rows: the source object id, the tag, and the OID of the related target object.
        /// </summary>
        private const string GetChildObjectsHeader = @"
    RELATION_DATA.OBJECTS_ID,
    RELATION_DATA.TAGID,
    (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = RELATION_DATA.VALUE) OID";

        /// <summary>
        /// Count form for children: {0} is filled with the column whose values are counted against.
        /// </summary>
        private const string GetChildObjectsCountHeader = @"
    {0},
    COUNT(RELATION_DATA.VALUE)";

        /// <summary>
        /// Parent rows: the target id, the tag, and the OID of the object that holds the relation.
        /// </summary>
        private const string GetParentObjectsHeader = @"
    RELATION_DATA.VALUE, 
    RELATION_DATA.TAGID, 
    (SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = RELATION_DATA.OBJECTS_ID) OID";

        private const string GetParentObjectsCountHeader = @"
    {0},
    COUNT(RELATION_DATA.OBJECTS_ID)";



        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Never null once constructed, because the constructor rejects a null hub.
        /// </summary>
        private ConnectionPerfStub.SQLLogger.IPerformanceLoggerHub _PerformanceLoggerHub;


        #endregion

        #region IControl Members
        /// <summary>
        /// current transaction
        /// </summary>
        internal SqlTransaction _DatabaseTransaction;
        #endregion

        private readonly short ptBigBinary = 0x103;

    }
}
