namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    partial class ManagementForm
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождение используемых ресурсов.
        /// </summary>
        /// <param name="disposing">Признак освобождения управляемых ресурсов.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
            this._DateFromUploadDocumentsCheckBox = new System.Windows.Forms.CheckBox();
            this._DateFromUploadDocumentsLabel = new System.Windows.Forms.Label();
            this._DateFromUploadDocumentsPicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // _DateFromUploadDocumentsCheckBox
            // 
            resources.ApplyResources(this._DateFromUploadDocumentsCheckBox, "_DateFromUploadDocumentsCheckBox");
            this._DateFromUploadDocumentsCheckBox.Name = "_DateFromUploadDocumentsCheckBox";
            this._DateFromUploadDocumentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _DateFromUploadDocumentsLabel
            // 
            resources.ApplyResources(this._DateFromUploadDocumentsLabel, "_DateFromUploadDocumentsLabel");
            this._DateFromUploadDocumentsLabel.Name = "_DateFromUploadDocumentsLabel";
            // 
            // _DateFromUploadDocumentsPicker
            // 
            resources.ApplyResources(this._DateFromUploadDocumentsPicker, "_DateFromUploadDocumentsPicker");
            this._DateFromUploadDocumentsPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._DateFromUploadDocumentsPicker.Name = "_DateFromUploadDocumentsPicker";
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DateFromUploadDocumentsPicker);
            this.Controls.Add(this._DateFromUploadDocumentsLabel);
            this.Controls.Add(this._DateFromUploadDocumentsCheckBox);
            this.Name = "ManagementForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _DateFromUploadDocumentsCheckBox;
        private System.Windows.Forms.Label _DateFromUploadDocumentsLabel;
        private System.Windows.Forms.DateTimePicker _DateFromUploadDocumentsPicker;
    }
}
