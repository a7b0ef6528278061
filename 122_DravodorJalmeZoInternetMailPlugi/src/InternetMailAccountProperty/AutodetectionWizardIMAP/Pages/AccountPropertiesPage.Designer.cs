using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.InternetMail.Plugin;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP.Pages
{
    internal partial class AccountPropertiesPage : Page
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountPropertiesPage"/> class.
        /// </summary>
        public AccountPropertiesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the check box skip settings.
        /// </summary>
        /// <value>The check box skip settings.</value>
        public CheckBox CheckBoxSkipSettings
        {
            get { return _CheckBoxSkipSettings; }
        }

        /// <summary>
        /// Gets the email address.
        /// </summary>
        /// <value>The email address.</value>

        public string EmailAddress
        {
            get
            {
                if ( _TextBoxEMail.InvokeRequired )
                {
                    return TemplateLibrary.SynchronizeInvoker.Invoke<string>( _TextBoxEMail,
                                                                              () => this.EmailAddress );
                }
                return _TextBoxEMail.Text;
            }
        }

        /// <summary>
        /// Gets flag, the ask for additional login or password.
        /// </summary>
        /// <value>If true; additional login or password was asked.</value>

        public bool AskedForAdditionalLoginOrPassword { get; set; }

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>

        public string UserName
        {
            get
            {
                if ( _TextBoxYourName.InvokeRequired )
                {
                    return TemplateLibrary.SynchronizeInvoker.Invoke<string>( _TextBoxYourName,
                                                                              () => this.UserName );
                }
                return _TextBoxYourName.Text;
            }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>

        public string Password
        {
            get
            {
                if ( _TextBoxPassword.InvokeRequired )
                {
                    return TemplateLibrary.SynchronizeInvoker.Invoke<string>( _TextBoxPassword,
                                                                              () => this.Password );
                }
                return _TextBoxPassword.Text.Trim();
            }
        }

        /// <summary>
        /// validates the fields.
        /// </summary>
        private void _ValidateFields()
        {
            // perform password test
            bool tTestPassword = string.Equals( _TextBoxPassword.Text, _TextBoxPasswordRetype.Text );
            if ( _CheckBoxSkipSettings.Checked )
            {
                return;
            }

            if ( String.IsNullOrEmpty( _TextBoxPassword.Text ) )
            {
                _PictureBoxPasswordMatch.Visible = true;
                _LabelError.Text = Resource.PasswordEmpty;
            }
            else if ( !tTestPassword )
            {
                _PictureBoxPasswordMatch.Visible = true;
                _LabelError.Text = Resource.PasswordDoesntMatch;
            }
            else
            {
                _PictureBoxPasswordMatch.Visible = false;
                _LabelError.Text = String.Empty;
            }

            // perform EMail validity test
            bool tTestEMail = TemplateLibrary.Mail.EmailAddressValidator.IsValidSMTPAddress( _TextBoxEMail.Text );

            // perform test, whether there is at least a name: MARS-3553
            string tName = _TextBoxYourName.Text.Trim();
            string tPassword = _TextBoxPassword.Text.Trim();

            if ( String.IsNullOrEmpty( tName )
                 || !tTestEMail
                 || String.IsNullOrEmpty( _TextBoxEMail.Text )
                 || String.IsNullOrEmpty( tPassword )
                 || !tTestPassword )
            {
                Master.NextEnabled = false;
            }
            else
            {
                Master.NextEnabled = true;
            }
        }

        /// <summary>
        /// handles the TextChanged event of the _TextBoxYourName control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _TextBoxYourName_TextChanged( object sender,
                                                   EventArgs e )
        {
            _ValidateFields();
        }

        /// <summary>
        /// handles the ShowPage event of the AccountPropertiesPage control.
        /// MARS-3553: CheckBox GUI adoption
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="Page.ShowEventArgs"/> instance containing the event data.
        /// </param>
        private void AccountPropertiesPage_ShowPage( object sender,
                                                     Page.ShowEventArgs e )
        {
            Size tSize = Size;
            Wizard tWizard = Master as Wizard;
            tSize.Height += 150;
            tWizard.Size = tSize;
            _ValidateFields();
        }

        /// <summary>
        /// handles the TextChanged event of the _TextBoxEMail control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _TextBoxEMail_TextChanged( object sender,
                                                EventArgs e )
        {
            _ValidateFields();
        }

        /// <summary>
        /// handles the TextChanged event of the _TextBoxPassword control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _TextBoxPassword_TextChanged( object sender,
                                                   EventArgs e )
        {
            _ValidateFields();
        }

        /// <summary>
        /// handles the TextChanged event of the _TextBoxPasswordRetype control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _TextBoxPasswordRetype_TextChanged( object sender,
                                                         EventArgs e )
        {
            _ValidateFields();
        }

        /// <summary>
        /// handles the CheckedChanged event of the _CheckBoxSkipSettings control.
        /// MARS-3553: CheckBox GUI adoption.
        /// If CheckBox is checked then the extra fields can be skipped and all settings save to the account
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void _CheckBoxSkipSettings_CheckedChanged( object sender,
                                                           EventArgs e )
        {
            if ( _CheckBoxSkipSettings.Checked )
            {
                Master.NextEnabled = true;
            }
            Finished = _CheckBoxSkipSettings.Checked;
            Master.CancelEnabled = true;
            if ( !Finished )
            {
                _ValidateFields();
            }
        }

        internal Wizard Wizard
        {
            get
            {
                return (Wizard)Master;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Dravodor.FUIS.Wizard.Page.ValidatedPage"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnValidatedPage( EventArgs e )
        {
            base.OnValidatedPage( e );

            if ( _CheckBoxSkipSettings.Checked == false )
            {
                return;
            }

            FillObjectHolder();
        }

        /// <summary>
        /// Fills the object holder.
        /// </summary>
        public void FillObjectHolder()
        {
            using ( new SystemWaitCursor() )
            {
                string tLoginName = String.Empty;
                string tEmailAddress = String.Empty;
                string tEmailAddressFromTextBox = _TextBoxEMail.Text;
                if ( String.IsNullOrEmpty( tEmailAddressFromTextBox ) == false )
                {
                    int tAlphaPosition = tEmailAddressFromTextBox.IndexOf( '@' );
                    if ( tAlphaPosition > 0 )
                    {
                        tLoginName = tEmailAddressFromTextBox.Substring( 0,
                                                                         tAlphaPosition );
                        if ( tAlphaPosition < tEmailAddressFromTextBox.Length - 1 )
                        {
                            tEmailAddress = tEmailAddressFromTextBox.Substring( tAlphaPosition + 1,
                                                                                tEmailAddressFromTextBox.Length - tAlphaPosition - 1 );
                        }
                    }
                }
                Dravodor.InternetMail.Settings.MailServerAccountSettingsIMAP tSettings =
                    new Dravodor.InternetMail.Settings.MailServerAccountSettingsIMAP
                    {
                        IMAPLogin = tLoginName
                    };
                tSettings.IMAP.Address = tEmailAddress;
                tSettings.SMTP.Address = tEmailAddress;
                tSettings.IMAP.Port = 143;
                tSettings.SMTP.Port = 25;
                Wizard.CreatedAccountOID = SettingsToObjectConverter.FillObjectHolder( ( (Wizard)Master ).SettingsObject,
                                                                                       tSettings,
                                                                                       _TextBoxYourName.Text,
                                                                                       _TextBoxEMail.Text,
                                                                                       _TextBoxPassword.Text,
                                                                                       false );
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Code generated by the Designer.
        // ReSharper disable RedundantNameQualifier

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AccountPropertiesPage ) );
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
            ( (System.ComponentModel.ISupportInitialize)( this._PictureBoxPasswordMatch ) ).BeginInit();
            this._PanelLabelExampleName.SuspendLayout();
            this._PanelLabelName.SuspendLayout();
            this._PanelTextBoxName.SuspendLayout();
            this._TableLayoutPanelMain.SuspendLayout();
            this._PanelCheckBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelExampleEmail
            // 
            resources.ApplyResources( this._LabelExampleEmail,
                                      "_LabelExampleEmail" );
            this._LabelExampleEmail.Name = "_LabelExampleEmail";
            // 
            // _LabelExampleName
            // 
            resources.ApplyResources( this._LabelExampleName,
                                      "_LabelExampleName" );
            this._LabelExampleName.Name = "_LabelExampleName";
            // 
            // _LabelPasswordRetype
            // 
            resources.ApplyResources( this._LabelPasswordRetype,
                                      "_LabelPasswordRetype" );
            this._LabelPasswordRetype.Name = "_LabelPasswordRetype";
            // 
            // _LabelPassword
            // 
            resources.ApplyResources( this._LabelPassword,
                                      "_LabelPassword" );
            this._LabelPassword.Name = "_LabelPassword";
            // 
            // _LabelEMailAddress
            // 
            resources.ApplyResources( this._LabelEMailAddress,
                                      "_LabelEMailAddress" );
            this._LabelEMailAddress.Name = "_LabelEMailAddress";
            // 
            // _LabelYourName
            // 
            resources.ApplyResources( this._LabelYourName,
                                      "_LabelYourName" );
            this._LabelYourName.Name = "_LabelYourName";
            // 
            // _TextBoxPasswordRetype
            // 
            resources.ApplyResources( this._TextBoxPasswordRetype,
                                      "_TextBoxPasswordRetype" );
            this._TextBoxPasswordRetype.Name = "_TextBoxPasswordRetype";
            this._TextBoxPasswordRetype.UseSystemPasswordChar = true;
            this._TextBoxPasswordRetype.TextChanged += new System.EventHandler( this._TextBoxPasswordRetype_TextChanged );
            // 
            // _TextBoxPassword
            // 
            resources.ApplyResources( this._TextBoxPassword,
                                      "_TextBoxPassword" );
            this._TextBoxPassword.Name = "_TextBoxPassword";
            this._TextBoxPassword.UseSystemPasswordChar = true;
            this._TextBoxPassword.TextChanged += new System.EventHandler( this._TextBoxPassword_TextChanged );
            // 
            // _TextBoxEMail
            // 
            resources.ApplyResources( this._TextBoxEMail,
                                      "_TextBoxEMail" );
            this._TextBoxEMail.Name = "_TextBoxEMail";
            this._TextBoxEMail.TextChanged += new System.EventHandler( this._TextBoxEMail_TextChanged );
            // 
            // _TextBoxYourName
            // 
            resources.ApplyResources( this._TextBoxYourName,
                                      "_TextBoxYourName" );
            this._TextBoxYourName.Name = "_TextBoxYourName";
            this._TextBoxYourName.TextChanged += new System.EventHandler( this._TextBoxYourName_TextChanged );
            // 
            // _TableLayoutPanel
            // 
            resources.ApplyResources( this._TableLayoutPanel,
                                      "_TableLayoutPanel" );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelEMail,
                                                 0,
                                                 3 );
            this._TableLayoutPanel.Controls.Add( this._PanelTextBoxEMail,
                                                 1,
                                                 3 );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelExampleEMail,
                                                 1,
                                                 4 );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelPassword,
                                                 0,
                                                 5 );
            this._TableLayoutPanel.Controls.Add( this._PanelTextBoxPassword,
                                                 1,
                                                 5 );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelPasswordRetype,
                                                 0,
                                                 6 );
            this._TableLayoutPanel.Controls.Add( this._PanelTextBoxPasswordRetype,
                                                 1,
                                                 6 );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelPasswordText,
                                                 1,
                                                 7 );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelExampleName,
                                                 1,
                                                 2 );
            this._TableLayoutPanel.Controls.Add( this._PanelLabelName,
                                                 0,
                                                 1 );
            this._TableLayoutPanel.Controls.Add( this._PanelTextBoxName,
                                                 1,
                                                 1 );
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            // 
            // _PanelLabelEMail
            // 
            this._PanelLabelEMail.Controls.Add( this._LabelEMailAddress );
            resources.ApplyResources( this._PanelLabelEMail,
                                      "_PanelLabelEMail" );
            this._PanelLabelEMail.Name = "_PanelLabelEMail";
            // 
            // _PanelTextBoxEMail
            // 
            this._PanelTextBoxEMail.Controls.Add( this._TextBoxEMail );
            resources.ApplyResources( this._PanelTextBoxEMail,
                                      "_PanelTextBoxEMail" );
            this._PanelTextBoxEMail.Name = "_PanelTextBoxEMail";
            // 
            // _PanelLabelExampleEMail
            // 
            this._PanelLabelExampleEMail.Controls.Add( this._LabelExampleEmail );
            resources.ApplyResources( this._PanelLabelExampleEMail,
                                      "_PanelLabelExampleEMail" );
            this._PanelLabelExampleEMail.Name = "_PanelLabelExampleEMail";
            // 
            // _PanelLabelPassword
            // 
            this._PanelLabelPassword.Controls.Add( this._LabelPassword );
            resources.ApplyResources( this._PanelLabelPassword,
                                      "_PanelLabelPassword" );
            this._PanelLabelPassword.Name = "_PanelLabelPassword";
            // 
            // _PanelTextBoxPassword
            // 
            this._PanelTextBoxPassword.Controls.Add( this._TextBoxPassword );
            resources.ApplyResources( this._PanelTextBoxPassword,
                                      "_PanelTextBoxPassword" );
            this._PanelTextBoxPassword.Name = "_PanelTextBoxPassword";
            // 
            // _PanelLabelPasswordRetype
            // 
            this._PanelLabelPasswordRetype.Controls.Add( this._LabelPasswordRetype );
            resources.ApplyResources( this._PanelLabelPasswordRetype,
                                      "_PanelLabelPasswordRetype" );
            this._PanelLabelPasswordRetype.Name = "_PanelLabelPasswordRetype";
            // 
            // _PanelTextBoxPasswordRetype
            // 
            this._PanelTextBoxPasswordRetype.Controls.Add( this._TextBoxPasswordRetype );
            resources.ApplyResources( this._PanelTextBoxPasswordRetype,
                                      "_PanelTextBoxPasswordRetype" );
            this._PanelTextBoxPasswordRetype.Name = "_PanelTextBoxPasswordRetype";
            // 
            // _PanelLabelPasswordText
            // 
            this._PanelLabelPasswordText.Controls.Add( this._LabelError );
            this._PanelLabelPasswordText.Controls.Add( this._PictureBoxPasswordMatch );
            resources.ApplyResources( this._PanelLabelPasswordText,
                                      "_PanelLabelPasswordText" );
            this._PanelLabelPasswordText.Name = "_PanelLabelPasswordText";
            // 
            // _LabelError
            // 
            resources.ApplyResources( this._LabelError,
                                      "_LabelError" );
            this._LabelError.Name = "_LabelError";
            // 
            // _PictureBoxPasswordMatch
            // 
            this._PictureBoxPasswordMatch.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.status_unknown;
            resources.ApplyResources( this._PictureBoxPasswordMatch,
                                      "_PictureBoxPasswordMatch" );
            this._PictureBoxPasswordMatch.Name = "_PictureBoxPasswordMatch";
            this._PictureBoxPasswordMatch.TabStop = false;
            // 
            // _PanelLabelExampleName
            // 
            this._PanelLabelExampleName.Controls.Add( this._LabelExampleName );
            resources.ApplyResources( this._PanelLabelExampleName,
                                      "_PanelLabelExampleName" );
            this._PanelLabelExampleName.Name = "_PanelLabelExampleName";
            // 
            // _PanelLabelName
            // 
            this._PanelLabelName.Controls.Add( this._LabelYourName );
            resources.ApplyResources( this._PanelLabelName,
                                      "_PanelLabelName" );
            this._PanelLabelName.Name = "_PanelLabelName";
            // 
            // _PanelTextBoxName
            // 
            this._PanelTextBoxName.Controls.Add( this._TextBoxYourName );
            resources.ApplyResources( this._PanelTextBoxName,
                                      "_PanelTextBoxName" );
            this._PanelTextBoxName.Name = "_PanelTextBoxName";
            // 
            // _TableLayoutPanelMain
            // 
            resources.ApplyResources( this._TableLayoutPanelMain,
                                      "_TableLayoutPanelMain" );
            this._TableLayoutPanelMain.Controls.Add( this._TableLayoutPanel,
                                                     0,
                                                     0 );
            this._TableLayoutPanelMain.Controls.Add( this._PanelCheckBox,
                                                     0,
                                                     1 );
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            // 
            // _PanelCheckBox
            // 
            this._PanelCheckBox.Controls.Add( this._CheckBoxSkipSettings );
            resources.ApplyResources( this._PanelCheckBox,
                                      "_PanelCheckBox" );
            this._PanelCheckBox.Name = "_PanelCheckBox";
            // 
            // _CheckBoxSkipSettings
            // 
            resources.ApplyResources( this._CheckBoxSkipSettings,
                                      "_CheckBoxSkipSettings" );
            this._CheckBoxSkipSettings.Name = "_CheckBoxSkipSettings";
            this._CheckBoxSkipSettings.UseVisualStyleBackColor = true;
            this._CheckBoxSkipSettings.CheckedChanged += new System.EventHandler( this._CheckBoxSkipSettings_CheckedChanged );
            // 
            // AccountPropertiesPage
            // 
            resources.ApplyResources( this,
                                      "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._TableLayoutPanelMain );
            this.Name = "AccountPropertiesPage";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler( this.AccountPropertiesPage_ShowPage );
            this.Controls.SetChildIndex( this._TableLayoutPanelMain,
                                         0 );
            this._TableLayoutPanel.ResumeLayout( false );
            this._PanelLabelEMail.ResumeLayout( false );
            this._PanelLabelEMail.PerformLayout();
            this._PanelTextBoxEMail.ResumeLayout( false );
            this._PanelTextBoxEMail.PerformLayout();
            this._PanelLabelExampleEMail.ResumeLayout( false );
            this._PanelLabelExampleEMail.PerformLayout();
            this._PanelLabelPassword.ResumeLayout( false );
            this._PanelLabelPassword.PerformLayout();
            this._PanelTextBoxPassword.ResumeLayout( false );
            this._PanelTextBoxPassword.PerformLayout();
            this._PanelLabelPasswordRetype.ResumeLayout( false );
            this._PanelLabelPasswordRetype.PerformLayout();
            this._PanelTextBoxPasswordRetype.ResumeLayout( false );
            this._PanelTextBoxPasswordRetype.PerformLayout();
            this._PanelLabelPasswordText.ResumeLayout( false );
            this._PanelLabelPasswordText.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._PictureBoxPasswordMatch ) ).EndInit();
            this._PanelLabelExampleName.ResumeLayout( false );
            this._PanelLabelExampleName.PerformLayout();
            this._PanelLabelName.ResumeLayout( false );
            this._PanelLabelName.PerformLayout();
            this._PanelTextBoxName.ResumeLayout( false );
            this._PanelTextBoxName.PerformLayout();
            this._TableLayoutPanelMain.ResumeLayout( false );
            this._PanelCheckBox.ResumeLayout( false );
            this._PanelCheckBox.PerformLayout();
            this.ResumeLayout( false );

        }

        // ReSharper restore RedundantNameQualifier
        #endregion

        private System.ComponentModel.IContainer components;
        private Label _LabelExampleEmail;
        private Label _LabelExampleName;
        private Label _LabelPasswordRetype;
        private Label _LabelPassword;
        private Label _LabelEMailAddress;
        private Label _LabelYourName;
        private TextBox _TextBoxPasswordRetype;
        private TextBox _TextBoxPassword;
        private TextBox _TextBoxEMail;
        private TextBox _TextBoxYourName;
        private TableLayoutPanel _TableLayoutPanel;
        private Panel _PanelLabelEMail;
        private Panel _PanelTextBoxEMail;
        private Panel _PanelLabelExampleEMail;
        private Panel _PanelLabelPassword;
        private Panel _PanelTextBoxPassword;
        private Panel _PanelLabelPasswordRetype;
        private Panel _PanelTextBoxPasswordRetype;
        private Panel _PanelLabelExampleName;
        private Panel _PanelLabelName;
        private Panel _PanelTextBoxName;
        private TableLayoutPanel _TableLayoutPanelMain;
        private Panel _PanelCheckBox;
        private CheckBox _CheckBoxSkipSettings;
        private Panel _PanelLabelPasswordText;
        private Label _LabelError;
        private PictureBox _PictureBoxPasswordMatch;
    }
}
