// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Word
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a document as a .docx package through
// the NPOI package (127's execution-control report names its template Template.doc: the file it gets is the .docx package attached
// to the report object), keeps the text the callers write into bookmarks, form fields and table cells, the rows they add and delete
// and the cells they merge, the text typed and the text form fields added at the active document's selection (an insertion point),
// and the toolbars and buttons added to its command bars (a button's Execute raises its Click, as a press in Word does); it saves the
// document to its file when it is saved (raising DocumentBeforeSave) or Word is made visible, raises Quit on quit, and renders
// nothing, so its PDF export fails as an export error. Members it does not do (fonts, sections, shapes, ...) answer NotSupportedException.
namespace Microsoft.Office.Interop.Word
{
    using NPOI.XWPF.UserModel;

    /// <summary>The rows of a table (1-based).</summary>
    public class TableRows : Rows
    {
        private readonly XWPFTable _Table;
        private readonly ApplicationClass _Application;

        internal TableRows(XWPFTable table, ApplicationClass application)
        {
            _Table = table;
            _Application = application;
        }

        public Row this[int Index] { get { return new TableRow(_Table, _Table.Rows[Index - 1], _Application); } }

        public int Count { get { return _Table.Rows.Count; } }

        public Row Last { get { return this[Count]; } }

        /// <summary>Adds an empty row formatted as the last one, before the row given (at the end without one).</summary>
        public Row Add(ref object BeforeRow)
        {
            var before = BeforeRow as TableRow;
            XWPFTableRow model = _Table.Rows[_Table.Rows.Count - 1];
            return new TableRow(_Table, Insert(_Table, model, before != null ? _Table.Rows.IndexOf(before.Row) : _Table.Rows.Count), _Application);
        }

        /// <summary>Inserts an empty row formatted as the model row at the position (0-based) of the table's rows.</summary>
        internal static XWPFTableRow Insert(XWPFTable table, XWPFTableRow model, int position)
        {
            var row = new XWPFTableRow(model.GetCTRow().Copy(), table);
            table.AddRow(row, position);
            foreach (XWPFTableCell cell in row.GetTableCells())
                new TableCell(cell, null).Range.Text = string.Empty;
            return row;
        }
    }
}
