namespace Dravodor.JalmeZo.CryptoCertificatesCenter.Plugin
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
            this._URLRevokedLabel = new System.Windows.Forms.Label();
            this._TextBoxRevokationListURL = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _URLRevokedLabel
            // 
            resources.ApplyResources(this._URLRevokedLabel, "_URLRevokedLabel");
            this._ErrorProvider.SetError(this._URLRevokedLabel, resources.GetString("_URLRevokedLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._URLRevokedLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_URLRevokedLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._URLRevokedLabel, ((int)(resources.GetObject("_URLRevokedLabel.IconPadding"))));
            this._URLRevokedLabel.Name = "_URLRevokedLabel";
            // 
            // _TextBoxRevokationListURL
            // 
            resources.ApplyResources(this._TextBoxRevokationListURL, "_TextBoxRevokationListURL");
            this._ErrorProvider.SetError(this._TextBoxRevokationListURL, resources.GetString("_TextBoxRevokationListURL.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBoxRevokationListURL, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxRevokationListURL.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBoxRevokationListURL, ((int)(resources.GetObject("_TextBoxRevokationListURL.IconPadding"))));
            this._TextBoxRevokationListURL.Name = "_TextBoxRevokationListURL";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TextBoxRevokationListURL);
            this.Controls.Add(this._URLRevokedLabel);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "ManagementForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.Label _URLRevokedLabel;
        private System.Windows.Forms.TextBox _TextBoxRevokationListURL;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
	}
}
