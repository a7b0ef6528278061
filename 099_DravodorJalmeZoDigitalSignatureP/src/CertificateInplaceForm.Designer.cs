namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    partial class CertificateInplaceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateInplaceForm));
            this._CertLabel = new System.Windows.Forms.Label();
            this._ClearButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this._CertTextBox = new System.Windows.Forms.TextBox();
            this._InfoGroupBox = new System.Windows.Forms.GroupBox();
            this._SerialNumberTextBox = new System.Windows.Forms.TextBox();
            this._IssuedByTextBox = new System.Windows.Forms.TextBox();
            this._IssuedToTextBox = new System.Windows.Forms.TextBox();
            this._ExpirationDateTextBox = new System.Windows.Forms.TextBox();
            this._SerialNumberLabel = new System.Windows.Forms.Label();
            this._ExpirationDateLabel = new System.Windows.Forms.Label();
            this._IssuedByLabel = new System.Windows.Forms.Label();
            this._IssuedToLabel = new System.Windows.Forms.Label();
            this._InfoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CertLabel
            // 
            resources.ApplyResources(this._CertLabel, "_CertLabel");
            this._CertLabel.Name = "_CertLabel";
            // 
            // _ClearButton
            // 
            resources.ApplyResources(this._ClearButton, "_ClearButton");
            this._ClearButton.Name = "_ClearButton";
            this._ClearButton.UseVisualStyleBackColor = true;
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            // 
            // _CertTextBox
            // 
            resources.ApplyResources(this._CertTextBox, "_CertTextBox");
            this._CertTextBox.Name = "_CertTextBox";
            this._CertTextBox.ReadOnly = true;
            // 
            // _InfoGroupBox
            // 
            resources.ApplyResources(this._InfoGroupBox, "_InfoGroupBox");
            this._InfoGroupBox.Controls.Add(this._SerialNumberTextBox);
            this._InfoGroupBox.Controls.Add(this._IssuedByTextBox);
            this._InfoGroupBox.Controls.Add(this._IssuedToTextBox);
            this._InfoGroupBox.Controls.Add(this._ExpirationDateTextBox);
            this._InfoGroupBox.Controls.Add(this._SerialNumberLabel);
            this._InfoGroupBox.Controls.Add(this._ExpirationDateLabel);
            this._InfoGroupBox.Controls.Add(this._IssuedByLabel);
            this._InfoGroupBox.Controls.Add(this._IssuedToLabel);
            this._InfoGroupBox.Name = "_InfoGroupBox";
            this._InfoGroupBox.TabStop = false;
            // 
            // _SerialNumberTextBox
            // 
            resources.ApplyResources(this._SerialNumberTextBox, "_SerialNumberTextBox");
            this._SerialNumberTextBox.Name = "_SerialNumberTextBox";
            this._SerialNumberTextBox.ReadOnly = true;
            // 
            // _IssuedByTextBox
            // 
            resources.ApplyResources(this._IssuedByTextBox, "_IssuedByTextBox");
            this._IssuedByTextBox.Name = "_IssuedByTextBox";
            this._IssuedByTextBox.ReadOnly = true;
            // 
            // _IssuedToTextBox
            // 
            resources.ApplyResources(this._IssuedToTextBox, "_IssuedToTextBox");
            this._IssuedToTextBox.Name = "_IssuedToTextBox";
            this._IssuedToTextBox.ReadOnly = true;
            // 
            // _ExpirationDateTextBox
            // 
            resources.ApplyResources(this._ExpirationDateTextBox, "_ExpirationDateTextBox");
            this._ExpirationDateTextBox.Name = "_ExpirationDateTextBox";
            this._ExpirationDateTextBox.ReadOnly = true;
            // 
            // _SerialNumberLabel
            // 
            resources.ApplyResources(this._SerialNumberLabel, "_SerialNumberLabel");
            this._SerialNumberLabel.Name = "_SerialNumberLabel";
            // 
            // _ExpirationDateLabel
            // 
            resources.ApplyResources(this._ExpirationDateLabel, "_ExpirationDateLabel");
            this._ExpirationDateLabel.Name = "_ExpirationDateLabel";
            // 
            // _IssuedByLabel
            // 
            resources.ApplyResources(this._IssuedByLabel, "_IssuedByLabel");
            this._IssuedByLabel.Name = "_IssuedByLabel";
            // 
            // _IssuedToLabel
            // 
            resources.ApplyResources(this._IssuedToLabel, "_IssuedToLabel");
            this._IssuedToLabel.Name = "_IssuedToLabel";
            // 
            // CertificateInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._InfoGroupBox);
            this.Controls.Add(this._CertTextBox);
            this.Controls.Add(this._AddButton);
            this.Controls.Add(this._ClearButton);
            this.Controls.Add(this._CertLabel);
            this.Name = "CertificateInplaceForm";
            this._InfoGroupBox.ResumeLayout(false);
            this._InfoGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public override System.Drawing.Icon FormIcon
        {
            get { return Resource.Certificate_Image; }
            set { }
        }

        #region Fields

        private System.Windows.Forms.Label _CertLabel;
        private System.Windows.Forms.Button _ClearButton;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.TextBox _CertTextBox;
        private System.Windows.Forms.GroupBox _InfoGroupBox;
        private System.Windows.Forms.TextBox _SerialNumberTextBox;
        private System.Windows.Forms.TextBox _IssuedByTextBox;
        private System.Windows.Forms.TextBox _IssuedToTextBox;
        private System.Windows.Forms.TextBox _ExpirationDateTextBox;
        private System.Windows.Forms.Label _SerialNumberLabel;
        private System.Windows.Forms.Label _ExpirationDateLabel;
        private System.Windows.Forms.Label _IssuedByLabel;
        private System.Windows.Forms.Label _IssuedToLabel;

        #endregion

        private byte[] _UserCert;
        private byte[] _UserCertNew;

        public static readonly string UniqueName = typeof(CertificateInplaceForm).FullName;
    }
}
