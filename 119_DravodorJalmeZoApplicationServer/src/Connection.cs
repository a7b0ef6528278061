using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Threading;
using MySql.Data.MySqlClient;

using System.Collections;

using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
	/// <summary>
	/// This is the JalmeZo data base connection interface object.
	/// A database connection should be created and closed on every user
	/// function (GetObject, etc...). With this way we can achieve better
	/// scalability.
	/// </summary>
	internal partial class Connection :
		IConnection,
		IDisposable,
		IDataAccess,
		Transactions.IControl,
		FullDataIndex.IFullDataIndexProvider,
		FullDataIndex.IFullDataIndexProvider2,
		FullDataIndex.IFullDataIndex
	{
		#region ACL operations

		/// <summary>
		/// This is the block (chank) size of reading the ACLs in one query for <see cref="GetACLInfos(DS.OID[])"/> method. If object OID array is longer than this, then the data reading is break into parts.
		/// </summary>
		private const int _ReadACLBulkSize = 2000;

		/// <summary>
		/// <see cref="IDataAccess.GetACLInfos(DS.OID[])"/>
		/// </summary>
		public byte[][] GetACLInfos(DS.OID[] objectOIDs)
		{
			// Chunks keep each IN list to at most 2000 IDs; 4500 OIDs run as 2000, 2000 and 500.
			// Chunk results are appended in order, so positions match the input. An empty array
			// runs no query and returns an empty array.
			int oidCount = objectOIDs.Length;
			// The objectOIDs array can be very long, so it's
			// necessary to use a block size (_ReadACLBulkSize), because this way only block size OIDs will be sent in one query.
			List<byte[]> result = new List<byte[]>();
			for (int i = 0; i < oidCount; i += _ReadACLBulkSize)
			{
				int chunkSize = Math.Min(_ReadACLBulkSize, oidCount - i);
				DS.OID[] oidChunk = new DS.OID[chunkSize];
				for (int j = 0; j < chunkSize; j++)
				{
					oidChunk[j] = objectOIDs[j + i];
				}
				result.AddRange(_GetACLInfosInternal(oidChunk));
			}
			return result.ToArray();
		}

		#region Implementation of GetACLInfos method
		/// <summary>
		/// Returns one entry per position of the chunk, in input order. Positions whose object has
		/// no ACL row stay null.
		/// </summary>
		private IEnumerable<byte[]> _GetACLInfosInternal(DS.OID[] objectOIDs)
		{
			int[] oidIDs = GetOIDIDs(objectOIDs);
			// Maps each object ID to every position it occupies, so an OID given twice gets the
			// same ACL value at both positions.
			Dictionary<int, List<int>> idIdx = new Dictionary<int, List<int>>();
			for (int i = 0; i < oidIDs.Length; i++)
			{
				List<int> list;
				if (!idIdx.TryGetValue(oidIDs[i], out list))
				{
					list = new List<int>();
					idIdx.Add(oidIDs[i], list);
				}
				list.Add(i);
			}
			string query = string.Format(_GetACLInfosQueryTemplate, _IntsToString(oidIDs));

			// Execute the query
			using (MySqlCommand cmd = new MySqlCommand(query, _DatabaseConnection, _DatabaseTransaction))
			{
				PrepareCommand(cmd);
				// Sized to the chunk, not to the number of rows read, so missing rows leave null
				// gaps instead of shifting later entries.
				byte[][] result = new byte[objectOIDs.Length][];
				using (MySqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int id = reader.GetInt32(0);
						List<int> idIndexes = idIdx[id];
						object val = reader.GetValue(1);
						foreach (int i in idIndexes)
						{
							// A NULL or non-binary VALUE column is stored as null.
							result[i] = val as byte[];
						}
					}
				}
				return result;
			}
		}

		const string _GetACLInfosQueryTemplate = @"SELECT OBJECTS_ID, VALUE FROM ACL WHERE OBJECTS_ID IN({0});";
		#endregion

		private int _WriteACLBulkSize => 200;

		#region Implementation of SetACLInfos method
		/// <summary>
		/// Renders bytes as an uppercase 0x literal; { 0x0A, 0xFF } gives "0x0AFF". Null gives
		/// NULL.
		/// </summary>
		static string _BinaryToString(byte[] p)
		{
			if (p == null)
			{
				return "NULL";
			}
			// Two characters per byte, plus two for the "0x" prefix.
			StringBuilder sb = new StringBuilder((p.Length * 2) + 2);
			sb.Append("0x");
			for (int i = 0; i < p.Length; i++)
			{
				sb.Append(p[i].ToString("X2"));
			}
			return sb.ToString();
		}
		#endregion

		/// <summary>
		/// <see cref="IDataAccess.SetACLInfos(DS.OID[], byte[][])"/>
		/// </summary>
		public void SetACLInfos(DS.OID[] objectOIDs, byte[][] bytes)
		{
			// An empty array would produce an empty IN list, so it returns before building any
			// query.
			if (objectOIDs.Length == 0)
			{
				return;
			}

			// Each statement ends with a newline so that many can be joined into one
			// multi-statement command.
			string insertTemplate = "INSERT ACL VALUES ({0}, {1});" + Environment.NewLine;
			string updateTemplate = "UPDATE ACL SET VALUE = {1} WHERE OBJECTS_ID = {0};" + Environment.NewLine;

			// Create a list of objects which have no entries in the ACL table, and store those that have.
			// Storing is aimed for speedup the next section.
			List<int> noACLEntryObjectIdx = new List<int>();
			// Used only as a set of positions whose object already has an ACL row; the values are
			// never read.
			Dictionary<int, object> objectDataIdx = new Dictionary<int, object>();
			// Position in objectOIDs to object ID, filled by the checking query and used by both
			// the update and insert passes.
			Dictionary<int, int> objectIdIdx = new Dictionary<int, int>();

			// We create two indices:
			// 1) The first index is the string index from the OID to the array indexes of the OID.
			// so the index will contains data in a format like {"0100000008555545A957BA00", 114 }
			// 2) The second index is the ID number of the object, which is assigned to the OID array index (1) like {2, 112}.
			// The update and insert queries use these ID numbers instead of the OID strings.
			Dictionary<string, List<int>> idxIdx = new Dictionary<string, List<int>>(StringComparer.InvariantCulture);
			// Even we have two indices, we have to use string oids for one more purpose: to join the ACL table to the object table for getting the ID that is not known when we got it.
			StringBuilder oidList = new StringBuilder();
			// Each distinct OID is added to the IN list once; repeated OIDs only add their
			// position to the existing list.
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				string oid = OID.ToString(objectOIDs[i]);
				List<int> idxs;
				if (!idxIdx.TryGetValue(oid, out idxs))
				{
					if (oidList.Length != 0) { oidList.Append(","); }
					oidList.Append("'");
					oidList.Append(oid);
					oidList.Append("'"); // Appending the single quote makes the OIDs be in the query like an SQL string.
					idxs = new List<int>();
					idxIdx.Add(oid, idxs);
				}
				idxs.Add(i);
			}

			// Create an index of the objects to be updated or inserted the ACL data.
			// Firstly, this query gathers the objects IDs by the given OIDs from the objects' table.
			// Secondly, if there is a row in the ACL table, then we store its object index for later update, and otherwise we store the object index for insert.
			// Basically this logic determines, which OID needs to be inserted, and which needs to be updated.
			string checkingQuery = string.Format(@"SELECT T1.OID, T1.ID, ACL.OBJECTS_ID FROM OBJECTS T1 LEFT OUTER JOIN ACL ON ACL.OBJECTS_ID = T1.ID WHERE T1.OID IN ({0})", oidList);
			// One row comes back per object found. A NULL ACL.OBJECTS_ID means no ACL row yet, so
			// the object goes to the insert pass; otherwise it goes to the update pass. OIDs with
			// no OBJECTS row return nothing and are neither inserted nor updated.
			using (MySqlCommand cmd = new MySqlCommand(checkingQuery, _DatabaseConnection, _DatabaseTransaction))
			{
				PrepareCommand(cmd);
				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						string oid = reader.IsDBNull(0) ? DS.OIDExtensions.ToStringRepresentation(OID.Unspecified) : reader.GetString(0);
						// The OID text read back must match the text built by OID.ToString above,
						// or this lookup throws.
						List<int> idxs = idxIdx[oid];
						if (reader.IsDBNull(2))
						{
							noACLEntryObjectIdx.AddRange(idxs);
						}
						else
						{
							foreach (int i in idxs)
							{
								objectDataIdx[i] = null;
							}
						}
						// Every position of the OID gets the ID, so both passes can resolve
						// duplicates by position.
						int id = reader.GetInt32(1);
						foreach (int i in idxs)
						{
							objectIdIdx[i] = id;
						}
					}
				}
			}

			// Update the objects which have ACL entries
			if (objectDataIdx.Count != 0)
			{
				// bytes is indexed by the same positions as objectOIDs, so the two arrays must
				// have matching order.
				StringBuilder updateList = new StringBuilder();
				int[] objectIndexes = new int[objectDataIdx.Count];
				objectDataIdx.Keys.CopyTo(objectIndexes, 0);
				int objectIndexesLength = objectIndexes.Length;
				// Up to 200 statements are sent per command; 450 updates run as 200, 200 and 50.
				for (int chunk = 0; chunk < objectIndexesLength; chunk += _WriteACLBulkSize)
				{
					int rowNum = Math.Min(_WriteACLBulkSize, objectIndexesLength - chunk);
					for (int i = 0; i < rowNum; i++)
					{
						int index = objectIndexes[i + chunk];
						updateList.AppendFormat(updateTemplate, objectIdIdx[index], _BinaryToString(bytes[index]));
					}
					using (MySqlCommand updateCommand = new MySqlCommand(updateList.ToString(), _DatabaseConnection, _DatabaseTransaction))
					{
						updateCommand.ExecuteNonQuery();
						// Cleared so the next chunk does not resend the statements of this one.
						updateList.Length = 0;
					}
				}
			}

			// Insert those objects which have no ACL entries
			if (noACLEntryObjectIdx.Count != 0)
			{
				StringBuilder insertList = new StringBuilder();
				int noACLEntryObjectIdxCount = noACLEntryObjectIdx.Count;
				// Same 200-statement chunking as the update pass. All positions of a duplicated
				// OID are inserted, each with its own bytes entry.
				for (int chunk = 0; chunk < noACLEntryObjectIdxCount; chunk += _WriteACLBulkSize)
				{
					int rowNum = Math.Min(_WriteACLBulkSize, noACLEntryObjectIdxCount - chunk);
					for (int i = 0; i < rowNum; i++)
					{
						int index = noACLEntryObjectIdx[i + chunk];
						insertList.AppendFormat(insertTemplate, objectIdIdx[index], _BinaryToString(bytes[index]));
					}
					using (MySqlCommand insertCommand = new MySqlCommand(insertList.ToString(), _DatabaseConnection, _DatabaseTransaction))
					{
						insertCommand.ExecuteNonQuery();
						insertList.Length = 0;
					}
				}
			}
		}
		#endregion

		#region Connection Object Life Cycle: Constructor, Dispose, Finilizer

		/// <summary>
		/// The OID of the performer of the object modification.
		/// </summary>
		private DS.OID _UserOID;

		/// <summary>
		/// The ID value of the <see cref="_UserOID"/>.
		/// </summary>
		private int _UserOIDID;

		/// <summary>
		/// The provider which this connection has been originated from.
		/// </summary>
		private readonly Provider _Provider;

		/// <summary>
		/// The underlying database connection.
		/// </summary>
		internal MySqlConnection _DatabaseConnection;

		private IPerformanceLoggerHub _PerformanceLoggerHub;

		private EventHandler _ConnectionDisposedEventHandler;

		private int _WritePropertiesBulkSize;

		private static string _QueryChildObjectsWithInheritedACLString;

		private static string _QueryObjectsWithDeepLevelString;

		const int _GetPropertiesBulkSize = 500;

		/// <summary>
		/// Create a connection to the JalmeZo data base server.
		/// </summary>
		/// <param name="userOID">The ID of the performer of the object modification.</param>
		/// <param name="connectionString">The connection string to the database.</param>
		public Connection(Provider provider, string connectionString, DS.OID userOID, IPerformanceLoggerHub loggerHub)
		{
			// Checked before the connection is opened, so a null logger leaves no open connection
			// behind.
			_PerformanceLoggerHub = loggerHub ?? throw new ArgumentNullException("loggerHub");
			_ReaderWriterLock = provider.ReaderWriterLock;
			_ServerControlledLockType = provider.ServerControlledLockType;
			_UserOID = userOID;
			_Provider = provider;
			_DatabaseConnection = new MySqlConnection(connectionString);
			// The connection must be open before SetUserOIDID, because resolving the user ID runs
			// a query.
			_DatabaseConnection.Open();
			// Disposing the MySQL connection raises this connection's Disposed event through
			// OnDisposed.
			_DatabaseConnection.Disposed += _DatabaseConnection_Disposed;
			try
			{
				SetUserOIDID();
			}
			catch
			{
				_DatabaseConnection.Dispose();
				throw;
			}
		}

		void _DatabaseConnection_Disposed(object sender, EventArgs e)
		{
			OnDisposed(e);
		}

		/// <summary>
		/// Resolves the ID value of the UserOID to work with this value instead the OID. This is much faster.
		/// </summary>
		void SetUserOIDID()
		{
			// The default user maps to ID 0 without a database lookup.
			if (OID.Equals(_UserOID, UserPropertyTag.DefaultUserOID))
			{
				_UserOIDID = 0;
			}
			else
			{
				_UserOIDID = GetOIDIDs(new DS.OID[] { _UserOID })[0];
				// A negative ID means the user OID has no object row, so the connection refuses to
				// work for that user.
				if (_UserOIDID < 0)
				{
					throw new ApplicationException(Resource.ConnectionNotAllowedUserNotExists);
				}
			}
		}

		#region Object Pool / Recycling
		/// <summary>
		/// Prepare the command for execute: this method is called automatically
		/// if the command is build through the ConnectionInterface.
		/// </summary>
		/// <param name="command">The command to execute.</param>
		internal void PrepareCommand(IDbCommand command)
		{
			MySQL.Provider.PrepareCommand(command);
		}

		/// <summary>
		/// Release the connection for other users (when JalmeZo is used as a 
		/// web service).
		/// </summary>
		public void Dispose()
		{
			// A second Dispose throws instead of being ignored.
			if (_DatabaseConnection == null)
			{
				throw new ObjectDisposedException(ToString());
			}

			try
			{
				_DatabaseConnection.Close();
				_DatabaseConnection.Dispose();
			}
			finally
			{
				// Cleared in finally so the connection counts as disposed even if Close or Dispose
				// throws.
				_DatabaseConnection = null;
			}
		}
		#endregion

		#endregion

		#region Connection State, Transaction state
		#region Lock managment

		/// <summary>
		/// Gets the connection interface object from which it has been originated.
		/// </summary>
		public IProvider Provider => _Provider;

		/// <summary>
		/// Gets or sets the OID of the performer of the object modification.
		/// </summary>
		public DS.OID UserOID
		{
			get
			{
				return _UserOID;
			}
			set
			{
				// Setting the same user again skips the ID lookup query.
				if (OID.Equals(_UserOID, value))
				{
					return;
				}
				var previousUserOID = _UserOID;
				var previousUserOIDID = _UserOIDID;
				_UserOID = value;
				// Each change of user resolves the new ID with a query and throws if that user has
				// no object.
				try
				{
					SetUserOIDID();
				}
				catch
				{
					_UserOID = previousUserOID;
					_UserOIDID = previousUserOIDID;
					throw;
				}
			}
		}

		/// <summary>
		/// Occurs when the underlying database connection has been disposed.
		/// </summary>
		event EventHandler IConnection.Disposed
		{
			add
			{
				_ConnectionDisposedEventHandler += value;
			}
			remove
			{
				_ConnectionDisposedEventHandler -= value;
			}
		}

		void OnDisposed(EventArgs e)
		{
			// Checked because a field-backed event is null while it has no subscribers.
			if (_ConnectionDisposedEventHandler != null)
			{
				_ConnectionDisposedEventHandler(this, e);
			}
		}
		#endregion

		#region IteratorCaches managment

		private ServerControlledLockType _ServerControlledLockType;
		/// <summary>
		/// The reader-writer lock of the provider.
		/// </summary>
		private ReaderWriterLock _ReaderWriterLock;
		#endregion

		#region Transaction managment
		/// <summary>
		/// Internal reference to the current database transaction.
		/// </summary>
		internal MySqlTransaction _DatabaseTransaction;
		#endregion

		#endregion

		#region ClearStorage method
		public void ClearStorage()
		{
			// Uses its own management object built from the provider's connection string, not this
			// connection or its transaction.
			using (Management management = new Management(Provider.ConnectionString))
			{
				management.Drop.All();
			}
		}
		#endregion

		#region GetObjectsExistance method
		/// <summary>
		/// This is the block (chank) size of select query of the object IDs. 
		/// If object OID array is longer than this block size, then the data reading is broken into parts.
		/// </summary>
		const int _GetOIDIDsBulkSize = 500;

		/// <summary>
		/// Gets an array of boolean values where each contains whether the corresponding object (identified by OID) exists in the data base or not.
		/// </summary>
		/// <param name="oids">The unique IDs of the objects.</param>
		/// <returns>An array of boolean value.</returns>
		public bool[] GetObjectsExistance(DS.OID[] oids)
		{
			// The object and oid count in this array of objects.
			if (oids.Length == 0) {
				// Returns before the query, since an empty IN list is not valid SQL.
				return new bool[0];
			}

			// Maps each OID string to all its positions, so duplicates are reported together.
			Dictionary<string, List<int>> resolver = new Dictionary<string, List<int>>();
			string[] strOid = OID.ToStrings(oids);
			StringBuilder expr = new StringBuilder();
			int index = 0;
			foreach (string oid in strOid) {
				List<int> indexes;
				if (resolver.TryGetValue(oid, out indexes)) {
					indexes.Add(index++);
				} else {
					indexes = new List<int>();
					resolver[oid] = indexes;
					indexes.Add(index++);

					// Add the keys.
					if (expr.Length != 0) {
						expr.Append(", ");
					}
					// Each distinct OID appears once in the IN list.
					expr.AppendFormat("'{0}'", oid);
				}
			}

			// Finilize the SQL expression.
			expr.Insert(0, "SELECT OID FROM OBJECTS WHERE OID IN( ");
			expr.Append(")");

			// Execute the query
			using (MySqlCommand command = new MySqlCommand(expr.ToString(), _DatabaseConnection, _DatabaseTransaction)) {
				PrepareCommand(command);
				// Entries default to false, so OIDs missing from OBJECTS stay false.
				bool[] result = new bool[oids.Length];
				using (MySqlDataReader reader = command.ExecuteReader()) {
					while (reader.Read()) {
						string oid = reader.GetString(0);
						List<int> indexes;
						// Rows whose OID text does not match any key are ignored.
						if (resolver.TryGetValue(oid, out indexes)) {
							foreach (int i in indexes) {
								result[i] = true;
							}
						}
					}
				}
				return result;
			}
		}
		#endregion

		#region GetObjectSizes method
		/// <summary>
		/// This query gets the size of the property values (of every value table) for the objects which IDs are given.
		/// </summary>
		const string _ObjectSizesQueryTemplate = @"
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + OCTET_LENGTH(DATA.VALUE)) FROM BLOB_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 1) FROM BOOL_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM CURRENCY_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM DOUBLE_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM FILETIME_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 4) FROM FLOAT_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 8) FROM INT64_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 4) FROM INT_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + 2) FROM SHORT_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4 + OCTET_LENGTH(DATA.VALUE)) FROM STRING_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;
	SELECT	DATA.OBJECTS_ID, SUM(4 + 4 + 4 + 4) FROM RELATION_DATA DATA WHERE DATA.OBJECTS_ID IN ( {0} ) GROUP BY DATA.OBJECTS_ID;";

		/// <summary>
		/// Each stored value counts 16 bytes of row overhead plus its value size. An INT value adds
		/// 20, a 10-byte string adds 26, a relation adds 16. Totals from all tables are summed per
		/// object.
		/// </summary>
		public long[] GetObjectSizes(params DS.OID[] objectOIDs)
		{
			long[] result = new long[objectOIDs.Length];
			Dictionary<DS.OID, int> oidresolver = ResolveOIDs(objectOIDs);
			StringBuilder cmdText = new StringBuilder();
			Dictionary<int, List<int>> idresolver = new Dictionary<int, List<int>>();
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				// Every input OID must be present in the resolver, or this indexer throws.
				int objectID = oidresolver[objectOIDs[i]];
				List<int> indexes;
				if (!idresolver.TryGetValue(objectID, out indexes))
				{
					indexes = new List<int>();
					idresolver[objectID] = indexes;
				}
				indexes.Add(i);
			}

			// The same ID list is placed into all eleven statements of the template.
			cmdText.AppendFormat(_ObjectSizesQueryTemplate, _AppendInts(Sets.GetValueArray(oidresolver)));

			// Execute the query
			using (MySqlCommand command = new MySqlCommand(cmdText.ToString(), _DatabaseConnection, _DatabaseTransaction))
			{
				PrepareCommand(command);
				using (MySqlDataReader reader = command.ExecuteReader())
				{
					// One result set comes per value table, so the reader walks through all of
					// them with NextResult.
					do
					{
						while (reader.Read())
						{
							// A NULL sum is skipped so it does not throw in GetInt32.
							if (!reader.IsDBNull(1))
							{
								foreach (int i in idresolver[reader.GetInt32(0)])
								{
									// Objects that appear in no table keep a size of 0. Duplicated
									// OIDs each get the full total.
									result[i] += reader.GetInt32(1);
								}
							}
						}
					}
					while (reader.NextResult());
				}
			}

			return result;
		}
		#endregion

		#region GetObjectSimplePropertyTags method
		/// <summary>
		/// This query (utilizing the fact that MySQL can execute multiple queries by returning multiple result sets) gets the property tag of the properties whos value storaged in bool_data, string_data, int64_data, short_data, int_data, float_data, currency_data, filetime_data, double_data, blob_data tables.
		/// </summary>
		const string _ObjectSimplePropertyTagsQueryTemplate = @"
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM BOOL_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM STRING_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM INT64_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM SHORT_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM INT_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM FLOAT_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM CURRENCY_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM FILETIME_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM DOUBLE_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );
SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID, (SELECT OID FROM OBJECTS WHERE ID = TAGS.OBJECTS_USER_ID) OID FROM BLOB_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );";

		/// <summary>
		/// Positions of OIDs that resolve to a negative ID, and of objects with no simple
		/// properties, stay null in the result.
		/// </summary>
		public UserPropertyTag[][] GetObjectSimplePropertyTags(DS.OID[] objectOIDs)
		{
			Dictionary<int, HashSet<UserPropertyTag>> resolver = new Dictionary<int, HashSet<UserPropertyTag>>();
			StringBuilder cmdText = new StringBuilder();
			Dictionary<DS.OID, int> enumResolver = ResolveOIDs(objectOIDs);
			Dictionary<int, List<int>> idresolver = new Dictionary<int, List<int>>();
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				int objectID;
				// Removed from the resolver so the negative ID is not put into the IN list.
				if (!enumResolver.TryGetValue(objectOIDs[i], out objectID) || objectID < 0)
				{
					enumResolver.Remove(objectOIDs[i]);
					continue;
				}
				List<int> indexes;
				if (!idresolver.TryGetValue(objectID, out indexes))
				{
					indexes = new List<int>();
					idresolver[objectID] = indexes;
				}
				indexes.Add(i);
			}

			// Skips the query when no OID resolved, because an empty IN list is not valid SQL.
			if (enumResolver.Count != 0)
			{
				cmdText.AppendFormat(_ObjectSimplePropertyTagsQueryTemplate, _AppendInts(Sets.GetValueArray(enumResolver)));
				using (MySqlCommand command = new MySqlCommand(cmdText.ToString(), _DatabaseConnection, _DatabaseTransaction))
				{
					PrepareCommand(command);
					using (MySqlDataReader reader = command.ExecuteReader())
					{
						do
						{
							while (reader.Read())
							{
								List<int> indexes = idresolver[reader.GetInt32(0)];
								// A NULL user OID becomes OID.Unspecified, so tags without a user
								// still compare equal to each other.
								UserPropertyTag pt = new UserPropertyTag { Tag = Converters.PropertyTag.FromInt32(reader.GetInt32(1)), UserOID = reader.IsDBNull(2) ? OID.Unspecified : OID.FromString(reader.GetString(2)) };
								foreach (int i in indexes)
								{
									HashSet<UserPropertyTag> tagCollection;
									if (!resolver.TryGetValue(i, out tagCollection))
									{
										// The set removes the same tag and user that arrive from
										// more than one result set.
										resolver[i] = tagCollection = new HashSet<UserPropertyTag>();
									}
									tagCollection.Add(pt);
								}
							}
						}
						while (reader.NextResult());
					}
				}
			}

			// Indexed by input position; only positions that received at least one tag get an
			// array.
			UserPropertyTag[][] result = new UserPropertyTag[objectOIDs.Length][];
			foreach (KeyValuePair<int, HashSet<UserPropertyTag>> item in resolver)
			{
				result[item.Key] = new UserPropertyTag[item.Value.Count];
				item.Value.CopyTo(result[item.Key]);
			}
			return result;
		}
		#endregion

		#region GetObjectContainerPropertyTags method
		/// <summary>
		/// This query gets the property tag of the properties whos values stored in the relation_data table.
		/// </summary>
		const string _ObjectContainerPropertyTagsQueryTemplate = @"SELECT DISTINCT TAGS.OBJECTS_ID, TAGS.TAGID FROM RELATION_DATA TAGS WHERE TAGS.OBJECTS_ID IN ( {0} );";

		/// <summary>
		/// Same rules as GetObjectSimplePropertyTags, but reads only RELATION_DATA and returns bare
		/// tags without user OIDs.
		/// </summary>
		public DS.TPropertyTag[][] GetObjectContainerPropertyTags(DS.OID[] objectOIDs)
		{
			Dictionary<int, HashSet<DS.TPropertyTag>> resolver = new Dictionary<int, HashSet<DS.TPropertyTag>>();
			StringBuilder cmdText = new StringBuilder();
			Dictionary<DS.OID, int> enumResolver = ResolveOIDs(objectOIDs);
			Dictionary<int, List<int>> idresolver = new Dictionary<int, List<int>>();
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				int objectID;
				if (!enumResolver.TryGetValue(objectOIDs[i], out objectID) || objectID < 0)
				{
					enumResolver.Remove(objectOIDs[i]);
					continue;
				}
				List<int> indexes;
				if (!idresolver.TryGetValue(objectID, out indexes))
				{
					indexes = new List<int>();
					idresolver[objectID] = indexes;
				}
				indexes.Add(i);
			}

			if (enumResolver.Count != 0)
			{
				cmdText.AppendFormat(_ObjectContainerPropertyTagsQueryTemplate, _AppendInts(Sets.GetValueArray(enumResolver)));
				using (MySqlCommand command = new MySqlCommand(cmdText.ToString(), _DatabaseConnection, _DatabaseTransaction))
				{
					PrepareCommand(command);
					using (MySqlDataReader reader = command.ExecuteReader())
					{
						do
						{
							while (reader.Read())
							{
								List<int> indexes = idresolver[reader.GetInt32(0)];
								DS.TPropertyTag pt = Converters.PropertyTag.FromInt32(reader.GetInt32(1));
								foreach (int i in indexes)
								{
									HashSet<DS.TPropertyTag> tagCollection;
									if (!resolver.TryGetValue(i, out tagCollection))
									{
										// Uses the tag comparer so that equal tags from different
										// rows appear only once.
										resolver[i] = tagCollection = new HashSet<DS.TPropertyTag>(Converters.PropertyTag.EqualityComparer.Instance);
									}
									tagCollection.Add(pt);
								}
							}
						}
						while (reader.NextResult());
					}
				}
			}

			// Positions with no relation tags, or with unresolved OIDs, stay null.
			DS.TPropertyTag[][] result = new DS.TPropertyTag[objectOIDs.Length][];
			foreach (KeyValuePair<int, HashSet<DS.TPropertyTag>> item in resolver)
			{
				result[item.Key] = new DS.TPropertyTag[item.Value.Count];
				item.Value.CopyTo(result[item.Key]);
			}
			return result;
		}
		#endregion

		/// <summary>
		/// A template for querying the parent objects of a given object with no tags.
		/// </summary>
		const string GetParentObjectsQueryTemplate = @"
