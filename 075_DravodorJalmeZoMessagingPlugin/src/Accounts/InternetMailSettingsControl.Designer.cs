namespace Dravodor.JalmeZo.Messaging.Plugin.Accounts
{
	partial class InternetMailSettingsControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternetMailSettingsControl));
			this._SettingsButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _SettingsButton
			// 
			resources.ApplyResources(this._SettingsButton, "_SettingsButton");
			this._SettingsButton.Image = Resource.account_settings1;
			this._SettingsButton.Name = "_SettingsButton";
			this._SettingsButton.UseVisualStyleBackColor = true;
			this._SettingsButton.Click += new System.EventHandler(this._SettingsButton_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// InternetMailSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this._SettingsButton);
			this.Name = "InternetMailSettingsControl";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button _SettingsButton;
		private System.Windows.Forms.Label label1;
	}
}
