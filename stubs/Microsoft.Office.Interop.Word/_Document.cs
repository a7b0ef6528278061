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
    using System.Runtime.InteropServices;

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    public interface _Document
    {
        Application Application { get; }

        string FullName { get; }

        int CompatibilityMode { get; }

        Range Content { get; }

        Tables Tables { get; }

        FormFields FormFields { get; }

        Bookmarks Bookmarks { get; }

        Sections Sections { get; }

        PageSetup PageSetup { get; }

        void Activate();

        void Save();

        void SaveAs2([Optional] ref object FileName, [Optional] ref object FileFormat, [Optional] ref object LockComments, [Optional] ref object Password, [Optional] ref object AddToRecentFiles, [Optional] ref object WritePassword, [Optional] ref object ReadOnlyRecommended, [Optional] ref object EmbedTrueTypeFonts, [Optional] ref object SaveNativePictureFormat, [Optional] ref object SaveFormsData, [Optional] ref object SaveAsAOCELetter, [Optional] ref object Encoding, [Optional] ref object InsertLineBreaks, [Optional] ref object AllowSubstitutions, [Optional] ref object LineEnding, [Optional] ref object AddBiDiMarks, [Optional] ref object CompatibilityMode);

        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);

        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, [Optional] bool OpenAfterExport,
            [Optional] WdExportOptimizeFor OptimizeFor, [Optional] WdExportRange Range,
            [Optional] int From, [Optional] int To, [Optional] WdExportItem Item, [Optional] bool IncludeDocProps, [Optional] bool KeepIRM,
            [Optional] WdExportCreateBookmarks CreateBookmarks, [Optional] bool DocStructureTags,
            [Optional] bool BitmapMissingFonts, [Optional] bool UseISO19005_1, [Optional] ref object FixedFormatExtClassPtr);
    }
}
