/*
 * Hosts an editable message body in a tool-strip container: a RichTextBox for plain-text and RTF
 * bodies and an HtmlEditor for HTML bodies, each created on first need and kept afterwards.
 * LoadBody picks the body kind from the message's properties, creates and shows the matching
 * control, then streams the body into it. For HTML, images in attachments are written to a
 * temporary folder and their cid: references rewritten to those paths; Shutdown deletes the files.
 * The toolbar handlers act on the RichTextBox, and its SelectionChanged handler mirrors the
 * caret's formatting back into the buttons. CreateReplayCaption puts a reply header at the top of
 * the text, as RTF or as plain text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public partial class BodyControl : UserControl
    {
        /// <summary>
        /// Filter with three entries. SaveFileDialog.FilterIndex is 1-based, so index 2 selects the
        /// *.rtf entry and index 3 the *.txt entry; the save handlers depend on this order.
        /// </summary>
        private const string _FileOpenFilter = "All Files(*.*)|*.*|Word documents(*.rtf)|*.rtf|Text Documents(*.txt)|*.txt";

        /// <summary>
        /// Both font combos start empty. They are filled on the first drop-down of the size combo,
        /// so this handler is attached right after InitializeComponent has created that combo.
        /// </summary>
        public BodyControl()
        {
            InitializeComponent();
            toolStripFontSizeComboBox.DropDown += new EventHandler(toolStripFontSizeComboBox_DropDown);
        }
        /// <summary>
        /// Created lazily by CreateRichTextBox for plain-text and RTF bodies. The toolbar handlers
        /// use it directly.
        /// </summary>
        RichTextBox _RichTextBox;
        /// <summary>
        /// Created lazily by CreateHtmlEditor, and only when LoadBody finds an HTML body.
        /// </summary>
        HtmlEditor.HtmlEditor _HtmlEditor;
        /// <summary>
        /// Set only by LoadBody. It decides which control is created and shown and which loader
        /// reads the body.
        /// </summary>
        BodyTypeEnum _BodyType;
        /// <summary>
        /// Path of the file last opened with the Open button. The Save button writes back to it,
        /// changing its extension to match the format combo when they differ.
        /// </summary>
        string _FileName;

        public BodyTypeEnum BodyType
        {
            get
            {
                return _BodyType;
            }
        }

        /// <summary>
        /// The body kind LoadBody detects. None means no HTML, RTF or plain-text body property
        /// exists, and then no text control is created.
        /// </summary>
        public enum BodyTypeEnum
        {
            None,
            PlainText,
            Html,
            Rtf,
        }

        /// <summary>
        /// Creates the HTML editor once and docks it into the content panel. Later calls return at
        /// once, so repeated LoadBody calls reuse the same instance.
        /// </summary>
        private void CreateHtmlEditor()
        {
            if (_HtmlEditor != null)
            {
                return;
            }

            _HtmlEditor = new HtmlEditor.HtmlEditor();
            _HtmlEditor.Dock = DockStyle.Fill;
            // Active content such as scripts is switched off for the displayed message.
            _HtmlEditor.IsActiveContentEnabled = false;
            _HtmlEditor.HtmlEvent +=
                new HtmlEditor.HtmlEventHandler(_HtmlEditor_HtmlEvent);
            _HtmlEditor.MouseDown +=
                new MouseEventHandler(_HtmlEditor_MouseDown);
            // Every navigation the editor attempts is cancelled by _HtmlEditor_BeforeNavigate, so
            // the document loaded by _LoadHtml stays in place.
            _HtmlEditor.BeforeNavigate +=
                new HtmlEditor.BeforeNavigateEventHandler(_HtmlEditor_BeforeNavigate);


            this.toolStripContainer1.ContentPanel.Controls.Add(_HtmlEditor);
        }

        /// <summary>
        /// Cancels all navigation, including link clicks inside the HTML body.
        /// </summary>
        private void _HtmlEditor_BeforeNavigate(object s, HtmlEditor.BeforeNavigateEventArgs e)
        {
            e.Cancel = true;
        }

        private void _HtmlEditor_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void _HtmlEditor_HtmlEvent(object s, HtmlEditor.HtmlEventArgs e)
        {
        }

        /// <summary>
        /// Creates the rich text box once and docks it into the content panel, beside the HTML
        /// editor if one exists. _UpdateTextControlsVisibility then decides which of the two is
        /// visible.
        /// </summary>
        private void CreateRichTextBox()
        {
            if (_RichTextBox != null)
            {
                return;
            }

            _RichTextBox = new RichTextBox();
            _RichTextBox.Dock = DockStyle.Fill;
            this.toolStripContainer1.ContentPanel.Controls.Add(_RichTextBox);

            _RichTextBox.BorderStyle = BorderStyle.None;
            _RichTextBox.AutoWordSelection = true;
            _RichTextBox.Name = "_RichTextBox";
            _RichTextBox.ShowSelectionMargin = true;
            _RichTextBox.SelectionChanged +=
                new EventHandler(_RichTextBox_SelectionChanged);
            _RichTextBox.LinkClicked += new LinkClickedEventHandler(_RichTextBox_LinkClicked);
            _RichTextBox.TextChanged += new EventHandler(_RichTextBox_TextChanged);

            // Copies ReadOnly here because the setter can run before this control exists and then
            // cannot reach it.
            _RichTextBox.ReadOnly = ReadOnly;
        }

        /// <summary>
        /// Fills both combos on first use. The guard checks the fonts combo, not the size combo, so
        /// once the fonts are listed neither combo is filled again.
        /// </summary>
        private void toolStripFontSizeComboBox_DropDown(object sender, EventArgs e)
        {
            if (toolStripFontsComboBox.Items.Count != 0)
            {
                return;
            }
            InstalledFontCollection fonts = new InstalledFontCollection();
            foreach (FontFamily family in fonts.Families)
                toolStripFontsComboBox.Items.Add(family.Name);


            // Adds the integer sizes 6 through 29, 24 entries. The size handler converts the
            // selected item back with Convert.ToInt32.
            for (int i = 6; i < 30; i++)
            {
                toolStripFontSizeComboBox.Items.Add(i);
            }
        }

        /// <summary>
        /// Saves to _FileName when it is set, and asks for a path otherwise. The format combo's
        /// text decides the result: "rtf" writes RTF through RichTextBox.SaveFile, and any other
        /// value writes only the unformatted Text.
        /// </summary>
        private void toolStripSaveButton_Click(object sender, EventArgs e)
        {
            if (this.toolStripMailFormatComboBox.SelectedText == null)
            {
                this.toolStripMailFormatComboBox.SelectedIndex = 1;
            }

            if (_FileName == null || _FileName.Length == 0)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = _FileOpenFilter;
                // Preselects the *.txt filter (index 3) for "txt" and the *.rtf filter (index 2)
                // for everything else.
                if (this.toolStripMailFormatComboBox.Text == "txt")
                {
                    saveDialog.FilterIndex = 3;
                }
                else
                {
                    saveDialog.FilterIndex = 2;
                }
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    string fileFormat = this.toolStripMailFormatComboBox.Text;
                    if (fileFormat == "rtf")
                    {
                        // SaveFile with only a path writes the RichText format. It is outside the
                        // try, so its I/O errors are not turned into a message box.
                        _RichTextBox.SaveFile(saveDialog.FileName);
                    }
                    else
                    {
                        try
                        {
                            using (StreamWriter streamWriter = new StreamWriter(saveDialog.FileName, false))
                            {
                                streamWriter.Write(_RichTextBox.Text);
                                streamWriter.Close();
                            }
                        }
                        catch (Exception error)
                        {
                            MessageBox.Show(error.Message, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            else
            {
                // Compares the text after the last dot with the format combo. For example,
                // "notes.old.txt" with format "rtf" splits into ["notes","old","txt"]; "txt"
                // differs, so the first two parts are rejoined as "notes.old" and ".rtf" is
                // appended.
                string[] splitName = _FileName.Split('.');
                string formatInFileName = splitName[splitName.Length - 1];

                string fileFormat = this.toolStripMailFormatComboBox.Text;

                if (fileFormat != formatInFileName)
                {
                    _FileName = "";
                    int length = splitName.Length;
                    // A name without a dot splits into one part that is the whole name. That part
                    // is kept, so "notes" with format "rtf" becomes "notes.rtf".
                    if (splitName.Length > 1)
                    {
                        length = splitName.Length - 1;
                    }
                    for (int i = 0; i < length; i++)
                    {
                        _FileName += (i == 0 ? "" : ".") + splitName[i];
                    }
                    _FileName = _FileName + '.' + fileFormat;
                }

                if (fileFormat == "rtf")
                {
                    _RichTextBox.SaveFile(_FileName);
                }
                else
                {
                    try
                    {
                        using (StreamWriter streamWriter = new StreamWriter(_FileName, false))
                        {
                            streamWriter.Write(_RichTextBox.Text);
                        }
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(error.Message, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Always asks for a path. Unlike Save, it picks the format from the chosen file's
        /// extension, not from the format combo, and it does not update _FileName.
        /// </summary>
        private void toolStripSaveAsButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            if (_FileName != null && _FileName.Length > 1)
            {
                saveDialog.FileName = _FileName;
            }
            else
            {
                // The "*.*" pattern is used when no usable name exists. The length check treats a
                // one-character _FileName as missing.
                saveDialog.FileName = "*.*";
            }
            saveDialog.Filter = _FileOpenFilter;

            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                string[] splitName = saveDialog.FileName.Split('.');
                // Only the exact lower-case extension "rtf" writes RTF. "RTF" or any other
                // extension writes plain Text.
                string format = splitName[splitName.Length - 1];
                if (format == "rtf")
                {
                    _RichTextBox.SaveFile(saveDialog.FileName);
                }
                else
                {
                    try
                    {
                        using (StreamWriter streamWriter = new StreamWriter(saveDialog.FileName, false))
                        {
                            streamWriter.Write(_RichTextBox.Text);
                        }
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(error.Message, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the chosen file into the rich text box, first as RTF. If the file is not valid
        /// RTF, RichTextBox.LoadFile throws ArgumentException and the file is loaded again as plain
        /// text.
        /// </summary>
        private void toolStripOpenButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = _FileOpenFilter;
            openDialog.FileName = "*.*";

            DialogResult dialogResult = openDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    _RichTextBox.LoadFile(openDialog.FileName, RichTextBoxStreamType.RichText);
                    _FileName = openDialog.FileName;
                }
                catch (ArgumentException)
                {
                    _RichTextBox.LoadFile(openDialog.FileName, RichTextBoxStreamType.PlainText);
                    _FileName = openDialog.FileName;
                }
            }

            if (dialogResult != DialogResult.OK)
            {
                return;
            }
            // The extension after the last dot is copied into the format combo. A name without a
            // dot gives an empty string. Setting the Text can change the selected item and so run
            // the format combo's SelectedIndexChanged handler.
            string[] splitText = openDialog.FileName.Split('.');
            string format;
            if (splitText.Length < 2)
            {
                format = "";
            }
            else
            {
                format = splitText[splitText.Length - 1];
            }
            this.toolStripMailFormatComboBox.Text = format;     
        }

        private void toolStripCutButton_Click(object sender, EventArgs e)
        {
            if (_RichTextBox.SelectedText != null)
            {
                _RichTextBox.Cut();
            }
        }

        private void toolStripCopyButton_Click(object sender, EventArgs e)
        {
            if (_RichTextBox.SelectedText != null)
            {
                _RichTextBox.Copy();
            }
        }

        private void toolStripPasteButton_Click(object sender, EventArgs e)
        {
            // Pastes only when the clipboard holds text and the box accepts the text format.
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) && _RichTextBox.CanPaste(DataFormats.GetFormat(DataFormats.Text)))
            {
                _RichTextBox.Paste();
            }
        }
 
        /// <summary>
        /// Flips the button's checked state before the font check, so the button still toggles when
        /// the selection mixes fonts and SelectionFont is null.
        /// </summary>
        private void toolStripBoldButton_Click(object sender, EventArgs e)
        {
            toolStripBoldButton.Checked = !toolStripBoldButton.Checked;
            if (_RichTextBox.SelectionFont == null)
            {
                return;
            }

            // Only the Bold flag is changed and the other flags are kept. For example, Bold|Italic
            // on bold text becomes Italic, and Italic on non-bold text becomes Bold|Italic.
            FontStyle style = _RichTextBox.SelectionFont.Style;
            if (_RichTextBox.SelectionFont.Bold)
            {
                style &= ~FontStyle.Bold;
            }
            else
            {
                style |= FontStyle.Bold;
            }

            _RichTextBox.SelectionFont = new Font(_RichTextBox.SelectionFont, style);
        }

        /// <summary>
        /// Same toggle pattern as bold, applied to the Italic flag.
        /// </summary>
        private void toolStripItalicButton_Click(object sender, EventArgs e)
        {
            toolStripItalicButton.Checked = !toolStripItalicButton.Checked;
                        
            if (_RichTextBox.SelectionFont == null)
            {
                return;
            }

            FontStyle style = _RichTextBox.SelectionFont.Style;
            if (_RichTextBox.SelectionFont.Italic)
            {
                style &= ~FontStyle.Italic;
            }
            else
            {
                style |= FontStyle.Italic;
            }

            _RichTextBox.SelectionFont = new Font(_RichTextBox.SelectionFont, style);
        }

        /// <summary>
        /// Same toggle pattern as bold, applied to the Underline flag.
        /// </summary>
        private void toolStripUnderlineButton_Click(object sender, EventArgs e)
        {
            toolStripUnderlineButton.Checked = !toolStripUnderlineButton.Checked;
            if (_RichTextBox.SelectionFont == null)
            {
                return;
            }

            FontStyle style = _RichTextBox.SelectionFont.Style;
            if (_RichTextBox.SelectionFont.Underline)
            {
                style &= ~FontStyle.Underline;
            }
            else
            {
                style |= FontStyle.Underline;
            }

            _RichTextBox.SelectionFont = new Font(_RichTextBox.SelectionFont, style);
        }

        /// <summary>
        /// Keeps the family and style of the selection's font and changes only its size, using the
        /// integer size from the combo. A selection with mixed fonts (null SelectionFont) is left
        /// unchanged.
        /// </summary>
        private void toolStripFontSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_RichTextBox.SelectionFont == null)
            {
                return;
            }
            _RichTextBox.SelectionFont	= new Font(_RichTextBox.SelectionFont.FontFamily,Convert.ToInt32 (toolStripFontSizeComboBox.SelectedItem),_RichTextBox.SelectionFont.Style);
        }

        /// <summary>
        /// Applies the chosen family with the regular style. With mixed fonts in the selection it
        /// takes the control's base font size; otherwise it keeps the selection's size. Any
        /// exception from building the Font is shown in a message box instead of being raised.
        /// </summary>
        private void toolStripFontsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_RichTextBox.SelectionFont == null)
            {
                try
                {
                    _RichTextBox.SelectionFont = new Font(toolStripFontsComboBox.SelectedItem.ToString(), _RichTextBox.Font.Size);
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                try
                {
                    _RichTextBox.SelectionFont = new Font(toolStripFontsComboBox.SelectedItem.ToString(), _RichTextBox.SelectionFont.Size);
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Colour applied by the back-colour split button's main part. It starts as yellow and is
        /// replaced by each colour picked from its drop-down item.
        /// </summary>
        private Color _BackColor = Color.Yellow;

        /// <summary>
        /// Applies the stored background colour to the selection without opening a dialog.
        /// </summary>
        private void toolStripBackColorSplitButton_ButtonClick(object sender, EventArgs e)
        {
            _RichTextBox.SelectionBackColor = _BackColor;
        }

        /// <summary>
        /// Opens a colour dialog. On OK it stores the colour for later clicks and applies it at
        /// once; on cancel nothing changes.
        /// </summary>
        private void selectColorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _BackColor = dlg.Color;
            _RichTextBox.SelectionBackColor = _BackColor;
        }

        /// <summary>
        /// Colour applied by the font-colour split button. It starts as blue and is replaced the
        /// same way as _BackColor.
        /// </summary>
        private Color _FontColor = Color.Blue;
        private void toolStripFontColorSplitButton_ButtonClick(object sender, EventArgs e)
        {
            _RichTextBox.SelectionColor = _FontColor;
        }

        private void selectColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _FontColor = dlg.Color;
            _RichTextBox.SelectionColor = _FontColor;
        }

        private void toolStripUndoButton_Click(object sender, EventArgs e)
        {
            if (_RichTextBox.CanUndo)
            {
                _RichTextBox.Undo();
            }
        }

        private void toolStripRedoButton_Click(object sender, EventArgs e)
        {
            if (_RichTextBox.CanRedo)
            {
                _RichTextBox.Redo();
            }
        }

        /// <summary>
        /// Calls the selection handler after setting the alignment, so the three alignment buttons
        /// show the new state at once.
        /// </summary>
        private void toolStripTextAlignLeftButton_Click(object sender, EventArgs e)
        {
            _RichTextBox.SelectionAlignment = HorizontalAlignment.Left;
            _RichTextBox_SelectionChanged(sender, e);
        }

        private void toolStripTextAlignCenterButton_Click(object sender, EventArgs e)
        {
            _RichTextBox.SelectionAlignment = HorizontalAlignment.Center;
            _RichTextBox_SelectionChanged(sender, e);
        }

        private void toolStripTextAlignRightButton_Click(object sender, EventArgs e)
        {
            _RichTextBox.SelectionAlignment = HorizontalAlignment.Right;
            _RichTextBox_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Set while the format switch rewrites the whole text. It stops
        /// _RichTextBox_SelectionChanged from updating the toolbar from the passing selection
        /// changes.
        /// </summary>
        bool _ChangeToPlainTetx = false;

        /// <summary>
        /// Copies the selection's font style, family, size and alignment into the toolbar. It
        /// returns early during a format switch, when read-only, and when the selection mixes
        /// fonts.
        /// </summary>
        private void _RichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            if (_ChangeToPlainTetx)
            {
                return;
            }
            if (ReadOnly)
            {
                return;
            }
            if (_RichTextBox.SelectionFont == null)
            {
                return;
            }
            toolStripBoldButton.Checked = _RichTextBox.SelectionFont.Bold;
            toolStripItalicButton.Checked = _RichTextBox.SelectionFont.Italic;
            toolStripUnderlineButton.Checked = _RichTextBox.SelectionFont.Underline;
            toolStripFontsComboBox.Text = _RichTextBox.SelectionFont.FontFamily.Name;
            toolStripFontSizeComboBox.Text = _RichTextBox.SelectionFont.Size.ToString();
            // The three checks are mutually exclusive, so exactly one alignment button ends up
            // checked.
            if (_RichTextBox.SelectionAlignment == HorizontalAlignment.Left)
            {
                toolStripTextAlignLeftButton.Checked = true;
                toolStripTextAlignCenterButton.Checked = false;
                toolStripTextAlignRightButton.Checked = false;
            }
            if (_RichTextBox.SelectionAlignment == HorizontalAlignment.Center)
            {
                toolStripTextAlignLeftButton.Checked = false;
                toolStripTextAlignCenterButton.Checked = true;
                toolStripTextAlignRightButton.Checked = false;
            }
            if (_RichTextBox.SelectionAlignment == HorizontalAlignment.Right)
            {
                toolStripTextAlignLeftButton.Checked = false;
                toolStripTextAlignCenterButton.Checked = false;
                toolStripTextAlignRightButton.Checked = true;
            }

        }

        /// <summary>
        /// Index 0 switches to plain text and any other index to rich text. Switching to plain text
        /// asks for confirmation only when the box has text, replaces the content with its
        /// unformatted text, and hides the formatting tools.
        /// </summary>
        private void toolStripMailFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.toolStripMailFormatComboBox.SelectedIndex == 0)
            {
                DialogResult result = System.Windows.Forms.DialogResult.OK;
                if (_RichTextBox.Text.Length != 0)
                {
                    result = MessageBox.Show(Resource.ChangeTextFormatMessage, Resource.Caption, MessageBoxButtons.OKCancel);
                }

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        _ChangeToPlainTetx = true;
                        // Selecting everything and writing back SelectedText removes all
                        // formatting, including bullets and pasted images, and keeps only the
                        // characters.
                        _RichTextBox.SelectAll();
                        object selection = _RichTextBox.SelectedText.ToString();
                        _RichTextBox.Clear();
                        _RichTextBox.Text = (string)selection;

                        this.toolStripFontColorSplitButton.Visible = false;
                        this.toolStripBackColorSplitButton.Visible = false;
                        this.toolStripTextAlignCenterButton.Visible = false;
                        this.toolStripTextAlignLeftButton.Visible = false;
                        this.toolStripTextAlignRightButton.Visible = false;
                        this.toolStripListButton.Visible = false;
                        this.toolStripAddImageButton.Visible = false;
                        this.toolStripFontSizeComboBox.Visible = false;
                        this.toolStripFontsComboBox.Visible = false;
                        this.toolStripBoldButton.Visible = false;
                        this.toolStripItalicButton.Visible = false;
                        this.toolStripUnderlineButton.Visible = false;
                        this.toolStripSeparator7.Visible = false;
                        this.toolStripSeparator6.Visible = false;
                        this.toolStripSeparator5.Visible = false;
                        this.toolStripSeparator4.Visible = false;
                    }
                    finally
                    {
                        // Runs even if the conversion throws, so the box is marked modified and
                        // the suppression flag is always reset.
                        _RichTextBox.Modified = true;
                        _ChangeToPlainTetx = false;
                    }
                    return;
                }
                // When the user cancels, the combo returns to index 1. This re-enters the handler
                // and takes the rich-text path; the code below then runs again for the outer call.
                this.toolStripMailFormatComboBox.SelectedIndex = 1;
            }

            // Rich-text path: marks the box modified and shows every tool hidden by the plain-text
            // path.
            _RichTextBox.Modified = true;
            this.toolStripFontColorSplitButton.Visible = true;
            this.toolStripBackColorSplitButton.Visible = true;
            this.toolStripTextAlignCenterButton.Visible = true;
            this.toolStripTextAlignLeftButton.Visible = true;
            this.toolStripTextAlignRightButton.Visible = true;
            this.toolStripListButton.Visible = true;
            this.toolStripAddImageButton.Visible = true;
            this.toolStripFontSizeComboBox.Visible = true;
            this.toolStripFontsComboBox.Visible = true;
            this.toolStripBoldButton.Visible = true;
            this.toolStripItalicButton.Visible = true;
            this.toolStripUnderlineButton.Visible = true;
            this.toolStripSeparator7.Visible = true;
            this.toolStripSeparator6.Visible = true;
            this.toolStripSeparator5.Visible = true;
            this.toolStripSeparator4.Visible = true;
        }

        /// <summary>
        /// Inserts a picture through the clipboard: the image is placed there, pasted at the caret,
        /// and the clipboard is then cleared, so anything it held before is gone afterwards.
        /// </summary>
        private void toolStripAddImageButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Images(*.jpg; *.jpeg; *.jpe; *.png; *.bmp; *.gif; )|*.jpg;*.jpeg;*.jpe;*.png;*.bmp;*.gif;|All Files(*.*)|*.*";
            openDialog.FileName = "";

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                // The using block disposes the loaded image once it is on the clipboard. An
                // unreadable image file makes Image.FromFile throw before the clipboard is
                // touched.
                using (Image image = Image.FromFile(openDialog.FileName))
                {
                    Clipboard.SetImage(image);
                }
                _RichTextBox.Paste();
                Clipboard.Clear();
            }
        }

        private void toolStripListButton_Click(object sender, EventArgs e)
        {
            // Toggles bullets on the selected paragraphs.
            this._RichTextBox.SelectionBullet = !this._RichTextBox.SelectionBullet;
        }

        /// <summary>
        /// Stored separately so the value survives until CreateRichTextBox builds the box and
        /// copies it.
        /// </summary>
        bool _ReadOnly = false;
        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            // Applies to the box when it exists and hides the whole formatting toolbar while
            // read-only. _RichTextBox_SelectionChanged also checks this value and leaves the
            // toolbar alone.
            set
            {
                if (_RichTextBox != null)
                {
                    _RichTextBox.ReadOnly = value;
                }
                _ReadOnly = value;
                _ToolStripTextFormat.Visible = !value;
            }
        }

        /// <summary>
        /// Raised on every text change of the rich text box.
        /// </summary>
        public event EventHandler DirtyChanged;

        protected virtual void _RaiseDirtyChanged()
        {
            if (DirtyChanged != null)
                DirtyChanged(this, EventArgs.Empty);
        }

        private void _RichTextBox_TextChanged(object sender, EventArgs e)
        {
            _RaiseDirtyChanged();
        }

        /// <summary>
        /// Always reports false. SaveBody checks this first.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return false;
            }
        }

        public string TextBody
        {
            get;
            set;
        }

        /// <summary>
        /// Detects the body kind in priority order HTML, then compressed RTF, then plain text, so a
        /// message with both PR_HTML and PR_BODY loads as HTML. It then creates and shows the
        /// matching control and streams the body in.
        /// </summary>
        public void LoadBody(IObjectHolder sourceObject)
        {
            Encoding cpEncoding = null;
            _BodyType = BodyTypeEnum.None;
            IObjectPropertyHolder iPH = null;

            IObjectPropertyHolder iInternetPropHolder =
                sourceObject[Message.PR_INTERNET_CPID];
            if (iInternetPropHolder != null && iInternetPropHolder.Exists)
            {
                // An existing PR_INTERNET_CPID becomes the encoding for HTML bodies.
                // Encoding.GetEncoding throws for a code page it does not know, and then LoadBody
                // fails before anything is shown.
                cpEncoding = Encoding.GetEncoding(iInternetPropHolder.IntValue);
            }

            if (BodyType == BodyTypeEnum.None)
            {
                //Html
                iPH = sourceObject[Message.PR_HTML];
                if (iPH != null && iPH.Exists)
                {
                    _BodyType = BodyTypeEnum.Html;
                }
            }

            if (BodyType == BodyTypeEnum.None)
            {
                //Rtf
                iPH = sourceObject[Message.PR_RTF_COMPRESSED];
                if (iPH != null && iPH.Exists)
                {
                    _BodyType = BodyTypeEnum.Rtf;
                }
            }

            if (BodyType == BodyTypeEnum.None)
            {
                //PlainText
                iPH = sourceObject[Message.PR_BODY];
                if (iPH != null && iPH.Exists)
                {
                    _BodyType = BodyTypeEnum.PlainText;
                }
            }

            // Runs before the empty-body return, so a message without a body still hides both
            // controls through the default case.
            _CreateTextControl();
            _UpdateTextControlsVisibility();

            if (BodyType == BodyTypeEnum.None)
            {
                return;
            }

            // iPH holds the last property checked. When a kind was found it is that kind's
            // property, so this second check only matters when BodyType is still None.
            if (iPH == null || !iPH.Exists)
            {
                return;
            }

            using (Stream bodyStream =
                iPH.OpenStream(BinaryStreamAccessMode.Read, true))
            {
                // The using block disposes the body stream after each loader. _LoadHtml also
                // disposes it itself, which is harmless for a stream.
                switch (BodyType)
                {
                    case BodyTypeEnum.PlainText:
                        _LoadPlainText(bodyStream);
                        break;
                    case BodyTypeEnum.Html:
                        _LoadHtml(bodyStream, cpEncoding, sourceObject);
                        break;
                    case BodyTypeEnum.Rtf:
                        _LoadRtf(bodyStream);
                        break;
                }
            }
        }

        /// <summary>
        /// Empties the rich text box if one was created.
        /// </summary>
        private void _ClearRTF()
        {
            if (_RichTextBox == null)
            {
                return;
            }
            _RichTextBox.Clear();
        }

        /// <summary>
        /// Releases the HTML editor's document stream, loads a blank page, and deletes the
        /// temporary image files written by _LoadHtml. The content-ID map is then emptied so the
        /// files are not deleted twice.
        /// </summary>
        private void _ClearHtml()
        {
            if (_HtmlEditor == null)
            {
                return;
            }

            if (_HtmlEditor.DocumentStream != null)
            {
                _HtmlEditor.DocumentStream.Dispose();
                _HtmlEditor.DocumentStream = null;
            }
            _HtmlEditor.DocumentContent = String.Empty;

            _HtmlEditor.DocumentUrl = "about:blank";
            _HtmlEditor.StartLoadDocument();
            foreach (KeyValuePair<string, string> imageNameSerie in _HtmlAttachmentContentIDs)
            {
                File.Delete(imageNameSerie.Value);
            }
            _HtmlAttachmentContentIDs.Clear();
        }
        /// <summary>
        /// Maps an attachment's content ID to the temporary file holding its data. _LoadHtml fills
        /// it and _ClearHtml empties it.
        /// </summary>
        Dictionary<String, String> _HtmlAttachmentContentIDs = new Dictionary<string, string>();

        /// <summary>
        /// Writes each attachment that has both a content ID and binary data to a temporary file,
        /// then replaces each "cid:&lt;id&gt;" in the HTML with that file's path before handing the
        /// HTML to the editor.
        /// </summary>
        private void _LoadHtml(Stream bodyStream, Encoding encoding,
            IObjectHolder sourceObject)
        {
            using (IObjectContainer attachmentContainer =
                sourceObject[Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                // Asks the container to fetch only the content ID for the query. The binary data
                // is read from each attachment through its own property holder.
                attachmentContainer.ReSetFetchedAttributes(new DS.TPropertyTag[]{
                    Attachment.PR_ATTACH_CONTENT_ID});
                IObjectHolder[] attachments = attachmentContainer.QueryObjects(
                    0, true);
                string tempDir = String.Empty;
                for (int i = 0; i < attachments.Length; ++i)
                {
                    IObjectPropertyHolder contentIDPropHolder =
                        attachments[i][Attachment.PR_ATTACH_CONTENT_ID];
                    if (contentIDPropHolder == null || !contentIDPropHolder.Exists)
                    {
                        continue;
                    }
                    IObjectPropertyHolder attachDataBin =
                        attachments[i][Attachment.PR_ATTACH_DATA_BIN];
                    if (attachDataBin == null || !attachDataBin.Exists)
                    {
                        continue;
                    }

                    // The temporary folder is created only when the first usable attachment
                    // appears, under the system temp path with a new GUID name, so a message
                    // without inline images creates no folder.
                    if (String.IsNullOrEmpty(tempDir))
                    {
                        String systemTempFolder = Path.GetTempPath();
                        tempDir = Path.Combine(systemTempFolder, Guid.NewGuid().ToString());
                        Directory.CreateDirectory(tempDir);
                    }

                    // Files are named by the attachment's position in the query result. For
                    // example, the third attachment (i = 2) with content ID "logo" is written to
                    // "image2", and "cid:logo" in the HTML becomes that file's full path.
                    string dataPath = Path.Combine(tempDir,
                        string.Format("image{0}", i));
                    using (Stream outStream = File.Create(dataPath))
                    {

                        using (Stream inStream =
                            attachDataBin.OpenStream(
                                BinaryStreamAccessMode.Read, true))
                        {
                            StreamCopy.Perform(inStream, outStream, 128 * 1024);
                        }
                    }
                    // A repeated content ID overwrites the earlier entry. The earlier file stays
                    // on disk and is not in the map that _ClearHtml uses for deleting.
                    _HtmlAttachmentContentIDs[contentIDPropHolder.StringValue] =
                        dataPath;
                }
            }

            // Without a code page the reader detects the encoding from a byte-order mark and
            // otherwise reads UTF-8.
            _HtmlEditor.DocumentEncoding = encoding;
            StreamReader reader = null;
            if (encoding != null)
            {
                reader = new System.IO.StreamReader(bodyStream, encoding);
            }
            else
            {
                reader = new System.IO.StreamReader(bodyStream, true);
            }
            string documentStr;
            try
            {
                documentStr = reader.ReadToEnd();
                // Replacement is plain text replacement over the whole document, so every
                // occurrence of "cid:" followed by a mapped ID is rewritten, wherever it appears.
                foreach (KeyValuePair<string, string> imageNameSerie in _HtmlAttachmentContentIDs)
                {
                    documentStr = documentStr.Replace("cid:" +
                        imageNameSerie.Key, imageNameSerie.Value);
                }

                _HtmlEditor.DocumentContent = documentStr;

            }
            finally
            {
                bodyStream.Dispose(); ;
                reader.Dispose();
            }
            // Loading starts after the content is set and the reader is disposed.
            _HtmlEditor.StartLoadDocument();
        }

        /// <summary>
        /// Reads the stream as RTF. Data that is not valid RTF makes LoadFile throw
        /// ArgumentException.
        /// </summary>
        private void _LoadRtf(Stream bodyStream)
        {
            _RichTextBox.LoadFile(bodyStream,
                System.Windows.Forms.RichTextBoxStreamType.RichText);
        }

        /// <summary>
        /// Reads the body with StreamReader's default encoding handling (a byte-order mark if
        /// present, else UTF-8) and shows it in the control's font family at 12 points, regular.
        /// </summary>
        private void _LoadPlainText(Stream bodyStream)
        {
            using (StreamReader reader = new StreamReader(bodyStream))
            {
                string bodyStr = reader.ReadToEnd();

                _RichTextBox.Text = bodyStr;
                _RichTextBox.Font = new Font(Font.FontFamily, 12, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Plain text and RTF share the rich text box, and HTML gets the editor. None creates
        /// nothing.
        /// </summary>
        private void _CreateTextControl()
        {
            switch (BodyType)
            {
                case BodyTypeEnum.PlainText:
                case BodyTypeEnum.Rtf:
                    CreateRichTextBox();
                    break;
                case BodyTypeEnum.Html:
                    CreateHtmlEditor();
                    break;
            }
        }

        /// <summary>
        /// Shows only the control matching BodyType and hides the other. For None both are hidden.
        /// Null checks cover a control that was never created.
        /// </summary>
        private void _UpdateTextControlsVisibility()
        {
            switch (BodyType)
            {
                case BodyTypeEnum.PlainText:
                case BodyTypeEnum.Rtf:
                    if (_HtmlEditor != null)
                    {
                        _HtmlEditor.Visible = false;
                    }
                    if (_RichTextBox != null)
                    {
                        _RichTextBox.Visible = true;
                    }
                    break;
                case BodyTypeEnum.Html:
                    if (_HtmlEditor != null)
                    {
                        _HtmlEditor.Visible = true;
                    }
                    if (_RichTextBox != null)
                    {
                        _RichTextBox.Visible = false;
                    }
                    break;
                default:
                    if (_HtmlEditor != null)
                    {
                        _HtmlEditor.Visible = false;
                    }
                    if (_RichTextBox != null)
                    {
                        _RichTextBox.Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Index of the format combo, or -1 when nothing is selected. In the format handler, 0
        /// means plain text.
        /// </summary>
        public int SelectedTextFormatIndex
        {
            get
            {
                return this.toolStripMailFormatComboBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Returns at once while Dirty is false. The later steps write the koi8-r code page into
        /// PR_INTERNET_CPID, set PR_RTF_IN_SYNC to true for the rich-text format (index 1) or
        /// delete it otherwise, and clear the box's Modified flag.
        /// </summary>
        internal void SaveBody(IObjectHolder destinationObject)
        {
            if (!Dirty)
            {
                return;
            }
            Encoding cpEncoding = Encoding.GetEncoding("koi8-r");

            IObjectPropertyHolder iInternetPropHolder =
                destinationObject[Message.PR_INTERNET_CPID];
            if (iInternetPropHolder != null)
            {
                iInternetPropHolder.IntValue = cpEncoding.CodePage;
            }

            IObjectPropertyHolder iRTFPropHolder =
                destinationObject[Message.PR_RTF_IN_SYNC];
            if (iRTFPropHolder != null)
            {
                if (this.toolStripMailFormatComboBox.SelectedIndex == 1)
                {
                    iRTFPropHolder.BoolValue = true;
                }
                else
                {
                    iRTFPropHolder.DeleteValue();
                }
            }

            IObjectPropertyHolder iRTFCompressed =
                destinationObject[Message.PR_RTF_COMPRESSED];
            _RichTextBox.Modified = false;
        }

        /// <summary>
        /// Empties both controls and deletes the temporary image files from the last HTML load.
        /// </summary>
        public void Shutdown()
        {
            _ClearRTF();
            _ClearHtml();
        }

        private void _RichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri linkUri;
            if (!Uri.TryCreate(e.LinkText, UriKind.Absolute, out linkUri))
            {
                return;
            }
            if (linkUri.Scheme != Uri.UriSchemeHttp &&
                linkUri.Scheme != Uri.UriSchemeHttps &&
                linkUri.Scheme != Uri.UriSchemeFtp &&
                linkUri.Scheme != Uri.UriSchemeMailto)
            {
                return;
            }
            Process.Start(linkUri.AbsoluteUri);
        }

        /// <summary>
        /// Puts a backslash before each backslash and brace so the text can go into an RTF
        /// template. For example, a{b}\c becomes a\{b\}\\c. Null is returned as null.
        /// </summary>
        private static string _EscapeRtf(string text)
        {
            if (text == null)
            {
                return text;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    sb.Append('\\');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads subject, To, CC and the RTF-in-sync flag from the source message, with empty
        /// values for missing properties. It then builds a reply header and inserts it at the start
        /// of the rich text box, as RTF when the flag is set and as plain text otherwise.
        /// </summary>
        internal void CreateReplayCaption(ReplyInfo replyInfo)
        {
            string subjectStr = String.Empty;
            IObjectPropertyHolder templateObjectProperty =
                replyInfo.SourceMessage[Message.PR_SUBJECT];
            if (templateObjectProperty != null && templateObjectProperty.Exists)
            {
                subjectStr = templateObjectProperty.StringValue;
            }

            String originalPlainTextRecipients = String.Empty;
            templateObjectProperty =
                replyInfo.SourceMessage[Message.PR_DISPLAY_TO];
            if (templateObjectProperty != null && templateObjectProperty.Exists)
            {
                originalPlainTextRecipients = templateObjectProperty.StringValue;
            }

            String originalPlainTextCCRecipients = String.Empty;
            templateObjectProperty =
                replyInfo.SourceMessage[Message.PR_DISPLAY_CC];
            if (templateObjectProperty != null && templateObjectProperty.Exists)
            {
                originalPlainTextCCRecipients = templateObjectProperty.StringValue;
            }

            bool isRtfInSync = false;
            templateObjectProperty =
                replyInfo.SourceMessage[Message.PR_RTF_IN_SYNC];
            if (templateObjectProperty != null && templateObjectProperty.Exists)
            {
                isRtfInSync = templateObjectProperty.BoolValue;
            }

            // With no sender recipient, name and address stay empty instead of failing.
            string senderName = replyInfo.RecipientFrom == null ? String.Empty :
                replyInfo.RecipientFrom.Name;
            string senderEMail = replyInfo.RecipientFrom == null ? String.Empty :
                replyInfo.RecipientFrom.Address;

            string originalHeader = String.Empty;
            if (isRtfInSync)
            {
                // The values are escaped only on the RTF path, because they are formatted into RTF
                // templates. The plain-text path inserts them as they are.
                senderName = _EscapeRtf(senderName);
                senderEMail = _EscapeRtf(senderEMail);
                originalPlainTextRecipients = _EscapeRtf(originalPlainTextRecipients);
                originalPlainTextCCRecipients = _EscapeRtf(originalPlainTextCCRecipients);
                subjectStr = _EscapeRtf(subjectStr);
                // The CC template takes five arguments and is used only when CC text exists.
                // Otherwise the four-argument template without a CC slot is used.
                if (String.IsNullOrEmpty (originalPlainTextCCRecipients))
                {
                    originalHeader = String.Format(Resource.RtfBody,
                        senderName,
                        senderEMail,
                        originalPlainTextRecipients,
                        subjectStr); 
                }
                else
                {
                    originalHeader = String.Format(Resource.RtfBodyCC,
                        senderName,
                        senderEMail,
                        originalPlainTextRecipients,
                        originalPlainTextCCRecipients,
                       subjectStr); 
                }

                int selectionStartPos = _RichTextBox.SelectionStart;
                int selectionLength = _RichTextBox.SelectionLength;
                try
                {
                    // A zero-length selection at offset 0 makes the SelectedRtf assignment insert
                    // the caption and header at the very start without replacing any text.
                    _RichTextBox.SelectionStart = 0;
                    _RichTextBox.SelectionLength = 0;
                    _RichTextBox.SelectedRtf = Resource.RtfCaption + originalHeader;
                }
                finally
                {
                    // Restores the caller's selection numbers even when the insert throws.
                    _RichTextBox.SelectionStart = selectionStartPos;
                    _RichTextBox.SelectionLength = selectionLength;
                }
            }
            else
            {
                if (String.IsNullOrEmpty (originalPlainTextCCRecipients))
                {
                    originalHeader = String.Format(Resource.SourseMessageHeaderFormat,
                        senderName,
                        senderEMail,
                        originalPlainTextRecipients,
                        subjectStr); 
                }
                else
                {
                    originalHeader = String.Format(Resource.SourseMessageHeaderFormatCC,
                        senderName,
                        senderEMail,
                        originalPlainTextRecipients,
                        originalPlainTextCCRecipients,
                       subjectStr); 
                }

                int selectionStartPos = _RichTextBox.SelectionStart;
                int selectionLength = _RichTextBox.SelectionLength;
                try
                {
                    // Same insertion at offset 0 as the RTF path, but through SelectedText, so the
                    // header is inserted as literal text.
                    _RichTextBox.SelectionStart = 0;
                    _RichTextBox.SelectionLength = 0;
                    _RichTextBox.SelectedText = originalHeader;
                }
                finally
                {
                    // Restores the caller's selection numbers even when the insert throws.
                    _RichTextBox.SelectionStart = selectionStartPos;
                    _RichTextBox.SelectionLength = selectionLength;
                }
            }
        }
    }
}
