namespace Dravodor.JalmeZo.Cryptography.Microsoft.UI.Configuration
{
    partial class ConfigurationForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.configurationControl1 = new Dravodor.JalmeZo.Cryptography.Microsoft.UI.Configuration.ConfigurationControl();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            this._OKButton.AccessibleDescription = null;
            this._OKButton.AccessibleName = null;
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.BackgroundImage = null;
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Font = null;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            this._CancelButton.AccessibleDescription = null;
            this._CancelButton.AccessibleName = null;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.BackgroundImage = null;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Font = null;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // configurationControl1
            // 
            this.configurationControl1.AccessibleDescription = null;
            this.configurationControl1.AccessibleName = null;
            resources.ApplyResources(this.configurationControl1, "configurationControl1");
            this.configurationControl1.BackgroundImage = null;
            this.configurationControl1.Font = null;
            this.configurationControl1.Name = "configurationControl1";
            this.configurationControl1.SelectedSertificate = null;
            // 
            // ConfigurationForm
            // 
            this.AcceptButton = this._OKButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this.configurationControl1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

        }

        #endregion

        private ConfigurationControl configurationControl1;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;

    }
}
