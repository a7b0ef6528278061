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
    using System.Linq;

    public class ApplicationClass : Application
    {
        private readonly DocumentFiles _Documents;
        private readonly DocumentWindow _Window = new DocumentWindow();
        private readonly GlobalTemplate _NormalTemplate = new GlobalTemplate();
        private readonly Microsoft.Office.Core.ToolBars _CommandBars = new Microsoft.Office.Core.ToolBars();
        private bool _Visible;
        private ApplicationEvents4_QuitEventHandler _Quit;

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
            add { _Quit += value; }
            remove { _Quit -= value; }
        }

        /// <summary>Raises DocumentBeforeSave for a document about to be saved; true when a handler cancels the save.</summary>
        internal bool SaveCancelled(Document document)
        {
            bool saveAsUI = false, cancel = false;
            ApplicationEvents4_DocumentBeforeSaveEventHandler handler = DocumentBeforeSave;
            if (handler != null)
                handler(document, ref saveAsUI, ref cancel);
            return cancel;
        }

        /// <summary>Word made visible gives the user its open documents: each is saved to its file.</summary>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                if (value)
                    foreach (DocumentFile document in _Documents.OpenDocuments().ToArray())
                        document.Save();
            }
        }

        public bool ScreenUpdating { get; set; }

        public Documents Documents { get { return _Documents; } }

        /// <summary>The document opened or activated last (with none open, Word refuses the command).</summary>
        public Document ActiveDocument
        {
            get
            {
                if (_Documents.Active == null)
                    throw new System.Runtime.InteropServices.COMException("This command is not available because no document is open.", unchecked((int)0x800A1098));
                return _Documents.Active;
            }
        }

        public Window ActiveWindow { get { return _Window; } }

        public Selection Selection { get { return _Window.Selection; } }

        public Template NormalTemplate { get { return _NormalTemplate; } }

        public Microsoft.Office.Core.CommandBars CommandBars { get { return _CommandBars; } }

        public void Activate()
        {
        }

        public Document CompareDocuments(Document OriginalDocument, Document RevisedDocument,
            WdCompareDestination Destination = WdCompareDestination.wdCompareDestinationNew)
        {
            return null;
        }

        /// <summary>Closes the open documents (saved or not as SaveChanges says) and raises Quit.</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (DocumentFile document in _Documents.OpenDocuments().ToArray())
                document.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
            if (_Quit != null)
                _Quit();
        }

        /// <summary>Quit with the arguments by value, as the interop class takes them.</summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            Quit(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }
}