SELECT 
{0}
FROM 
    RELATION_DATA 
WHERE 
    RELATION_DATA.VALUE IN (@strOIDs)";

		/// <summary>
		/// A template for querying the parent objects of a given object with include tags.
		/// </summary>
		const string GetParentObjectsByIncludeTagsQueryTemplate = @"
SELECT 
{0}
FROM 
    RELATION_DATA 
WHERE 
    RELATION_DATA.VALUE IN (@strOIDs)
AND
	RELATION_DATA.TAGID IN (@strTags)";

		/// <summary>
		/// A template for querying the parent objects of a given object with exclude tags.
		/// </summary>
		const string GetParentObjectsByExcludeTagsQueryTemplate = @"
SELECT 
{0}
FROM 
    RELATION_DATA 
WHERE 
    RELATION_DATA.VALUE IN (@strOIDs)
AND
	RELATION_DATA.TAGID NOT IN (@strTags)";

		/// <summary>
		/// A template for querying the child objects of a given object with no tags.
		/// </summary>
		const string GetChildObjectsQueryTemplate = @"
SELECT	
{0}
FROM
	RELATION_DATA
WHERE
    RELATION_DATA.OBJECTS_ID IN (@strOIDs)";

		/// <summary>
		/// A template for querying the child objects of a given object with include tags.
		/// </summary>
		const string GetChildObjectsByIncludeTagsQueryTemplate = @"
