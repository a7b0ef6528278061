using BrimeTro.Client.Components;

namespace BrimeTro.Express.Plugin
{
    partial class DocumentControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentControl));
            this._LabelRegistrationInfo = new System.Windows.Forms.Label();
            this._PictureBoxInfo = new System.Windows.Forms.PictureBox();
            this._LabelFrom = new System.Windows.Forms.Label();
            this._TextBoxContent = new System.Windows.Forms.TextBox();
            this._LinkLabelClickToOpenFolderWithFiles = new System.Windows.Forms.LinkLabel();
            this._ImageList = new System.Windows.Forms.ImageList(this.components);
            this._LicenseExpiredControl = new LicenseExpiredControl();
            this._FilesControl = new FilesControl();
            this._RegAckControl = new RegAckControl();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelRegistrationInfo
            // 
            resources.ApplyResources(this._LabelRegistrationInfo, "_LabelRegistrationInfo");
            this._LabelRegistrationInfo.AutoEllipsis = true;
            this._LabelRegistrationInfo.Name = "_LabelRegistrationInfo";
            // 
            // _PictureBoxInfo
            // 
            resources.ApplyResources(this._PictureBoxInfo, "_PictureBoxInfo");
            this._PictureBoxInfo.Image = Resource.document_green_with_info_;
            this._PictureBoxInfo.Name = "_PictureBoxInfo";
            this._PictureBoxInfo.TabStop = false;
            // 
            // _LabelFrom
            // 
            resources.ApplyResources(this._LabelFrom, "_LabelFrom");
            this._LabelFrom.AutoEllipsis = true;
            this._LabelFrom.Name = "_LabelFrom";
            // 
            // _TextBoxContent
            // 
            resources.ApplyResources(this._TextBoxContent, "_TextBoxContent");
            this._TextBoxContent.Name = "_TextBoxContent";
            this._TextBoxContent.ReadOnly = true;
            // 
            // _LinkLabelClickToOpenFolderWithFiles
            // 
            resources.ApplyResources(this._LinkLabelClickToOpenFolderWithFiles, "_LinkLabelClickToOpenFolderWithFiles");
            this._LinkLabelClickToOpenFolderWithFiles.Name = "_LinkLabelClickToOpenFolderWithFiles";
            this._LinkLabelClickToOpenFolderWithFiles.TabStop = true;
            this._LinkLabelClickToOpenFolderWithFiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelClickToOpenFolderWithFiles_LinkClicked);
            // 
            // _ImageList
            // 
            this._ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            resources.ApplyResources(this._ImageList, "_ImageList");
            this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _LicenseExpiredControl
            // 
            resources.ApplyResources(this._LicenseExpiredControl, "_LicenseExpiredControl");
            this._LicenseExpiredControl.Name = "_LicenseExpiredControl";
            // 
            // _FilesControl
            // 
            resources.ApplyResources(this._FilesControl, "_FilesControl");
            this._FilesControl.Name = "_FilesControl";
            // 
            // _RegAckControl
            // 
            resources.ApplyResources(this._RegAckControl, "_RegAckControl");
            this._RegAckControl.Name = "_RegAckControl";
            // 
            // DocumentControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RegAckControl);
            this.Controls.Add(this._LicenseExpiredControl);
            this.Controls.Add(this._FilesControl);
            this.Controls.Add(this._LinkLabelClickToOpenFolderWithFiles);
            this.Controls.Add(this._TextBoxContent);
            this.Controls.Add(this._LabelFrom);
            this.Controls.Add(this._LabelRegistrationInfo);
            this.Controls.Add(this._PictureBoxInfo);
            this.Name = "DocumentControl";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _LabelRegistrationInfo;
        private System.Windows.Forms.PictureBox _PictureBoxInfo;
        private System.Windows.Forms.Label _LabelFrom;
        private System.Windows.Forms.TextBox _TextBoxContent;
        private System.Windows.Forms.LinkLabel _LinkLabelClickToOpenFolderWithFiles;
        private System.Windows.Forms.ImageList _ImageList;
        private FilesControl _FilesControl;
        private LicenseExpiredControl _LicenseExpiredControl;
        private RegAckControl _RegAckControl;
    }
}
