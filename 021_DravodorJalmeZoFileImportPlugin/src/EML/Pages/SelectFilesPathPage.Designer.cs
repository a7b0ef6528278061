namespace Dravodor.JalmeZo.FileImport.Plugin.EML.Pages
{
    partial class SelectFilesPathPage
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
            this._FilesPathTextBox = new System.Windows.Forms.TextBox();
            this._ChoiceButton = new System.Windows.Forms.Button();
            this._OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // _FilesPathTextBox
            // 
            this._FilesPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._FilesPathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._FilesPathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this._FilesPathTextBox.Location = new System.Drawing.Point(59, 133);
            this._FilesPathTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._FilesPathTextBox.Name = "_FilesPathTextBox";
            this._FilesPathTextBox.Size = new System.Drawing.Size(473, 22);
            this._FilesPathTextBox.TabIndex = 1;
            // 
            // _ChoiceButton
            // 
            this._ChoiceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ChoiceButton.Image = global::Dravodor.JalmeZo.FileImport.Plugin.Resource.image_OpenFolder;
            this._ChoiceButton.Location = new System.Drawing.Point(541, 130);
            this._ChoiceButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._ChoiceButton.Name = "_ChoiceButton";
            this._ChoiceButton.Size = new System.Drawing.Size(32, 28);
            this._ChoiceButton.TabIndex = 2;
            this._ChoiceButton.UseVisualStyleBackColor = true;
            this._ChoiceButton.Click += new System.EventHandler(this._ChoiceButton_Click);
            // 
            // _OpenFileDialog
            // 
            this._OpenFileDialog.Multiselect = true;
            // 
            // SelectFilesPathPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._FilesPathTextBox);
            this.Controls.Add(this._ChoiceButton);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "SelectFilesPathPage";
            this.Size = new System.Drawing.Size(629, 290);
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectFilesPathPage_ShowPage);
            this.Controls.SetChildIndex(this._ChoiceButton, 0);
            this.Controls.SetChildIndex(this._FilesPathTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox _FilesPathTextBox;
        private System.Windows.Forms.Button _ChoiceButton;
        private System.Windows.Forms.OpenFileDialog _OpenFileDialog;
    }
}
