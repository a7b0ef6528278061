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
    using NPOI.OpenXmlFormats.Wordprocessing;
    using NPOI.XWPF.UserModel;

    /// <summary>The selection in a document: an insertion point (the user's caret) before an item of one of its body's paragraphs.
    /// It stands at the document's beginning as Word opens it, and moves past what is typed or inserted at it; it selects no text.</summary>
    public class DocumentSelection : Selection
    {
        private readonly XWPFDocument _Package;
        private CT_P _Paragraph;
        private int _Position;

        internal DocumentSelection(XWPFDocument package)
        {
            _Package = package;
        }

        /// <summary>Inserts the run at the insertion point, which moves past it.</summary>
        private CT_R _Insert(CT_R run)
        {
            if (_Paragraph == null)
                _Paragraph = (_Package.Paragraphs.Count > 0 ? _Package.Paragraphs[0] : _Package.CreateParagraph()).GetCTP();
            _Paragraph.Items.Insert(_Position, run);
            _Paragraph.ItemsElementName.Insert(_Position++, ParagraphItemsChoiceType.r);
            return run;
        }

        private CT_R _FieldCharacter(ST_FldCharType type)
        {
            var run = new CT_R();
            run.AddNewFldChar().fldCharType = type;
            return _Insert(run);
        }

        /// <summary>Inserts a text form field, as Word writes it: begin (with its form field data: its name, blank until the
        /// caller names it, and its text input), the FORMTEXT instruction, separate, the blank result (five en spaces), end.</summary>
        internal FormField AddFormField()
        {
            var name = new CT_FFName { val = "" };
            var data = new CT_FFData
            {
                Items = new object[] { name, new CT_FFTextInput() },
                ItemsElementName = new[] { FFDataItemsType.name, FFDataItemsType.textInput }
            };
            CT_R begin = _FieldCharacter(ST_FldCharType.begin);
            begin.GetFldCharList()[0].ffData = data;
            _Insert(new CT_R()).AddNewInstrText().Value = " FORMTEXT ";
            _FieldCharacter(ST_FldCharType.separate);
            _Insert(new CT_R()).AddNewT().Value = new string('\u2002', 5);
            _FieldCharacter(ST_FldCharType.end);
            return new DocumentFormField(_Paragraph, begin, data);
        }

        /// <summary>Types the text at the insertion point (as one run; a line break in it is not made a new paragraph).</summary>
        public void TypeText(string Text)
        {
            CT_Text text = _Insert(new CT_R()).AddNewT();
            text.Value = Text;
            text.space = "preserve";
        }

        /// <summary>The insertion point's range, in the document's main text.</summary>
        public Range Range { get { return new InsertionRange(this); } }

        /// <summary>The form fields in the selection: an insertion point holds none; Add inserts one at it.</summary>
        public FormFields FormFields { get { return new DocumentFormFields(_Package, this); } }

        public Tables Tables { get { throw new NotSupportedException(); } }

        public void InsertRowsBelow(ref object NumRows)
        {
            throw new NotSupportedException();
        }

        public int MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            throw new NotSupportedException();
        }
    }
}
