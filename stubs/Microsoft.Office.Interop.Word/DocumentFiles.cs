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
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>The documents Word has open.</summary>
    public class DocumentFiles : Documents
    {
        private readonly List<DocumentFile> _Documents = new List<DocumentFile>();

        internal DocumentFiles(ApplicationClass application)
        {
            Application = application;
        }

        internal ApplicationClass Application { get; private set; }

        /// <summary>The active document (opened or activated last), whose selection is the window's; null with none open.</summary>
        internal DocumentFile Active { get; private set; }

        internal IEnumerable<DocumentFile> OpenDocuments()
        {
            return _Documents;
        }

        internal void Activate(DocumentFile document)
        {
            Active = document;
            Application.Window.Selection = document == null ? null : document.Caret;
        }

        /// <summary>A closed document leaves Word; the one opened before it becomes active again.</summary>
        internal void Closed(DocumentFile document)
        {
            _Documents.Remove(document);
            if (Active == document)
                Activate(_Documents.Count == 0 ? null : _Documents[_Documents.Count - 1]);
        }

        public int Count { get { return _Documents.Count; } }

        public IEnumerator GetEnumerator()
        {
            return _Documents.GetEnumerator();
        }

        /// <summary>Opens the document of the file (a .docx package).</summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument,
            ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format,
            ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            var document = new DocumentFile(this, (string)FileName);
            _Documents.Add(document);
            Activate(document);
            return document;
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            throw new System.NotSupportedException();
        }
    }
}
