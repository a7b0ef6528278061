// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Word
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a document as a .docx package through
// the NPOI package (127's execution-control report names its template Template.doc: the file it gets is the .docx package attached
// to the report object), keeps the text the callers write into bookmarks and table cells and the rows they add and delete, and saves
// the document to its file when it is saved or Word is made visible; it renders nothing, so its PDF export fails as an export error.
// Members it does not do (form fields, table ranges, merged cells, selections, fonts, sections, ...) answer NotSupportedException.
namespace Microsoft.Office.Interop.Word
{
    using NPOI.XWPF.UserModel;

    /// <summary>The rows of a table (1-based).</summary>
    public class TableRows : Rows
    {
        private readonly XWPFTable _Table;

        internal TableRows(XWPFTable table)
        {
            _Table = table;
        }

        public Row this[int Index] { get { return new TableRow(_Table, _Table.Rows[Index - 1]); } }

        public int Count { get { return _Table.Rows.Count; } }

        public Row Last { get { return this[Count]; } }

        /// <summary>Adds an empty row formatted as the last one, before the row given (at the end without one).</summary>
        public Row Add(ref object BeforeRow)
        {
            var before = BeforeRow as TableRow;
            XWPFTableRow model = _Table.Rows[_Table.Rows.Count - 1];
            var row = new XWPFTableRow(model.GetCTRow().Copy(), _Table);
            if (before != null)
                _Table.AddRow(row, _Table.Rows.IndexOf(before.Row));
            else
                _Table.AddRow(row);
            var added = new TableRow(_Table, row);
            foreach (XWPFTableCell cell in row.GetTableCells())
                new TableCell(cell).Range.Text = string.Empty;
            return added;
        }
    }
}
