// Stand-in for the Microsoft Word primary interop assembly (Microsoft.Office.Interop.Word), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Word
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a document as a .docx package through
// the NPOI package (127's execution-control report names its template Template.doc: the file it gets is the .docx package attached
// to the report object), keeps the text the callers write into bookmarks, form fields and table cells, the rows they add and delete
// and the cells they merge, and saves the document to its file when it is saved or Word is made visible; it renders nothing, so its
// PDF export fails as an export error. Members it does not do (fonts, sections, shapes, ...) answer NotSupportedException.
namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass : Application
    {
        private readonly DocumentFiles _Documents;
        private readonly DocumentWindow _Window = new DocumentWindow();
        private bool _Visible;

        public ApplicationClass()
        {
            _Documents = new DocumentFiles(this);
        }

        /// <summary>The window of the documents, which holds the selection.</summary>
        internal DocumentWindow Window { get { return _Window; } }

        public string Name { get { return null; } }

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;

        event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit
        {
            add { }
            remove { }
        }

        /// <summary>Word made visible gives the user its open documents: each is saved to its file.</summary>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                if (value)
                    foreach (DocumentFile document in _Documents.OpenDocuments())
                        document.Save();
            }
        }

        public bool ScreenUpdating { get; set; }

        public Documents Documents { get { return _Documents; } }

        public Document ActiveDocument { get { return null; } }

        public Window ActiveWindow { get { return _Window; } }

        public Selection Selection { get { return null; } }

        public Template NormalTemplate { get { return null; } }

        public Microsoft.Office.Core.CommandBars CommandBars { get { return null; } }

        public void Activate()
        {
        }

        public Document CompareDocuments(Document OriginalDocument, Document RevisedDocument,
            WdCompareDestination Destination = WdCompareDestination.wdCompareDestinationNew)
        {
            return null;
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }

        /// <summary>Quit with the arguments by value, as the interop class takes them.</summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
        }
    }
}
