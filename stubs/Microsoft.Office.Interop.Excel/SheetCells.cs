// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Excel
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a workbook's cells through the
// ExcelDataReader package, keeps what the callers write into them, and shows them in a window of its own when made visible;
// it renders nothing (no PDF export) and saves nothing.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>A worksheet: its cells by row and column, numbered from 1. Cells is the whole sheet, whose [row, column] is one cell.</summary>
    internal class SheetCells : Worksheet, Range
    {
        private readonly Dictionary<long, CellRange> _Cells = new Dictionary<long, CellRange>();

        public SheetCells(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public Range Cells { get { return this; } }

        /// <summary>The last row and column that hold a value.</summary>
        public int Rows { get; private set; }

        public int Columns { get; private set; }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return Cell(Convert.ToInt32(RowIndex), ColumnNumber(ColumnIndex)); }
            set { Cell(Convert.ToInt32(RowIndex), ColumnNumber(ColumnIndex)).Value = value; }
        }

        /// <summary>The whole sheet's values and format are set cell by cell here; the callers go through Cells[row, column].</summary>
        public object Value
        {
            get { throw new NotSupportedException("Only a single cell's value is read here."); }
            set { throw new NotSupportedException("Only a single cell's value is set here."); }
        }

        public object NumberFormat
        {
            get { throw new NotSupportedException("Only a single cell's format is read here."); }
            set { throw new NotSupportedException("Only a single cell's format is set here."); }
        }

        public CellRange Cell(int row, int column)
        {
            CellRange cell;
            if (!_Cells.TryGetValue(((long)row << 16) + column, out cell))
                _Cells[((long)row << 16) + column] = cell = new CellRange(this, row, column);
            return cell;
        }

        public void Written(int row, int column)
        {
            Rows = Math.Max(Rows, row);
            Columns = Math.Max(Columns, column);
        }

        /// <summary>A cell's value as the sheet shows it: text cells as they are, numbers and dates in the current culture.</summary>
        public string Text(int row, int column)
        {
            CellRange cell;
            return _Cells.TryGetValue(((long)row << 16) + column, out cell) && cell.Value != null ? Convert.ToString(cell.Value, CultureInfo.CurrentCulture) : "";
        }

        /// <summary>A column given as its number or as its letters ("A", "AB").</summary>
        public static int ColumnNumber(object column)
        {
            string letters = column as string;
            if (letters == null)
                return Convert.ToInt32(column);
            int number = 0;
            foreach (char letter in letters.ToUpperInvariant())
                number = number * 26 + (letter - 'A' + 1);
            return number;
        }

        public static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }
}
