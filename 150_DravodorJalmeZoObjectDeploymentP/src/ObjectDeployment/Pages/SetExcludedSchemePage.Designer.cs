namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class SetExcludedSchemePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetExcludedSchemePage));
            this._ExcludedCategoriesContainer = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.SuspendLayout();
            // 
            // _ExcludedCategoriesContainer
            // 
            resources.ApplyResources(this._ExcludedCategoriesContainer, "_ExcludedCategoriesContainer");
            this._ExcludedCategoriesContainer.Name = "_ExcludedCategoriesContainer";
            // 
            // SetExcludedSchemePage
            // 
            this.Controls.Add(this._ExcludedCategoriesContainer);
            this.Name = "SetExcludedSchemePage";
            resources.ApplyResources(this, "$this");
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SetExcludedSchemePage_PageShown);
            this.ValidatedPage += new System.EventHandler(this.SetExcludedSchemePage_ValidatedPage);
            this.Controls.SetChildIndex(this._ExcludedCategoriesContainer, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ExcludedCategoriesContainer;
    }
}
