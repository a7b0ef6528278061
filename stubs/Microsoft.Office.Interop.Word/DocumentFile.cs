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
    using System.IO;
    using System.Runtime.InteropServices;
    using NPOI.XWPF.UserModel;

    /// <summary>A document open in Word: its .docx package, read into memory, written back to its file when saved.</summary>
    public class DocumentFile : Document
    {
        private readonly DocumentFiles _Owner;
        private readonly XWPFDocument _Package;
        private string _FileName;

        internal DocumentFile(DocumentFiles owner, string fileName)
        {
            _Owner = owner;
            _FileName = Path.GetFullPath(fileName);
            using (var stream = new MemoryStream(File.ReadAllBytes(_FileName)))
                _Package = new XWPFDocument(stream);
            Caret = new DocumentSelection(_Package);
        }

        /// <summary>The document's selection: where the user's caret stands in it.</summary>
        internal DocumentSelection Caret { get; private set; }

        public string FullName { get { return _FileName; } }

        public Tables Tables { get { return new DocumentTables(_Package, _Owner.Application); } }

        public FormFields FormFields { get { return new DocumentFormFields(_Package, null); } }

        public Bookmarks Bookmarks { get { return new DocumentBookmarks(_Package); } }

        /// <summary>Saves the document to its file, unless a DocumentBeforeSave handler cancels it.</summary>
        public void Save()
        {
            if (_Owner.Application.SaveCancelled(this))
                return;
            using (var stream = new MemoryStream())
            {
                _Package.Write(stream);
                File.WriteAllBytes(_FileName, stream.ToArray());
            }
        }

        public void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks, ref object CompatibilityMode)
        {
            _FileName = Path.GetFullPath((string)FileName);
            Save();
        }

        /// <summary>Closes the document, saved first when the caller asks for it (true or wdSaveChanges).</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (SaveChanges is bool && (bool)SaveChanges || SaveChanges is WdSaveOptions && (WdSaveOptions)SaveChanges == WdSaveOptions.wdSaveChanges)
                Save();
            _Owner.Closed(this);
        }

        /// <summary>Word's PDF export renders the document, and no renderer stands in here.</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
            WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            throw new COMException("The export failed: no renderer exports a document here.", unchecked((int)0x800A1066));
        }

        public Application Application { get { return _Owner.Application; } }

        public int CompatibilityMode { get { throw new NotSupportedException(); } }

        public Range Content { get { throw new NotSupportedException(); } }

        public Sections Sections { get { throw new NotSupportedException(); } }

        public PageSetup PageSetup { get { throw new NotSupportedException(); } }

        public void Activate()
        {
            _Owner.Activate(this);
        }
    }
}
