/*
 * Lets the user type or browse for the folder the export is written to, and keeps the wizard's
 * Next button enabled only while that folder is usable. Typing, browsing and showing the page all
 * run the same check, which also tints the text box with an error color. Later pages read the
 * cleaned path through DirectoryPath. The last browsed folder is kept on the ExportWizzard, so the
 * folder dialog reopens there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard.Pages
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class SelectPathPage : Page
    {
        public SelectPathPage()
        {
            InitializeComponent();
            _BaseColor = _TextBox_Path.BackColor;
            // The error color keeps full red and divides green and blue by 1.4, truncated; a white
            // base (255,255,255) gives (255,182,182).
            _ErrorColor = Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
        }

        private void _Button_SelecetPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog saveFileDialog = new FolderBrowserDialog())
            {
                // The cast yields null when the page is hosted by another master, and both uses of
                // it below are then skipped.
                ExportWizzard exportWizzard = Master as ExportWizzard;
                if (!ReferenceEquals(exportWizzard, null) && !string.IsNullOrEmpty(exportWizzard.SaveRoutesTemplatePath))
                    saveFileDialog.SelectedPath = exportWizzard.SaveRoutesTemplatePath;
                // On cancel the text box keeps its previous value.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                // Setting the text raises TextChanged, which re-runs the folder check.
                _TextBox_Path.Text = saveFileDialog.SelectedPath;

                if (!ReferenceEquals(exportWizzard, null))
                    exportWizzard.SaveRoutesTemplatePath = _TextBox_Path.Text;
            }
        }

        private void _TextBox_Path_TextChanged(object sender, EventArgs e)
        {
            _CheckErrors();
        }

        public string DirectoryPath
        {
            get
            {
                // Surrounding blanks and trailing backslashes are removed, so " C:\Exports\ "
                // becomes "C:\Exports". A drive root keeps one backslash, so "C:\" stays "C:\".
                string path = _TextBox_Path.Text.Trim().TrimEnd('\\');
                return path.EndsWith(":") ? path + "\\" : path;
            }
        }

        private void _CheckErrors()
        {
            string path = DirectoryPath;
            bool isPathOk; 
            try
            {
                // A path passes if the folder exists or if its parent exists, so a new folder
                // under an existing one is accepted; for example "C:\Exports\New" is valid when
                // "C:\Exports" exists. Malformed paths that make these calls throw are treated as
                // invalid.
                isPathOk = !string.IsNullOrEmpty(path) && (Directory.Exists(path) || Directory.Exists(Path.GetDirectoryName(path)));
            }
            catch (Exception)
            {
                isPathOk = false;
            }
            if (isPathOk)
            {
                _TextBox_Path.BackColor = _BaseColor;
                Master.NextEnabled = true;
            }
            else
            {
                _TextBox_Path.BackColor = _ErrorColor;
                Master.NextEnabled = false;
            }
        }
        
        /// <summary>
        /// Re-checks on each display, so the Next button matches the current text when the user
        /// returns to this page.
        /// </summary>
        private void SelectPathPage_ShowPage(object sender, ShowEventArgs e)
        {
            _CheckErrors();
        }


        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!ReferenceEquals(components, null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPathPage));
            this._TextBox_Path = new System.Windows.Forms.TextBox();
            this._Button_SelecetPath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _TextBox_Path
            // 
            resources.ApplyResources(this._TextBox_Path, "_TextBox_Path");
            this._TextBox_Path.Name = "_TextBox_Path";
            this._TextBox_Path.TextChanged += new System.EventHandler(this._TextBox_Path_TextChanged);
            // 
            // _Button_SelecetPath
            // 
            resources.ApplyResources(this._Button_SelecetPath, "_Button_SelecetPath");
            this._Button_SelecetPath.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageFileOpen;
            this._Button_SelecetPath.Name = "_Button_SelecetPath";
            this._Button_SelecetPath.UseVisualStyleBackColor = true;
            this._Button_SelecetPath.Click += new System.EventHandler(this._Button_SelecetPath_Click);
            // 
            // SelectPathPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Button_SelecetPath);
            this.Controls.Add(this._TextBox_Path);
            this.Name = "SelectPathPage";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectPathPage_ShowPage);
            this.Controls.SetChildIndex(this._TextBox_Path, 0);
            this.Controls.SetChildIndex(this._Button_SelecetPath, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Color _BaseColor;
        private Color _ErrorColor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _TextBox_Path;
        private System.Windows.Forms.Button _Button_SelecetPath;
    }
}
