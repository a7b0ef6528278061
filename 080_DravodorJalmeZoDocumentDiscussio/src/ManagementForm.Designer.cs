namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin
{
	partial class ManagementForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
            this._CheckBoxDontRemoveChatNotifications = new System.Windows.Forms.CheckBox();
            this._LabelNoteAboutRemoving = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _CheckBoxDontRemoveChatNotifications
            // 
            resources.ApplyResources(this._CheckBoxDontRemoveChatNotifications, "_CheckBoxDontRemoveChatNotifications");
            this._CheckBoxDontRemoveChatNotifications.Name = "_CheckBoxDontRemoveChatNotifications";
            this._CheckBoxDontRemoveChatNotifications.UseVisualStyleBackColor = true;
            // 
            // _LabelNoteAboutRemoving
            // 
            resources.ApplyResources(this._LabelNoteAboutRemoving, "_LabelNoteAboutRemoving");
            this._LabelNoteAboutRemoving.Name = "_LabelNoteAboutRemoving";
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelNoteAboutRemoving);
            this.Controls.Add(this._CheckBoxDontRemoveChatNotifications);
            this.Name = "ManagementForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox _CheckBoxDontRemoveChatNotifications;
		private System.Windows.Forms.Label _LabelNoteAboutRemoving;
	}
}
