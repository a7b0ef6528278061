/*
 * Shows an X.509 certificate stored as bytes in the object's certificate attribute, and lets the
 * user replace it from a file or clear it. ActivateRoutine resets the view, copies any stored
 * bytes into both byte fields, fills the read-only text boxes and subscribes the button handlers,
 * which Shutdown later removes. Adding a file reports the old-to-new change and copies the subject
 * name into the display name. Clearing reports both values as deleted. SaveCompleted makes the
 * current bytes the baseline for the next change report.
 */
namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    using System;
    using System.ComponentModel;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

    using Attributes = Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Certificate.Attributes;

    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class CertificateInplaceForm : BasePropertiesControl
    {
        public CertificateInplaceForm()
        {
            InitializeComponent();
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Everything is reset first so nothing from a previously shown object stays visible
            // when this object has no stored certificate.
            this._CertTextBox.Text = this._IssuedToTextBox.Text = this._IssuedByTextBox.Text =
                this._ExpirationDateTextBox.Text = this._SerialNumberTextBox.Text = string.Empty;

            this._ClearButton.Enabled = false;
            this._UserCert = this._UserCertNew = null;

            var objectValue = this.ObjectHolder[Attributes.BodyOfSignatureCertificate.Tag];
            if ((objectValue != null) && objectValue.Exists)
            {
                this._ClearButton.Enabled = true;
                this._CertTextBox.Text = Resource.CertificateLoadedText;
                var certBin = objectValue.BinaryValue;

                // Both fields start with the same bytes, so a later add reports the stored
                // certificate as the old value.
                this._UserCert = this._UserCertNew = certBin;

                // Passing false shows the stored certificate without rewriting the display name.
                this._LoadCertificateInfo(certBin, false);
            }
            this._AdviseOnEvents();
        }

        private void _LoadCertificateInfo(byte[] certBin, bool updateName)
        {
            // If the bytes do not parse, a warning is shown instead of an exception and the text
            // boxes keep whatever they held before.
            try
            {
                var cert = new X509Certificate2(certBin);
                // The false argument reads the subject name and the true argument reads the issuer
                // name.
                this._IssuedToTextBox.Text = cert.GetNameInfo(X509NameType.SimpleName, false);
                this._IssuedByTextBox.Text = cert.GetNameInfo(X509NameType.SimpleName, true);
                this._ExpirationDateTextBox.Text = cert.GetExpirationDateString();
                this._SerialNumberTextBox.Text = cert.GetSerialNumberString();
                if (updateName)
                {
                    // This runs only after all four fields are filled, so the display name gets
                    // the subject's simple name.
                    this.ObjectHolder[PropertyTags.DisplayName].StringValue = this._IssuedToTextBox.Text;
                }
            }
            catch
            {
                MessageBox.Show(Resource.UploadedFileNotCertificateText, Resource.SigningCertificateText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void _AdviseOnEvents()
        {
            this._AddButton.Click += this._AddButton_Click;
            this._ClearButton.Click += this._ClearButton_Click;
        }

        private void _ClearButton_Click(object sender, EventArgs e)
        {
            this._UserCertNew = null;
            // Both the certificate body and the display name derived from it are reported as
            // deleted.
            this.ProcessValueDeleted(Attributes.BodyOfSignatureCertificate.Tag);
            this.ProcessValueDeleted(PropertyTags.DisplayName);

            this._CertTextBox.Text = this._IssuedToTextBox.Text = this._IssuedByTextBox.Text =
                this._ExpirationDateTextBox.Text = this._SerialNumberTextBox.Text = string.Empty;

            this._ClearButton.Enabled = false;
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            var data = this._ShowOpenFileDialog(Resource.UserfilesCertsFilterText);
            if (data == null)
            {
                return;
            }
            this._ClearButton.Enabled = true;
            this._CertTextBox.Text = Resource.CertificateLoadedText;
            this._UserCertNew = data;

            // The change is reported before the bytes are parsed, so a file that fails to parse is
            // still reported as the new value.
            this.ProcessValueChanged(Attributes.BodyOfSignatureCertificate.Tag, this._UserCert, this._UserCertNew);

            this._LoadCertificateInfo(data, true);
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, which makes the caller leave all state
        /// untouched; otherwise it returns the whole file's bytes.
        /// </summary>
        private byte[] _ShowOpenFileDialog(string filter)
        {
            byte[] resultValue = null;

            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = filter;
                dlg.Multiselect = false;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                resultValue = System.IO.File.ReadAllBytes(dlg.FileName);
            }
            return resultValue;
        }

        private void _UnAdviseOnEvents()
        {
            this._AddButton.Click -= this._AddButton_Click;
            this._ClearButton.Click -= this._ClearButton_Click;
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // After a save, the saved bytes become the old value for the next change; after a
            // clear this is null.
            this._UserCert = this._UserCertNew;
        }

        public override void Shutdown()
        {
            // Removes the handlers that ActivateRoutine subscribed.
            this._UnAdviseOnEvents();
            base.Shutdown();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
