/*
 * Moves rows between a regular BLOB_DATA table and a SQL Server FILESTREAM table, STREAM_DATA, and
 * sets up what that table needs on the database behind one SqlConnection. Setup runs in a fixed
 * order: first a FILESTREAM filegroup, then a file in that group placed beside the database's data
 * file, then the table. Rows are picked by property tag and moved in batches of 20, and each batch
 * is copied and deleted in one transaction. A schema version is stored as the constant that a
 * stored procedure selects. All helpers share the one connection, and most of them open it only
 * when it is closed and close it only if they opened it, so they can nest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Filestream
{
    internal class FilestreamHelper
    {
        /// <summary>
        /// Name of the filegroup that is looked up in sys.filegroups and created by
        /// _CreateFilegroup.
        /// </summary>
        private const string FilestreamGroupName = "Filestream";

        /// <summary>
        /// Every query here runs on this connection, and each call tracks its open or closed state
        /// itself.
        /// </summary>
        private SqlConnection _SqlConnection;

        public FilestreamHelper(SqlConnection sqlConnection)
        {
            _SqlConnection = sqlConnection;
        }

        public Int32 BlobDataCountRows { get; set; }

        public bool IsFilestreamTableExist
        {
            get
            {
                return _IsTableExist(FilestreamTableName);
            }
        }

        public String FilestreamDatabeseFileName
        {
            get
            {
                // Used both as the logical file name and as the folder name on disk; for database
                // Main it is Main_bin.
                return _SqlConnection.Database + "_bin";
            }
        }

        public String FilestreamTableName
        {
            get
            {
                return "STREAM_DATA";
            }
        }

        private bool _IsTableExist(String tableName)
        {
            // LIKE without wildcards matches the name as given; any count other than exactly 1,
            // such as the same name in two schemas, yields false.
            var query = String.Format("SELECT COUNT(TABLE_NAME) FROM information_schema.tables where TABLE_NAME like('{0}')", tableName);
            var result = _GetCount(query);
            return result == 1;
        }

        private bool _IsFileStreamGroupExist
        {
            get
            {
                var query = String.Format(@"select COUNT(*) from sys.filegroups where name = '{0}'", FilestreamGroupName);
                var result = _GetCount(query);
                return result == 1;
            }
        }

        private bool _CreateFilegroup()
        {
            var query = String.Format(@"ALTER DATABASE [{0}] ADD FILEGROUP [{1}] CONTAINS FILESTREAM ", _SqlConnection.Database, FilestreamGroupName);
            // Passing true makes a failed ALTER throw, and CreateFilestreamTable catches, traces
            // and turns that into false.
            return _TryExecuteNonQuery(query, true);
        }

        /// <summary>
        /// The steps must run in this order, because a FILESTREAM column can only be created once
        /// the database has a FILESTREAM filegroup holding a file; each step is skipped when its
        /// object already exists.
        /// </summary>
        internal bool CreateFilestreamTable()
        {
            if (!_IsFileStreamGroupExist)
            {
                try
                {
                    if (!_CreateFilegroup())
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceInformation(ex.Message);
                    return false;
                }
            }
            // The file step passes true to _TryExecuteNonQuery and is not wrapped in try, so its
            // failure surfaces as an exception rather than as false.
            if (!IsDatabaseFilesForBinaryExist && !_CreateDatabaseFilesForBinary())
            {
                return false;
            }
            return _CreateFilestreamTable();
        }

        private bool _CreateFilestreamTable()
        {
            // SQL Server requires the unique ROWGUIDCOL guid column on any table with a FILESTREAM
            // column; VALUE defaults to empty binary, and ID is an identity, so moved rows get new
            // IDs.
            var query = String.Format(@"CREATE table {0}
				(
					[ID] [int] IDENTITY (1, 1) NOT NULL ,
					[guid] uniqueidentifier default newid() unique rowguidcol not null,
					[OBJECTS_ID] [int] NOT NULL ,
					[TAGID] [int] NOT NULL ,
					[OBJECTS_USER_ID] [int] NOT NULL ,
					[VALUE] varbinary(max) filestream DEFAULT(0x),
					[VALUE_TYPE] [nvarchar] (30)
				)

				ALTER TABLE [{0}] WITH NOCHECK ADD
					CONSTRAINT [PK_STREAM_DATA] PRIMARY KEY NONCLUSTERED
					(
						[ID]
					) ON [PRIMARY]
				", FilestreamTableName);
            // Passing false reports a failed CREATE, for example when the table already exists, as
            // false instead of an exception.
            return _TryExecuteNonQuery(query, false);
        }

        private bool _CreateDatabaseFilesForBinary()
        {
            // The FILESTREAM container goes into the data file's directory; for database Main with
            // C:\Data\Main.mdf the container path is C:\Data\Main_bin.
            var dirPath = Path.GetDirectoryName(_GetFileDatabasePath());

            var query = String.Format(@"ALTER DATABASE [{0}] ADD FILE ( NAME = N'{1}', FILENAME = N'{2}' ) TO FILEGROUP [filestream]", 
                _SqlConnection.Database, FilestreamDatabeseFileName, Path.Combine(dirPath, FilestreamDatabeseFileName));

            return _TryExecuteNonQuery(query, true);
        }

        private String _GetFileDatabasePath()
        {
            // Only the first row is read, so with several data files the first one returned
            // decides the directory.
            var query = String.Format(@"select physical_name from sys.database_files where type_desc = 'ROWS'");
            // Opens the connection unconditionally, so it must be closed when this is called; the
            // finally block closes it again.
            _SqlConnection.Open();
            try
            {
                using (var command = new SqlCommand(query, _SqlConnection))
                {
                    Connection.PrepareCommand(command);
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        return reader.GetString(0);
                    }
                }
            }
            finally
            {
                _SqlConnection.Close();
            }
        }

        private bool _TryExecuteNonQuery(String query, bool throwException)
        {
            // Same precondition: the connection must be closed on entry, and it is always closed
            // on exit, including when the exception is rethrown.
            _SqlConnection.Open();
            try
            {
                using (var command2 = new SqlCommand(query, _SqlConnection))
                {
                    Connection.PrepareCommand(command2);
                    try
                    {
                        command2.ExecuteNonQuery();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        if (throwException)
                        {
                            throw ex;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            finally
            {
                _SqlConnection.Close();
            }
        }

        private int _GetCount(string query)
        {
            // Remembering whether this call opened the connection lets it run inside
            // _ConverterBlobAndStreamData and other callers that already hold the connection open,
            // without closing it under them.
            var isClose = (_SqlConnection.State == ConnectionState.Closed);

            if (isClose)
            {
                _SqlConnection.Open();
            }
            try
            {
                using (var command = new SqlCommand(query, _SqlConnection))
                {
                    Connection.PrepareCommand(command);
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        return reader.GetInt32(0);
                    }
                }
            }
            finally
            {
                if (isClose)
                {
                    _SqlConnection.Close();
                }
            }
        }

        internal bool IsDataExistInBlobData
        {
            get
            {
                // True when BLOB_DATA holds at least one row of any tag.
                var query = String.Format("SELECT count(*) FROM BLOB_DATA");
                return _GetCount(query) != 0;
            }
        }

        internal void ConverterBlobDataToFileStream(params DS.TPropertyTag[] tags)
        {
            // An empty filter word moves rows whose TAGID is among the tags; with tags 5 and 7 the
            // filter becomes WHERE TAGID  IN (5,7).
            _ConverterBlobAndStreamData("BLOB_DATA", "STREAM_DATA", String.Empty, tags);
        }

        internal void ConverterFileStreamToBlobData(params DS.TPropertyTag[] tags)
        {
            // NOT inverts the filter, so rows whose TAGID is outside the tags go back; with the
            // same tags 5 and 7, every other tag moves to BLOB_DATA.
            _ConverterBlobAndStreamData("STREAM_DATA", "BLOB_DATA", "NOT", tags);
        }

        /// <summary>
        /// The version exists only as the constant that the GetFileStreamVersion procedure selects;
        /// setting 3 creates a procedure running SELECT 3, after which the getter returns 3.
        /// </summary>
        public Int32 FileStreamSchemaVersion 
        {
            get
            {
                bool isClose = _SqlConnection.State == ConnectionState.Closed;
                if (isClose)
                {
                    _SqlConnection.Open();
                }

                try
                {
                    using (var cmd = new SqlCommand("GetFileStreamVersion", _SqlConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        Connection.PrepareCommand(cmd);
                        var result = (Int32)cmd.ExecuteScalar();
                        return result;
                    }
                }
                catch
                {
                }
                finally
                {
                    if (isClose)
                    {
                        _SqlConnection.Close();
                    }
                }
                // Reached when the procedure is missing or any call fails, because the empty catch
                // swallows the error; 1 is the version reported in that case.
                return 1;
            }
            set 
            {
                bool isClose = _SqlConnection.State == ConnectionState.Closed;
                if (isClose)
                {
                    _SqlConnection.Open();
                }

                try
                {
                    using (SqlCommand cmd = _SqlConnection.CreateCommand())
                    {
                        // The old procedure is dropped first, because CREATE PROCEDURE fails if
                        // the name already exists.
                        cmd.CommandText = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetFileStreamVersion]')) DROP PROCEDURE [dbo].[GetFileStreamVersion]";
                        cmd.CommandType = CommandType.Text;
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }

                    using (SqlCommand cmd = _SqlConnection.CreateCommand())
                    {
                        cmd.CommandText = String.Format("CREATE PROCEDURE [dbo].[GetFileStreamVersion] AS SELECT {0}", value);
                        cmd.CommandType = CommandType.Text;
                        Connection.PrepareCommand(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (isClose)
                    {
                        _SqlConnection.Close();
                    }
                }
            }
        }

        private void _ConverterBlobAndStreamData(string tableNameFrom, string tableNameTo, string not, params DS.TPropertyTag[] tags)
        {
            // With no tags there is nothing to move, and the connection is never opened.
            if (tags == null || tags.Length == 0)
            {
                return;
            }
            var isClose = (_SqlConnection.State == ConnectionState.Closed);

            if (isClose)
            {
                _SqlConnection.Open();
            }
            // Rows per batch; it sets the TOP count of both the id query and the insert, and the
            // progress step.
            int chunk = 20;
            try
            {
                String tagsString = String.Join(",", tags.Select(p => PropertyTag.ToInt32(p)));
                // Counted once up front and used only for the progress message.
                var recordsCount = _GetCount(String.Format(@"SELECT count(*) FROM {0} WHERE TAGID {1} IN ({2})", tableNameFrom, not, tagsString));

                var i = 0;

                // Each pass takes the lowest 20 matching ids, copies those rows and deletes them,
                // so the next pass sees the following rows; with 45 matching rows the passes move
                // 20, 20 and 5, progress shows 1, 21 and 41 of 45, and then the empty id list ends
                // the method.
                while (true)
                {
                    var filter = String.Format(@"WHERE TAGID {0} IN ({1})", not, tagsString);

                    var idList = new List<Int32>();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = _SqlConnection;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = String.Format(@"SELECT TOP {0} id 
								  FROM {1} 
								  {2}
								  ORDER BY id", chunk, tableNameFrom, filter);
                        Connection.PrepareCommand(cmd);
                        using (var sqlDataReader = cmd.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                idList.Add(sqlDataReader.GetInt32(0));
                            }
                        }
                    }
                    if (idList.Count == 0)
                    {
                        return;
                    }
                    TraceSources.Main.Instance.TraceInformation(String.Format(Resource.ProcessingRecords, i + 1, recordsCount, chunk == 1 ? Resource.ForRecordsMore100MB : Resource.ForRecordsLeast100MB));
                    
                    // The insert and the delete share one transaction, so if either fails before
                    // Commit, disposing the transaction rolls it back and no row ends up in both
                    // tables or in neither.
                    using (var transaction = _SqlConnection.BeginTransaction())
                    {
                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.Connection = _SqlConnection;
                            cmd.CommandType = CommandType.Text;
                            // The insert picks its rows with the same filter, TOP and ORDER BY id
                            // as the id query, and that is what matches the copied rows to the ids
                            // deleted below; ID is left out so the target table assigns its own.
                            cmd.CommandText = String.Format(@"INSERT INTO {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE, VALUE_TYPE)
							  SELECT TOP {1} OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE, VALUE_TYPE FROM {2} {3} ORDER BY id", 
							  tableNameTo, chunk, tableNameFrom, filter);
                            Connection.PrepareCommand(cmd);
                            cmd.Transaction = transaction;
                            cmd.ExecuteNonQuery();
                        }

                        // Builds the comma-separated list for the IN clause, for example 3,4,9.
                        var ids = new StringBuilder();
                        for (int j = 0; j < idList.Count; j++)
                        {
                            if (ids.Length != 0)
                            {
                                ids.Append(",");
                            }
                            ids.Append(idList[j]);
                        }

                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.Connection = _SqlConnection;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = String.Format(@"DELETE FROM {0} ", tableNameFrom) +
                                "WHERE id IN (" + ids.ToString() + ") ";
                            Connection.PrepareCommand(cmd);
                            cmd.Transaction = transaction;
                            cmd.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }

                    // Counts processed rows for the progress message only; the loop stops on an
                    // empty id list.
                    i += chunk;
                }
            }
            finally
            {
                if (isClose)
                {
                    _SqlConnection.Close();
                }
            }
        }

        public Boolean IsDatabaseFilesForBinaryExist
        {
            get
            {
                // True only when the database has exactly one file of FILESTREAM type; none or
                // several both give false.
                var query = String.Format(@"select COUNT(*) from sys.database_files where type_desc = 'Filestream'");
                var result = _GetCount(query);
                return result == 1;
            }
        }
    }
}
