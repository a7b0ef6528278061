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
    using System.Text;
    using NPOI.OpenXmlFormats.Wordprocessing;

    /// <summary>A legacy form field: its name is in its form field data; its result is the runs between its separate and end
    /// characters.</summary>
    public class DocumentFormField : FormField
    {
        private readonly CT_P _Paragraph;
        private readonly CT_R _Begin;
        private readonly CT_FFName _Name;

        internal DocumentFormField(CT_P paragraph, CT_R begin, CT_FFData data)
        {
            _Paragraph = paragraph;
            _Begin = begin;
            for (int i = 0; i < data.Items.Length; i++)
                if (data.ItemsElementName[i] == FFDataItemsType.name)
                    _Name = (CT_FFName)data.Items[i];
        }

        /// <summary>The field's name, in its form field data (a field without one is not renamed here).</summary>
        public string Name
        {
            get { return _Name == null ? null : _Name.val; }
            set
            {
                if (_Name == null)
                    throw new NotSupportedException();
                _Name.val = value;
            }
        }

        /// <summary>The field character of the type in the run, if it has one.</summary>
        private static bool _Is(object item, ST_FldCharType type)
        {
            var run = item as CT_R;
            if (run != null)
                foreach (CT_FldChar character in run.GetFldCharList())
                    if (character.fldCharType == type)
                        return true;
            return false;
        }

        /// <summary>The indexes in the paragraph's items of the field's separate character (-1 without one) and end character.</summary>
        private void _Bounds(out int separate, out int end)
        {
            separate = -1;
            for (end = _Paragraph.Items.IndexOf(_Begin) + 1; end < _Paragraph.Items.Count; end++)
            {
                if (_Is(_Paragraph.Items[end], ST_FldCharType.separate))
                    separate = end;
                if (_Is(_Paragraph.Items[end], ST_FldCharType.end))
                    return;
            }
            throw new InvalidOperationException("The form field " + Name + " has no end.");
        }

        public string Result
        {
            get
            {
                int separate, end;
                _Bounds(out separate, out end);
                var text = new StringBuilder();
                for (int i = separate + 1; separate >= 0 && i < end; i++)
                {
                    var run = _Paragraph.Items[i] as CT_R;
                    if (run != null)
                        foreach (CT_Text t in run.GetTList())
                            text.Append(t.Value);
                }
                return text.ToString();
            }
            set
            {
                int separate, end;
                _Bounds(out separate, out end);
                if (separate < 0)
                {
                    var character = new CT_R();
                    character.AddNewFldChar().fldCharType = ST_FldCharType.separate;
                    _Paragraph.Items.Insert(end, character);
                    _Paragraph.ItemsElementName.Insert(end, ParagraphItemsChoiceType.r);
                    separate = end++;
                }
                for (int i = end - 1; i > separate; i--)
                    if (_Paragraph.Items[i] is CT_R)
                    {
                        _Paragraph.Items.RemoveAt(i);
                        _Paragraph.ItemsElementName.RemoveAt(i);
                    }
                var result = new CT_R();
                result.AddNewT().Value = value;
                _Paragraph.Items.Insert(separate + 1, result);
                _Paragraph.ItemsElementName.Insert(separate + 1, ParagraphItemsChoiceType.r);
            }
        }

        public Range Range { get { throw new NotSupportedException(); } }
    }
}
