// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Excel
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a workbook's cells through the
// ExcelDataReader package, keeps what the callers write into them, and shows them in a window of its own when made visible;
// it renders nothing (no PDF export) and saves nothing.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>One cell of a sheet: its value and its number format ("@" keeps a value as text).</summary>
    internal class CellRange : Range
    {
        private readonly SheetCells _Sheet;
        private readonly int _Row;
        private readonly int _Column;
        private object _Value;

        public CellRange(SheetCells sheet, int row, int column)
        {
            _Sheet = sheet;
            _Row = row;
            _Column = column;
        }

        /// <summary>A cell's [row, column] is the cell that far from it, as in Excel ([1, 1] is the cell itself).</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return _Sheet.Cell(_Row + System.Convert.ToInt32(RowIndex) - 1, _Column + SheetCells.ColumnNumber(ColumnIndex) - 1); }
            set { _Sheet.Cell(_Row + System.Convert.ToInt32(RowIndex) - 1, _Column + SheetCells.ColumnNumber(ColumnIndex) - 1).Value = value; }
        }

        public object Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                _Sheet.Written(_Row, _Column);
            }
        }

        public object NumberFormat { get; set; } = "General";
    }
}
