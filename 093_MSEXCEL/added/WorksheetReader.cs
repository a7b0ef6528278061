// Part of the Excel object model that 200 (the department importer) reads a workbook through, which no part held (093 held only
// the interop's enumerations); written from 200's calls. Excel itself (a COM server) is not installed here: the workbook is read
// by the ExcelDataReader package instead (.xlsx, .xls; .csv as Excel opens it, one sheet named after the file).
namespace MSEXCEL
{
	using System;
	using System.Collections.Generic;

	/// <summary>One sheet of a workbook read from its file: its name and the values of its rows.</summary>
	internal class WorksheetReader : Worksheet, Range
	{
		private readonly string _Name;
		private readonly List<object[]> _Rows;

		public WorksheetReader(string name, List<object[]> rows)
		{
			_Name = name;
			_Rows = rows;
		}

		public string Name
		{
			get { return _Name; }
		}

		public Range UsedRange
		{
			get { return this; }
		}

		public object Value2
		{
			get
			{
				// The used range runs from the first to the last row and column that hold a value.
				int firstRow = -1, lastRow = -1, firstColumn = int.MaxValue, lastColumn = -1;
				for (int r = 0; r < _Rows.Count; r++)
				{
					for (int c = 0; c < _Rows[r].Length; c++)
					{
						if (_IsEmpty(_Rows[r][c]))
							continue;
						if (firstRow < 0)
							firstRow = r;
						lastRow = r;
						firstColumn = Math.Min(firstColumn, c);
						lastColumn = Math.Max(lastColumn, c);
					}
				}
				if (firstRow < 0)
					return null;
				if (firstRow == lastRow && firstColumn == lastColumn)
					return _Rows[firstRow][firstColumn];

				var values = (object[,])Array.CreateInstance(typeof(object), new[] { lastRow - firstRow + 1, lastColumn - firstColumn + 1 }, new[] { 1, 1 });
				for (int r = firstRow; r <= lastRow; r++)
				{
					for (int c = firstColumn; c <= lastColumn && c < _Rows[r].Length; c++)
					{
						if (!_IsEmpty(_Rows[r][c]))
							values[r - firstRow + 1, c - firstColumn + 1] = _Rows[r][c];
					}
				}
				return values;
			}
		}

		private static bool _IsEmpty(object value)
		{
			return value == null || value is DBNull || (value is string && ((string)value).Length == 0);
		}
	}
}
