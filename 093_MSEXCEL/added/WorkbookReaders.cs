// Part of the Excel object model that 200 (the department importer) reads a workbook through, which no part held (093 held only
// the interop's enumerations); written from 200's calls. Excel itself (a COM server) is not installed here: the workbook is read
// by the ExcelDataReader package instead (.xlsx, .xls; .csv as Excel opens it, one sheet named after the file).
namespace MSEXCEL
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using ExcelDataReader;

	/// <summary>Opens a workbook file by reading all its sheets through ExcelDataReader.</summary>
	internal class WorkbookReaders : Workbooks
	{
		public Workbook Open(string Filename)
		{
			var sheets = new List<WorksheetReader>();
			bool text = string.Equals(Path.GetExtension(Filename), ".csv", StringComparison.OrdinalIgnoreCase);
			using (var stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = text
				? ExcelReaderFactory.CreateCsvReader(stream)
				: ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					var rows = new List<object[]>();
					while (reader.Read())
					{
						var row = new object[reader.FieldCount];
						for (int i = 0; i < row.Length; i++)
						{
							// Value2 gives a date as its serial number.
							object value = reader.GetValue(i);
							row[i] = value is DateTime ? ((DateTime)value).ToOADate() : value;
						}
						rows.Add(row);
					}
					// Excel names the one sheet of a text file after the file.
					sheets.Add(new WorksheetReader(text ? Path.GetFileNameWithoutExtension(Filename) : reader.Name, rows));
				}
				while (reader.NextResult());
			}
			return new WorkbookReader(sheets);
		}
	}
}
