// Part of the Excel object model that 200 (the department importer) reads a workbook through, which no part held (093 held only
// the interop's enumerations); written from 200's calls. Excel itself (a COM server) is not installed here: the workbook is read
// by the ExcelDataReader package instead (.xlsx, .xls; .csv as Excel opens it, one sheet named after the file).
namespace MSEXCEL
{
	/// <summary>The creatable Excel application, whose Workbooks opens a workbook file.</summary>
	public class Application
	{
		private readonly Workbooks _Workbooks = new WorkbookReaders();

		public Workbooks Workbooks
		{
			get { return _Workbooks; }
		}

		/// <summary>Ends the application; the workbooks read here hold no file open, so nothing is left to close.</summary>
		public void Quit()
		{
		}
	}
}
