/*
 * Shows a block of text, handed in by the caller, in a read-only text box; the single button is
 * the cancel button, so Esc or a click closes the dialog.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	public class ShowMessageHeadersForm : Form
	{
		public ShowMessageHeadersForm(string text)
		{
			InitializeComponent();
			// Set after InitializeComponent, because that is where the text box is created.
			textBox.Text = text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowMessageHeadersForm));
			this.textBox = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox
			// 
			resources.ApplyResources(this.textBox, "textBox");
			this.textBox.HideSelection = false;
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// ShowMessageHeadersForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button1;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowMessageHeadersForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private TextBox textBox;
		private Button button1;
	}
}
