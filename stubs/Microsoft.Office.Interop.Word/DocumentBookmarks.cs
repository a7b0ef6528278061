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

    /// <summary>The bookmarks of a document: where a bookmark starts in a paragraph of its body or of its tables' cells.</summary>
    public class DocumentBookmarks : Bookmarks
    {
        private readonly XWPFDocument _Package;

        internal DocumentBookmarks(XWPFDocument package)
        {
            _Package = package;
        }

        /// <summary>The paragraphs of the document's body and of its tables' cells.</summary>
        internal static List<XWPFParagraph> Paragraphs(XWPFDocument package)
        {
            var paragraphs = new List<XWPFParagraph>(package.Paragraphs);
            foreach (XWPFTable table in package.Tables)
                foreach (XWPFTableRow row in table.Rows)
                    foreach (XWPFTableCell cell in row.GetTableCells())
                        paragraphs.AddRange(cell.Paragraphs);
            return paragraphs;
        }

        internal CT_P Find(string name)
        {
            foreach (XWPFParagraph paragraph in Paragraphs(_Package))
                foreach (CT_Bookmark bookmark in paragraph.GetCTP().GetBookmarkStartList())
                    if (string.Equals(bookmark.name, name, StringComparison.OrdinalIgnoreCase))
                        return paragraph.GetCTP();
            return null;
        }

        public bool Exists(string Name)
        {
            return Find(Name) != null;
        }

        public Bookmark Item(ref object Index)
        {
            string name = (string)Index;
            CT_P paragraph = Find(name);
            if (paragraph == null)
                throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16AB));
            return new DocumentBookmark(paragraph, name);
        }
    }
}
