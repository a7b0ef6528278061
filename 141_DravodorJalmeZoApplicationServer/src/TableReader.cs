/*
 * Runs a query or a given command lazily and renders its result as tab-separated text. GetHeader
 * appends the column names, and Read appends one row per call. Whichever is called first executes
 * the command; after that both share the same reader.
 */
using System.Data;
using System.Text;


namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
	// Itt statement lehet akár egy SP is.
	internal class TableReader: System.IDisposable
	{
		IDataReader _DataReader;
		IDbCommand _Command;

		public TableReader(IDbConnection connection, IDbTransaction transaction, string strQuery)
		{
			_Command = connection.CreateCommand();
			_Command.Transaction = transaction;
			_Command.CommandText = strQuery;
		}

		public TableReader(IDbCommand command)
		{
			_Command = command;
		}

		/// <summary>
		/// Takes the first schema-table field of each row, which is the column name, and joins the
		/// names with tabs and no trailing tab. For example, columns A, B and C give "A\tB\tC".
		/// </summary>
		public void GetHeader(StringBuilder strHeader)
		{
			if(_DataReader == null)
				_PrepareReader();

			DataTable schemaTable = _DataReader.GetSchemaTable();

			for(int index = 0; index < schemaTable.Rows.Count; index++)
			{
				strHeader.Append(schemaTable.Rows[index][0].ToString());

				if(index + 1 != schemaTable.Rows.Count)
				{
					strHeader.Append("\t");
				}
			}
		}

		/// <summary>
		/// At the end of the data it returns false without touching strValues. The caller adds any
		/// separator between rows. DBNull values become empty strings through ToString.
		/// </summary>
		public bool Read(StringBuilder strValues)
		{
			if (_DataReader == null)
				_PrepareReader();

			bool result = _DataReader.Read();
			
			if (!result)
				return result;

			for (int index = 0; index < _DataReader.FieldCount; index++)
			{
				strValues.Append(_DataReader.GetValue(index).ToString());
				if (index + 1 != _DataReader.FieldCount)
				{
					strValues.Append("\t");
				}
			}

			return result;
		}

		/// <summary>
		/// Prevents the command from being executed a second time.
		/// </summary>
		private void _PrepareReader()
		{
			if (_DataReader != null)
				throw new System.InvalidOperationException("_DataReader != null");

			_DataReader = _Command.ExecuteReader();
		}

		#region Membres de IDisposable

		/// <summary>
		/// Also disposes a command handed to the second constructor, so TableReader owns it. Both
		/// fields are set to null, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if(_DataReader != null)
			    _DataReader.Dispose();

			_DataReader = null;

			if (_Command != null)
			    _Command.Dispose();

			_Command = null;
		}

		#endregion
	}
}
