// Part of the Excel object model that 200 (the department importer) reads a workbook through, which no part held (093 held only
// the interop's enumerations); written from 200's calls. Excel itself (a COM server) is not installed here: the workbook is read
// by the ExcelDataReader package instead (.xlsx, .xls; .csv as Excel opens it, one sheet named after the file).
namespace MSEXCEL
{
	public interface Range
	{
		/// <summary>The cell values: one value for a single cell, else object[rows, columns] numbered from 1, as Excel gives them.</summary>
		object Value2 { get; }
	}
}
