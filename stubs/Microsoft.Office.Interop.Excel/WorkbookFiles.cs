// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Excel
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a workbook's cells through the
// ExcelDataReader package, keeps what the callers write into them, and shows them in a window of its own when made visible;
// it renders nothing (no PDF export) and saves nothing.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ExcelDataReader;

    /// <summary>
    /// The application's open workbooks; Open reads every sheet's cells from the file, each at its own row and column (093's
    /// reader keeps only a sheet's used range, which loses where a template's cells stand).
    /// </summary>
    internal class WorkbookFiles : Workbooks
    {
        private readonly List<WorkbookFile> _Open = new List<WorkbookFile>();

        public IEnumerable<WorkbookFile> OpenWorkbooks()
        {
            return _Open;
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            var sheets = new List<SheetCells>();
            using (var stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var sheet = new SheetCells(reader.Name);
                    for (int row = 1; reader.Read(); row++)
                    {
                        for (int column = 1; column <= reader.FieldCount; column++)
                        {
                            object value = reader.GetValue(column - 1);
                            if (value != null)
                                sheet.Cell(row, column).Value = value;
                        }
                    }
                    sheets.Add(sheet);
                }
                while (reader.NextResult());
            }
            var workbook = new WorkbookFile(Path.GetFileName(Filename), sheets, this);
            _Open.Add(workbook);
            return workbook;
        }

        public void Closed(WorkbookFile workbook)
        {
            _Open.Remove(workbook);
        }
    }
}
