/*
 * Sets up the MSSQL database provider and hands out connections. The constructor reads settings
 * and fills the large binary tag set, then checks and rebuilds the database schema through
 * Management, and only then derives the lock, isolation, transaction and full-text features. This
 * order matters because ValidateDatabaseSchema sets the server-version flag and the full-text flag
 * that those features copy. Blob values go to STREAM_DATA or BLOB_DATA depending on whether
 * filestream is in use and on the property tag. The static constructor reads the command timeout
 * once, and PrepareCommand applies it to each command.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.TraceSources;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;



namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
	public class Provider: IProvider, IDisposable
	{
		#region Fields

		/// <summary>
		/// Read from settings in the constructor. Only Write and ReadAndWrite create
		/// _ReaderWriterLock; for any other value the lock stays null.
		/// </summary>
		private ServerControlledLockType _ServerControlledLockType;
		private ReaderWriterLock _ReaderWriterLock;

		/// <summary>
		/// Passed to EnableSnapshotIsolation during schema validation, and only when the
		/// server-version flag is true.
		/// </summary>
		private bool _AllowSnapshotIsolation;
		
		/// <summary>
		/// An empty value, or "none" in any letter case, leaves the recovery model unchanged; any
		/// other value is passed to ChangeRecoveryModel.
		/// </summary>
		private string _RecoveryModel;

		private IsolationLevel _TransactionIsolationLevel;
		
		/// <summary>
		/// Exposed through Features. It is filled partly in the constructor and partly in
		/// ValidateDatabaseSchema, and it also stores the large binary tag set.
		/// </summary>
		private readonly ProviderFeatures _Features;
		/// <summary>
		/// Set from Management in ValidateDatabaseSchema. It gates snapshot isolation,
		/// ConcurrentWriteTransactionsExecution and FastObjectsRealtionForACL.
		/// </summary>
		private bool _ServerVersionNewerOrEqual_09_00_1399;

		/// <summary>
		/// True only when the full-data index setting is on and the server reports full text as
		/// installed.
		/// </summary>
		private bool _FullTextIndexEnabled;

		private string _ConnectionString;

		/// <summary>
		/// Timeout setting for all commands
		/// </summary>
		private static readonly int _CommandTimeout;

		#endregion Fields

		#region Methods

		internal ServerControlledLockType ServerControlledLockType
		{
			get { return _ServerControlledLockType; }
		}

		internal ReaderWriterLock ReaderWriterLock
		{
			get { return _ReaderWriterLock; }
		}


		internal IsolationLevel TransactionIsolationLevel
		{
			get
			{
				return _TransactionIsolationLevel;
			}
		}

		public bool BinaryDataUseFileStream { get; private set; }

		/// <summary>
		/// A tag goes to STREAM_DATA only when filestream is in use and the tag is in the large
		/// set. For example, with filestream off every tag maps to BLOB_DATA, and with it on an
		/// unlisted tag still maps to BLOB_DATA.
		/// </summary>
		public string GetBlobTableName(DS.TPropertyTag tag)
		{
			if (BinaryDataUseFileStream && IsInLargeBinaryPropertyTagSet(tag))
				return LargeBlobTableName;
			
			return SmallBlobTableName;
		}

		/// <summary>
		/// Unlike GetBlobTableName, this ignores tags: it returns STREAM_DATA whenever filestream
		/// is in use.
		/// </summary>
		public string BlobTableName
		{
			get
			{
				if (BinaryDataUseFileStream)
					return LargeBlobTableName;

				return SmallBlobTableName;
			}
		}

		public string LargeBlobTableName
		{
			get { return "STREAM_DATA"; }
		}

		public string SmallBlobTableName
		{
			get { return "BLOB_DATA"; }
		}

		/// <summary>
		/// Any exception from schema validation is traced by its message and rethrown, so
		/// construction fails and no lock or features are set up.
		/// </summary>
		public Provider(string connectionString, bool resetAdminPassword)
		{
			_Features = new ProviderFeatures();
			
			_Features.LazyBinaryStreamFetch = true;
			_Features.AtOnceBinaryStreamFetch = true;
			_Features.MaxBinaryPropertySizeForGetObjectPropertiesMethod = 32768L;
			_Features.MaxBinaryPropertySizeForWriteObjectPropertiesMethod = 2048L;
			
			//max for nvarchar index, if embeding binary data is required, move it to lazy loading!!!
			_Features.MaxStringPropertySize = 450;
			_Features.MoveObjectReferencesDestinationTagsValidation = false;
			
			
			TraceSource trsc = TraceSources.Main.Instance;
			trsc.TraceInformation(Resource.DBProviderMSSQLServerInitialisation);

			// Both this setting and the recovery model are read before ValidateDatabaseSchema,
			// because it consumes them.
			_AllowSnapshotIsolation = Settings.GetBool("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Transaction.AllowSnapshotIsolation", true);
	
			_RecoveryModel = Settings.GetString("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.RecoveryModel"
				, "none");

			_ConnectionString = connectionString;

			// Must come before schema validation, which passes the tag set to ConverterBlobStream.
			_FillLargeBinaryPropertyTagSet();

			try
			{
				ValidateDatabaseSchema(resetAdminPassword);
			}
			catch (Exception exception)
			{
				TraceSources.Main.Instance.TraceInformation(exception.Message);
				throw;
			}

            // When the setting is absent the lock type is None, so no reader-writer lock is
            // created.
            _ServerControlledLockType = Settings.GetEnum<ServerControlledLockType>(
                "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.ServerControlledTransactionLocks",
                ServerControlledLockType.None);

			switch (_ServerControlledLockType)
			{
				case ServerControlledLockType.Write:
				case ServerControlledLockType.ReadAndWrite:
					_ReaderWriterLock = new ReaderWriterLock();
					break;
			}
			
			_TransactionIsolationLevel = Settings.GetEnum<IsolationLevel>("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Transaction.IsolationLevel", 
				IsolationLevel.ReadCommitted);
			
			{
				Transactions.ProviderFeatures transactionFeatures = new Transactions.ProviderFeatures();
				transactionFeatures.Supported = true;
				transactionFeatures.TransactionSavePoints = true;
				// Copied after validation, so it reflects the server-version check made there.
				transactionFeatures.ConcurrentWriteTransactionsExecution = _ServerVersionNewerOrEqual_09_00_1399;
				transactionFeatures.StreamWorksInAutoTransaction = true;
                
				_Features.Transactions = transactionFeatures;
			}
			{
				FullDataIndex.ProviderFeatures fullDataIndexFeatures = new FullDataIndex.ProviderFeatures();
				// The value was decided during schema validation.
				fullDataIndexFeatures.Supported = FullTextIndexEnabled;
				fullDataIndexFeatures.ContentTypeMode = FullDataIndex.ContentTypeMode.DataFilters;
                
				_Features.FullDataIndex = fullDataIndexFeatures;	
			}
			_Features.FullDataSearchTagsCollection = new FullDataSearchTagsCollection();
			_Features.FastObjectsRealtionForACL = _ServerVersionNewerOrEqual_09_00_1399;

			trsc.TraceInformation(Resource.DBProviderLocksAndIsolation, _ServerControlledLockType, _TransactionIsolationLevel);
			trsc.TraceInformation(Resource.DBProviderMSSQLServerInitialised);
		}

		/// <summary>
		/// Creates the set inside _Features on first access, so this property and the features
		/// object share one set. Tags are compared with the PropertyTag equality comparer, not
		/// default equality.
		/// </summary>
		private HashSet<DS.TPropertyTag> _LargeBinaryPropertyTagSet
		{
			get
			{
				if(_Features.LargeBinaryPropertyTagSet == null)
					_Features.LargeBinaryPropertyTagSet = new HashSet<DS.TPropertyTag>(Converters.PropertyTag.EqualityComparer.Instance);

				return _Features.LargeBinaryPropertyTagSet;
			}
		}

		private void _FillLargeBinaryPropertyTagSet()
		{
			// If the setting is absent, the built-in list below is used.
			string setTags = Settings.GetString("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.LargeBinaryPropertyTagSet"
				//0x00210102 sets description
				//0x00780102 disposition str_safe
				//0x007D0102 mapi header
				//0x10000102 Body
				//0x10090102 Compressed_RTF
				//0x10130102 HTML
				//0x37010102 Attachment_data_bin
				//0x46030102 Rendering_position
				//0x68350102 extension
				//0x683C0102 object_items
				//0x70060102 user_certificate
				, "0xF0960102, 0xF0500102, 0xFF070102, 0x00210102, 0x00780102, 0x007D0102, 0x10000102, 0x10090102, 0x10130102, 0x37010102, 0x46030102, 0x509F0102, 0x68350102, 0x683C0102, 0x70060102, 0x7C080102, 0x7C090102"
				);
            
			if(string.IsNullOrEmpty(setTags))
				return;

			// Commas and semicolons both separate entries, and empty entries are dropped. For
			// example, "0xA;;0xB" yields two entries.
			string[] tagArray = setTags.Split(new[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);
            
			if(tagArray == null || tagArray.Length == 0)
				return;

			foreach (string tag in tagArray)
			{
				try
				{
					// Any entry that FromString throws on is skipped silently. Duplicates collapse
					// in the set.
					_LargeBinaryPropertyTagSet.Add(Converters.PropertyTag.FromString(tag.Trim()));
				}
				catch {}
			}
		}

		public bool IsInLargeBinaryPropertyTagSet(DS.TPropertyTag tag)
		{
			return _LargeBinaryPropertyTagSet.Contains(tag);
		}

		internal bool FullTextIndexEnabled
		{
			get { return _FullTextIndexEnabled; }
		}
		
		
		/// <summary>
		/// Uses one Management session for all checks, in this order: server version and snapshot
		/// isolation, recovery model, full-text decision, schema rebuild when the stored hash
		/// differs, filestream setup, blob conversion, then the default-object, architecture and
		/// admin-password steps.
		/// </summary>
		private void ValidateDatabaseSchema(bool resetAdminPassword)
		{
			using (var schemaManagement = new Management(_ConnectionString))
			{
				_Features.DatabaseType = schemaManagement.DatabaseType;
				_ServerVersionNewerOrEqual_09_00_1399 = schemaManagement.ServerVersionNewerOrEqual_09_00_1399;
				
				if (!ServerVersionNewerOrEqual_09_00_1399)
				{
					TraceSources.Main.Instance.TraceInformation(Resource.NoticeNotSupportSnaphot);
				}
				else
				{
					schemaManagement.EnableSnapshotIsolation(_AllowSnapshotIsolation);
				}
                
				if(!string.IsNullOrEmpty(_RecoveryModel) && string.Compare(_RecoveryModel, "none", true)!=0)
				{
					schemaManagement.ChangeRecoveryModel(_RecoveryModel);
				}
                
				
				System.Diagnostics.Trace.WriteLine(Resource.SMDBCheckingStarted);

				_FullTextIndexEnabled = Settings.FullDataIndexEnabled
										&& schemaManagement.FullTextIndexManagment.IsFullTextIndexSupported;
				if (_FullTextIndexEnabled)
				{
					TraceSources.Main.Instance.TraceVerbose("Fulltext index enabled.");
				}
				else
				{
					TraceSources.Main.Instance.TraceVerbose("Fulltext index disabled.");
				}

				// The hashes are compared case-insensitively. On a mismatch the full-text index is
				// dropped first, then every schema object is created.
				if (string.Compare(schemaManagement.CurrentSchemaHash, schemaManagement.Hash, true) != 0)
				{
					TraceSources.Main.Instance.TraceVerbose("DropFulltextIndex...");
					schemaManagement.FullTextIndexManagment.DropFulltextIndex();
					TraceSources.Main.Instance.TraceVerbose("DropFulltextIndex done");

					TraceSources.Main.Instance.TraceVerbose("schemaManagement.Create...");
					schemaManagement.Create.All();
					TraceSources.Main.Instance.TraceVerbose("schemaManagement.Create done");
				}

				// This result sets BinaryDataUseFileStream, which drives every later blob table
				// choice.
				BinaryDataUseFileStream = schemaManagement.InitializeFileStream();
                
				_Features.FileStreamAllowed = true;
				_Features.FileStreamEnabled = BinaryDataUseFileStream;

				// Runs after filestream initialisation, so it sees the final filestream state. The
				// large tags are passed as an array.
				schemaManagement.ConverterBlobStream(_LargeBinaryPropertyTagSet.ToArray());

				schemaManagement.DropDUROID();
				// Drops the index again when the feature is off in settings, even if the schema
				// hash matched.
				if (!Settings.FullDataIndexEnabled)
				{
					schemaManagement.FullTextIndexManagment.DropFulltextIndex();
				}


				//always ensure on database change
				schemaManagement.ValidateDefaultObjectOID();
				schemaManagement.ValidateOnNewArchitecture();

				if (resetAdminPassword)
				{
					schemaManagement.ResetAdminPassword();
				}

				TraceSources.Main.Instance.TraceInformation(Resource.SMDBCheckingFinished);
			}

			// Runs after the Management session is disposed and empties every SqlClient connection
			// pool in the process.
			SqlConnection.ClearAllPools();
		}
		#endregion Methods

		#region IConnectionFactory Members

		/// <summary>
		/// Builds a Connection bound to this provider. When per-call performance logging is on, the
		/// logging hub gets the minimum time and a folder under common application data; otherwise
		/// it gets false, 0 and a null folder.
		/// </summary>
		public IConnection CreateConnection(DS.OID userOID)
		{
			bool performanceLogginsEachCallEnabled;

			int minTimeMs = 0;
			string folderPath = null;
			if (Settings.PerformanceLogginsEachCallEnabled)
			{
				minTimeMs = Settings.PerformanceLogginsEachCallMinTime;
				folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dravodor-On-Line", "MSSQL.Provider.PerformanceLogs");
				performanceLogginsEachCallEnabled = true;
			}
			else
			{
				performanceLogginsEachCallEnabled = false;
			}
			var performanceLoggerHub = new DatabaseProvider.ConnectionPerfStub.SQLLogger.PerformanceLoggerHub(performanceLogginsEachCallEnabled, minTimeMs, folderPath);
				
			IConnection connection = new Connection(this, ConnectionString, userOID, performanceLoggerHub);
            
			// Settings is read a second time here. The wrapper uses the same folder and minimum
			// time that the hub received.
			if (Settings.PerformanceLogginsEachCallEnabled)
			{
				connection = new DatabaseProvider.ConnectionPerfStub.ConnectionWithPerformanceLogging(connection, folderPath, minTimeMs);
			}

			return connection;
		}

		public string ConnectionString
		{
			get { return _ConnectionString; }
		}

		public IProviderFeatures Features
		{
			get { return _Features; }
		}

		public void ClearConnectionsPool()
		{
		}

		#endregion IConnectionFactory Members

		#region IDisposable Members

		/// <summary>
		/// Only writes shutdown trace messages.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			
			TraceSources.Main.Instance.TraceInformation(Resource.ConnectionClosed);
			TraceSources.Main.Instance.TraceInformation(Resource.ProvidersWorkFinished);
		}

		#endregion IDisposable Members

		internal bool ServerVersionNewerOrEqual_09_00_1399
		{
			get { return _ServerVersionNewerOrEqual_09_00_1399; }
		}

		/// <summary>
		/// Converts DBStream from blob to filestream
		/// </summary>
		public void RequestBlobFileStreamConvertation()
		{
			// Throws ApplicationException when filestream was not turned on during schema
			// validation. Otherwise it opens a fresh Management session just for this request.
			if (!BinaryDataUseFileStream)
				throw new ApplicationException("FileStream not enabled");

			using (var schemaManagement = new Management(_ConnectionString))
			{
				schemaManagement.RequestFileStreamTablesConvertation();
			}
		}

		/// <summary>
		/// Reads the timeout once per process, before any PrepareCommand call. The default is 300,
		/// which ADO.NET treats as seconds.
		/// </summary>
		static Provider()
		{
			_CommandTimeout = Settings.GetInt("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Timeout", 300);
		}

		/// <summary>
		/// Sets the shared timeout on a command. Each command that should use it must be passed
		/// here.
		/// </summary>
		internal static void PrepareCommand(IDbCommand command)
		{
			command.CommandTimeout = _CommandTimeout;
		}
	}
}
