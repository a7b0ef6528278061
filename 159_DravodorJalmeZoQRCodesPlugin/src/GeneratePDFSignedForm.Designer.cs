namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    partial class GeneratePDFSignedForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratePDFSignedForm));
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelHeader = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._NotDisplayTextOnQRCodeCheckBox = new System.Windows.Forms.CheckBox();
            this._FooterOnEachPageCheckBox = new System.Windows.Forms.CheckBox();
            this._SourceFilesControl = new Dravodor.JalmeZo.QRCodes.Plugin.SourceFilesControl();
            this._AddApprovalSheet = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Image = global::Dravodor.JalmeZo.QRCodes.Plugin.Resource.pdf_document;
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelHeader
            // 
            resources.ApplyResources(this._LabelHeader, "_LabelHeader");
            this._LabelHeader.Name = "_LabelHeader";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _NotDisplayTextOnQRCodeCheckBox
            // 
            resources.ApplyResources(this._NotDisplayTextOnQRCodeCheckBox, "_NotDisplayTextOnQRCodeCheckBox");
            this._NotDisplayTextOnQRCodeCheckBox.Name = "_NotDisplayTextOnQRCodeCheckBox";
            this._NotDisplayTextOnQRCodeCheckBox.UseVisualStyleBackColor = true;
            // 
            // _FooterOnEachPageCheckBox
            // 
            resources.ApplyResources(this._FooterOnEachPageCheckBox, "_FooterOnEachPageCheckBox");
            this._FooterOnEachPageCheckBox.Name = "_FooterOnEachPageCheckBox";
            this._FooterOnEachPageCheckBox.UseVisualStyleBackColor = true;
            // 
            // _SourceFilesControl
            // 
            resources.ApplyResources(this._SourceFilesControl, "_SourceFilesControl");
            this._SourceFilesControl.Name = "_SourceFilesControl";
            // 
            // _AddApprovalSheet
            // 
            resources.ApplyResources(this._AddApprovalSheet, "_AddApprovalSheet");
            this._AddApprovalSheet.Name = "_AddApprovalSheet";
            this._AddApprovalSheet.UseVisualStyleBackColor = true;
            // 
            // GeneratePDFSignedForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._AddApprovalSheet);
            this.Controls.Add(this._SourceFilesControl);
            this.Controls.Add(this._NotDisplayTextOnQRCodeCheckBox);
            this.Controls.Add(this._FooterOnEachPageCheckBox);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelHeader);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneratePDFSignedForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelHeader;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.CheckBox _NotDisplayTextOnQRCodeCheckBox;
        private System.Windows.Forms.CheckBox _FooterOnEachPageCheckBox;
        private SourceFilesControl _SourceFilesControl;
        private System.Windows.Forms.CheckBox _AddApprovalSheet;
    }
}
