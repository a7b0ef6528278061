/*
 * Lets the user manage the certificates held by a crypto provider's settings object. The list box
 * mirrors that object's certificate collection, the combo box offers the given addresses for
 * creating a certificate, and the four buttons pass create, import, delete and export to the
 * settings object together with one shared CertificateSiteUI. After each create, import or delete
 * the list is rebuilt from the settings. The settings are saved whenever the form closes,
 * including a close by Escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms
{
    public partial class EmlCertificatesManagerForm : Form
    {
        private IEncryptionSignatureCryptoProviderSettings _CryptoProviderSettings;
        private AddressDescription3[] _Addresses;
        /// <summary>
        /// Built once in the constructor and passed to every certificate operation; its save and
        /// import file filters come from the provider settings.
        /// </summary>
        private CertificateSiteUI _CertificateSite;

        public EmlCertificatesManagerForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            FontApplier.ApplyFont(this);
            
            KeyDown += EmlCertificatesManagerForm_KeyDown;
            // KeyPreview gives the form the key before the focused control gets it, so Escape
            // closes the dialog from any control.
            KeyPreview = true;
        }

        void EmlCertificatesManagerForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        public EmlCertificatesManagerForm(IEncryptionSignatureCryptoProviderSettings сryptoProviderSettings, AddressDescription3[] addresses, bool enableCreateButton, string pluginName)
            : this()
        {
            // The address picker only feeds the Create button, so it is enabled or disabled
            // together with that button.
            _ComboBox1.Enabled = _CreateButton.Enabled = enableCreateButton;
            _CryptoProviderSettings = сryptoProviderSettings;
            _Addresses = addresses; 
            // Both fill methods read the settings and address fields, so those must be assigned
            // before this call.
            _FillComboBox(); 
            _FillCertificates();
            // Appends the plugin name to the caption loaded from resources; for example, caption
            // "A" and plugin name "B" give "A B".
            Text = string.Format("{0} {1}", Text, pluginName);
            _CertificateSite = new CertificateSiteUI();
            _CertificateSite.SaveFilterFilesExtension = _CryptoProviderSettings.SaveFilterFilesExtension;
            _CertificateSite.ImportFilterFilesExtension = _CryptoProviderSettings.ImportFilterFilesExtension;
        }

        private void _FillCertificates()
        {
            // Clearing first keeps the list an exact copy of the settings after each change, with
            // no duplicate entries.
            _ListBox.Items.Clear();
            _ListBox.Items.AddRange(_CryptoProviderSettings.Certificates.ToArray());
        }

        private void _FillComboBox()
        {
            foreach (var address in _Addresses)
            {
                _ComboBox1.Items.Add(address.Address);
            }
            // Preselects the first address so Create works without a manual choice; with no
            // addresses nothing is selected and Create returns without acting.
            if (_ComboBox1.Items.Count > 0)
                _ComboBox1.SelectedIndex = 0;
        }

        private void _CreateButton_Click(object sender, EventArgs e)
        {
            if (_ComboBox1.SelectedItem == null)
            {
                return;
            }
            _CryptoProviderSettings.CreateCertificate(_ComboBox1.SelectedItem.ToString(), _CertificateSite);
            _FillCertificates();
        }

        private void _ImportButton_Click(object sender, EventArgs e)
        {
            _CryptoProviderSettings.ImportCertificate(_CertificateSite);
            _FillCertificates();
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            // The item's ToString text is what identifies the certificate to the settings object.
            if (_ListBox.SelectedItem == null || _ListBox.SelectedIndex == -1)
            {
                return;
            }

            _CryptoProviderSettings.DeleteCertificate(_ListBox.SelectedItem.ToString(), _CertificateSite);
            _FillCertificates();
        }

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            if (_ListBox.SelectedItem == null || _ListBox.SelectedIndex == -1)
            {
                return;
            }
            _CryptoProviderSettings.ExportCertificate(_ListBox.SelectedItem.ToString(), _CertificateSite);
        }

        private void _SaveSettings()
        {
            _CryptoProviderSettings.SaveSettings();
        }

        private void EmlCertificatesManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, so changes made through the buttons are persisted even
            // when the dialog is dismissed with Escape.
            _SaveSettings();
        }
    }
}
