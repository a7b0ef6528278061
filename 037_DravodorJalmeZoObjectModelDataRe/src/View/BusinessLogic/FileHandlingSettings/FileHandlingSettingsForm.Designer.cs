namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FileHandlingSettings
{
	partial class FileHandlingSettingsForm
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows.Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileHandlingSettingsForm));
            this._GroupBox_Size = new System.Windows.Forms.GroupBox();
            this._UnlimitedAttachmentsGroupEditControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl();
            this._Label = new System.Windows.Forms.Label();
            this._TextBox = new System.Windows.Forms.TextBox();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LimitTheTypesOfFilesGroupBox = new System.Windows.Forms.GroupBox();
            this._ExtensionsLabel = new System.Windows.Forms.Label();
            this._ConfigureButton = new System.Windows.Forms.Button();
            this._EnabledCheckBox = new System.Windows.Forms.CheckBox();
            this._GroupBox_Size.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this._LimitTheTypesOfFilesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBox_Size
            // 
            resources.ApplyResources(this._GroupBox_Size, "_GroupBox_Size");
            this._GroupBox_Size.Controls.Add(this._UnlimitedAttachmentsGroupEditControl);
            this._GroupBox_Size.Controls.Add(this._Label);
            this._GroupBox_Size.Controls.Add(this._TextBox);
            this._GroupBox_Size.Controls.Add(this._PictureBox);
            this._GroupBox_Size.Name = "_GroupBox_Size";
            this._GroupBox_Size.TabStop = false;
            // 
            // _UnlimitedAttachmentsGroupEditControl
            // 
            resources.ApplyResources(this._UnlimitedAttachmentsGroupEditControl, "_UnlimitedAttachmentsGroupEditControl");
            this._UnlimitedAttachmentsGroupEditControl.Name = "_UnlimitedAttachmentsGroupEditControl";
            // 
            // _Label
            // 
            resources.ApplyResources(this._Label, "_Label");
            this._Label.Name = "_Label";
            // 
            // _TextBox
            // 
            resources.ApplyResources(this._TextBox, "_TextBox");
            this._TextBox.Name = "_TextBox";
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LimitTheTypesOfFilesGroupBox
            // 
            resources.ApplyResources(this._LimitTheTypesOfFilesGroupBox, "_LimitTheTypesOfFilesGroupBox");
            this._LimitTheTypesOfFilesGroupBox.Controls.Add(this._ExtensionsLabel);
            this._LimitTheTypesOfFilesGroupBox.Controls.Add(this._ConfigureButton);
            this._LimitTheTypesOfFilesGroupBox.Controls.Add(this._EnabledCheckBox);
            this._LimitTheTypesOfFilesGroupBox.Name = "_LimitTheTypesOfFilesGroupBox";
            this._LimitTheTypesOfFilesGroupBox.TabStop = false;
            // 
            // _ExtensionsLabel
            // 
            resources.ApplyResources(this._ExtensionsLabel, "_ExtensionsLabel");
            this._ExtensionsLabel.Name = "_ExtensionsLabel";
            // 
            // _ConfigureButton
            // 
            resources.ApplyResources(this._ConfigureButton, "_ConfigureButton");
            this._ConfigureButton.Name = "_ConfigureButton";
            this._ConfigureButton.UseVisualStyleBackColor = true;
            // 
            // _EnabledCheckBox
            // 
            resources.ApplyResources(this._EnabledCheckBox, "_EnabledCheckBox");
            this._EnabledCheckBox.Name = "_EnabledCheckBox";
            this._EnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // FileHandlingSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LimitTheTypesOfFilesGroupBox);
            this.Controls.Add(this._GroupBox_Size);
            this.Name = "FileHandlingSettingsForm";
            this._GroupBox_Size.ResumeLayout(false);
            this._GroupBox_Size.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this._LimitTheTypesOfFilesGroupBox.ResumeLayout(false);
            this._LimitTheTypesOfFilesGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.GroupBox _GroupBox_Size;
        private System.Windows.Forms.PictureBox _PictureBox;
		private System.Windows.Forms.TextBox	_TextBox;
		private System.Windows.Forms.Label		_Label;
        private System.Windows.Forms.GroupBox _LimitTheTypesOfFilesGroupBox;
        private System.Windows.Forms.CheckBox _EnabledCheckBox;
        private System.Windows.Forms.Button _ConfigureButton;
        private System.Windows.Forms.Label _ExtensionsLabel;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl _UnlimitedAttachmentsGroupEditControl;
	}
}
