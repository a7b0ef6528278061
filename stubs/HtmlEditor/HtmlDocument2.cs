// Stand-in for the document wrapper of the HTML editor control library (HtmlEditor.HtmlDocument2), written from its
// callers (part 075): the body element, the selection and the editing commands.
namespace HtmlEditor
{
    public class HtmlDocument2
    {
        private readonly HtmlEditor _Editor;

        internal HtmlDocument2(HtmlEditor editor)
        {
            _Editor = editor;
        }

        public mshtml.IHTMLElement GetBody()
        {
            return _Editor.Document.body;
        }

        public IHTMLSelectionObject GetSelection()
        {
            return new BodyEndSelection(_Editor);
        }

        /// <summary>Runs an editing command; "print" prints the document's text on the default printer.</summary>
        public bool ExecCommand(string command, bool showUI, object value)
        {
            return _Editor.ExecCommand(command, showUI, value);
        }
    }
}
