namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	partial class AdditionalLoginPassword
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AdditionalLoginPassword ) );
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._PanelLoginLabel = new System.Windows.Forms.Panel();
			this._LabelLogin = new System.Windows.Forms.Label();
			this._PanelPasswordLabel = new System.Windows.Forms.Panel();
			this._LabelPassword = new System.Windows.Forms.Label();
			this._PanelLoginTextBox = new System.Windows.Forms.Panel();
			this._TextBoxLogin = new System.Windows.Forms.TextBox();
			this._PanelPasswordTextBox = new System.Windows.Forms.Panel();
			this._TextBoxPassword = new System.Windows.Forms.TextBox();
			this._PanelWarningLogin = new System.Windows.Forms.Panel();
			this._LabelWarningLogin = new System.Windows.Forms.Label();
			this._PictureBoxWarningLogin = new System.Windows.Forms.PictureBox();
			this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this._PanelBottom = new System.Windows.Forms.Panel();
			this._CheckBoxSkipAuotomaticSettings = new System.Windows.Forms.CheckBox();
			this._PanelTop = new System.Windows.Forms.Panel();
			this._LabelWarningText = new System.Windows.Forms.Label();
			this._PictureBoxWarning = new System.Windows.Forms.PictureBox();
			this._TableLayoutPanel.SuspendLayout();
			this._PanelLoginLabel.SuspendLayout();
			this._PanelPasswordLabel.SuspendLayout();
			this._PanelLoginTextBox.SuspendLayout();
			this._PanelPasswordTextBox.SuspendLayout();
			this._PanelWarningLogin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxWarningLogin)).BeginInit();
			this._TableLayoutPanelMain.SuspendLayout();
			this._PanelBottom.SuspendLayout();
			this._PanelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			resources.ApplyResources( this._TableLayoutPanel, "_TableLayoutPanel" );
			this._TableLayoutPanel.Controls.Add( this._PanelLoginLabel, 0, 1 );
			this._TableLayoutPanel.Controls.Add( this._PanelPasswordLabel, 0, 2 );
			this._TableLayoutPanel.Controls.Add( this._PanelLoginTextBox, 1, 1 );
			this._TableLayoutPanel.Controls.Add( this._PanelPasswordTextBox, 1, 2 );
			this._TableLayoutPanel.Controls.Add( this._PanelWarningLogin, 1, 3 );
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			// 
			// _PanelLoginLabel
			// 
			this._PanelLoginLabel.Controls.Add( this._LabelLogin );
			resources.ApplyResources( this._PanelLoginLabel, "_PanelLoginLabel" );
			this._PanelLoginLabel.Name = "_PanelLoginLabel";
			// 
			// _LabelLogin
			// 
			resources.ApplyResources( this._LabelLogin, "_LabelLogin" );
			this._LabelLogin.Name = "_LabelLogin";
			// 
			// _PanelPasswordLabel
			// 
			this._PanelPasswordLabel.Controls.Add( this._LabelPassword );
			resources.ApplyResources( this._PanelPasswordLabel, "_PanelPasswordLabel" );
			this._PanelPasswordLabel.Name = "_PanelPasswordLabel";
			// 
			// _LabelPassword
			// 
			resources.ApplyResources( this._LabelPassword, "_LabelPassword" );
			this._LabelPassword.Name = "_LabelPassword";
			// 
			// _PanelLoginTextBox
			// 
			this._PanelLoginTextBox.Controls.Add( this._TextBoxLogin );
			resources.ApplyResources( this._PanelLoginTextBox, "_PanelLoginTextBox" );
			this._PanelLoginTextBox.Name = "_PanelLoginTextBox";
			// 
			// _TextBoxLogin
			// 
			resources.ApplyResources( this._TextBoxLogin, "_TextBoxLogin" );
			this._TextBoxLogin.Name = "_TextBoxLogin";
			this._TextBoxLogin.TextChanged += new System.EventHandler( this._TextBoxLogin_TextChanged );
			// 
			// _PanelPasswordTextBox
			// 
			this._PanelPasswordTextBox.Controls.Add( this._TextBoxPassword );
			resources.ApplyResources( this._PanelPasswordTextBox, "_PanelPasswordTextBox" );
			this._PanelPasswordTextBox.Name = "_PanelPasswordTextBox";
			// 
			// _TextBoxPassword
			// 
			resources.ApplyResources( this._TextBoxPassword, "_TextBoxPassword" );
			this._TextBoxPassword.Name = "_TextBoxPassword";
			this._TextBoxPassword.UseSystemPasswordChar = true;
			// 
			// _PanelWarningLogin
			// 
			this._PanelWarningLogin.Controls.Add( this._LabelWarningLogin );
			this._PanelWarningLogin.Controls.Add( this._PictureBoxWarningLogin );
			resources.ApplyResources( this._PanelWarningLogin, "_PanelWarningLogin" );
			this._PanelWarningLogin.Name = "_PanelWarningLogin";
			// 
			// _LabelWarningLogin
			// 
			resources.ApplyResources( this._LabelWarningLogin, "_LabelWarningLogin" );
			this._LabelWarningLogin.Name = "_LabelWarningLogin";
			// 
			// _PictureBoxWarningLogin
			// 
			this._PictureBoxWarningLogin.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.status_unknown;
			resources.ApplyResources( this._PictureBoxWarningLogin, "_PictureBoxWarningLogin" );
			this._PictureBoxWarningLogin.Name = "_PictureBoxWarningLogin";
			this._PictureBoxWarningLogin.TabStop = false;
			// 
			// _TableLayoutPanelMain
			// 
			resources.ApplyResources( this._TableLayoutPanelMain, "_TableLayoutPanelMain" );
			this._TableLayoutPanelMain.Controls.Add( this._TableLayoutPanel, 0, 1 );
			this._TableLayoutPanelMain.Controls.Add( this._PanelBottom, 0, 2 );
			this._TableLayoutPanelMain.Controls.Add( this._PanelTop, 0, 0 );
			this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
			// 
			// _PanelBottom
			// 
			this._PanelBottom.Controls.Add( this._CheckBoxSkipAuotomaticSettings );
			resources.ApplyResources( this._PanelBottom, "_PanelBottom" );
			this._PanelBottom.Name = "_PanelBottom";
			// 
			// _CheckBoxSkipAuotomaticSettings
			// 
			resources.ApplyResources( this._CheckBoxSkipAuotomaticSettings, "_CheckBoxSkipAuotomaticSettings" );
			this._CheckBoxSkipAuotomaticSettings.Name = "_CheckBoxSkipAuotomaticSettings";
			this._CheckBoxSkipAuotomaticSettings.UseVisualStyleBackColor = true;
			this._CheckBoxSkipAuotomaticSettings.CheckedChanged += new System.EventHandler( this._CheckBoxSkipAuotomaticSettings_CheckedChanged );
			// 
			// _PanelTop
			// 
			this._PanelTop.Controls.Add( this._LabelWarningText );
			this._PanelTop.Controls.Add( this._PictureBoxWarning );
			resources.ApplyResources( this._PanelTop, "_PanelTop" );
			this._PanelTop.Name = "_PanelTop";
			// 
			// _LabelWarningText
			// 
			resources.ApplyResources( this._LabelWarningText, "_LabelWarningText" );
			this._LabelWarningText.Name = "_LabelWarningText";
			// 
			// _PictureBoxWarning
			// 
			this._PictureBoxWarning.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.Warning24x24;
			resources.ApplyResources( this._PictureBoxWarning, "_PictureBoxWarning" );
			this._PictureBoxWarning.Name = "_PictureBoxWarning";
			this._PictureBoxWarning.TabStop = false;
			// 
			// $this
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._TableLayoutPanelMain );
			this.Name = "AdditionalLoginPassword";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler( this.AdditionalLoginPassword_ShowPage );
			this.Controls.SetChildIndex( this._TableLayoutPanelMain, 0 );
			this._TableLayoutPanel.ResumeLayout( false );
			this._PanelLoginLabel.ResumeLayout( false );
			this._PanelLoginLabel.PerformLayout();
			this._PanelPasswordLabel.ResumeLayout( false );
			this._PanelPasswordLabel.PerformLayout();
			this._PanelLoginTextBox.ResumeLayout( false );
			this._PanelLoginTextBox.PerformLayout();
			this._PanelPasswordTextBox.ResumeLayout( false );
			this._PanelPasswordTextBox.PerformLayout();
			this._PanelWarningLogin.ResumeLayout( false );
			this._PanelWarningLogin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxWarningLogin)).EndInit();
			this._TableLayoutPanelMain.ResumeLayout( false );
			this._PanelBottom.ResumeLayout( false );
			this._PanelBottom.PerformLayout();
			this._PanelTop.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxWarning)).EndInit();
			this.ResumeLayout( false );

		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Panel _PanelLoginLabel;
		private System.Windows.Forms.Label _LabelLogin;
		private System.Windows.Forms.Panel _PanelPasswordLabel;
		private System.Windows.Forms.Label _LabelPassword;
		private System.Windows.Forms.Panel _PanelLoginTextBox;
		private System.Windows.Forms.TextBox _TextBoxLogin;
		private System.Windows.Forms.Panel _PanelPasswordTextBox;
		private System.Windows.Forms.TextBox _TextBoxPassword;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
		private System.Windows.Forms.Panel _PanelBottom;
		private System.Windows.Forms.CheckBox _CheckBoxSkipAuotomaticSettings;
		private System.Windows.Forms.Panel _PanelTop;
		private System.Windows.Forms.PictureBox _PictureBoxWarning;
		private System.Windows.Forms.Label _LabelWarningText;
		private System.Windows.Forms.Panel _PanelWarningLogin;
		private System.Windows.Forms.PictureBox _PictureBoxWarningLogin;
		private System.Windows.Forms.Label _LabelWarningLogin;
	}
}
