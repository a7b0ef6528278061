/*
 * Sets up the MySQL database provider. The constructor fills a feature set with fixed limits,
 * reads settings and normalizes the connection string. It can also start a local mysqld, then
 * validates the schema and rebuilds it when its hash differs, and only after that reads the lock
 * and isolation settings. CreateConnection hands out connections built from the normalized string,
 * optionally wrapped for per-call performance logging, and Dispose stops a local server again
 * through mysqladmin. The command timeout is read once per process and applied by PrepareCommand
 * to each command passed to it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    public class Provider : IProvider, IDisposable
    {
        #region Static

        /// <summary>
        /// Runs once before Provider is first used; the setting is in seconds, so the default 5*60
        /// gives 300 s, and later changes to the setting are not picked up.
        /// </summary>
        static Provider()
        {
            //MySql timeout in seconds [300 s = 5 min]
            _CommandTimeout = Settings.GetInt("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Timeout", 5*60);
        }

        /// <summary>
        /// Only commands passed here get the process-wide timeout; other commands keep whatever
        /// timeout they already have.
        /// </summary>
        internal static void PrepareCommand(IDbCommand command)
        {
            command.CommandTimeout = _CommandTimeout;
        }

        #endregion

        #region Trace

        /// <summary>
        /// Assigned only by the static constructor.
        /// </summary>
        private static readonly int _CommandTimeout;

        #endregion

        #region Locks

        /// <summary>
        /// Read from settings after schema validation; it decides whether ReaderWriterLock is
        /// created at all.
        /// </summary>
        internal ServerControlledLockType ServerControlledLockType
        {
            get { return _ServerControlledLockType; }
        }
        private ServerControlledLockType _ServerControlledLockType;

        /// <summary>
        /// Null unless the lock type is Write or ReadAndWrite; callers must check
        /// ServerControlledLockType before using it.
        /// </summary>
        internal ReaderWriterLock ReaderWriterLock
        {
            get { return _ReaderWriterLock; }
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Defaults to ReadCommitted when the setting is absent.
        /// </summary>
        internal IsolationLevel TransactionIsolationLevel
        {
            get { return _TransactionIsolationLevel; }
        }

        #endregion

        #region Constructors

        public const string EMBEDDED_MODE = "Embedded";
        public const string SSL_MODE = "SslMode";
        public const string SSL_MODE_NONE = "Disabled";

        public Provider(string connectionString, bool resetAdminPassword)
        {

            // The limits set here are fixed, while MaxAllowedCommandSize, DatabaseType,
            // Transactions and the full-data index features are filled in later by the constructor
            // and ValidateDatabaseSchema.
            _Features = new ProviderFeatures();
            _Features.LazyBinaryStreamFetch = true;
            _Features.AtOnceBinaryStreamFetch = true;
            // Caps of 32 KiB (32768 bytes) for reading and 2 KiB (2048 bytes) for writing binary
            // properties through the property methods.
            _Features.MaxBinaryPropertySizeForGetObjectPropertiesMethod = 1024 * 32;
            _Features.MaxBinaryPropertySizeForWriteObjectPropertiesMethod = 1024 * 2;
            _Features.MaxStringPropertySize = 1024;
            _Features.MoveObjectReferencesDestinationTagsValidation = false;

            TraceSources.Main.Instance.TraceInformation(Resource.DBProviderMySQLServerInitialisation);

            // Target server max_allowed_packet in bytes, default 64 MiB (67108864);
            // ValidateDatabaseSchema tries to raise the server value to this.
            _MaxAllowedPacket = Settings.GetInt(
                "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySql.Transaction.max_allowed_packet", 64 * 1024 * 1024);

            _AllowSnapshotIsolation = Settings.GetBool(
                "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Transaction.AllowSnapshotIsolation",
                true);

            // This falls back to SSL_MODE_NONE, so an unset setting reads as "Disabled".
            _RecoveryModel = Settings.GetString("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.RecoveryModel",
                                                SSL_MODE_NONE);

            // The caller's string is kept verbatim unless a key below has to be removed or added.
            _ConnectionString = connectionString;
            var connectionStringBuilder = new System.Data.Common.DbConnectionStringBuilder();
            connectionStringBuilder.ConnectionString = connectionString;

            var needUpdateConnectionString = false;

            object key;
            bool embeddedDB;
            // Embedded is a provider-only key. A value Boolean.TryParse accepts (true or false,
            // any case) sets the mode and is stripped so the driver never sees it, while an
            // unparsable value leaves the key in place and the mode off.
            if (connectionStringBuilder.TryGetValue(EMBEDDED_MODE, out key) && Boolean.TryParse((string)key, out embeddedDB))
            {
                _Embedded = embeddedDB;
                connectionStringBuilder.Remove(EMBEDDED_MODE);
                needUpdateConnectionString = true;
            }


            // When SslMode is missing it is set to Disabled (MySql.Data's name for no TLS), so a
            // server without TLS can still be reached; an explicit value is kept as given.
            if (!connectionStringBuilder.ContainsKey(SSL_MODE))
            {
                connectionStringBuilder.Add(SSL_MODE, SSL_MODE_NONE);
                needUpdateConnectionString = true;
            }

            if (needUpdateConnectionString)
            {
                // Rebuilding through the builder rewrites the whole string in the builder's own
                // format, which is why it happens only when a key changed.
                _ConnectionString = connectionStringBuilder.ToString();
            }

            // The local server has to be started here, before ValidateDatabaseSchema opens its
            // first connection.
            if (_Embedded)
            {
                TraceSources.Main.Instance.TraceInformation("MySQL Provider Embedded=true");
                // Paths are resolved from the folder of the application configuration file: my.ini
                // sits beside it and the MySQL folder is two levels up.
                var currentDirectory = Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                var myIni = Path.Combine(currentDirectory, "my.ini");
                if (File.Exists(myIni))
                {
                    var mySqlServerExe = Path.Combine(currentDirectory, "..\\..\\MySQL\\bin\\mysqld.exe");
                    if (Directory.Exists(Path.Combine(currentDirectory, "..\\..\\MySQL")))
                    {
                        var args = String.Format("--defaults-file=\"{0}\"", myIni);
                        // Disposing the Process object only releases its handle; mysqld keeps
                        // running after this block and is not waited for.
                        using (var mysqld = new Process()
                            {StartInfo = {FileName = mySqlServerExe, Arguments = args}})
                        {
                            mysqld.Start();
                        }
                        TraceSources.Main.Instance.TraceInformation("MySQL Provider start mysqld server done");
                    }
                    else
                    {
                        TraceSources.Main.Instance.TraceInformation(Resource.NotInstallBuiltInMYSQLText);
                    }
                }
                else
                {
                    TraceSources.Main.Instance.TraceInformation(String.Format(Resource.CannotMyINIFileText, currentDirectory));
                }
            }

            // Runs before the lock and isolation settings are read, so an exception from
            // validation leaves the constructor before they are set.
            ValidateDatabaseSchema(resetAdminPassword);
            TraceSources.Main.Instance.TraceInformation("MySQL Provider ValidateDatabaseSchema() done");

            _ServerControlledLockType = Settings.GetEnum(
                "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.ServerControlledTransactionLocks",
                ServerControlledLockType.None);

            switch (_ServerControlledLockType)
            {
                case ServerControlledLockType.ReadAndWrite:
                case ServerControlledLockType.Write:

                    // Only the Write and ReadAndWrite lock types need the shared lock; with None
                    // it stays null.
                    _ReaderWriterLock = new ReaderWriterLock();

                    break;
            }

            _TransactionIsolationLevel = Settings.GetEnum(
                "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Transaction.IsolationLevel",
                IsolationLevel.ReadCommitted);

            _Features.Transactions = new Transactions.ProviderFeatures()
            {
                Supported = true,
                TransactionSavePoints = true,
                ConcurrentWriteTransactionsExecution = true,
                StreamWorksInAutoTransaction = true
            };

            // FullTextIndexEnabled always returns false, so the full-data index is reported as
            // unsupported.
            _Features.FullDataIndex = new FullDataIndex.ProviderFeatures()
            {
                Supported = this.FullTextIndexEnabled,
                ContentTypeMode = ContentTypeMode.OnlyKnownList
            };

            _Features.FullDataSearchTagsCollection = new FullDataSearchTagsCollection();

            TraceSources.Main.Instance.TraceInformation(
                Resource.DBProviderLocksAndIsolation, _ServerControlledLockType, _TransactionIsolationLevel);

            TraceSources.Main.Instance.TraceInformation(Resource.DBProviderMySQLServerInitialised);
        }

        internal bool FullTextIndexEnabled
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Uses one Schema.Management session to line up the server and the schema: the command
        /// size limit, a buffer pool warning, the database type, a rebuild on a hash mismatch, the
        /// default object and architecture checks, and an optional admin password reset.
        /// </summary>
        private void ValidateDatabaseSchema(bool resetAdminPassword)
        {
            using (var mgmt = new Schema.Management(_ConnectionString))
            {
                //1Mb
                _Features.MaxAllowedCommandSize = 1048576;
                string value;
                // A value reported by the server replaces the 1 MiB fallback; Convert.ToInt64
                // throws if the text is not a number.
                if (mgmt.Parameters.TryGetValue("max_allowed_packet", out value))
                {
                    _Features.MaxAllowedCommandSize = Convert.ToInt64(value);
                }
                if (_Features.MaxAllowedCommandSize < _MaxAllowedPacket)
                {
                    // A failed change is ignored and leaves the size as read, so the check below
                    // reports it. For example, a server at 16 MiB with the default target keeps
                    // 16777216 and logs the warning.
                    try
                    {
                        mgmt.ChangeMaxAllowedPacketSize(_MaxAllowedPacket);
                        _Features.MaxAllowedCommandSize = _MaxAllowedPacket;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Warns either when the server is still below the target or when the target
                // setting itself is under 64 MiB, even if the server matched it.
                if (_Features.MaxAllowedCommandSize < _MaxAllowedPacket || _MaxAllowedPacket < 1024 * 1024 * 64)
                {
                    TraceSources.Main.Instance.TraceInformation(
                        String.Format("Warning max_allowed_packet = '{0}' and it's too small. Please change it to 64M minimum."
                            , _Features.MaxAllowedCommandSize));
                }

                // Falls back to 8 MiB when the parameter is absent, which is below the 1 GiB
                // (1073741824) threshold and so always produces the warning.
                long innodbBufferPoolSize = 1024 * 1024 * 8;
                if (mgmt.Parameters.TryGetValue("innodb_buffer_pool_size", out value))
                {
                    innodbBufferPoolSize = Convert.ToInt64(value);
                }
                if (innodbBufferPoolSize < 1024 * 1024 * 1024)
                {
                    TraceSources.Main.Instance.TraceInformation(
                        String.Format("Warning innodb_buffer_pool_size = {0} and it's too small. Please change it to 60% of your mysql server RAM."
                            , innodbBufferPoolSize));
                }

                _Features.DatabaseType = mgmt.DatabaseType;

                // The hashes are compared ignoring case; any difference re-runs every create step
                // and the index update, and equal hashes skip both.
                if (String.Compare(mgmt.CurrentSchemaHash, mgmt.Hash, true) != 0)
                {
                    TraceSources.Main.Instance.TraceInformation("Database schema hash different, updating...");

                    mgmt.Create.All();
                    mgmt.CreateOrUpdateIndexes();

                    TraceSources.Main.Instance.TraceInformation("Database schema update done.");
                }

                // These checks run on every start, whether or not the schema was rebuilt.
                mgmt.ValidateDefaultObjectOID();
                mgmt.ValidateOnNewArchitecture();
                if (resetAdminPassword)
                {
                    mgmt.ResetAdminPassword();
                }
                TraceSources.Main.Instance.TraceInformation(Resource.SMDBCheckingFinished);
            }

            // Clears every MySql.Data connection pool after the management session is disposed, so
            // connections made after validation are opened fresh.
            MySql.Data.MySqlClient.MySqlConnection.ClearAllPools();
        }

        #endregion

        #region Connection

        /// <summary>
        /// A PerformanceLoggerHub is built for every connection; with per-call logging off it gets
        /// false, 0 and a null folder. With logging on, the connection is also wrapped in
        /// ConnectionWithPerformanceLogging using the same folder and minimum duration.
        /// </summary>
        public IConnection CreateConnection(DS.OID userOID)
        {
            var writeEachSqlCallPerfoemanceLog = false;
            int minCallDurationMilliseconds = 0;
            string performanceLogsDirectory = null;
            if (Settings.PerformanceLogginsEachCallEnabled)
            {
                minCallDurationMilliseconds = Settings.PerformanceLogginsEachCallMinTime;
                performanceLogsDirectory =
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                 "Dravodor-On-Line", "MySQL.Provider.PerformanceLogs");
                writeEachSqlCallPerfoemanceLog = true;
            }
            var perfHub = new PerformanceLoggerHub(writeEachSqlCallPerfoemanceLog, minCallDurationMilliseconds,
                                                   performanceLogsDirectory);

            // The connection receives the normalized connection string, not the caller's original.
            IConnection result = new Connection(this, ConnectionString, userOID, perfHub);

            if (Settings.PerformanceLogginsEachCallEnabled)
            {
                result = new ConnectionPerfStub.ConnectionWithPerformanceLogging(result, performanceLogsDirectory,
                                                                                 minCallDurationMilliseconds);
            }

            return result;
        }


        #endregion

        #region IDispose

        public string ConnectionString
        {
            get { return _ConnectionString; }
        }
        private bool _AllowSnapshotIsolation;
        private readonly ProviderFeatures _Features;
        private string _RecoveryModel;
        private int _MaxAllowedPacket;
        private bool _Embedded;

        public IProviderFeatures Features
        {
            get { return _Features; }
        }

        private string _ConnectionString;
        private ReaderWriterLock _ReaderWriterLock;
        private IsolationLevel _TransactionIsolationLevel;

        #endregion

        #region IDisposable implementation

        public void ClearConnectionsPool()
        {
        }

        public void RequestBlobFileStreamConvertation()
        {
            
        }

        /// <summary>
        /// Only an embedded provider with a connection string does more than log: it stops the
        /// local server with mysqladmin shutdown as root, using the host and port parsed from the
        /// connection string.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);

            TraceSources.Main.Instance.TraceInformation(Resource.ConnectionClosed);
            TraceSources.Main.Instance.TraceInformation(Resource.ProvidersWorkFinished);

            if (!String.IsNullOrEmpty(_ConnectionString) && _Embedded)
            {
                var currentDirectory = Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                var myIni = Path.Combine(currentDirectory, "..\\..\\MySQL\\bin\\mysqladmin.exe");

                if (!Directory.Exists(Path.Combine(currentDirectory, "..\\..\\MySQL")))
                {
                    return;
                }

                var portRegex = @"port=(\d+)";
                // Takes the first port=digits match in any case. For example,
                // "Server=localhost;Port=3307;" gives 3307, and no match falls back to 3306 below.
                var matches = Regex.Matches(_ConnectionString, portRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                var port = String.Empty;
                if(matches.Count != 0)
                {
                    port = matches[0].Groups[1].Value;                    
                }
                
                // The host value must be followed by a semicolon to match; when no host is found,
                // no shutdown is attempted.
                var hostRegex = @"Server=([^;]*);";
                matches = Regex.Matches(_ConnectionString, hostRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                var host = String.Empty;
                if (matches.Count != 0)
                {
                    host = matches[0].Groups[1].Value;
                }

                if (String.IsNullOrEmpty(host))
                {
                    return;
                }

                var args = String.Format("--host={0} --port={1} --user=root shutdown", host, String.IsNullOrEmpty(port) ? "3306" : port);
                using (var p = new Process())
                {
                    p.StartInfo.FileName = myIni;
                    p.StartInfo.Arguments = args;
                    p.Start();
                    // Waits up to 300000 ms (5 minutes); if mysqladmin has not exited by then it
                    // is killed, and a failed kill, such as when the process ended meanwhile, is
                    // ignored.
                    if (!p.WaitForExit(5 * 60 * 1000))
                    {
                        try
                        {
                            p.Kill();
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }

        #endregion
    }
}
