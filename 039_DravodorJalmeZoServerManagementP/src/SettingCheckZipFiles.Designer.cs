namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class SettingCheckZipFiles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingCheckZipFiles));
            this._SettingsZipFilesGroupBox = new System.Windows.Forms.GroupBox();
            this._MaxSizeLabel = new System.Windows.Forms.Label();
            this._SizeComboBox = new System.Windows.Forms.ComboBox();
            this._ValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._EnableCheckingCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._SettingsZipFilesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ValueNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _SettingsZipFilesGroupBox
            // 
            resources.ApplyResources(this._SettingsZipFilesGroupBox, "_SettingsZipFilesGroupBox");
            this._SettingsZipFilesGroupBox.Controls.Add(this._MaxSizeLabel);
            this._SettingsZipFilesGroupBox.Controls.Add(this._SizeComboBox);
            this._SettingsZipFilesGroupBox.Controls.Add(this._ValueNumericUpDown);
            this._SettingsZipFilesGroupBox.Controls.Add(this._EnableCheckingCheckBox);
            this._SettingsZipFilesGroupBox.Controls.Add(this.pictureBox1);
            this._SettingsZipFilesGroupBox.Name = "_SettingsZipFilesGroupBox";
            this._SettingsZipFilesGroupBox.TabStop = false;
            // 
            // _MaxSizeLabel
            // 
            resources.ApplyResources(this._MaxSizeLabel, "_MaxSizeLabel");
            this._MaxSizeLabel.Name = "_MaxSizeLabel";
            // 
            // _SizeComboBox
            // 
            resources.ApplyResources(this._SizeComboBox, "_SizeComboBox");
            this._SizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SizeComboBox.FormattingEnabled = true;
            this._SizeComboBox.Name = "_SizeComboBox";
            // 
            // _ValueNumericUpDown
            // 
            resources.ApplyResources(this._ValueNumericUpDown, "_ValueNumericUpDown");
            this._ValueNumericUpDown.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this._ValueNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._ValueNumericUpDown.Name = "_ValueNumericUpDown";
            this._ValueNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _EnableCheckingCheckBox
            // 
            resources.ApplyResources(this._EnableCheckingCheckBox, "_EnableCheckingCheckBox");
            this._EnableCheckingCheckBox.Name = "_EnableCheckingCheckBox";
            this._EnableCheckingCheckBox.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SettingCheckZipFiles
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SettingsZipFilesGroupBox);
            this.Name = "SettingCheckZipFiles";
            this._SettingsZipFilesGroupBox.ResumeLayout(false);
            this._SettingsZipFilesGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ValueNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _SettingsZipFilesGroupBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox _EnableCheckingCheckBox;
        private System.Windows.Forms.Label _MaxSizeLabel;
        private System.Windows.Forms.ComboBox _SizeComboBox;
        private System.Windows.Forms.NumericUpDown _ValueNumericUpDown;
    }
}
