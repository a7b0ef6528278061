/*
 * Manages SQL Server full-text indexing for one blob table over a connection supplied by the
 * creator, using system procedures such as sp_fulltext_database, sp_fulltext_table and
 * sp_fulltext_catalog. State is read through IsFullTextIndexSupported, IsFullTextIndexEnabled,
 * GetFullTextLocale and _DetermineAvailableLCID. Changes flow from ChangeLocale through
 * DropFulltextIndex and EnableFullTextIndex into the overridable _CreateFulltextIndex. Statements
 * run through three helpers that differ only in how a failure is handled: thrown, traced as an
 * error, or swallowed. TableName and _CreateFulltextIndex are virtual so a subclass can target
 * another table.
 */
using System;
using System.Data.SqlClient;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.TraceSources;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Schema
{
	/// <summary>
	/// Provides richtext index management operations
	/// </summary>
	public class FullTextIndexManagment
	{
		#region Constructors
		#region Constructors -> Public ->  Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FullTextIndexManagment"/> class.
        /// </summary>
        /// <param name="connection"></param>
        internal FullTextIndexManagment(SqlConnection connection)
		{
			// The connection comes from the caller; this class never opens, closes or disposes it.
			_Connection = connection;
		}

		#endregion Constructors -> Public ->  Constructor
		#endregion Constructors

		#region Fields

		/// <summary>
		/// Connection
		/// </summary>
		protected readonly SqlConnection _Connection;

		#endregion Fields

		#region Properties

		#region Properties -> Public ->  Properties -> ReadOnly

		/// <summary>
        /// Found message about the installation of the fulltext index
		/// </summary>
        /// <returns><c>true</c> if fulltext is installed</returns>
		public bool IsFullTextIndexSupported
		{
            // Queries FULLTEXTSERVICEPROPERTY on the server; any non-zero int result counts as
            // installed.
            get
			{
				using (SqlCommand cmd = new SqlCommand("select FULLTEXTSERVICEPROPERTY(N'IsFullTextInstalled')", _Connection))
				{
                    Connection.PrepareCommand(cmd);
					return (int)cmd.ExecuteScalar() != 0;
				}
			}
		}

		public bool IsFullTextIndexEnabled
		{
			get
			{
				// Checks the current database, not the server, for full text being enabled.
				using (SqlCommand cmd = new SqlCommand("select DATABASEPROPERTY(DB_NAME(), N'IsFullTextEnabled')", _Connection))
				{
					Connection.PrepareCommand(cmd);
					return (int) cmd.ExecuteScalar() != 0;
				}
			}
		}
		#endregion Properties -> Public ->  Properties -> ReadOnly
		#endregion Properties

		#region Methods

        #region Methods -> Public -> Method

        #region Methods -> Public ->  Method
        
		#region Methods -> Public -> Method -> Execution
		/// <summary>
		/// Ignoring exection
		/// </summary>
		/// <param name="cmd"></param>
		protected void _ExecCommandNonQueryNoException(string cmd)
		{
			// Failures are written to the error trace and not rethrown, so later steps in a
			// sequence still run.
			try
			{
				_ExecCommandNonQuery(cmd);
			}
			catch (Exception exception)
			{
				TraceSources.Main.Instance.TraceError(exception.ToString());
			}
		}

		/// <summary>
		/// Completely ignoring exception
		/// </summary>
		/// <param name="cmd"></param>
		protected void _ExecCommandNonQueryNoExceptionNoMsg(string cmd)
		{
			// Swallows every exception without tracing. DropFulltextIndex, StopIndexPopulation and
			// the resource-usage step of StartIndexPopulation use it.
			try
			{
				_ExecCommandNonQuery(cmd);
			}
			catch 
			{
			}
		}

		/// <summary>
		/// The only helper of the three that lets a failure reach the caller.
		/// </summary>
		protected void _ExecCommandNonQuery(string cmd)
		{
			using (SqlCommand command = new SqlCommand(cmd, _Connection))
			{
				Connection.PrepareCommand(command);
				command.ExecuteNonQuery();
			}
		}

		#endregion Methods -> Public -> Method -> Execution
		#region Methods -> Public ->  Method -> Management

		#region Methods -> Public -> Method -> Management -> Public

		/// <summary>
		/// Drops fulltext index from old table 
		/// </summary>
		public void DropFulltextIndex()
		{
			// Each step ignores its own failure, so the drop goes on whether or not the index,
			// table registration or catalog exists. Full text is enabled on the database before
			// the table and catalog drops and disabled after them.
			TraceSources.Main.Instance.TraceVerbose("Dropping fulltext index...");

			_ExecCommandNonQueryNoExceptionNoMsg("DROP FULLTEXT INDEX ON " + TableName);
			_ExecCommandNonQueryNoExceptionNoMsg("EXEC sp_fulltext_database 'enable'");
			
			_ExecCommandNonQueryNoExceptionNoMsg("EXEC sp_fulltext_table '" + TableName + "', 'Drop'");
			
			_ExecCommandNonQueryNoExceptionNoMsg("EXEC sp_fulltext_catalog N'SearchCatalog', N'drop'");
			
			_ExecCommandNonQueryNoExceptionNoMsg("EXEC sp_fulltext_database 'disable'");

			TraceSources.Main.Instance.TraceVerbose("Dropped fulltext index.");
		}

		/// <summary>
		/// The index is rebuilt whenever the current locale is -1 (no index) or differs from the
		/// chosen one. For example, if the current locale is 1033 and the request is 1031 but 1031
		/// is not listed in sys.fulltext_languages, lcid becomes 0, so the index is dropped and
		/// re-created with locale 0.
		/// </summary>
		internal void ChangeLocale(int lcid)
		{
			TraceSources.Main.Instance.TraceVerbose("Analyzing fulltext index locale...");

			int currentLcid = GetFullTextLocale();
			
			lcid = _DetermineAvailableLCID(lcid);

			if (currentLcid == -1)
			{
				// Table is not indexed
				DropFulltextIndex();
				// DropFulltextIndex ends by disabling the database, so the enabled check in
				// EnableFullTextIndex normally does not return early here.
				EnableFullTextIndex(lcid, true);
				return;
			}
			else if (currentLcid != lcid)
			{
				// Table is indexed with a wrong locale

				DropFulltextIndex();
				
				EnableFullTextIndex(lcid, true);
				return;
			}

			TraceSources.Main.Instance.TraceVerbose("Fulltext index locale has not been changed.");

		}

		/// <summary>
		/// Used by the drop, locale lookup and population statements; the filestream variant
		/// overrides it.
		/// </summary>
		protected virtual string TableName
		{
			get { return "blob_data"; }
		}

	    /// <summary>
        /// Determines lcid of the full text index
	    /// </summary>
        /// <returns>lcid or -1</returns>
        private int GetFullTextLocale()
        {
            // Returns the FULLTEXT_LANGUAGE value of the first row returned. If there are no rows,
            // no such column, or any error, the result is -1.
            using (SqlCommand cmd = new SqlCommand("EXEC sp_help_fulltext_columns " + TableName))
            {
                cmd.Connection = _Connection;
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int position = -1;
                            for (int counter = 0; counter < reader.FieldCount; counter++)
                            {
                                if (reader.GetName(counter) == "FULLTEXT_LANGUAGE")
                                    position = counter;

                                if (position != -1)
                                {
                                    int lcid = reader.GetInt32(position);
                                    try
                                    {
                                        return lcid;
                                    }
                                    catch
                                    {
                                        return -1;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    return -1;
                }
            }
            return -1;
        }

		/// <summary>
		/// Enables or disables fulltext index
		/// </summary>
		/// <param name="lcid">Locale ID</param>
		/// <param name="enable"><c>true</c> - enables fulltext, <c>false</c> - disables fulltext</param>
		/// <remarks>Drop fulltext before setting of new lcid</remarks>
		internal bool EnableFullTextIndex(Int32 lcid, bool enable)
		{
            // The return value is the enabled state afterwards: the current state if it already
            // matches the request, false after disabling, true after creating the index, and false
            // when the enable or disable statement fails (that failure is traced).
            bool result = IsFullTextIndexEnabled;
			if (result == enable)
			{
				return result;
			}

			TraceSources.Main.Instance.TraceVerbose("Creating fulltext index...");

			try
			{
				if (!enable)
				{
					_ExecCommandNonQuery("exec sp_fulltext_database N'disable'");
					return false;
				}
				_ExecCommandNonQuery("exec sp_fulltext_database N'enable'");
			}
			catch (Exception exception)
			{
				TraceSources.Main.Instance.TraceInformation(exception.Message);
				return false;
			}
			

			// Reached only after the enable statement succeeded.
			_CreateFulltextIndex(lcid);

			return true;
		}

		/// <summary>
		/// Creates catalog SearchCatalog and registers BLOB_DATA with key PK_BLOB_DATA. It then
		/// adds VALUE, typed by VALUE_TYPE, and VALUE_TYPE itself in the given locale. Finally it
		/// activates the table, starts change tracking and background updates, and starts a full
		/// population. Only the first enable statement throws; each later step traces its failure
		/// and continues, and each depends on the objects created before it.
		/// </summary>
		protected virtual void _CreateFulltextIndex(int lcid)
		{
			TraceSources.Main.Instance.TraceInformation("Changing fulltext index locale to " + lcid);

			_ExecCommandNonQuery("exec sp_fulltext_database N'enable'");
			
			string script =  "exec sp_fulltext_catalog N'SearchCatalog', N'create'" + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);

			script = "exec sp_fulltext_table N'[dbo].[BLOB_DATA]', N'create', N'SearchCatalog', N'PK_BLOB_DATA'" + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);
			
			script = string.Format("exec sp_fulltext_column N'[dbo].[BLOB_DATA]', N'VALUE', N'add', {0}, N'VALUE_TYPE'", lcid) + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);

			script = string.Format("exec sp_fulltext_column N'[dbo].[BLOB_DATA]', N'VALUE_TYPE', N'add', {0}", lcid) + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);

			script ="exec sp_fulltext_table N'[dbo].[BLOB_DATA]', N'activate'" + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);

			script = "exec sp_fulltext_table N'[dbo].[BLOB_DATA]', N'start_change_tracking'" + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);
			script ="exec sp_fulltext_table N'[dbo].[BLOB_DATA]', N'start_background_updateindex'" + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);
			script = "exec sp_fulltext_catalog 'SearchCatalog', 'start_full'" + Environment.NewLine;
			_ExecCommandNonQueryNoException(script);

			TraceSources.Main.Instance.TraceVerbose("Created fulltext index.");
		}

		/// <summary>
        /// Determines what lcid is accessible
		/// </summary>
		/// <param name="lcid">lcid</param>
		/// <returns>lcid or 0</returns>
		private int _DetermineAvailableLCID(Int32 lcid)
		{
            // Collects the locales listed in sys.fulltext_languages and keeps the request only if
            // it is among them; otherwise it returns 0. For example, a request for 1033 with 1033
            // listed returns 1033, and an unlisted request returns 0.
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = _Connection;
                cmd.CommandText = "select lcid from sys.fulltext_languages";
                
				Set<int> listLcid = new Set<int>();
                
				try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            listLcid.Add(reader.GetInt32(0));
                        }
                    }
                }
                catch (Exception exception)
                {
                    TraceSources.Main.Instance.TraceError(exception.ToString());
                    return lcid;
                }

				// If sys.fulltext_languages cannot be read, the requested lcid is kept.
				if (listLcid.ContainsKey(lcid))
                    return lcid;

                return 0;
            }
		}
        #endregion Methods -> Private ->  Method -> Management


		/// <summary>
		/// Stops index population
		/// </summary>
		internal void StopIndexPopulation()
		{
			// The message is traced before the statement runs, whatever its outcome. A failed
			// deactivation is swallowed without trace.
			TraceSources.Main.Instance.TraceInformation("Fulltext index population has been stopped.");

			string script = "exec sp_fulltext_table N'[dbo].[" + TableName + "]', N'deactivate'";
			_ExecCommandNonQueryNoExceptionNoMsg(script);
		}

		/// <summary>
		/// Starts index population
		/// </summary>
		internal void StartIndexPopulation()
		{
			// Sets resource usage to 1, ignoring failure silently. It then activates the table and
			// starts a full catalog population, tracing any failure of those two steps.
			TraceSources.Main.Instance.TraceInformation("Fulltext index population has been started.");

			string script =  "exec sp_fulltext_service N'resource_usage', N'1'";
			_ExecCommandNonQueryNoExceptionNoMsg(script);
			// activate the index
			script = "exec sp_fulltext_table N'[dbo].[" + TableName + "]', N'activate'";
			_ExecCommandNonQueryNoException(script);
			script = "exec sp_fulltext_catalog 'SearchCatalog', 'start_full'";
			_ExecCommandNonQueryNoException(script);
		}
		#endregion Methods -> Public ->  Method
		#endregion Methods -> Public ->  Method

		#endregion Methods -> Private ->  Method
		#endregion Methods
	}
}
