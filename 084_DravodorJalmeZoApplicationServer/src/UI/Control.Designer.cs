using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
	partial class Control
	{
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof ( Control ) );
			this.ServerLabel = new System.Windows.Forms.Label();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.LoginTextBox = new System.Windows.Forms.TextBox();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.AuthenticationComboBox = new System.Windows.Forms.ComboBox();
			this.ServerComboBox = new System.Windows.Forms.ComboBox();
			this.toolTip = new System.Windows.Forms.ToolTip( this.components );
			this.SettingsButton = new System.Windows.Forms.Button();
			this.AuthenticationLabel = new System.Windows.Forms.Label();
			this.LoginDelimitingLabel = new System.Windows.Forms.Label();
			this.AuthenticationDelimitingLabel = new System.Windows.Forms.Label();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this._ErrorProviderInformation = new System.Windows.Forms.ErrorProvider( this.components );
			this._ServerComboBoxSatellite = new ServerComboBoxSatellite( this.components );
			( ( System.ComponentModel.ISupportInitialize )( this._ErrorProviderInformation ) ).BeginInit();
			this.SuspendLayout();

			this.ServerLabel.AutoEllipsis = true;
			this.ServerLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.ServerLabel, "ServerLabel");
			this.ServerLabel.Name = "ServerLabel";
			this.LoginLabel.AutoEllipsis = true;
			this.LoginLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.LoginLabel, "LoginLabel");
			this.LoginLabel.Name = "LoginLabel";
			resources.ApplyResources(this.LoginTextBox, "LoginTextBox");
			this.LoginTextBox.AutoCompleteCustomSource.AddRange(new string[] {
				resources.GetString( "LoginTextBox.AutoCompleteCustomSource" ) } );
			this.LoginTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.LoginTextBox.Name = "LoginTextBox";
			this.toolTip.SetToolTip(this.LoginTextBox, resources.GetString("LoginTextBox.ToolTip") );
			resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.toolTip.SetToolTip(this.PasswordTextBox, resources.GetString("PasswordTextBox.ToolTip"));
			this.PasswordTextBox.UseSystemPasswordChar = true;
			resources.ApplyResources(this.AuthenticationComboBox, "AuthenticationComboBox");
			this.AuthenticationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AuthenticationComboBox.Name = "AuthenticationComboBox";
			this.AuthenticationComboBox.Sorted = true;
			this.toolTip.SetToolTip(this.AuthenticationComboBox, resources.GetString("AuthenticationComboBox.ToolTip"));
			this.AuthenticationComboBox.SelectionChangeCommitted += new System.EventHandler(this.AuthenticationComboBox_SelectionChangeCommitted);
			resources.ApplyResources(this.ServerComboBox, "ServerComboBox");
			this.ServerComboBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.ServerComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ServerComboBox.Name = "ServerComboBox";
			this.toolTip.SetToolTip(this.ServerComboBox, resources.GetString("ServerComboBox.ToolTip") );
			resources.ApplyResources(this.SettingsButton, "SettingsButton");
			this.SettingsButton.Image = Properties.Resources.config;
			this.SettingsButton.Name = "SettingsButton";
			this.toolTip.SetToolTip(this.SettingsButton, resources.GetString("SettingsButton.ToolTip"));
			this.SettingsButton.UseVisualStyleBackColor = true;
			this.SettingsButton.Click += new System.EventHandler(this.settingsButton_Click);
			this.AuthenticationLabel.AutoEllipsis = true;
			this.AuthenticationLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.AuthenticationLabel, "AuthenticationLabel");
			this.AuthenticationLabel.Name = "AuthenticationLabel";
			resources.ApplyResources(this.LoginDelimitingLabel, "LoginDelimitingLabel");
			this.LoginDelimitingLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LoginDelimitingLabel.Name = "LoginDelimitingLabel";
			resources.ApplyResources(this.AuthenticationDelimitingLabel, "AuthenticationDelimitingLabel");
			this.AuthenticationDelimitingLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.AuthenticationDelimitingLabel.Name = "AuthenticationDelimitingLabel";
			this.PasswordLabel.AutoEllipsis = true;
			this.PasswordLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
			this.PasswordLabel.Name = "PasswordLabel";
			this._ErrorProviderInformation.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._ErrorProviderInformation.ContainerControl = this;
			resources.ApplyResources(this._ErrorProviderInformation, "_ErrorProviderInformation");
			this._ServerComboBoxSatellite.AttachedComboBox = this.ServerComboBox;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.AuthenticationDelimitingLabel);
			this.Controls.Add(this.LoginDelimitingLabel);
			this.Controls.Add(this.SettingsButton);
			this.Controls.Add(this.ServerComboBox);
			this.Controls.Add(this.AuthenticationLabel);
			this.Controls.Add(this.AuthenticationComboBox);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.LoginTextBox);
			this.Controls.Add(this.LoginLabel);
			this.Controls.Add(this.ServerLabel);
			this.Name = "Control";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.Control_Load);
			( ( System.ComponentModel.ISupportInitialize )( this._ErrorProviderInformation ) ).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Fields

		private delegate bool GetBooleanDelegate();
		private delegate string GetStringDelegate();
		private delegate bool GetFocusedDelegate();
		private delegate void SetBooleanDelegate(bool b);
		private delegate void SetStringDelegate(string s);
		private delegate void SetFocusedDelegate(bool focused);

		private const string
			_AdministratorText = "Administrator",
			_ServerDisplayNameConnectionStringKey = "ServerDisplayName";
		private bool
			_StateLoaded;
		protected System.Windows.Forms.Label
			ServerLabel,
			LoginLabel,
			PasswordLabel;
		protected System.Windows.Forms.TextBox
			LoginTextBox,
			PasswordTextBox;
		protected ComboBox
			ServerComboBox,
			AuthenticationComboBox;
		private ToolTip
			toolTip;
		protected System.Windows.Forms.Label AuthenticationLabel;
		protected System.Windows.Forms.Button SettingsButton;
		protected System.Windows.Forms.Label AuthenticationDelimitingLabel;
		protected System.Windows.Forms.Label LoginDelimitingLabel;
		private ServerComboBoxSatellite
			_ServerComboBoxSatellite;
		private System.Windows.Forms.ErrorProvider
			_ErrorProviderInformation;
		private List<string>
			_LastUserLogins = new List<string>();
		private System.ComponentModel.IContainer
			components = null;
		#endregion Fields
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
