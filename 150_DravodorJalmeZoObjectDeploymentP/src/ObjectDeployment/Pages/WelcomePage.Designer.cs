namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this.label1 = new System.Windows.Forms.Label();
            this._CheckBoxEnableContextMenu = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _CheckBoxEnableContextMenu
            // 
            resources.ApplyResources(this._CheckBoxEnableContextMenu, "_CheckBoxEnableContextMenu");
            this._CheckBoxEnableContextMenu.Name = "_CheckBoxEnableContextMenu";
            this._CheckBoxEnableContextMenu.UseVisualStyleBackColor = true;
            // 
            // WelcomePage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._CheckBoxEnableContextMenu);
            this.Controls.Add(this.label1);
            this.Name = "WelcomePage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this._CheckBoxEnableContextMenu, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox _CheckBoxEnableContextMenu;
    }
}
