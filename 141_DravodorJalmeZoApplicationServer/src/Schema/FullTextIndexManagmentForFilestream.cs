/*
 * Points full-text management at STREAM_DATA and creates the index with CREATE FULLTEXT CATALOG
 * and CREATE FULLTEXT INDEX statements instead of the procedure calls. The index is keyed on
 * PK_STREAM_DATA and uses automatic change tracking.
 */
using System.Data.SqlClient;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.TraceSources;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Schema
{
	internal class FullTextIndexManagmentForFilestream: FullTextIndexManagment
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="FullTextIndexManagment"/> class.
		/// </summary>
		/// <param name="connection"></param>
		internal FullTextIndexManagmentForFilestream(SqlConnection connection)
			: base(connection)
		{
		}
		#endregion //Construction

		#region Properties

		protected override string TableName
		{
			get { return "STREAM_DATA";}
		}
		#endregion Properties
		
		#region Methods
			
		/// <summary>
		/// Only the enable statement throws. If creating the catalog fails, for instance because it
		/// already exists, the failure is traced and index creation still runs. The locale number
		/// becomes the LANGUAGE of VALUE, whose document type comes from VALUE_TYPE.
		/// </summary>
		protected override void _CreateFulltextIndex(int lcid)
		{
			TraceSources.Main.Instance.TraceInformation("Changing fulltext index locale to " + lcid);

			_ExecCommandNonQuery("exec sp_fulltext_database N'enable'");

			string script = "CREATE FULLTEXT CATALOG SearchCatalog AS DEFAULT;";
			_ExecCommandNonQueryNoException(script);

			script = string.Format(@"
					CREATE FULLTEXT INDEX ON 
						dbo.{0}(
    						[VALUE] TYPE COLUMN VALUE_TYPE
    						LANGUAGE {1}
						)
					KEY INDEX PK_STREAM_DATA
					ON SearchCatalog
					WITH CHANGE_TRACKING AUTO;
				", TableName, lcid);
			_ExecCommandNonQueryNoException(script);

			TraceSources.Main.Instance.TraceVerbose("Created fulltext index.");
		}

		#endregion Methods
	}
}
