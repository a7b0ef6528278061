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

    /// <summary>A cell of a table; its range's text is the cell's text, written as its one paragraph.</summary>
    public class TableCell : Cell
    {
        private readonly XWPFTableCell _Cell;
        private readonly ApplicationClass _Application;

        internal TableCell(XWPFTableCell cell, ApplicationClass application)
        {
            _Cell = cell;
            _Application = application;
        }

        public Range Range { get { return new TextRange(_Cell.GetText, _SetText); } }

        private void _SetText(string text)
        {
            while (_Cell.Paragraphs.Count > 1)
                _Cell.RemoveParagraph(1);
            XWPFParagraph paragraph = _Cell.Paragraphs.Count > 0 ? _Cell.Paragraphs[0] : _Cell.AddParagraph();
            while (paragraph.Runs.Count > 0)
                paragraph.RemoveRun(0);
            paragraph.CreateRun().SetText(text);
        }

        public Row Row { get { throw new NotSupportedException(); } }

        /// <summary>Selects the cell in Word's window, which shows nothing here.</summary>
        public void Select()
        {
            _Application.Window.Selection = new CellSelection(_Cell);
        }
    }
}
