// Stand-in for the selection and text range interfaces of the HTML editor control library, written from their callers
// (part 075). The editor has no caret of its own: its selection is the end of the document body.
namespace HtmlEditor
{
    public interface IHTMLTxtRange
    {
        void pasteHTML(string html);
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    internal class BodyEndSelection : IHTMLSelectionObject, IHTMLTxtRange
    {
        private readonly HtmlEditor _Editor;

        public BodyEndSelection(HtmlEditor editor)
        {
            _Editor = editor;
        }

        public object createRange()
        {
            return this;
        }

        public void pasteHTML(string html)
        {
            _Editor.AppendToBody(html);
        }
    }
}
