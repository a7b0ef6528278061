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

    /// <summary>The cells of a row (1-based).</summary>
    public class RowCells : Cells
    {
        private readonly XWPFTableRow _Row;
        private readonly ApplicationClass _Application;

        internal RowCells(XWPFTableRow row, ApplicationClass application)
        {
            _Row = row;
            _Application = application;
        }

        public Cell this[int Index] { get { return new TableCell(_Row.GetCell(Index - 1), _Application); } }

        public int Count { get { return _Row.GetTableCells().Count; } }

        /// <summary>Merges the row's cells into its first, as Word does: it spans their grid columns (gridSpan) and the text of each
        /// other cell follows as a paragraph of its own.</summary>
        public void Merge()
        {
            var cells = _Row.GetTableCells();
            if (cells.Count < 2)
                return;
            int span = 0;
            var texts = new System.Collections.Generic.List<string>();
            foreach (XWPFTableCell cell in cells)
            {
                span += TableCells.Span(cell);
                if (cell != cells[0] && cell.GetText().Length > 0)
                    texts.Add(cell.GetText());
            }
            _Row.MergeCells(0, cells.Count - 1);
            XWPFTableCell merged = _Row.GetCell(0);
            merged.GetCTTc().tcPr.gridSpan.val = span.ToString();
            foreach (string text in texts)
                merged.AddParagraph().CreateRun().SetText(text);
        }
    }
}
