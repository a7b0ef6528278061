/*
 * Resolves object OID strings to numeric object IDs, looks up container relations, reads and opens
 * binary (BLOB_DATA) property values, and runs transactions that pair a database transaction with
 * a reader/writer lock. The public query methods first turn OIDs into IDs through ResolveOIDs or
 * _ResolveOIDIDs, which call GetOIDIDs and then _DoGetOIDIDs against the OBJECTS table, and then
 * put those IDs into SQL text. Every command runs on the connection's _DatabaseConnection and
 * _DatabaseTransaction. The nested Transaction sets _DatabaseTransaction when it starts a database
 * transaction and clears it on Commit, Rollback or Dispose, so commands see the current
 * transaction. A Transaction takes its lock in the constructor and releases it only through
 * Commit, Rollback or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Stream;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.TemplateLibrary;
using MySql.Data.MySqlClient;
using OID = DS.OID;
using String = System.String;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection :
        IConnection,
        IDisposable,
        IDataAccess,
        IControl,
        IFullDataIndexProvider,
        IFullDataIndexProvider2,
        IFullDataIndex
    {
        #region Operations

        /// <summary>
        /// For each input object, follows its relations whose tag is one of containerTags to the
        /// related objects, and returns the tags under which those objects point back at the input
        /// object. The result array has the same length and order as objectOIDs, and an entry stays
        /// null when no such relation exists. All objects are sent as one batch of SELECT
        /// statements, and each statement returns its position in the array as its first column.
        /// </summary>
        public TPropertyTag[][] GetObjectContainers(OID[] objectOIDs, TPropertyTag[] containerTags)
        {
            // An empty array is rejected with the same exception as null.
            if (objectOIDs == null || objectOIDs.Length == 0) throw new ArgumentNullException("objectOIDs");
            if (containerTags == null || containerTags.Length == 0) throw new ArgumentNullException("containerTags.Length");

            // Keys are positions in objectOIDs, taken from the first result column, not object
            // IDs.
            var idToChildren = new Dictionary<int, List<TPropertyTag>>();
            // {0} is the object's numeric ID and {1} is its position in objectOIDs. @strTags is
            // replaced as text after formatting and is not bound as a command parameter.
            const string QUERYTEMPLATE = @"
SELECT	
    {1}, TCHILDREN.TAGID
FROM	
    RELATION_DATA TPARENTS,
    RELATION_DATA TCHILDREN
WHERE	
    TPARENTS.OBJECTS_ID = {0}
AND
    TPARENTS.TAGID IN (@strTags)
AND
    TPARENTS.VALUE = TCHILDREN.OBJECTS_ID
AND
    TCHILDREN.VALUE = {0};";

            // An OID that is not found in OBJECTS resolves to -2, and that value is written into
            // its statement as it is.
            Dictionary<OID, Int32> oidids = ResolveOIDs(objectOIDs);
            // Each tag becomes a fixed eleven-character number, so tags 5 and -5 give
            // "00000000005,-0000000005".
            string strTags = _TagsToString(containerTags);
            StringBuilder queryText = new StringBuilder();
            for (Int32 i = 0; i < objectOIDs.Length; i++)
            {
                // For example, an object with ID 42 at position 1 produces "TPARENTS.OBJECTS_ID =
                // 42 … TCHILDREN.VALUE = 42" and selects the constant 1.
                string queryPart = string.Format(QUERYTEMPLATE, oidids[objectOIDs[i]], i);
                queryPart = queryPart.Replace("@strTags", strTags);
                queryText.Append(queryPart);
                queryText.AppendLine();
            }

            using (var dbCommand = new MySqlCommand(queryText.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(dbCommand);
                using (var dbReader = dbCommand.ExecuteReader())
                {
                    // Each appended statement yields its own result set, so NextResult is needed
                    // to read the rows of every object after the first.
                    do
                    {
                        while (dbReader.Read())
                        {
                            int id = dbReader.GetInt32(0);
                            List<TPropertyTag> children;
                            if (!idToChildren.TryGetValue(id, out children))
                                idToChildren[id] = children = new List<TPropertyTag>();
                            children.Add(PropertyTag.FromInt32(dbReader.GetInt32(1)));
                        }
                    } while (dbReader.NextResult());
                }
            }
            var result = new TPropertyTag[objectOIDs.Length][];

            // If objectOIDs is [A, B] and the only row read is (1, 17), result[0] stays null and
            // result[1] holds the tag built from 17.
            for (Int32 i = 0; i < result.Length; i++)
            {
                List<TPropertyTag> children;
                if (idToChildren.TryGetValue(i, out children))
                    result[i] = children.ToArray();
            }
            return result;
        }

        #region Stream support

        /// <summary>
        /// Returns the byte length of a binary property stored in BLOB_DATA for the given object
        /// and user. A non-binary tag type raises ArgumentException, and a missing value raises
        /// PropertyNotExist.
        /// </summary>
        public long GetBinaryProperyLength(OID objectOID, UserPropertyTag userPropertyTag)
        {
            if (PropertyTag.TypeRemoveFlags(userPropertyTag.Tag.Type) != DS.ptBinary.ConstVal)
                throw new ArgumentException("userPropertyTag");

            // ID 0 selects the rows of the default user and is kept when the user OID is empty or
            // unspecified.
            Int32 userObjectID = 0;
            if (!OIDExtensions.IsEmptyOrUnspecified(userPropertyTag.UserOID))
            {
                using (var dbCommand = new MySqlCommand(
string.Format(
@"SELECT ID FROM OBJECTS WHERE OID = '{0}'",
MySqlHelper.EscapeString(Converters.OID.ToString(userPropertyTag.UserOID))), _DatabaseConnection, _DatabaseTransaction))
                {
                    // A user OID with no OBJECTS row makes ExecuteScalar return null, and the
                    // unboxing cast then throws. That error and any query failure are reported as
                    // ArgumentException.
                    try
                    {
                        userObjectID = (Int32)(dbCommand.ExecuteScalar());
                    }
                    catch (Exception)
                    {
                        throw new ArgumentException("userPropertyTag");
                    }
                }
            }

            // The object is matched by its OID string through a join with OBJECTS, not by a
            // pre-resolved ID.
            int tagIndex = PropertyTag.ToInt32(userPropertyTag.Tag);
            using (var dbCommand = new MySqlCommand(
string.Format(
@"SELECT OCTET_LENGTH(VALUE) FROM BLOB_DATA TDATA, OBJECTS TOBJECTS WHERE TOBJECTS.OID = '{0}' AND TDATA.OBJECTS_ID = TOBJECTS.ID AND TDATA.TAGID = {1} AND TDATA.OBJECTS_USER_ID = {2} ",
MySqlHelper.EscapeString(Converters.OID.ToString(objectOID)),
tagIndex.ToString(),
userObjectID
), _DatabaseConnection, _DatabaseTransaction))
            {
                try
                {
                    // OCTET_LENGTH comes back as an integer (an int on MariaDB, a long on MySQL).
                    // A missing row or a NULL value gives another result, and any query error is
                    // swallowed, so all of these end in PropertyNotExist.
                    object value = dbCommand.ExecuteScalar();
                    if (value is long || value is int)
                        return Convert.ToInt64(value);
                }
                catch (Exception)
                {
                }
            }

            throw new PropertyNotExist();
        }

        /// <summary>
        /// Sets stream to the property's content. Read yields a read-only copy, and
        /// ReadAndWrite and CreateAndReadWrite yield a BinaryStream bound back to this connection.
        /// Multivalue tags are rejected.
        /// </summary>
        public void UpdateBinaryStream(OID objectOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag userPropertyTag, ref System.IO.Stream stream, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.StreamFetchKind fetchKind, BinaryStreamAccessMode binaryStreamAccessMode)
        {
            if (UserPropertyTag.IsMultivalue(userPropertyTag))
                throw new ArgumentException(Resource.OperationNotSupportMultiProperties);

            // Read mode first looks at cached properties. Only a cached binary value or a cached
            // "not found" error ends the method here, and any other cached result falls through to
            // the database query below.
            if (binaryStreamAccessMode == BinaryStreamAccessMode.Read)
            {
                // Read first tries the cached property values, so it may not reach the
                // database at all.
                ObjectProperty[][] props = GetObjectProperties(new OID[] { objectOID }, new UserPropertyTag[] { userPropertyTag });
                //Full cache read
                if ((props[0] != null) && (props[0][0].Value.Discriminator == DS.ptBinary.ConstVal))
                {
                    // With no stream supplied, the cached bytes are wrapped in a new MemoryStream
                    // positioned at 0.
                    if (stream == null)
                    {
                        stream = new MemoryStream(props[0][0].Value.GetbinVal());
                    }
                    else
                    {
                        // A supplied stream receives the bytes at its current position and is not
                        // rewound.
                        stream.Write(props[0][0].Value.GetbinVal(), 0, props[0][0].Value.GetbinVal().Length);
                    }
                    return;
                }

                //Fail cache read
                if ((props[0] != null) && (props[0][0].Value.Discriminator == DS.ptError.ConstVal) && (props[0][0].Value.GetlErr() == ErrorCode.ecNotFound))
                {
                    throw new PropertyNotExist();
                }
            }

            // Both OIDs are resolved in one lookup. If the user OID equals the object OID, they
            // share a single dictionary entry.
            var userOIDIds = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
            userOIDIds[userPropertyTag.UserOID] = -1;
            userOIDIds[objectOID] = -1;
            _ResolveOIDIDs(userOIDIds);

            // An unresolved user OID (-2) is treated as the default user ID 0. An unresolved
            // object OID stays -2 and goes into the query as it is.
            var userObjectID = (int)userOIDIds[userPropertyTag.UserOID];
            if (userObjectID < 0)
                userObjectID = 0;

            // The ID values are numbers written into the SQL text directly; only the INSERT below
            // uses bound parameters.
            string strSQL =
string.Format(
@"SELECT VALUE FROM BLOB_DATA WHERE OBJECTS_ID = {0} AND TAGID = {1} AND OBJECTS_USER_ID = {2}",
userOIDIds[objectOID],
PropertyTag.ToInt32(userPropertyTag.Tag),
userObjectID
);

            // The property bytes are copied into this temporary stream. Read returns the stream
            // directly, and the write modes wrap it in a BinaryStream.
            System.IO.Stream result = TemporaryStorageService.CreateStream();
            using (var dbCommand = new MySqlCommand(strSQL, _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(dbCommand);
                bool existsProperty;
                using (var dbReader = dbCommand.ExecuteReader())
                {
                    existsProperty = dbReader.Read();
                    // Only Read requires the row to exist. CreateAndReadWrite inserts it when written;
                    // ReadAndWrite creates the empty value below (callers write the body of an attachment
                    // they have just created, e.g. 190 DocumentsTask._CreateAttach, 135 DocTransfer).
                    if (!existsProperty && binaryStreamAccessMode == BinaryStreamAccessMode.Read)
                        throw new PropertyNotExist();
                    switch (binaryStreamAccessMode)
                    {
                        case BinaryStreamAccessMode.Read:
                            stream = result; // No write support for shared read access
                            break;
                        case BinaryStreamAccessMode.ReadAndWrite:
                        case BinaryStreamAccessMode.CreateAndReadWrite:
                            // The last argument is true whenever a BLOB_DATA row will exist when
                            // this method returns, either because one was read or because
                            // ReadAndWrite inserts an empty one below. It is false only for
                            // CreateAndReadWrite when no row exists yet.
                            stream = new BinaryStream(result, this, objectOID, userPropertyTag, userOIDIds, existsProperty || binaryStreamAccessMode == BinaryStreamAccessMode.ReadAndWrite);
                            break;
                    }

                    // The stream is rewound after the copy so the caller reads from the first
                    // byte. When no row exists, the stream stays empty.
                    if (existsProperty)
                    {

                        byte[] buffer = dbReader.GetValue(0) as byte[];
                        result.Write(buffer, 0, buffer.Length);

                        result.Position = 0;
                    }
                }
                // The insert runs only after the reader is disposed, because the connection allows
                // one open reader at a time. It stores an empty value so the row exists before the
                // caller writes to the BinaryStream.
                if (!existsProperty && binaryStreamAccessMode == BinaryStreamAccessMode.ReadAndWrite)
                    using (var insertCommand = new MySqlCommand("INSERT INTO BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES(@OBJECTS_ID, @TAGID, @OBJECTS_USER_ID, @VALUE)", _DatabaseConnection, _DatabaseTransaction))
                    {
                        insertCommand.Parameters.AddWithValue("@OBJECTS_ID", userOIDIds[objectOID]);
                        insertCommand.Parameters.AddWithValue("@TAGID", PropertyTag.ToInt32(userPropertyTag.Tag));
                        insertCommand.Parameters.AddWithValue("@OBJECTS_USER_ID", userObjectID);
                        insertCommand.Parameters.AddWithValue("@VALUE", new byte[0]);
                        PrepareCommand(insertCommand);
                        insertCommand.ExecuteNonQuery();
                    }
            }
        }

        #endregion

        #endregion

        #region Transaction support

        /// <summary>
        /// The lock is taken and the database transaction started inside the Transaction
        /// constructor. The caller must end the transaction with Commit, Rollback or Dispose to
        /// release the lock.
        /// </summary>
        public ITransaction BeginTransaction(bool bulkOperation, LockType transactionLockType)
        {
            return new Transaction(this, bulkOperation, transactionLockType);
        }

        /// <summary>
        /// Returns the SQL string representation of the IsolationLevel
        /// </summary>
        /// <param name="isolationLevel">IsolationLevel to be converted</param>
        /// <returns>SQL Statement part for setting the TransactionIsolationLevel</returns>
        private string _GetTransactionIsolationLevelAsString(System.Data.IsolationLevel isolationLevel)
        {
            // Gives the SQL keyword for each named isolation level. Unspecified and any other
            // value raise ArgumentException.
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
        /// True only between a database BeginTransaction and its release. Read transactions
        /// never set it.
        /// </summary>
        public bool InTransaction { get { return _DatabaseTransaction != null; } }

        #endregion

        #region Supporting subroutines

        /// <summary>
        /// Converts the tags to their Int32 form and uses the Int32 overload to insert them.
        /// </summary>
        private static void AddTagsParameter(MySqlCommand command, string name, TPropertyTag[] tags)
        {
            AddTagsParameter(command, name, PropertyTag.ToInt32s(tags));
        }

        /// <summary>
        /// Puts a comma-separated list of padded integers into the SQL text wherever name appears.
        /// The list is not a bound parameter. For example, tags [3, -7] replace the name with
        /// "00000000003,-0000000007", and an empty array replaces it with an empty string.
        /// </summary>
        private static void AddTagsParameter(MySqlCommand command, string name, Int32[] tags)
        {
            // Only plain-text commands are supported, because the replacement edits CommandText.
            if (command.CommandType != CommandType.Text)
                throw new InvalidOperationException();

            StringBuilder builder = new StringBuilder();
            for (Int32 j = 0; j < tags.Length; j++)
            {
                if (builder.Length != 0)
                {
                    builder.Append(",");
                }
                _AppendInts(builder, tags[j]);
            }
            // Every occurrence of name is replaced, including occurrences inside longer words.
            command.CommandText = command.CommandText.Replace(name, builder.ToString());
        }

        /// <summary>
        /// Converts the OIDs to strings and resolves them. The result is aligned with the input,
        /// and missing OIDs give -2.
        /// </summary>
        private Int32[] GetOIDIDs(params OID[] oids)
        {
            return GetOIDIDs(Converters.OID.ToStrings(oids));
        }

        /// <summary>
        /// Replaces the value of every key with the object ID found for that OID string. Keys are
        /// read into an array first, so the values can be overwritten while iterating.
        /// </summary>
        private void ResolveUserStringOIDIDs(Dictionary<string, Int64> oidids)
        {
            var userOIDs = oidids.GetKeyArray();
            var objectIDs = GetOIDIDs(userOIDs);
            for (int i = 0; i < userOIDs.Length; i++)
                oidids[userOIDs[i]] = objectIDs[i];
        }

        /// <summary>
        /// Resolves the strings in batches of at most 500 per query, appending results in order so
        /// that result[i] belongs to oids[i]. For example, 1203 strings run as batches of 500, 500
        /// and 203, and the buffer is reallocated only for the last batch.
        /// </summary>
        private Int32[] GetOIDIDs(params string[] oids)
        {
            var oidsCount = oids.Length;
            int buffLength = Math.Min(500, oidsCount);
            if (oidsCount <= 500)
                return _DoGetOIDIDs(oids);

            string[] buffer = new string[buffLength];
            var result = new List<Int32>();
            // When the batch size changes, the loop step changes with it. This happens only on the
            // last batch, where i + buffLength reaches oidsCount and ends the loop.
            for (int i = 0; i < oidsCount; i += buffLength)
            {
                buffLength = Math.Min(oidsCount - i, buffLength);
                if (buffer.Length != buffLength)
                    buffer = new string[buffLength];
                Array.Copy(oids, i, buffer, 0, buffLength);
                Int32[] partialResult = _DoGetOIDIDs(buffer);
                result.AddRange(partialResult);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns one ID per input string. A null or empty string, or one not found in OBJECTS,
        /// gives -2, and the default user OID gives 0 without a query. For example, ["x", "", "x",
        /// default] gives [id of x, -2, id of x, 0].
        /// </summary>
        private Int32[] _DoGetOIDIDs(params string[] oids)
        {
            if ((oids == null) || (oids.Length == 0))
            {
                return new int[0];
            }
            var oididsResult = new Int32[oids.Length];
            var stringToIndicies = new Dictionary<string, List<int>>(StringComparer.Ordinal);

            // Duplicate strings share one index list, so each distinct OID appears once in the IN
            // list and its ID fills every position where it occurs.
            for (int i = 0; i < oididsResult.Length; i++)
            {
                oididsResult[i] = -2;
                if (!string.IsNullOrEmpty(oids[i]))
                {
                    // The default user is matched by ordinal comparison with DefaultUserStringOID
                    // and is not looked up in the database.
                    if (string.CompareOrdinal(DefaultUserStringOID, oids[i]) == 0)
                    {
                        oididsResult[i] = 0;
                    }
                    else
                    {
                        List<int> indices;
                        if (!stringToIndicies.TryGetValue(oids[i], out indices))
                        {
                            indices = new List<int>();
                            stringToIndicies.Add(oids[i], indices);
                        }
                        indices.Add(i);
                    }
                }
            }
            // When nothing needs a lookup, the query is skipped and the preset -2 and 0 values are
            // returned.
            if (stringToIndicies.Count == 0)
                return oididsResult;

            // Each OID is escaped and quoted as a string literal in the IN list.
            var query = new StringBuilder();
            foreach (var kvp in stringToIndicies)
            {
                if (query.Length != 0)
                    query.Append(",");
                query.Append("'");
                query.Append(MySqlHelper.EscapeString(kvp.Key));
                query.Append("'");
            }
            query.Insert(0, "SELECT ID, OID FROM OBJECTS WHERE OID IN (");
            query.Append(")");
            using (var dbCommand = new MySqlCommand(query.ToString(), _DatabaseConnection, _DatabaseTransaction))
            {
                PrepareCommand(dbCommand);
                using (var dbReader = dbCommand.ExecuteReader())
                {
                    while (dbReader.Read())
                    {
                        var id = dbReader.GetInt32(0);
                        var uid = dbReader.GetString(1);
                        List<int> indices;
                        // Returned OIDs are matched ordinally, so a returned string that differs
                        // in any character from the requested one leaves those positions at -2.
                        if (stringToIndicies.TryGetValue(uid, out indices))
                        {
                            foreach (var index in indices)
                            {
                                oididsResult[index] = id;
                            }
                        }
                    }
                }
            }
            return oididsResult;
        }

        /// <summary>
        /// Builds a map from each distinct OID to its object ID. Duplicates collapse into one key,
        /// and unresolved OIDs map to -2.
        /// </summary>
        private Dictionary<OID, int> ResolveOIDs(OID[] parentObjectOIDs)
        {
            var result = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
            foreach (var item in parentObjectOIDs)
                result[item] = -2;

            _ResolveOIDIDs(result);
            return result;
        }

        /// <summary>
        /// Same as the single-array overload, but it flattens all the inner arrays into one map.
        /// </summary>
        private Dictionary<OID, int> ResolveOIDs(OID[][] parentObjectOIDs)
        {
            var result = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
            foreach (var container in parentObjectOIDs)
                foreach (var item in container)
                    result[item] = -2;

            _ResolveOIDIDs(result);
            return result;
        }

        /// <summary>
        /// Looks up every key in one call and writes the IDs back. Keys and results are paired by
        /// position in the key array.
        /// </summary>
        private void _ResolveOIDIDs(Dictionary<OID, int> oidids)
        {
            var notResolved = oidids.GetKeyArray();
            var resolved = GetOIDIDs(notResolved);
            for (int i = 0; i < notResolved.Length; i++)
                oidids[notResolved[i]] = resolved[i];
        }

        /// <summary>
        /// Joins the IDs with commas without padding, so [1, -2] gives "1,-2".
        /// </summary>
        private string _IntsToString(Int32[] oidIDs)
        {
            StringBuilder builder = new StringBuilder();
            for (Int32 j = 0; j < oidIDs.Length; j++)
            {
                if (builder.Length != 0)
                {
                    builder.Append(",");
                }
                builder.Append(oidIDs[j]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Writes each tag's Int32 form as an eleven-character padded number, comma-separated. An
        /// empty array gives an empty string.
        /// </summary>
        private string _TagsToString(UserPropertyTag[] tags)
        {
            StringBuilder builder = new StringBuilder();
            for (Int32 i = 0; i < tags.Length; i++)
            {
                if (builder.Length != 0)
                {
                    builder.Append(",");
                }
                var tagID = PropertyTag.ToInt32(tags[i].Tag);
                // D10 for negative values leaves room for the minus sign, so both signs come out
                // eleven characters wide, for example "-0000000005" and "00000000005".
                builder.AppendFormat(tagID < 0 ? "{0:D10}" : "{0:D11}", tagID);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Unlike the UserPropertyTag overload, this one returns an empty string for null as well
        /// as for an empty array.
        /// </summary>
        private string _TagsToString(TPropertyTag[] tags)
        {
            if (tags == null || tags.Length == 0)
                return String.Empty;

            StringBuilder builder = new StringBuilder();
            for (Int32 i = 0; i < tags.Length; i++)
            {
                if (builder.Length != 0)
                {
                    builder.Append(",");
                }
                var tagID = PropertyTag.ToInt32(tags[i]);
                builder.AppendFormat(tagID < 0 ? "{0:D10}" : "{0:D11}", tagID);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Appends all values as padded numbers separated by commas, with no leading comma.
        /// </summary>
        private static void _AppendInts(StringBuilder stringBuilder, params int[] values)
        {
            _AppendIntsEx(stringBuilder, 0, values.Length, values);
        }

        /// <summary>
        /// length works as the exclusive end index of the loop. With startIndex 0, as _AppendInts
        /// passes it, this equals the number of values written.
        /// </summary>
        private static void _AppendIntsEx(StringBuilder stringBuilder, int startIndex, int length, params int[] values)
        {
            for (var i = startIndex; i < length; i++)
            {
                if (i != startIndex)
                {
                    stringBuilder.Append(",");
                }
                stringBuilder.AppendFormat(values[i] < 0 ? "{0:D10}" : "{0:D11}", values[i]);
            }
        }

        /// <summary>
        /// The capacity of values.Length * 11 covers the padded digits; the commas grow the builder
        /// past that.
        /// </summary>
        private static string _AppendInts(params int[] values)
        {
            StringBuilder sb = new StringBuilder(values.Length * 11);
            _AppendInts(sb, values);
            return sb.ToString();
        }

        /// <summary>
        /// Computed once when the type is initialized, and used by _DoGetOIDIDs to map the default
        /// user to ID 0.
        /// </summary>
        private static readonly string DefaultUserStringOID = Converters.OID.ToString(UserPropertyTag.DefaultUserOID);
        #endregion

        /// <summary>
        /// Reports the same tag count for every object index.
        /// </summary>
        private class FillObjectPropertiesSiteSimple : IFillObjectPropertiesSite
        {
            public FillObjectPropertiesSiteSimple(Int32 tagsCount)
            {
                _TagsCount = tagsCount;
            }

            public Int32 GetTagsCount(Int32 objectIndex)
            {
                return _TagsCount;
            }

            private Int32 _TagsCount;
        }

        /// <summary>
        /// Reports the tag count of each object from its own row of the jagged tags array, so
        /// objectIndex must be within that array.
        /// </summary>
        private class FillObjectPropertiesSiteComplex : IFillObjectPropertiesSite
        {
            public FillObjectPropertiesSiteComplex(UserPropertyTag[][] tags)
            {
                _Tags = tags;
            }

            public Int32 GetTagsCount(Int32 objectIndex)
            {
                return _Tags[objectIndex].Length;
            }

            private UserPropertyTag[][] _Tags;
        }

        #region Reference info

        /// <summary>
        /// Holds a set of positions together with one PropertyResult for them.
        /// </summary>
        private class ReferenceInfo
        {
            private List<ThreeDimensionIndex> _Indexes = new List<ThreeDimensionIndex>();

            public List<ThreeDimensionIndex> Indexes { get { return _Indexes; } }

            public PropertyResult Result { get; set; }
        }

        /// <summary>
        /// Value-type position with three coordinates. Equality uses the default field comparison
        /// of value types.
        /// </summary>
        private struct ThreeDimensionIndex
        {
            public Int32 X;
            public Int32 Y;
            public Int32 Z;

            public ThreeDimensionIndex(Int32 x, Int32 y, Int32 z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            /// <summary>
            /// XOR of the three coordinates, so (1, 2, 3) and (3, 2, 1) both hash to 0.
            /// </summary>
            public override Int32 GetHashCode()
            {
                return X ^ Y ^ Z;
            }
        }
        #endregion

        /// <summary>
        /// Supplies the number of tags expected for each object index.
        /// </summary>
        private interface IFillObjectPropertiesSite
        {
            Int32 GetTagsCount(Int32 objectIndex);
        }

        /// <summary>
        /// Pairs an optional database transaction with an optional reader/writer lock. Which lock
        /// it takes depends on the requested LockType and the connection's
        /// ServerControlledLockType.
        /// </summary>
        private class Transaction : ITransaction
        {
            #region Supporting fields
            private LockType _TransactionLockType;
            private ReaderWriterLock _ReaderWriterLock;
            private ServerControlledLockType _ServerControlledLockType;
            /// <summary>
            /// -1 makes the lock calls wait without a timeout.
            /// </summary>
            private Int32 _LockLifeTime = -1;

            private Connection _Connection;
            /// <summary>
            /// Stays true until a database transaction has been started. Read transactions, and
            /// those without a configured isolation level, keep it true for their whole life.
            /// </summary>
            private Boolean _TransactionNotStarted = true;

            #endregion

            #region Constructors
            /// <summary>
            /// The lock object and its mode are copied from the connection. The order of steps is
            /// lock, then open the connection, then begin the database transaction.
            /// </summary>
            public Transaction(Connection connection, Boolean bulkOperation, LockType transactionLockType)
            {
                _Connection = connection;
                _ReaderWriterLock = connection._ReaderWriterLock;
                _ServerControlledLockType = connection._ServerControlledLockType;
                // The lock is held before any database work. If opening or beginning fails, the
                // error is traced, the lock is released and the exception is rethrown, so a failed
                // constructor leaves no lock held.
                _AcquireLock(transactionLockType);
                try
                {
                    // Only a Closed or Broken connection is reopened; any other state is used as
                    // it is.
                    if (_Connection._DatabaseConnection.State == ConnectionState.Closed || _Connection._DatabaseConnection.State == ConnectionState.Broken)
                    {
                        _Connection._DatabaseConnection.Open();
                    }

                    _BeginTransaction();
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("MySQL.Transaction.Transaction(): " + ex.ToString());
                    _ReleaseLock();
                    throw;
                }
            }

            private void _BeginTransaction()
            {
                // A database transaction is started only once, only when an isolation level is
                // configured, and never for Read. A Read transaction therefore runs
                // statements outside a database transaction.
                if (_TransactionNotStarted && _Connection._Provider.TransactionIsolationLevel != System.Data.IsolationLevel.Unspecified && _TransactionLockType != LockType.Read)
                {
                    _Connection._DatabaseTransaction = _Connection._DatabaseConnection.BeginTransaction(_Connection._Provider.TransactionIsolationLevel);
                    _TransactionNotStarted = false;
                }

            }

            #endregion

            /// <summary>
            /// Throws only after a started database transaction has been cleared by Commit,
            /// Rollback or Dispose. A transaction that never started one passes this check every
            /// time.
            /// </summary>
            private void _ValidateTransactionExistance()
            {
                if (_Connection._DatabaseTransaction == null && !_TransactionNotStarted)
                {
                    throw new InvalidOperationException("Transaction not exists or was terminated already.");
                }
            }

            #region Supporting subroutines

            /// <summary>
            /// Read takes the reader lock only in ReadAndWrite mode. The requested type is recorded
            /// even when no lock is taken, so _ReleaseLock can use the same rules to decide what to
            /// release.
            /// </summary>
            private void _AcquireLock(LockType transactionLockType)
            {
                if (_ReaderWriterLock != null)
                {
                    switch (transactionLockType)
                    {
                        case LockType.Read:
                            if (_ServerControlledLockType == ServerControlledLockType.ReadAndWrite)
                            {
                                TraceSources.TransactionRWLocks.Instance.TraceInformation("ReaderWriterLock.AcquireReaderLock");
                                _ReaderWriterLock.AcquireReaderLock(_LockLifeTime);
                            }
                            break;
                        case LockType.Write:
                            // Writers take the writer lock in every mode except None.
                            if (_ServerControlledLockType != ServerControlledLockType.None)
                            {
                                TraceSources.TransactionRWLocks.Instance.TraceInformation("ReaderWriterLock.AcquireWriterLock");
                                _ReaderWriterLock.AcquireWriterLock(_LockLifeTime);
                            }
                            break;
                        default:
                            break;
                    }
                }
                _TransactionLockType = transactionLockType;
            }

            /// <summary>
            /// Disposes and clears the connection's database transaction, tracing rather than
            /// throwing any error from Dispose. It then releases the lock that _AcquireLock took
            /// under the same mode rules.
            /// </summary>
            private void _ReleaseLock()
            {
                // Clearing the field in finally makes InTransaction false even when Dispose
                // throws.
                if (_Connection._DatabaseTransaction != null)
                {
                    try
                    {
                        _Connection._DatabaseTransaction.Dispose();
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Main.Instance.TraceError("MySQL.Transaction._ReleaseLock: " + ex.ToString());
                    }
                    finally
                    {
                        _Connection._DatabaseTransaction = null;
                    }
                }
                // Setting _ReaderWriterLock to null at the end makes later calls return here, so
                // the lock is released at most once.
                if (_ReaderWriterLock == null)
                    return;

                switch (_TransactionLockType)
                {
                    case LockType.Read:
                        if (_ServerControlledLockType == ServerControlledLockType.ReadAndWrite)
                        {
                            TraceSources.TransactionRWLocks.Instance.TraceInformation("ReaderWriterLock.ReleaseReaderLock");
                            _ReaderWriterLock.ReleaseReaderLock();
                        }
                        break;
                    case LockType.Write:
                        if (_ServerControlledLockType != ServerControlledLockType.None)
                        {
                            TraceSources.TransactionRWLocks.Instance.TraceInformation("ReaderWriterLock.ReleaseWriterLock");
                            _ReaderWriterLock.ReleaseWriterLock();
                        }
                        break;
                }
                _ReaderWriterLock = null;
            }

            #endregion

            #region ITransaction Members

            /// <summary>
            /// The lock is released in finally even when the rollback throws.
            /// </summary>
            public void Rollback()
            {
                _ValidateTransactionExistance();
                try
                {
                    if (null != _Connection._DatabaseTransaction)
                        _Connection._DatabaseTransaction.Rollback();
                }
                finally
                {
                    _ReleaseLock();
                }
            }

            /// <summary>
            /// The lock is released in finally even when the commit throws, so a failed commit also
            /// ends the transaction.
            /// </summary>
            public void Commit()
            {
                _ValidateTransactionExistance();
                try
                {
                    if (null != _Connection._DatabaseTransaction)
                        _Connection._DatabaseTransaction.Commit();
                }
                finally
                {
                    _ReleaseLock();
                }
            }

            public IConnection Connection
            {
                get { return _Connection; }
            }

            /// <summary>
            /// Acts only on an upgrade from Read to Write; any other combination changes nothing.
            /// </summary>
            public void Upgrade(LockType transactionLockType)
            {
                _ValidateTransactionExistance();
                if (_TransactionLockType == LockType.Read
                    && transactionLockType == LockType.Write)
                {
                    TraceSources.TransactionRWLocks.Instance.TraceInformation("ReaderWriterLock.UpgradeToWriterLock");
                    // In ReadAndWrite mode the held reader lock is upgraded. In other modes except
                    // None, Read took no lock, so the writer lock is acquired directly.
                    if (_ReaderWriterLock != null)
                    {
                        if (_ServerControlledLockType == ServerControlledLockType.ReadAndWrite)
                        {
                            _ReaderWriterLock.UpgradeToWriterLock(_LockLifeTime);
                        }
                        else
                        {
                            if (_ServerControlledLockType != ServerControlledLockType.None)
                            {
                                _ReaderWriterLock.AcquireWriterLock(_LockLifeTime);
                            }
                        }
                    }
                    _TransactionLockType = transactionLockType;
                    // After an upgrade from Read, a database transaction can now start if an
                    // isolation level is configured.
                    _BeginTransaction();
                }
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Rolls back an open database transaction. Otherwise it only releases the lock, so
            /// Dispose after Commit or Rollback does nothing more. Errors are traced and not
            /// rethrown.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (_Connection._DatabaseTransaction != null)
                    {
                        Rollback();
                    }
                    else
                    {
                        _ReleaseLock();
                    }
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("MySQL.Transaction.Dispose: " + ex.ToString());
                }
            }

            #endregion
        }
    }
}
