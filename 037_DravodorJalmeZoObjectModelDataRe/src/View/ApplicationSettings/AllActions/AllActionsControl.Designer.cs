namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.AllActions
{
    partial class AllActionsControl
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllActionsControl));
            this.label1 = new System.Windows.Forms.Label();
            this._ActionsGridView = new System.Windows.Forms.DataGridView();
            this.HiddenColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.DisplayNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UniqueNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ApplyAllCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._ActionsGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ActionsGridView
            // 
            this._ActionsGridView.AllowUserToAddRows = false;
            this._ActionsGridView.AllowUserToDeleteRows = false;
            this._ActionsGridView.AllowUserToResizeColumns = false;
            this._ActionsGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._ActionsGridView, "_ActionsGridView");
            this._ActionsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ActionsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.HiddenColumn,
            this.IconColumn,
            this.DisplayNameColumn,
            this.DescriptionColumn,
            this.UniqueNameColumn});
            this._ActionsGridView.MultiSelect = false;
            this._ActionsGridView.Name = "_ActionsGridView";
            this._ActionsGridView.RowHeadersVisible = false;
            this._ActionsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ActionsGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ActionsGridView_CellContentClick);
            this._ActionsGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._ActionsGridView_EditingControlShowing);
            // 
            // HiddenColumn
            // 
            resources.ApplyResources(this.HiddenColumn, "HiddenColumn");
            this.HiddenColumn.Name = "HiddenColumn";
            this.HiddenColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // IconColumn
            // 
            resources.ApplyResources(this.IconColumn, "IconColumn");
            this.IconColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.IconColumn.Name = "IconColumn";
            // 
            // DisplayNameColumn
            // 
            resources.ApplyResources(this.DisplayNameColumn, "DisplayNameColumn");
            this.DisplayNameColumn.Name = "DisplayNameColumn";
            this.DisplayNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.DescriptionColumn, "DescriptionColumn");
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // UniqueNameColumn
            // 
            resources.ApplyResources(this.UniqueNameColumn, "UniqueNameColumn");
            this.UniqueNameColumn.Name = "UniqueNameColumn";
            this.UniqueNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _ApplyAllCheckBox
            // 
            resources.ApplyResources(this._ApplyAllCheckBox, "_ApplyAllCheckBox");
            this._ApplyAllCheckBox.Name = "_ApplyAllCheckBox";
            this._ApplyAllCheckBox.UseVisualStyleBackColor = true;
            this._ApplyAllCheckBox.CheckedChanged += new System.EventHandler(this._ApplyAllCheckBox_CheckedChanged);
            // 
            // AllActionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ApplyAllCheckBox);
            this.Controls.Add(this._ActionsGridView);
            this.Controls.Add(this.label1);
            this.Name = "AllActionsControl";
            ((System.ComponentModel.ISupportInitialize)(this._ActionsGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView _ActionsGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn HiddenColumn;
        private System.Windows.Forms.DataGridViewImageColumn IconColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UniqueNameColumn;
        private System.Windows.Forms.CheckBox _ApplyAllCheckBox;
    }
}
