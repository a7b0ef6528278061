/*
 * Final wizard page; its designer code loads texts from resources and marks it as the finished
 * page with the exterior layout, and it holds no logic of its own.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension;


namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.Pages
{
    internal class FinishPage : Dravodor.FUIS.Wizard.Page
    {
        private System.ComponentModel.IContainer components;

        public FinishPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Finished = true;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
