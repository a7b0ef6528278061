/*
 * Settings page that lets the signed-in user set a new password for themselves. Initialize stores
 * the session, and Activate then uses it to choose between two labels. When ActAsUserOID equals
 * ActingUserOID, a link names the acting user. Otherwise a red error label names the act-as user
 * and the link is hidden. Clicking the link opens ChangePasswordForm. On OK, the new password is
 * RSA-encrypted with the key and algorithm name supplied by an IPasswordChanger for the acting
 * user, and the result is handed back to that changer. Initialize must run before Activate and
 * before any click, because both read _Session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using Control = System.Windows.Forms.Control;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ChangePassword
{
    public class ChangePasswordControl : BaseGlobalSettingsControl
    {
        /// <summary>
        /// <see cref="IJalmeZoSession"/>
        /// </summary>
        private IJalmeZoSession _Session;

        /// <summary>
        /// The IContainer instance used to initialize the designer
        /// </summary>
        private IContainer components = null;

        #region Window Control
        private System.Windows.Forms.GroupBox _ChangePasswordGroupBox;
        private System.Windows.Forms.LinkLabel _ChangePasswordLinkLabel;
        private System.Windows.Forms.Label _ErrorLabel;
        #endregion

        #region Constructors
        /// <summary>
        /// <see cref="ChangePasswordControl"/>
        /// </summary>
        public ChangePasswordControl()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region IGlobalSettingsControl Members
        #region public void Initialize(IJalmeZoSession jalmeZoSession)
        /// <include file="../../CodeDoc/ControlBase.xml" path='doc/members/member[@name="Initialize"]/*' />
        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            // Kept because Activate and the link handler read it. It stays null until this runs.
            _Session = jalmeZoSession;
            base.Initialize(jalmeZoSession);
        }
        #endregion

        #region public virtual void Activate()
        /// <summary>
        /// <see cref="ControlBase.Activate"/>
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            // Before Initialize, _Session is null and both labels keep the state set in
            // InitializeComponent.
            if(_Session != null)
            {
                // When the two OIDs differ, this page offers no password change. The error label
                // is shown in place of the link.
                if(_Session.ActAsUserOID.Equals(_Session.ActingUserOID))
                {
                    _ErrorLabel.Visible = false;
                    _ChangePasswordLinkLabel.Visible = true;
                    _ChangePasswordLinkLabel.Text = string.Format(Resources.ChangePasswordLinkLabelText, _Session.ObjectDataManager.GetObjectDisplayName(_Session.ActingUserOID));
                }
                else
                {
                    _ErrorLabel.Visible = true;
                    _ChangePasswordLinkLabel.Visible = false;
                    // The error text names the act-as user, not the acting user named in the link
                    // text above.
                    _ErrorLabel.Text = string.Format(Resources.ChangePasswordItselfText, _Session.ObjectDataManager.GetObjectDisplayName(_Session.ActAsUserOID));
                }
            }
        }
        #endregion

        #region public Control SettingsControl {get;}
        /// <summary>
        /// <see cref="IGlobalSettingsControl.SettingsControl"/>
        /// </summary>
        public override Control SettingsControl
        {
            // The control is its own settings UI, so the host embeds this instance directly.
            get {return this;}
        }
        #endregion

        #region public override void ResetToDefault()
        /// <summary>
        /// <see cref="IGlobalSettingsControl.ResetToDefault"/>
        /// </summary>
        public override void ResetToDefault()
        {
            // No state of its own to reset. Only the base behaviour applies.
            base.ResetToDefault();
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// _Session is used without a check. The link is made visible only by Activate, after the
        /// session is set.
        /// </summary>
        private void _ChangePasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using(ChangePasswordForm changePasswordForm = new ChangePasswordForm())
            {
                // Cancel or closing the dialog changes nothing. The form is still disposed by the
                // using.
                if(changePasswordForm.ShowDialog() == DialogResult.OK)
                {
                    String actingUserPassword = changePasswordForm.Password;
                    try
                    {
                        // The changer is disposed when this block ends. ScrambledPassword is
                        // assigned inside the block, before that happens.
                        using(IPasswordChanger pwc = _Session.AccessControlManager.UserManagment.ChangePassword(_Session.ActingUserOID))
                        {
                            // The algorithm comes from the changer by name. If it yields an RSA
                            // type other than RSACryptoServiceProvider, the cast throws and the
                            // catch below reports it.
                            using (RSACryptoServiceProvider rsaCrypto = (RSACryptoServiceProvider)RSA.Create(pwc.ScramblingAlgorithmName))
                            {
                                // Loads the key from the XML the changer supplies. Only this key
                                // is used to encrypt.
                                rsaCrypto.FromXmlString(pwc.ScramblingKeyXmlString);

                                // With fOAEP false, the padding is PKCS#1 v1.5. This limits the
                                // UTF-8 password to the modulus length minus 11 bytes. For
                                // example, a 1024-bit key allows 128 − 11 = 117 bytes, and
                                // anything longer throws into the catch.
                                pwc.ScrambledPassword = rsaCrypto.Encrypt(Encoding.UTF8.GetBytes(actingUserPassword), false);
                            }
                        }

                        // Reached only if every step above succeeded.
                        MessageBox.Show(Resources.RestartClientText, Resources.ChangePasswordText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        // Any failure above ends here and is shown in the error dialog. Failures
                        // include the cast, key parsing, encryption, or the changer itself.
                        ExceptionForm.ShowException(ex, Resources.ChangePasswordText);
                    }
                }
            }
        }
        #endregion Events

        #region Dispose
        /// <summary>
        /// Cleanup the objects used.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> the managed objects are released too.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                // Releases designer components only when disposing from managed code.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// The InitializeComponent method initializes all graphical controls.
        /// Do not modify the content of the method, otherwise the graphical layout
        /// may be broken.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordControl));
            this._ChangePasswordGroupBox = new System.Windows.Forms.GroupBox();
            this._ChangePasswordLinkLabel = new System.Windows.Forms.LinkLabel();
            this._ErrorLabel = new System.Windows.Forms.Label();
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

        #endregion Windows Form Designer generated code
    }
}
