/*
 * Applies localized resources to the top panel, logo, bottom panel and form, and sets the side
 * banner while layout is suspended, then loads saved component settings; Dispose frees
 * designer-held components before base cleanup.
 */
namespace Dravodor.JalmeZo.GenderApplyer.Plugin
{
    partial class GenderApplyerWizard
    {
        #region Vorhandenen Code von DOTNET-Komponenten-Designer verwalteter Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components starts as null and InitializeComponent never assigns it, so this check
            // skips disposal in that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenderApplyerWizard));
            this.WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardTop
            // 
            this.WizardTop.AccessibleDescription = null;
            this.WizardTop.AccessibleName = null;
            resources.ApplyResources(this.WizardTop, "WizardTop");
            this.WizardTop.BackgroundImage = null;
            this.WizardTop.Font = null;
            // 
            // LogoPictureBox
            // 
            this.LogoPictureBox.AccessibleDescription = null;
            this.LogoPictureBox.AccessibleName = null;
            resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
            this.LogoPictureBox.BackgroundImage = null;
            this.LogoPictureBox.Font = null;
            this.LogoPictureBox.ImageLocation = null;
            // 
            // BottomPanel
            // 
            this.BottomPanel.AccessibleDescription = null;
            this.BottomPanel.AccessibleName = null;
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            this.BottomPanel.BackgroundImage = null;
            this.BottomPanel.Font = null;
            // 
            // GenderApplyerWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "GenderApplyerWizard";
            this.SideBarImage = global::Dravodor.JalmeZo.GenderApplyer.Plugin.Resource.Side_banner;
            this.SideBarLogo = null;
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
