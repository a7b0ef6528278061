/*
 * A dialog that loads the certificate from the provider options into the configuration control
 * when shown. It writes the chosen certificate back to the same Options object only when closed
 * with OK.
 */
namespace Dravodor.JalmeZo.Cryptography.VegaCom.UI.Configuration
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.FUIS;

    /// <summary>
    /// Предоставляет возможность контролировать настройки для криптографического поставщика.
    /// </summary>
    public partial class ConfigurationForm : Form
    {
        internal Dravodor.JalmeZo.Cryptography.VegaCom.Configuration.Options Options { get; set; }

        public ConfigurationForm()
        {
            InitializeComponent();
        }

        protected override void OnShown( EventArgs e )
        {
            using( new SystemWaitCursor() )
            {
                if( this.Options != null )
                {
                    this.configurationControl1.SelectedSertificate = this.Options.Certificate;
                }
            }

            base.OnShown( e );
        }

        protected override void OnClosing( CancelEventArgs e )
        {
            // An OK close with no selected certificate is cancelled and an error mark is shown, so
            // the dialog stays open. Cancel writes nothing back.
            if( this.DialogResult == DialogResult.OK )
            {
                if( this.configurationControl1.SelectedSertificate == null )
                {
                    configurationControl1.SetErrorState( Resources.NoSertificateSet );
                    e.Cancel = true;
                    return;
                }

                // If Options is not set, OK closes the dialog but the selection is not stored.
                if( this.Options != null )
                {
                    this.Options.Certificate = this.configurationControl1.SelectedSertificate;
                }
            }

            base.OnClosing( e );
        }
    }
}
