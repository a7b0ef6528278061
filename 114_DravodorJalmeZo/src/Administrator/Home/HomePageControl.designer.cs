namespace Dravodor.JalmeZo.Administrator.Home
{
    partial class HomePageControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.Administrator.Home.HomePageControl));
            this._ForumLinkLabel = new System.Windows.Forms.LinkLabel();
            this._SitePictureBox = new System.Windows.Forms.PictureBox();
            this._ForumPictureBox = new System.Windows.Forms.PictureBox();
            this._SiteLinkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._LogoPictureBox)).BeginInit();
            this._ManagementPanel.SuspendLayout();
            this._BannerPanel.SuspendLayout();
            this._SupportPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SitePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ForumPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _SupportLineLabel
            // 
            resources.ApplyResources(this._SupportLineLabel, "_SupportLineLabel");
            // 
            // _ManagementPanel
            // 
            resources.ApplyResources(this._ManagementPanel, "_ManagementPanel");
            // 
            // _BannerPanel
            // 
            resources.ApplyResources(this._BannerPanel, "bannerPanel1");
            // 
            // _SupportPanel2
            // 
            this._SupportPanel2.Controls.Add(this._ForumLinkLabel);
            this._SupportPanel2.Controls.Add(this._SitePictureBox);
            this._SupportPanel2.Controls.Add(this._ForumPictureBox);
            this._SupportPanel2.Controls.Add(this._SiteLinkLabel);
            resources.ApplyResources(this._SupportPanel2, "_SupportPanel2");
            this._SupportPanel2.Controls.SetChildIndex(this._SupportLineLabel, 0);
            this._SupportPanel2.Controls.SetChildIndex(this._SupportLabel, 0);
            this._SupportPanel2.Controls.SetChildIndex(this._SiteLinkLabel, 0);
            this._SupportPanel2.Controls.SetChildIndex(this._ForumPictureBox, 0);
            this._SupportPanel2.Controls.SetChildIndex(this._SitePictureBox, 0);
            this._SupportPanel2.Controls.SetChildIndex(this._ForumLinkLabel, 0);
            // 
            // _NavigationListControl
            // 
            resources.ApplyResources(this._NavigationListControl, "_NavigationListControl");
            // 
            // _ForumLinkLabel
            // 
            resources.ApplyResources(this._ForumLinkLabel, "_ForumLinkLabel");
            this._ForumLinkLabel.Name = "_ForumLinkLabel";
            this._ForumLinkLabel.TabStop = true;
            // 
            // _SitePictureBox
            // 
            resources.ApplyResources(this._SitePictureBox, "_SitePictureBox");
            this._SitePictureBox.Name = "_SitePictureBox";
            this._SitePictureBox.TabStop = false;
            // 
            // _ForumPictureBox
            // 
            resources.ApplyResources(this._ForumPictureBox, "_ForumPictureBox");
            this._ForumPictureBox.Name = "_ForumPictureBox";
            this._ForumPictureBox.TabStop = false;
            // 
            // _SiteLinkLabel
            // 
            resources.ApplyResources(this._SiteLinkLabel, "_SiteLinkLabel");
            this._SiteLinkLabel.Name = "_SiteLinkLabel";
            this._SiteLinkLabel.TabStop = true;
            // 
            // HomePageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HomePageControl";
            ((System.ComponentModel.ISupportInitialize)(this._LogoPictureBox)).EndInit();
            this._ManagementPanel.ResumeLayout(false);
            this._ManagementPanel.PerformLayout();
            this._BannerPanel.ResumeLayout(false);
            this._BannerPanel.PerformLayout();
            this._SupportPanel2.ResumeLayout(false);
            this._SupportPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SitePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ForumPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.LinkLabel _ForumLinkLabel;
        private System.Windows.Forms.PictureBox _SitePictureBox;
        private System.Windows.Forms.PictureBox _ForumPictureBox;
        private System.Windows.Forms.LinkLabel _SiteLinkLabel;
    }
}
