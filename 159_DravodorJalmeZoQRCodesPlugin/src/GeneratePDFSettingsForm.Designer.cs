namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    partial class GeneratePDFSettingsForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratePDFSettingsForm));
            this._InfoFilesLabel = new System.Windows.Forms.Label();
            this._WordPictureBox = new System.Windows.Forms.PictureBox();
            this._WordFilesListView = new System.Windows.Forms.ListView();
            this._AttachNameColumn = new System.Windows.Forms.ColumnHeader();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._ActionsGroupBox = new System.Windows.Forms.GroupBox();
            this._DeleteCheckBox = new System.Windows.Forms.CheckBox();
            this._SaveToCardRadioButton = new System.Windows.Forms.RadioButton();
            this._OpenRadioButton = new System.Windows.Forms.RadioButton();
            this._SaveToClipboardRadioButton = new System.Windows.Forms.RadioButton();
            this._SendByMailRadioButton = new System.Windows.Forms.RadioButton();
            this._CertificateTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._FooterOnEachPageCheckBox = new System.Windows.Forms.CheckBox();
            this._NotDisplayTextOnQRCodeCheckBox = new System.Windows.Forms.CheckBox();
            this._AddListOfApprovalCheckBox = new System.Windows.Forms.CheckBox();
            this._CheckBoxAddAllDigitalSignsQRCodes = new System.Windows.Forms.CheckBox();
            this._CheckBoxIncludeSignatureQRCode = new System.Windows.Forms.CheckBox();
            this._ButtonAdvSettings = new System.Windows.Forms.Button();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._CheckBoxAddOrgNameToQR = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._WordPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._ActionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // _InfoFilesLabel
            // 
            resources.ApplyResources(this._InfoFilesLabel, "_InfoFilesLabel");
            this._InfoFilesLabel.Name = "_InfoFilesLabel";
            this._ToolTip.SetToolTip(this._InfoFilesLabel, resources.GetString("_InfoFilesLabel.ToolTip"));
            // 
            // _WordPictureBox
            // 
            resources.ApplyResources(this._WordPictureBox, "_WordPictureBox");
            this._WordPictureBox.Image = global::Dravodor.JalmeZo.QRCodes.Plugin.Resource.Word_image;
            this._WordPictureBox.Name = "_WordPictureBox";
            this._WordPictureBox.TabStop = false;
            this._ToolTip.SetToolTip(this._WordPictureBox, resources.GetString("_WordPictureBox.ToolTip"));
            // 
            // _WordFilesListView
            // 
            resources.ApplyResources(this._WordFilesListView, "_WordFilesListView");
            this._WordFilesListView.CheckBoxes = true;
            this._WordFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._AttachNameColumn});
            this._WordFilesListView.FullRowSelect = true;
            this._WordFilesListView.GridLines = true;
            this._WordFilesListView.HideSelection = false;
            this._WordFilesListView.MultiSelect = false;
            this._WordFilesListView.Name = "_WordFilesListView";
            this._WordFilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._ToolTip.SetToolTip(this._WordFilesListView, resources.GetString("_WordFilesListView.ToolTip"));
            this._WordFilesListView.UseCompatibleStateImageBehavior = false;
            this._WordFilesListView.View = System.Windows.Forms.View.Details;
            // 
            // _AttachNameColumn
            // 
            resources.ApplyResources(this._AttachNameColumn, "_AttachNameColumn");
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._ToolTip.SetToolTip(this._CancelButton, resources.GetString("_CancelButton.ToolTip"));
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._ToolTip.SetToolTip(this._OKButton, resources.GetString("_OKButton.ToolTip"));
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Dravodor.JalmeZo.QRCodes.Plugin.Resource.Signature_image;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this._ToolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // _ActionsGroupBox
            // 
            resources.ApplyResources(this._ActionsGroupBox, "_ActionsGroupBox");
            this._ActionsGroupBox.Controls.Add(this._DeleteCheckBox);
            this._ActionsGroupBox.Controls.Add(this._SaveToCardRadioButton);
            this._ActionsGroupBox.Controls.Add(this._OpenRadioButton);
            this._ActionsGroupBox.Controls.Add(this._SaveToClipboardRadioButton);
            this._ActionsGroupBox.Controls.Add(this._SendByMailRadioButton);
            this._ActionsGroupBox.Name = "_ActionsGroupBox";
            this._ActionsGroupBox.TabStop = false;
            this._ToolTip.SetToolTip(this._ActionsGroupBox, resources.GetString("_ActionsGroupBox.ToolTip"));
            // 
            // _DeleteCheckBox
            // 
            resources.ApplyResources(this._DeleteCheckBox, "_DeleteCheckBox");
            this._DeleteCheckBox.Name = "_DeleteCheckBox";
            this._ToolTip.SetToolTip(this._DeleteCheckBox, resources.GetString("_DeleteCheckBox.ToolTip"));
            this._DeleteCheckBox.UseVisualStyleBackColor = true;
            // 
            // _SaveToCardRadioButton
            // 
            resources.ApplyResources(this._SaveToCardRadioButton, "_SaveToCardRadioButton");
            this._SaveToCardRadioButton.Name = "_SaveToCardRadioButton";
            this._SaveToCardRadioButton.TabStop = true;
            this._ToolTip.SetToolTip(this._SaveToCardRadioButton, resources.GetString("_SaveToCardRadioButton.ToolTip"));
            this._SaveToCardRadioButton.UseVisualStyleBackColor = true;
            // 
            // _OpenRadioButton
            // 
            resources.ApplyResources(this._OpenRadioButton, "_OpenRadioButton");
            this._OpenRadioButton.Checked = true;
            this._OpenRadioButton.Name = "_OpenRadioButton";
            this._OpenRadioButton.TabStop = true;
            this._ToolTip.SetToolTip(this._OpenRadioButton, resources.GetString("_OpenRadioButton.ToolTip"));
            this._OpenRadioButton.UseVisualStyleBackColor = true;
            // 
            // _SaveToClipboardRadioButton
            // 
            resources.ApplyResources(this._SaveToClipboardRadioButton, "_SaveToClipboardRadioButton");
            this._SaveToClipboardRadioButton.Name = "_SaveToClipboardRadioButton";
            this._ToolTip.SetToolTip(this._SaveToClipboardRadioButton, resources.GetString("_SaveToClipboardRadioButton.ToolTip"));
            this._SaveToClipboardRadioButton.UseVisualStyleBackColor = true;
            // 
            // _SendByMailRadioButton
            // 
            resources.ApplyResources(this._SendByMailRadioButton, "_SendByMailRadioButton");
            this._SendByMailRadioButton.Name = "_SendByMailRadioButton";
            this._ToolTip.SetToolTip(this._SendByMailRadioButton, resources.GetString("_SendByMailRadioButton.ToolTip"));
            this._SendByMailRadioButton.UseVisualStyleBackColor = true;
            // 
            // _CertificateTextBox
            // 
            resources.ApplyResources(this._CertificateTextBox, "_CertificateTextBox");
            this._CertificateTextBox.Name = "_CertificateTextBox";
            this._CertificateTextBox.ReadOnly = true;
            this._ToolTip.SetToolTip(this._CertificateTextBox, resources.GetString("_CertificateTextBox.ToolTip"));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::Dravodor.JalmeZo.QRCodes.Plugin.Resource.Actions_image;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this._ToolTip.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // _FooterOnEachPageCheckBox
            // 
            resources.ApplyResources(this._FooterOnEachPageCheckBox, "_FooterOnEachPageCheckBox");
            this._FooterOnEachPageCheckBox.Name = "_FooterOnEachPageCheckBox";
            this._ToolTip.SetToolTip(this._FooterOnEachPageCheckBox, resources.GetString("_FooterOnEachPageCheckBox.ToolTip"));
            this._FooterOnEachPageCheckBox.UseVisualStyleBackColor = true;
            // 
            // _NotDisplayTextOnQRCodeCheckBox
            // 
            resources.ApplyResources(this._NotDisplayTextOnQRCodeCheckBox, "_NotDisplayTextOnQRCodeCheckBox");
            this._NotDisplayTextOnQRCodeCheckBox.Name = "_NotDisplayTextOnQRCodeCheckBox";
            this._ToolTip.SetToolTip(this._NotDisplayTextOnQRCodeCheckBox, resources.GetString("_NotDisplayTextOnQRCodeCheckBox.ToolTip"));
            this._NotDisplayTextOnQRCodeCheckBox.UseVisualStyleBackColor = true;
            // 
            // _AddListOfApprovalCheckBox
            // 
            resources.ApplyResources(this._AddListOfApprovalCheckBox, "_AddListOfApprovalCheckBox");
            this._AddListOfApprovalCheckBox.Name = "_AddListOfApprovalCheckBox";
            this._ToolTip.SetToolTip(this._AddListOfApprovalCheckBox, resources.GetString("_AddListOfApprovalCheckBox.ToolTip"));
            this._AddListOfApprovalCheckBox.UseVisualStyleBackColor = true;
            // 
            // _CheckBoxAddAllDigitalSignsQRCodes
            // 
            resources.ApplyResources(this._CheckBoxAddAllDigitalSignsQRCodes, "_CheckBoxAddAllDigitalSignsQRCodes");
            this._CheckBoxAddAllDigitalSignsQRCodes.Name = "_CheckBoxAddAllDigitalSignsQRCodes";
            this._ToolTip.SetToolTip(this._CheckBoxAddAllDigitalSignsQRCodes, resources.GetString("_CheckBoxAddAllDigitalSignsQRCodes.ToolTip"));
            this._CheckBoxAddAllDigitalSignsQRCodes.UseVisualStyleBackColor = true;
            // 
            // _CheckBoxIncludeSignatureQRCode
            // 
            resources.ApplyResources(this._CheckBoxIncludeSignatureQRCode, "_CheckBoxIncludeSignatureQRCode");
            this._CheckBoxIncludeSignatureQRCode.Name = "_CheckBoxIncludeSignatureQRCode";
            this._ToolTip.SetToolTip(this._CheckBoxIncludeSignatureQRCode, resources.GetString("_CheckBoxIncludeSignatureQRCode.ToolTip"));
            this._CheckBoxIncludeSignatureQRCode.UseVisualStyleBackColor = true;
            // 
            // _ButtonAdvSettings
            // 
            resources.ApplyResources(this._ButtonAdvSettings, "_ButtonAdvSettings");
            this._ButtonAdvSettings.Image = global::Dravodor.JalmeZo.QRCodes.Plugin.Resource.preferences_16;
            this._ButtonAdvSettings.Name = "_ButtonAdvSettings";
            this._ToolTip.SetToolTip(this._ButtonAdvSettings, resources.GetString("_ButtonAdvSettings.ToolTip"));
            this._ButtonAdvSettings.UseVisualStyleBackColor = true;
            this._ButtonAdvSettings.Click += new System.EventHandler(this._ButtonAdvSettings_Click);
            // 
            // _CheckBoxAddOrgNameToQR
            // 
            resources.ApplyResources(this._CheckBoxAddOrgNameToQR, "_CheckBoxAddOrgNameToQR");
            this._CheckBoxAddOrgNameToQR.Name = "_CheckBoxAddOrgNameToQR";
            this._ToolTip.SetToolTip(this._CheckBoxAddOrgNameToQR, resources.GetString("_CheckBoxAddOrgNameToQR.ToolTip"));
            this._CheckBoxAddOrgNameToQR.UseVisualStyleBackColor = true;
            // 
            // GeneratePDFSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckBoxAddOrgNameToQR);
            this.Controls.Add(this._ButtonAdvSettings);
            this.Controls.Add(this._CheckBoxIncludeSignatureQRCode);
            this.Controls.Add(this._CheckBoxAddAllDigitalSignsQRCodes);
            this.Controls.Add(this._AddListOfApprovalCheckBox);
            this.Controls.Add(this._NotDisplayTextOnQRCodeCheckBox);
            this.Controls.Add(this._FooterOnEachPageCheckBox);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this._CertificateTextBox);
            this.Controls.Add(this._ActionsGroupBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._WordFilesListView);
            this.Controls.Add(this._WordPictureBox);
            this.Controls.Add(this._InfoFilesLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneratePDFSettingsForm";
            this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.GeneratePDFSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._WordPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._ActionsGroupBox.ResumeLayout(false);
            this._ActionsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label _InfoFilesLabel;
        private System.Windows.Forms.PictureBox _WordPictureBox;
        private System.Windows.Forms.ListView _WordFilesListView;
        private System.Windows.Forms.ColumnHeader _AttachNameColumn;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox _ActionsGroupBox;
        private System.Windows.Forms.TextBox _CertificateTextBox;
        private System.Windows.Forms.RadioButton _OpenRadioButton;
        private System.Windows.Forms.RadioButton _SaveToClipboardRadioButton;
        private System.Windows.Forms.RadioButton _SendByMailRadioButton;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.CheckBox _FooterOnEachPageCheckBox;
        private System.Windows.Forms.CheckBox _NotDisplayTextOnQRCodeCheckBox;
        private System.Windows.Forms.CheckBox _AddListOfApprovalCheckBox;
        private System.Windows.Forms.RadioButton _SaveToCardRadioButton;
        private System.Windows.Forms.CheckBox _DeleteCheckBox;
        private System.Windows.Forms.CheckBox _CheckBoxAddAllDigitalSignsQRCodes;
        private System.Windows.Forms.CheckBox _CheckBoxIncludeSignatureQRCode;
        private System.Windows.Forms.Button _ButtonAdvSettings;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.CheckBox _CheckBoxAddOrgNameToQR;
    }
}
