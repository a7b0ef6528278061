namespace Dravodor.AdministratorWizard.UI.Home {
	partial class BaseHomePageControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseHomePageControl));
			this._SupportLabel = new System.Windows.Forms.Label();
			this._SupportLineLabel = new System.Windows.Forms.Label();
			this._ManagementLabel = new System.Windows.Forms.Label();
			this._ManagementLineLabel = new System.Windows.Forms.Label();
			this._ManagementPanel = new System.Windows.Forms.Panel();
			this._NavigationListControl = new Dravodor.AdministratorWizard.UI.NavigationList.NavigationListControl();
			this._SupportPanel2 = new System.Windows.Forms.Panel();
			this._BannerPanel = new Dravodor.AdministratorWizard.UI.BannerPanel();
			this._ProductNameLabel = new System.Windows.Forms.Label();
			this._LogoPictureBox = new System.Windows.Forms.PictureBox();
			this._ManagementPanel.SuspendLayout();
			this._SupportPanel2.SuspendLayout();
			this._BannerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _SupportLabel
			// 
			resources.ApplyResources(this._SupportLabel, "_SupportLabel");
			this._SupportLabel.Name = "_SupportLabel";
			// 
			// _SupportLineLabel
			// 
			resources.ApplyResources(this._SupportLineLabel, "_SupportLineLabel");
			this._SupportLineLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._SupportLineLabel.Name = "_SupportLineLabel";
			// 
			// _ManagementLabel
			// 
			resources.ApplyResources(this._ManagementLabel, "_ManagementLabel");
			this._ManagementLabel.Name = "_ManagementLabel";
			// 
			// _ManagementLineLabel
			// 
			resources.ApplyResources(this._ManagementLineLabel, "_ManagementLineLabel");
			this._ManagementLineLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._ManagementLineLabel.Name = "_ManagementLineLabel";
			// 
			// _ManagementPanel
			// 
			resources.ApplyResources(this._ManagementPanel, "_ManagementPanel");
			this._ManagementPanel.Controls.Add(this._ManagementLabel);
			this._ManagementPanel.Controls.Add(this._NavigationListControl);
			this._ManagementPanel.Controls.Add(this._SupportPanel2);
			this._ManagementPanel.Controls.Add(this._ManagementLineLabel);
			this._ManagementPanel.Name = "_ManagementPanel";
			// 
			// _NavigationListControl
			// 
			resources.ApplyResources(this._NavigationListControl, "_NavigationListControl");
			this._NavigationListControl.Name = "_NavigationListControl";
			// 
			// _SupportPanel2
			// 
			resources.ApplyResources(this._SupportPanel2, "_SupportPanel2");
			this._SupportPanel2.Controls.Add(this._SupportLabel);
			this._SupportPanel2.Controls.Add(this._SupportLineLabel);
			this._SupportPanel2.Name = "_SupportPanel2";
			// 
			// _BannerPanel
			// 
			resources.ApplyResources(this._BannerPanel, "_BannerPanel");
			this._BannerPanel.Controls.Add(this._ProductNameLabel);
			this._BannerPanel.Controls.Add(this._LogoPictureBox);
			this._BannerPanel.Name = "_BannerPanel";
			// 
			// _ProductNameLabel
			// 
			resources.ApplyResources(this._ProductNameLabel, "_ProductNameLabel");
			this._ProductNameLabel.BackColor = System.Drawing.Color.Transparent;
			this._ProductNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(84)))), ((int)(((byte)(199)))));
			this._ProductNameLabel.Name = "_ProductNameLabel";
			// 
			// _LogoPictureBox
			// 
			resources.ApplyResources(this._LogoPictureBox, "_LogoPictureBox");
			this._LogoPictureBox.BackColor = System.Drawing.Color.Transparent;
			this._LogoPictureBox.Name = "_LogoPictureBox";
			this._LogoPictureBox.TabStop = false;
			// 
			// BaseHomePageControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this._ManagementPanel);
			this.Controls.Add(this._BannerPanel);
			this.Name = "BaseHomePageControl";
			this._ManagementPanel.ResumeLayout(false);
			this._ManagementPanel.PerformLayout();
			this._SupportPanel2.ResumeLayout(false);
			this._SupportPanel2.PerformLayout();
			this._BannerPanel.ResumeLayout(false);
			this._BannerPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._LogoPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.Label _ManagementLabel;
		protected System.Windows.Forms.Label _ManagementLineLabel;
		protected System.Windows.Forms.Label _SupportLabel;
		protected System.Windows.Forms.Label _SupportLineLabel;
		protected System.Windows.Forms.Label _ProductNameLabel;
		protected System.Windows.Forms.PictureBox _LogoPictureBox;
		protected System.Windows.Forms.Panel _ManagementPanel;
		protected Dravodor.AdministratorWizard.UI.BannerPanel _BannerPanel;
		protected System.Windows.Forms.Panel _SupportPanel2;
		protected NavigationList.NavigationListControl _NavigationListControl;
	}
}
