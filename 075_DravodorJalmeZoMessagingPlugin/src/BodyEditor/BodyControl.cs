/*
 * Hosts one HTML editing surface inside a WinForms user control and uses it for every message body
 * format, moving body content between message object properties and the editor. InitNew and
 * LoadBody fill the editor; plain text and RTF are converted to HTML first. SaveBody writes the
 * body back, and for Html the nested BodyConverter turns embedded images into hidden content-id
 * attachments. HTML loading reads its stream on the caller's thread, rewrites cid: references to
 * temporary files on a pool thread, and hands the result back to the UI thread. Flags such as
 * _InBodyTypeChanging, _InitializingFontsList and _FreezeBodyChangeDirty stop event handlers and
 * dirty tracking while the code changes state itself. Shutdown deletes the temporary image files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
namespace Dravodor.JalmeZo.Messaging.Plugin.BodyEditor
{
    using System.Diagnostics;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.ComponentModel;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.Messaging.Plugin.SpellCheck;
    using Dravodor.FUIS;
    using Dravodor.FUIS.ErrorUI;

    using ThreadManagement;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
    using System.Net.Mime;
    using Dravodor.TemplateLibrary.IO;
    using Dravodor.TemplateLibrary;
    using Dravodor.FUIS.CHMDecompiler;
    using System.Threading;
    using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;
    using Settings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;
    using String = System.String;

    /// <summary>
    /// The Browsable and ToolboxItem attributes keep the control out of the designer toolbox and
    /// property grid. Hosts drive it through InitNew or LoadBody, then SaveBody and SaveCompleted,
    /// and finally Shutdown.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class BodyControl : UserControl
    {
        /// <summary>
        /// Single editor instance shared by all formats. CreateHtmlEditor creates it lazily, so it
        /// stays null until InitNew, LoadBody, LoadTextBody or LoadHtmlBody runs; members that use
        /// it directly assume one of those has been called.
        /// </summary>
        private HtmlEditor.HtmlEditor _HtmlEditor;
        /// <summary>
        /// Message object being edited. InitNew and LoadBody set it, BodyCharset, ReloadBody and
        /// RecreateTextControl read it, and Shutdown clears it.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        /// <summary>
        /// Backing field for BodyFormatComboBoxVisible; only OnLoad reads it.
        /// </summary>
        private bool _BodyFormatComboBoxVisible = true;

        /// <summary>
        /// Delays the link hint. MouseMove restarts it while the pointer is over a link, and its
        /// tick shows the tooltip once.
        /// </summary>
        private System.Windows.Forms.Timer _Timer;
        /// <summary>
        /// True while the BodyType setter or _SetReadOnly changes the format combo from code, so
        /// its SelectedIndexChanged handler ignores those changes.
        /// </summary>
        private bool _InBodyTypeChanging;
        /// <summary>
        /// True while a refused Html-to-PlainText switch puts the old item back into the combo, so
        /// the handler does not react to its own revert.
        /// </summary>
        private bool _Canceling;
        /// <summary>
        /// Suppresses the font name and size handlers while the combos are filled or synced from
        /// the editor selection, so syncing does not apply fonts to the document again.
        /// </summary>
        private bool _InitializingFontsList;
        private ContextMenuStrip _ContextMenuStrip;
        /// <summary>
        /// Set by BeforePaste and consumed by the next ContentChanged, which then post-processes
        /// the pasted content.
        /// </summary>
        private bool _AfterPaste;

        private ToolTipHelper _ToolTipHelper;

        /// <summary>
        /// Backing field for ReadOnly; _SetReadOnly writes it only after the combo and toolbar are
        /// updated.
        /// </summary>
        private bool _ReadOnly;
        /// <summary>
        /// Last colour picked for highlighting. The split button's main part applies it again
        /// without opening the dialog.
        /// </summary>
        private Color _BackColor = Color.Yellow;
        /// <summary>
        /// Last font colour picked, applied again by the font colour split button.
        /// </summary>
        private Color _FontColor = Color.Blue;
        /// <summary>
        /// Lazily filled cache for BodyCharset; an empty value means it has not been resolved yet.
        /// </summary>
        private string _BodyCharset = string.Empty;
        private const string _DefaultBodyCharset = "koi8-r";
        /// <summary>
        /// While true, _SetDirtyTrue does nothing, so loading or clearing content does not mark the
        /// body as changed.
        /// </summary>
        private bool _FreezeBodyChangeDirty;
        /// <summary>
        /// Set once loaded HTML has been handed to the editor. When it is still false at document
        /// load in Html mode, the default compose settings are turned on.
        /// </summary>
        private bool _HasHtmlBody;
        /// <summary>
        /// Maps an attachment content id to the temporary file its data was written to. _LoadHtml
        /// uses it to rewrite cid: references, and _ClearHtmlAttachments uses it to delete the
        /// files.
        /// </summary>
        private Dictionary<string, string> _HtmlAttachmentContentIDs =
            new Dictionary<string, string>();
        /// <summary>
        /// Used as a set of temporary PNG paths created by pasting images; the values are always
        /// null. Shutdown deletes the files.
        /// </summary>
        private Dictionary<string, object> _ClipboardImagePaths =
            new Dictionary<string, object>();

        /// <summary>
        /// Holds Html instead of None, because the setter stores None as Html.
        /// </summary>
        private BodyType _BodyType;

        /// <summary>
        /// Cache behind InlaineImagesRestriction, built on first use.
        /// </summary>
        private static TableRestriction _InlaineImagesRestriction;

        /// <summary>
        /// Spell-check dictionary, loaded on the first spell check and reused after that.
        /// </summary>
        private SpellDictionary _SpellDictionary;

        #region Constructors

        /// <summary>
        /// Builds the designer layout, applies the shared font, fills the format and size combos
        /// and subscribes the toolbar handlers. The editor itself is created later, by InitNew or
        /// LoadBody.
        /// </summary>
        public BodyControl()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);

            // Html is the starting format; the setter also applies the toolbar mode for it.
            BodyType = BodyType.Html;

            // All four formats are offered at first. _SetReadOnly(false) later removes None and
            // Rtf, leaving only PlainText and Html for editing.
            _ToolStripMailFormatComboBox.Items.Add((BodyTypeWrapperForComboBox)BodyType.None);
            _ToolStripMailFormatComboBox.Items.Add((BodyTypeWrapperForComboBox)BodyType.PlainText);
            _ToolStripMailFormatComboBox.Items.Add((BodyTypeWrapperForComboBox)BodyType.Rtf);
            _ToolStripMailFormatComboBox.Items.Add((BodyTypeWrapperForComboBox)BodyType.Html);
            // The combo stays disabled until _SetReadOnly(false) runs, either from OnLoad or from
            // the ReadOnly setter.
            _ToolStripMailFormatComboBox.Enabled = false;
            _ToolStripMailFormatComboBox.SelectedIndexChanged +=
                new EventHandler(toolStripMailFormatComboBox_SelectedIndexChanged);

            // Sizes offered in the size combo. They are boxed ints, which the size handler unboxes
            // with an (int) cast.
            _ToolStripFontSizeComboBox.Items.Add(8);
            _ToolStripFontSizeComboBox.Items.Add(10);
            _ToolStripFontSizeComboBox.Items.Add(12);
            _ToolStripFontSizeComboBox.Items.Add(18);
            _ToolStripFontSizeComboBox.Items.Add(24);
            _ToolStripFontSizeComboBox.Items.Add(36);
            _ToolStripFontSizeComboBox.Items.Add(48);

            // Installed fonts are listed only on the first drop-down, not here.
            _ToolStripFontsComboBox.DropDown +=
                new EventHandler(toolStripFontsComboBox_DropDown);
            _ToolStripAddImageButton.Click +=
                new EventHandler(toolStripAddImageButton_Click);
            _ToolStripListButton.Click +=
                new EventHandler(toolStripListButton_Click);
            _ToolStripTextAlignRightButton.Click +=
                new EventHandler(toolStripTextAlignRightButton_Click);
            _ToolStripTextAlignCenterButton.Click +=
                new EventHandler(toolStripTextAlignCenterButton_Click);
            _ToolStripTextAlignLeftButton.Click +=
                new EventHandler(toolStripTextAlignLeftButton_Click);
            _ToolStripUnderlineButton.Click +=
                new EventHandler(toolStripUnderlineButton_Click);
            _ToolStripItalicButton.Click +=
                new EventHandler(toolStripItalicButton_Click);
            _ToolStripBoldButton.Click +=
                new EventHandler(toolStripBoldButton_Click);
            _SelectColorToolStripMenuItem.Click +=
                new EventHandler(selectColorToolStripMenuItem_Click);
            _ToolStripFontColorSplitButton.ButtonClick +=
                new EventHandler(toolStripFontColorSplitButton_ButtonClick);
            _SelectColorToolStripMenuItem1.Click +=
                new EventHandler(selectColorToolStripMenuItem1_Click);
            _ToolStripBackColorSplitButton.ButtonClick +=
                new EventHandler(toolStripBackColorSplitButton_ButtonClick);
            _ToolStripFontSizeComboBox.SelectedIndexChanged +=
                new EventHandler(toolStripFontSizeComboBox_SelectedIndexChanged);
            _ToolStripFontsComboBox.SelectedIndexChanged +=
                new EventHandler(toolStripFontsComboBox_SelectedIndexChanged);
            _ToolStripRedoButton.Click +=
                new EventHandler(toolStripRedoButton_Click);
            _ToolStripUndoButton.Click +=
                new EventHandler(toolStripUndoButton_Click);
            _ToolStripPasteButton.Click +=
                new EventHandler(toolStripPasteButton_Click);
            _ToolStripCopyButton.Click +=
                new EventHandler(toolStripCopyButton_Click);
            _ToolStripCutButton.Click +=
                new EventHandler(toolStripCutButton_Click);
            _ToolStripButtonSpellcheck.Click +=
                new EventHandler(_ToolStripButtonSpellcheck_Click);

            // setup timer for showind tooltip
            _Timer = new System.Windows.Forms.Timer();
            // The interval is in milliseconds, so the hint appears one second after the pointer
            // comes to rest on a link.
            _Timer.Interval = 1000;
            _Timer.Tick += new EventHandler(_Timer_Tick);

        }

        #endregion

        #region UI event handlers

        /// <summary>
        /// Applies the combo visibility chosen before loading. The read-only state, including the
        /// removal of None and Rtf from the combo, is applied here only when the combo is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _ToolStripMailFormatComboBox.Visible = BodyFormatComboBoxVisible;
            _ToolStripSeparator8.Visible = BodyFormatComboBoxVisible;

            if (BodyFormatComboBoxVisible)
                _SetReadOnly(ReadOnly);

            base.OnLoad(e);
        }

        /// <summary>
        /// Only OnLoad reads this value, so changing it after the control has loaded does not
        /// change the toolbar.
        /// </summary>
        [DefaultValue(true)]
        [Category("Appearence")]
        public bool BodyFormatComboBoxVisible
        {
            get { return _BodyFormatComboBoxVisible; }
            set
            {
                _BodyFormatComboBoxVisible = value;
            }
        }

        /// <summary>
        /// Raised after the user has switched the format through the combo and the body has been
        /// converted.
        /// </summary>
        public event EventHandler BodyFormatChanged;

        protected virtual void OnBodyFormatChanged(EventArgs e)
        {
            if (BodyFormatChanged != null)
            {
                BodyFormatChanged(this, e);
            }
        }

        /// <summary>
        /// Handles a format change made by the user. It ignores changes made by code and
        /// reselection of the current format, and asks for confirmation before Html becomes
        /// PlainText. It then converts the body, marks it dirty, raises BodyFormatChanged and gives
        /// the new type to the editor.
        /// </summary>
        private void toolStripMailFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Canceling)
                return;

            if (_InBodyTypeChanging)
                return;

            if (BodyType == (BodyType)(BodyTypeWrapperForComboBox)_ToolStripMailFormatComboBox.SelectedItem)
                return;

            BodyType oldBodyType = BodyType;
            BodyType newBodyType = (BodyType)(BodyTypeWrapperForComboBox)_ToolStripMailFormatComboBox.SelectedItem;

            // change editor type
            if (oldBodyType == BodyType.Html && 
                newBodyType == BodyType.PlainText)
                if (MessageBox.Show(
                    Resource.BodyTypeChangingToPlainTextWarningText,
                    Resource.Caption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Answering No restores the old item under _Canceling. The return inside try
                    // still runs the finally block, so the flag is always cleared.
                    _Canceling = true;
                    try
                    {
                        _ToolStripMailFormatComboBox.SelectedItem = (BodyTypeWrapperForComboBox)oldBodyType;
                        return;
                    }
                    finally
                    {
                        _Canceling = false;
                    }
                }

            // The setter runs under _InBodyTypeChanging, so selecting the item again does not
            // re-enter this handler.
            BodyType = newBodyType;
            // Only a switch away from Html converts anything: the text is rebuilt as plain HTML
            // and the inline image attachments are removed. Leaving PlainText makes the call
            // return at once.
            RecreateTextControl(oldBodyType, BodyType);

            _SetDirtyTrue();

            OnBodyFormatChanged(EventArgs.Empty);
            // The editor receives the enum name as a string, for example "PlainText".
            _HtmlEditor.BodyType = BodyType.ToString();
            _HtmlEditor.Focus();
        }

        /// <summary>
        /// Shows a font in the name and size combos without triggering their handlers. Before the
        /// installed list has been loaded (at most one item), the combo is reduced to this family's
        /// name alone; after that, the matching entry is selected. The finally block sets the size
        /// text even on the early returns.
        /// </summary>
        private void _SelectFontInComboBox(Font font)
        {
            _InitializingFontsList = true;
            try
            {
                _ToolStripFontsComboBox.BeginUpdate();
                _ToolStripFontSizeComboBox.BeginUpdate();

                // fonts are not initialized yet
                if (_ToolStripFontsComboBox.Items.Count <= 1)
                {
                    if (_ToolStripFontsComboBox.SelectedText == font.FontFamily.Name)
                        return;

                    _ToolStripFontsComboBox.Items.Clear();
                    _ToolStripFontsComboBox.Items.Add(font.FontFamily.Name);
                    _ToolStripFontsComboBox.SelectedItem = font.FontFamily.Name;
                    return;
                }
                else
                {
                    _ToolStripFontsComboBox.SelectedItem = font.FontFamily.Name;
                }
            }
            finally
            {
                // The size text is written directly, so a size that is not in the list, such as
                // 10.5, is still shown.
                _ToolStripFontSizeComboBox.Text = font.Size.ToString();

                _ToolStripFontSizeComboBox.EndUpdate();
                _ToolStripFontsComboBox.EndUpdate();
                _InitializingFontsList = false;           
            }
        }

        /// <summary>
        /// Loads every installed font family into the combo on its first drop-down. A count above
        /// one means the list is already loaded, because _SelectFontInComboBox keeps at most one
        /// item before that.
        /// </summary>
        private void toolStripFontsComboBox_DropDown(object sender, EventArgs e)
        {
            // fonts are allready added to the list
            if (_ToolStripFontsComboBox.Items.Count > 1)
                return;
            using (new SystemWaitCursor())
            {

                // Kept so the current text survives filling the list.
                string text = _ToolStripFontsComboBox.SelectedText;

                try
                {
                    _InitializingFontsList = true;

                    System.Drawing.Text.InstalledFontCollection fonts;
                    fonts = new System.Drawing.Text.InstalledFontCollection();
                    foreach (System.Drawing.FontFamily font in fonts.Families)
                        _ToolStripFontsComboBox.Items.Add(font.Name);
                    _ToolStripFontsComboBox.SelectedText = text;
                }
                finally
                {
                    _InitializingFontsList = false;
                }
            }
        }

        /// <summary>
        /// Central point for marking the body as changed. Unless dirty tracking is frozen, it
        /// raises DirtyChanged on every call, even when Dirty was already true.
        /// </summary>
        private void _SetDirtyTrue()
        {
            if (_FreezeBodyChangeDirty)
                return;
            Dirty = true;
            _RaiseDirtyChanged();

        }
        #endregion

        #region Controls

        /// <summary>
        /// Creates and wires the editor only on the first call. Every call re-adds it to the
        /// content panel, sets design mode from ReadOnly, syncs the font combos and creates a new
        /// tooltip helper. Because ReadOnly decides design mode here, LoadBody sets ReadOnly before
        /// it creates the editor.
        /// </summary>
        private void CreateHtmlEditor()
        {
            if (_HtmlEditor == null)
            {
                _HtmlEditor = new HtmlEditor.HtmlEditor();
                _HtmlEditor.Dock = DockStyle.Fill;
                // Active content is switched off in the edited document.
                _HtmlEditor.IsActiveContentEnabled = false;
                _HtmlEditor.BeforeNavigate += new HtmlEditor.BeforeNavigateEventHandler(_HtmlEditor_BeforeNavigate);
                _HtmlEditor.SelectionChanged += new HtmlEditor.HtmlEventHandler(_HtmlEditor_SelectionChanged);
                _HtmlEditor.ContentChanged +=new EventHandler(_HtmlEditor_ContentChanged);
                _HtmlEditor.Visible = true;
                PopulateContextMenu();
                _HtmlEditor.ContextMenuStrip = _ContextMenuStrip;
                _HtmlEditor.OnDocumentLoaded += new EventHandler(_HtmlEditor_OnDocumentLoaded);
                _HtmlEditor.ReadyStateChanged += new HtmlEditor.ReadyStateChangedHandler(_HtmlEditor_ReadyStateChanged);

                _HtmlEditor.BeforePaste += new HtmlEditor.BeforePasteHandler(_HtmlEditor_BeforePaste);
                _HtmlEditor.MouseMove += new HtmlEditor.HtmlEventHandler(_HtmlEditor_MouseMove);
                _HtmlEditor.MouseDown += new HtmlEditor.HtmlEventHandler(_HtmlEditor_MouseDown);
                _HtmlEditor.KeyDown += new HtmlEditor.HtmlEventHandler(_HtmlEditor_KeyDown);
                // Key release goes to the same handler as key press, so both hide the tooltip and
                // re-check the link under the pointer.
                _HtmlEditor.KeyUp += new HtmlEditor.HtmlEventHandler(_HtmlEditor_KeyDown);
                _HtmlEditor.DragEnter += new HtmlEditor.HtmlDragDropEventHandler(_HtmlEditor_DragEnter);
                _HtmlEditor.DragDrop += new HtmlEditor.HtmlDragDropEventHandler(_HtmlEditor_DragDrop);            
            }

            _HtmlEditor.IsDesignMode = !ReadOnly;
            // Adding the editor again restores it after _ClearHtml has removed it from the panel.
            _ToolStripContainer1.ContentPanel.Controls.Add(_HtmlEditor);

            _SelectFontInComboBox(_HtmlEditor.SelectionFont ?? _HtmlEditor.Font);
            _ToolTipHelper = new ToolTipHelper(components);
        }

        /// <summary>
        /// Text drops, and any drop in read-only mode, return 1 and are not forwarded. Other data
        /// is raised as this control's own DragDrop so hosts can handle it, and the handler returns
        /// 0. The editor's effect value is passed as the current effect, with all effects allowed.
        /// </summary>
        private int _HtmlEditor_DragDrop(object s, HtmlEditor.HtmlDragDropEventArgs e)
        {
            if (ReadOnly || e.DataObject.GetDataPresent(DataFormats.Text))
                return 1;

            this.OnDragDrop(new DragEventArgs(e.DataObject, e.KeyState, e.Point.X, e.Point.Y, System.Windows.Forms.DragDropEffects.All, (System.Windows.Forms.DragDropEffects)e.PdwEffect));
            return 0;
        }

        /// <summary>
        /// Applies the same filter as the drop handler when a drag enters, so both handlers accept
        /// the same kinds of data.
        /// </summary>
        private int _HtmlEditor_DragEnter(object s, HtmlEditor.HtmlDragDropEventArgs e)
        {
            if (ReadOnly || e.DataObject.GetDataPresent(DataFormats.Text))
                return 1;

            this.OnDragEnter(new DragEventArgs(e.DataObject, e.KeyState, e.Point.X, e.Point.Y, System.Windows.Forms.DragDropEffects.All, (System.Windows.Forms.DragDropEffects)e.PdwEffect));
            return 0;
        }

        /// <summary>
        /// Item order matters: _ContextMenu_Opening addresses Copy, Paste and Cut as indices 0, 1
        /// and 2. The items reuse the toolbar click handlers.
        /// </summary>
        private void PopulateContextMenu()
        {
            _ContextMenuStrip = new ContextMenuStrip();
            _ContextMenuStrip.Opening += new CancelEventHandler(_ContextMenu_Opening);
            _ContextMenuStrip.Items.Add(Resource.CopyText, Resource.ActionCopy_Image).Click += new EventHandler(toolStripCopyButton_Click);
            _ContextMenuStrip.Items.Add(Resource.PasteText, Resource.ActionPaste_Image).Click += new EventHandler(toolStripPasteButton_Click);
            _ContextMenuStrip.Items.Add(Resource.CutText, Resource.ActionCut_Image).Click += new EventHandler(toolStripCutButton_Click);
        }

        /// <summary>
        /// Copy needs a non-empty selection. Paste needs HTML, text or bitmap data on the clipboard
        /// and an editable body. Cut needs both a selection and an editable body.
        /// </summary>
        private void _ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            _ContextMenuStrip.Items[0].Enabled = !String.IsNullOrEmpty(_HtmlEditor.SelectedText);
            _ContextMenuStrip.Items[1].Enabled = ((Clipboard.ContainsData(DataFormats.Html) || Clipboard.ContainsData(DataFormats.Text) || Clipboard.ContainsData(DataFormats.Bitmap))) && !ReadOnly;
            _ContextMenuStrip.Items[2].Enabled = _ContextMenuStrip.Items[0].Enabled && !ReadOnly;
        }

        /// <summary>
        /// Only sets the flag; the clean-up runs in _HtmlEditor_ContentChanged once the pasted
        /// content is in the document.
        /// </summary>
        private void _HtmlEditor_BeforePaste(object s, HtmlEditor.BeforePasteArgs e)
        {
            _AfterPaste = true;
        }

        /// <summary>
        /// One-shot: the timer is stopped first, so the hint appears once each time the pointer
        /// rests. The IsDisposed check covers a tick that arrives after the control is gone.
        /// </summary>
        private void _Timer_Tick(object sender, EventArgs e)
        {
            _Timer.Stop();

            if (IsDisposed)
                return;

            // The tooltip is placed at the pointer, converted to client coordinates.
            Point p = PointToClient(Control.MousePosition);
            _ToolTipHelper.Show(Resource.HintMessageOnLink, this, p);
        }

        /// <summary>
        /// Pressing or releasing a key hides the hint and runs the mouse-move logic again. Holding
        /// Ctrl over a link therefore shows the hand cursor without moving the mouse.
        /// </summary>
        private void _HtmlEditor_KeyDown(object s, HtmlEditor.HtmlEventArgs e)
        {
            _ToolTipHelper.Hide(this);
            _HtmlEditor_MouseMove(s, e);
        }

        /// <summary>
        /// A Ctrl+left click on an element whose text forms a valid URL opens that URL through the
        /// shell. Only button value 1 passes, which the document event model uses for the left
        /// button. Read-only bodies are ignored.
        /// </summary>
        private void _HtmlEditor_MouseDown(object s, HtmlEditor.HtmlEventArgs e)
        {
            if (ReadOnly)
                return;
            if (e.Event.Button != 1)
                return;

            if (e.Event.SrcElement != null)
            {
                string url = e.Event.SrcElement.innerText;
                if (String.IsNullOrEmpty(url))
                    return;

                if (url.StartsWith("http://") == false &&
                    url.StartsWith("https://") == false)
                    url = "http://" + url;

                // ModifierKeys must equal Control exactly, so Ctrl together with Shift or Alt does
                // not open the link.
                if (_IsValidUrl(url) &&
                    System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                    System.Diagnostics.Process.Start(url);
            }
        }

        /// <summary>
        /// Accepts http, https or ftp URLs whose host contains a dot and a label of two or three
        /// letters, optionally followed by a port and a path made of the listed characters. The
        /// last character must not be a dot, comma, parenthesis or whitespace. Matching ignores
        /// case, and a new Regex object is built on each call.
        /// </summary>
        public static bool _IsValidUrl(string url)
        {
            System.Text.RegularExpressions.Regex r =
                new System.Text.RegularExpressions.Regex(@"^(http|https|ftp)\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(:[a-zA-Z0-9]*)?/?([a-zA-Z0-9\-\._\?\,\'/\\\+&amp;%\$#\=~])*[^\.\,\)\(\s]$",
                System.Text.RegularExpressions.RegexOptions.Compiled |
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return r.IsMatch(url);
        }

        /// <summary>
        /// Each move stops the hint timer. Over an element whose text is a valid URL, holding Ctrl
        /// shows the hand cursor; otherwise the timer restarts, so the hint appears after the
        /// pointer rests for its interval. Elements without text, and read-only bodies, return with
        /// the timer stopped.
        /// </summary>
        private void _HtmlEditor_MouseMove(object s, HtmlEditor.HtmlEventArgs e)
        {
            if (ReadOnly)
                return;

            _Timer.Stop();
            if (e.Event.SrcElement != null)
            {
                string url = e.Event.SrcElement.innerText;
                if (String.IsNullOrEmpty(url))
                    return;

                if (url.StartsWith("http://") == false &&
                    url.StartsWith("https://") == false)
                    url = "http://" + url;

                if (_IsValidUrl(url) &&
                    System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                    _HtmlEditor.Cursor = Cursors.Hand;
                else
                    if (_IsValidUrl(url) && !_ToolTipHelper.ToolTipVisible)
                    {
                        // Calling Stop before Start restarts the full interval instead of
                        // continuing the current one.
                        _Timer.Stop();
                        _Timer.Start();
                    }
            }
        }

        /// <summary>
        /// Raised after each document load in the editor, once the default font has been applied.
        /// </summary>
        public event EventHandler DocumentLoaded;

        protected virtual void OnDocumentLoaded(object sender, EventArgs e)
        {
            if (DocumentLoaded != null)
            {
                DocumentLoaded(sender, e);
            }
        }

        /// <summary>
        /// Runs after every document load, including the empty template and reloaded bodies, so
        /// SetDefaultFont applies the default font to the selection each time.
        /// </summary>
        private void _HtmlEditor_OnDocumentLoaded(object sender, EventArgs e)
        {
            if (BodyType == BodyType.Html && !_HasHtmlBody)
            {
                // Only a new Html body, not one loaded from a message, gets the editor's default
                // compose settings.
                _HtmlEditor.DefaultComposeSettings.Enabled = true;
            }

            SetDefaultFont();
            OnDocumentLoaded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Marks the body dirty on every content change, refills an emptied document with the
        /// template, and handles one pending paste.
        /// </summary>
        private void _HtmlEditor_ContentChanged(object sender,EventArgs e)
        {

            _SetDirtyTrue();

            // When the user deletes everything, the document is reloaded from _EmptyHtml, so the
            // template's styles, charset and default font come back.
            if (string.IsNullOrEmpty(GetBodyHtml()))
            {
                _HtmlEditor.DefaultEditorFont = DefaultEditorFont;
                _HtmlEditor.DocumentEncoding = Encoding.GetEncoding(BodyCharset);
                _HtmlEditor.DocumentContent = _EmptyHtml;
                _HtmlEditor.StartLoadDocument();
            }

            if (_AfterPaste)
            {
                try
                {
                    // get body html
                    string docHtml = GetBodyHtml();

                    if (string.IsNullOrEmpty(docHtml))
                        return;

                    // try to replace ms word pictures to normal html
                    if (BodyType == BodyType.Html)
                    {
                        // Only the tag name changes and the element's attributes are kept; for
                        // example <v:imagedata src=...> becomes <img src=...>. The change is made
                        // on the body's inner HTML and written back with SetBodyHtml.
                        if (docHtml.Contains("<v:imagedata"))
                        {
                            // replace ms word images to standart behaviour
                            docHtml = docHtml.Replace("<v:imagedata", "<img");
                            docHtml = docHtml.Replace("</v:imagedata>", "</img>");
                            SetBodyHtml(docHtml);
                        }
                    }
                    // try to replace html text to plain text
                    else if (BodyType == BodyType.PlainText)
                    {
                        // In plain text mode, pasted formatting is discarded by rebuilding the
                        // body from its own text, just as a switch from Html would.
                        RecreateTextControl(
                            BodyType.Html,
                            BodyType.PlainText);
                    }
                }
                finally
                {
                    // The flag is cleared in finally, so only the first change after a paste is
                    // post-processed, even if that processing fails.
                    _AfterPaste = false;
                }
            }
        
        }

        /// <summary>
        /// Skipped for read-only bodies, whose formatting toolbar is hidden.
        /// </summary>
        private void _HtmlEditor_SelectionChanged(object s, HtmlEditor.HtmlEventArgs e)
        {
            if (ReadOnly)
                return;

            _UpdateStateAfterSelectionChange();
        }

        /// <summary>
        /// Syncs the font, size, style, alignment and bullet buttons with the selection. A
        /// non-empty selection without a single font (SelectionFont is null) clears the font name
        /// and shows the size only when it is positive. Style, alignment and bullets are synced
        /// only when a single font exists.
        /// </summary>
        private void _UpdateStateAfterSelectionChange()
        {

            if (!string.IsNullOrEmpty(_HtmlEditor.SelectedText) && _HtmlEditor.SelectionFont == null)
            {
                _ToolStripFontsComboBox.SelectedIndex = -1;
                string size = string.Empty;
                if (_HtmlEditor.SelectionFontSize > 0)
                    size = _HtmlEditor.SelectionFontSize.ToString();
                _ToolStripFontSizeComboBox.Text = size;
            }
            else
                _SelectFontInComboBox(_HtmlEditor.SelectionFont ?? _HtmlEditor.Font);

            if (_HtmlEditor.SelectionFont != null)
            {
                _SelectFontInComboBox(
                    _HtmlEditor.SelectionFont);
                _ToolStripBoldButton.Checked =
                    _HtmlEditor.SelectionFontBold;
                _ToolStripItalicButton.Checked =
                    _HtmlEditor.SelectionFontItalic;
                _ToolStripUnderlineButton.Checked =
                    _HtmlEditor.SelectionFontUnderline;
                string size = string.Empty;
                if (_HtmlEditor.SelectionFontSize > 0)
                    size = _HtmlEditor.SelectionFontSize.ToString();
                // With an empty selection, the size text stays as _SelectFontInComboBox set it
                // from the font.
                if (!string.IsNullOrEmpty(_HtmlEditor.SelectedText))
                    _ToolStripFontSizeComboBox.Text = size;
                _UpdateSelectionAlignment();
                _UpdateSelectionBullets();
            }
        }

        /// <summary>
        /// Checks exactly one alignment button for Left, Center or Right; any other alignment
        /// leaves the buttons unchanged.
        /// </summary>
        private void _UpdateSelectionAlignment()
        {
            if (_HtmlEditor.SelectionAlignment == HorizontalAlignment.Left)
            {
                _ToolStripTextAlignLeftButton.Checked = true;
                _ToolStripTextAlignCenterButton.Checked = false;
                _ToolStripTextAlignRightButton.Checked = false;
            }
            if (_HtmlEditor.SelectionAlignment == HorizontalAlignment.Center)
            {
                _ToolStripTextAlignLeftButton.Checked = false;
                _ToolStripTextAlignCenterButton.Checked = true;
                _ToolStripTextAlignRightButton.Checked = false;
            }
            if (_HtmlEditor.SelectionAlignment == HorizontalAlignment.Right)
            {
                _ToolStripTextAlignLeftButton.Checked = false;
                _ToolStripTextAlignCenterButton.Checked = false;
                _ToolStripTextAlignRightButton.Checked = true;
            }
        }

        /// <summary>
        /// The editor never navigates: every request is cancelled, and absolute http, https, ftp
        /// and mailto targets go to the shell instead. Clicking a link therefore cannot replace the
        /// body being edited.
        /// </summary>
        void _HtmlEditor_BeforeNavigate(object s, HtmlEditor.BeforeNavigateEventArgs e)
        {
            Uri target;
            if (Uri.TryCreate(e.NewTarget, UriKind.Absolute, out target) &&
                (target.Scheme == Uri.UriSchemeHttp ||
                 target.Scheme == Uri.UriSchemeHttps ||
                 target.Scheme == Uri.UriSchemeFtp ||
                 target.Scheme == Uri.UriSchemeMailto))
                Process.Start(e.NewTarget);
            e.Cancel = true;
        }

        /// <summary>
        /// Returns the editor for PlainText and Html. The BodyType setter turns None into Html, so
        /// Rtf is the only format that returns null.
        /// </summary>
        internal Control Editor
        {
            get
            {
                switch (BodyType)
                {
                    case BodyType.PlainText:
                    case BodyType.Html:
                        return _HtmlEditor;
                }

                return null;
            }
        }

        private void toolStripCutButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.Cut();
        }

        private void toolStripCopyButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.Copy();
        }

        /// <summary>
        /// In Html mode, a clipboard image is saved as a PNG with a new GUID name in a temporary
        /// folder and inserted as a file reference. The path is recorded so Shutdown can delete the
        /// file, and ProcessImages turns the image into an attachment on save. Anything else,
        /// including images in plain text mode, goes to the editor's own paste.
        /// </summary>
        private void toolStripPasteButton_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsImage() && BodyType == BodyType.Html)
            {
                string folder = TempFolder.CreateTempFolder("Dravodor-On-Line", "ClipboardImages");

                // Creates the folder when TempFolder returned a path that does not exist yet.
                if (!System.IO.Directory.Exists(folder))
                {
                    System.IO.Directory.CreateDirectory(folder);
                }

                string path = System.IO.Path.Combine(
                    folder,
                    Guid.NewGuid().ToString() + ".png");

                using (System.Drawing.Image clipboardImage = Clipboard.GetImage())
                    clipboardImage.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                // The key is the path; the value is always null.
                _ClipboardImagePaths[path] = null;

                _HtmlEditor.InsertImage(path);
                return;
            }

            _HtmlEditor.Paste();
        }

        /// <summary>
        /// Toggles the button and the selection's bold state separately.
        /// _UpdateStateAfterSelectionChange syncs the button from the editor again on the next
        /// selection change.
        /// </summary>
        private void toolStripBoldButton_Click(object sender, EventArgs e)
        {
            _ToolStripBoldButton.Checked = !_ToolStripBoldButton.Checked;
            _HtmlEditor.SelectionFontBold = !_HtmlEditor.SelectionFontBold;
        }

        private void toolStripItalicButton_Click(object sender, EventArgs e)
        {
            _ToolStripItalicButton.Checked = !_ToolStripItalicButton.Checked;
            _HtmlEditor.SelectionFontItalic = !_HtmlEditor.SelectionFontItalic;
        }

        private void toolStripUnderlineButton_Click(object sender, EventArgs e)
        {
            _ToolStripUnderlineButton.Checked = !_ToolStripUnderlineButton.Checked;
            _HtmlEditor.SelectionFontUnderline = !_HtmlEditor.SelectionFontUnderline;
        }

        /// <summary>
        /// Ignored while the combos are being synced, and when the text was typed rather than
        /// picked, because SelectedItem is then null. Picked items are the boxed ints added in the
        /// constructor.
        /// </summary>
        private void toolStripFontSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InitializingFontsList || _ToolStripFontSizeComboBox.SelectedItem == null)
                return;

            _HtmlEditor.SelectionFontSize = (int)_ToolStripFontSizeComboBox.SelectedItem;
            _HtmlEditor.Focus();
        }

        /// <summary>
        /// Applies the picked family to the selection and then switches on a style the family
        /// supports. It tries the current style, then Bold, Italic, Bold|Italic and
        /// Bold|Italic|Underline, in that order. For a family with only bold faces, for example,
        /// Regular fails and Bold is used, so the bold button is switched on.
        /// </summary>
        private void toolStripFontsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InitializingFontsList)
                return;

            try
            {
                if (_ToolStripFontsComboBox.SelectedItem == null)
                    return;
                FontFamily fontFamily = new FontFamily((string)_ToolStripFontsComboBox.SelectedItem);
                FontStyle fontStyle = FontStyle.Regular;
                // A regular selection style stays Regular as the first candidate.
                if (_HtmlEditor.SelectionFont != null && _HtmlEditor.SelectionFont.Style != FontStyle.Regular)
                    fontStyle = _HtmlEditor.SelectionFont.Style;
                if (!fontFamily.IsStyleAvailable(fontStyle))
                    fontStyle = FontStyle.Bold;
                if (!fontFamily.IsStyleAvailable(fontStyle))
                    fontStyle = FontStyle.Italic;
                if (!fontFamily.IsStyleAvailable(fontStyle))
                    fontStyle = FontStyle.Bold | FontStyle.Italic;
                if (!fontFamily.IsStyleAvailable(fontStyle))
                    fontStyle = FontStyle.Bold | FontStyle.Italic | FontStyle.Underline;
                // The name is applied before the style buttons. Those may then add bold, italic or
                // underline, but never switch a style off.
                _HtmlEditor.SelectionFontName = (string)_ToolStripFontsComboBox.SelectedItem;
                _UpdateFontStyleButtons(fontStyle);
            }
            catch
            {
                throw;
            }
            _HtmlEditor.Focus();
        }

        /// <summary>
        /// Only switches styles on, one for each flag present in style. An absent flag leaves the
        /// button and the editor unchanged, so Regular does nothing.
        /// </summary>
        private void _UpdateFontStyleButtons(FontStyle style)
        {
            if ((style & FontStyle.Bold) == FontStyle.Bold)
                _ToolStripBoldButton.Checked = _HtmlEditor.SelectionFontBold = true;
            if ((style & FontStyle.Italic) == FontStyle.Italic)
                _ToolStripItalicButton.Checked = _HtmlEditor.SelectionFontItalic = true;
            if ((style & FontStyle.Underline) == FontStyle.Underline)
                _ToolStripUnderlineButton.Checked = _HtmlEditor.SelectionFontUnderline = true;
        }

        /// <summary>
        /// The main part of the split button applies the last colour again without a dialog; it is
        /// yellow until a colour is picked.
        /// </summary>
        private void toolStripBackColorSplitButton_ButtonClick(object sender, EventArgs e)
        {
            _HtmlEditor.SelectionBackColor = _BackColor;
        }

        /// <summary>
        /// Picking a colour stores it for later clicks on the split button and applies it at once.
        /// Cancel keeps the old colour.
        /// </summary>
        private void selectColorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            _BackColor = dlg.Color;
            _HtmlEditor.SelectionBackColor = _BackColor;
        }

        /// <summary>
        /// Applies the last font colour again; it is blue until a colour is picked.
        /// </summary>
        private void toolStripFontColorSplitButton_ButtonClick(object sender, EventArgs e)
        {

            _HtmlEditor.SelectionForeColor = _FontColor;
        }

        private void selectColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            _FontColor = dlg.Color;
            _HtmlEditor.SelectionForeColor = _FontColor;
        }

        private void toolStripUndoButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.Undo();
        }

        private void toolStripRedoButton_Click(object sender, EventArgs e)
        {
          _HtmlEditor.Redo();
        }

        private void toolStripTextAlignLeftButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.SelectionAlignment = HorizontalAlignment.Left;
            _UpdateSelectionAlignment();
        }
        private void toolStripTextAlignCenterButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.SelectionAlignment = HorizontalAlignment.Center;
            _UpdateSelectionAlignment();
        }

        private void toolStripTextAlignRightButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.SelectionAlignment = HorizontalAlignment.Right;
            _UpdateSelectionAlignment();
        }

        /// <summary>
        /// Inserts the chosen file by its path. It becomes an attachment only when ProcessImages
        /// runs during an Html save.
        /// </summary>
        private void toolStripAddImageButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    _HtmlEditor.InsertImage(dlg.FileName);
            }
        }

        /// <summary>
        /// Toggles bullets and reads the result back from the editor, so the button shows the
        /// editor's actual state.
        /// </summary>
        private void toolStripListButton_Click(object sender, EventArgs e)
        {
            _HtmlEditor.SelectionBullets = !_HtmlEditor.SelectionBullets;
            _UpdateSelectionBullets();
        }

        private void _UpdateSelectionBullets()
        {
            _ToolStripListButton.Checked = _HtmlEditor.SelectionBullets;
        }

        /// <summary>
        /// Only code in this assembly can change it. The setter goes through _SetReadOnly, which
        /// also adjusts the combo, the toolbar and the editor.
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            internal set
            {
                _SetReadOnly(value);
            }
        }

        #endregion

        #region Implementation of IPlugin interface
       
        /// <summary>
        /// Returns the body's rendered text, using the document reached through GetBody().document.
        /// Any failure returns an empty string, including a call before the editor exists, where
        /// reading _HtmlEditor throws. A missing body also gives an empty string.
        /// </summary>
        public string GetBodyText()
        {
            try
            {
                if (_HtmlEditor.HtmlDocument2 == null)
                    return string.Empty;
                mshtml.IHTMLDocument2 doc = _HtmlEditor.HtmlDocument2.GetBody().document as mshtml.IHTMLDocument2;
                if (doc == null)
                    return string.Empty;
                if (doc.body == null || doc.body.innerText == null)
                    return string.Empty;
                return doc.body.innerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same lookup as GetBodyText but returns the body's inner HTML, without the head
        /// and its styles.
        /// </summary>
        public string GetBodyHtml()
        {
            try
            {
                if (_HtmlEditor.HtmlDocument2 == null)
                    return string.Empty;
                mshtml.IHTMLDocument2 doc = _HtmlEditor.HtmlDocument2.GetBody().document as mshtml.IHTMLDocument2;
                if (doc == null)
                    return string.Empty;
                if (doc.body == null)
                    return string.Empty;
                return doc.body.innerHTML;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces the body's inner HTML and leaves the head as it is. It does nothing when there
        /// is no document, body or body text, and any error is swallowed, so callers get no sign
        /// that the HTML was not set.
        /// </summary>
        public void SetBodyHtml(string html)
        {
            try
            {
                if (_HtmlEditor.HtmlDocument2 == null)
                    return;
                mshtml.IHTMLDocument2 doc = _HtmlEditor.HtmlDocument2.GetBody().document as mshtml.IHTMLDocument2;
                if (doc == null)
                    return;
                if (doc.body == null || doc.body.innerText == null)
                    return;
                doc.body.innerHTML = html;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the div that holds the signature, so a later AppendSignature replaces it instead
        /// of adding a second one.
        /// </summary>
        public static readonly string MessageSignatureId = "344E00E3EB0A43FAB9E64DA554F8347E";

        /// <summary>
        /// Adds a signature to PlainText and Html bodies; other formats are left alone. An element
        /// that already has the signature id gets its content replaced. Otherwise the source is
        /// wrapped in a line break and a div with that id and pasted at the caret. The editor must
        /// exist, because the document lookup here is not guarded.
        /// </summary>
        public void AppendSignature(string signatureSource)
        {
            switch (BodyType)
            {
                case BodyType.PlainText:
                case BodyType.Html:
                    mshtml.IHTMLDocument2 doc = _HtmlEditor.HtmlDocument2.GetBody().document as mshtml.IHTMLDocument2;
                    if (doc == null)
                        return;
                    bool modified = false;
                    // The loop stops at the first element with the id, whether or not setting its
                    // HTML succeeds. A failed set still counts as modified, so nothing is inserted
                    // in that case.
                    foreach (mshtml.IHTMLElement el in doc.all)
                    {
                        if (el.id == MessageSignatureId)
                        {
                            modified = true;
                            try
                            {
                                el.innerHTML = signatureSource;
                                break;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                    if (modified == false)
                    {
                        // Produces <br/><div id=...>source</div>. The id is left unquoted, which
                        // HTML accepts for a value without spaces.
                        signatureSource = signatureSource.Insert(0, @"<br/><div id=" + MessageSignatureId + ">");
                        signatureSource += @"</div>";
                        _InsertSignature(signatureSource);
                    }
                    break;
            }

        }

        /// <summary>
        /// Pastes at the current selection's text range and replaces any selected content. With no
        /// selection or range, or on an error, nothing is inserted.
        /// </summary>
        private void _InsertSignature(string signatureSource)
        {
            try
            {
                HtmlEditor.IHTMLSelectionObject selection = _HtmlEditor.HtmlDocument2.GetSelection();
                if (selection != null)
                {
                    HtmlEditor.IHTMLTxtRange range = selection.createRange() as HtmlEditor.IHTMLTxtRange;
                    if (range != null)
                        range.pasteHTML(signatureSource);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches between viewing and editing. Read-only adds None and Rtf back, so any stored
        /// format can be shown in the disabled combo, hides the formatting toolbar and disables the
        /// editor. Editable removes those two items, leaving PlainText and Html.
        /// </summary>
        private void _SetReadOnly(bool value)
        {
            _ToolStripMailFormatComboBox.Enabled = !value;
            if (value)
            {
                if (!_ToolStripMailFormatComboBox.Items.Contains((BodyTypeWrapperForComboBox)BodyType.None))
                    _ToolStripMailFormatComboBox.Items.Add((BodyTypeWrapperForComboBox)BodyType.None);
                if (!_ToolStripMailFormatComboBox.Items.Contains((BodyTypeWrapperForComboBox)BodyType.Rtf))
                    _ToolStripMailFormatComboBox.Items.Add((BodyTypeWrapperForComboBox)BodyType.Rtf);
            }
            else
            {
                // Mono's ComboBox raises SelectedIndexChanged when an item before the selected one is removed (.NET's does
                // not); that is no format chosen by the user, BodyType below selects the format again.
                _InBodyTypeChanging = true;
                try
                {
                    _ToolStripMailFormatComboBox.Items.Remove((BodyTypeWrapperForComboBox)BodyType.None);
                    _ToolStripMailFormatComboBox.Items.Remove((BodyTypeWrapperForComboBox)BodyType.Rtf);
                }
                finally
                {
                    _InBodyTypeChanging = false;
                }
            }
            // Assigning the property to itself runs the setter, which selects the current format
            // again in the changed list and applies the toolbar mode again.
            BodyType = BodyType;

            _ToolStripTextFormat.Visible = !value;

            _ReadOnly = value;

            // Before the editor exists only the field changes; CreateHtmlEditor reads ReadOnly
            // later to set design mode.
            if (_HtmlEditor != null)
                _HtmlEditor.Enabled = !value;
        }

        #endregion

        /// <summary>
        /// Raised by _SetDirtyTrue on every recorded change, not only when Dirty changes from false
        /// to true.
        /// </summary>
        public event EventHandler DirtyChanged;
        protected virtual void _RaiseDirtyChanged()
        {
            if (DirtyChanged != null)
            {
                DirtyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set by _SetDirtyTrue and cleared by SaveCompleted and Shutdown. SaveBody skips writing
        /// when it is false for an existing object.
        /// </summary>
        public bool Dirty
        {
            get;
            private set;
        }

        /// <summary>
        /// Same result as GetBodyText, with an extra catch.
        /// </summary>
        public string TextBody
        {
            get
            {
                try
                {
                    return GetBodyText();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Resolves the charset name once and caches it. It starts from koi8-r and uses the
        /// server's message body encoding setting instead when that setting passes the checks
        /// below. _ObjectHolder must be set before the first read. The default is cached before the
        /// lookup, so if the lookup throws, later reads return koi8-r.
        /// </summary>
        public string BodyCharset
        {
            get
            {
                if (string.IsNullOrEmpty(_BodyCharset))
                {
                    _BodyCharset = _DefaultBodyCharset;
                    ObjectProperty[] props =
                        _ObjectHolder.Session.ObjectDataManager.GetProperties(
                        Settings.ObjectID,
                            new TPropertyTag[]{MessagingSettings.Attributes.MessageBodyEncoding.Tag});
                    // Only a value with discriminator 30 is read through GetstrVal; a missing
                    // property or any other value keeps the default.
                    if (props != null && props.Length > 0 && props[0].Value.Discriminator == 30)
                    {
                        string s = props[0].Value.GetstrVal();
                        if (!String.IsNullOrEmpty(s))
                        {
                            // A name that Encoding.GetEncoding rejects also keeps the default.
                            try
                            {
                                // check existance of the encoding
                                Encoding.GetEncoding(s);
                                _BodyCharset = s;
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                return _BodyCharset;
            }
        }

        /// <summary>
        /// Template for an empty body document. {0} receives the charset name, and the doubled
        /// braces come out of String.Format as single braces, so the style reads body {font: 12px
        /// Calibri}.
        /// </summary>
        private static readonly string _EmptyHtmlTemplate = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\"><HTML><HEAD><META content=\"text/html; charset={0}\" http-equiv=Content-Type><META name=GENERATOR content=\"MSHTML 8.00.7600.16490\"><STYLE TYPE=\"text/css\">body {{font: 12px Calibri}} .EmailQuote {{ margin-left: 1pt; padding-left: 4pt; border-left: #800000 2px solid; }} p {{margin: 0px;}} </STYLE></HEAD><BODY><DIV class=PlainText></DIV></FONT></BODY></HTML>";
        /// <summary>
        /// For example, with a BodyCharset of utf-8 the META tag reads content="text/html;
        /// charset=utf-8".
        /// </summary>
        private string _EmptyHtml
        {
            get
            {
                return String.Format(_EmptyHtmlTemplate, BodyCharset);
            }
        }

        /// <summary>
        /// Starts a new, empty body for sourceObject. None becomes Html, the editor is created, and
        /// the template is loaded with the default font and the configured charset.
        /// </summary>
        public void InitNew(IObjectHolder sourceObject)
        {
            _ObjectHolder = sourceObject;
            if (BodyType == BodyType.None)
                BodyType = BodyType.Html;
            _CreateEditor(BodyType);

            if (_HtmlEditor == null)
                return;

            _HtmlEditor.DefaultEditorFont = DefaultEditorFont;
            _HtmlEditor.DocumentEncoding = Encoding.GetEncoding(BodyCharset);
            _HtmlEditor.DocumentContent = _EmptyHtml;
            _HtmlEditor.StartLoadDocument();
        }

        /// <summary>
        /// Also used when the DefaultEditorFont setter receives null; 12 is in points.
        /// </summary>
        private Font _DefaultFont = new Font("Calibri", 12F);
        /// <summary>
        /// Never null, because assigning null restores Calibri at 12 points.
        /// </summary>
        public Font DefaultEditorFont
        {
            get
            {
                return _DefaultFont;
            }
            set
            {
                _DefaultFont = value;
                if (_DefaultFont == null)
                    _DefaultFont = new Font("Calibri", 12F);
            }
        }

        /// <summary>
        /// Applies DefaultEditorFont to the current selection and to the toolbar. The size is
        /// truncated to whole points, so 10.5 becomes 10, and style flags are only switched on,
        /// never off.
        /// </summary>
        public void SetDefaultFont()
        {
            if (_HtmlEditor == null)
                return;

            _HtmlEditor.SelectionFontName = DefaultEditorFont.FontFamily.Name;
            _HtmlEditor.SelectionFontSize = (int)DefaultEditorFont.Size;
            _UpdateFontStyleButtons(DefaultEditorFont.Style);
            _SelectFontInComboBox(DefaultEditorFont);
        }

        /// <summary>
        /// True after LoadBody found a stored body property. False when LoadBody fell back to an
        /// empty stream, and after Shutdown.
        /// </summary>
        public bool IsBodyLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// Loads a stored message body. It detects the best format, takes the encoding from the
        /// internet code page when present, and opens the property that matches the format.
        /// ReadOnly is applied before the editor is created so that design mode is set correctly.
        /// PlainText and Html streams go to their loaders, while Rtf is converted to HTML from the
        /// object itself.
        /// </summary>
        public void LoadBody(
            IObjectHolder sourceObject, 
            bool readOnly)
        {
            sourceObject.ReSetFetchedAttributes(new TPropertyTag[]
                { 
                    Message.PR_RTF_IN_SYNC,
                    Message.PR_BODY,
                    Message.PR_RTF_COMPRESSED,
                    Message.PR_HTML,
                    Message.PR_INTERNET_CPID,
                    Message.PR_MESSAGE_ATTACHMENTS
                });
            _ObjectHolder = sourceObject;
            Encoding encoding = null;
            // read property of strem
            BodyType = _BestBodyAlgorithm(sourceObject);

            IObjectPropertyHolder propHolder = null;
            IObjectPropertyHolder internetCPID = sourceObject[Message.PR_INTERNET_CPID];
            // The code page, for example 65001, becomes an Encoding. Without it, HTML is read with
            // byte order mark detection and plain text with Encoding.Default.
            if (internetCPID != null && 
                internetCPID.Exists)
                encoding = Encoding.GetEncoding(
                    internetCPID.IntValue);
            if (BodyType == BodyType.Html)
                propHolder = sourceObject[Message.PR_HTML];
            if (BodyType == BodyType.Rtf)
                propHolder = sourceObject[Message.PR_RTF_COMPRESSED];
            if (BodyType == BodyType.PlainText)
                propHolder = sourceObject[Message.PR_BODY];
            // A body with no recognized format is edited as Html. This happens after the property
            // choice, so it starts from an empty stream and IsBodyLoaded becomes false.
            if (BodyType == BodyType.None)
                BodyType = BodyType.Html;

            ReadOnly = readOnly;
            Stream bodyStream = null;
            // A missing property gives an empty MemoryStream, so each loader still receives a
            // stream.
            if (propHolder != null &&
                propHolder.Exists)
            {
                bodyStream = propHolder.OpenStream(
                    BinaryStreamAccessMode.Read,
                    true);
                IsBodyLoaded = true;
            }
            else
            {
                bodyStream = new MemoryStream();
                IsBodyLoaded = false;
            }

            //create editor
            switch (BodyType)
            {
                case BodyType.PlainText:
                    _CreateEditor(BodyType);
                    _LoadPlainText(bodyStream, encoding);
                    break;
                case BodyType.Html:
                    _CreateEditor(BodyType);
                    _LoadHtml(bodyStream, encoding, sourceObject);
                    break;
                // _LoadRtf reads from the source object rather than from bodyStream.
                case BodyType.Rtf:
                    _CreateEditor(BodyType);
                    _LoadRtf(encoding, sourceObject);
                    break;
            }
        }

        private void _LoadRtf(Encoding encoding, IObjectHolder sourceObject)
        {
            _LoadRtf(encoding, sourceObject, null);
        }

        /// <summary>
        /// Converts the message body to HTML in a temporary stream through ConvertBodyToHtml, then
        /// loads that HTML with its cid references resolved. An encoding returned by the converter
        /// replaces the one passed in.
        /// </summary>
        private void _LoadRtf(Encoding encoding, IObjectHolder sourceObject, Font font)
        {
            Stream htmlStream = TemporaryStorageService.CreateStream();
            BodyType bt;
            var encodingTemp = BaseMailMessageHelper.ConvertBodyToHtml(sourceObject, htmlStream, encoding, out bt);
            if (encodingTemp != null)
                encoding = encodingTemp;
            // Rewinds the stream the converter wrote so _LoadHtml reads it from the start.
            htmlStream.Position = 0;
            _LoadHtml(htmlStream, encoding, sourceObject, null);
        }

        private BodyType _BestBodyAlgorithm(IObjectHolder obj)
        {
            return BaseMailMessageHelper.DetectBodyType(obj);
        }

        /// <summary>
        /// Empties the editor before another body is loaded, with dirty tracking frozen. It
        /// disposes the document stream, loads about:blank and deletes the temporary attachment
        /// files. It then removes the editor from the panel without disposing it, and
        /// CreateHtmlEditor adds it back.
        /// </summary>
        private void _ClearHtml()
        {
            _FreezeBodyChangeDirty = true;
            try
            {
                if (_HtmlEditor == null)
                    return;

                if (_HtmlEditor.DocumentStream != null)
                {
                    _HtmlEditor.DocumentStream.Dispose();
                    _HtmlEditor.DocumentStream = null;
                }

                _HtmlEditor.DocumentContent = String.Empty;
                _HtmlEditor.DocumentUrl = "about:blank";
                _HtmlEditor.StartLoadDocument();

                _ClearHtmlAttachments();
                _ToolStripContainer1.ContentPanel.Controls.Remove(_HtmlEditor);
            }
            finally
            {
                _FreezeBodyChangeDirty = false;
            }
        }

        /// <summary>
        /// Deletes each temporary file listed in _HtmlAttachmentContentIDs and then its whole
        /// folder, recursively. All errors are ignored, and the map is emptied at the end. Entries
        /// written by one MatchAttachmentIDsToImages call share a folder, so deleting it for the
        /// first entry also removes the files of the others.
        /// </summary>
        private void _ClearHtmlAttachments()
        {
            if (_HtmlAttachmentContentIDs.Count == 0)
                return;

            foreach (KeyValuePair<string, string> attach in _HtmlAttachmentContentIDs)
            {
                try
                {
                    if (File.Exists(attach.Value))
                        File.Delete(attach.Value);
                    try
                    {
                        string folder = Path.GetDirectoryName(attach.Value);
                        if (!string.IsNullOrEmpty(folder))
                            if (Directory.Exists(folder))
                                Directory.Delete(folder, true);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
            
            _HtmlAttachmentContentIDs.Clear();
        }

        /// <summary>
        /// Does the same clean-up for pasted clipboard images, keyed by path; each file's folder is
        /// deleted recursively.
        /// </summary>
        private void _ClearClipboardImages()
        {
            if (_ClipboardImagePaths.Count == 0)
                return;

            foreach (KeyValuePair<string, object> attach in _ClipboardImagePaths)
            {
                try
                {
                    if (File.Exists(attach.Key))
                        File.Delete(attach.Key);

                    try
                    {
                        string folder = Path.GetDirectoryName(attach.Key);
                        if (!string.IsNullOrEmpty(folder))
                            if (Directory.Exists(folder))
                                Directory.Delete(folder, true);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            _ClipboardImagePaths.Clear();
        }

        private void _LoadHtml(Stream bodyStream, Encoding encoding, IObjectHolder sourceObject)
        {
            _LoadHtml(bodyStream, encoding, sourceObject, null);
        }

        /// <summary>
        /// Reads the whole stream at once, with the given encoding or, when it is null, with byte
        /// order mark detection, so callers can dispose their stream as soon as this returns.
        /// Resolving cid: references and applying an optional font run on a pool thread. The final
        /// document is set and loaded on the UI thread through SynchronizeInvoker. Failures on the
        /// pool thread are only written to the trace.
        /// </summary>
        private void _LoadHtml(Stream bodyStream, Encoding encoding, IObjectHolder sourceObject, Font font)
        {
            StringBuilder body;
            StreamReader reader = null;

            try
            {
                if (encoding == null)
                    reader = new StreamReader(
                        bodyStream,
                        true);
                else
                    reader = new StreamReader(
                        bodyStream, encoding);
                body = new StringBuilder(reader.ReadToEnd());
            }
            finally
            {
                // Disposing the reader also disposes bodyStream.
                reader.Dispose();
            }

            // parse html body
            MonitoredThreadPoolLocalized.QueueUserWorkItem(
                (a) =>
                {
                    _FreezeBodyChangeDirty = true;
                    try
                    {
                        IObjectPropertyHolder attachments;
                        // The loop body runs at most once. The loop only provides a way to break
                        // out when there is no holder or no attachment property.
                        while (sourceObject != null)
                        {
                            attachments = sourceObject[Message.PR_MESSAGE_ATTACHMENTS];

                            if (!attachments.Exists)
                                break;

                            // Fills the shared map with a content id to temporary file entry for
                            // each of this message's inline attachments.
                            MatchAttachmentIDsToImages(
                                attachments,
                                _HtmlAttachmentContentIDs);

                            break;
                        }
                        string bodyString = string.Empty;
                        try
                        {
                            // Each reference cid:ID is replaced by the file path stored for ID, so
                            // img tags point at the temporary files. References with unknown ids
                            // stay as they are.
                            foreach (KeyValuePair<string, string> attach in _HtmlAttachmentContentIDs)
                            {
                                body = body.Replace(
                                    "cid:" + attach.Key,
                                    attach.Value);
                            }
                            bodyString = body.ToString();
                            // Replaces the first opening <style ...> tag with one that starts with
                            // a body font rule, keeping the original rules that followed it, and
                            // removes the first opening <font ...> tag. With Calibri at 12 the new
                            // tag reads <style TYPE="text/css">body {font: 12pt Calibri}. If
                            // either tag is missing, IndexOf returns -1 and the next call throws.
                            // The load then ends, and the exception is written to the trace.
                            if (font != null)
                            {
                                // {1} is the size and {0} the name, so the size comes first in the
                                // CSS font shorthand.
                                string newBodyStyles = String.Format("<style TYPE=\"text/css\">body {{font: {1}pt {0}}} ", font.Name, font.Size);
                                int startBodyStyles = bodyString.IndexOf("<style");
                                int endBodyStyles = bodyString.IndexOf(">", startBodyStyles);

                                string currentBodyStyles = bodyString.Substring(startBodyStyles,
                                                                                endBodyStyles - startBodyStyles + 1);
                                bodyString = bodyString.Replace(currentBodyStyles, newBodyStyles);
                                startBodyStyles = bodyString.IndexOf("<font");
                                endBodyStyles = bodyString.IndexOf(">", startBodyStyles);
                                currentBodyStyles = bodyString.Substring(startBodyStyles,
                                                                                endBodyStyles - startBodyStyles + 1);
                                bodyString = bodyString.Replace(currentBodyStyles, "");

                            }
                        }
                        finally
                        {
                            reader.Dispose();
                        }

                        // Editor members are used only on the UI thread. _HasHtmlBody is set there
                        // once the content has been handed over.
                        SynchronizeInvoker.Invoke(
                            this,
                            () =>
                            {
                                _HtmlEditor.DocumentEncoding = encoding;
                                _HtmlEditor.DocumentContent = bodyString;
                                _HtmlEditor.StartLoadDocument();
                                _HasHtmlBody = true;
                            });
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                    finally
                    {
                        if (bodyStream != null)
                            bodyStream.Dispose();
                        _FreezeBodyChangeDirty = false;
                    }
                },
                "_LoadHtml");
        }

        /// <summary>
        /// Writes each attachment that has both a content id and binary data to a file in one
        /// temporary folder. It records content id and path in htmlAttachmentContentIDs,
        /// overwriting any earlier entry for the same id. The returned string lists the non-empty
        /// display name of every attachment, each followed by "; ", for example "a.png; b.txt; ".
        /// </summary>
        internal static string MatchAttachmentIDsToImages(
            IObjectPropertyHolder attachmentsProperty,
            Dictionary<string, string> htmlAttachmentContentIDs)
        {
            string s = string.Empty;

            using (IObjectContainer container = attachmentsProperty.OpenChildrenObjectsContainer())
            {
                container.ReSetFetchedAttributes(
                    new TPropertyTag[]
                    {
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_CONTENT_ID, 
                        Attachment.PR_ATTACH_DATA_BIN
                    });

                IObjectHolder[] objs = container.QueryObjects(0, false);

                // The folder is created only when the first inline attachment is found, so a
                // message without any creates no folder.
                string tempFolder = string.Empty;

                for (int i = 0; i < objs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(objs[i].DisplayName))
                        s += objs[i].DisplayName + "; ";

                    IObjectPropertyHolder p = objs[i][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_CONTENT_ID];
                    if (p != null && p.Exists)
                    {
                        // attachment has contentId defined - it's attachment for the inline image
                        IObjectPropertyHolder prop = objs[i][Attachment.PR_ATTACH_DATA_BIN];

                        if (prop != null && prop.Exists)
                        {
                            // ensure temporary folder is created
                            if (string.IsNullOrEmpty(tempFolder))
                                tempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "MSG");
                            
                            // get needed file name 

                            string name = string.Format("image{0}", i);

                            // p is known to exist here, so the file name is always the content id.
                            // The image index name serves only as the fallback for
                            // _CombineInsideFolder.
                            if (p != null && p.Exists)
                            {
                                name = p.StringValue;
                            }

                            // The extension, such as .png, is appended so the file keeps its type.
                            IObjectPropertyHolder ext = objs[i][Attachment.PR_ATTACH_EXTENSION];
                            if (ext != null && ext.Exists)
                            {
                                name += ext.StringValue;
                            }

                            // Keeps the file inside tempFolder even when the content id contains
                            // path parts.
                            string fileName = _CombineInsideFolder(tempFolder, name, string.Format("image{0}", i));
                            
                            using (Stream stream = File.Create(fileName))
                            {

                                ObjectProperty op = prop.Property;
                                // A value with discriminator 10 and exactly this error code is
                                // fetched again and read through a stream, with 131072 passed as
                                // the copy size. Any other value is written from BinaryValue in
                                // one call.
                                if (op.Value.Discriminator == 10 && op.Value.GetlErr() == -2147220731)
                                {
                                    objs[i].ReSetFetchedAttributes(new TPropertyTag[] { Attachment.PR_ATTACH_DATA_BIN });

                                    using (Stream bodyStream = objs[i][Attachment.PR_ATTACH_DATA_BIN].OpenStream(
                                                BinaryStreamAccessMode.Read,
                                                true))
                                    {
                                        StreamCopy.Perform(bodyStream, stream, 131072);
                                    }
                                }
                                else
                                {
                                    stream.Write(prop.BinaryValue, 0, prop.BinaryValue.Length);
                                }
                            }

                            // Keyed by the raw content id, which matches the cid:ID form that
                            // _LoadHtml replaces.
                            htmlAttachmentContentIDs[p.StringValue] = fileName;
                        }
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// Returns folder combined with name when the full result stays inside folder; otherwise it
        /// returns folder combined with fallbackName. The base path gets exactly one trailing
        /// separator, so a sibling folder that only shares the prefix fails the check. For example,
        /// with folder C:\T, the name ..\T2\x.png resolves to C:\T2\x.png, which does not start
        /// with C:\T\, so the fallback is used. A rooted name, which Path.Combine returns
        /// unchanged, fails the same way.
        /// </summary>
        private static string _CombineInsideFolder(string folder, string name, string fallbackName)
        {
            string combined = Path.Combine(folder, name);
            string baseFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (Path.GetFullPath(combined).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                return combined;
            return Path.Combine(folder, fallbackName);
        }

        /// <summary>
        /// Converts plain text to HTML with TextToHtml, reading with the given encoding or
        /// Encoding.Default and writing UTF-8. It then loads the result through _LoadHtml with
        /// DefaultEditorFont, so the font style is applied. The input stream is disposed in every
        /// case. The memory stream can be disposed on return, because _LoadHtml reads it before
        /// returning.
        /// </summary>
        private void _LoadPlainText(Stream bodyStream, Encoding encoding)
        {
            _FreezeBodyChangeDirty = true;

            try
            {
                TextToHtml converter = new TextToHtml();
                converter.InputEncoding = encoding ?? Encoding.Default;
                converter.OutputEncoding = Encoding.UTF8;
                using (MemoryStream stream = new MemoryStream())
                {
                    converter.Convert(
                        bodyStream,
                        stream);
                    stream.Position = 0;
                    _LoadHtml(stream, Encoding.UTF8, null, DefaultEditorFont);
                }
            }
            finally
            {
                if (bodyStream != null)
                    bodyStream.Dispose();
                _FreezeBodyChangeDirty = false;
            }
        }

        /// <summary>
        /// Every format except None shares the one HTML editor; for None nothing is created.
        /// </summary>
        private void _CreateEditor(BodyType bodyType)
        {
            switch (bodyType)
            {
                case BodyType.PlainText:
                case BodyType.Html:
                case BodyType.Rtf:
                    CreateHtmlEditor();
                    break;
                case BodyType.None:
                    break;
            }
        }

        /// <summary>
        /// Stores the format, keeping None as Html. For any other value it selects the matching
        /// combo item and applies the toolbar mode, all under _InBodyTypeChanging so the combo
        /// handler does not treat the change as the user's. Assigning None therefore changes the
        /// stored value but leaves the combo and the toolbar as they are.
        /// </summary>
        public BodyType BodyType
        {
            get { return _BodyType; }
            set
            {
                _InBodyTypeChanging = true;

                try
                {
                    _BodyType = value;
                    if (_BodyType == BodyType.None)
                        _BodyType = BodyType.Html;

                    if (value != BodyType.None)
                    {
                        _ToolStripMailFormatComboBox.SelectedItem = (BodyTypeWrapperForComboBox)value;
                        _SetToolBarMode(value);
                    }
                }
                finally
                {
                    _InBodyTypeChanging = false;
                }
            }
        }

        /// <summary>
        /// PlainText hides every toolbar item except the format combo; every other format shows all
        /// of them.
        /// </summary>
        private void _SetToolBarMode(BodyType value)
        {
            for (int i = 0; i < _ToolStripTextFormat.Items.Count; i++)
                if (_ToolStripTextFormat.Items[i].Equals(_ToolStripMailFormatComboBox))
                    _ToolStripTextFormat.Items[i].Visible = true;
                else
                    _ToolStripTextFormat.Items[i].Visible = value != BodyType.PlainText;
        }

        /// <summary>
        /// Returns the full document source from the editor, including the head and styles, or an
        /// empty string when there is no editor.
        /// </summary>
        public string GetHtmlDocumentSource()
        {
            string text = string.Empty;
            if (_HtmlEditor != null)
                text = _HtmlEditor.GetDocumentSource();
            return text;
        }

        public string GetPlainTextDocumentSource()
        {
            return GetBodyText();
        }

        /// <summary>
        /// Rebuilds the body as plain HTML from its own rendered text, which drops all formatting.
        /// Leaving PlainText returns at once. Otherwise the text is encoded with Encoding.Default,
        /// converted to HTML in the body charset and loaded with the default font. Leaving Html
        /// also removes the message's hidden inline image attachments, since the images are gone
        /// from the body.
        /// </summary>
        private void RecreateTextControl(
            BodyType oldBodyType,
            BodyType newBodyType)
        {
            using (new SystemWaitCursor())
            {
                string s = String.Empty;
                switch (oldBodyType)
                {
                    case BodyType.PlainText:
                        return;
                    case BodyType.Html:
                        s = _HtmlEditor.GetDocumentSource();
                         break;
                    case BodyType.None:
                         break;
                }

                string copyText = GetBodyText();
                
                if(copyText==null)
                  copyText=String.Empty;

                // The converter is given the same Encoding.Default as its input encoding, so the
                // bytes are decoded the way they were encoded.
                byte[] data = Encoding.Default.GetBytes(copyText);
                TextToHtml converter = new TextToHtml();
                converter.InputEncoding = Encoding.Default;
                converter.OutputEncoding = Encoding.GetEncoding(BodyCharset);
                using (MemoryStream inputStream = new MemoryStream(data, false))
                {
                    using (MemoryStream outputStream = new MemoryStream())
                    {
                        converter.Convert(inputStream, outputStream);
                        outputStream.Position = 0;
                        _LoadHtml(outputStream, Encoding.GetEncoding(BodyCharset), null, DefaultEditorFont);
                    }
                }

                // Needs _ObjectHolder, because the attachments are removed from the message object
                // and not only from the editor.
                if (oldBodyType == BodyType.Html)
                    RemoveInlineImages(_ObjectHolder);
            }
        }

        /// <summary>
        /// Disposes the editor and clears the field for PlainText and Html, then empties the
        /// content panel.
        /// </summary>
        private void _DestroyEditor()
        {
            switch (BodyType)
            {
                case BodyType.PlainText:
                case BodyType.Html:
                    Disposable.TryDisposeAndClear(ref _HtmlEditor);
                    break;
                case BodyType.None:
                    break;
            }
            _ToolStripContainer1.ContentPanel.Controls.Clear();
        }

        /// <summary>
        /// Removes every attachment of holder that is hidden and has a content id, which is how
        /// ProcessImages marks inline images. The restriction selects them, and the Where clause
        /// checks that both properties exist on each result before removal.
        /// </summary>
        private static void RemoveInlineImages(IObjectHolder holder)
        {
            using (var container = holder[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                container.Restriction = InlaineImagesRestriction;
                var attachments = container.QueryObjects(
                    0,
                    false).Where(
                        a => a[Attachment.PR_ATTACH_HIDDEN].Exists && a[Attachment.PR_ATTACH_CONTENT_ID].Exists);

                // Count() and ToArray() each run the deferred query over the fetched array.
                // Nothing is removed when no attachment matches.
                if (attachments != null && attachments.Count() > 0)
                    holder.RemoveObjects(holder.Category[Message.PR_MESSAGE_ATTACHMENTS], attachments.ToArray());
            }
        }
        /// <summary>
        /// Built when the cached value has no restriction, then kept: hidden equals true AND
        /// content id exists, which matches the attachments ProcessImages creates.
        /// </summary>
        private static TableRestriction InlaineImagesRestriction
        {
            get
            {
                if (_InlaineImagesRestriction.Restriction == null)
                {
                    TableRestrictionHelper content = new TableRestrictionHelper(
                                        DS.resExist.ConstVal,
                                            new IRestrictionHelper[]
                                            {
                                                new ExistRestrictionHelper(Attachment.PR_ATTACH_CONTENT_ID)
                                            });

                    TableRestrictionHelper hidden = new TableRestrictionHelper(
                                    DS.resProperty.ConstVal,
                                    new IRestrictionHelper[] { 
                                        new PropertyRestrictionHelper(
                                            Attachment.PR_ATTACH_HIDDEN,
                                            true, 
                                            DS.relopEQ.ConstVal)
                                    });

                    TableRestrictionHelper combined = new TableRestrictionHelper(
                        DS.resAND.ConstVal,
                        new IRestrictionHelper[] { hidden, content });

                    _InlaineImagesRestriction = combined.GetTableRestriction();
                }
                return _InlaineImagesRestriction;
            }
        }

        /// <summary>
        /// Writes the body into destinationObject in the current format and skips an existing
        /// object that has not changed. PlainText and Rtf store the rendered text as UTF-8 in the
        /// plain body and delete the RTF and HTML properties. Html stores the editor document
        /// through BodyConverter, turning images into hidden attachments, and deletes the RTF and
        /// plain body properties. The MIME tag and the internet code page are then set from the
        /// encoding used.
        /// </summary>
        internal void SaveBody(IObjectHolder destinationObject)
        {
            if (!Dirty && !destinationObject.IsNew)
                return;

            IObjectPropertyHolder rtfInSync = destinationObject[Message.PR_RTF_IN_SYNC];
            IObjectPropertyHolder body = destinationObject[Message.PR_BODY];
            IObjectPropertyHolder rtfCompressed = destinationObject[Message.PR_RTF_COMPRESSED];
            IObjectPropertyHolder bodyHTML = destinationObject[Message.PR_HTML];

            // The converter is created for every format but used only for Html.
            BodyConverter converter = new BodyConverter(_HtmlEditor, destinationObject);

            Encoding encoding = Encoding.UTF8;
            ContentType mailBodyType = new ContentType(MediaTypeNames.Text.Plain);
            switch (BodyType)
            {
                case BodyType.PlainText:
                    using (Stream bodyStream = body.OpenStream(
                        BinaryStreamAccessMode.ReadAndWrite,
                        false))
                    {
                        // Truncates the old content before writing, so a shorter body leaves no
                        // old bytes behind.
                        bodyStream.SetLength(0);
                        using (StreamWriter textWriter = new StreamWriter(bodyStream, encoding))
                        {
                            textWriter.Write(GetBodyText());
                        }
                    }
                    if (rtfInSync != null)
                        rtfInSync.DeleteValue();
                    if (rtfCompressed != null)
                        rtfCompressed.DeleteValue();
                    if (bodyHTML != null)
                        bodyHTML.DeleteValue();
                    break;
                case BodyType.Html:
                    mailBodyType = new ContentType(MediaTypeNames.Text.Html);
                    // Html keeps the editor document's encoding and falls back to UTF-8.
                    encoding = _HtmlEditor.DocumentEncoding;
                    if (encoding == null)
                        encoding = Encoding.UTF8;

                    // A null converter saves the document as HTML unchanged. Image processing is
                    // skipped for the PrintPreview location.
                    bool recreateBody =
                        converter.SaveBody(
                            bodyHTML,
                            null,
                            this.BodyLocation,
                            true);
                    if (rtfInSync != null)
                        rtfInSync.DeleteValue();
                    if (rtfCompressed != null)
                        rtfCompressed.DeleteValue();
                    if (body != null)
                        body.DeleteValue();
                    // reload body after save because attachment ids are generated within save body and body in editor is old
                    if (recreateBody)
                        ReloadBody();
                    break;
                // Rtf bodies are written as rendered plain text, like PlainText, and all RTF data
                // is deleted.
                case BodyType.Rtf:
                    using (Stream bodyStream = body.OpenStream(
                        BinaryStreamAccessMode.ReadAndWrite,
                        false))
                    {
                        bodyStream.SetLength(0);
                        using (StreamWriter textWriter = new StreamWriter(bodyStream, encoding))
                        {
                            textWriter.Write(GetBodyText());
                        }
                    }
                    if (rtfInSync != null)
                        rtfInSync.DeleteValue();
                    if (rtfCompressed != null)
                        rtfCompressed.DeleteValue();
                    if (bodyHTML != null)
                        bodyHTML.DeleteValue();
                    break;
            }
            // For example, UTF-8 gives text/html; charset=utf-8 and code page 65001.
            mailBodyType.CharSet = encoding.WebName;
            destinationObject[Attachment.PR_ATTACH_MIME_TAG].StringValue = mailBodyType.ToString();
            destinationObject[Message.PR_INTERNET_CPID].IntValue = encoding.CodePage;
        }

        /// <summary>
        /// Clears Dirty without raising DirtyChanged.
        /// </summary>
        internal void SaveCompleted()
        {
            Dirty = false;
        }

        /// <summary>
        /// Saves the current document into memory and loads it again with _ObjectHolder. The cid:
        /// references written by ProcessImages are then mapped back to temporary files, so the
        /// images show again.
        /// </summary>
        internal void ReloadBody()
        {
            if (_HtmlEditor == null)
                return;
            using (MemoryStream stream = new MemoryStream())
            {
                _HtmlEditor.SaveDocument(stream);
                stream.Position = 0;
                _LoadHtml(stream, _HtmlEditor.DocumentEncoding, _ObjectHolder);
            }
        }

        /// <summary>
        /// Releases the body: drops the holder, disposes the editor, and clears Dirty and
        /// IsBodyLoaded. The finally block deletes all temporary attachment and clipboard image
        /// files, even if destroying the editor throws.
        /// </summary>
        public void Shutdown()
        {
            _FreezeBodyChangeDirty = true;
            try
            {
                _ObjectHolder = null;
                IsBodyLoaded = false;
                _DestroyEditor();
                Dirty = false;
            }
            finally
            {
                _FreezeBodyChangeDirty = false;

                _ClearHtmlAttachments();

                _ClearClipboardImages();
            }
        }

        internal void CreateReplayCaption(ReplyInfo replyInfo)
        {

            string subject = string.Empty;
            IObjectPropertyHolder subjectHolder = replyInfo.SourceMessage[Message.PR_SUBJECT];
            if (subjectHolder != null && subjectHolder.Exists)
                subject = subjectHolder.StringValue;

            string displayTO = string.Empty;
            subjectHolder = replyInfo.SourceMessage[Message.PR_DISPLAY_TO];
            if (subjectHolder != null && subjectHolder.Exists)
                displayTO = subjectHolder.StringValue;

            string displayCC = string.Empty;
            subjectHolder = replyInfo.SourceMessage[Message.PR_DISPLAY_CC];
            if (subjectHolder != null && subjectHolder.Exists)
                displayCC = subjectHolder.StringValue;

            bool rtfInSync = false;
            subjectHolder = replyInfo.SourceMessage[Message.PR_RTF_IN_SYNC];
            if (subjectHolder != null && subjectHolder.Exists)
                rtfInSync = subjectHolder.BoolValue;

            string from = replyInfo.RecipientFrom != null ? replyInfo.RecipientFrom.Name : string.Empty;
            string email = replyInfo.RecipientFrom != null ? replyInfo.RecipientFrom.Address : string.Empty;
        }

        /// <summary>
        /// Clears the editor and loads a string as a PlainText body.
        /// </summary>
        internal void LoadTextBody(string body)
        {
            _ClearBodyControl();
            BodyType = BodyType.PlainText;
            _CreateEditor(BodyType);
            using (MemoryStream stream = new MemoryStream())
            {
                StreamWriter sw = new StreamWriter(stream);
                sw.Write(body);
                // Flush writes the buffered text before the stream is rewound. The writer is not
                // disposed, because that would close the stream. StreamWriter writes UTF-8, which
                // matches the encoding passed on.
                sw.Flush();
                stream.Position = 0;

                _LoadPlainText(stream, Encoding.UTF8);
            }
        }

        /// <summary>
        /// Works like LoadTextBody for an HTML string. No holder is passed, so cid: references stay
        /// unresolved.
        /// </summary>
        internal void LoadHtmlBody(string body)
        {
            _ClearBodyControl();
            BodyType = BodyType.Html;
            _CreateEditor(BodyType);
            using (MemoryStream stream = new MemoryStream())
            {
                StreamWriter sw = new StreamWriter(stream);
                sw.Write(body);
                sw.Flush();
                stream.Position = 0;

                _LoadHtml(stream, Encoding.UTF8, null);
            }
        }

        private void _ClearBodyControl()
        {
            _ClearHtml();
        }



        #region IDisposable Members

        /// <summary>
        /// When disposing, unsubscribes the toolbar, editor and timer handlers and disposes the
        /// toolbar items, the tooltip helper, the timer and the designer components. The base class
        /// then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ToolTipHelper != null)
                    _ToolTipHelper.Dispose();
                _ToolStripAddImageButton.Click -=
                new EventHandler(toolStripAddImageButton_Click);
                _ToolStripListButton.Click -=
                    new EventHandler(toolStripListButton_Click);
                _ToolStripTextAlignRightButton.Click -=
                    new EventHandler(toolStripTextAlignRightButton_Click);
                _ToolStripTextAlignCenterButton.Click -=
                    new EventHandler(toolStripTextAlignCenterButton_Click);
                _ToolStripTextAlignLeftButton.Click -=
                    new EventHandler(toolStripTextAlignLeftButton_Click);
                _ToolStripUnderlineButton.Click -=
                    new EventHandler(toolStripUnderlineButton_Click);
                _ToolStripItalicButton.Click -=
                    new EventHandler(toolStripItalicButton_Click);
                _ToolStripBoldButton.Click -=
                    new EventHandler(toolStripBoldButton_Click);
                _SelectColorToolStripMenuItem.Click -=
                    new EventHandler(selectColorToolStripMenuItem_Click);
                _ToolStripFontColorSplitButton.ButtonClick -=
                    new EventHandler(toolStripFontColorSplitButton_ButtonClick);
                _SelectColorToolStripMenuItem1.Click -=
                    new EventHandler(selectColorToolStripMenuItem1_Click);
                _ToolStripBackColorSplitButton.ButtonClick -=
                    new EventHandler(toolStripBackColorSplitButton_ButtonClick);
                _ToolStripFontSizeComboBox.SelectedIndexChanged -=
                    new EventHandler(toolStripFontSizeComboBox_SelectedIndexChanged);
                _ToolStripFontsComboBox.SelectedIndexChanged -=
                    new EventHandler(toolStripFontsComboBox_SelectedIndexChanged);
                _ToolStripRedoButton.Click -=
                    new EventHandler(toolStripRedoButton_Click);
                _ToolStripUndoButton.Click -=
                    new EventHandler(toolStripUndoButton_Click);
                _ToolStripPasteButton.Click -=
                    new EventHandler(toolStripPasteButton_Click);
                _ToolStripCopyButton.Click -=
                    new EventHandler(toolStripCopyButton_Click);
                _ToolStripCutButton.Click -=
                    new EventHandler(toolStripCutButton_Click);
                _ToolStripAddImageButton.Dispose();
                _ToolStripListButton.Dispose();
                _ToolStripTextAlignRightButton.Dispose();
                _ToolStripTextAlignCenterButton.Dispose();
                _ToolStripTextAlignLeftButton.Dispose();
                _ToolStripUnderlineButton.Dispose();
                _ToolStripItalicButton.Dispose();
                _ToolStripBoldButton.Dispose();
                _SelectColorToolStripMenuItem.Dispose();
                _ToolStripFontColorSplitButton.Dispose();
                _SelectColorToolStripMenuItem1.Dispose();
                _ToolStripBackColorSplitButton.Dispose();
                _ToolStripFontSizeComboBox.Dispose();
                _ToolStripFontsComboBox.Dispose();
                _ToolStripRedoButton.Dispose();
                _ToolStripUndoButton.Dispose();
                _ToolStripPasteButton.Dispose();
                _ToolStripCopyButton.Dispose();
                _ToolStripCutButton.Dispose();

                if (_HtmlEditor != null)
                {
                    _HtmlEditor.BeforeNavigate -=
                        new HtmlEditor.BeforeNavigateEventHandler(_HtmlEditor_BeforeNavigate);
                    _HtmlEditor.SelectionChanged -=
                        new HtmlEditor.HtmlEventHandler(_HtmlEditor_SelectionChanged);
                    _HtmlEditor.ContentChanged -=
                        new EventHandler(_HtmlEditor_ContentChanged);
                    _HtmlEditor.OnDocumentLoaded -=
                        new EventHandler(_HtmlEditor_OnDocumentLoaded);
                }
                _ToolStripFontsComboBox.DropDown -=
                     new EventHandler(toolStripFontsComboBox_DropDown);
                _ToolStripMailFormatComboBox.SelectedIndexChanged -=
                   new EventHandler(toolStripMailFormatComboBox_SelectedIndexChanged);
                if (_HtmlEditor != null)
                {
                    _HtmlEditor.BeforeNavigate -=
                        new HtmlEditor.BeforeNavigateEventHandler(_HtmlEditor_BeforeNavigate);
                    _HtmlEditor.SelectionChanged -=
                        new HtmlEditor.HtmlEventHandler(_HtmlEditor_SelectionChanged);
                    _HtmlEditor.ContentChanged -=
                        new EventHandler(_HtmlEditor_ContentChanged);
                    _HtmlEditor.OnDocumentLoaded -=
                        new EventHandler(_HtmlEditor_OnDocumentLoaded);

                    _HtmlEditor.BeforePaste -= new HtmlEditor.BeforePasteHandler(_HtmlEditor_BeforePaste);
                    _HtmlEditor.MouseMove -= new HtmlEditor.HtmlEventHandler(_HtmlEditor_MouseMove);
                    _HtmlEditor.MouseDown -= new HtmlEditor.HtmlEventHandler(_HtmlEditor_MouseDown);
                    _HtmlEditor.KeyDown -= new HtmlEditor.HtmlEventHandler(_HtmlEditor_KeyDown);
                    _HtmlEditor.KeyUp -= new HtmlEditor.HtmlEventHandler(_HtmlEditor_KeyDown);
                }

                _ToolStripTextFormat.Dispose();

                // dispose timer widget
                if (_Timer != null)
                {
                    // Disabled before the handler is removed, so no tick arrives in between.
                    _Timer.Enabled = false;
                    _Timer.Tick -= new EventHandler(_Timer_Tick);
                    _Timer.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Maps the editor's readyState string, compared without regard to case, to the enum.
        /// complete, loading, loaded and interactive map to the values of the same name, and
        /// anything else maps to Uninitialized. An editor must exist.
        /// </summary>
        public ReadyState ReadyState
        {
            get
            {
                ReadyState outVal = Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Uninitialized;
                string s = _HtmlEditor.ReadyState;
                if (String.Compare(_HtmlEditor.ReadyState, "complete", true) == 0)
                    outVal = Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Complete;
                else
                    if (String.Compare(_HtmlEditor.ReadyState, "loading", true) == 0)
                        outVal = Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Loading;
                    else
                        if (String.Compare(_HtmlEditor.ReadyState, "loaded", true) == 0)
                            outVal = Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Loaded;
                        else
                            if (String.Compare(_HtmlEditor.ReadyState, "interactive", true) == 0)
                                outVal = Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Interactive;
                return outVal;
            }
        }

        /// <summary>
        /// Raised right after a print command has been issued.
        /// </summary>
        public event EventHandler BeginPrint;

        protected virtual void OnBeginPrint()
        {
            if (BeginPrint != null)
            {
                BeginPrint(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwards every ready state change of the editor.
        /// </summary>
        public event EventHandler ReadyStateChanged;

        protected virtual void OnReadyStateChanged()
        {
            if (ReadyStateChanged != null)
            {
                ReadyStateChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Pending print request, carried out when the ready state reaches _NeededState.
        /// </summary>
        private bool _Printing = false;
        private string _NeededState = "complete";

        /// <summary>
        /// Prints at once, showing the print dialog, when the document is complete. Otherwise it
        /// only records the request, and the ready-state handler prints without a dialog when
        /// loading finishes.
        /// </summary>
        internal void Print()
        {
            if (String.Compare(_HtmlEditor.ReadyState, "complete", true) == 0)
            {
                _HtmlEditor.HtmlDocument2.ExecCommand("print", true, null);
                OnBeginPrint();
            }
            else
                _Printing = true; // delayed until document loads
        }

        /// <summary>
        /// Raises ReadyStateChanged first. It then runs a pending print once the state equals
        /// _NeededState, ignoring case, and clears the flag before printing so the request runs
        /// only once.
        /// </summary>
        private void _HtmlEditor_ReadyStateChanged(object sender, HtmlEditor.ReadyStateChangedEventArgs e)
        {
            OnReadyStateChanged();

            // delayed print request when doc loads
            if (_Printing == true &&
                String.Compare(e.ReadyState, _NeededState, true) == 0)
            {
                // do not show print dialog - automatically printing
                _Printing = false;
                _HtmlEditor.HtmlDocument2.ExecCommand("print", false, null);
                OnBeginPrint();
            }
        }

        /// <summary>
        /// Checks the rendered text with Hunspell, using the dictionary loaded on first use, and
        /// reports when nothing is found. Otherwise it shows the spell-check form and, on OK,
        /// replaces in the body HTML each word the user chose to replace. Any exception is shown in
        /// the error form.
        /// </summary>
        private void _ToolStripButtonSpellcheck_Click(object sender, EventArgs e)
        {
            try
            {
                using (new SystemWaitCursor())
                {
                    if (_SpellDictionary == null)
                        _SpellDictionary = new SpellDictionaryLoader().Load();
                    string bodyText = GetBodyText();
                    SpellChecker speller = new SpellChecker(1000);
                    // A new Hunspell instance is created for each click and passed to the form as
                    // its engine.
                    using (NHunspell.Hunspell checker = new NHunspell.Hunspell(_SpellDictionary.AffFile, _SpellDictionary.DicFile))
                    {
                        IncorrectWord[] list = speller.Check(
                            bodyText,
                            checker);

                        if (list == null || list.Length == 0)
                        {
                            MessageBox.Show(
                                this,
                                Resource.SpellCheckNoProblemsFound,
                                Resource.SpellCheckCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            return;
                        }
                        using (SpellCheck.UI.SpellCheckForm form = new SpellCheck.UI.SpellCheckForm()
                            {
                                Words = list,
                                SpellCheckEngine = checker
                            })
                        {
                            if (form.ShowDialog(this) != DialogResult.OK)
                                return;
                        }

                        // Words whose decision is not Replace are left unchanged. Each replacement
                        // rewrites the whole body HTML through SetBodyHtml.
                        foreach (IncorrectWord iw in list)
                            if (iw.CheckingDecision == Decision.Replace)
                            {
                                string origWord = iw.Word;
                                string repWord = iw.Replacement;

                                _ReplaceText(origWord, repWord);
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, ex.Message);
            }
        }



        /// <summary>
        /// Replaces whole-word occurrences of origWord only in text between tags. The outer pattern
        /// matches each run of characters other than &lt; that starts at the beginning of the HTML
        /// or right after &gt;, so tag names and attributes are untouched. For example, replacing
        /// cat with dog turns &lt;b&gt;cat catalog&lt;/b&gt; into &lt;b&gt;dog catalog&lt;/b&gt;.
        /// The replacement comes from a delegate, so characters such as $ in it are inserted
        /// literally.
        /// </summary>
        private void _ReplaceText(string origWord, string replacement)
        {
            string html = GetBodyHtml();
            string wordPattern = @"\b" + System.Text.RegularExpressions.Regex.Escape(origWord) + @"\b";
            html = System.Text.RegularExpressions.Regex.Replace(
                html,
                @"(?<=^|>)[^<]+",
                m => System.Text.RegularExpressions.Regex.Replace(m.Value, wordPattern, w => replacement));
            SetBodyHtml(html);
        }


        /// <summary>
        /// Read by SaveBody; the PrintPreview location skips turning images into attachments.
        /// </summary>
        [DefaultValue("Message")]
        public BodyLocation BodyLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Writes the editor document into a message property. It first turns each image it can
        /// load into a hidden attachment referenced through cid:, so the stored HTML does not point
        /// at local files.
        /// </summary>
        private class BodyConverter
        {
            private IObjectHolder _DestinationObject;
            private HtmlEditor.HtmlEditor _HtmlEditor;

            internal BodyConverter(HtmlEditor.HtmlEditor htmlEditor, IObjectHolder destinationObject)
            {
                _HtmlEditor = htmlEditor;
                _DestinationObject = destinationObject;
            }

            /// <summary>
            /// Returns whether any image attachment was saved, which tells the control's SaveBody
            /// to reload the body. Images are processed before the document is written, because
            /// ProcessImages rewrites the src attributes that end up in the stored HTML. With a
            /// textConverter the document passes through a temporary stream and the converter;
            /// without one it is written as is. A null property writes nothing and returns false.
            /// </summary>
            internal bool SaveBody(
                IObjectPropertyHolder property,
                TextConverter textConverter,
                BodyLocation bodyLocation,
                bool processImages)
            {
                bool imagesSaved = false;
                if (property == null)
                    return imagesSaved;

                if (processImages && bodyLocation != Dravodor.JalmeZo.Messaging.Plugin.BodyLocation.PrintPreview)
                    imagesSaved = ProcessImages();

                using (Stream stream = property.OpenStream(
                    BinaryStreamAccessMode.ReadAndWrite,
                    false))
                {
                    // Truncates first, so a shorter document leaves no old bytes behind.
                    stream.SetLength(0);
                    if (textConverter != null)
                    {
                        using (Stream htmlStream = TemporaryStorageService.CreateStream())
                        {
                            _HtmlEditor.SaveDocument(htmlStream);
                            htmlStream.Position = 0;
                            textConverter.Convert(htmlStream, stream);
                        }
                    }
                    else
                    {
                        _HtmlEditor.SaveDocument(stream);
                    }
                }

                return imagesSaved;
            }

            /// <summary>
            /// Rebuilds the inline image attachments from the document. It removes the existing
            /// ones, then for each img loads the file behind its src, saves it as a hidden
            /// attachment with a new content id and points src at cid: plus that id. Images whose
            /// source cannot be found or loaded are skipped and keep their src.
            /// </summary>
            private bool ProcessImages()
            {
                bool imagesSaved = false;
                mshtml.IHTMLDocument2 doc = _HtmlEditor.HtmlDocument2.GetBody().document as mshtml.IHTMLDocument2;
                if (doc == null)
                    return imagesSaved;

                // Every image is attached again below, including images from earlier cid
                // attachments whose src now names a temporary file, so the old attachments are
                // removed first to avoid duplicates.
                RemoveInlineImages(_DestinationObject);

                int imageIndex = 0;
                foreach (mshtml.IHTMLElement imageElement in doc.images)
                {
                    // Without an attachments category the method returns false at once, even if
                    // earlier images in this loop were saved.
                    IAttributeDescriptionHolder attachments = _DestinationObject.Category[Message.PR_MESSAGE_ATTACHMENTS];
                    if (attachments == null)
                        return false;

                    string path = imageElement.getAttribute("src", 0) as string;
                    if (string.IsNullOrEmpty(path))
                        continue;

                    path = path.Replace("file:///", "");
                    path = path.Replace("mk:@MSITStore:", "");
                    path = path.Replace("%20", " ");

                    // name of the image inside a compiled help file
                    string innerName = string.Empty;
                    // A path that is not a file on disk is treated as a reference into a compiled
                    // help file, of the form chm path::/doc.files/name. Any other path is skipped.
                    if (!File.Exists(path))
                    {
                        int index = path.IndexOf("::/doc.files/");
                        if (index == -1)
                            continue;

                        string chmFile = path.Substring(0, index);
                        innerName = path.Substring(index);
                        int slashIndex = innerName.LastIndexOf("/");
                        if (slashIndex != -1)
                            innerName = innerName.Substring(slashIndex + 1);

                        try
                        {
                            // Extracts the inner file to a temporary path; the step after the save
                            // deletes that copy again.
                            path = Dravodor.FUIS.CHMDecompiler.CHMDecompiler.GetTemporaryFilePath(chmFile, innerName);
                        }
                        catch
                        {
                            try
                            {
                                if (File.Exists(path))
                                    File.Delete(path);
                            }
                            catch
                            {
                            }
                            continue;
                        }
                    }

                    try
                    {
                        // Image.FromFile throws OutOfMemoryException for files it cannot decode,
                        // and the catch below skips such images.
                        using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
                        {
                            string extension = string.IsNullOrEmpty(innerName)
                                ? Path.GetExtension(path)
                                : Path.GetExtension(innerName);

                            // The index grows only for images that loaded, so names run image1,
                            // image2 and so on without gaps.
                            imageIndex++;
                            string name = string.Format("image{0}", imageIndex);
                            // The id combines the name with two hash codes, as in image1@<image
                            // hash>.<name hash>, and is also written into the src attribute.
                            string contentId = string.Format(
                                "{0}@{1}.{2}",
                                name,
                                image.GetHashCode().ToString(),
                                name.GetHashCode().ToString());

                            using (IObjectHolder attachment = _DestinationObject.CreateObject(attachments, attachments.ContainedCategory))
                            {
                                attachment[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = name;
                                imageElement.setAttribute("src", "cid:" + contentId, 1);
                                attachment[Attachment.PR_ATTACH_CONTENT_ID].StringValue = contentId;
                                attachment[Attachment.PR_ATTACH_HIDDEN].BoolValue = true;

                                // The extension without its dot becomes the subtype, so .png gives
                                // image/png; with no extension the tag is just image.
                                string mimeTag = "image";
                                if (!string.IsNullOrEmpty(extension))
                                    mimeTag += "/" + extension.Remove(0, 1);
                                attachment[Attachment.PR_ATTACH_MIME_TAG].StringValue = mimeTag;
                                attachment[Attachment.PR_ATTACH_METHOD].IntValue = 1;
                                attachment[Attachment.PR_ATTACH_LONG_FILENAME].StringValue = name;
                                attachment[Attachment.PR_ATTACH_FILENAME].StringValue = name;
                                attachment[Attachment.PR_ATTACH_EXTENSION].StringValue = extension;

                                using (Stream stream = attachment[Attachment.PR_ATTACH_DATA_BIN].OpenStream(
                                    BinaryStreamAccessMode.ReadAndWrite,
                                    false))
                                {
                                    stream.Position = 0;
                                    // EMF and WMF images are stored as PNG; every other image
                                    // keeps its original format.
                                    ImageFormat format = image.RawFormat;
                                    // metafiles are stored as png
                                    if (object.Equals(ImageFormat.Emf.Guid, image.RawFormat.Guid) ||
                                        object.Equals(ImageFormat.Wmf.Guid, image.RawFormat.Guid))
                                        format = ImageFormat.Png;
                                    image.Save(stream, format);
                                }

                                ((ITransactiveEntity)attachment).SaveChanges();
                                imagesSaved = true;
                            }
                        }

                        // Only copies extracted from compiled help files are deleted; ordinary
                        // image files stay where they are.
                        if (!string.IsNullOrEmpty(innerName) && File.Exists(path))
                            File.Delete(path);
                    }
                    catch (OutOfMemoryException)
                    {
                    }
                }

                return imagesSaved;
            }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container, disposed in Dispose; CreateHtmlEditor passes it to each new
        /// ToolTipHelper.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Toolbar that holds every formatting item; _SetToolBarMode and _SetReadOnly change the
        /// visibility of its items.
        /// </summary>
        private System.Windows.Forms.ToolStrip _ToolStripTextFormat;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _ToolStripCutButton;
        private System.Windows.Forms.ToolStripButton _ToolStripCopyButton;
        private System.Windows.Forms.ToolStripButton _ToolStripPasteButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;
        private System.Windows.Forms.ToolStripButton _ToolStripUndoButton;
        private System.Windows.Forms.ToolStripButton _ToolStripRedoButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox _ToolStripFontsComboBox;
        private System.Windows.Forms.ToolStripComboBox _ToolStripFontSizeComboBox;
        private System.Windows.Forms.ToolStripSplitButton _ToolStripBackColorSplitButton;
        private System.Windows.Forms.ToolStripMenuItem _SelectColorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSplitButton _ToolStripFontColorSplitButton;
        private System.Windows.Forms.ToolStripMenuItem _SelectColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator4;
        private System.Windows.Forms.ToolStripButton _ToolStripBoldButton;
        private System.Windows.Forms.ToolStripButton _ToolStripItalicButton;
        private System.Windows.Forms.ToolStripButton _ToolStripUnderlineButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator5;
        private System.Windows.Forms.ToolStripButton _ToolStripTextAlignLeftButton;
        private System.Windows.Forms.ToolStripButton _ToolStripTextAlignCenterButton;
        private System.Windows.Forms.ToolStripButton _ToolStripTextAlignRightButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator6;
        private System.Windows.Forms.ToolStripButton _ToolStripListButton;
        private System.Windows.Forms.ToolStripButton _ToolStripAddImageButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator7;
        /// <summary>
        /// Format selector; the only toolbar item that stays visible in PlainText mode.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox _ToolStripMailFormatComboBox;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator8;
        /// <summary>
        /// Its ContentPanel hosts the editor, which CreateHtmlEditor adds and _ClearHtml and
        /// _DestroyEditor remove.
        /// </summary>
        private System.Windows.Forms.ToolStripContainer _ToolStripContainer1;
        private System.Windows.Forms.ToolStripButton _ToolStripButtonSpellcheck;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BodyControl));
            this._ToolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this._ToolStripTextFormat = new System.Windows.Forms.ToolStrip();
            this._ToolStripMailFormatComboBox = new System.Windows.Forms.ToolStripComboBox();
            this._ToolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripCutButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripCopyButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripPasteButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripUndoButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripRedoButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripFontsComboBox = new System.Windows.Forms.ToolStripComboBox();
            this._ToolStripFontSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this._ToolStripBackColorSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this._SelectColorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolStripFontColorSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this._SelectColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripBoldButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripItalicButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripUnderlineButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripTextAlignLeftButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripTextAlignCenterButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripTextAlignRightButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripListButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripAddImageButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripButtonSpellcheck = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripContainer1.TopToolStripPanel.SuspendLayout();
            this._ToolStripContainer1.SuspendLayout();
            this._ToolStripTextFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ToolStripContainer1
            // 
            resources.ApplyResources(this._ToolStripContainer1, "_ToolStripContainer1");
            // 
            // _ToolStripContainer1.BottomToolStripPanel
            // 
            resources.ApplyResources(this._ToolStripContainer1.BottomToolStripPanel, "_ToolStripContainer1.BottomToolStripPanel");
            // 
            // _ToolStripContainer1.ContentPanel
            // 
            resources.ApplyResources(this._ToolStripContainer1.ContentPanel, "_ToolStripContainer1.ContentPanel");
            // 
            // _ToolStripContainer1.LeftToolStripPanel
            // 
            resources.ApplyResources(this._ToolStripContainer1.LeftToolStripPanel, "_ToolStripContainer1.LeftToolStripPanel");
            this._ToolStripContainer1.Name = "_ToolStripContainer1";
            // 
            // _ToolStripContainer1.RightToolStripPanel
            // 
            resources.ApplyResources(this._ToolStripContainer1.RightToolStripPanel, "_ToolStripContainer1.RightToolStripPanel");
            // 
            // _ToolStripContainer1.TopToolStripPanel
            // 
            resources.ApplyResources(this._ToolStripContainer1.TopToolStripPanel, "_ToolStripContainer1.TopToolStripPanel");
            this._ToolStripContainer1.TopToolStripPanel.Controls.Add(this._ToolStripTextFormat);
            // 
            // _ToolStripTextFormat
            // 
            resources.ApplyResources(this._ToolStripTextFormat, "_ToolStripTextFormat");
            this._ToolStripTextFormat.AllowItemReorder = true;
            this._ToolStripTextFormat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ToolStripMailFormatComboBox,
            this._ToolStripSeparator7,
            this._ToolStripCutButton,
            this._ToolStripCopyButton,
            this._ToolStripPasteButton,
            this._ToolStripSeparator2,
            this._ToolStripUndoButton,
            this._ToolStripRedoButton,
            this._ToolStripSeparator3,
            this._ToolStripFontsComboBox,
            this._ToolStripFontSizeComboBox,
            this._ToolStripBackColorSplitButton,
            this._ToolStripFontColorSplitButton,
            this._ToolStripSeparator4,
            this._ToolStripBoldButton,
            this._ToolStripItalicButton,
            this._ToolStripUnderlineButton,
            this._ToolStripSeparator5,
            this._ToolStripTextAlignLeftButton,
            this._ToolStripTextAlignCenterButton,
            this._ToolStripTextAlignRightButton,
            this._ToolStripSeparator6,
            this._ToolStripListButton,
            this._ToolStripAddImageButton,
            this._ToolStripButtonSpellcheck,
            this._ToolStripSeparator8});
            this._ToolStripTextFormat.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolStripTextFormat.Name = "_ToolStripTextFormat";
            this._ToolStripTextFormat.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._ToolStripTextFormat.Stretch = true;
            // 
            // _ToolStripMailFormatComboBox
            // 
            resources.ApplyResources(this._ToolStripMailFormatComboBox, "_ToolStripMailFormatComboBox");
            this._ToolStripMailFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ToolStripMailFormatComboBox.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this._ToolStripMailFormatComboBox.MergeIndex = 1;
            this._ToolStripMailFormatComboBox.Name = "_ToolStripMailFormatComboBox";
            // 
            // _ToolStripSeparator7
            // 
            resources.ApplyResources(this._ToolStripSeparator7, "_ToolStripSeparator7");
            this._ToolStripSeparator7.Name = "_ToolStripSeparator7";
            // 
            // _ToolStripCutButton
            // 
            resources.ApplyResources(this._ToolStripCutButton, "_ToolStripCutButton");
            this._ToolStripCutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripCutButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionCut_Image;
            this._ToolStripCutButton.Name = "_ToolStripCutButton";
            // 
            // _ToolStripCopyButton
            // 
            resources.ApplyResources(this._ToolStripCopyButton, "_ToolStripCopyButton");
            this._ToolStripCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripCopyButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionCopy_Image;
            this._ToolStripCopyButton.Name = "_ToolStripCopyButton";
            // 
            // _ToolStripPasteButton
            // 
            resources.ApplyResources(this._ToolStripPasteButton, "_ToolStripPasteButton");
            this._ToolStripPasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripPasteButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionPaste_Image;
            this._ToolStripPasteButton.Name = "_ToolStripPasteButton";
            // 
            // _ToolStripSeparator2
            // 
            resources.ApplyResources(this._ToolStripSeparator2, "_ToolStripSeparator2");
            this._ToolStripSeparator2.Name = "_ToolStripSeparator2";
            // 
            // _ToolStripUndoButton
            // 
            resources.ApplyResources(this._ToolStripUndoButton, "_ToolStripUndoButton");
            this._ToolStripUndoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripUndoButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionUndo_Image;
            this._ToolStripUndoButton.Name = "_ToolStripUndoButton";
            // 
            // _ToolStripRedoButton
            // 
            resources.ApplyResources(this._ToolStripRedoButton, "_ToolStripRedoButton");
            this._ToolStripRedoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripRedoButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionRedo_Image;
            this._ToolStripRedoButton.Name = "_ToolStripRedoButton";
            // 
            // _ToolStripSeparator3
            // 
            resources.ApplyResources(this._ToolStripSeparator3, "_ToolStripSeparator3");
            this._ToolStripSeparator3.Name = "_ToolStripSeparator3";
            // 
            // _ToolStripFontsComboBox
            // 
            resources.ApplyResources(this._ToolStripFontsComboBox, "_ToolStripFontsComboBox");
            this._ToolStripFontsComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this._ToolStripFontsComboBox.AutoToolTip = true;
            this._ToolStripFontsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ToolStripFontsComboBox.Name = "_ToolStripFontsComboBox";
            this._ToolStripFontsComboBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            // 
            // _ToolStripFontSizeComboBox
            // 
            resources.ApplyResources(this._ToolStripFontSizeComboBox, "_ToolStripFontSizeComboBox");
            this._ToolStripFontSizeComboBox.Name = "_ToolStripFontSizeComboBox";
            // 
            // _ToolStripBackColorSplitButton
            // 
            resources.ApplyResources(this._ToolStripBackColorSplitButton, "_ToolStripBackColorSplitButton");
            this._ToolStripBackColorSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripBackColorSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectColorToolStripMenuItem1});
            this._ToolStripBackColorSplitButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionBackColor_Image;
            this._ToolStripBackColorSplitButton.Name = "_ToolStripBackColorSplitButton";
            // 
            // _SelectColorToolStripMenuItem1
            // 
            resources.ApplyResources(this._SelectColorToolStripMenuItem1, "_SelectColorToolStripMenuItem1");
            this._SelectColorToolStripMenuItem1.Name = "_SelectColorToolStripMenuItem1";
            // 
            // _ToolStripFontColorSplitButton
            // 
            resources.ApplyResources(this._ToolStripFontColorSplitButton, "_ToolStripFontColorSplitButton");
            this._ToolStripFontColorSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripFontColorSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectColorToolStripMenuItem});
            this._ToolStripFontColorSplitButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionFontColor_Image;
            this._ToolStripFontColorSplitButton.Name = "_ToolStripFontColorSplitButton";
            // 
            // _SelectColorToolStripMenuItem
            // 
            resources.ApplyResources(this._SelectColorToolStripMenuItem, "_SelectColorToolStripMenuItem");
            this._SelectColorToolStripMenuItem.Name = "_SelectColorToolStripMenuItem";
            // 
            // _ToolStripSeparator4
            // 
            resources.ApplyResources(this._ToolStripSeparator4, "_ToolStripSeparator4");
            this._ToolStripSeparator4.Name = "_ToolStripSeparator4";
            // 
            // _ToolStripBoldButton
            // 
            resources.ApplyResources(this._ToolStripBoldButton, "_ToolStripBoldButton");
            this._ToolStripBoldButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripBoldButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextBold_Image;
            this._ToolStripBoldButton.Name = "_ToolStripBoldButton";
            // 
            // _ToolStripItalicButton
            // 
            resources.ApplyResources(this._ToolStripItalicButton, "_ToolStripItalicButton");
            this._ToolStripItalicButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripItalicButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextItalics_Image;
            this._ToolStripItalicButton.Name = "_ToolStripItalicButton";
            // 
            // _ToolStripUnderlineButton
            // 
            resources.ApplyResources(this._ToolStripUnderlineButton, "_ToolStripUnderlineButton");
            this._ToolStripUnderlineButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripUnderlineButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextUnderlined_Image;
            this._ToolStripUnderlineButton.Name = "_ToolStripUnderlineButton";
            // 
            // _ToolStripSeparator5
            // 
            resources.ApplyResources(this._ToolStripSeparator5, "_ToolStripSeparator5");
            this._ToolStripSeparator5.Name = "_ToolStripSeparator5";
            // 
            // _ToolStripTextAlignLeftButton
            // 
            resources.ApplyResources(this._ToolStripTextAlignLeftButton, "_ToolStripTextAlignLeftButton");
            this._ToolStripTextAlignLeftButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripTextAlignLeftButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextAlignLeft_Image;
            this._ToolStripTextAlignLeftButton.Name = "_ToolStripTextAlignLeftButton";
            // 
            // _ToolStripTextAlignCenterButton
            // 
            resources.ApplyResources(this._ToolStripTextAlignCenterButton, "_ToolStripTextAlignCenterButton");
            this._ToolStripTextAlignCenterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripTextAlignCenterButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextAlignCenter_Image;
            this._ToolStripTextAlignCenterButton.Name = "_ToolStripTextAlignCenterButton";
            // 
            // _ToolStripTextAlignRightButton
            // 
            resources.ApplyResources(this._ToolStripTextAlignRightButton, "_ToolStripTextAlignRightButton");
            this._ToolStripTextAlignRightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripTextAlignRightButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextAlignRight_Image;
            this._ToolStripTextAlignRightButton.Name = "_ToolStripTextAlignRightButton";
            // 
            // _ToolStripSeparator6
            // 
            resources.ApplyResources(this._ToolStripSeparator6, "_ToolStripSeparator6");
            this._ToolStripSeparator6.Name = "_ToolStripSeparator6";
            // 
            // _ToolStripListButton
            // 
            resources.ApplyResources(this._ToolStripListButton, "_ToolStripListButton");
            this._ToolStripListButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripListButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextListBullets_Image;
            this._ToolStripListButton.Name = "_ToolStripListButton";
            // 
            // _ToolStripAddImageButton
            // 
            resources.ApplyResources(this._ToolStripAddImageButton, "_ToolStripAddImageButton");
            this._ToolStripAddImageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripAddImageButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionAddImage_Image;
            this._ToolStripAddImageButton.Name = "_ToolStripAddImageButton";
            // 
            // _ToolStripButtonSpellcheck
            // 
            resources.ApplyResources(this._ToolStripButtonSpellcheck, "_ToolStripButtonSpellcheck");
            this._ToolStripButtonSpellcheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripButtonSpellcheck.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.spell_check_16;
            this._ToolStripButtonSpellcheck.Name = "_ToolStripButtonSpellcheck";
            // 
            // _ToolStripSeparator8
            // 
            resources.ApplyResources(this._ToolStripSeparator8, "_ToolStripSeparator8");
            this._ToolStripSeparator8.Name = "_ToolStripSeparator8";
            // 
            // _ToolStripSeparator1
            // 
            resources.ApplyResources(this._ToolStripSeparator1, "_ToolStripSeparator1");
            this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
            // 
            // BodyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ToolStripContainer1);
            this.Name = "BodyControl";
            this._ToolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this._ToolStripContainer1.ResumeLayout(false);
            this._ToolStripContainer1.PerformLayout();
            this._ToolStripTextFormat.ResumeLayout(false);
            this._ToolStripTextFormat.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion

    }
}
