using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	partial class ChangeDomianPrefixForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.TextBox textBox1;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeDomianPrefixForm));
			this._CancelButton = new System.Windows.Forms.Button();
			this._OKButton = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// CancelButton
			// 
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this._CancelButton, "CancelButton");
			this._CancelButton.Name = "CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// OKButton
			// 
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this._OKButton, "OKButton");
			this._OKButton.Name = "OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// ChangeDomianPrefixForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeDomianPrefixForm";
			this.ShowIcon = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
