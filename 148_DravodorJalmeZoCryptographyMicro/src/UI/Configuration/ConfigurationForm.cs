/*
 * Dialog that edits the provider's Options. When shown, it loads the saved certificate into the
 * selection control; when closed with OK, it writes the selection back, which persists the
 * certificate's serial number.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fuis = Dravodor.FUIS;

namespace Dravodor.JalmeZo.Cryptography.Microsoft.UI.Configuration
{
    public partial class ConfigurationForm : Form
    {
        public ConfigurationForm()
        {
            this.InitializeComponent();
        }

        internal Dravodor.JalmeZo.Cryptography.Microsoft.Configuration.Options Options
        {
            get;
            set;
        }

        protected override void OnShown(EventArgs e)
        {
            using (new Fuis.SystemWaitCursor())
            {
                // Reading Options.Certificate may search the certificate store, hence the wait
                // cursor. A missing certificate leaves the control empty.
                if (this.Options != null)
                {
                    this.configurationControl1.SelectedSertificate = this.Options.Certificate;
                }
            }
            base.OnShown(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // OK with no certificate cancels the close and flags the name box, so the dialog stays
            // open. Cancel closes without saving. Options must be assigned before OK is accepted.
            if (this.DialogResult == DialogResult.OK)
            {
                if (this.configurationControl1.SelectedSertificate == null)
                {
                    this.configurationControl1.SetErrorState(Resources.NoSertificateSet);
                    // wrong certificate selected
                    e.Cancel = true;
                    return;
                }
                this.Options.Certificate = this.configurationControl1.SelectedSertificate;
            }

            base.OnClosing(e);
        }


    }
}
