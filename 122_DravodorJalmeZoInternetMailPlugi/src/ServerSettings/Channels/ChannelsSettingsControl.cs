/*
 * Shows the default SMTP and POP3 channel settings of a ChannelsManager and writes the user's
 * changes back to it. Initialize must come first: it stores the manager, sets up both child
 * channel controls with standard ports and the certificate list, then loads the stored values.
 * Loading records which defaults already exist, and these flags form the baseline for Dirty. Save
 * writes SMTP, then POP3, and then reloads so the baseline matches what was written. Changes to
 * either check box or child control are passed on through OnValueChanged. A private layout engine
 * places all child controls in fixed rows, with some gaps widened for higher DPI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TL = Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings;
using IM = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels
{
    [System.ComponentModel.ToolboxItem( false )]
    [System.ComponentModel.Browsable( false )]
    public partial class ChannelsSettingsControl : System.Windows.Forms.UserControl
    {
        private int _POP3Port;
        private int _POP3SSLPort;
        private int _SMTPPort;
        private int _SMTPSSLPort;
        private string _CertificatePOP3Name;
        private string _CertificateSMTPName;
        /// <summary>
        /// These four flags hold the state loaded by _LoadData and are compared against the check
        /// boxes to decide whether a use flag is dirty.
        /// </summary>
        private bool _ExsistDefaultPOP3Port;
        private bool _ExsistDefaultPOP3SSLPort;
        private bool _ExsistDefaultSMTPPort;
        private bool _ExsistDefaultSMTPSSLPort;
        /// <summary>
        /// Lazily built set of certificate names, kept in a dictionary only so that duplicate names
        /// collapse into one key. The values are always null.
        /// </summary>
        private Dictionary<string, object> _Certificates;

        public ChannelsSettingsControl( )
        {
            InitializeComponent( );
        }

        public ChannelsManager ChannelsManager { get; set; }

        /// <summary>
        /// Call order matters: child controls need their defaults and the certificate list before
        /// _Reload pushes values into them.
        /// </summary>
        public void Initialize( ChannelsManager channelsManager )
        {
            this.ChannelsManager = channelsManager;
            _InitalizeContols( );
            _Reload( );
        }

        private void _Reload( )
        {
            _LoadData( );
            _RefreshControls( );
        }

        /// <summary>
        /// Checking a box that was unchecked raises CheckedChanged, which enables the child control
        /// and may switch on its plain port before the child's own defaults are applied.
        /// </summary>
        public void SetDefaultValues( )
        {
            this.UsePOP3 = true;
            this.UseSMTP = true;
            _POP3ChannelSettingsControl.SetDefaultValues( );
            _SMTPChannelSettingsControl.SetDefaultValues( );
        }
        /// <summary>
        /// Saves changes.
        /// </summary>
        public void Save( )
        {
            _SaveSMTPData( );
            _SavePOP3Data( );
            // Reloading resets the loaded flags to the stored state, so UsePOP3Dirty and
            // UseSMTPDirty become false right after a save.
            _Reload( );
        }

        public bool Dirty
        {
            get
            {
                return this.UsePOP3Dirty || this.UseSMTPDirty ||
                    _POP3ChannelSettingsControl.Dirty || _SMTPChannelSettingsControl.Dirty;
            }
        }

        public event EventHandler OnValueChanged;

        private void _FireOnValueChanged( )
        {
            // Raised from the check-box handlers as well, so it also fires during _RefreshControls
            // whenever loading changes a check box state.
            if( OnValueChanged != null )
            {
                OnValueChanged( this, EventArgs.Empty );
            }
        }

        #region Инициализация

        private void _InitalizeContols( )
        {
            _SMTPChannelSettingsControl.Text = Plugin.ServerSettings.Resource.SMTPSettings;
            // 25 and 465 are the standard SMTP ports without and with SSL. 110 and 995 below are
            // the POP3 equivalents.
            _SMTPChannelSettingsControl.DefaultPort = 25;
            _SMTPChannelSettingsControl.DefaultSSLPort = 465;
            // Both child controls get the same list from Certificates, which is built once on
            // first use.
            _SMTPChannelSettingsControl.Initialize( this.Certificates );
            _SMTPChannelSettingsControl.SetPortToolTip( Plugin.ServerSettings.Resource.SMTPPortToolTip );
            _SMTPChannelSettingsControl.SetCertificateToolTip( Plugin.ServerSettings.Resource.CertificateToolTip );
            _SMTPChannelSettingsControl.SetSSLPortToolTip(
                Plugin.ServerSettings.Resource.SSLSMTPPortToolTip );

            _POP3ChannelSettingsControl.Text = Plugin.ServerSettings.Resource.POP3Settings;
            _POP3ChannelSettingsControl.DefaultPort = 110;
            _POP3ChannelSettingsControl.DefaultSSLPort = 995;
            _POP3ChannelSettingsControl.Initialize( this.Certificates );
            _POP3ChannelSettingsControl.SetPortToolTip( Plugin.ServerSettings.Resource.POP3PortToolTip );
            _POP3ChannelSettingsControl.SetCertificateToolTip( Plugin.ServerSettings.Resource.CertificateToolTip );
            _POP3ChannelSettingsControl.SetSSLPortToolTip(
                Plugin.ServerSettings.Resource.SSLPOP3PortToolTip );

            _SMTPChannelSettingsControl.OnValueChanged += new EventHandler( _SMTPChannelSettingsControl_OnValueChanged );
            _POP3ChannelSettingsControl.OnValueChanged += new EventHandler( _POP3ChannelSettingsControl_OnValueChanged );
        }

        private void _SMTPChannelSettingsControl_OnValueChanged( object sender, EventArgs e )
        {
            _FireOnValueChanged( );
        }

        private void _POP3ChannelSettingsControl_OnValueChanged( object sender, EventArgs e )
        {
            _FireOnValueChanged( );
        }

        private void _SetDefaultState( )
        {
            _UpdateSMTPGroupBox( );
            _UpdatePOP3GroupBox( );
        }

        #endregion

        #region Работа со значениями

        private void _LoadData( )
        {
            _POP3Port = this.ChannelsManager.DefaultPOP3Port;
            _POP3SSLPort = this.ChannelsManager.DefaultPOP3SSLPort;
            _CertificatePOP3Name = this.ChannelsManager.CertificatePOP3Name;
            _CertificateSMTPName = this.ChannelsManager.CertificateSMTPName;
            _SMTPPort = this.ChannelsManager.DefaultSMTPPort;
            _SMTPSSLPort = this.ChannelsManager.DefaultSMTPSSLPort;
            // A stored default counts as existing only if the manager reports it and its port is
            // non-zero. For example, IsExsistDefaultPOP3Port true with port 0 gives false.
            _ExsistDefaultPOP3Port = this.ChannelsManager.IsExsistDefaultPOP3Port && ( _POP3Port != 0 );
            // An SSL default also needs a non-empty certificate name. A stored SSL port 995 with
            // no certificate is treated as absent.
            _ExsistDefaultPOP3SSLPort = this.ChannelsManager.IsExsistDefaultPOP3SSLPort && ( _POP3SSLPort != 0 ) &&
                !String.IsNullOrEmpty( _CertificatePOP3Name );
            _ExsistDefaultSMTPPort = this.ChannelsManager.IsExsistDefaultSMTPPort && ( _SMTPPort != 0 );
            _ExsistDefaultSMTPSSLPort = this.ChannelsManager.IsExsistDefaultSMTPSSLPort && ( _SMTPSSLPort != 0 ) &&
                !String.IsNullOrEmpty( _CertificateSMTPName );
        }

        private void _RefreshControls( )
        {
            // A channel's box is checked when either of its plain or SSL defaults exists. These
            // are the same expressions the dirty properties compare against.
            this.UsePOP3 = _ExsistDefaultPOP3Port || _ExsistDefaultPOP3SSLPort;
            this.UseSMTP = _ExsistDefaultSMTPPort || _ExsistDefaultSMTPSSLPort;
            _POP3ChannelSettingsControl.SetValues( _ExsistDefaultPOP3Port, _POP3Port, _GetCertificateName(
                _CertificatePOP3Name ), _ExsistDefaultPOP3SSLPort, _POP3SSLPort );
            _SMTPChannelSettingsControl.SetValues( _ExsistDefaultSMTPPort, _SMTPPort, _GetCertificateName(
                _CertificateSMTPName ), _ExsistDefaultSMTPSSLPort, _SMTPSSLPort );
        }
        
        private string _GetCertificateName( string certificateName )
        {
            // Empty or null names are shown as the localized "none" entry, which is also a key in
            // Certificates.
            return !String.IsNullOrEmpty( certificateName ) ? certificateName : Plugin.ServerSettings.Resource.CertificateNone;
        }

        public bool UseSMTP
        {
            get { return _UseSMTPCheckBox.Checked; }
            set { _UseSMTPCheckBox.Checked = value; }
        }

        public bool UsePOP3
        {
            get { return _UsePOP3CheckBox.Checked; }
            set { _UsePOP3CheckBox.Checked = value; }
        }

        private void _UseSMTPCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            _UpdateSMTPGroupBox( );
            _FireOnValueChanged( );
        }

        /// <summary>
        /// Enables the child control only while the channel is used. When turning it on with
        /// neither port option selected, the plain port is switched on so that at least one option
        /// is active.
        /// </summary>
        private void _UpdateSMTPGroupBox( )
        {
            _SMTPChannelSettingsControl.Enabled = this.UseSMTP;
            if( this.UseSMTP && !_SMTPChannelSettingsControl.UsePort && !_SMTPChannelSettingsControl.UseSSLPort )
            {
                _SMTPChannelSettingsControl.UsePort = true;
            }
        }

        private void _UsePOP3CheckBox_CheckedChanged( object sender, EventArgs e )
        {
            _UpdatePOP3GroupBox( );
            _FireOnValueChanged( );
        }

        private void _UpdatePOP3GroupBox( )
        {
            _POP3ChannelSettingsControl.Enabled = this.UsePOP3;
            if( this.UsePOP3 && !_POP3ChannelSettingsControl.UsePort && !_POP3ChannelSettingsControl.UseSSLPort )
            {
                _POP3ChannelSettingsControl.UsePort = true;
            }
        }



        /// <summary>
        /// Returns null until a ChannelsManager is set. Once built, the set is not rebuilt, so
        /// later certificate changes in the manager are not reflected here.
        /// </summary>
        private string[] Certificates
        {
            get
            {
                if( this.ChannelsManager == null )
                {
                    return null;
                }
                if( _Certificates == null )
                {
                    _Certificates = new Dictionary<string, object>( );
                    // The "none" entry is always present, even when the manager reports no
                    // certificates.
                    _Certificates[ Plugin.ServerSettings.Resource.CertificateNone ] = null;
                    IM.ServerSertificateDescription[] serverSertificateDescriptions =
                        this.ChannelsManager.CertificateManager.ExistsSertificates;
                    if( ( serverSertificateDescriptions != null ) && ( serverSertificateDescriptions.Length > 0 ) )
                    {
                        foreach( IM.ServerSertificateDescription serverSertificateDescription in serverSertificateDescriptions )
                        {
                            _Certificates[ serverSertificateDescription.Name ] = null;
                        }
                    }
                }
                // Returns a fresh array of the keys each time the property is read.
                return TL.Sets.GetKeyArray( _Certificates );
            }
        }
        private void _SaveSMTPData( )
        {
            _SaveData( ChannelType.SMTP,
                this.UseSMTP, this.UseSMTPDirty, _SMTPChannelSettingsControl );
        }

        private void _SavePOP3Data( )
        {
            _SaveData( ChannelType.POP3,
                this.UsePOP3, this.UsePOP3Dirty, _POP3ChannelSettingsControl );
        }

        /// <summary>
        /// When the channel is used, port settings are written according to the child control. When
        /// it is unused and was also unused at load time, nothing is written. When it is unused but
        /// was used at load time, both defaults are deleted. For example, unchecking SMTP after
        /// loading an existing port 25 gives UseSMTPDirty true, which deletes both defaults.
        /// </summary>
        private void _SaveData( ChannelType channelType, bool use, bool useDirty,
            ChannelSettingsControl channelSettingsControl )
        {
            if( use )
            {
                _SaveData( channelType, channelSettingsControl );
            }
            else
            {
                if( !useDirty )
                {
                    return;
                }

                this.ChannelsManager.DeleteDefaultPort( channelType );
                this.ChannelsManager.DeleteDefaultSSLPort( channelType );
            }
        }

        /// <summary>
        /// Each of the two ports is handled on its own. An unselected option deletes that stored
        /// default, and a selected one saves the control's port. Only the SSL port is saved with
        /// the chosen certificate name; the plain port gets an empty name.
        /// </summary>
        private void _SaveData( ChannelType channelType, ChannelSettingsControl channelSettingsControl )
        {
            bool queryDeleteDefaultPort = true;
            if( !channelSettingsControl.UsePort )
            {
                this.ChannelsManager.DeleteDefaultPort( channelType );
                queryDeleteDefaultPort = false;
            }
            if( queryDeleteDefaultPort )
            {
                this.ChannelsManager.SaveDefaultPort( channelType, channelSettingsControl.Port, String.Empty );
            }

            bool queryDeleteDefaultSSLPort = true;
            if( !channelSettingsControl.UseSSLPort )
            {
                this.ChannelsManager.DeleteDefaultSSLPort( channelType );
                queryDeleteDefaultSSLPort = false;
            }
            if( queryDeleteDefaultSSLPort )
            {
                this.ChannelsManager.SaveDefaultSSLPort( channelType, channelSettingsControl.SSLPort, channelSettingsControl.CertificateName );
            }
        }

        private bool UsePOP3Dirty
        {
            get
            {
                // True when the check box differs from the state loaded by _LoadData. These two
                // use flags, together with the child controls' own Dirty, make up Dirty.
                return this.UsePOP3 != ( _ExsistDefaultPOP3Port || _ExsistDefaultPOP3SSLPort );
            }
        }

        private bool UseSMTPDirty
        {
            get
            {
                return this.UseSMTP != ( _ExsistDefaultSMTPPort || _ExsistDefaultSMTPSSLPort );
            }
        }

        #endregion

        [System.ComponentModel.Browsable( false )]
        [System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get { return ChannelsSettingsControlLayoutEngine.Instance; }
        }

        /// <summary>
        /// Positions the children in fixed rows: SMTP picture, name label and check box on the
        /// left, with the SMTP settings control to the right. A full-width separator follows, then
        /// the same group for POP3.
        /// </summary>
        private class ChannelsSettingsControlLayoutEngine : System.Windows.Forms.Layout.LayoutEngine
        {
            /// <summary>
            /// Created lazily on first access and shared by every ChannelsSettingsControl instance.
            /// </summary>
            private static ChannelsSettingsControlLayoutEngine _Instance;

            public static ChannelsSettingsControlLayoutEngine Instance
            {
                get
                {
                    if( _Instance == null )
                    {
                        _Instance = new ChannelsSettingsControlLayoutEngine( );
                    }
                    return _Instance;
                }
            }

            public override bool Layout( object container, System.Windows.Forms.LayoutEventArgs layoutEventArgs )
            {
                ChannelsSettingsControl channelsSettingsControl = container as ChannelsSettingsControl;
                // Returning false for a hidden control or a foreign container skips layout
                // entirely.
                if( ( channelsSettingsControl == null ) || !channelsSettingsControl.Visible )
                {
                    return false;
                }
                // Only the horizontal DPI is read. It is obtained from a temporary Graphics, which
                // is disposed right after reading.
                int dpiX = 0;
                using( System.Drawing.Graphics graphics = channelsSettingsControl.CreateGraphics( ) )
                {
                    dpiX = (int)graphics.DpiX;
                }
                int x;
                int y;

                x = 3;
                y = 3;

                channelsSettingsControl._SMTPPictureBox.SetBounds( x, y,
                    channelsSettingsControl._SMTPPictureBox.Width, channelsSettingsControl._SMTPPictureBox.Height );
                channelsSettingsControl._SMTPPictureBox.BringToFront( );

                // The left edge of both settings controls is 118 at 96 DPI, 138 at exactly 120
                // DPI, and 158 above 120. Each settings control takes the remaining width; for
                // example, a control 500 wide at 96 DPI gives 382.
                int channelSettingsOffset = 118;
                if( dpiX == 120 )
                {
                    channelSettingsOffset += 20;
                }
                if( dpiX > 120 )
                {
                    channelSettingsOffset += 40;
                }
                int channelSettingsWidth = channelsSettingsControl.Width - channelSettingsOffset;
                channelsSettingsControl._SMTPChannelSettingsControl.SetBounds( channelSettingsOffset, 0,
                    channelSettingsWidth, channelsSettingsControl._SMTPChannelSettingsControl.Height );

                // At 96 DPI the SMTP name label lands at y 60 and its check box at y 77.
                y += 57;

                channelsSettingsControl._SMTPNameLabel.SetBounds( x, y,
                    channelsSettingsControl._SMTPNameLabel.Width, channelsSettingsControl._SMTPNameLabel.Height );

                y += 17;

                channelsSettingsControl._UseSMTPCheckBox.SetBounds( x, y,
                    channelsSettingsControl._UseSMTPCheckBox.Width, channelsSettingsControl._UseSMTPCheckBox.Height );
                channelsSettingsControl._UseSMTPCheckBox.BringToFront( );

                // The separator sits at y 115 at 96 DPI, 135 at 120 DPI, and 160 above, leaving
                // room for a taller SMTP settings control.
                y += 38;
                if( dpiX == 120 )
                {
                    y += 20;
                }
                if( dpiX > 120 )
                {
                    y += 45;
                }

                channelsSettingsControl._Seportator1Label.SetBounds( x, y,
                    channelsSettingsControl.Width, channelsSettingsControl._Seportator1Label.Height );
                // BringToFront raises the picture boxes, check boxes and separator above their
                // siblings in the z-order.
                channelsSettingsControl._Seportator1Label.BringToFront( );

                // The POP3 row starts 5 below the separator, at y 120 at 96 DPI, so the POP3 name
                // label is at 177 and its check box at 194.
                y += 5;

                channelsSettingsControl._POP3PictureBox.SetBounds( x, y,
                    channelsSettingsControl._POP3PictureBox.Width, channelsSettingsControl._POP3PictureBox.Height );
                channelsSettingsControl._POP3PictureBox.BringToFront( );
                channelsSettingsControl._POP3ChannelSettingsControl.SetBounds( channelSettingsOffset, y,
                    channelSettingsWidth, channelsSettingsControl._POP3ChannelSettingsControl.Height );

                y += 57;

                channelsSettingsControl._POP3NameLabel.SetBounds( x, y,
                    channelsSettingsControl._POP3NameLabel.Width, channelsSettingsControl._POP3NameLabel.Height );

                y += 17;

                channelsSettingsControl._UsePOP3CheckBox.SetBounds( x, y,
                    channelsSettingsControl._UsePOP3CheckBox.Width, channelsSettingsControl._UsePOP3CheckBox.Height );
                channelsSettingsControl._UsePOP3CheckBox.BringToFront( );
                return true;
            }
        }
    }
}
