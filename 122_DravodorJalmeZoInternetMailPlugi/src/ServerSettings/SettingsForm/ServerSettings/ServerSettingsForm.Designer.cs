namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings
{
    partial class ServerSettingsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsForm));
            this._Default_Button = new System.Windows.Forms.Button();
            this._OK_Button = new System.Windows.Forms.Button();
            this._Cancel_Button = new System.Windows.Forms.Button();
            this._ServerSettingsControl = new ServerSettingsControl();
            this.SuspendLayout();
            // 
            // _Default_Button
            // 
            resources.ApplyResources(this._Default_Button, "_Default_Button");
            this._Default_Button.Name = "_Default_Button";
            this._Default_Button.UseVisualStyleBackColor = true;
            this._Default_Button.Click += new System.EventHandler(this._Default_Button_Click);
            // 
            // _OK_Button
            // 
            resources.ApplyResources(this._OK_Button, "_OK_Button");
            this._OK_Button.Name = "_OK_Button";
            this._OK_Button.UseVisualStyleBackColor = true;
            this._OK_Button.Click += new System.EventHandler(this._OK_Button_Click);
            // 
            // _Cancel_Button
            // 
            resources.ApplyResources(this._Cancel_Button, "_Cancel_Button");
            this._Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Cancel_Button.Name = "_Cancel_Button";
            this._Cancel_Button.UseVisualStyleBackColor = true;
            this._Cancel_Button.Click += new System.EventHandler(this._Cancel_Button_Click);
            // 
            // _ServerSettingsControl
            // 
            resources.ApplyResources(this._ServerSettingsControl, "_ServerSettingsControl");
            this._ServerSettingsControl.Name = "_ServerSettingsControl";
            // 
            // ServerSettingsForm
            // 
            this.AcceptButton = this._OK_Button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._Cancel_Button;
            this.Controls.Add(this._Cancel_Button);
            this.Controls.Add(this._OK_Button);
            this.Controls.Add(this._Default_Button);
            this.Controls.Add(this._ServerSettingsControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        private ServerSettingsControl _ServerSettingsControl;
        private System.Windows.Forms.Button _Default_Button;
        private System.Windows.Forms.Button _OK_Button;
        private System.Windows.Forms.Button _Cancel_Button;
    }
}