SELECT	
{0}
FROM
    RELATION_DATA
WHERE
    RELATION_DATA.OBJECTS_ID IN (@strOIDs)
AND
    RELATION_DATA.TAGID IN (@strTags)";

		/// <summary>
		/// A template for querying the child objects of a given object with exclude tags.
		/// </summary>
		const string GetChildObjectsByExcludeTagsQueryTemplate = @"
SELECT	
{0}
FROM
    RELATION_DATA
WHERE
    RELATION_DATA.OBJECTS_ID IN (@strOIDs)
AND
    RELATION_DATA.TAGID NOT IN (@strTags)";

		/// <summary>
		/// A snippet of a query for the child OIDs, their tags and their container's OIDs.
		/// </summary>
		const string GetChildObjectsHeader = @"
    RELATION_DATA.OBJECTS_ID,
    RELATION_DATA.TAGID,
    (SELECT OID FROM OBJECTS WHERE ID = RELATION_DATA.VALUE) OID";

		/// <summary>
		/// A snippet of a query for the number of children.
		/// </summary>
		const string GetChildObjectsCountHeader = @"
    {0},
    COUNT(RELATION_DATA.VALUE)";

		/// <summary>
		/// A snippet of a query for the parent OIDs, their tags and their container's OIDs.
		/// </summary>
		const string GetParentObjectsHeader = @"
    RELATION_DATA.VALUE, 
    RELATION_DATA.TAGID, 
    (SELECT OID FROM OBJECTS WHERE ID = RELATION_DATA.OBJECTS_ID) OID";

		/// <summary>
		/// A snippet of a query for the number of parents.
		/// </summary>
		const string GetParentObjectsCountHeader = @"
    {0},
    COUNT(RELATION_DATA.OBJECTS_ID)";
	}
}
