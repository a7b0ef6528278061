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

    /// <summary>A bookmark: its text is the runs between its start and its end (or the end of its paragraph).</summary>
    public class DocumentBookmark : Bookmark
    {
        private readonly CT_P _Paragraph;

        internal DocumentBookmark(CT_P paragraph, string name)
        {
            _Paragraph = paragraph;
            Name = name;
        }

        public string Name { get; private set; }

        public Range Range { get { return new TextRange(_GetText, _SetText); } }

        /// <summary>The index of the bookmark's start in the paragraph's items.</summary>
        private int _Start()
        {
            for (int i = 0; i < _Paragraph.Items.Count; i++)
            {
                var bookmark = _Paragraph.Items[i] as CT_Bookmark;
                if (bookmark != null && _Paragraph.ItemsElementName[i] == ParagraphItemsChoiceType.bookmarkStart
                    && string.Equals(bookmark.name, Name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            throw new InvalidOperationException();
        }

        /// <summary>Whether the item at the index ends the bookmark that starts at start.</summary>
        private bool _IsEnd(int start, int index)
        {
            var end = _Paragraph.Items[index] as CT_MarkupRange;
            return end != null && _Paragraph.ItemsElementName[index] == ParagraphItemsChoiceType.bookmarkEnd
                && end.id == ((CT_Bookmark)_Paragraph.Items[start]).id;
        }

        private string _GetText()
        {
            int start = _Start();
            var text = new StringBuilder();
            for (int i = start + 1; i < _Paragraph.Items.Count && !_IsEnd(start, i); i++)
            {
                var run = _Paragraph.Items[i] as CT_R;
                if (run != null)
                    foreach (CT_Text t in run.GetTList())
                        text.Append(t.Value);
            }
            return text.ToString();
        }

        /// <summary>The runs of the bookmark give way to one run of the text.</summary>
        private void _SetText(string value)
        {
            int start = _Start();
            for (int i = start + 1; i < _Paragraph.Items.Count && !_IsEnd(start, i); )
            {
                if (_Paragraph.Items[i] is CT_R)
                {
                    _Paragraph.Items.RemoveAt(i);
                    _Paragraph.ItemsElementName.RemoveAt(i);
                }
                else
                    i++;
            }
            var run = new CT_R();
            run.AddNewT().Value = value;
            _Paragraph.Items.Insert(start + 1, run);
            _Paragraph.ItemsElementName.Insert(start + 1, ParagraphItemsChoiceType.r);
        }
    }
}
