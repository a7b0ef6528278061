namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
	partial class TextValueEditorControl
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
			this._TextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _TextBox
			// 
			this._TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TextBox.Location = new System.Drawing.Point(0, 0);
			this._TextBox.Name = "_TextBox";
			this._TextBox.Size = new System.Drawing.Size(259, 20);
			this._TextBox.TabIndex = 0;
			this._TextBox.TextChanged += new System.EventHandler(this._TextBox_TextChanged);
			// 
			// TextValueEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this._TextBox);
			this.Name = "TextValueEditorControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox _TextBox;

	}
}
