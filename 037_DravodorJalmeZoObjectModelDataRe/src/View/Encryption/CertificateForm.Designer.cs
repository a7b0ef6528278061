namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Encryption
{
    partial class CertificateForm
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateForm));
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._IDTextBox = new System.Windows.Forms.MaskedTextBox();
            this._GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._IDTextBox);
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _IDTextBox
            // 
            resources.ApplyResources(this._IDTextBox, "_IDTextBox");
            this._IDTextBox.AsciiOnly = true;
            this._IDTextBox.Name = "_IDTextBox";
            this._IDTextBox.Text = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            // 
            // CertificateForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "CertificateForm";
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBox;
        private System.Windows.Forms.MaskedTextBox _IDTextBox;
    }
}
