/*
 * Options page that passes the subfolder choice to the progress step. Each time it is shown, it
 * displays a help hint when the folder page's category detector says extended properties are not
 * imported.
 */
using System;
using Dravodor.FUIS.Wizard;
using DS;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
    internal partial class ImportOptionsPage : Page
    {
        public ImportOptionsPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Надо ли импортировать из подпапок
        /// </summary>
        public bool ImportFromSubFolders
        {
            // Read by ProgressPage.Perform; the designer checks the box by default, so subfolders
            // are included unless cleared.
            get { return this._CheckBoxImportFromSubFolders.Checked; }
        } //method

        private void _LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Culture names containing "ru" or "uk" get the Russian help page; any failure to
                // start the process is swallowed.
                if (System.Globalization.CultureInfo.CurrentCulture.Name.Contains("ru") || System.Globalization.CultureInfo.CurrentCulture.Name.Contains("uk"))
                    System.Diagnostics.Process.Start("https://help-ru.example/articles/import-files#library");
                else
                    System.Diagnostics.Process.Start("https://help.example/articles/import-files#library");
            }
            catch (Exception) { }
        }

        private void ImportOptionsPage_ShowPage(object sender, ShowEventArgs e)
        {
            var unchecked_Checkbox = !((SelectFolderPage)this.Master.GetPage(typeof(SelectFolderPage))).CategoryDetector.ImportExtendedProperties;
            _LabelHint.Visible = unchecked_Checkbox;
            _PictureBoxHint.Visible = unchecked_Checkbox;
            _LinkLabel.Visible = unchecked_Checkbox;
        }
    } // class
} // namespace
