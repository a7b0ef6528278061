/*
 * Wizard page where the user picks which data to transfer and the XML dump file for each: object
 * data and scheme data each have a check box, a path text box and a browse button. On show it
 * loads the names and check states from the Wizard master. On validation it checks the entries and
 * writes them back only if every check passed. The Wizard's chosen action type drives the checks
 * and dialogs: Export uses a save dialog and rejects invalid path characters, and Import uses an
 * open dialog and requires the files to exist.
 */
#region Using Directives

using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.FUIS.Wizard.Blocks;
using System.Collections.Generic;

#endregion

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    /// <summary>
    /// Page of the child wizard "choose files"
    /// </summary>
    partial class ChooseFilesPage : Dravodor.FUIS.Wizard.Page, IActionsConfirmationPageSupplier
    {

        #region Fields

        /// <summary>
        /// Диалог открытия файла
        /// </summary>
        private System.Windows.Forms.OpenFileDialog _OpenFileDialog;

        /// <summary>
        /// Диалог сохранения файла
        /// </summary>
        private System.Windows.Forms.SaveFileDialog _SaveFileDialog;

        /// <summary>
        /// Базовый цвет текстбоксов
        /// </summary>
        private System.Drawing.Color _BaseColor;

        /// <summary>
        /// Цвет текстбоксов, отображающий ошибку
        /// </summary>
        private System.Drawing.Color _ErrorColor;

        /// <summary>
        /// Недопустимые символы пути
        /// </summary>
        private Dictionary<char, object> _InvalidChars = new Dictionary<char, object>();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ChooseFilesPage()
        {
            // Must run first, because it creates the text box whose back color is read below.
            InitializeComponent();

            // The keys are the characters that Path.GetInvalidPathChars reports; only the keys are
            // used, as a lookup set in _CheckContainsInvalidChars.
            Dravodor.TemplateLibrary.Sets.FillDictionary(_InvalidChars, System.IO.Path.GetInvalidPathChars());

            _BaseColor = _ObjectDumpFileTextBox.BackColor;
            // Red is forced to 255, and green and blue are divided by 1.4 and truncated. A white
            // background (255,255,255) therefore becomes (255,182,182), a light red that marks an
            // empty name.
            _ErrorColor = System.Drawing.Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
        }

        #region Private Methods

        private void _ChooseObjectDumpFileButton_Click(object sender, EventArgs e)
        {
            // The resource string becomes the dialog title; _ChooseFile picks the save or open
            // dialog from the action type.
            string file = _ChooseFile(Resource.ObjectsDumpFileName);
            // A null or empty result means the dialog was not confirmed, so the text box keeps its
            // old value.
            if (!string.IsNullOrEmpty(file))
            {
                _ObjectDumpFileTextBox.Text = file;
            }
        }

        private void _ChooseSchemeDumpFileButton_Click(object sender, EventArgs e)
        {
            // Same flow as the object button, for the scheme dump file.
            string file = _ChooseFile(Resource.SchemaDumpFileName);

            if (!string.IsNullOrEmpty(file))
            {
                _SchemeDumpFileTextBox.Text = file;
            }
        }

        private void ChooseDestinationFilesPage_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Names are trimmed before every check and are stored trimmed in the Wizard.
            string objectDumpFile = _ObjectDumpFileTextBox.Text.Trim();
            string schemeDumpFile = _SchemeDumpFileTextBox.Text.Trim();

            Wizard m = Master as Wizard;

            // At least one transfer must be checked and every checked transfer must have its
            // name filled.
            if (!(_CheckBox_TransferCategoryData.Checked || _CheckBox_TransferObjectData.Checked)
                || (_CheckBox_TransferObjectData.Checked && string.IsNullOrEmpty(objectDumpFile))
                || (_CheckBox_TransferCategoryData.Checked && string.IsNullOrEmpty(schemeDumpFile)))
            {
                // Shows a warning, cancels the page change and skips all the file checks below.
                _ShowFailMessageBox(Resource.NotSelectedObjectsDumpFile, ref e);
                return;
            }

            // For Import, a missing file cancels through _CheckFileExists, but the other check
            // still runs, so both text boxes can show an error at once.
            if (m.ChoosedActionType == Wizard.ActionType.Import)
            {
                if (_CheckBox_TransferObjectData.Checked
                    && !string.IsNullOrEmpty(objectDumpFile)
                    )
                {
                    if (!_CheckFileExists(objectDumpFile, ref e))
                    {
                        _ErrorProvider.SetError(_ObjectDumpFileTextBox, Resource.ErrorOpenObjectsFileDump);
                        // Negative padding draws the error icon 18 pixels over the text box
                        // instead of beside it.
                        _ErrorProvider.SetIconPadding(_ObjectDumpFileTextBox, -18);
                    }
                }

                if (_CheckBox_TransferCategoryData.Checked
                    && !string.IsNullOrEmpty(schemeDumpFile)
                    )
                {
                    if (!_CheckFileExists(schemeDumpFile, ref e))
                    {
                        _ErrorProvider.SetError(_SchemeDumpFileTextBox, Resource.ErrorOpenSchemaFileDump);
                        _ErrorProvider.SetIconPadding(_SchemeDumpFileTextBox, -18);
                    }
                }

            }
            else if (m.ChoosedActionType == Wizard.ActionType.Export)
            {
                // For Export, both names are scanned for invalid path characters; an empty name
                // has no characters and passes.
                if (_CheckContainsInvalidChars(objectDumpFile, ref e))
                {
                    _ErrorProvider.SetError(_ObjectDumpFileTextBox, Resource.NameContainsInvalidChars);
                    _ErrorProvider.SetIconPadding(_ObjectDumpFileTextBox, -18);
                }

                if (_CheckContainsInvalidChars(schemeDumpFile, ref e))
                {
                    _ErrorProvider.SetError(_SchemeDumpFileTextBox, Resource.NameContainsInvalidChars);
                    _ErrorProvider.SetIconPadding(_SchemeDumpFileTextBox, -18);
                }
            }

            // Any failed check above set e.Cancel; returning here leaves the Wizard's stored names
            // and flags unchanged.
            if (e.Cancel)
            {
                return;
            }

            // Both names are stored even when their transfer is unchecked; the flags below decide
            // which transfers ProgressPage runs.
            m.ObjectDumpFileName = objectDumpFile;
            m.SchemeDumpFileName = schemeDumpFile;

            m.TransferCategoryData = _CheckBox_TransferCategoryData.Checked;
            m.TransferObjectData = _CheckBox_TransferObjectData.Checked;
        }

        /// <summary>
        /// Any action type other than Export gets the open dialog.
        /// </summary>
        private string _ChooseFile(string dialogTitle)
        {
            if (((Wizard)Master).ChoosedActionType == Wizard.ActionType.Export)
            {
                return _ChooseDestinationFile(dialogTitle);
            }
            else
            {
                return _ChooseSourceFile(dialogTitle);
            }
        }

        private string _ChooseDestinationFile(string dialogTitle)
        {
            // The dialog is created on first use and kept, so each later browse reuses the same
            // instance.
            if (null == _SaveFileDialog)
            {
                _SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            }

            return _Browse(_SaveFileDialog, dialogTitle);
        }

        private string _ChooseSourceFile(string dialogTitle)
        {
            if (null == _OpenFileDialog)
            {
                _OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            }

            return _Browse(_OpenFileDialog, dialogTitle);
        }

        /// <summary>
        /// Sets the title and an XML-only filter (display text and pattern are both *.xml). Returns
        /// the chosen path, or null unless the user confirmed with OK.
        /// </summary>
        private string _Browse(System.Windows.Forms.FileDialog dialog, string title)
        {
            dialog.Title = title;
            dialog.Filter = "*.xml|*.xml";
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return null;
            }

            return dialog.FileName;
        }

        /// <summary>
        /// A missing file returns false and sets Cancel on the caller's event args. An existing
        /// file leaves Cancel untouched, so an earlier failure still holds.
        /// </summary>
        private bool _CheckFileExists(string file, ref System.ComponentModel.CancelEventArgs e)
        {
            if (!System.IO.File.Exists(file))
            {
                e.Cancel = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans the characters in order and stops at the first one in the invalid set, setting
        /// Cancel and returning true. A name without one returns false and leaves Cancel as it was.
        /// </summary>
        private bool _CheckContainsInvalidChars(string fileName, ref System.ComponentModel.CancelEventArgs e)
        {
            char[] chars = fileName.ToCharArray();
            if (null == chars)
            {
                return false;
            }

            foreach (char c in chars)
            {
                if (_InvalidChars.ContainsKey(c))
                {
                    e.Cancel = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The warning is modal and owned by the wizard window; the page change is cancelled after
        /// it closes.
        /// </summary>
        private void _ShowFailMessageBox(string message, ref System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show
                (
                    Master,
                    message,
                    Resource.Error,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning
                );

            e.Cancel = true;
        }
        #endregion

        #region IActionsConfirmationPageSupplier Members

        /// <summary>
        /// Built on each read with one line per checked transfer: the resource label, a space, then
        /// the untrimmed text box text. Returns an empty array when neither box is checked.
        /// </summary>
        public string[] ActionConfirmationDescriptions
        {
            get
            {
                List<string> lines = new List<string>();

                if (_CheckBox_TransferObjectData.Checked)
                {
                    lines.Add(Resource.ObjectsDumpFile + " " + _ObjectDumpFileTextBox.Text);
                }

                if (_CheckBox_TransferCategoryData.Checked)
                {
                    lines.Add(Resource.SchemaDumpFile + " " + _SchemeDumpFileTextBox.Text);
                }

                return lines.ToArray();
            }
        }

        #endregion

        private void _SchemeDumpFileTextBox_TextChanged(object sender, EventArgs e)
        {
            // Passes the check box state so that invalid-character errors appear only for an
            // active transfer.
            _CheckValidFileName(_SchemeDumpFileTextBox, _CheckBox_TransferCategoryData.Checked);
        }

        private void _ObjectDumpFileTextBox_TextChanged(object sender, EventArgs e)
        {
            _CheckValidFileName(_ObjectDumpFileTextBox, _CheckBox_TransferObjectData.Checked);
        }

        /// <summary>
        /// Runs on every text change. An empty trimmed name turns the box light red whether or not
        /// the transfer is active. For Export with an active transfer, an invalid character sets
        /// the error icon and returns false. In every other case any earlier icon is cleared and
        /// true is returned. The local event args exist only because _CheckContainsInvalidChars
        /// needs one.
        /// </summary>
        private bool _CheckValidFileName(System.Windows.Forms.TextBox textBox, bool activeted)
        {
            Wizard m = Master as Wizard;

            string file = textBox.Text.Trim();

            if (string.IsNullOrEmpty(file))
            {
                textBox.BackColor = _ErrorColor;
            }
            else
            {
                textBox.BackColor = _BaseColor;
            }

            if (m.ChoosedActionType == Wizard.ActionType.Export && activeted)
            {
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                if (_CheckContainsInvalidChars(file, ref e))
                {
                    _ErrorProvider.SetError(textBox, Resource.NameContainsInvalidChars);
                    _ErrorProvider.SetIconPadding(textBox, -18);
                    return false;
                }
            }

            // An empty message removes the error icon.
            _ErrorProvider.SetError(textBox, string.Empty);
            return true;
        }

        private void _CheckBox_TransferObjectData_CheckedChanged(object sender, EventArgs e)
        {
            _RefreshObjectGroupState();
        }

        private void _CheckBox_TransferCategoryData_CheckedChanged(object sender, EventArgs e)
        {
            _RefreshCategoryGroupState();
        }

        private void _RefreshObjectGroupState()
        {
            _RefreshGroupState(_CheckBox_TransferObjectData, _ObjectDumpFileTextBox, _ChooseObjectDumpFileButton);
        }

        private void _RefreshCategoryGroupState()
        {
            _RefreshGroupState(_CheckBox_TransferCategoryData, _SchemeDumpFileTextBox, _ChooseSchemeDumpFileButton);
        }

        /// <summary>
        /// The text box and browse button are enabled exactly when the check box is checked.
        /// </summary>
        private void _RefreshGroupState(System.Windows.Forms.CheckBox checkBox, System.Windows.Forms.TextBox textBox, System.Windows.Forms.Button button)
        {
            if (checkBox.Checked)
            {
                textBox.Enabled = true;
                button.Enabled = true;
            }
            else
            {
                textBox.Enabled = false;
                button.Enabled = false;
            }
        }

        private void ChooseFilesPage_ShowPage(object sender, ShowEventArgs e)
        {
            Wizard m = Master as Wizard;
            // Without a Wizard master there is nothing to load, so the controls keep their current
            // values.
            if (null == m)
            {
                return;
            }

            // Setting the texts fires TextChanged, which reads the check boxes before they are
            // updated below.
            _ObjectDumpFileTextBox.Text = m.ObjectDumpFileName;
            _SchemeDumpFileTextBox.Text = m.SchemeDumpFileName;

            _CheckBox_TransferCategoryData.Checked = m.TransferCategoryData;
            // Assigning Checked raises CheckedChanged only when the value changes, so the group
            // state is refreshed explicitly here.
            _RefreshCategoryGroupState();

            _CheckBox_TransferObjectData.Checked = m.TransferObjectData;
            _RefreshObjectGroupState();
        }

    }
}
