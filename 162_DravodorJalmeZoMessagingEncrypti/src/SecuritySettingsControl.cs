/*
 * Settings page that lists the available crypto providers, opens the selected provider's settings
 * dialog, and edits default signing, default encryption and saving messages encrypted. The sign
 * and encrypt boxes write straight into the mail settings held by _MailUserSettingsHelper as they
 * change. The save-encrypted box is copied to application settings only in SaveChanges. Every
 * check box change marks the page Dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public class SecuritySettingsControl : BaseGlobalSettingsControl
    {
        protected MailUserSettingsHelper _MailUserSettingsHelper;

        private IContainer components;
        private Button _SecurityButton;
        private ListBox _ListBox;
        private CheckBox _CheckBoxSaveEncrypted;
        private GroupBox groupBox1;
        private CheckBox _CheckBoxEncryptMessages;
        private CheckBox _CheckBoxSignMessages;

        /// <summary>
        /// Maps each listed provider name to its provider; the list box holds the same names, so
        /// the selected item is the lookup key.
        /// </summary>
        Dictionary<string, IEncryptionSignatureCryptoProvider> _CryptoLibrariesDictionary = new Dictionary<string, IEncryptionSignatureCryptoProvider>();

        public SecuritySettingsControl()
        {
            InitializeComponent();
        }

        public override void Initialize(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession)
        {
            base.Initialize(jalmeZoSession);

            _MailUserSettingsHelper = new MailUserSettingsHelper(jalmeZoSession);

            _FillListWithPluginsSettings();

            if (_ListBox.Items.Count == 1)
                _ListBox.SelectedIndex = 0;

            _CheckBoxSaveEncrypted.Checked = Settings.Default.SaveEncrypted;
            _CheckBoxSignMessages.Checked = _MailUserSettingsHelper.MailSettings.DefaultSign;
            _CheckBoxEncryptMessages.Checked = _MailUserSettingsHelper.MailSettings.DefaultEncrypt;
            // Setting the check boxes may fire their CheckedChanged handlers, which set Dirty, so
            // Dirty is cleared only after all three boxes are loaded.
            Dirty = false;

            // Selects the first provider whenever the list is not empty, and the next call enables
            // the button to match.
            if (_ListBox.Items.Count != 0)
                _ListBox.SelectedIndex = 0;

            _UpdateSelection();
        }

        public override void ResetToDefault()
        {
            base.ResetToDefault();
            // Resets the stored mail settings first, then copies their defaults into the boxes;
            // the box handlers write the same values back.
            _MailUserSettingsHelper.ResetSettings();
            _CheckBoxSignMessages.Checked = _MailUserSettingsHelper.MailSettings.DefaultSign;
            _CheckBoxEncryptMessages.Checked = _MailUserSettingsHelper.MailSettings.DefaultEncrypt;
            Dirty = true;

            // The save-encrypted box is cleared only when it is checked. An unchecked box stays as
            // it is.
            if (_CheckBoxSaveEncrypted.Checked)
            {
                Dirty = true;
                _CheckBoxSaveEncrypted.Checked = false;
            }
        }

        public override void SaveChanges()
        {
            base.SaveChanges();
            // The sign and encrypt choices already sit in MailSettings through the box handlers,
            // so saving the helper persists them; the save-encrypted flag is taken from its box
            // only here.
            _MailUserSettingsHelper.SaveSettings();
            Settings.Default.SaveEncrypted = _CheckBoxSaveEncrypted.Checked;
            Settings.Default.Save();
        }

        void _SecurityButton_Click(object sender, EventArgs e)
        {
            _OpenSecuritySettings();
        }

        private void _ListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Acts only when the double-click lands on an item rather than on empty list space.
            int index = _ListBox.IndexFromPoint(e.Location);
            if (index != System.Windows.Forms.ListBox.NoMatches)
                _OpenSecuritySettings();
        }

        private void _OpenSecuritySettings()
        {
            // With no selection there is nothing to open; this check also guards the dictionary
            // lookup below.
            if ((_ListBox.SelectedItem == null) || (_ListBox.SelectedIndex == -1))
                return;

            var pluginName = _ListBox.SelectedItem as string;
            // The control's window Handle is passed through to the library's ShowSettingsEx.
            _CryptoLibrariesDictionary[pluginName].ShowSettings(Handle, pluginName, _JalmeZoSession);
        }

        private void _FillListWithPluginsSettings()
        {
            _CryptoLibrariesDictionary.Clear();

            foreach (var cryptoLibrariesWrapper in SecurityPlugins.CryptoProviders)
            {
                // Provider names must be unique, because Dictionary.Add throws on a repeated key.
                _CryptoLibrariesDictionary.Add(cryptoLibrariesWrapper.Name, cryptoLibrariesWrapper);

                _ListBox.Items.Add(cryptoLibrariesWrapper.Name);
            }
        }


        private void _SetButtonTextAndWidth(string text)
        {
            _SecurityButton.Text = text;
        }

        public override Control SettingsControl
        {
            get { return this; }
        }

        private void _ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _UpdateSelection();
        }

        private void _UpdateSelection()
        {
            // The settings button is usable only while an item is selected.
            if(_ListBox.SelectedIndex == -1)
            {
                _SecurityButton.Enabled = false;
                return;
            }

            _SecurityButton.Enabled = true;
        }

        private void _CheckBoxSaveEncrypted_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void _CheckBoxSignMessages_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
            _MailUserSettingsHelper.MailSettings.DefaultSign = _CheckBoxSignMessages.Checked;
        }

        public bool IsSaveEncrypted
        {
            get { return _CheckBoxSaveEncrypted.Checked; }
        }

        private void _CheckBoxEncryptMessages_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
            _MailUserSettingsHelper.MailSettings.DefaultEncrypt = _CheckBoxEncryptMessages.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, applies their localized layout from the control's resources
        /// and wires the event handlers, with layout suspended until every control has been added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SecuritySettingsControl));
            _SecurityButton = new Button();
            _ListBox = new ListBox();
            _CheckBoxSaveEncrypted = new CheckBox();
            groupBox1 = new GroupBox();
            _CheckBoxEncryptMessages = new CheckBox();
            _CheckBoxSignMessages = new CheckBox();
            groupBox1.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(_SecurityButton, "_SecurityButton");
            _SecurityButton.Name = "_SecurityButton";
            _SecurityButton.UseVisualStyleBackColor = true;
            _SecurityButton.Click += new EventHandler(_SecurityButton_Click);

            resources.ApplyResources(_ListBox, "_ListBox");
            _ListBox.FormattingEnabled = true;
            _ListBox.Name = "_ListBox";
            _ListBox.SelectedIndexChanged += new EventHandler(_ListBox_SelectedIndexChanged);
            _ListBox.MouseDoubleClick += new MouseEventHandler(_ListBox_MouseDoubleClick);

            resources.ApplyResources(_CheckBoxSaveEncrypted, "_CheckBoxSaveEncrypted");
            _CheckBoxSaveEncrypted.Name = "_CheckBoxSaveEncrypted";
            _CheckBoxSaveEncrypted.UseVisualStyleBackColor = true;
            _CheckBoxSaveEncrypted.CheckedChanged += new EventHandler(_CheckBoxSaveEncrypted_CheckedChanged);

            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(_CheckBoxEncryptMessages);
            groupBox1.Controls.Add(_CheckBoxSignMessages);
            groupBox1.Controls.Add(_SecurityButton);
            groupBox1.Controls.Add(_ListBox);
            groupBox1.Controls.Add(_CheckBoxSaveEncrypted);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;

            resources.ApplyResources(_CheckBoxEncryptMessages, "_CheckBoxEncryptMessages");
            _CheckBoxEncryptMessages.Name = "_CheckBoxEncryptMessages";
            _CheckBoxEncryptMessages.UseVisualStyleBackColor = true;
            _CheckBoxEncryptMessages.CheckedChanged += new EventHandler(_CheckBoxEncryptMessages_CheckedChanged);

            resources.ApplyResources(_CheckBoxSignMessages, "_CheckBoxSignMessages");
            _CheckBoxSignMessages.Name = "_CheckBoxSignMessages";
            _CheckBoxSignMessages.UseVisualStyleBackColor = true;
            _CheckBoxSignMessages.CheckedChanged += new EventHandler(_CheckBoxSignMessages_CheckedChanged);

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Name = "SecuritySettingsControl";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }
} 
