using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    partial class SelectingFileForComparisonForm {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.ListView _FilesListView;
        private System.Windows.Forms.ColumnHeader _FileNameHeader;
        private System.Windows.Forms.ColumnHeader _CreationDateHeader;
        private System.Windows.Forms.ColumnHeader _ExecutorHeader;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectingFileForComparisonForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._FilesListView = new System.Windows.Forms.ListView();
            this._FileNameHeader = new System.Windows.Forms.ColumnHeader();
            this._CreationDateHeader = new System.Windows.Forms.ColumnHeader();
            this._ExecutorHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _FilesListView
            // 
            resources.ApplyResources(this._FilesListView, "_FilesListView");
            this._FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._FileNameHeader,
            this._CreationDateHeader,
            this._ExecutorHeader});
            this._FilesListView.FullRowSelect = true;
            this._FilesListView.HideSelection = false;
            this._FilesListView.MultiSelect = false;
            this._FilesListView.Name = "_FilesListView";
            this._FilesListView.UseCompatibleStateImageBehavior = false;
            this._FilesListView.View = System.Windows.Forms.View.Details;
            // 
            // _FileNameHeader
            // 
            resources.ApplyResources(this._FileNameHeader, "_FileNameHeader");
            // 
            // _CreationDateHeader
            // 
            resources.ApplyResources(this._CreationDateHeader, "_CreationDateHeader");
            // 
            // _ExecutorHeader
            // 
            resources.ApplyResources(this._ExecutorHeader, "_ExecutorHeader");
            // 
            // SelectingFileForComparisonForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._FilesListView);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectingFileForComparisonForm";
            this.Load += new System.EventHandler(this.SelectingFileForComparisonForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
