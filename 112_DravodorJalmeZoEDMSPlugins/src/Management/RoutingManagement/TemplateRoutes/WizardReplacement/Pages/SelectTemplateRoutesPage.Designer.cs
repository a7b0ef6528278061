namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    partial class SelectTemplateRoutesPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTemplateRoutesPage));
            this._RoutesListView = new System.Windows.Forms.ListView();
            this._NameColumn = new System.Windows.Forms.ColumnHeader();
            this._IDColumn = new System.Windows.Forms.ColumnHeader();
            this._SaveToFileButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _RoutesListView
            // 
            resources.ApplyResources(this._RoutesListView, "_RoutesListView");
            this._RoutesListView.CheckBoxes = true;
            this._RoutesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._NameColumn,
            this._IDColumn});
            this._RoutesListView.FullRowSelect = true;
            this._RoutesListView.HideSelection = false;
            this._RoutesListView.MultiSelect = false;
            this._RoutesListView.Name = "_RoutesListView";
            this._RoutesListView.UseCompatibleStateImageBehavior = false;
            this._RoutesListView.View = System.Windows.Forms.View.Details;
            // 
            // _NameColumn
            // 
            resources.ApplyResources(this._NameColumn, "_NameColumn");
            // 
            // _IDColumn
            // 
            resources.ApplyResources(this._IDColumn, "_IDColumn");
            // 
            // _SaveToFileButton
            // 
            resources.ApplyResources(this._SaveToFileButton, "_SaveToFileButton");
            this._SaveToFileButton.Name = "_SaveToFileButton";
            this._SaveToFileButton.UseVisualStyleBackColor = true;
            this._SaveToFileButton.Click += new System.EventHandler(this._SaveToFileButton_Click);
            // 
            // SelectTemplateRoutesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SaveToFileButton);
            this.Controls.Add(this._RoutesListView);
            this.Name = "SelectTemplateRoutesPage";
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectTemplateRoutesPage_PageShown);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectTemplateRoutesPage_ValidatePage);
            this.Controls.SetChildIndex(this._RoutesListView, 0);
            this.Controls.SetChildIndex(this._SaveToFileButton, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView _RoutesListView;
        private System.Windows.Forms.ColumnHeader _NameColumn;
        private System.Windows.Forms.ColumnHeader _IDColumn;
        private System.Windows.Forms.Button _SaveToFileButton;
    }
}
