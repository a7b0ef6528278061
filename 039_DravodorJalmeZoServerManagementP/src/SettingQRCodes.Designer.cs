namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class SettingQRCodes
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingQRCodes));
            this._SettingsQRCodesGroupBox = new System.Windows.Forms.GroupBox();
            this._LabelQRSize = new System.Windows.Forms.Label();
            this._ComboBoxQRSize = new System.Windows.Forms.ComboBox();
            this._GeneratePDFFromDOCXCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._SettingsQRCodesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _SettingsQRCodesGroupBox
            // 
            resources.ApplyResources(this._SettingsQRCodesGroupBox, "_SettingsQRCodesGroupBox");
            this._SettingsQRCodesGroupBox.Controls.Add(this._LabelQRSize);
            this._SettingsQRCodesGroupBox.Controls.Add(this._ComboBoxQRSize);
            this._SettingsQRCodesGroupBox.Controls.Add(this._GeneratePDFFromDOCXCheckBox);
            this._SettingsQRCodesGroupBox.Controls.Add(this.pictureBox1);
            this._SettingsQRCodesGroupBox.Name = "_SettingsQRCodesGroupBox";
            this._SettingsQRCodesGroupBox.TabStop = false;
            // 
            // _LabelQRSize
            // 
            resources.ApplyResources(this._LabelQRSize, "_LabelQRSize");
            this._LabelQRSize.Name = "_LabelQRSize";
            // 
            // _ComboBoxQRSize
            // 
            resources.ApplyResources(this._ComboBoxQRSize, "_ComboBoxQRSize");
            this._ComboBoxQRSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxQRSize.FormattingEnabled = true;
            this._ComboBoxQRSize.Name = "_ComboBoxQRSize";
            // 
            // _GeneratePDFFromDOCXCheckBox
            // 
            resources.ApplyResources(this._GeneratePDFFromDOCXCheckBox, "_GeneratePDFFromDOCXCheckBox");
            this._GeneratePDFFromDOCXCheckBox.Name = "_GeneratePDFFromDOCXCheckBox";
            this._GeneratePDFFromDOCXCheckBox.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SettingQRCodes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SettingsQRCodesGroupBox);
            this.Name = "SettingQRCodes";
            this._SettingsQRCodesGroupBox.ResumeLayout(false);
            this._SettingsQRCodesGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _SettingsQRCodesGroupBox;
        private System.Windows.Forms.CheckBox _GeneratePDFFromDOCXCheckBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelQRSize;
        private System.Windows.Forms.ComboBox _ComboBoxQRSize;
    }
}
