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
    using System.Runtime.InteropServices;
    using NPOI.XWPF.UserModel;

    /// <summary>The tables of a document's body.</summary>
    public class DocumentTables : Tables
    {
        private readonly XWPFDocument _Package;

        internal DocumentTables(XWPFDocument package)
        {
            _Package = package;
        }

        public Table this[int Index] { get { return new DocumentTable(_Package.Tables[Index - 1]); } }

        public int Count { get { return _Package.Tables.Count; } }

        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
        {
            throw new NotSupportedException();
        }
    }
}
