/*
 * Provides a settings panel through which the signed-in user changes their own password. When the
 * panel is activated, it shows a link naming the acting user, or a red message instead when the
 * session acts as a different user. Clicking the link opens a dialog that calls back into
 * ChangePassword through the site interface. ChangePassword gets a changer from the server,
 * encrypts both passwords with the RSA key the changer supplies, and then asks the user to
 * restart. A companion info class registers the panel and creates its instances.
 */
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using DS;


namespace Dravodor.JalmeZo.User.Plugin.ChangePassword
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class ChangePasswordControl : BaseGlobalSettingsControl, IChangePasswordSite
    {
        IJalmeZoSession _Session;

        public ChangePasswordControl()
        {
            InitializeComponent();
        }

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            // The session is stored before the base call so that Activate and ChangePassword can
            // read it; until then, Activate leaves both labels untouched.
            _Session = jalmeZoSession;
            base.Initialize(jalmeZoSession);
        }

        public override void Activate()
        {
            base.Activate();
            if (_Session != null)
            {
                // The link is offered only when the session's act-as user is the acting user
                // itself; otherwise the error text names the act-as user's display name.
                if (_Session.ActAsUserOID.IsEquals(_Session.ActingUserOID))
                {
                    _ErrorLabel.Visible = false;
                    _ChangePasswordLinkLabel.Visible = true;
                    _ChangePasswordLinkLabel.Text = string.Format(Resources.ChangePasswordLinkLabelText, _Session.ObjectDataManager.GetObjectDisplayName(_Session.ActingUserOID));
                }
                else
                {
                    _ErrorLabel.Visible = true;
                    _ChangePasswordLinkLabel.Visible = false;
                    _ErrorLabel.Text = string.Format(Resources.ChangePasswordItselfText, _Session.ObjectDataManager.GetObjectDisplayName(_Session.ActAsUserOID));
                }
            }
        }

        public override System.Windows.Forms.Control SettingsControl
        {
            get { return this; }
        }
        public override void ResetToDefault()
        {
            base.ResetToDefault();
            //Empty
        }

        private void _ChangePasswordLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The dialog receives this control as its site, and it is disposed once the modal call
            // returns.
            using (ChangePasswordForm dialog = new ChangePasswordForm(this))
            {
                ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(dialog);
                dialog.ShowDialog(this);
            }
        }

		public void ChangePassword(string oldPassword, string newPassword)
		{
			using (IPasswordChanger2 passwordChanger = _Session.AccessControlManager.UserManagment.ChangePassword2(_Session.ActingUserOID))
			{
				// The algorithm name and key come from the server-side changer; the cast throws if
				// RSA.Create returns any other RSA type.
				using (RSACryptoServiceProvider rsaProvider = (RSACryptoServiceProvider)RSA.Create(passwordChanger.ScramblingAlgorithmName))
				{
					rsaProvider.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                    // The false argument selects PKCS#1 v1.5 padding. Both passwords are UTF-8
                    // encoded and assigned to the changer before it is disposed.
                    passwordChanger.OldScrambledPassword = rsaProvider.Encrypt(Encoding.UTF8.GetBytes(oldPassword), false);
				    passwordChanger.ScrambledPassword = rsaProvider.Encrypt(Encoding.UTF8.GetBytes(newPassword), false);
				}
			}

            // This is reached only if every step above completed without throwing, since no
            // exception is caught here.
            MessageBox.Show(Resources.RestartClientText,
                Resources.ChangePasswordText, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordControl));
            this._ChangePasswordGroupBox = new System.Windows.Forms.GroupBox();
            this._ErrorLabel = new System.Windows.Forms.Label();
            this._ChangePasswordLinkLabel = new System.Windows.Forms.LinkLabel();
            this._ChangePasswordGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ChangePasswordGroupBox
            // 
            resources.ApplyResources(this._ChangePasswordGroupBox, "_ChangePasswordGroupBox");
            this._ChangePasswordGroupBox.Controls.Add(this._ErrorLabel);
            this._ChangePasswordGroupBox.Controls.Add(this._ChangePasswordLinkLabel);
            this._ChangePasswordGroupBox.Name = "_ChangePasswordGroupBox";
            this._ChangePasswordGroupBox.TabStop = false;
            // 
            // _ChangePasswordLinkLabel
            // 
            this._ChangePasswordLinkLabel.AutoEllipsis = true;
            resources.ApplyResources(this._ChangePasswordLinkLabel, "_ChangePasswordLinkLabel");
            this._ChangePasswordLinkLabel.Name = "_ChangePasswordLinkLabel";
            this._ChangePasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._ChangePasswordLinkLabel_LinkClicked);
            // 
            // _ErrorLabel
            // 
            resources.ApplyResources(this._ErrorLabel, "_ErrorLabel");
            this._ErrorLabel.AutoEllipsis = true;
            this._ErrorLabel.ForeColor = System.Drawing.Color.Red;
            this._ErrorLabel.Name = "_ErrorLabel";
            // 
            // ChangePasswordControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ChangePasswordGroupBox);
            this.Name = "ChangePasswordControl";
            this._ChangePasswordGroupBox.ResumeLayout(false);
            this._ChangePasswordGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private GroupBox _ChangePasswordGroupBox;
        private LinkLabel _ChangePasswordLinkLabel;
        private IContainer components;
        private Label _ErrorLabel;
    }

    public class ChangePasswordControlInfo : IGlobalSettingsInfo
    {
        public string UniqueName
        {
            // Keyed to the control's full type name, so renaming the class changes the registered
            // identity.
            get { return typeof(ChangePasswordControl).FullName; }
        }
        public string DisplayName
        {
            get { return Resources.ChangePasswordText; }
        }
        public string Description
        {
            get { return Resources.ChangePasswordText; }
        }
        public  ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }
        public Image Image
        {
            get { return Resources.image_userkey; }
        }
        public IGlobalSettingsControl CreateInstance()
        {
            // Each call returns a fresh control that still needs Initialize before Activate can
            // fill its labels.
            return new ChangePasswordControl();
        }
    }
}
