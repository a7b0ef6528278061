// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Word
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a document as a .docx package through
// the NPOI package (127's execution-control report names its template Template.doc: the file it gets is the .docx package attached
// to the report object), keeps the text the callers write into bookmarks, form fields and table cells, the rows they add and delete
// and the cells they merge, and saves the document to its file when it is saved or Word is made visible; it renders nothing, so its
// PDF export fails as an export error. Members it does not do (fonts, sections, shapes, ...) answer NotSupportedException.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>Word's global template (Normal): it is never changed here, so its Saved flag is only kept.</summary>
    public class GlobalTemplate : Template
    {
        public bool Saved { get; set; }
    }
}
