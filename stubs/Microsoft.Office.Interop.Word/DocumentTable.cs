// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Word
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a document as a .docx package through
// the NPOI package (127's execution-control report names its template Template.doc: the file it gets is the .docx package attached
// to the report object), keeps the text the callers write into bookmarks and table cells and the rows they add and delete, and saves
// the document to its file when it is saved or Word is made visible; it renders nothing, so its PDF export fails as an export error.
// Members it does not do (form fields, table ranges, merged cells, selections, fonts, sections, ...) answer NotSupportedException.
namespace Microsoft.Office.Interop.Word
{
    using System;
    using NPOI.XWPF.UserModel;

    /// <summary>A table of a document.</summary>
    public class DocumentTable : Table
    {
        private readonly XWPFTable _Table;

        internal DocumentTable(XWPFTable table)
        {
            _Table = table;
        }

        public Rows Rows { get { return new TableRows(_Table); } }

        /// <summary>The cell in the row and column (1-based).</summary>
        public Cell Cell(int Row, int Column)
        {
            return new TableCell(_Table.GetRow(Row - 1).GetCell(Column - 1));
        }

        public Range Range { get { throw new NotSupportedException(); } }

        public Columns Columns { get { throw new NotSupportedException(); } }

        public Tables Tables { get { throw new NotSupportedException(); } }

        public Borders Borders { get { throw new NotSupportedException(); } }

        public Application Application { get { throw new NotSupportedException(); } }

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
