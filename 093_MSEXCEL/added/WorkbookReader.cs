// Part of the Excel object model that 200 (the department importer) reads a workbook through, which no part held (093 held only
// the interop's enumerations); written from 200's calls. Excel itself (a COM server) is not installed here: the workbook is read
// by the ExcelDataReader package instead (.xlsx, .xls; .csv as Excel opens it, one sheet named after the file).
namespace MSEXCEL
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	/// <summary>A workbook read from its file, with its sheets in the file's order.</summary>
	internal class WorkbookReader : Workbook, Sheets
	{
		private readonly List<WorksheetReader> _Sheets;

		public WorkbookReader(List<WorksheetReader> sheets)
		{
			_Sheets = sheets;
		}

		public Sheets Sheets
		{
			get { return this; }
		}

		public void Close(object SaveChanges)
		{
		}

		public int Count
		{
			get { return _Sheets.Count; }
		}

		public object this[object Index]
		{
			get
			{
				string name = Index as string;
				if (name != null)
				{
					foreach (WorksheetReader sheet in _Sheets)
					{
						if (string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase))
							return sheet;
					}
				}
				else
				{
					int number = Convert.ToInt32(Index);
					if (number >= 1 && number <= _Sheets.Count)
						return _Sheets[number - 1];
				}
				// What Excel answers for a sheet it does not have.
				throw new COMException("Invalid index.", unchecked((int)0x8002000B));
			}
		}
	}
}
