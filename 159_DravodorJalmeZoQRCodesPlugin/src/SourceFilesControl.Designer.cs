namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    partial class SourceFilesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceFilesControl));
            this._FilesListView = new System.Windows.Forms.ListView();
            this._AttachNameColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _FilesListView
            // 
            this._FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._AttachNameColumn});
            resources.ApplyResources(this._FilesListView, "_FilesListView");
            this._FilesListView.FullRowSelect = true;
            this._FilesListView.GridLines = true;
            this._FilesListView.HideSelection = false;
            this._FilesListView.MultiSelect = false;
            this._FilesListView.Name = "_FilesListView";
            this._FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._FilesListView.UseCompatibleStateImageBehavior = false;
            this._FilesListView.View = System.Windows.Forms.View.Details;
            // 
            // _AttachNameColumn
            // 
            resources.ApplyResources(this._AttachNameColumn, "_AttachNameColumn");
            // 
            // SourceFilesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._FilesListView);
            this.Name = "SourceFilesControl";
            this.Resize += new System.EventHandler(this.SourceFilesControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView _FilesListView;
        private System.Windows.Forms.ColumnHeader _AttachNameColumn;
    }
}
