namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages
{
    partial class SelectExportTypePage
    {
        //<summary>
        // Required designer variable.
        //</summary>
        private System.ComponentModel.IContainer components = null;

        //<summary>
        // Clean up any resources being used.
        //</summary>
        //<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        //<summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        //</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectExportTypePage));
            this._RadioButton_ExportAttachments = new System.Windows.Forms.RadioButton();
            this._RadioButton_ExportToExcel = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _RadioButton_ExportAttachments
            // 
            this._RadioButton_ExportAttachments.AccessibleDescription = null;
            this._RadioButton_ExportAttachments.AccessibleName = null;
            resources.ApplyResources(this._RadioButton_ExportAttachments, "_RadioButton_ExportAttachments");
            this._RadioButton_ExportAttachments.BackgroundImage = null;
            this._RadioButton_ExportAttachments.Name = "_RadioButton_ExportAttachments";
            this._RadioButton_ExportAttachments.UseVisualStyleBackColor = true;
            // 
            // _RadioButton_ExportToExcel
            // 
            this._RadioButton_ExportToExcel.AccessibleDescription = null;
            this._RadioButton_ExportToExcel.AccessibleName = null;
            resources.ApplyResources(this._RadioButton_ExportToExcel, "_RadioButton_ExportToExcel");
            this._RadioButton_ExportToExcel.BackgroundImage = null;
            this._RadioButton_ExportToExcel.Checked = true;
            this._RadioButton_ExportToExcel.Name = "_RadioButton_ExportToExcel";
            this._RadioButton_ExportToExcel.TabStop = true;
            this._RadioButton_ExportToExcel.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._RadioButton_ExportAttachments);
            this.Controls.Add(this._RadioButton_ExportToExcel);
            this.Font = null;
            this.Name = "SelectExportTypePage";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectExportTypePage_ShowPage);
            this.ValidatedPage += new System.EventHandler(this.SelectPage_ValidatedPage);
            this.Controls.SetChildIndex(this._RadioButton_ExportToExcel, 0);
            this.Controls.SetChildIndex(this._RadioButton_ExportAttachments, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RadioButton _RadioButton_ExportToExcel;
        private System.Windows.Forms.RadioButton _RadioButton_ExportAttachments;
    }
}
