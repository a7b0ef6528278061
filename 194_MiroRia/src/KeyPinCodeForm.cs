/*
 * A fixed-size dialog with a masked text box for a key PIN. OK and Cancel close it with the
 * matching DialogResult, and the caller then reads the entered text through Password.
 */
namespace MiroRia
{
	using System;
	using System.Drawing;
  using System.Resources;
	using System.ComponentModel;
	using System.Windows.Forms;

  public class KeyPinCodeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox _PasswordTextBox;
    private System.Windows.Forms.Button _OKButton;
    private System.Windows.Forms.Button _CancelButton;

		public KeyPinCodeForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) { components.Dispose(); }
			}
			base.Dispose(disposing);
		}

    private System.ComponentModel.Container components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyPinCodeForm));
			this.label1 = new System.Windows.Forms.Label();
			this._PasswordTextBox = new System.Windows.Forms.TextBox();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _PasswordTextBox
			// 
			resources.ApplyResources(this._PasswordTextBox, "_PasswordTextBox");
			this._PasswordTextBox.Name = "_PasswordTextBox";
			this._PasswordTextBox.UseSystemPasswordChar = true;
			// 
			// _OKButton
			// 
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// KeyPinCodeForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._PasswordTextBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeyPinCodeForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

    internal String Password
    {
      // Reads the text box directly; it returns an empty string when nothing was typed.
      get { return _PasswordTextBox.Text; }
    }
	}
}
