namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals
{
	partial class SettingsDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
			this._CancelButton = new System.Windows.Forms.Button();
			this._OKButton = new System.Windows.Forms.Button();
			this.InstructionAddingKnownServer = new System.Windows.Forms.Label();
			this._KnownConnectionStringsRegistryControl = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.KnownConnectionStringsRegistryControl();
			this._CheckBoxValidateSSLCert = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// InstructionAddingKnownServer
			// 
			resources.ApplyResources(this.InstructionAddingKnownServer, "InstructionAddingKnownServer");
			this.InstructionAddingKnownServer.BackColor = System.Drawing.SystemColors.Control;
			this.InstructionAddingKnownServer.Name = "InstructionAddingKnownServer";
			// 
			// _KnownConnectionStringsRegistryControl
			// 
			resources.ApplyResources(this._KnownConnectionStringsRegistryControl, "_KnownConnectionStringsRegistryControl");
			this._KnownConnectionStringsRegistryControl.Name = "_KnownConnectionStringsRegistryControl";
			// 
			// _CheckBoxValidateSSLCert
			// 
			resources.ApplyResources(this._CheckBoxValidateSSLCert, "_CheckBoxValidateSSLCert");
			this._CheckBoxValidateSSLCert.Name = "_CheckBoxValidateSSLCert";
			this._CheckBoxValidateSSLCert.UseVisualStyleBackColor = true;
			// 
			// SettingsDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._CheckBoxValidateSSLCert);
			this.Controls.Add(this._KnownConnectionStringsRegistryControl);
			this.Controls.Add(this.InstructionAddingKnownServer);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CancelButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsDialog";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SettingsDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _OKButton;
		private Dravodor.JalmeZo.ApplicationServer.Connection.UI.KnownConnectionStringsRegistryControl _KnownConnectionStringsRegistryControl;
		private System.Windows.Forms.Label InstructionAddingKnownServer;
		private System.Windows.Forms.CheckBox _CheckBoxValidateSSLCert;
	}
}
