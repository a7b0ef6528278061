namespace Dravodor.JalmeZo.WebXsp.Plugin.Settings
{
    partial class UpdateCertificateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox _CertificateFileTextBox;
        private System.Windows.Forms.TextBox _CertificatePasswordTextBox;
        private System.Windows.Forms.Button _ChooseCertificateFileButton;
        private System.Windows.Forms.Label _PasswordLabel;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Label _CertificateLabel;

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
            System.ComponentModel.ComponentResourceManager resources
                = new System.ComponentModel.ComponentResourceManager(
                       typeof(UpdateCertificateForm));
            this._CertificateFileTextBox = new System.Windows.Forms.TextBox();
            this._CertificatePasswordTextBox = new System.Windows.Forms.TextBox();
            this._ChooseCertificateFileButton = new System.Windows.Forms.Button();
            this._PasswordLabel = new System.Windows.Forms.Label();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._CertificateLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _CertificateFileTextBox
            // 
            resources.ApplyResources(this._CertificateFileTextBox, "_CertificateFileTextBox");
            this._CertificateFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._CertificateFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this._CertificateFileTextBox.Name = "_CertificateFileTextBox";
            this._CertificateFileTextBox.TextChanged += new System.EventHandler(this._CertificateFileTextBox_TextChanged);
            // 
            // _CertificatePasswordTextBox
            // 
            resources.ApplyResources(this._CertificatePasswordTextBox, "_CertificatePasswordTextBox");
            this._CertificatePasswordTextBox.Name = "_CertificatePasswordTextBox";
            // 
            // _ChooseCertificateFileButton
            // 
            resources.ApplyResources(this._ChooseCertificateFileButton, "_ChooseCertificateFileButton");
            this._ChooseCertificateFileButton.Name = "_ChooseCertificateFileButton";
            this._ChooseCertificateFileButton.UseVisualStyleBackColor = true;
            this._ChooseCertificateFileButton.Click += new System.EventHandler(this._ChooseCertificateFileButton_Click);
            // 
            // _PasswordLabel
            // 
            resources.ApplyResources(this._PasswordLabel, "_PasswordLabel");
            this._PasswordLabel.Name = "_PasswordLabel";
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _CertificateLabel
            // 
            resources.ApplyResources(this._CertificateLabel, "_CertificateLabel");
            this._CertificateLabel.Name = "_CertificateLabel";
            // 
            // UpdateCertificateForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CertificateLabel);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CertificateFileTextBox);
            this.Controls.Add(this._CertificatePasswordTextBox);
            this.Controls.Add(this._ChooseCertificateFileButton);
            this.Controls.Add(this._PasswordLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateCertificateForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
