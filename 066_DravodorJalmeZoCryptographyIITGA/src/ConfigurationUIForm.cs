/*
 * A dialog for choosing between digital signature settings and mobile ID, and for mobile ID,
 * entering a phone number and picking an operator. The constructor fills the operator list,
 * applies the values passed in and wires the handlers. The radio buttons decide which controls are
 * enabled. OK and Cancel set DialogResult and close the form, and the closing handler checks the
 * mobile ID input and can keep the form open.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
	public class ConfigurationUIForm : Form
	{
		/// <summary>
		/// Checked for AllowMobileIDModule, and used by the link label to run InitializeAndReadKey.
		/// </summary>
		private Provider _Provider;

		private System.ComponentModel.IContainer components = null;
		private LinkLabel _ProviderInitializationLinkLabel;
		private Button _OKButton;
		private Button _CancelButton;
		private Label _PhoneLabel;
		private Label _OperatorLabel;
		/// <summary>
		/// These controls are public, so code outside the form can read the chosen mode, phone and
		/// operator.
		/// </summary>
		public RadioButton _DSSettingsRadioButton;
		public RadioButton _MobileIDSettingsRadioButton;
		public MaskedTextBox _PhoneMaskedTextBox;
		public ComboBox _OperatorComboBox;

		/// <summary>
		/// Instantiates a ConfigurationUIForm class.
		/// </summary>
		/// <param name="provider">Provider.</param>
		/// <param name="useMobileID">Using mobile ID.</param>
		/// <param name="phoneNumber"> Mobile number.</param>
		/// <param name="mobileOperator">Mobile operator.</param>
		public ConfigurationUIForm(Provider provider, bool useMobileID, string phoneNumber, int mobileOperator)
		{
			InitializeComponent();
			_Provider = provider;

            // The try/finally makes sure EndUpdate runs even if adding an item throws, so the list
            // is not left frozen.
            _OperatorComboBox.BeginUpdate();
            try
            {
                _OperatorComboBox.Items.Add(Resources.AutomaticallyText);
                _OperatorComboBox.Items.Add(Resources.KyivstarText);
                _OperatorComboBox.Items.Add(Resources.VodafoneText);
                _OperatorComboBox.Items.Add(Resources.LifecellText);
             }
            finally
            {
                _OperatorComboBox.EndUpdate();
            }

            // Index 0 is the automatic entry and acts as the default; a stored operator index
            // replaces it below.
            _OperatorComboBox.SelectedIndex = 0;

            // Mobile ID is preselected only when the module is allowed; otherwise the designer
            // default, the signature radio button, stays checked.
            if (useMobileID && _Provider.AllowMobileIDModule)
                _MobileIDSettingsRadioButton.Checked = true;
            if (!string.IsNullOrEmpty(phoneNumber))
                _PhoneMaskedTextBox.Text = phoneNumber;
            // A value of -1 means no stored operator. Any other value is used directly as a list
            // index, so it must be 0 to 3, or setting it throws.
            if (mobileOperator != -1)
                _OperatorComboBox.SelectedIndex = mobileOperator;
            // This runs after the preset values so the enabled state matches whichever radio
            // button ends up checked.
            _UpdateControlsState();


            FormClosing += ConfigurationUIForm_FormClosing;
            _OKButton.Click += _OKButton_Click;
            _CancelButton.Click += _CancelButton_Click;
        }

        private void _CancelButton_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _OKButton_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closing forms.
        /// </summary>
        /// <param name="sender">The object calling the event handler.</param>
        /// <param name="e">Event parameters.</param>
        private void ConfigurationUIForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Validation runs only when the result is OK; a cancel closes the form without checks.
			if (DialogResult == DialogResult.OK)
			{
				if (_MobileIDSettingsRadioButton.Checked)
				{
					if (!_Provider.AllowMobileIDModule)
					{
						MessageBox.Show(Resources.MobileIDModuleNotStarted,
						  Resources.EnteringMobileNumberCaption,
						  MessageBoxButtons.OK, MessageBoxIcon.Information);
						// Cancelling the close keeps the dialog open so the user can change the
						// mode or the number.
						e.Cancel = true;
						return;
					}
					// The pattern allows an optional +, 3 and 8, then a 0 and nine more digits.
					// For example, 0501234567 and +380501234567 match, while 501234567 does not.
					var regex = "^\\+?3?8?(0[0-9][0-9]\\d{7})$";
					var matches = Regex.Matches(_PhoneMaskedTextBox.Text, regex,
					  RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
					if (matches.Count == 0)
					{
						MessageBox.Show(Resources.NotPhoneNumberError,
						  Resources.EnteringMobileNumberCaption, MessageBoxButtons.OK,
						  MessageBoxIcon.Information);
						e.Cancel = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Changing the provider initialization settings.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _ProviderInitializationLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Errors are shown in a message box, and the form stays open.
				_Provider.InitializeAndReadKey();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Select the control settings where the electronic signature.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _DSSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateControlsState();
		}

		/// <summary>
		/// Choose to control settings mobile ID.
		/// </summary>
		/// <param name="sender">The object calling the event handler.</param>
		/// <param name="e">Event parameters.</param>
		private void _MobileIDSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateControlsState();
		}

		/// <summary>
		/// State Update forms controls.
		/// </summary>
		private void _UpdateControlsState()
		{
			// Every control is reset to the signature layout first, and all three are switched for
			// mobile ID, so each call sets every control's state.
			_ProviderInitializationLinkLabel.Enabled = true;
			_PhoneMaskedTextBox.Enabled = false;
			_OperatorComboBox.Enabled = false;
			if (_MobileIDSettingsRadioButton.Checked)
			{
				_ProviderInitializationLinkLabel.Enabled = false;
				_PhoneMaskedTextBox.Enabled = true;
				_OperatorComboBox.Enabled = true;
			}
		}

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

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationUIForm));
			this._DSSettingsRadioButton = new RadioButton();
			this._MobileIDSettingsRadioButton = new RadioButton();
			this._ProviderInitializationLinkLabel = new LinkLabel();
			this._PhoneMaskedTextBox = new MaskedTextBox();
			this._OperatorComboBox = new ComboBox();
			this._OKButton = new Button();
			this._CancelButton = new Button();
			this._PhoneLabel = new Label();
			this._OperatorLabel = new Label();
			this.SuspendLayout();
			// 
			// _DSSettingsRadioButton
			// 
			resources.ApplyResources(this._DSSettingsRadioButton, "_DSSettingsRadioButton");
			this._DSSettingsRadioButton.Checked = true;
			this._DSSettingsRadioButton.Name = "_DSSettingsRadioButton";
			this._DSSettingsRadioButton.TabStop = true;
			this._DSSettingsRadioButton.UseVisualStyleBackColor = true;
			this._DSSettingsRadioButton.CheckedChanged += new EventHandler(this._DSSettingsRadioButton_CheckedChanged);
			// 
			// _MobileIDSettingsRadioButton
			// 
			resources.ApplyResources(this._MobileIDSettingsRadioButton, "_MobileIDSettingsRadioButton");
			this._MobileIDSettingsRadioButton.Name = "_MobileIDSettingsRadioButton";
			this._MobileIDSettingsRadioButton.TabStop = true;
			this._MobileIDSettingsRadioButton.UseVisualStyleBackColor = true;
			this._MobileIDSettingsRadioButton.CheckedChanged += new EventHandler(this._MobileIDSettingsRadioButton_CheckedChanged);
			// 
			// _ProviderInitializationLinkLabel
			// 
			resources.ApplyResources(this._ProviderInitializationLinkLabel, "_ProviderInitializationLinkLabel");
			this._ProviderInitializationLinkLabel.Name = "_ProviderInitializationLinkLabel";
			this._ProviderInitializationLinkLabel.TabStop = true;
			this._ProviderInitializationLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._ProviderInitializationLinkLabel_LinkClicked);
			// 
			// _PhoneMaskedTextBox
			// 
			resources.ApplyResources(this._PhoneMaskedTextBox, "_PhoneMaskedTextBox");
			this._PhoneMaskedTextBox.Name = "_PhoneMaskedTextBox";
			// 
			// _OperatorComboBox
			// 
			resources.ApplyResources(this._OperatorComboBox, "_OperatorComboBox");
			this._OperatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._OperatorComboBox.FormattingEnabled = true;
			this._OperatorComboBox.Name = "_OperatorComboBox";
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _PhoneLabel
			// 
			resources.ApplyResources(this._PhoneLabel, "_PhoneLabel");
			this._PhoneLabel.Name = "_PhoneLabel";
			// 
			// _OperatorLabel
			// 
			resources.ApplyResources(this._OperatorLabel, "_OperatorLabel");
			this._OperatorLabel.Name = "_OperatorLabel";
			// 
			// ConfigurationUIForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._OperatorLabel);
			this.Controls.Add(this._PhoneLabel);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._OperatorComboBox);
			this.Controls.Add(this._PhoneMaskedTextBox);
			this.Controls.Add(this._ProviderInitializationLinkLabel);
			this.Controls.Add(this._MobileIDSettingsRadioButton);
			this.Controls.Add(this._DSSettingsRadioButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigurationUIForm";
			this.ShowIcon = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
