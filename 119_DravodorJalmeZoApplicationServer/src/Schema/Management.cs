/*
 * Opens, creates when missing, and inspects the MySQL database behind the application server, and
 * runs the schema scripts against it. The constructor retries the first connection for about a
 * minute and, when the server reports the database as unknown, creates it and connects again. Two
 * connections are kept: the full-text connection is opened in the constructor and stays open until
 * Dispose, while every other method opens the main connection itself and closes it in a finally
 * block. Create and Drop hand out operation objects that load embedded scripts, split them on #GO
 * and run the pieces in one transaction on the main connection.
 */
#define TRACE
using System;
using MySql.Data.MySqlClient;
using System.IO;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Schema
{
	/// <summary>
	/// Dispose releases both connections; call it when done, since the full-text connection stays
	/// open from construction onward.
	/// </summary>
	public class Management : DatabaseProvider.RDB.Schema.ManagementBase, IDisposable
	{
		string _ConnectionString;
		MySqlConnection _SqlConnection;
		MySqlConnection _SqlConnectionForFullText;
		DatabaseTypeEnum _DatabaseType;

		public Management(string connectionString)
		{
			// Only filled in when still null, so a value already set on the base keeps priority
			// over these defaults.
			if (_ScriptFileNamePrefix == null)
			{
				_ScriptFileNamePrefix = "MySQL";
			}

			if (_ResourceAssembly == null)
			{
				_ResourceAssembly = typeof(Management).Assembly;
			}

			// Pooling is turned off so each Open and Close here makes and ends a real server
			// session instead of reusing a pooled one.
			_ConnectionString = connectionString + ";Pooling=false"; // Disable MySQL internal connection pooling
			_SqlConnection = new MySqlConnection(_ConnectionString);
			_SqlConnectionForFullText = new MySqlConnection(_ConnectionString);

			try
			{
				// Up to 60 failed attempts one second apart, so roughly a minute of waiting before
				// the last error is rethrown.
				int retries = 60;
				// Counts MySqlException failures only to start logging them after the tenth one,
				// keeping short outages out of the trace.
				int retries2 = 0;

				while (true)
				{
					try
					{
						_SqlConnectionForFullText.Open();
						break;
					}
					catch (MySqlException mysqlEx)
					{
						retries2++;

						if (_IsUnknownDatabaseException(mysqlEx))
						{
							// An unknown database will not appear by waiting, so it is rethrown at
							// once for the outer catch to create it.
							throw;
						}

						if (retries2 > 10)
						{
							TraceSources.Main.Instance.TraceInformation(mysqlEx.ToString());
						}

						System.Threading.Thread.Sleep(1000);

						retries--;

						if (retries <= 0)
							throw;
					}
					catch (Exception ex)
					{
						TraceSources.Main.Instance.TraceInformation(ex.ToString());

						System.Threading.Thread.Sleep(1000);

						retries--;

						// A non-MySQL exception rethrown here is not caught by the outer handler
						// and leaves the constructor as it is.
						if (retries <= 0)
							throw;
					}
				}
			}
			catch (MySqlException ex1)
			{
				// Any other MySQL failure left after the retries is wrapped with a localized
				// message.
				if (!_IsUnknownDatabaseException(ex1))
				{
					throw new ApplicationException(Resource.FailedConnectToMySQL, ex1);
				}

				//create database if it does not exists
				string databaseName = _SqlConnection.Database;
				// The database name is blanked in the connection string so the server accepts the
				// login before the database exists.
				using (MySqlConnection rootConnection = new MySqlConnection(new MySqlConnectionStringBuilder(_ConnectionString) { Database = "" }.ConnectionString))
				{
					rootConnection.Open();

					using (MySqlCommand command = rootConnection.CreateCommand())
					{
						// Backticks inside the name are doubled so the identifier stays quoted;
						// for example a`b becomes `a``b`.
						command.CommandText = string.Format("CREATE DATABASE `{0}` DEFAULT CHARACTER SET utf8 DEFAULT COLLATE utf8_unicode_ci;", _SqlConnection.Database.Replace("`", "``"));
						command.ExecuteNonQuery();
					}
				}

				// This second Open is not retried; if it fails the exception leaves the
				// constructor.
				_SqlConnectionForFullText.Open();
			}

			_DatabaseType = DatabaseTypeEnum.Internal;
		}

		/// <summary>
		/// Checks for server error number 1049 on the exception and then on each MySqlException
		/// nested in InnerException; null ends the search with false.
		/// </summary>
		bool _IsUnknownDatabaseException(MySqlException exception)
		{
			if (exception == null)
			{
				return false;
			}

			if (exception.Number == 1049)
			{
				return true;
			}

			return _IsUnknownDatabaseException(exception.InnerException as MySqlException);
		}

		public override DatabaseTypeEnum DatabaseType
		{
			get
			{
				return _DatabaseType;
			}
		}

		/// <summary>
		/// Throws InvalidDataException when the OBJECTS table has no row with ID 0 and that OID; it
		/// only reads, and the transaction is disposed without a commit.
		/// </summary>
		public void ValidateDefaultObjectOID()
		{
			_SqlConnection.Open();
			MySqlTransaction trans = null;

			try
			{
				trans = _SqlConnection.BeginTransaction();

				bool templateTMTOIDFound = false;
				using (MySqlCommand command1 = new MySqlCommand("SELECT COUNT(*) FROM OBJECTS WHERE (ID = 0 AND OID = 'FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF')", _SqlConnection, trans))
				{
					// COUNT(*) comes back as a 64-bit value, hence the cast to long before
					// comparing with zero.
					templateTMTOIDFound = (((long)command1.ExecuteScalar()) != 0);
				}

				if (!templateTMTOIDFound)
				{
					throw new InvalidDataException("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF not found!");
				}
			}
			finally
			{
				if (trans != null)
				{
					trans.Dispose();
				}

				_SqlConnection.Close();
			}
		}

		/// <summary>
		/// Each read returns a new operation object whose scripts are looked up under the Create
		/// prefix.
		/// </summary>
		public OperationsBase Create
		{
			get { return new CreateOperations(this); }
		}

		public OperationsBase Drop
		{
			get { return new DropOperations(this); }
		}

		/// <summary>
		/// Returns the text from the GetSchemaVersion() database function, or null when the call
		/// fails for any reason, such as the function not existing yet.
		/// </summary>
		public override string CurrentSchemaHash
		{
			get
			{
				_SqlConnection.Open();
				try
				{
					using (MySqlCommand command = new MySqlCommand("SELECT GetSchemaVersion()", _SqlConnection))
					{
						return (string)command.ExecuteScalar();
					}
				}
				catch
				{
				}
				finally
				{
					_SqlConnection.Close();
				}

				return null;
			}
		}

		#region Other functions

		public void Dispose()
		{
			if (_SqlConnectionForFullText != null)
			{
				_SqlConnectionForFullText.Dispose();
				_SqlConnectionForFullText = null;
			}

			if (_SqlConnection != null)
			{
				_SqlConnection.Dispose();
				_SqlConnection = null;

				// Called only when the main connection was still present, so a second Dispose does
				// nothing.
				MySqlConnection.ClearAllPools();
			}
		}

		void _ExecCommandNonQuery(string cmd)
		{
			using (MySqlCommand command = new MySqlCommand(cmd, _SqlConnection))
			{
				command.ExecuteNonQuery();
			}
		}

		Dictionary<string, string> _Parameters;

		/// <summary>
		/// Reads SHOW VARIABLES once and caches the name/value pairs; later reads return the cached
		/// dictionary without touching the server, so changes made afterwards are not seen.
		/// </summary>
		public Dictionary<string, string> Parameters
		{
			get
			{
				if (_Parameters != null)
				{
					return _Parameters;
				}

				Dictionary<string, string> parameters = new Dictionary<string, string>();

				_SqlConnection.Open();

				try
				{
					using (MySqlCommand command = new MySqlCommand("SHOW VARIABLES", _SqlConnection))
					{
						using (MySqlDataReader rdr = command.ExecuteReader())
						{
							while (rdr.Read())
							{
								string key = rdr.GetString(0);
								string value = rdr.GetString(1);

								// The indexer assignment lets a repeated variable name overwrite
								// the earlier value instead of throwing.
								parameters[key] = value;
							}
						}
					}
				}
				finally
				{
					_SqlConnection.Close();
				}

				_Parameters = parameters;
				return _Parameters;
			}
		}

		internal void ChangeMaxAllowedPacketSize(int packetSize)
		{
			_SqlConnection.Open();

			try
			{
				using (MySqlCommand command = new MySqlCommand("SHOW VARIABLES", _SqlConnection))
				{
					// The text given to the constructor is replaced here, so only the SET GLOBAL
					// statement runs; the value is formatted straight into the SQL.
					command.CommandText = string.Format("set global max_allowed_packet = {0}", packetSize);
					command.ExecuteNonQuery();
				}
			}
			finally
			{
				_SqlConnection.Close();
			}
		}

		/// <summary>
		/// Runs each CREATE INDEX separately and logs a failure instead of stopping, so an index
		/// that cannot be created, for example because it already exists, does not block the rest.
		/// </summary>
		public void CreateOrUpdateIndexes()
		{
			_SqlConnection.Open();

			try
			{
				string[] commands = ("\r\n" +
"CREATE INDEX IDX_RELATION_DATA ON RELATION_DATA(OBJECTS_ID, TAGID, VALUE);\r\n" +
"CREATE INDEX IDX_BOOL_DATA ON BOOL_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_BOOL_DATA_VALUE ON BOOL_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_STRING_DATA ON STRING_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_STRING_DATA_VALUE ON STRING_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_SHORT_DATA ON SHORT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_SHORT_DATA_VALUE ON SHORT_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_INT_DATA ON INT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_INT_DATA_VALUE ON INT_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_INT64_DATA ON INT64_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_INT64_DATA_VALUE ON INT64_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_FLOAT_DATA ON FLOAT_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_FLOAT_DATA_VALUE ON FLOAT_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_DOUBLE_DATA ON DOUBLE_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_DOUBLE_DATA_VALUE ON DOUBLE_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_CURRENCY_DATA ON CURRENCY_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_CURRENCY_DATA_VALUE ON CURRENCY_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_FILETIME_DATA ON FILETIME_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID);\r\n" +
"CREATE INDEX IDX_FILETIME_DATA_VALUE ON FILETIME_DATA(VALUE);\r\n" +
"CREATE INDEX IDX_BLOB_DATA ON BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID)")
.Split(new char[] { ';' });

				// Splitting on ';' leaves the leading line break on the first statement; the last
				// statement has no trailing ';', so no empty piece follows it.
				foreach (string cmd in commands)
				{
					try
					{
						using (MySqlCommand command = new MySqlCommand(cmd, _SqlConnection))
						{
							// CommandTimeout is in seconds, giving each index build up to 20
							// minutes on large tables.
							command.CommandTimeout = 1200;
							command.ExecuteNonQuery();

							TraceSources.Main.Instance.TraceInformation("'" + cmd + "' done");
						}
					}
					catch (MySqlException ex)
					{
						TraceSources.Main.Instance.TraceInformation(ex.Message);
					}
					catch (Exception ex)
					{
						TraceSources.Main.Instance.TraceInformation(ex.ToString());
					}
				}
			}
			finally
			{
				_SqlConnection.Close();
			}
		}

		/// <summary>
		/// Throws when any of the CATEGORY_ID, PARENT_ID or OWNER_ID columns is found on OBJECTS in
		/// the current database.
		/// </summary>
		internal void ValidateOnNewArchitecture()
		{
			_SqlConnection.Open();

			try
			{
				bool categoryIdColumnExists = false;
				using (MySqlCommand command = new MySqlCommand("SELECT count(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @schema AND TABLE_NAME = 'OBJECTS' AND COLUMN_NAME = 'CATEGORY_ID'", _SqlConnection))
				{
					// The schema name is passed as a parameter, so the query inspects only the
					// connected database.
					command.Parameters.AddWithValue("@schema", _SqlConnection.Database);
					categoryIdColumnExists = ((long)command.ExecuteScalar() != 0);
				}

				bool parentIdColumnExists = false;
				using (MySqlCommand command = new MySqlCommand("SELECT count(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @schema AND TABLE_NAME = 'OBJECTS' AND COLUMN_NAME = 'PARENT_ID'", _SqlConnection))
				{
					command.Parameters.AddWithValue("@schema", _SqlConnection.Database);
					parentIdColumnExists = ((long)command.ExecuteScalar() != 0);
				}

				bool ownerIdColumnExists = false;
				using (MySqlCommand command = new MySqlCommand("SELECT count(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @schema AND TABLE_NAME = 'OBJECTS' AND COLUMN_NAME = 'OWNER_ID'", _SqlConnection))
				{
					command.Parameters.AddWithValue("@schema", _SqlConnection.Database);
					ownerIdColumnExists = ((long)command.ExecuteScalar() != 0);
				}

				// The non-short-circuit | is used, but all three flags are already computed, so
				// the result equals ||.
				if (categoryIdColumnExists | parentIdColumnExists | ownerIdColumnExists)
				{
					throw new ApplicationException(string.Format(Resource.ServerStartWithNewArchitectureNotPossible, _SqlConnection.Database));
				}
			}
			finally
			{
				_SqlConnection.Close();
			}
		}

		/// <summary>
		/// Overwrites one stored string value and deletes the blob rows of one object, both chosen
		/// by fixed OIDs; errors are only logged, so the caller is not told when the reset fails.
		/// </summary>
		internal void ResetAdminPassword()
		{
			_SqlConnection.Open();

			try
			{
				TraceSources.Main.Instance.TraceInformation(Resource.ResettingAdminPwd);

				using (MySqlCommand command = new MySqlCommand(string.Empty, _SqlConnection))
				{
					// Disabling SQL_SAFE_UPDATES lets MySQL run the UPDATE and DELETE, whose WHERE
					// clauses use a subquery instead of a key; all statements are sent in one
					// command.
					string cmd = @"SET SQL_SAFE_UPDATES = 0; " +
						@"UPDATE STRING_DATA SET VALUE='{fd}4275144621234819B75299369536BF06' " +
						@"WHERE TAGID=-267059170 AND OBJECTS_ID in " +
						@"(SELECT ID FROM OBJECTS WHERE OID='000000004B0C102AF310438C8E562B2F38A14FEF'); " +
						@"DELETE FROM BLOB_DATA WHERE OBJECTS_ID in " +
						@"(SELECT ID from OBJECTS WHERE OID='000000004B0C102AF310438C8E562B2F38A14FEF');";
					command.CommandText = cmd;
					command.CommandTimeout = 1200;
					command.ExecuteNonQuery();
				}

				TraceSources.Main.Instance.TraceInformation(Resource.PasswordResetSuccessful);
			}
			catch (Exception ex)
			{
				TraceSources.Main.Instance.TraceInformation(ex.ToString());
			}
			finally
			{
				_SqlConnection.Close();
			}
		}
		#endregion

		#region Operation classes

		/// <summary>
		/// Resource names are built as Operation.file, so Execute("x") on a Create object loads
		/// "Create.x".
		/// </summary>
		class Operations : DatabaseProvider.RDB.Schema.ManagementBase.OperationsBase
		{
			Management _Management;
			string _Operation;

			public Operations(Management Management, string Operation)
			{
				this._Management = Management;
				this._Operation = Operation;
			}

			string LoadResource(string file)
			{
				return DatabaseProvider.RDB.Schema.ManagementBase.LoadResource(string.Format("{0}.{1}", _Operation, file));
			}

			public override void Execute(string file)
			{
				string content = LoadResource(file);

				// An empty script returns before the connection is opened, so nothing is run or
				// logged.
				if (content.Length == 0)
				{
					return;
				}

				// Every %SchemaHash% placeholder is replaced with the manager's Hash before the
				// script is split.
				content = content.Replace("%SchemaHash%", _Management.Hash);

				TraceSources.Main.Instance.TraceVerbose("Execute: " + file);

				// Pieces between #GO markers are sent as separate commands; pieces that are only
				// whitespace are skipped after trimming.
				string[] commands = content.Split(new string[] { "#GO" }, StringSplitOptions.RemoveEmptyEntries);

				_Management._SqlConnection.Open();

				MySqlTransaction trans = null;

				try
				{
					trans = _Management._SqlConnection.BeginTransaction();

					for (int i = 0; i < commands.Length; i++)
					{
						commands[i] = commands[i].Trim();
						if (!string.IsNullOrEmpty(commands[i]))
						{
							using (MySqlCommand command = new MySqlCommand(commands[i], _Management._SqlConnection, trans))
							{
								command.ExecuteNonQuery();
							}
						}
					}

					// Commit is reached only when every piece succeeded; if one throws, the
					// transaction is disposed without a commit and the exception propagates.
					trans.Commit();
				}
				finally
				{
					if (trans != null)
					{
						trans.Dispose();
						trans = null;
					}

					_Management._SqlConnection.Close();
				}
			}
		}

		class CreateOperations : Operations
		{
			public CreateOperations(Management management)
				: base(management, "Create")
			{
			}
		}

		class DropOperations : Operations
		{
			public DropOperations(Management management)
				: base(management, "Drop")
			{
			}
		}
		#endregion
	}
}
