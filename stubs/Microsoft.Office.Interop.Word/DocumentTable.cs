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
    using System;
    using NPOI.XWPF.UserModel;

    /// <summary>A table of a document.</summary>
    public class DocumentTable : Table
    {
        private readonly XWPFTable _Table;
        private readonly ApplicationClass _Application;

        internal DocumentTable(XWPFTable table, ApplicationClass application)
        {
            _Table = table;
            _Application = application;
        }

        public Rows Rows { get { return new TableRows(_Table, _Application); } }

        /// <summary>The cell in the row and column (1-based).</summary>
        public Cell Cell(int Row, int Column)
        {
            return new TableCell(_Table.GetRow(Row - 1).GetCell(Column - 1), _Application);
        }

        /// <summary>The table's range: its text and its cells.</summary>
        public Range Range { get { return new TextRange(() => _Table.Text, null, new TableCells(_Table, _Application)); } }

        public Columns Columns { get { return new TableColumns(_Table); } }

        public Application Application { get { return _Application; } }

        public Tables Tables { get { throw new NotSupportedException(); } }

        public Borders Borders { get { throw new NotSupportedException(); } }

        public float TopPadding { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public float BottomPadding { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public float LeftPadding { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public float RightPadding { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public void Delete()
        {
            throw new NotSupportedException();
        }
    }
}
