namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms
{
	public partial class CertificatePasswordForm
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox _Password_TextBox2;

		private System.Windows.Forms.Button _Button_OK;

		private System.Windows.Forms.Button _Button_Cancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.CertificatePasswordForm));
			this._Password_TextBox2 = new System.Windows.Forms.TextBox();
			this._Button_OK = new System.Windows.Forms.Button();
			this._Button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
			// 
			// _Password_TextBox2
			// 
			resources.ApplyResources(this._Password_TextBox2, "_Password_TextBox2");
			this._Password_TextBox2.Name = "_Password_TextBox2";
			this._Password_TextBox2.UseSystemPasswordChar = true;
			// 
			// _Button_OK
			// 
			resources.ApplyResources(this._Button_OK, "_Button_OK");
			this._Button_OK.Name = "_Button_OK";
			this._Button_OK.UseVisualStyleBackColor = true;
			this._Button_OK.Click += new System.EventHandler(this._Button_OK_Click);
			// 
			// _Button_Cancel
			// 
			resources.ApplyResources(this._Button_Cancel, "_Button_Cancel");
			this._Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Button_Cancel.Name = "_Button_Cancel";
			this._Button_Cancel.UseVisualStyleBackColor = true;
			// 
			// CertificatePasswordForm
			// 
			this.AcceptButton = this._Button_OK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._Button_Cancel;
			this.Controls.Add(this._Button_Cancel);
			this.Controls.Add(this._Button_OK);
			this.Controls.Add(this._Password_TextBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CertificatePasswordForm";
			this.ShowIcon = false;
			this.TopMost = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CertificateEmailAndPassForm_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
