// Stand-in for the HTML editor control of the HTML editor control library (HtmlEditor.HtmlEditor), written from its
// callers (part 075). The document is loaded from DocumentContent (or DocumentStream) in DocumentEncoding, kept as an
// mshtml stand-in document, edited through the Selection* formatting, InsertImage, Paste and the body's elements, and
// saved back as HTML. The formatting of the selection applies to the text the editor inserts next.
// Its editing surface is a plain multi-line text box filling the control: it shows the body's text (read-only out of
// design mode) and writes what the user types back into the body as its text (HTML-escaped, line breaks as <br>), in
// place of the body's former content (its formatting and images are not kept once the user types); one run of typing is
// one undo step.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace HtmlEditor
{
    public class HtmlEditor : Control
    {
        private mshtml.HTMLDocumentClass _Document = new mshtml.HTMLDocumentClass(string.Empty);
        private readonly Stack<string> _Undo = new Stack<string>();
        private readonly Stack<string> _Redo = new Stack<string>();
        private readonly TextBox _TextBox = new TextBox { AutoSize = false, Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private bool _Showing;
        private bool _Typing;

        public HtmlEditor()
        {
            DocumentEncoding = Encoding.UTF8;
            DocumentUrl = "about:blank";
            DefaultComposeSettings = new ComposeSettings();
            ReadyState = "uninitialized";
            _TextBox.TextChanged += _TextBox_TextChanged;
            Controls.Add(_TextBox);
            SelectionForeColor = Color.Black;
            SelectionBackColor = Color.White;
        }

        public class ComposeSettings
        {
            public bool Enabled { get; set; }
        }

        public event BeforeNavigateEventHandler BeforeNavigate;
        public event HtmlEventHandler SelectionChanged;
        public event EventHandler ContentChanged;
        public event EventHandler OnDocumentLoaded;
        public event ReadyStateChangedHandler ReadyStateChanged;
        public event BeforePasteHandler BeforePaste;
        public new event HtmlEventHandler MouseMove;
        public new event HtmlEventHandler MouseDown;
        public new event HtmlEventHandler KeyDown;
        public new event HtmlEventHandler KeyUp;
        public new event HtmlDragDropEventHandler DragEnter;
        public new event HtmlDragDropEventHandler DragDrop;

        public string BodyType { get; set; }
        public bool IsActiveContentEnabled { get; set; }
        public bool IsDesignMode
        {
            get { return !_TextBox.ReadOnly; }
            set { _TextBox.ReadOnly = !value; }
        }

        public ComposeSettings DefaultComposeSettings { get; private set; }
        public Font DefaultEditorFont { get; set; }
        public string DocumentContent { get; set; }
        public Encoding DocumentEncoding { get; set; }
        public Stream DocumentStream { get; set; }
        public string DocumentUrl { get; set; }
        public string ReadyState { get; private set; }
        public string SelectedText
        {
            get { return _TextBox.SelectedText; }
        }

        public Font SelectionFont { get; set; }
        public bool SelectionFontBold { get; set; }
        public bool SelectionFontItalic { get; set; }
        public bool SelectionFontUnderline { get; set; }
        public string SelectionFontName { get; set; }
        public int SelectionFontSize { get; set; }
        public HorizontalAlignment SelectionAlignment { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public bool SelectionBullets { get; set; }

        public HtmlDocument2 HtmlDocument2
        {
            get { return ReadyState == "uninitialized" ? null : new HtmlDocument2(this); }
        }

        internal mshtml.HTMLDocumentClass Document
        {
            get { return _Document; }
        }

        /// <summary>Loads the document from DocumentStream when it is set, else from DocumentContent.</summary>
        public void StartLoadDocument()
        {
            string html = DocumentContent ?? string.Empty;
            if (DocumentStream != null)
            {
                using (StreamReader reader = new StreamReader(DocumentStream, DocumentEncoding ?? Encoding.UTF8, true, 4096, true))
                    html = reader.ReadToEnd();
            }
            _Document = new mshtml.HTMLDocumentClass(html);
            _Undo.Clear();
            _Redo.Clear();
            if (DefaultEditorFont != null)
            {
                // Mono's text box takes a single line's height when its font changes: it fills the editor again.
                _TextBox.Font = DefaultEditorFont;
                PerformLayout();
            }
            _ShowBody();
            _SetReadyState("loading");
            _SetReadyState("interactive");
            _SetReadyState("complete");
            if (OnDocumentLoaded != null)
                OnDocumentLoaded(this, EventArgs.Empty);
        }

        public string GetDocumentSource()
        {
            return _Document.OuterHtml;
        }

        public void SaveDocument(Stream stream)
        {
            byte[] data = (DocumentEncoding ?? Encoding.UTF8).GetBytes(GetDocumentSource());
            stream.Write(data, 0, data.Length);
        }

        public void InsertImage(string path)
        {
            AppendToBody(string.Format("<img src=\"{0}\">", WebUtility.HtmlEncode(new Uri(Path.GetFullPath(path)).AbsoluteUri)));
        }

        public void Copy()
        {
            if (!string.IsNullOrEmpty(SelectedText))
                Clipboard.SetText(SelectedText);
        }

        public void Cut()
        {
            Copy();
            if (!_TextBox.ReadOnly && _TextBox.SelectionLength > 0)
                _TextBox.SelectedText = string.Empty;
        }

        public void Paste()
        {
            if (BeforePaste != null)
                BeforePaste(this, new BeforePasteArgs());
            if (Clipboard.ContainsText(TextDataFormat.Html))
                AppendToBody(Clipboard.GetText(TextDataFormat.Html));
            else if (Clipboard.ContainsText())
                AppendToBody(_Format(WebUtility.HtmlEncode(Clipboard.GetText()).Replace("\r\n", "<br>").Replace("\n", "<br>")));
        }

        public void Undo()
        {
            if (_Undo.Count == 0)
                return;
            _Redo.Push(GetDocumentSource());
            _Document = new mshtml.HTMLDocumentClass(_Undo.Pop());
            _ShowBody();
            _OnContentChanged();
        }

        public void Redo()
        {
            if (_Redo.Count == 0)
                return;
            _Undo.Push(GetDocumentSource());
            _Document = new mshtml.HTMLDocumentClass(_Redo.Pop());
            _ShowBody();
            _OnContentChanged();
        }

        internal void AppendToBody(string html)
        {
            mshtml.IHTMLElement body = _Document.body;
            if (body == null)
                return;
            _Undo.Push(GetDocumentSource());
            _Redo.Clear();
            body.innerHTML = body.innerHTML + html;
            _ShowBody();
            _OnContentChanged();
        }

        /// <summary>Shows the body's text in the editing surface.</summary>
        private void _ShowBody()
        {
            mshtml.IHTMLElement body = _Document.body;
            _Showing = true;
            try
            {
                _TextBox.Text = body == null ? string.Empty : body.innerText;
            }
            finally
            {
                _Showing = false;
                _Typing = false;
            }
        }

        /// <summary>The user typed: the body holds the surface's text.</summary>
        private void _TextBox_TextChanged(object sender, EventArgs e)
        {
            mshtml.IHTMLElement body = _Document.body;
            if (_Showing || body == null)
                return;
            if (!_Typing)
            {
                _Undo.Push(GetDocumentSource());
                _Redo.Clear();
                _Typing = true;
            }
            body.innerText = _TextBox.Text.Replace("\r\n", "\n").Replace('\r', '\n');
            _OnContentChanged();
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            _TextBox.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _TextBox.Focus();
        }

        internal bool ExecCommand(string command, bool showUI, object value)
        {
            if (string.Equals(command, "print", StringComparison.OrdinalIgnoreCase))
            {
                mshtml.IHTMLElement body = _Document.body;
                string text = body == null ? string.Empty : body.innerText;
                using (PrintDocument document = new PrintDocument())
                {
                    document.PrintPage += (s, e) => e.Graphics.DrawString(text, DefaultEditorFont ?? Font, Brushes.Black, e.MarginBounds);
                    if (showUI)
                    {
                        using (PrintDialog dialog = new PrintDialog { Document = document })
                            if (dialog.ShowDialog(this) != DialogResult.OK)
                                return false;
                    }
                    document.Print();
                }
                return true;
            }
            return false;
        }

        /// <summary>Wraps inserted text in the formatting the selection carries.</summary>
        private string _Format(string html)
        {
            if (SelectionFontBold) html = "<b>" + html + "</b>";
            if (SelectionFontItalic) html = "<i>" + html + "</i>";
            if (SelectionFontUnderline) html = "<u>" + html + "</u>";
            if (!string.IsNullOrEmpty(SelectionFontName) || SelectionFontSize > 0)
                html = string.Format("<span style=\"{0}{1}\">{2}</span>",
                    string.IsNullOrEmpty(SelectionFontName) ? string.Empty : "font-family:" + SelectionFontName + ";",
                    SelectionFontSize > 0 ? "font-size:" + SelectionFontSize + "pt;" : string.Empty, html);
            return html;
        }

        private void _SetReadyState(string state)
        {
            ReadyState = state;
            if (ReadyStateChanged != null)
                ReadyStateChanged(this, new ReadyStateChangedEventArgs(state));
        }

        private void _OnContentChanged()
        {
            if (ContentChanged != null)
                ContentChanged(this, EventArgs.Empty);
        }
    }
}
