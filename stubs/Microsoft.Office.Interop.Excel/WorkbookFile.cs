// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Excel
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a workbook's cells through the
// ExcelDataReader package, keeps what the callers write into them, and shows them in a window of its own when made visible;
// it renders nothing (no PDF export) and saves nothing.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>An open workbook: its sheets in the file's order, shown in a window while Excel is visible.</summary>
    internal class WorkbookFile : Workbook, Sheets
    {
        private readonly string _Name;
        private readonly List<SheetCells> _Sheets;
        private readonly WorkbookFiles _Workbooks;
        private Form _Window;

        public WorkbookFile(string name, List<SheetCells> sheets, WorkbookFiles workbooks)
        {
            _Name = name;
            _Sheets = sheets;
            _Workbooks = workbooks;
        }

        public Sheets Sheets { get { return this; } }

        public int Count { get { return _Sheets.Count; } }

        public object this[object Index]
        {
            get
            {
                string name = Index as string;
                for (int i = 0; i < _Sheets.Count; i++)
                {
                    if (name != null ? string.Equals(_Sheets[i].Name, name, StringComparison.OrdinalIgnoreCase) : Convert.ToInt32(Index) == i + 1)
                        return _Sheets[i];
                }
                // What Excel answers for a sheet it does not have.
                throw new COMException("Invalid index.", unchecked((int)0x8002000B));
            }
        }

        /// <summary>Excel's PDF export renders the workbook, and no renderer stands in here.</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
            object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
            throw new COMException("Document not saved: no renderer exports a workbook here.", unchecked((int)0x800A03EC));
        }

        /// <summary>Closes the workbook unsaved (this stand-in writes no file).</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            Show(false);
            _Workbooks.Closed(this);
        }

        /// <summary>Shows the workbook's sheets to the user (each in a grid of its cells, as they stand now), or closes its window.</summary>
        public void Show(bool visible)
        {
            // Made visible from a caller's worker thread, the window is made on the program's window thread.
            Form shown = System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null;
            if (shown != null && shown.InvokeRequired)
            {
                shown.Invoke((MethodInvoker)(() => Show(visible)));
                return;
            }
            if (_Window != null)
                _Window.Dispose();
            _Window = null;
            if (!visible)
                return;
            _Window = new Form { Text = _Name + " - Excel", Width = 800, Height = 600 };
            var tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (SheetCells sheet in _Sheets)
            {
                var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, Name = sheet.Name };
                for (int column = 1; column <= sheet.Columns; column++)
                    grid.Columns.Add(SheetCells.ColumnName(column), SheetCells.ColumnName(column));
                for (int row = 1; row <= sheet.Rows && grid.Columns.Count > 0; row++)
                {
                    int line = grid.Rows.Add();
                    grid.Rows[line].HeaderCell.Value = row.ToString();
                    for (int column = 1; column <= sheet.Columns; column++)
                        grid.Rows[line].Cells[column - 1].Value = sheet.Text(row, column);
                }
                var page = new TabPage(sheet.Name);
                page.Controls.Add(grid);
                tabs.TabPages.Add(page);
            }
            _Window.Controls.Add(tabs);
            _Window.Show();
        }
    }
}
