namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator
{
	partial class SettingsForm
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
			if (disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this._PictureBox = new System.Windows.Forms.PictureBox();
			this._LabelMain = new System.Windows.Forms.Label();
			this._LabelDescr = new System.Windows.Forms.Label();
			this._LabelFoldersUniqNames = new System.Windows.Forms.Label();
			this._TextBoxUniqNames = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _PictureBox
			// 
			resources.ApplyResources(this._PictureBox, "_PictureBox");
			this._PictureBox.Name = "_PictureBox";
			this._PictureBox.TabStop = false;
			// 
			// _LabelMain
			// 
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._LabelMain.Name = "_LabelMain";
			// 
			// _LabelDescr
			// 
			resources.ApplyResources(this._LabelDescr, "_LabelDescr");
			this._LabelDescr.AutoEllipsis = true;
			this._LabelDescr.Name = "_LabelDescr";
			// 
			// _LabelFoldersUniqNames
			// 
			resources.ApplyResources(this._LabelFoldersUniqNames, "_LabelFoldersUniqNames");
			this._LabelFoldersUniqNames.Name = "_LabelFoldersUniqNames";
			// 
			// _TextBoxUniqNames
			// 
			resources.ApplyResources(this._TextBoxUniqNames, "_TextBoxUniqNames");
			this._TextBoxUniqNames.Name = "_TextBoxUniqNames";
			// 
			// SettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._TextBoxUniqNames);
			this.Controls.Add(this._LabelFoldersUniqNames);
			this.Controls.Add(this._LabelDescr);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this._PictureBox);
			this.Name = "SettingsForm";
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.PictureBox _PictureBox;
		private System.Windows.Forms.Label _LabelMain;
		private System.Windows.Forms.Label _LabelDescr;
		private System.Windows.Forms.Label _LabelFoldersUniqNames;
		private System.Windows.Forms.TextBox _TextBoxUniqNames;
	}
}
