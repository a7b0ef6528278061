namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms
{
    partial class EmlCertificatesManagerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmlCertificatesManagerForm));
            this._ListBox = new System.Windows.Forms.ListBox();
            this._CreateButton = new System.Windows.Forms.Button();
            this._ImportButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._ExportButton = new System.Windows.Forms.Button();
            this._ComboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _ListBox
            // 
            resources.ApplyResources(this._ListBox, "_ListBox");
            this._ListBox.FormattingEnabled = true;
            this._ListBox.Name = "_ListBox";
            // 
            // _CreateButton
            // 
            resources.ApplyResources(this._CreateButton, "_CreateButton");
            this._CreateButton.Name = "_CreateButton";
            this._CreateButton.UseVisualStyleBackColor = true;
            this._CreateButton.Click += new System.EventHandler(this._CreateButton_Click);
            // 
            // _ImportButton
            // 
            resources.ApplyResources(this._ImportButton, "_ImportButton");
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.UseVisualStyleBackColor = true;
            this._ImportButton.Click += new System.EventHandler(this._ImportButton_Click);
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _ExportButton
            // 
            resources.ApplyResources(this._ExportButton, "_ExportButton");
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _ComboBox1
            // 
            resources.ApplyResources(this._ComboBox1, "_ComboBox1");
            this._ComboBox1.FormattingEnabled = true;
            this._ComboBox1.Name = "_ComboBox1";
            // 
            // EmlCertificatesManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ComboBox1);
            this.Controls.Add(this._ExportButton);
            this.Controls.Add(this._DeleteButton);
            this.Controls.Add(this._ImportButton);
            this.Controls.Add(this._CreateButton);
            this.Controls.Add(this._ListBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmlCertificatesManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmlCertificatesManagerForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox _ListBox;
        private System.Windows.Forms.Button _CreateButton;     
        private System.Windows.Forms.Button _ImportButton;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.ComboBox _ComboBox1;
    }
}
