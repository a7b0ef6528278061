/*
 * Edits the mail notification settings of a monitoring object and shows its read-only notification
 * counters. ActivateRoutine reads each attribute from ObjectHolder into a baseline field and its
 * control, then wires the change handlers. The handlers report each edit to ProcessValueChanged as
 * a baseline and current value pair. The password is tracked apart from the other fields:
 * SaveRoutine encrypts it with RSA and hands it to a password changer obtained from the session.
 * CanSave validates required fields and address formats, SaveCompleted moves the current values
 * into the baselines, and Shutdown unhooks the handlers so the next activation starts clean.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.WorkablingMonitoring
{
    using System;
    using System.Windows.Forms;
    using ApplicationServer.AccessControl;
    using ApplicationServer.WorkablingMonitoring.Schema;
    using FUIS;

    ///	<summary>
    ///	Summary description for WorkablingMonitoringControl.
    ///	</summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class WorkablingMonitoringControl : BasePropertiesControl
    {
        /// <summary>
        /// Baseline for the active flag, taken from the object on activation and refreshed from the
        /// check box in SaveCompleted.
        /// </summary>
        private Boolean _Active;
        /// <summary>
        /// Set by any password edit and cleared by SaveCompleted and Shutdown; it feeds Dirty and
        /// decides whether SaveRoutine sends a password at all.
        /// </summary>
        private Boolean _PasswordDirty;

        /// <summary>
        /// Shows the required-field and address-format messages set by CanSave; each edit handler
        /// clears the marker on its own control.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();

        /// <summary>
        /// The baselines below hold the last loaded or saved value of each attribute and are passed
        /// as the old value to ProcessValueChanged.
        /// </summary>
        private String _SenderAddress = String.Empty;
        private String _RecipientAddresses = String.Empty;
        private String _SMTPServer = String.Empty;
        /// <summary>
        /// -1 means no known port: the attribute was absent, or no combo box entry was selected at
        /// the last save.
        /// </summary>
        private Int32 _Port = -1;

        /// <summary>
        /// Holds the full type name of this control.
        /// </summary>
        public static String UniqueName = typeof(WorkablingMonitoringControl).FullName;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _SettingsGroupBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _SenderAddressLabel;
        private System.Windows.Forms.TextBox _SenderAddressTextBox;
        private System.Windows.Forms.CheckBox _ActiveCheckBox;
        private TextBox _RecipientAddressesTextBox;
        private Label _RecipientAddressesLabel;
        private GroupBox _NotificationStatisticsGroupBox;
        private TextBox _NumberOfFatalTextBox;
        private Label _NumberOfFatalLabel;
        private TextBox _NumberOfErrorTextBox;
        private Label _NumberOfErrorLabel;
        private TextBox _NumberOfWarningTextBox;
        private Label _NumberOfWarningLabel;
        private TextBox _NumberOfInformationTextBox;
        private TextBox _NumberOfDebugTextBox;
        private Label _NumberOfInformationLabel;
        private Label _NumberOfDebugLabel;
        private TextBox _NumberOfVerboseTextBox;
        private Label _NumberOfVerboseLabel;
        private PictureBox pictureBox2;
        private TextBox _SMTPServerTextBox;
        private System.Windows.Forms.Label _SMTPServerLabel;
        private System.Windows.Forms.Button _TestSettingsButton;
        private System.Windows.Forms.TextBox _UserPasswordTextBox;
        private System.Windows.Forms.Label _UserPasswordLabel;
        private ComboBox _SMTPPortComboBox;
        private System.Windows.Forms.Label _PortLabel;

        /*
         * Constructors
         */
        public WorkablingMonitoringControl()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// Runs after InitializeComponent so the child controls exist when the font is applied.
			FontApplier.ApplyFont(this);
		}

        /*
         * Methods
         */
        protected override void ActivateRoutine()
        {
            // The base routine runs first, so ObjectHolder is used here only after the base has
            // prepared it.
            base.ActivateRoutine();

            // Fill port combobox
            this._FillPortComboBox();

            // Retrieve Values from ObjectSite
            if (ObjectHolder[WorkablingMonitoring.Attributes.Active.Tag].Exists == true)
            {
                // An absent attribute falls back to a default in every branch below: false, an
                // empty string, or "0" for the counters.
                _Active = ObjectHolder[WorkablingMonitoring.Attributes.Active.Tag].BoolValue;
            }
            else
            {
                _Active = false;
            }
            // Handlers are not attached yet, so setting the control here does not report a change.
            this._ActiveCheckBox.Checked = _Active;

            if (ObjectHolder[WorkablingMonitoring.Attributes.SenderAddress.Tag].Exists == true)
            {
                _SenderAddress = ObjectHolder[WorkablingMonitoring.Attributes.SenderAddress.Tag].StringValue;
            }
            else
            {
                _SenderAddress = String.Empty;
            }
            this._SenderAddressTextBox.Text = _SenderAddress;

            if (ObjectHolder[WorkablingMonitoring.Attributes.RecipientAddresses.Tag].Exists == true)
            {
                _RecipientAddresses = ObjectHolder[WorkablingMonitoring.Attributes.RecipientAddresses.Tag].StringValue;
            }
            else
            {
                _RecipientAddresses = String.Empty;
            }
            this._RecipientAddressesTextBox.Text = _RecipientAddresses;

            // Statistics
            if (ObjectHolder[WorkablingMonitoring.Attributes.NumberOfVerbose.Tag].Exists == true)
            {
                // The counters are only displayed; their text boxes are read-only and no handler
                // sends them back.
                this._NumberOfVerboseTextBox.Text = ObjectHolder[WorkablingMonitoring.Attributes.NumberOfVerbose.Tag].IntValue.ToString();
            }
            else
            {
                this._NumberOfVerboseTextBox.Text = "0";
            }
            if (ObjectHolder[WorkablingMonitoring.Attributes.NumberOfDebug.Tag].Exists == true)
            {
                this._NumberOfDebugTextBox.Text = ObjectHolder[WorkablingMonitoring.Attributes.NumberOfDebug.Tag].IntValue.ToString();
            }
            else
            {
                this._NumberOfDebugTextBox.Text = "0";
            }
            if (ObjectHolder[WorkablingMonitoring.Attributes.NumberOfInformation.Tag].Exists == true)
            {
                this._NumberOfInformationTextBox.Text = ObjectHolder[WorkablingMonitoring.Attributes.NumberOfInformation.Tag].IntValue.ToString();
            }
            else
            {
                this._NumberOfInformationTextBox.Text = "0";
            }
            if (ObjectHolder[WorkablingMonitoring.Attributes.NumberOfWarning.Tag].Exists == true)
            {
                this._NumberOfWarningTextBox.Text = ObjectHolder[WorkablingMonitoring.Attributes.NumberOfWarning.Tag].IntValue.ToString();
            }
            else
            {
                this._NumberOfWarningTextBox.Text = "0";
            }
            if (ObjectHolder[WorkablingMonitoring.Attributes.NumberOfError.Tag].Exists == true)
            {
                this._NumberOfErrorTextBox.Text = ObjectHolder[WorkablingMonitoring.Attributes.NumberOfError.Tag].IntValue.ToString();
            }
            else
            {
                this._NumberOfErrorTextBox.Text = "0";
            }
            if (ObjectHolder[WorkablingMonitoring.Attributes.NumberOfFatal.Tag].Exists == true)
            {
                this._NumberOfFatalTextBox.Text = ObjectHolder[WorkablingMonitoring.Attributes.NumberOfFatal.Tag].IntValue.ToString();
            }
            else
            {
                this._NumberOfFatalTextBox.Text = "0";
            }

            // SMTP Settings
            if (ObjectHolder[WorkablingMonitoring.Attributes.SMTPServer.Tag].Exists == true)
            {
                _SMTPServer = ObjectHolder[WorkablingMonitoring.Attributes.SMTPServer.Tag].StringValue;
            }
            else
            {
                _SMTPServer = String.Empty;
            }
            this._SMTPServerTextBox.Text = _SMTPServer;

            if (ObjectHolder[WorkablingMonitoring.Attributes.Port.Tag].Exists == true)
            {
                _Port = ObjectHolder[WorkablingMonitoring.Attributes.Port.Tag].IntValue;

                // Only 25, 465 and 587 select an entry, at indices 0, 1 and 2, matching the order
                // used by _FillPortComboBox. Any other stored port, say 2525, leaves no entry
                // selected, and CanSave then rejects an active configuration until a port is
                // chosen.
                switch (_Port)
                {
                    case 25:
                        this._SMTPPortComboBox.SelectedIndex = 0;
                        break;

                    case 465:
                        this._SMTPPortComboBox.SelectedIndex = 1;
                        break;

                    case 587:
                        this._SMTPPortComboBox.SelectedIndex = 2;
                        break;
                }

            }

            if (ObjectHolder[WorkablingMonitoring.Attributes.UserPassword.Tag].Exists == true)
            {
                // A stored password is never loaded; twelve asterisks only show that one exists.
                // Because this runs before the handlers are attached, it does not set
                // _PasswordDirty. If the user keeps the placeholder, CanSave's non-empty check
                // passes and no password is sent.
                this._UserPasswordTextBox.Text = "************";
            }

            // Set control state
            this._SetControlState();

            // Advice Events
            this._AdviceEvents();

        }

        /// <summary>
        /// Adds the three port choices. ToString gives the combo box the display names "Open",
        /// "SSL" and "TLS", and each item carries its port for the handlers and SaveCompleted.
        /// </summary>
        private void _FillPortComboBox()
        {
            PortComboBoxItem pcbiOpen = new PortComboBoxItem("Open", 25);
            PortComboBoxItem pcbiSSL = new PortComboBoxItem("SSL", 465);
            PortComboBoxItem pcbiTLS = new PortComboBoxItem("TLS", 587);

            _SMTPPortComboBox.Items.AddRange(
                new PortComboBoxItem[]
                    {
                    pcbiOpen,
                    pcbiSSL,
                    pcbiTLS
                    });
        }

        /// <summary>
        /// Attaches the change and click handlers. Called at the end of ActivateRoutine so that
        /// loading values into the controls is not reported as edits.
        /// </summary>
        private void _AdviceEvents()
        {
            this._ActiveCheckBox.CheckedChanged += new EventHandler(this._ActiveCheckBox_CheckedChanged);
            this._SenderAddressTextBox.TextChanged += new EventHandler(this._SenderAddressTextBox_TextChanged);
            this._RecipientAddressesTextBox.TextChanged += new EventHandler(this._RecipientAddressesTextBox_TextChanged);
            this._SMTPServerTextBox.TextChanged += new EventHandler(this._SMTPServerTextBox_TextChanged);
            this._SMTPPortComboBox.SelectedIndexChanged += new EventHandler(this._SMTPPortComboBox_SelectedIndexChanged);
            this._UserPasswordTextBox.TextChanged += new EventHandler(this._UserPasswordTextBox_TextChanged);

            this._TestSettingsButton.Click += new EventHandler(this._TestSettingsButton_Click);
        }

        /// <summary>
        /// Saves pending edits first so the test mail uses what is on screen, and stops if that
        /// save fails. The user then confirms before the session sends a test mail. The success
        /// message is shown once SendTestEmail returns, still under the wait cursor.
        /// </summary>
        void _TestSettingsButton_Click(Object sender, EventArgs e)
        {
            // Dirty also counts a pending password edit, so a changed password alone triggers the
            // save as well.
            if (this.Dirty == true && this.ObjectSite != null)
            {
                if (this.ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return;
                }
            }

            DialogResult questionResult = MessageBox.Show(
                Resources.ContinueQuestionText,
                Resources.CheckSettingsCaption,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question);

            if (questionResult != DialogResult.OK)
            {
                return;
            }

            using (SystemWaitCursor swc = new SystemWaitCursor())
            {
                // The wait cursor stays up for the whole call because it is disposed only when the
                // using block ends.
                Session.Session.WorkablingMonitoring.SendTestEmail();
                MessageBox.Show(
                    Resources.TestEmailSentSuccessfullyText,
                    Resources.CheckSettingsCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Enables or disables every editable setting, and the test button, from the active check
        /// box. The check box itself and the read-only counters are not affected.
        /// </summary>
        private void _SetControlState()
        {
            Boolean allowValueChange = this._ActiveCheckBox.Checked;

            this._SenderAddressTextBox.Enabled = allowValueChange;
            this._RecipientAddressesTextBox.Enabled = allowValueChange;
            this._SMTPServerTextBox.Enabled = allowValueChange;
            this._SMTPPortComboBox.Enabled = allowValueChange;
            this._UserPasswordTextBox.Enabled = allowValueChange;
            this._TestSettingsButton.Enabled = allowValueChange;
        }

        ///	<value>
        ///	Gets an indicator that object's data underwent a change in this client session.
        ///	An indicator to determine if this instance may be closed.
        ///	</value>
        public override Boolean Dirty
        {
            get
            {
                // Password edits never pass through ProcessValueChanged, so the base state alone
                // would miss them.
                return base.Dirty || _PasswordDirty;
            }
        }

        private void _UserPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only marks the password as changed and raises DirtyChanged; the text itself is read
            // later by SaveRoutine.
            this._PasswordDirty = true;
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _SMTPPortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is drop-down only, so SelectedItem is one of the three PortComboBoxItem
            // entries when this fires after a user selection.
            PortComboBoxItem pciSelected = (PortComboBoxItem)this._SMTPPortComboBox.SelectedItem;

            this.ProcessValueChanged<Int32>(
                WorkablingMonitoring.Attributes.Port.Tag,
                this._Port,
                pciSelected.Port);
        }

        private void _SMTPServerTextBox_TextChanged(object sender, EventArgs e)
        {
            // Clears any earlier validation marker on this field as soon as the user edits it,
            // then reports the baseline and the new text.
            this._ErrorProvider.SetError(this._SMTPServerTextBox, String.Empty);

            this.ProcessValueChanged<String>(
                WorkablingMonitoring.Attributes.SMTPServer.Tag,
                this._SMTPServer,
                this._SMTPServerTextBox.Text);
        }

        private void _RecipientAddressesTextBox_TextChanged(object sender, EventArgs e)
        {
            this._ErrorProvider.SetError(this._RecipientAddressesTextBox, String.Empty);

            this.ProcessValueChanged<String>(
                WorkablingMonitoring.Attributes.RecipientAddresses.Tag,
                this._RecipientAddresses,
                this._RecipientAddressesTextBox.Text);
        }

        private void _SenderAddressTextBox_TextChanged(object sender, EventArgs e)
        {
            this._ErrorProvider.SetError(this._SenderAddressTextBox, String.Empty);

            this.ProcessValueChanged<String>(
                WorkablingMonitoring.Attributes.SenderAddress.Tag,
                this._SenderAddress,
                this._SenderAddressTextBox.Text);
        }

        private void _ActiveCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Clears every settings marker, because turning monitoring off removes all the checks
            // CanSave made while it was on.
            this._ErrorProvider.SetError(this._SenderAddressTextBox, String.Empty);
            this._ErrorProvider.SetError(this._RecipientAddressesTextBox, String.Empty);
            this._ErrorProvider.SetError(this._SMTPServerTextBox, String.Empty);
            this._ErrorProvider.SetError(this._SMTPPortComboBox, String.Empty);
            this._ErrorProvider.SetError(this._UserPasswordTextBox, String.Empty);

            // The baseline value is passed, not the previous check box state. Toggling twice
            // therefore reports the original value again.
            this.ProcessValueChanged<Boolean>(
                WorkablingMonitoring.Attributes.Active.Tag,
                this._Active,
                this._ActiveCheckBox.Checked);

            // Disable/Enable controls
            this._SetControlState();
        }

        /// <summary>
        /// Detaches the handlers attached by _AdviceEvents. A new delegate for the same method and
        /// target compares equal, so each removal matches the one attached earlier.
        /// </summary>
        private void _UnadviceEvents()
        {
            this._ActiveCheckBox.CheckedChanged -= new EventHandler(this._ActiveCheckBox_CheckedChanged);
            this._SenderAddressTextBox.TextChanged -= new EventHandler(this._SenderAddressTextBox_TextChanged);
            this._RecipientAddressesTextBox.TextChanged -= new EventHandler(this._RecipientAddressesTextBox_TextChanged);
            this._SMTPServerTextBox.TextChanged -= new EventHandler(this._SMTPServerTextBox_TextChanged);
            this._SMTPPortComboBox.SelectedIndexChanged -= new EventHandler(this._SMTPPortComboBox_SelectedIndexChanged);
            this._UserPasswordTextBox.TextChanged -= new EventHandler(this._UserPasswordTextBox_TextChanged);

            this._TestSettingsButton.Click -= new EventHandler(this._TestSettingsButton_Click);
        }

        protected override void SaveRoutine()
        {
            // The ordinary attributes are saved by the base routine before the password is handled
            // separately.
            base.SaveRoutine();

            // Send password to server
            if (this._PasswordDirty == true)
            {
                // A password changer is requested from the session only when the password was
                // edited; the changer supplies the algorithm name and the public key.
                using (IPasswordChanger passwordChanger = Session.Session.WorkablingMonitoring.ChangePassword())
                {
                    // RSACryptoServiceProvider.Create returns an RSA instance for the given name,
                    // which is cast to the concrete provider here.
                    using (System.Security.Cryptography.RSACryptoServiceProvider rcsp = (System.Security.Cryptography.RSACryptoServiceProvider)System.Security.Cryptography.RSACryptoServiceProvider.Create(passwordChanger.ScramblingAlgorithmName))
                    {
                        rcsp.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                        // The text is encoded as UTF-8 and encrypted with PKCS#1 v1.5 padding,
                        // because false turns OAEP off. Only the encrypted bytes are handed to the
                        // changer.
                        passwordChanger.ScrambledPassword = rcsp.Encrypt(System.Text.Encoding.UTF8.GetBytes(_UserPasswordTextBox.Text), false);
                    }
                }
                
            }
        }

        public override void SaveCompleted()
        {
            // Resets the baselines to the values just saved, so later edits are compared with the
            // saved state instead of the first loaded one.
            this._PasswordDirty = false;

            this._Active = this._ActiveCheckBox.Checked;
            this._SenderAddress = this._SenderAddressTextBox.Text;
            this._RecipientAddresses = this._RecipientAddressesTextBox.Text;
            this._SMTPServer = this._SMTPServerTextBox.Text;
            // Reset to -1 first, so an unselected combo box records "no port" rather than the
            // previous number.
            this._Port = -1;
            if (this._SMTPPortComboBox.SelectedIndex != -1)
            {
                PortComboBoxItem pcbiSelected = (PortComboBoxItem)this._SMTPPortComboBox.SelectedItem;
                this._Port = pcbiSelected.Port;
            }

            // The base runs last, after the baselines already reflect the saved state.
            base.SaveCompleted();
        }
        /// <summary>
        /// Clears every marker, then, only while monitoring is active, checks the fields in order.
        /// Required fields come first: sender, server, port, password, recipients. Then the sender
        /// format, then each recipient. It returns false at the first failure, with one marker on
        /// that control. When monitoring is off, only the base check applies.
        /// </summary>
        public override Boolean CanSave
        {
            get
            {
                // Reset error provider
                this._ErrorProvider.SetError(this._SenderAddressTextBox, String.Empty);
                this._ErrorProvider.SetError(this._RecipientAddressesTextBox, String.Empty);
                this._ErrorProvider.SetError(this._SMTPServerTextBox, String.Empty);
                this._ErrorProvider.SetError(this._SMTPPortComboBox, String.Empty);
                this._ErrorProvider.SetError(this._UserPasswordTextBox, String.Empty);

                // Values entered while monitoring is inactive are not checked at all.
                if (this._ActiveCheckBox.Checked == true)
                {
                    String senderAddressText = this._SenderAddressTextBox.Text;
                    String recipientAddressesText = this._RecipientAddressesTextBox.Text;

                    if (String.IsNullOrEmpty(senderAddressText) == true)
                    {
                        // A negative padding of 20 pixels draws the error icon over the right edge
                        // of the field instead of beside it.
                        this._ErrorProvider.SetIconPadding(this._SenderAddressTextBox, -20);
                        this._ErrorProvider.SetError(this._SenderAddressTextBox, Resources.FieldRequired);
                        return false;
                    }
                    if (String.IsNullOrEmpty(_SMTPServerTextBox.Text) == true)
                    {
                        this._ErrorProvider.SetIconPadding(this._SMTPServerTextBox, -20);
                        this._ErrorProvider.SetError(this._SMTPServerTextBox, Resources.FieldRequired);
                        return false;
                    }
                    if (this._SMTPPortComboBox.SelectedIndex == -1)
                    {
                        this._ErrorProvider.SetIconPadding(this._SMTPPortComboBox, -20);
                        this._ErrorProvider.SetError(this._SMTPPortComboBox, Resources.FieldRequired);
                        return false;
                    }
                    if (String.IsNullOrEmpty(_UserPasswordTextBox.Text) == true)
                    {
                        this._ErrorProvider.SetIconPadding(this._UserPasswordTextBox, -20);
                        this._ErrorProvider.SetError(this._UserPasswordTextBox, Resources.FieldRequired);
                        return false;
                    }
                    if (String.IsNullOrEmpty(recipientAddressesText) == true)
                    {
                        this._ErrorProvider.SetIconPadding(this._RecipientAddressesTextBox, -20);
                        this._ErrorProvider.SetError(this._RecipientAddressesTextBox, Resources.FieldRequired);
                        return false;
                    }
                    

                    // The address format is checked only after every required field has passed the
                    // empty check.
                    if (this._ValidateEmailAddress(senderAddressText) == false)
                    {
                        this._ErrorProvider.SetIconPadding(this._SenderAddressTextBox, -20);
                        this._ErrorProvider.SetError(this._SenderAddressTextBox, Resources.NotValidEmailAddressText);
                        return false;
                    }
                    String[] recipientEmailAddresses = recipientAddressesText.Split(';');
                    foreach (String recipientAddress in recipientEmailAddresses)
                    {
                        // The sender variable is reused to hold the current recipient, which is
                        // why the message shows the recipient entry.
                        senderAddressText = recipientAddress.Trim();
                        if (this._ValidateEmailAddress(senderAddressText) == false)
                        {
                            this._ErrorProvider.SetIconPadding(this._RecipientAddressesTextBox, -20);
                            this._ErrorProvider.SetError(
                                this._RecipientAddressesTextBox,
                                String.Format(Resources.NotValidEmailAddressesText, senderAddressText));
                            return false;
                        }
                    }
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Returns true for null, empty or whitespace-only text, so it judges only the format of
        /// non-blank text. Emptiness is left to the required-field checks in CanSave.
        /// </summary>
        private Boolean _ValidateEmailAddress(String emailText)
        {
            Boolean checkResult = true;

            if (String.IsNullOrWhiteSpace(emailText) == false)
            {
                const String EMAIL_PATTERN = @"^[\w\-.+_%]+@[\w\.\-]+\.[A-Za-z0-9]{2,}$";
                System.Text.RegularExpressions.MatchCollection matchCollection = System.Text.RegularExpressions.Regex.Matches(emailText, EMAIL_PATTERN, System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                if (matchCollection.Count == 0)
                {
                    checkResult = false;
                }
            }

            if (checkResult == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void Shutdown()
        {
			// The base runs first; then the password flag is cleared so a discarded edit cannot
			// surface as Dirty later.
			base.Shutdown();

			this._PasswordDirty = false;

			// With the handlers detached, the next ActivateRoutine can load values without
			// reporting edits before it attaches them again.
			this._UnadviceEvents();
        }

        ///	<summary>
        ///	Clean up any resources being used.
        ///	</summary>
        protected override void Dispose(Boolean disposing)
        {
            // The designer container and the error provider are released only on explicit
            // disposal, not from a finalizer.
            if (disposing == true && this.components != null)
            {
                this.components.Dispose();
            }
            if (disposing == true)
            {
                this._ErrorProvider.Dispose();
            }
            base.Dispose(disposing);
        }

        #region START: Component Designer generierter Code

        ///	<summary>
        ///	Required designer method - do not modify
        ///	the contents of this method with the code editor.
        ///	</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkablingMonitoringControl));
            this._SettingsGroupBox = new System.Windows.Forms.GroupBox();
            this._SMTPPortComboBox = new System.Windows.Forms.ComboBox();
            this._PortLabel = new System.Windows.Forms.Label();
            this._TestSettingsButton = new System.Windows.Forms.Button();
            this._UserPasswordTextBox = new System.Windows.Forms.TextBox();
            this._UserPasswordLabel = new System.Windows.Forms.Label();
            this._SMTPServerTextBox = new System.Windows.Forms.TextBox();
            this._SMTPServerLabel = new System.Windows.Forms.Label();
            this._RecipientAddressesTextBox = new System.Windows.Forms.TextBox();
            this._RecipientAddressesLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._SenderAddressLabel = new System.Windows.Forms.Label();
            this._SenderAddressTextBox = new System.Windows.Forms.TextBox();
            this._ActiveCheckBox = new System.Windows.Forms.CheckBox();
            this._NotificationStatisticsGroupBox = new System.Windows.Forms.GroupBox();
            this._NumberOfFatalTextBox = new System.Windows.Forms.TextBox();
            this._NumberOfFatalLabel = new System.Windows.Forms.Label();
            this._NumberOfErrorTextBox = new System.Windows.Forms.TextBox();
            this._NumberOfErrorLabel = new System.Windows.Forms.Label();
            this._NumberOfWarningTextBox = new System.Windows.Forms.TextBox();
            this._NumberOfWarningLabel = new System.Windows.Forms.Label();
            this._NumberOfInformationTextBox = new System.Windows.Forms.TextBox();
            this._NumberOfDebugTextBox = new System.Windows.Forms.TextBox();
            this._NumberOfInformationLabel = new System.Windows.Forms.Label();
            this._NumberOfDebugLabel = new System.Windows.Forms.Label();
            this._NumberOfVerboseTextBox = new System.Windows.Forms.TextBox();
            this._NumberOfVerboseLabel = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._SettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._NotificationStatisticsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // _SettingsGroupBox
            // 
            resources.ApplyResources(this._SettingsGroupBox, "_SettingsGroupBox");
            this._SettingsGroupBox.Controls.Add(this._SMTPPortComboBox);
            this._SettingsGroupBox.Controls.Add(this._PortLabel);
            this._SettingsGroupBox.Controls.Add(this._TestSettingsButton);
            this._SettingsGroupBox.Controls.Add(this._UserPasswordTextBox);
            this._SettingsGroupBox.Controls.Add(this._UserPasswordLabel);
            this._SettingsGroupBox.Controls.Add(this._SMTPServerTextBox);
            this._SettingsGroupBox.Controls.Add(this._SMTPServerLabel);
            this._SettingsGroupBox.Controls.Add(this._RecipientAddressesTextBox);
            this._SettingsGroupBox.Controls.Add(this._RecipientAddressesLabel);
            this._SettingsGroupBox.Controls.Add(this.pictureBox1);
            this._SettingsGroupBox.Controls.Add(this._SenderAddressLabel);
            this._SettingsGroupBox.Controls.Add(this._SenderAddressTextBox);
            this._SettingsGroupBox.Controls.Add(this._ActiveCheckBox);
            this._SettingsGroupBox.Name = "_SettingsGroupBox";
            this._SettingsGroupBox.TabStop = false;
            // 
            // _SMTPPortComboBox
            // 
            resources.ApplyResources(this._SMTPPortComboBox, "_SMTPPortComboBox");
            this._SMTPPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SMTPPortComboBox.FormattingEnabled = true;
            this._SMTPPortComboBox.Name = "_SMTPPortComboBox";
            // 
            // _PortLabel
            // 
            resources.ApplyResources(this._PortLabel, "_PortLabel");
            this._PortLabel.Name = "_PortLabel";
            // 
            // _TestSettingsButton
            // 
            resources.ApplyResources(this._TestSettingsButton, "_TestSettingsButton");
            this._TestSettingsButton.Name = "_TestSettingsButton";
            this._TestSettingsButton.UseVisualStyleBackColor = true;
            // 
            // _UserPasswordTextBox
            // 
            resources.ApplyResources(this._UserPasswordTextBox, "_UserPasswordTextBox");
            this._UserPasswordTextBox.Name = "_UserPasswordTextBox";
            // 
            // _UserPasswordLabel
            // 
            resources.ApplyResources(this._UserPasswordLabel, "_UserPasswordLabel");
            this._UserPasswordLabel.Name = "_UserPasswordLabel";
            // 
            // _SMTPServerTextBox
            // 
            resources.ApplyResources(this._SMTPServerTextBox, "_SMTPServerTextBox");
            this._SMTPServerTextBox.Name = "_SMTPServerTextBox";
            // 
            // _SMTPServerLabel
            // 
            resources.ApplyResources(this._SMTPServerLabel, "_SMTPServerLabel");
            this._SMTPServerLabel.Name = "_SMTPServerLabel";
            // 
            // _RecipientAddressesTextBox
            // 
            resources.ApplyResources(this._RecipientAddressesTextBox, "_RecipientAddressesTextBox");
            this._RecipientAddressesTextBox.Name = "_RecipientAddressesTextBox";
            // 
            // _RecipientAddressesLabel
            // 
            resources.ApplyResources(this._RecipientAddressesLabel, "_RecipientAddressesLabel");
            this._RecipientAddressesLabel.Name = "_RecipientAddressesLabel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _SenderAddressLabel
            // 
            resources.ApplyResources(this._SenderAddressLabel, "_SenderAddressLabel");
            this._SenderAddressLabel.Name = "_SenderAddressLabel";
            // 
            // _SenderAddressTextBox
            // 
            resources.ApplyResources(this._SenderAddressTextBox, "_SenderAddressTextBox");
            this._SenderAddressTextBox.Name = "_SenderAddressTextBox";
            // 
            // _ActiveCheckBox
            // 
            resources.ApplyResources(this._ActiveCheckBox, "_ActiveCheckBox");
            this._ActiveCheckBox.Name = "_ActiveCheckBox";
            this._ActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // _NotificationStatisticsGroupBox
            // 
            resources.ApplyResources(this._NotificationStatisticsGroupBox, "_NotificationStatisticsGroupBox");
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfFatalTextBox);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfFatalLabel);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfErrorTextBox);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfErrorLabel);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfWarningTextBox);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfWarningLabel);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfInformationTextBox);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfDebugTextBox);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfInformationLabel);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfDebugLabel);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfVerboseTextBox);
            this._NotificationStatisticsGroupBox.Controls.Add(this._NumberOfVerboseLabel);
            this._NotificationStatisticsGroupBox.Controls.Add(this.pictureBox2);
            this._NotificationStatisticsGroupBox.Name = "_NotificationStatisticsGroupBox";
            this._NotificationStatisticsGroupBox.TabStop = false;
            // 
            // _NumberOfFatalTextBox
            // 
            resources.ApplyResources(this._NumberOfFatalTextBox, "_NumberOfFatalTextBox");
            this._NumberOfFatalTextBox.Name = "_NumberOfFatalTextBox";
            this._NumberOfFatalTextBox.ReadOnly = true;
            // 
            // _NumberOfFatalLabel
            // 
            resources.ApplyResources(this._NumberOfFatalLabel, "_NumberOfFatalLabel");
            this._NumberOfFatalLabel.Name = "_NumberOfFatalLabel";
            // 
            // _NumberOfErrorTextBox
            // 
            resources.ApplyResources(this._NumberOfErrorTextBox, "_NumberOfErrorTextBox");
            this._NumberOfErrorTextBox.Name = "_NumberOfErrorTextBox";
            this._NumberOfErrorTextBox.ReadOnly = true;
            // 
            // _NumberOfErrorLabel
            // 
            resources.ApplyResources(this._NumberOfErrorLabel, "_NumberOfErrorLabel");
            this._NumberOfErrorLabel.Name = "_NumberOfErrorLabel";
            // 
            // _NumberOfWarningTextBox
            // 
            resources.ApplyResources(this._NumberOfWarningTextBox, "_NumberOfWarningTextBox");
            this._NumberOfWarningTextBox.Name = "_NumberOfWarningTextBox";
            this._NumberOfWarningTextBox.ReadOnly = true;
            // 
            // _NumberOfWarningLabel
            // 
            resources.ApplyResources(this._NumberOfWarningLabel, "_NumberOfWarningLabel");
            this._NumberOfWarningLabel.Name = "_NumberOfWarningLabel";
            // 
            // _NumberOfInformationTextBox
            // 
            resources.ApplyResources(this._NumberOfInformationTextBox, "_NumberOfInformationTextBox");
            this._NumberOfInformationTextBox.Name = "_NumberOfInformationTextBox";
            this._NumberOfInformationTextBox.ReadOnly = true;
            // 
            // _NumberOfDebugTextBox
            // 
            resources.ApplyResources(this._NumberOfDebugTextBox, "_NumberOfDebugTextBox");
            this._NumberOfDebugTextBox.Name = "_NumberOfDebugTextBox";
            this._NumberOfDebugTextBox.ReadOnly = true;
            // 
            // _NumberOfInformationLabel
            // 
            resources.ApplyResources(this._NumberOfInformationLabel, "_NumberOfInformationLabel");
            this._NumberOfInformationLabel.Name = "_NumberOfInformationLabel";
            // 
            // _NumberOfDebugLabel
            // 
            resources.ApplyResources(this._NumberOfDebugLabel, "_NumberOfDebugLabel");
            this._NumberOfDebugLabel.Name = "_NumberOfDebugLabel";
            // 
            // _NumberOfVerboseTextBox
            // 
            resources.ApplyResources(this._NumberOfVerboseTextBox, "_NumberOfVerboseTextBox");
            this._NumberOfVerboseTextBox.Name = "_NumberOfVerboseTextBox";
            this._NumberOfVerboseTextBox.ReadOnly = true;
            // 
            // _NumberOfVerboseLabel
            // 
            resources.ApplyResources(this._NumberOfVerboseLabel, "_NumberOfVerboseLabel");
            this._NumberOfVerboseLabel.Name = "_NumberOfVerboseLabel";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // WorkablingMonitoringControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NotificationStatisticsGroupBox);
            this.Controls.Add(this._SettingsGroupBox);
            this.Name = "WorkablingMonitoringControl";
            this._SettingsGroupBox.ResumeLayout(false);
            this._SettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._NotificationStatisticsGroupBox.ResumeLayout(false);
            this._NotificationStatisticsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Pairs a display name with a port number; the combo box shows Name and the code reads
        /// Port.
        /// </summary>
        private class PortComboBoxItem
        {
            public PortComboBoxItem(String name, Int32 port)
            {
                this.Name = name;
                this.Port = port;
            }

            public String Name { get; set; }
            public Int32 Port { get; set; }

            /// <summary>
            /// The combo box uses this text as the visible entry.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }
    }
}
