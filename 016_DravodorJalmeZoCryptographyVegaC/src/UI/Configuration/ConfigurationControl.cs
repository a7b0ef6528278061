/*
 * Lets the user pick a certificate from the current user's MY store through VegaCOM and shows its
 * subject in a read-only text box. The Open button is enabled only while a certificate is set. The
 * form reads SelectedSertificate and calls SetErrorState to flag a missing choice, and a non-empty
 * subject text clears that mark.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS;
using VegaCOM;

namespace Dravodor.JalmeZo.Cryptography.VegaCom.UI.Configuration
{
    partial class ConfigurationControl : UserControl
    {
        ICertificate _SelectedSertificate;

        public ConfigurationControl()
        {
            InitializeComponent();

            this._UpdateState();
        }

        private void _SelectButton_Click( object sender, EventArgs e )
        {
            using( new SystemWaitCursor() )
            {
                var storage = new VegaCOM.StoreClass();
                // The store is opened read-only and closed in the finally block, even if Select
                // fails.
                storage.Open( VEGACOM_STORE_LOCATION.VEGACOM_STORE_LOCATION_CURRENT_USER, "MY", VEGACOM_STORE_OPEN_MODE.VEGACOM_STORE_OPEN_MODE_READ_ONLY );
                try
                {
                    var certificates = storage.Certificates.Select( null, null, false );
                    // The first item is at index 1. A null or empty result leaves the current
                    // selection unchanged.
                    if( certificates != null && certificates.Count != 0 )
                    {
                        this.SelectedSertificate = (ICertificate)certificates[ 1 ];
                    }
                }
                finally
                {
                    storage.Close();
                }
            }
        }

        public ICertificate SelectedSertificate
        {
            get
            {
                return _SelectedSertificate;
            }
            set
            {
                _SelectedSertificate = value;
                // Setting null keeps the old subject text in the box but disables Open.
                if( value != null )
                {
                    this.textBox1.Text = _SelectedSertificate.GetInfo( VEGACOM_CERT_INFO_TYPE.VEGACOM_CERT_INFO_TYPE_SUBJECT, Type.Missing );
                }
                this._UpdateState();
            }
        }

        void _UpdateState()
        {
            this._OpenButton.Enabled = (this.SelectedSertificate != null);
        }

        private void _OpenButton_Click( object sender, EventArgs e )
        {
            using( new SystemWaitCursor() )
            {
                this.SelectedSertificate.Display();
            }
        }

        private void _textBox1_TextChanged( object sender, EventArgs e )
        {
            if( !string.IsNullOrEmpty( this.textBox1.Text ) )
            {
                this.SetErrorState( string.Empty );
            }
        }

        public void SetErrorState( string message )
        {
            // A padding of -18 moves the error icon 18 pixels inward onto the text box. An empty
            // message clears the error.
            this._ErrorProvider.SetIconPadding( this.textBox1, -18 );
            this._ErrorProvider.SetError( this.textBox1, message );
        }
    }
}
