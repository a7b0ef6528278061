/*
 * Wizard page that asks for a login and password again and either hands over to the autodetection
 * pages or builds IMAP settings directly. When shown, it splits the account e-mail at '@' into a
 * default login and a server name and copies the password from the account properties page. The
 * login text box controls whether Next is enabled. On validation, if the skip check box is clear,
 * the page only sets ProgressPage and ResultsPage as the following sequence; otherwise it writes
 * settings into the wizard's object and finishes.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.InternetMail.Settings;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP.Pages
{
    /// <summary>
    /// Additional login password page
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    internal partial class AdditionalLoginPassword : Page
    {
        /// <summary>
        /// Account properties page
        /// </summary>
        private AccountPropertiesPage _AccountPropertiesPage;
        /// <summary>
        /// Login
        /// </summary>
        private string _Login = string.Empty;
        /// <summary>
        /// Server
        /// </summary>
        private string _Server = string.Empty;
        /// <summary>
        /// Constractor
        /// </summary>
        public AdditionalLoginPassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets check box skip autoimatic settings
        /// </summary>
        public CheckBox CheckBoxSkipAuotomaticSettings
        {
            // Exposed so other code can read or set the skip choice; changing it raises the
            // handler that mirrors Checked into Finished.
            get { return _CheckBoxSkipAuotomaticSettings; }
        }

        /// <summary>
        /// Gets user login
        /// </summary>
        public string Login
        {
            get
            {
                // If called from a thread other than the control's owner, the getter re-runs
                // itself on the owning thread through SynchronizeInvoker and returns that result.
                if (_TextBoxLogin.InvokeRequired)
                {
                    return Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(_CheckBoxSkipAuotomaticSettings, delegate() { return Login; });
                }
                // Trimmed, so a login of only spaces reads as empty.
                return _TextBoxLogin.Text.Trim();
            }
        }
        /// <summary>
        /// Gets user password
        /// </summary>
        public string Password
        {
            get
            {
                // Same thread marshalling as Login. The password is returned untrimmed.
                if (_TextBoxPassword.InvokeRequired)
                {
                    return Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(_TextBoxPassword, delegate() { return Password; });
                }
                return _TextBoxPassword.Text;
            }
        }

        /// <summary>
        /// On show page
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnShowPage(Page.ShowEventArgs e)
        {
            base.OnShowPage(e);
            // Back is disabled, so the user cannot return from this page.
            Master.BackEnabled = false;
            // This flag makes ProgressPage.CreateErrorPage report a settings error on a second
            // credential failure instead of showing this page again.
            Wizard.AccountPropertiesPage.AskedForAdditionalLoginOrPassword = true;
        }

        /// <summary>
        /// On text box login text changed
        /// Sets NextEnabled 
        /// </summary>
        private void _TextBoxLogin_TextChanged(object sender, EventArgs e)
        {
            // A login that is empty or only whitespace shows the warning and blocks Next. Any
            // other text hides the warning and allows Next.
            if (string.IsNullOrEmpty(_TextBoxLogin.Text.Trim()))
            {
                _PictureBoxWarningLogin.Visible = true;
                _LabelWarningLogin.Text = Dravodor.JalmeZo.InternetMail.Plugin.Resource.EnterLogin;
                Master.NextEnabled = false;
            }
            else
            {
                _PictureBoxWarningLogin.Visible = false;
                _LabelWarningLogin.Text = string.Empty;
                Master.NextEnabled = true;
            }
        }

        /// <summary>
        /// Wizard
        /// </summary>
        internal Wizard Wizard
        {
            // Throws InvalidCastException if the hosting master is not a Wizard.
            get { return (Wizard)Master; }
        }

        /// <summary>
        /// On validated page
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnValidatedPage(EventArgs e)
        {
            // The account page is kept so that its user name and e-mail can be used when building
            // settings below.
            _AccountPropertiesPage = Wizard.AccountPropertiesPage;
            // The sequence is set before base validation and before the early return, so the
            // autodetection path continues to the progress page.
            SetSequence(Wizard.ProgressPage,Wizard.ResultsPage);
            base.OnValidatedPage(e);
            if (!_CheckBoxSkipAuotomaticSettings.Checked)
            {
                return;
            }
            // Always true at this point, because an unchecked box returned above.
            Finished = _CheckBoxSkipAuotomaticSettings.Checked;
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                Dravodor.InternetMail.Settings.MailServerAccountSettingsIMAP settings = new Dravodor.InternetMail.Settings.MailServerAccountSettingsIMAP();
                settings.IMAPLogin = _TextBoxLogin.Text.Trim();
                // Both IMAP and SMTP use the domain taken from the e-mail, with fixed ports 143
                // and 25 instead of detected values.
                settings.IMAP.Address = _Server;
                settings.SMTP.Address = _Server;
                settings.IMAP.Port = 143;
                settings.SMTP.Port = 25;
                // The login comes from the trimmed text box and the password from the untrimmed
                // one. The name and e-mail come from the account page.
                Wizard.CreatedAccountOID = SettingsToObjectConverter.FillObjectHolder(((Wizard)Master).SettingsObject, settings, _AccountPropertiesPage.UserName, _AccountPropertiesPage.EmailAddress, _TextBoxPassword.Text, true);
            }
        }


        /// <summary>
        /// On show page additional login password page
        /// Gets login from email, login. 
        /// </summary>
        private void AdditionalLoginPassword_ShowPage(object sender, Page.ShowEventArgs e)
        {
            string email = Wizard.AccountPropertiesPage.EmailAddress;
            PreviousPage = Wizard.AccountPropertiesPage;
            // Next starts disabled. Setting the login text below raises TextChanged only when the
            // text actually changes, and that handler re-evaluates Next.
            Master.NextEnabled = false;
            if (!string.IsNullOrEmpty(email))
            {
                int index = email.IndexOf('@');
                // Example: "user@host" gives index 4, login "user" and server "host". "@host"
                // gives index 0 and sets neither value. An empty address also sets neither, so
                // both fields keep their earlier values.
                if (index > 0)
                {
                    _Login = email.Substring(0, index);
                    // For "user@" the login is set, but the server keeps its earlier value.
                    if (index < (email.Length - 1))
                    {
                        _Server = email.Substring(index + 1);
                    }
                }
            }
            _TextBoxLogin.Text = _Login;
            _TextBoxPassword.Text = Wizard.AccountPropertiesPage.Password;
        }

        /// <summary>
        /// On skip autooimatic settings
        /// if check will be finished.
        /// </summary>
        private void _CheckBoxSkipAuotomaticSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the check box into Finished immediately. OnValidatedPage sets it again.
            Finished = _CheckBoxSkipAuotomaticSettings.Checked;
        }
    }
}
