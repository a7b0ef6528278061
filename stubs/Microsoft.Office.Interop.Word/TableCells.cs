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
    using System.Collections.Generic;
    using NPOI.OpenXmlFormats.Wordprocessing;
    using NPOI.XWPF.UserModel;

    /// <summary>The cells of a table's range (1-based), row by row as Word counts them: a merged cell once (a cell spanning grid
    /// columns is one cell, the cells that continue a vertically merged cell are none of their own).</summary>
    public class TableCells : Cells
    {
        private readonly XWPFTable _Table;
        private readonly ApplicationClass _Application;

        internal TableCells(XWPFTable table, ApplicationClass application)
        {
            _Table = table;
            _Application = application;
        }

        /// <summary>The grid columns the cell spans.</summary>
        internal static int Span(XWPFTableCell cell)
        {
            CT_TcPr properties = cell.GetCTTc().tcPr;
            return properties != null && properties.gridSpan != null ? int.Parse(properties.gridSpan.val) : 1;
        }

        private List<XWPFTableCell> _Cells()
        {
            var cells = new List<XWPFTableCell>();
            foreach (XWPFTableRow row in _Table.Rows)
                foreach (XWPFTableCell cell in row.GetTableCells())
                {
                    CT_TcPr properties = cell.GetCTTc().tcPr;
                    if (properties == null || properties.vMerge == null || properties.vMerge.val == ST_Merge.restart)
                        cells.Add(cell);
                }
            return cells;
        }

        public Cell this[int Index] { get { return new TableCell(_Cells()[Index - 1], _Application); } }

        public int Count { get { return _Cells().Count; } }

        public void Merge()
        {
            throw new NotSupportedException();
        }
    }
}
