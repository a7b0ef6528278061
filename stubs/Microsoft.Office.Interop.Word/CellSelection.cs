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

    /// <summary>A table cell selected (Cell.Select): rows are inserted below its row.</summary>
    public class CellSelection : Selection
    {
        private readonly XWPFTableCell _Cell;

        internal CellSelection(XWPFTableCell cell)
        {
            _Cell = cell;
        }

        /// <summary>Inserts the number of empty rows, formatted as the selected cell's row, below it.</summary>
        public void InsertRowsBelow(ref object NumRows)
        {
            XWPFTableRow row = _Cell.GetTableRow();
            XWPFTable table = row.GetTable();
            int position = table.Rows.IndexOf(row) + 1;
            for (int i = 0; i < Convert.ToInt32(NumRows); i++)
                TableRows.Insert(table, row, position);
        }

        public Range Range { get { throw new NotSupportedException(); } }

        public Tables Tables { get { throw new NotSupportedException(); } }

        public FormFields FormFields { get { throw new NotSupportedException(); } }

        public void TypeText(string Text)
        {
            throw new NotSupportedException();
        }

        public int MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            throw new NotSupportedException();
        }
    }
}
