namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
    partial class ExportWizzard
    {
        //<summary>
        // Required designer variable.
        //</summary>
        private System.ComponentModel.IContainer components = null;

        //<summary>
        // Clean up any resources being used.
        //</summary>
        //<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_ObjectContainer != null)
                {
                    ObjectContainer.RevertOverrideColumns();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        //<summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        //</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWizzard));
            this.SelectExportTypePage = new Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages.SelectExportTypePage();
            this.ExportToExcelPage = new Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages.ExportToExcelPage();
            this.ExportAttachmentPage = new Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages.ExportAttachmentsPage();
            this.FinishPage = new Dravodor.FUIS.Wizard.Blocks.FinishPage();
            this.ProgressPage = new Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages.ProgressPage();
            this.ExportEMLPages = new Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages.ExportEMLPage();
            this.Header.SuspendLayout();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            this.Header.BackgroundImage = null;
            // 
            // m_wizPages
            // 
            resources.ApplyResources(this.m_wizPages, "m_wizPages");
            this.m_wizPages.Font = null;
            this.m_wizPages.DoubleBuffered = true;
            this.m_wizPages.Pages.AddRange(new Dravodor.FUIS.Wizard.Page[] {
            this.SelectExportTypePage,
            this.ExportToExcelPage,
            this.ExportAttachmentPage,
            this.ExportEMLPages,
            this.FinishPage});
            this.m_wizPages.PageSelectedIndexChanged += new System.EventHandler(this.FileImportWizzard_PageSelectedIndexChanged);
            // 
            // SelectExportTypePage
            // 
            resources.ApplyResources(this.SelectExportTypePage, "SelectExportTypePage");
            this.SelectExportTypePage.HelpText = null;
            this.SelectExportTypePage.Margin = new System.Windows.Forms.Padding(0);
            // 
            // ExportToExcelPage
            // 
            resources.ApplyResources(this.ExportToExcelPage, "ExportToExcelPage");
            this.ExportToExcelPage.HelpText = null;
            // 
            // ExportAttachmentPage
            // 
            resources.ApplyResources(this.ExportAttachmentPage, "ExportAttachmentPage");
            this.ExportAttachmentPage.HelpText = null;
            // 
            // FinishPage
            // 
            resources.ApplyResources(this.FinishPage, "FinishPage");
            this.FinishPage.HelpText = null;
            // 
            // ProgressPage
            // 
            this.ProgressPage.bUniqFieldName = false;
            resources.ApplyResources(this.ProgressPage, "ProgressPage");
            this.ProgressPage.HelpText = null;
            // 
            // ExportEMLPages
            // 
            resources.ApplyResources(this.ExportEMLPages, "ExportEMLPages");
            this.ExportEMLPages.HelpText = null;
            // 
            // FileExportWizzard
            // 
            resources.ApplyResources(this, "$this");
            this.DoubleBuffered = true;
            this.Name = "FileExportWizzard";
            this.Header.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Pages.ProgressPage ProgressPage;
        private Pages.ExportToExcelPage ExportToExcelPage;
        private Pages.ExportAttachmentsPage ExportAttachmentPage;
        private Pages.SelectExportTypePage SelectExportTypePage;
        private Dravodor.FUIS.Wizard.Blocks.FinishPage FinishPage;
        private Pages.ExportEMLPage ExportEMLPages;


    }
}
