namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class SettingScanAndRecogControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingScanAndRecogControl));
            this._SettingScanAndRecogGroupBox = new System.Windows.Forms.GroupBox();
            this._SettingsButton = new System.Windows.Forms.Button();
            this._SettingLanguageLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._SettingScanAndRecogGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _SettingScanAndRecogGroupBox
            // 
            this._SettingScanAndRecogGroupBox.Controls.Add(this._SettingsButton);
            this._SettingScanAndRecogGroupBox.Controls.Add(this._SettingLanguageLabel);
            this._SettingScanAndRecogGroupBox.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this._SettingScanAndRecogGroupBox, "_SettingScanAndRecogGroupBox");
            this._SettingScanAndRecogGroupBox.Name = "_SettingScanAndRecogGroupBox";
            this._SettingScanAndRecogGroupBox.TabStop = false;
            // 
            // _SettingsButton
            // 
            resources.ApplyResources(this._SettingsButton, "_SettingsButton");
            this._SettingsButton.Name = "_SettingsButton";
            this._SettingsButton.UseVisualStyleBackColor = true;
            // 
            // _SettingLanguageLabel
            // 
            resources.ApplyResources(this._SettingLanguageLabel, "_SettingLanguageLabel");
            this._SettingLanguageLabel.Name = "_SettingLanguageLabel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SettingScanAndRecogControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SettingScanAndRecogGroupBox);
            this.Name = "SettingScanAndRecogControl";
            this._SettingScanAndRecogGroupBox.ResumeLayout(false);
            this._SettingScanAndRecogGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _SettingScanAndRecogGroupBox;
        private System.Windows.Forms.Label _SettingLanguageLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button _SettingsButton;
    }
}
