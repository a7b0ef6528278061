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
    using System.Collections;
    using System.Collections.Generic;
    using NPOI.OpenXmlFormats.Wordprocessing;
    using NPOI.XWPF.UserModel;

    /// <summary>The legacy form fields of a document (a field whose begin character holds its form field data, w:ffData), in the
    /// paragraphs of its body and of its tables' cells; or those of its selection, an insertion point, which holds none.</summary>
    public class DocumentFormFields : FormFields
    {
        private readonly XWPFDocument _Package;
        private readonly DocumentSelection _Selection;

        internal DocumentFormFields(XWPFDocument package, DocumentSelection selection)
        {
            _Package = package;
            _Selection = selection;
        }

        private List<DocumentFormField> _Fields()
        {
            var fields = new List<DocumentFormField>();
            if (_Selection != null)
                return fields;
            foreach (XWPFParagraph paragraph in DocumentBookmarks.Paragraphs(_Package))
                foreach (object item in paragraph.GetCTP().Items)
                {
                    var run = item as CT_R;
                    if (run != null)
                        foreach (CT_FldChar character in run.GetFldCharList())
                            if (character.fldCharType == ST_FldCharType.begin && character.ffData != null)
                                fields.Add(new DocumentFormField(paragraph.GetCTP(), run, character.ffData));
                }
            return fields;
        }

        public int Count { get { return _Fields().Count; } }

        public IEnumerator GetEnumerator()
        {
            return _Fields().GetEnumerator();
        }

        /// <summary>The field of the name (or the index, 1-based).</summary>
        public FormField Item(ref object Index)
        {
            List<DocumentFormField> fields = _Fields();
            if (Index is int)
                return fields[(int)Index - 1];
            foreach (DocumentFormField field in fields)
                if (string.Equals(field.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                    return field;
            throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16AB));
        }

        /// <summary>Adds a text form field at the range, an insertion point (the selection's range).</summary>
        public FormField Add(Range Range, WdFieldType Type)
        {
            var at = Range as InsertionRange;
            if (at == null || Type != WdFieldType.wdFieldFormTextInput)
                throw new NotSupportedException();
            return at.Selection.AddFormField();
        }
    }
}
