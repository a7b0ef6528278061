namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings
{
    partial class ServerSettingsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._OutlookConnectorControl = new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings.OutlookConnector.OutlookConnectorControl();
            this._ChannelsSettingsControl = new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels.ChannelsSettingsControl();
            this._RoutingSettingsControl = new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing.RoutingSettingsControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Name = "label2";
            // 
            // _OutlookConnectorControl
            // 
            resources.ApplyResources(this._OutlookConnectorControl, "_OutlookConnectorControl");
            this._OutlookConnectorControl.Name = "_OutlookConnectorControl";
            this._OutlookConnectorControl.OutlookConnectorEnable = false;
            // 
            // _ChannelsSettingsControl
            // 
            resources.ApplyResources(this._ChannelsSettingsControl, "_ChannelsSettingsControl");
            this._ChannelsSettingsControl.ChannelsManager = null;
            this._ChannelsSettingsControl.Name = "_ChannelsSettingsControl";
            this._ChannelsSettingsControl.UsePOP3 = false;
            this._ChannelsSettingsControl.UseSMTP = false;
            // 
            // _RoutingSettingsControl
            // 
            resources.ApplyResources(this._RoutingSettingsControl, "_RoutingSettingsControl");
            this._RoutingSettingsControl.EnableChannel = false;
            this._RoutingSettingsControl.IsNew = false;
            this._RoutingSettingsControl.Name = "_RoutingSettingsControl";
            this._RoutingSettingsControl.NeedToReloadControlValues = true;
            // 
            // ServerSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._OutlookConnectorControl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._ChannelsSettingsControl);
            this.Controls.Add(this._RoutingSettingsControl);
            this.Controls.Add(this.label1);
            this.Name = "ServerSettingsControl";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing.RoutingSettingsControl _RoutingSettingsControl;
        private Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels.ChannelsSettingsControl _ChannelsSettingsControl;
        private System.Windows.Forms.Label label2;
        private Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings.OutlookConnector.OutlookConnectorControl _OutlookConnectorControl;
    }
}
