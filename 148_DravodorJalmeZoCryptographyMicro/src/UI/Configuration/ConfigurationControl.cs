/*
 * Lets the user pick one certificate from the current user's personal store, shows its simple
 * name, and offers a button to view it. The selection is held in SelectedSertificate, whose setter
 * refreshes the name box and the view button's enabled state. SetErrorState shows or clears an
 * error icon next to the name box.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Fuis = Dravodor.FUIS;

namespace Dravodor.JalmeZo.Cryptography.Microsoft.UI.Configuration
{
    partial class ConfigurationControl : UserControl
    {
        X509Certificate2 _SelectedSertificate;

        public ConfigurationControl()
        {
            this.InitializeComponent();
            this._UpdateState();
        }

        void _SelectButton_Click(object sender, EventArgs e)
        {
            using (new Fuis.SystemWaitCursor())
            {
				// Closing the picker without a choice leaves the previous selection unchanged. The
				// store is closed even if the picker throws.
				X509Store _Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				_Store.Open(OpenFlags.OpenExistingOnly);
				try
				{
					// Selects a single certificate
					X509Certificate2Collection selection = X509Certificate2UI.SelectFromCollection(_Store.Certificates, null, null, X509SelectionFlag.SingleSelection);

					if (selection != null && selection.Count > 0)
					{
						this.SelectedSertificate = selection[0];
					}
				}
				finally
				{
					_Store.Close();
				}
			}
        }

        public X509Certificate2 SelectedSertificate
        {
            get
            {
                return this._SelectedSertificate;
            }
            set
            {
                this._SelectedSertificate = value;
                // Setting null keeps the old name in the box but disables the view button.
                if (value != null)
                {
                    this.textBox1.Text = this._SelectedSertificate.GetNameInfo(X509NameType.SimpleName, false);
                }
                this._UpdateState();
            }
        }

        void _UpdateState()
        {
            this._OpenButton.Enabled = this.SelectedSertificate != null;
        }

        void _OpenButton_Click(object sender, EventArgs e)
        {
            using (new Fuis.SystemWaitCursor())
            {
                // Reachable only with a selection, because _UpdateState disables the button
                // otherwise.
                X509Certificate2UI.DisplayCertificate(this.SelectedSertificate);
            }
        }
        private void _textBox1_TextChanged(object sender, EventArgs e)
        {
            // A non-empty name, which appears once a certificate is set, clears any earlier error.
            if (!string.IsNullOrEmpty(this.textBox1.Text))
            {
                this.SetErrorState(string.Empty);
            }
        }

        /// <summary>
        /// An empty message clears the error icon.
        /// </summary>
        public void SetErrorState(string message)
        {
            this._ErrorProvider.SetIconPadding(this.textBox1, -18);
            this._ErrorProvider.SetError(this.textBox1, message);
        }

    }
}
