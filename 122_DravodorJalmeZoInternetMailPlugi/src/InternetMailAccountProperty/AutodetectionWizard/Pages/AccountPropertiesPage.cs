/*
 * Collects a display name, e-mail address and password on one wizard page. Each text change and
 * the skip checkbox rerun _ValidateFields, which sets the password error label and icon and
 * enables Next only when every field is acceptable. When the skip checkbox is checked the page
 * marks itself finished. On validation, FillObjectHolder then splits the address at '@' into
 * default POP3/SMTP settings. It writes them into the wizard's settings object through
 * SettingsToObjectConverter without saving, and keeps the returned id on the wizard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Mail;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using Dravodor.InternetMail.Settings;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	internal class AccountPropertiesPage : Page
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _LabelExampleEmail;
		private System.Windows.Forms.Label _LabelExampleName;
		private System.Windows.Forms.Label _LabelPasswordRetype;
		private System.Windows.Forms.Label _LabelPassword;
		private System.Windows.Forms.Label _LabelEMailAddress;
		private System.Windows.Forms.Label _LabelYourName;
		private System.Windows.Forms.TextBox _TextBoxPasswordRetype;
		private System.Windows.Forms.TextBox _TextBoxPassword;
		private System.Windows.Forms.TextBox _TextBoxEMail;
		private System.Windows.Forms.TextBox _TextBoxYourName;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Panel _PanelLabelEMail;
		private System.Windows.Forms.Panel _PanelTextBoxEMail;
		private System.Windows.Forms.Panel _PanelLabelExampleEMail;
		private System.Windows.Forms.Panel _PanelLabelPassword;
		private System.Windows.Forms.Panel _PanelTextBoxPassword;
		private System.Windows.Forms.Panel _PanelLabelPasswordRetype;
		private System.Windows.Forms.Panel _PanelTextBoxPasswordRetype;
		private System.Windows.Forms.Panel _PanelLabelExampleName;
		private System.Windows.Forms.Panel _PanelLabelName;
		private System.Windows.Forms.Panel _PanelTextBoxName;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
		private System.Windows.Forms.Panel _PanelCheckBox;
		private System.Windows.Forms.CheckBox _CheckBoxSkipSettings;
		private System.Windows.Forms.Panel _PanelLabelPasswordText;
		private System.Windows.Forms.Label _LabelError;
		private System.Windows.Forms.PictureBox _PictureBoxPasswordMatch;

		public AccountPropertiesPage()
		{
			InitializeComponent();
		}

		public System.Windows.Forms.CheckBox CheckBoxSkipSettings
		{
			get
			{
				return _CheckBoxSkipSettings;
			}
		}

		/// <summary>
		/// When read from a non-UI thread, the getter re-enters itself through SynchronizeInvoker
		/// on the control's thread, so the Text read always happens on the UI thread; UserName and
		/// Password follow the same pattern.
		/// </summary>
		public string EmailAddress
		{
			get
			{ 
				if (_TextBoxEMail.InvokeRequired)
				{// Invoke
					return SynchronizeInvoker.Invoke<string>(_TextBoxEMail, () => EmailAddress);
				}

				return _TextBoxEMail.Text;
			}
		}

        public bool AskedForAdditionalLoginOrPassword
        { get; set; }

		public string UserName
		{
			get
			{
				if (_TextBoxYourName.InvokeRequired)
				{// Invoke
					return SynchronizeInvoker.Invoke<string>(_TextBoxYourName, () => UserName);
				}

				return _TextBoxYourName.Text;
			}
		}

		public string Password
		{
			get
			{
				if (_TextBoxPassword.InvokeRequired)
				{// Invoke
					return SynchronizeInvoker.Invoke<string>(_TextBoxPassword, () => Password);
				}

				// Only this getter trims; FillObjectHolder passes the untrimmed box text to the
				// converter.
				return _TextBoxPassword.Text.Trim();
			}
		}

		/// <summary>
		/// Recomputes the error display and Master.NextEnabled from the current box contents; every
		/// TextChanged handler, ShowPage and an unchecked skip checkbox call it.
		/// </summary>
		void _ValidateFields()
		{
			// Raw texts are compared, so "abc " and "abc" count as a mismatch.
			var passwordCorrect = string.Equals(_TextBoxPassword.Text, _TextBoxPasswordRetype.Text);

			// In skip mode the error label and Next are left alone, because the checkbox handler
			// has already enabled Next.
			if (_CheckBoxSkipSettings.Checked)
				return;

			// An empty password takes precedence over a mismatch, so only one error text is shown
			// at a time.
			if (string.IsNullOrEmpty(_TextBoxPassword.Text))
			{
				_PictureBoxPasswordMatch.Visible = true;
				_LabelError.Text = Dravodor.JalmeZo.InternetMail.Plugin.Resource.PasswordEmpty;
			}
			else if (!passwordCorrect)
			{
				_PictureBoxPasswordMatch.Visible = true;
				_LabelError.Text = Dravodor.JalmeZo.InternetMail.Plugin.Resource.PasswordDoesntMatch;
			}
			else
			{
				_PictureBoxPasswordMatch.Visible = false;
				_LabelError.Text = string.Empty;
			}


			var correctAddress = EmailAddressValidator.IsValidSMTPAddress(_TextBoxEMail.Text);

			var userName = _TextBoxYourName.Text.Trim();
			// The trimmed password is checked here without writing it back to the box.
			var password = _TextBoxPassword.Text.Trim();

			// The label and Next can disagree: with "   " in both password boxes the error is
			// cleared above, but the trimmed password is empty, so Next stays disabled.
			if (string.IsNullOrEmpty(userName) || !correctAddress
				|| string.IsNullOrEmpty(_TextBoxEMail.Text) || string.IsNullOrEmpty(password)
				|| !passwordCorrect)
			{
				Master.NextEnabled = false;
			}
			else
			{
				Master.NextEnabled = true;
			}
		}

		void _TextBoxYourName_TextChanged(object sender, EventArgs e)
		{
			_ValidateFields();
		}

		/// <summary>
		/// Runs each time the page is shown; the wizard is resized from this page's size, and
		/// validation then brings Next in line with whatever the boxes already hold.
		/// </summary>
		private void AccountPropertiesPage_ShowPage(object sender, Page.ShowEventArgs e)
		{
			// Stretch the form to meet the needs some controls
			var size = this.Size;
			var wizzarad = (Master as Wizard);
			size.Height += 150;
			wizzarad.Size = size;

			_ValidateFields();
		}

		void _TextBoxEMail_TextChanged(object sender, EventArgs e)
		{
			_ValidateFields();
		}

		void _TextBoxPassword_TextChanged(object sender, EventArgs e)
		{
			_ValidateFields();
		}

		void _TextBoxPasswordRetype_TextChanged(object sender, EventArgs e)
		{
			_ValidateFields();
		}

		/// <summary>
		/// Checking enables Next and sets Finished; unchecking clears Finished and revalidates,
		/// which may disable Next again; Cancel is enabled in both cases.
		/// </summary>
		void _CheckBoxSkipSettings_CheckedChanged(object sender, EventArgs e)
		{
			if (_CheckBoxSkipSettings.Checked)
				Master.NextEnabled = true;

			Finished = _CheckBoxSkipSettings.Checked;
			Master.CancelEnabled = true;

			if (!Finished)
				_ValidateFields();
		}

        internal Wizard Wizard
        {
            get { return (Wizard)Master; }
        }

		/// <summary>
		/// The base handler runs first; only in skip mode is the settings object filled here.
		/// </summary>
		protected override void OnValidatedPage(EventArgs e)
		{
			base.OnValidatedPage(e);
			
			if (!_CheckBoxSkipSettings.Checked)
				return;

			FillObjectHolder();
		}

        public void FillObjectHolder()
        {
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                var login = "";
                var domain = "";
                var emailAddress = this._TextBoxEMail.Text;

                if (!string.IsNullOrEmpty(emailAddress))
                {
                    var atPos = emailAddress.IndexOf('@');
                    if (atPos > 0)
                    {
                        login = emailAddress.Substring(0, atPos);

                        // Guards Substring from reading past the end when nothing follows the '@'.
                        if (atPos < emailAddress.Length - 1)
                            domain = emailAddress.Substring(atPos + 1, emailAddress.Length - atPos - 1);
                    }
                }

                var settings = new MailServerAccountSettings
                {
                    POP3Login = login,
                };

                settings.POP3.Address = domain;
                settings.SMTP.Address = domain;
                // 110 and 25 are the standard POP3 and SMTP ports; an empty domain is later
                // skipped by the converter, so no server address is written.
                settings.POP3.Port = 110;
                settings.SMTP.Port = 25;

                // saveChanges is false, so the values are only set on the holder and its Id is
                // returned without saving or storing the password.
                this.Wizard.CreatedAccountOID = SettingsToObjectConverter.FillObjectHolder(
                    (Master as Wizard).SettingsObject,
                    settings,
                    this._TextBoxYourName.Text,
                    this._TextBoxEMail.Text,
                    this._TextBoxPassword.Text,
                    false);
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout comes from the resource file; this method also wires every TextChanged, the
		/// checkbox CheckedChanged and ShowPage handlers that drive validation.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountPropertiesPage));
			this._LabelExampleEmail = new System.Windows.Forms.Label();
			this._LabelExampleName = new System.Windows.Forms.Label();
			this._LabelPasswordRetype = new System.Windows.Forms.Label();
			this._LabelPassword = new System.Windows.Forms.Label();
			this._LabelEMailAddress = new System.Windows.Forms.Label();
			this._LabelYourName = new System.Windows.Forms.Label();
			this._TextBoxPasswordRetype = new System.Windows.Forms.TextBox();
			this._TextBoxPassword = new System.Windows.Forms.TextBox();
			this._TextBoxEMail = new System.Windows.Forms.TextBox();
			this._TextBoxYourName = new System.Windows.Forms.TextBox();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._PanelLabelEMail = new System.Windows.Forms.Panel();
			this._PanelTextBoxEMail = new System.Windows.Forms.Panel();
			this._PanelLabelExampleEMail = new System.Windows.Forms.Panel();
			this._PanelLabelPassword = new System.Windows.Forms.Panel();
			this._PanelTextBoxPassword = new System.Windows.Forms.Panel();
			this._PanelLabelPasswordRetype = new System.Windows.Forms.Panel();
			this._PanelTextBoxPasswordRetype = new System.Windows.Forms.Panel();
			this._PanelLabelPasswordText = new System.Windows.Forms.Panel();
			this._LabelError = new System.Windows.Forms.Label();
			this._PictureBoxPasswordMatch = new System.Windows.Forms.PictureBox();
			this._PanelLabelExampleName = new System.Windows.Forms.Panel();
			this._PanelLabelName = new System.Windows.Forms.Panel();
			this._PanelTextBoxName = new System.Windows.Forms.Panel();
			this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this._PanelCheckBox = new System.Windows.Forms.Panel();
			this._CheckBoxSkipSettings = new System.Windows.Forms.CheckBox();
			this._TableLayoutPanel.SuspendLayout();
			this._PanelLabelEMail.SuspendLayout();
			this._PanelTextBoxEMail.SuspendLayout();
			this._PanelLabelExampleEMail.SuspendLayout();
			this._PanelLabelPassword.SuspendLayout();
			this._PanelTextBoxPassword.SuspendLayout();
			this._PanelLabelPasswordRetype.SuspendLayout();
			this._PanelTextBoxPasswordRetype.SuspendLayout();
			this._PanelLabelPasswordText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxPasswordMatch)).BeginInit();
			this._PanelLabelExampleName.SuspendLayout();
			this._PanelLabelName.SuspendLayout();
			this._PanelTextBoxName.SuspendLayout();
			this._TableLayoutPanelMain.SuspendLayout();
			this._PanelCheckBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _LabelExampleEmail
			// 
			resources.ApplyResources(this._LabelExampleEmail, "_LabelExampleEmail");
			this._LabelExampleEmail.Name = "_LabelExampleEmail";
			// 
			// _LabelExampleName
			// 
			resources.ApplyResources(this._LabelExampleName, "_LabelExampleName");
			this._LabelExampleName.Name = "_LabelExampleName";
			// 
			// _LabelPasswordRetype
			// 
			resources.ApplyResources(this._LabelPasswordRetype, "_LabelPasswordRetype");
			this._LabelPasswordRetype.Name = "_LabelPasswordRetype";
			// 
			// _LabelPassword
			// 
			resources.ApplyResources(this._LabelPassword, "_LabelPassword");
			this._LabelPassword.Name = "_LabelPassword";
			// 
			// _LabelEMailAddress
			// 
			resources.ApplyResources(this._LabelEMailAddress, "_LabelEMailAddress");
			this._LabelEMailAddress.Name = "_LabelEMailAddress";
			// 
			// _LabelYourName
			// 
			resources.ApplyResources(this._LabelYourName, "_LabelYourName");
			this._LabelYourName.Name = "_LabelYourName";
			// 
			// _TextBoxPasswordRetype
			// 
			resources.ApplyResources(this._TextBoxPasswordRetype, "_TextBoxPasswordRetype");
			this._TextBoxPasswordRetype.Name = "_TextBoxPasswordRetype";
			this._TextBoxPasswordRetype.UseSystemPasswordChar = true;
			this._TextBoxPasswordRetype.TextChanged += new System.EventHandler(this._TextBoxPasswordRetype_TextChanged);
			// 
			// _TextBoxPassword
			// 
			resources.ApplyResources(this._TextBoxPassword, "_TextBoxPassword");
			this._TextBoxPassword.Name = "_TextBoxPassword";
			this._TextBoxPassword.UseSystemPasswordChar = true;
			this._TextBoxPassword.TextChanged += new System.EventHandler(this._TextBoxPassword_TextChanged);
			// 
			// _TextBoxEMail
			// 
			resources.ApplyResources(this._TextBoxEMail, "_TextBoxEMail");
			this._TextBoxEMail.Name = "_TextBoxEMail";
			this._TextBoxEMail.TextChanged += new System.EventHandler(this._TextBoxEMail_TextChanged);
			// 
			// _TextBoxYourName
			// 
			resources.ApplyResources(this._TextBoxYourName, "_TextBoxYourName");
			this._TextBoxYourName.Name = "_TextBoxYourName";
			this._TextBoxYourName.TextChanged += new System.EventHandler(this._TextBoxYourName_TextChanged);
			// 
			// _TableLayoutPanel
			// 
			resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
			this._TableLayoutPanel.Controls.Add(this._PanelLabelEMail, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._PanelTextBoxEMail, 1, 3);
			this._TableLayoutPanel.Controls.Add(this._PanelLabelExampleEMail, 1, 4);
			this._TableLayoutPanel.Controls.Add(this._PanelLabelPassword, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._PanelTextBoxPassword, 1, 5);
			this._TableLayoutPanel.Controls.Add(this._PanelLabelPasswordRetype, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._PanelTextBoxPasswordRetype, 1, 6);
			this._TableLayoutPanel.Controls.Add(this._PanelLabelPasswordText, 1, 7);
			this._TableLayoutPanel.Controls.Add(this._PanelLabelExampleName, 1, 2);
			this._TableLayoutPanel.Controls.Add(this._PanelLabelName, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._PanelTextBoxName, 1, 1);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			// 
			// _PanelLabelEMail
			// 
			this._PanelLabelEMail.Controls.Add(this._LabelEMailAddress);
			resources.ApplyResources(this._PanelLabelEMail, "_PanelLabelEMail");
			this._PanelLabelEMail.Name = "_PanelLabelEMail";
			// 
			// _PanelTextBoxEMail
			// 
			this._PanelTextBoxEMail.Controls.Add(this._TextBoxEMail);
			resources.ApplyResources(this._PanelTextBoxEMail, "_PanelTextBoxEMail");
			this._PanelTextBoxEMail.Name = "_PanelTextBoxEMail";
			// 
			// _PanelLabelExampleEMail
			// 
			this._PanelLabelExampleEMail.Controls.Add(this._LabelExampleEmail);
			resources.ApplyResources(this._PanelLabelExampleEMail, "_PanelLabelExampleEMail");
			this._PanelLabelExampleEMail.Name = "_PanelLabelExampleEMail";
			// 
			// _PanelLabelPassword
			// 
			this._PanelLabelPassword.Controls.Add(this._LabelPassword);
			resources.ApplyResources(this._PanelLabelPassword, "_PanelLabelPassword");
			this._PanelLabelPassword.Name = "_PanelLabelPassword";
			// 
			// _PanelTextBoxPassword
			// 
			this._PanelTextBoxPassword.Controls.Add(this._TextBoxPassword);
			resources.ApplyResources(this._PanelTextBoxPassword, "_PanelTextBoxPassword");
			this._PanelTextBoxPassword.Name = "_PanelTextBoxPassword";
			// 
			// _PanelLabelPasswordRetype
			// 
			this._PanelLabelPasswordRetype.Controls.Add(this._LabelPasswordRetype);
			resources.ApplyResources(this._PanelLabelPasswordRetype, "_PanelLabelPasswordRetype");
			this._PanelLabelPasswordRetype.Name = "_PanelLabelPasswordRetype";
			// 
			// _PanelTextBoxPasswordRetype
			// 
			this._PanelTextBoxPasswordRetype.Controls.Add(this._TextBoxPasswordRetype);
			resources.ApplyResources(this._PanelTextBoxPasswordRetype, "_PanelTextBoxPasswordRetype");
			this._PanelTextBoxPasswordRetype.Name = "_PanelTextBoxPasswordRetype";
			// 
			// _PanelLabelPasswordText
			// 
			this._PanelLabelPasswordText.Controls.Add(this._LabelError);
			this._PanelLabelPasswordText.Controls.Add(this._PictureBoxPasswordMatch);
			resources.ApplyResources(this._PanelLabelPasswordText, "_PanelLabelPasswordText");
			this._PanelLabelPasswordText.Name = "_PanelLabelPasswordText";
			// 
			// _LabelError
			// 
			resources.ApplyResources(this._LabelError, "_LabelError");
			this._LabelError.Name = "_LabelError";
			// 
			// _PictureBoxPasswordMatch
			// 
			this._PictureBoxPasswordMatch.Image = Dravodor.JalmeZo.InternetMail.Plugin.Resource.status_unknown;
			resources.ApplyResources(this._PictureBoxPasswordMatch, "_PictureBoxPasswordMatch");
			this._PictureBoxPasswordMatch.Name = "_PictureBoxPasswordMatch";
			this._PictureBoxPasswordMatch.TabStop = false;
			// 
			// _PanelLabelExampleName
			// 
			this._PanelLabelExampleName.Controls.Add(this._LabelExampleName);
			resources.ApplyResources(this._PanelLabelExampleName, "_PanelLabelExampleName");
			this._PanelLabelExampleName.Name = "_PanelLabelExampleName";
			// 
			// _PanelLabelName
			// 
			this._PanelLabelName.Controls.Add(this._LabelYourName);
			resources.ApplyResources(this._PanelLabelName, "_PanelLabelName");
			this._PanelLabelName.Name = "_PanelLabelName";
			// 
			// _PanelTextBoxName
			// 
			this._PanelTextBoxName.Controls.Add(this._TextBoxYourName);
			resources.ApplyResources(this._PanelTextBoxName, "_PanelTextBoxName");
			this._PanelTextBoxName.Name = "_PanelTextBoxName";
			// 
			// _TableLayoutPanelMain
			// 
			resources.ApplyResources(this._TableLayoutPanelMain, "_TableLayoutPanelMain");
			this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanel, 0, 0);
			this._TableLayoutPanelMain.Controls.Add(this._PanelCheckBox, 0, 1);
			this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
			// 
			// _PanelCheckBox
			// 
			this._PanelCheckBox.Controls.Add(this._CheckBoxSkipSettings);
			resources.ApplyResources(this._PanelCheckBox, "_PanelCheckBox");
			this._PanelCheckBox.Name = "_PanelCheckBox";
			// 
			// _CheckBoxSkipSettings
			// 
			resources.ApplyResources(this._CheckBoxSkipSettings, "_CheckBoxSkipSettings");
			this._CheckBoxSkipSettings.Name = "_CheckBoxSkipSettings";
			this._CheckBoxSkipSettings.UseVisualStyleBackColor = true;
			this._CheckBoxSkipSettings.CheckedChanged += new System.EventHandler(this._CheckBoxSkipSettings_CheckedChanged);
			// 
			// AccountPropertiesPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._TableLayoutPanelMain);
			this.Name = "AccountPropertiesPage";
			this.ShowPage += new Page.ShowEventHandler(this.AccountPropertiesPage_ShowPage);
			this.Controls.SetChildIndex(this._TableLayoutPanelMain, 0);
			this._TableLayoutPanel.ResumeLayout(false);
			this._PanelLabelEMail.ResumeLayout(false);
			this._PanelLabelEMail.PerformLayout();
			this._PanelTextBoxEMail.ResumeLayout(false);
			this._PanelTextBoxEMail.PerformLayout();
			this._PanelLabelExampleEMail.ResumeLayout(false);
			this._PanelLabelExampleEMail.PerformLayout();
			this._PanelLabelPassword.ResumeLayout(false);
			this._PanelLabelPassword.PerformLayout();
			this._PanelTextBoxPassword.ResumeLayout(false);
			this._PanelTextBoxPassword.PerformLayout();
			this._PanelLabelPasswordRetype.ResumeLayout(false);
			this._PanelLabelPasswordRetype.PerformLayout();
			this._PanelTextBoxPasswordRetype.ResumeLayout(false);
			this._PanelTextBoxPasswordRetype.PerformLayout();
			this._PanelLabelPasswordText.ResumeLayout(false);
			this._PanelLabelPasswordText.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxPasswordMatch)).EndInit();
			this._PanelLabelExampleName.ResumeLayout(false);
			this._PanelLabelExampleName.PerformLayout();
			this._PanelLabelName.ResumeLayout(false);
			this._PanelLabelName.PerformLayout();
			this._PanelTextBoxName.ResumeLayout(false);
			this._PanelTextBoxName.PerformLayout();
			this._TableLayoutPanelMain.ResumeLayout(false);
			this._PanelCheckBox.ResumeLayout(false);
			this._PanelCheckBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
