using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard.Pages
{
    /// <summary>
    /// Last wizard page, marked Finished in the designer code. It offers a link that opens the
    /// export folder.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class FinishPage : Page
    {
        public FinishPage()
        {
            InitializeComponent();
        }

        private SelectPathPage _SelectPathPage;
        /// <summary>
        /// The path is read from the SelectPathPage at click time, so it is the folder the files
        /// were written to. Starting a process on a directory path lets the shell open it in the
        /// default file browser.
        /// </summary>
        private void _OpenFolderLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _SelectPathPage = (SelectPathPage)GetPreviousPage(typeof(SelectPathPage));
            var info = new System.Diagnostics.ProcessStartInfo {FileName = _SelectPathPage.DirectoryPath};
            using (var process = new System.Diagnostics.Process {StartInfo = info})
                process.Start();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this._OpenFolderLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _OpenFolderLinkLabel
            // 
            resources.ApplyResources(this._OpenFolderLinkLabel, "_OpenFolderLinkLabel");
            this._OpenFolderLinkLabel.Name = "_OpenFolderLinkLabel";
            this._OpenFolderLinkLabel.TabStop = true;
            this._OpenFolderLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._OpenFolderLinkLabel_LinkClicked);
            // 
            // FinishPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._OpenFolderLinkLabel);
            this.Finished = true;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.Controls.SetChildIndex(this._OpenFolderLinkLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel _OpenFolderLinkLabel;
    }
}
