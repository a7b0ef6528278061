namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class ManagementForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private int _OriginalTableLayoutHeight;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private SettingViewCardControl _SettingViewCardControl;
        private SettingScanAndRecogControl _SettingScanAndRecogControl;
        private HumanResourcesACLControl _HumanResourcesACLControl;
        private SettingCheckZipFiles _SettingCheckZipFiles;
        private Folders.FoldersManagementControl _FoldersManagementControl;
        private SettingQRCodes _SettingQRCodes;
        private SettingGroupedViews _SettingGroupedViews;
        private SettingsForConvertingToPdfInWebClient _SettingsForConvertingToPdfInWebClient;
  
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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SettingGroupedViews = new Dravodor.JalmeZo.ServerManagement.Plugin.SettingGroupedViews();
            this._SettingQRCodes = new Dravodor.JalmeZo.ServerManagement.Plugin.SettingQRCodes();
            this._FoldersManagementControl = new Dravodor.JalmeZo.ServerManagement.Plugin.Folders.FoldersManagementControl();
            this._SettingCheckZipFiles = new Dravodor.JalmeZo.ServerManagement.Plugin.SettingCheckZipFiles();
            this._SettingViewCardControl = new SettingViewCardControl();
            this._SettingScanAndRecogControl = new Dravodor.JalmeZo.ServerManagement.Plugin.SettingScanAndRecogControl();
            this._HumanResourcesACLControl = new Dravodor.JalmeZo.ServerManagement.Plugin.HumanResourcesACLControl();
            this._SettingsForConvertingToPdfInWebClient = new Dravodor.JalmeZo.ServerManagement.Plugin.SettingsForConvertingToPdfInWebClient();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
            this._TableLayoutPanel.Controls.Add(this._SettingGroupedViews, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._SettingQRCodes, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._FoldersManagementControl, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._SettingCheckZipFiles, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._SettingViewCardControl, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SettingScanAndRecogControl, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._HumanResourcesACLControl, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._SettingsForConvertingToPdfInWebClient, 0, 7);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            // 
            // _SettingGroupedViews
            // 
            resources.ApplyResources(this._SettingGroupedViews, "_SettingGroupedViews");
            this._SettingGroupedViews.HostForm = null;
            this._SettingGroupedViews.Name = "_SettingGroupedViews";
            // 
            // _SettingQRCodes
            // 
            resources.ApplyResources(this._SettingQRCodes, "_SettingQRCodes");
            this._SettingQRCodes.HostForm = null;
            this._SettingQRCodes.Name = "_SettingQRCodes";
            // 
            // _FoldersManagementControl
            // 
            resources.ApplyResources(this._FoldersManagementControl, "_FoldersManagementControl");
            this._FoldersManagementControl.HostForm = null;
            this._FoldersManagementControl.Name = "_FoldersManagementControl";
            // 
            // _SettingCheckZipFiles
            // 
            resources.ApplyResources(this._SettingCheckZipFiles, "_SettingCheckZipFiles");
            this._SettingCheckZipFiles.HostForm = null;
            this._SettingCheckZipFiles.Name = "_SettingCheckZipFiles";
            // 
            // _SettingViewCardControl
            // 
            resources.ApplyResources(this._SettingViewCardControl, "_SettingViewCardControl");
            this._SettingViewCardControl.HostForm = null;
            this._SettingViewCardControl.Name = "_SettingViewCardControl";
            // 
            // _SettingScanAndRecogControl
            // 
            resources.ApplyResources(this._SettingScanAndRecogControl, "_SettingScanAndRecogControl");
            this._SettingScanAndRecogControl.HostForm = null;
            this._SettingScanAndRecogControl.Name = "_SettingScanAndRecogControl";
            // 
            // _HumanResourcesACLControl
            // 
            resources.ApplyResources(this._HumanResourcesACLControl, "_HumanResourcesACLControl");
            this._HumanResourcesACLControl.HostForm = null;
            this._HumanResourcesACLControl.Name = "_HumanResourcesACLControl";
            // 
            // _SettingsForConvertingToPdfInWebClient
            // 
            resources.ApplyResources(this._SettingsForConvertingToPdfInWebClient, "_SettingsForConvertingToPdfInWebClient");
            this._SettingsForConvertingToPdfInWebClient.HostForm = null;
            this._SettingsForConvertingToPdfInWebClient.Name = "_SettingsForConvertingToPdfInWebClient";
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "ManagementForm";
            this._TableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
