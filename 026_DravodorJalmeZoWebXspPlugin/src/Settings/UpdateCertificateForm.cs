/*
 * A dialog that takes a .pfx file path and its password, and accepts them only if the file
 * actually opens. The browse button or typing fills the file box, and each text change enables or
 * disables the OK button and the password box together. On OK the file is imported with the
 * password. If that fails or yields no subject, an error is shown, the dialog stays open, and
 * FilePath and Password are set to empty. Otherwise both take the entered values for the caller to
 * read after the dialog closes.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.WebXsp.Plugin.Settings
{
    public partial class UpdateCertificateForm : Form
    {
        private OpenFileDialog _OpenFileDialog;
        private string _FilePath;
        private string _Password;

        public UpdateCertificateForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        private void _ChooseCertificateFileButton_Click(object sender, EventArgs e)
        {
            string tmpFilePath = _ChooseFile(Resources.SelectCertificate);
            if (!string.IsNullOrEmpty(tmpFilePath))
            {
                _CertificateFileTextBox.Text = tmpFilePath;
            }
        }

        public string FilePath
        {
            get { return _FilePath; }
        }

        public string Password
        {
            get { return _Password; }
        }

        private string _ChooseFile(string dialogTitle)
        {
            if (_OpenFileDialog == null)
            {
                // Created on first use and then reused, so later browses reuse the same dialog
                // instance.
                _OpenFileDialog = new OpenFileDialog();
            }
            return _Browse(_OpenFileDialog, dialogTitle);
        }

        private string _Browse(FileDialog dialog, string title)
        {
            dialog.Title = title;
            dialog.Filter = "*.pfx|*.pfx";
            // Cancelling returns null, which the click handler treats as leaving the current path
            // unchanged.
            if (dialog.ShowDialog() != DialogResult.OK)
                return null;
            return dialog.FileName;
        }

        private void _CertificateFileTextBox_TextChanged(object sender, EventArgs e)
        {
            _SetupOKButton();
        }

        private void _SetupOKButton()
        {
            // One check drives both controls: an empty path disables the OK button and the
            // password box.
            _OKButton.Enabled = _CertificatePasswordTextBox.Enabled = !string.IsNullOrEmpty(_CertificateFileTextBox.Text);
        }

        private string _NewCertificateInfo
        {
            get
            {
                try
                {
                    X509Certificate2Collection collection = new X509Certificate2Collection();
                    try
                    {
                        collection.Import(_CertificateFileTextBox.Text, _CertificatePasswordTextBox.Text, X509KeyStorageFlags.DefaultKeySet);
                        foreach (X509Certificate2 certificate in collection)
                        {
                            return certificate.Subject;
                        }
                        return null;
                    }
                    finally
                    {
                        // Reset runs in finally, so the imported certificates are released whether
                        // the subject was read or the import threw.
                        foreach (X509Certificate2 certificate in collection)
                        {
                            certificate.Reset();
                        }
                    }
                }
                catch (Exception)
                {
                    // Any import error, such as a wrong password or a missing file, becomes null,
                    // which the OK handler treats as failure.
                    return null;
                }
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_NewCertificateInfo))
            {
                MessageBox.Show(Resources.CertificateLoadError, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // None cancels the close that the OK button's DialogResult would otherwise cause.
                DialogResult = DialogResult.None;
                _FilePath = string.Empty;
                _Password = string.Empty;
            }
            else
            {
                DialogResult = DialogResult.OK;
                _FilePath = _CertificateFileTextBox.Text;
                _Password = _CertificatePasswordTextBox.Text;
            }
        }

    }
}
