namespace Dravodor.JalmeZo.MobileID.Plugin
{
    partial class MobileIDManagementForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MobileIDManagementForm));
            this._AuthorizationServerUrlLabel = new System.Windows.Forms.Label();
            this._SettingsGroupBox = new System.Windows.Forms.GroupBox();
            this._NumberServerPollingCallsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._NumberServerPollingCallsLabel = new System.Windows.Forms.Label();
            this._SigningServerUrlTextBox = new System.Windows.Forms.TextBox();
            this._SigningServerUrlLabel = new System.Windows.Forms.Label();
            this._AuthorizationServerUrlTextBox = new System.Windows.Forms.TextBox();
            this._SettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumberServerPollingCallsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // _AuthorizationServerUrlLabel
            // 
            resources.ApplyResources(this._AuthorizationServerUrlLabel, "_AuthorizationServerUrlLabel");
            this._AuthorizationServerUrlLabel.Name = "_AuthorizationServerUrlLabel";
            // 
            // _SettingsGroupBox
            // 
            resources.ApplyResources(this._SettingsGroupBox, "_SettingsGroupBox");
            this._SettingsGroupBox.Controls.Add(this._NumberServerPollingCallsNumericUpDown);
            this._SettingsGroupBox.Controls.Add(this._NumberServerPollingCallsLabel);
            this._SettingsGroupBox.Controls.Add(this._SigningServerUrlTextBox);
            this._SettingsGroupBox.Controls.Add(this._SigningServerUrlLabel);
            this._SettingsGroupBox.Controls.Add(this._AuthorizationServerUrlTextBox);
            this._SettingsGroupBox.Controls.Add(this._AuthorizationServerUrlLabel);
            this._SettingsGroupBox.Name = "_SettingsGroupBox";
            this._SettingsGroupBox.TabStop = false;
            // 
            // _NumberServerPollingCallsNumericUpDown
            // 
            resources.ApplyResources(this._NumberServerPollingCallsNumericUpDown, "_NumberServerPollingCallsNumericUpDown");
            this._NumberServerPollingCallsNumericUpDown.Name = "_NumberServerPollingCallsNumericUpDown";
            // 
            // _NumberServerPollingCallsLabel
            // 
            resources.ApplyResources(this._NumberServerPollingCallsLabel, "_NumberServerPollingCallsLabel");
            this._NumberServerPollingCallsLabel.Name = "_NumberServerPollingCallsLabel";
            // 
            // _SigningServerUrlTextBox
            // 
            resources.ApplyResources(this._SigningServerUrlTextBox, "_SigningServerUrlTextBox");
            this._SigningServerUrlTextBox.Name = "_SigningServerUrlTextBox";
            // 
            // _SigningServerUrlLabel
            // 
            resources.ApplyResources(this._SigningServerUrlLabel, "_SigningServerUrlLabel");
            this._SigningServerUrlLabel.Name = "_SigningServerUrlLabel";
            // 
            // _AuthorizationServerUrlTextBox
            // 
            resources.ApplyResources(this._AuthorizationServerUrlTextBox, "_AuthorizationServerUrlTextBox");
            this._AuthorizationServerUrlTextBox.Name = "_AuthorizationServerUrlTextBox";
            // 
            // MobileIDManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SettingsGroupBox);
            this.Name = "MobileIDManagementForm";
            this._SettingsGroupBox.ResumeLayout(false);
            this._SettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumberServerPollingCallsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label _AuthorizationServerUrlLabel;
        private System.Windows.Forms.GroupBox _SettingsGroupBox;
        private System.Windows.Forms.TextBox _SigningServerUrlTextBox;
        private System.Windows.Forms.Label _SigningServerUrlLabel;
        private System.Windows.Forms.TextBox _AuthorizationServerUrlTextBox;
        private System.Windows.Forms.NumericUpDown _NumberServerPollingCallsNumericUpDown;
        private System.Windows.Forms.Label _NumberServerPollingCallsLabel;
    }
}
