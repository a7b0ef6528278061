namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    partial class WelcomePage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this._Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _Label
            // 
            resources.ApplyResources(this._Label, "_Label");
            this._Label.Name = "_Label";
            // 
            // WelcomePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Label);
            this.Name = "WelcomePage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.Controls.SetChildIndex(this._Label, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label _Label;
    }
}
