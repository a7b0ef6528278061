/*
 * Manages a SQL Server database for the application server: it creates the database if it is
 * missing, reads the server version and edition, runs embedded create and drop scripts, and
 * applies one-off maintenance such as recovery model, snapshot isolation, filestream conversion
 * and ACL migration. The constructor opens one connection for full-text work and leaves it open,
 * while the main connection stays closed; each later method opens the main connection itself and
 * closes it on the way out. The Create and Drop properties return nested Operations objects that
 * load a script resource, split it into batches and run every batch in one transaction on the main
 * connection. Dispose releases both connections and clears the connection pools.
 */
using System;
using System.Reflection;

using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Text = System.Text;
using CommonResources = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Resource;
using TL = Dravodor.TemplateLibrary;
using TraceSources = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.TraceSources;

using Diagnostics = System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Schema
{
    public class Management : Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Schema.ManagementBase, IDisposable
    {
        /// <summary>
        /// Caller's connection string with ";Pooling=false" appended; both connections below are
        /// built from it.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// Main connection for schema and maintenance work, kept closed between calls; methods that
        /// find it closed open it and close it again in finally, and Operations.Execute opens it
        /// unconditionally.
        /// </summary>
        private SqlConnection _SqlConnection;
        /// <summary>
        /// Set once in the constructor from a string comparison of the reported server version
        /// against "09.00.1399".
        /// </summary>
        private bool _ServerVersionNewerOrEqual_09_00_1399 = false;

        /// <summary>
        /// Second connection opened in the constructor and left open for the object's lifetime; it
        /// is handed to the full-text index manager.
        /// </summary>
        private SqlConnection _SqlConnectionForFullText;

        /// <summary>
        /// Built lazily on first access to FullTextIndexManagment and then reused.
        /// </summary>
        private FullTextIndexManagment _FullTextIndexManagment;
        /// <summary>
        /// Picks the filestream variant when the filestream table already exists at first access;
        /// the choice is cached, so a filestream table created later does not change the instance
        /// returned.
        /// </summary>
        public FullTextIndexManagment FullTextIndexManagment
        {
            get
            {
                if (_FullTextIndexManagment == null)
                {
                    _FullTextIndexManagment = _FilestreamHelper.IsFilestreamTableExist
                        ? new FullTextIndexManagmentForFilestream(_SqlConnectionForFullText)
                        : new FullTextIndexManagment(_SqlConnectionForFullText);
                }

                return _FullTextIndexManagment;
            }
        }

        /// <summary>
        /// Created at the very end of the constructor, after the main connection has been closed
        /// again.
        /// </summary>
        private Filestream.FilestreamHelper _FilestreamHelper = null;
        /// <summary>
        /// Express or Full, decided from SERVERPROPERTY('edition') in the constructor.
        /// </summary>
        private DatabaseTypeEnum _DatabaseType;

        /// <summary>
        /// Connects to the target database, creating it through master when the login cannot open
        /// it, then records server version and edition and builds the filestream helper.
        /// </summary>
        public Management(string connectionString)
        {
            // Base-class script prefix and resource assembly are filled in only when still unset.
            if (_ScriptFileNamePrefix == null)
            {
                _ScriptFileNamePrefix = "MSSQL";
            }

            if (_ResourceAssembly == null)
            {
                _ResourceAssembly = typeof(Management).Assembly;
            }


            // Pooling is switched off so every Open makes a physical connection; Dispose also
            // clears the pools.
            this._ConnectionString = connectionString + ";Pooling=false";
            this._SqlConnection = new SqlConnection(_ConnectionString);

            this._SqlConnectionForFullText = new SqlConnection(_ConnectionString);

            bool dbIsCreated = false;
            try
            {
                // Up to five attempts to open, each failure traced and followed by a 777 ms pause;
                // after the fifth failure (about 3.9 s of waiting) the last exception is rethrown
                // to the outer handler.
                int retryCount = 5;

                while (true)
                {
                    try
                    {
                        _SqlConnectionForFullText.Open();

                        break;
                    }
                    catch (Exception openEx)
                    {
                        TraceSources.Main.Instance.TraceInformation(openEx.ToString());

                        System.Threading.Thread.Sleep(777);

                        retryCount--;
                        if (retryCount <= 0)
                        {
                            throw;
                        }
                    }
                }
            }
            catch (SqlException exception)
            {
                // Any other SQL error, and any non-SQL error from the loop, propagates unchanged
                // out of the constructor.
                if (exception.Number != 4060/*Cannot open database requested by the login.*/)
                {
                    throw;
                }
               
                // Database comes from the connection string, so it is known without being
                // connected.
                string databaseName = _SqlConnection.Database;
                //在Master数据库中创建指定的数据库.
                string masterConnectionString = new SqlConnectionStringBuilder(_ConnectionString) { InitialCatalog = "master" }.ConnectionString;
                using (SqlConnection masterConnection = new SqlConnection(masterConnectionString))
                {
                    masterConnection.Open();
                    using (SqlCommand checkDBCommand = masterConnection.CreateCommand())
                    {
                        // Closing brackets are doubled so the name stays inside the bracketed
                        // identifier, e.g. a]b becomes [a]]b].
                        checkDBCommand.CommandText = string.Format("CREATE DATABASE [{0}]", _SqlConnection.Database.Replace("]", "]]"));
                        Connection.PrepareCommand(checkDBCommand);
                        checkDBCommand.ExecuteNonQuery();
                        dbIsCreated = true;
                   }
                }
                
                // Second open after creation has no retry loop; a failure here leaves the
                // constructor.
                _SqlConnectionForFullText.Open();
            }
            // Main connection is opened only for the checks below and closed again in the finally
            // block.
            this._SqlConnection.Open();
            
            try
            {
                // A newly created database gets the simple recovery model; ChangeRecoveryModel
                // sees the connection already open and leaves it open.
                if (dbIsCreated)
                {
                    ChangeRecoveryModel("simple");
                }

                TraceSources.Main.Instance.TraceInformation(string.Format("Microsoft SQL Server version: {0}", _SqlConnection.ServerVersion));
                // Plain string comparison of the version text, e.g. "10.50.1600" sorts after
                // "09.00.1399" because '1' is greater than '0', so the flag becomes true.
                if (string.Compare(_SqlConnection.ServerVersion, "09.00.1399") >= 0)
                {
                    _ServerVersionNewerOrEqual_09_00_1399 = true;
                }

                string edition = string.Empty;
                using (var checkEditionCmd = new SqlCommand(@"SELECT  SERVERPROPERTY ('edition')", _SqlConnection))
                {
                    // The "as string" cast yields null for a non-string result, which the next
                    // check treats like an empty edition.
                    edition = checkEditionCmd.ExecuteScalar() as string;
                }

                if (string.IsNullOrEmpty(edition))
                    edition = "Express";

                TraceSources.Main.Instance.TraceInformation(string.Format("Microsoft SQL Server edition: {0}", edition));
                // Case-insensitive substring test: "Express Edition (64-bit)" gives Express,
                // anything else gives Full.
                if (edition.ToLower().Contains("express"))
                {
                    this._DatabaseType = DatabaseTypeEnum.Express;
                }
                else
                {
                    this._DatabaseType = DatabaseTypeEnum.Full;
                }
            }
            finally
            {
                _SqlConnection.Close();
            }

            this._FilestreamHelper = new Filestream.FilestreamHelper(_SqlConnection);
        }

        /// <summary>
        /// Returns true when a filestream table already exists; otherwise creates one only if the
        /// FileStreamEnabled setting is true (default false) and reports whether that creation
        /// succeeded.
        /// </summary>
        public bool InitializeFileStream()
        {
            if (_FilestreamHelper.IsFilestreamTableExist)
            {
                return true;
            }

            bool enableFileStream = Settings.GetBool("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.FileStreamEnabled", false);
            return enableFileStream && _FilestreamHelper.CreateFilestreamTable();
        }

        public override DatabaseTypeEnum DatabaseType
        {
            get { return _DatabaseType; }
        }

        /// <summary>
        /// Makes sure exactly the root row (ID 0 with the all-F OID) exists in OBJECTS, running
        /// check and repair in one transaction.
        /// </summary>
        public void ValidateDefaultObjectOID()
        {
            _SqlConnection.Open();
            SqlTransaction transaction = null;
            try
            {
                transaction = _SqlConnection.BeginTransaction();

                bool isRootExists = false;//存在ROOT
                using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM OBJECTS WHERE ID = 0 AND OID = 'FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF'", _SqlConnection, transaction))
                {
                    Connection.PrepareCommand(cmd);
                    // Counts only rows where both ID and OID match, so a row holding just one of
                    // them counts as missing.
                    isRootExists = (int)cmd.ExecuteScalar() != 0;
                }

                if (!isRootExists)
                {
                    // Clears any row that holds ID 0 or the root OID, then inserts the root with
                    // an explicit identity value; IDENTITY_INSERT is switched on only around the
                    // insert.
                    using (SqlCommand cmd = new SqlCommand("DELETE [dbo].[OBJECTS] WHERE ID = 0 OR OID = 'FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF'\nSET IDENTITY_INSERT [dbo].[OBJECTS] ON\nINSERT INTO OBJECTS(OID, ID) VALUES ('FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF', 0)\nSET IDENTITY_INSERT [dbo].[OBJECTS] OFF", _SqlConnection, transaction))
                    {
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                    // Commit happens only on the repair path; when the root exists the transaction
                    // is disposed without changes.
                    transaction.Commit();
                }
            }
            finally
            {
                if (transaction != null) transaction.Dispose();
                _SqlConnection.Close();
            }
        }

        /// <summary>
        /// Each access returns a new object whose scripts are looked up under the "Create" prefix.
        /// </summary>
        public OperationsBase Create
        {
            get
            {
                return new CreateOperations(this);
            }
        }

        /// <summary>
        /// Each access returns a new object whose scripts are looked up under the "Drop" prefix.
        /// </summary>
        public OperationsBase Drop
        {
            get
            {
                return new DropOperations(this);
            }
        }

        /// <summary>
        /// Calls the GetSchemaVersion stored procedure and returns its 128-character output
        /// parameter; opens and closes the main connection itself.
        /// </summary>
        public override string CurrentSchemaHash
        {
            get
            {
                _SqlConnection.Open();
                try
                {
                    using (SqlCommand cmd = new SqlCommand("GetSchemaVersion", _SqlConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        SqlParameter resParam = new  SqlParameter("@result", SqlDbType.NVarChar, 128);
                        resParam.Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(resParam);
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                        // A database NULL output makes this cast throw, which the empty catch
                        // turns into a null result.
                        return (string)resParam.Value;
                    }
                }
                catch
                {
                }
                finally
                {
                    _SqlConnection.Close();
                }
                // Reached after any exception, for example when the procedure does not exist yet,
                // so callers receive null rather than an error.
                return null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Both connections are disposed and nulled at most once; the pools are cleared only when
        /// the main connection was still present.
        /// </summary>
        public void Dispose()
        {
            if (_SqlConnectionForFullText != null)
            {
                this._SqlConnectionForFullText.Dispose();
                this._SqlConnectionForFullText = null;
            }

            if (_SqlConnection != null)
            {
                this._SqlConnection.Dispose();
                this._SqlConnection = null;
                SqlConnection.ClearAllPools();
            }
        }

        #endregion

        #region internal memebers
        /// <summary>
        /// Exposes the version flag computed in the constructor to other types in the assembly.
        /// </summary>
        internal bool ServerVersionNewerOrEqual_09_00_1399
        {
            get
            {
                return this._ServerVersionNewerOrEqual_09_00_1399;
            }
        }

        #endregion

        #region private class OperationsBase

        /// <summary>
        /// Runs embedded SQL scripts for one operation name; the name becomes the first part of
        /// every resource name it loads.
        /// </summary>
        private class Operations : OperationsBase
        {
            private Management _Management;
            private string _Operation;

            public Operations(Management Management, string Operation)
            {
                _Management = Management;
                _Operation = Operation;
            }

            private string LoadResource(string file)
            {
                string resourceName = string.Format("{0}.{1}", _Operation, file);
                return Management.LoadResource(resourceName);
            }

            /// <summary>
            /// Loads the script, substitutes the schema hash, splits it on GO into batches and runs
            /// them in order inside one transaction; the main connection must be closed on entry
            /// because it is opened here.
            /// </summary>
            public override void Execute(string file)
            {
                string sql = LoadResource(file);
                // An empty script is skipped without touching the connection.
                if (sql.Length == 0)
                    return;

                // Every %SchemaHash% placeholder is replaced with the owning Management's Hash
                // before execution.
                sql = sql.Replace("%SchemaHash%", _Management.Hash);

                #region 显示执行的实时日志
                TraceSources.Main.Instance.TraceVerbose("Execute: " + file);
                bool traceResult = false;
                // Per-batch start and finish tracing is turned on only for files whose name
                // contains "Indexes.sql".
                if (file.Contains("Indexes.sql"))
                    traceResult = true;
                #endregion

                System.Collections.Generic.List<string> commands = SplitScript(sql, "GO");
                _Management._SqlConnection.Open();
                SqlTransaction transaction = null;
                try
                {
                    transaction = _Management._SqlConnection.BeginTransaction();

                    for (int i = 0; i < commands.Count; i++)
                    {
                        string s = commands[i];

                        #region 显示执行的实时日志
                        if (traceResult)
                            TraceSources.Main.Instance.TraceVerbose(string.Format("Command {0} start: {1}", i, s));
                        #endregion

                        using (SqlCommand cmd = new SqlCommand(s, _Management._SqlConnection, transaction))
                        {
                            Connection.PrepareCommand(cmd);
                            cmd.ExecuteNonQuery();
                        }

                        #region 显示执行的实时日志
                        if (traceResult)
                            TraceSources.Main.Instance.TraceVerbose(string.Format("Command {0} done", i));
                        #endregion
                    }
                    // Commit runs only after every batch succeeds; if any batch throws, the
                    // transaction is disposed uncommitted, which rolls back all batches of the
                    // file.
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null)
                    {
                        transaction.Dispose();
                        transaction = null;
                    }
                    _Management._SqlConnection.Close(); 
                }
                
            }
        }

        #endregion

        #region private class CreateOperations

        /// <summary>
        /// Binds Operations to the "Create" resource prefix.
        /// </summary>
        private class CreateOperations : Operations
        {
            public CreateOperations(Management management)
                : base(management, "Create")
            {
            }
        }

        #endregion

        #region private class DropOperations

        /// <summary>
        /// Binds Operations to the "Drop" resource prefix.
        /// </summary>
        private class DropOperations : Operations
        {
            public DropOperations(Management management)
                : base(management, "Drop")
            {
            }
        }

        #endregion


        #region private methods
        /// <summary>
        /// Runs one statement on the main connection with no transaction; the caller must have
        /// opened the connection.
        /// </summary>
        private void _ExecCommandNonQuery(string cmd)
        {
            using (SqlCommand sqlCommand = new SqlCommand(cmd, _SqlConnection))
            {
                Connection.PrepareCommand(sqlCommand);
                sqlCommand.ExecuteNonQuery();
            }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Turns ALLOW_SNAPSHOT_ISOLATION on or off for both tempdb and the current database,
        /// acting only when the current state differs from the requested one; the connection is
        /// restored to its previous open or closed state.
        /// </summary>
        internal void EnableSnapshotIsolation(bool enable)
        {
            bool isSnapshotIsolationAllowed = false;
            bool isConnectionClosed = _SqlConnection.State == ConnectionState.Closed;
            if (isConnectionClosed)
            {
                _SqlConnection.Open();
            }
            try
            {
                //检查数据库是否允许快照隔离(默认快照隔离不开启)
                //https://msdn.microsoft.com/zh-cn/library/cc966495.aspx
                //sys.databases 为每个数据库返回一行。显示数据库的 SNAPSHOT ISOLATION 选项已设置为 ON
                //snapshot_isolation_state 1 SNAPSHOT ISOLATION 处于 ON 状态。

                using (SqlCommand sqlCommand = new SqlCommand("select snapshot_isolation_state from sys.databases where name = DB_NAME()", _SqlConnection))
                {
                    Connection.PrepareCommand(sqlCommand);
                    // The state is read as a byte; only value 1 counts as on.
                    isSnapshotIsolationAllowed = (byte)sqlCommand.ExecuteScalar() == 1;
                }

                //Bad:http://stackoverflow.com/questions/30955043/sql-server-tempdb-snapshot-isolation-state-shows-2
                //Use this: http://stackoverflow.com/questions/4105814/is-snapshot-isolation-enabled-for-tempdb
                //Due to the tempdb.sys.databases.snapshot_isolation_state_desc calls being retrieving the value from master.sys.databases
                //i.e. always ON for tempdb

                if (isSnapshotIsolationAllowed)
                {
                    using (SqlCommand cmd = new SqlCommand("select snapshot_isolation_state from sys.databases where name = 'tempdb'", _SqlConnection))
                    {
                        Connection.PrepareCommand(cmd);
                        isSnapshotIsolationAllowed = (byte)cmd.ExecuteScalar() == 1;
                    }
                }

                String dbName;
                using (SqlCommand cmd = new SqlCommand("select DB_NAME()", _SqlConnection))
                {
                    Connection.PrepareCommand(cmd);
                    dbName = (string)cmd.ExecuteScalar();
                }

                // Four cases: not allowed and enable turns it on; allowed and disable turns it
                // off; allowed and enable, or not allowed and disable, change nothing.
                if (!isSnapshotIsolationAllowed & enable)
                {

                    TraceSources.Main.Instance.TraceInformation("Database Snapshot Isolation Disabled.");
                    TraceSources.Main.Instance.TraceInformation("Enabling Database Snapshot Isolation...");

                    // Tempdb is altered before the current database on both the enable and the
                    // disable path.
                    using (SqlCommand cmd = new SqlCommand("alter database tempdb set allow_snapshot_isolation on", _SqlConnection))
                    {
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                    // Name read from DB_NAME() is bracketed with ']' doubled, as in the
                    // constructor.
                    using (SqlCommand cmd = new SqlCommand("alter database [" + dbName.Replace("]", "]]") + "] set allow_snapshot_isolation on", _SqlConnection))
                    {
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                    TraceSources.Main.Instance.TraceInformation("Snapshot Isolation Enabled.");
                }
                else if (isSnapshotIsolationAllowed && !enable)
                {
                    TraceSources.Main.Instance.TraceInformation("Snapshot Isolation Enabled.");
                    TraceSources.Main.Instance.TraceInformation("Disabling Snapshot Isolation...");

                    using (SqlCommand cmd = new SqlCommand("alter database tempdb set allow_snapshot_isolation off", _SqlConnection))
                    {
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                    using (SqlCommand cmd = new SqlCommand("alter database [" + dbName.Replace("]", "]]") + "] set allow_snapshot_isolation off", _SqlConnection))
                    {
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }


                    TraceSources.Main.Instance.TraceInformation("Snapshot Isolation Disabled.");
                }
            }
            finally
            {
                if (isConnectionClosed)
                {
                    _SqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Converts filestream data back to BLOB storage for the given tags and then marks the
        /// filestream schema as version 2; returns at once when there is no helper, no filestream
        /// table or no tags.
        /// </summary>
        internal void ConverterBlobStream(params DS.TPropertyTag[] tags)
        {
            if (_FilestreamHelper == null || !_FilestreamHelper.IsFilestreamTableExist
                || tags == null || tags.Length == 0)
            {
                return;
            }

            try
            {
                // Version 2 means the conversion has already finished, so repeated calls do
                // nothing.
                if (_FilestreamHelper.FileStreamSchemaVersion == 2)
                {
                    return;
                }

                // Leftover rows in BLOB_DATA are first moved to filestream, so the following step
                // converts the complete data set back to BLOB storage.
                if (_FilestreamHelper.IsDataExistInBlobData)
                {
                    TraceSources.Main.Instance.TraceInformation(CommonResources.ConvertBlobDataToFilestream);
                    _FilestreamHelper.ConverterBlobDataToFileStream(tags);
                    TraceSources.Main.Instance.TraceInformation(CommonResources.ConvertBlobDataToFilestreamFinish);
                }

                TraceSources.Main.Instance.TraceInformation("Converting file stream data to blob");
                _FilestreamHelper.ConverterFileStreamToBlobData(tags);
                TraceSources.Main.Instance.TraceInformation("Converting file stream data to blob finished");

                // The version is written only after both conversions succeed, so a failed run is
                // attempted again on the next call.
                _FilestreamHelper.FileStreamSchemaVersion = 2;
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError(ex.ToString());
                // Any failure is traced in full and replaced by an exception carrying only the
                // UnableConvertBinaryData resource text.
                throw new Exception(Resources.UnableConvertBinaryData);
            }
        }

        /// <summary>
        /// Sets the filestream schema version to 0, which is not 2, so the next ConverterBlobStream
        /// call performs the conversion again; does nothing without a filestream table.
        /// </summary>
        internal void RequestFileStreamTablesConvertation()
        {
            if (_FilestreamHelper == null || !_FilestreamHelper.IsFilestreamTableExist)
            {
                return;
            }

            _FilestreamHelper.FileStreamSchemaVersion = 0;
        }

        /// <summary>
        /// 作为临时变量的存储空间 last
        /// 执行完成之后 删除表
        /// </summary>
        internal void DropDUROID()
        {
            // Connection is opened only when closed and closed again only in that case, so callers
            // holding it open keep it open.
            bool isConnectionClosed = _SqlConnection.State == ConnectionState.Closed;
            if (isConnectionClosed)
            {
                _SqlConnection.Open();
            }
            try
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = _SqlConnection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = @"select 1 from dbo.sysobjects where id = object_id(N'[dbo].[DUROID]') and OBJECTPROPERTY(id, N'IsUserTable') = 1";
                    // ExecuteScalar returns null when the query yields no row, meaning DUROID is
                    // absent and nothing is migrated.
                    object result = cmd.ExecuteScalar();
                    if (result == null)
                        return;
                }

                TraceSources.Main.Instance.TraceInformation(Resource.CopyingACLsFromBLOBs);
                // Each pass moves up to 200 BLOB_DATA rows with the given TAGID into ACL and then
                // deletes those rows, e.g. 450 rows take passes of 200, 200 and 50, and a fourth
                // pass finding none ends the loop.
                while (true)
                {
                    // 取200条id,批量
                    List<int> ids = new List<int>();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = _SqlConnection;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = @"SELECT TOP 200 OBJECTS_ID FROM BLOB_DATA WHERE TAGID = -265289470 ORDER BY OBJECTS_ID";
                        Connection.PrepareCommand(cmd);
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                ids.Add(reader.GetInt32(0));
                            }
                        }
                    }
                    // 没有数据返回
                    if (ids.Count == 0) break;

                    // 添加acl数据
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = _SqlConnection;
                        cmd.CommandType = CommandType.Text;
                        // The insert picks its rows with the same TOP 200 and ordering as the id
                        // query above it.
                        cmd.CommandText = @"INSERT INTO ACL SELECT TOP 200 OBJECTS_ID,VALUE FROM BLOB_DATA WHERE TAGID = -265289470 ORDER BY OBJECTS_ID";
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                    // Joins the ids with commas, e.g. 5, 9 and 12 become "5,9,12", for the IN list
                    // of the delete.
                    StringBuilder idstr = new StringBuilder();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        if (idstr.Length != 0)
                        {
                            idstr.Append(",");
                        }
                        idstr.Append(ids[i]);
                    }

                    // 删除 blob_data数据
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = _SqlConnection;
                        cmd.CommandType = CommandType.Text;
                        // Deleting the moved rows is what makes the next TOP 200 query return the
                        // following batch, so the loop terminates.
                        cmd.CommandText = "DELETE FROM BLOB_DATA WHERE OBJECTS_ID IN (" + idstr.ToString() + ") AND TAGID = -265289470";
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                }// end while

                // 表操作，时间会比较长
                TraceSources.Main.Instance.TraceInformation(Resource.DropDUROID);
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = _SqlConnection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = @"DROP TABLE DUROID";
                    // Timeout of 3600 seconds for the drop, which may run for a long time.
                    cmd.CommandTimeout = 3600;
                    Connection.PrepareCommand(cmd);
                    cmd.ExecuteNonQuery();
                }

                TraceSources.Main.Instance.TraceInformation(Resource.DeletingACLsFromBLOBs);
                
            }
            catch (System.Exception ex)
            {
                // Errors are traced by message only and not rethrown, so callers cannot tell a
                // failed migration from a completed one.
                TraceSources.Main.Instance.TraceInformation(ex.Message);
            }
            finally
            {
                if (isConnectionClosed)
                {
                    _SqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Sets the current database's recovery model to the given name unless it already matches,
        /// with the connection restored to its prior state.
        /// </summary>
        internal void ChangeRecoveryModel(string recoveryModel)
        {
            bool isConnectionClosed = _SqlConnection.State == ConnectionState.Closed;
            if (isConnectionClosed)
            {
                _SqlConnection.Open();
            }
            try
            {
                string dbName;
                using (SqlCommand cmd = new SqlCommand("select DB_NAME()", _SqlConnection))
                {
                    Connection.PrepareCommand(cmd);
                    dbName = (string)cmd.ExecuteScalar();
                }

                // read current value
                string currentRecoveryModel;
                using (SqlCommand cmd = new SqlCommand(string.Empty, _SqlConnection))
                {
                    string sql = "SELECT DATABASEPROPERTYEX(@dbName, 'RECOVERY')";
                    cmd.CommandText = sql;
                    // The database name is passed as a parameter here, while the ALTER below has
                    // to embed it as a bracketed identifier.
                    cmd.Parameters.AddWithValue("@dbName", dbName);
                    Connection.PrepareCommand(cmd);
                    currentRecoveryModel = (string)cmd.ExecuteScalar();
                }
                TraceSources.Main.Instance.TraceInformation(Resource.CurrentRecoveryModel, currentRecoveryModel);

                // Case-insensitive match, so "simple" equals "SIMPLE", and no ALTER is issued.
                if (string.Compare(currentRecoveryModel, recoveryModel, true) == 0)
                    return;

                TraceSources.Main.Instance.TraceInformation(Resource.ChangingRecoveryModel, recoveryModel);
                //change recovery model
                try
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, _SqlConnection))
                    {
                        // The recoveryModel argument is inserted into the statement text exactly
                        // as passed.
                        string sql = string.Format("ALTER DATABASE [{0}] SET RECOVERY {1}", dbName.Replace("]", "]]"), recoveryModel);
                        cmd.CommandText = sql;
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // A failed ALTER is only traced; the "done" message below is still written and
                    // no exception reaches the caller.
                    TraceSources.Main.Instance.TraceError(ex.ToString());
                }
                TraceSources.Main.Instance.TraceInformation(Resource.ChangingRecoveryDone);
            }
            finally
            {
                if (isConnectionClosed)
                {
                    _SqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Throws ApplicationException, naming the database, if OBJECTS has any of the CATEGORY_ID,
        /// PARENT_ID or OWNER_ID columns; returns quietly when none is present.
        /// </summary>
        internal void ValidateOnNewArchitecture()
        {
            bool isConnectionClosed = _SqlConnection.State == ConnectionState.Closed;
            if (isConnectionClosed)
            {
                _SqlConnection.Open();
            }
            try
            {
                bool isCategory = false;
                using (SqlCommand cmd = new SqlCommand("SELECT count(*) FROM information_schema.COLUMNS WHERE TABLE_NAME = 'OBJECTS' AND COLUMN_NAME = 'CATEGORY_ID'", _SqlConnection))
                {
                    isCategory = (int)cmd.ExecuteScalar() != 0;
                }

                bool isParent = false;
                using (SqlCommand cmd = new SqlCommand("SELECT count(*) FROM information_schema.COLUMNS WHERE TABLE_NAME = 'OBJECTS' AND COLUMN_NAME = 'PARENT_ID'", _SqlConnection))
                {
                    isParent = (int)cmd.ExecuteScalar() != 0;
                }

                bool isOwner = false;
                using (SqlCommand cmd = new SqlCommand("SELECT count(*) FROM information_schema.COLUMNS WHERE TABLE_NAME = 'OBJECTS' AND COLUMN_NAME = 'OWNER_ID'", _SqlConnection))
                {
                    isOwner = (int)cmd.ExecuteScalar() != 0;
                }

                // Non-short-circuit OR; all three lookups have already run, so the outcome matches
                // ||.
                if (isCategory | isParent | isOwner)
                {
                    throw new ApplicationException(string.Format(Resources.ServerStartWithNewArchitectureNotPossible, _SqlConnection.Database));
                }
            }
            finally
            {
                if (isConnectionClosed)
                {
                    _SqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// In one batch, writes a fixed value into STRING_DATA for the given tag of the object with
        /// the fixed OID and deletes every BLOB_DATA row of that object; connection state is
        /// restored afterwards.
        /// </summary>
        internal void ResetAdminPassword()
        {
            bool isConnectionClosed = _SqlConnection.State == ConnectionState.Closed;
            if (isConnectionClosed)
            {
                _SqlConnection.Open();
            }
            try
            {
                TraceSources.Main.Instance.TraceInformation(Resource.ResettingAdminPwd);

                using (SqlCommand cmd = new SqlCommand(string.Empty, _SqlConnection))
                {
                    // 更改管理员的密码为 Admin , 并且将原blob中的acl数据删除                    
                    string sql = @"UPDATE STRING_DATA SET VALUE='{fd}4275144621234819B75299369536BF06' WHERE TAGID=-267059170 AND OBJECTS_ID in (SELECT ID FROM OBJECTS WHERE OID='000000004B0C102AF310438C8E562B2F38A14FEF'); DELETE FROM BLOB_DATA WHERE OBJECTS_ID in (SELECT ID from OBJECTS WHERE OID='000000004B0C102AF310438C8E562B2F38A14FEF');";
                    cmd.CommandText = sql;
                    Connection.PrepareCommand(cmd);
                    cmd.ExecuteNonQuery();
                }

                TraceSources.Main.Instance.TraceInformation(Resource.PasswordResetSuccessful);
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so the success message is missing from the
                // log, but the caller sees no error.
                TraceSources.Main.Instance.TraceError(ex.ToString());
            }
            finally
            {
                if (isConnectionClosed)
                {
                    _SqlConnection.Close();
                }
            }
        }
        #endregion

    }
}
