/*
 * Lets the user pick one or more EML files through a multi-select open dialog. The chosen paths
 * are stored on the owning Wizard for the progress page and shown, joined by semicolons, in a
 * read-only text box. Whether that box is empty decides if Next is enabled.
 */
using Dravodor.FUIS.Wizard;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.FileImport.Plugin.EML.Pages
{
    [Browsable(false), ToolboxItem(false)]
    public partial class SelectFilesPathPage : Page
    {
        #region Конструкторы
        public SelectFilesPathPage()
        {
            InitializeComponent();
            this.PageTitle = Resource.SelectImportFiles;
            this.PageDescription = string.Empty;
            // Read-only, so the box only ever holds what the dialog returned.
            _FilesPathTextBox.ReadOnly = true;

            _OpenFileDialog.Filter = Resource.OpenFileDialogFilter;
        }
        #endregion Конструкторы

        #region События формы
        private void _ChoiceButton_Click(object sender, EventArgs e)
        {
            var wizard = Master as Wizard;
            if (wizard == null)
            {
                return;
            }

            if (_OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A cancelled dialog keeps the earlier selection; the wizard gets the array, and
                // the joined text is only for display.
                wizard.SelectFilesPath = _OpenFileDialog.FileNames;
                _FilesPathTextBox.Text = string.Join(";", _OpenFileDialog.FileNames);
            }

            _CheckErrors();
        }
        #endregion События формы

        #region Методы
        private void _CheckErrors()
        {
            if (_FilesPathTextBox.Text == string.Empty)
            {
                Master.NextEnabled = false;
            }
            else
            {
                Master.NextEnabled = true;
            }
        }
        #endregion Методы

        private void SelectFilesPathPage_ShowPage(object sender, ShowEventArgs e)
        {
            // Checked again on every show, so returning to this page restores the Next state.
            _CheckErrors();
        }
    }
}
