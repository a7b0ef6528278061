/*
 * Hosts the channel, routing and Outlook connector settings editors in one panel and coordinates
 * them as a single unit. Initialize stores the session, then hands each child editor its manager
 * and subscribes to its OnValueChanged, so any edit re-raises UpdateButton for the hosting form.
 * The managers are created lazily from the stored session on first access, and one RoutingManager
 * instance is shared by the channels manager, the routing editor and the Outlook connector editor.
 * Save, defaults and cancel are forwarded to the children, and a custom layout engine stacks the
 * three editors vertically with separator labels between them.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer.Attributes;
using Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing;
using Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.FUIS.HelpLink;
namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ServerSettingsControl : UserControl, IHelpLink
    {
        /// <summary>
        /// Null until Initialize runs; the lazy manager properties read it on first access and keep
        /// whatever they were built with, so they must not be read before Initialize.
        /// </summary>
        private IJalmeZoSession JalmeZoSession;
        private RoutingManager _RoutingManager;
        private ChannelsManager _ChannelsManager;
        private InternetMailTransportHolder _InternetMailTransport;

        #region Constructor
        public ServerSettingsControl()
        {
            InitializeComponent();            
        }

        public void Initialize(IJalmeZoSession jalmeZoSession)
        {
            JalmeZoSession = jalmeZoSession;

            _InitalizeContols();
            // Raised here before any host has had a chance to subscribe, so a host that subscribes
            // afterwards must read SaveAllow itself to set its initial button state.
            _UpdateButton();
        }
        /// <summary>
        /// Only the three child editors are toggled; the control itself and its two labels keep
        /// their enabled state.
        /// </summary>
        public void SetEnableState(bool enable)
        {
            _ChannelsSettingsControl.Enabled = enable;
            _RoutingSettingsControl.Enabled = enable;
            _OutlookConnectorControl.Enabled = enable;
        }
        #endregion

        public RoutingManager RoutingManager
        {
            get {
                if(_RoutingManager == null)
                {
                    _RoutingManager = new RoutingManager(JalmeZoSession);
                }
                return _RoutingManager; }
        }
        public ChannelsManager ChannelsManager
        {
            get {
                if(_ChannelsManager == null)
                {
                    // Building the channels manager also forces creation of the transport holder
                    // and the shared RoutingManager, so both exist after this first read.
                    _ChannelsManager = new ChannelsManager(JalmeZoSession, ((InternetMailTransportHolder)InternetMailTransport).CertificateManager, RoutingManager);
                }
                return _ChannelsManager; }
        }
        public InternetMailTransportHolder InternetMailTransport
        {
            get {
                if (_InternetMailTransport == null)
                {
                    _InternetMailTransport = new InternetMailTransportHolder(JalmeZoSession);
                }
                return _InternetMailTransport; }
        }

        #region Update Button Event
        public delegate void EventHandler(Object sender, EventArgs e);
        /// <summary>
        /// Raised after Initialize, after any child editor reports a change, and after a successful
        /// save; the form handles it by re-reading SaveAllow.
        /// </summary>
        public event ServerSettingsControl.EventHandler UpdateButton;
        private void _UpdateButton()
        {
            if (UpdateButton != null)
            {
                UpdateButton(this, new EventArgs());
            }
        }
        #endregion

        #region Initialize Controls
        private void _InitalizeContols()
        {
            // The ChannelsManager read here creates the RoutingManager as a side effect, and the
            // routing editor then receives that same instance.
            _ChannelsSettingsControl.Initialize(ChannelsManager);
            _ChannelsSettingsControl.OnValueChanged += new System.EventHandler(_ChannelsSettingsControl_OnValueChanged);

            _RoutingSettingsControl.Initialize(RoutingManager);
            _RoutingSettingsControl.OnValueChanged += new System.EventHandler(_RoutingSettingsControl_OnValueChanged);

            _OutlookConnectorControl.Initialize(JalmeZoSession, RoutingManager);
            _OutlookConnectorControl.OnValueChanged += new System.EventHandler(_OutlookConnectorControl_OnValueChanged);
        }
        private void _OutlookConnectorControl_OnValueChanged(object sender, EventArgs e)
        {
            _UpdateButton();
        }
        private void _RoutingSettingsControl_OnValueChanged(object sender, EventArgs e)
        {
            _UpdateButton();
        }
        private void _ChannelsSettingsControl_OnValueChanged(object sender, EventArgs e)
        {
            _UpdateButton();
        }
        #endregion

        #region Default Values
        public void SetDefaultValues()
        {
            _ChannelsSettingsControl.SetDefaultValues();
            _RoutingSettingsControl.SetDefaultValues();
            _OutlookConnectorControl.SetDefaultValues();
        }
        #endregion

        #region Save And Save Allow
        /// <summary>
        /// Returns false without writing anything when nothing is dirty, when a checked editor
        /// cannot save, or when the routing editor rejects the domain name; otherwise saves
        /// routing, then channels, then the Outlook connector, and raises UpdateButton so the host
        /// re-evaluates SaveAllow against the saved state.
        /// </summary>
        public bool SaveSettings()
        {
            if (!SaveAllow)
            {
                return false;
            }

            if (!_RoutingSettingsControl.CanSaveDomainName())
            {
                return false;
            }
            _RoutingSettingsControl.Save();
            _ChannelsSettingsControl.Save();
            _OutlookConnectorControl.Save();
            _UpdateButton();
            return true;

        }
        public bool SaveAllow
        {
            // True only when at least one editor has changes and neither the routing nor the
            // Outlook connector editor blocks saving.
            get { return CanSave && Dirty; }
        }
        private bool Dirty
        {
            get { return _ChannelsSettingsControl.Dirty || _RoutingSettingsControl.Dirty || _OutlookConnectorControl.Dirty; }
        }
        private bool CanSave
        {
            // The channels editor is not consulted here; only the routing and Outlook connector
            // editors can veto a save.
            get { return _RoutingSettingsControl.CanSave && _OutlookConnectorControl.CanSave; }
        }
        #endregion

        #region IHelpLink Members
        public string Url
        {
            get { return HelpUrl.StartUrl; }
        }
        #endregion
        /// <summary>
        /// Forwards only to the routing editor; the channels and Outlook connector editors receive
        /// no cancel call.
        /// </summary>
        public void Cancel()
        {
            _RoutingSettingsControl.Cancel();
        }

        /// <summary>
        /// Replacing the layout engine means child positions and widths come from the stacking
        /// below rather than from the values applied from resources.
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get
            {
                return ServerSettingsControlLayoutEngine.Instance;
            }
        }
        private class ServerSettingsControlLayoutEngine
                : System.Windows.Forms.Layout.LayoutEngine
        {
            private static ServerSettingsControlLayoutEngine
                _Instance;

            /// <summary>
            /// Created on first read and then reused by every instance of the control.
            /// </summary>
            public static ServerSettingsControlLayoutEngine
            Instance
            {
                get
                {
                    if (_Instance == null)
                    {
                        _Instance =
                            new ServerSettingsControlLayoutEngine();
                    }
                    return _Instance;
                }
            }

            public override bool Layout(object container,
                    System.Windows.Forms.LayoutEventArgs layoutEventArgs)
            {
                ServerSettingsControl parent =
                        container as ServerSettingsControl;

                // Returning false tells the container not to repeat layout; the children keep
                // their previous bounds until a later layout pass while visible.
                if (parent == null || false == parent.Visible)
                {
                    //Parent is not visible, doesn't layout visible children
                    return false;
                }

                // Each child keeps its own height; only top and width are computed. For example,
                // with Width 500 and a 200-high channels editor: width is 490, channels at top 3,
                // label1 at top 208, routing editor at top 213, since only 5 is added after a
                // label, not its height.
                int top = 3;
                int width = parent.Width - 10;

                parent._ChannelsSettingsControl.SetBounds(
                        0, top, width, parent._ChannelsSettingsControl.Height);
                top += parent._ChannelsSettingsControl.Height + 5;

                parent.label1.SetBounds(
                        3, top, width, parent.label1.Height);
                top += 5;

                parent._RoutingSettingsControl.SetBounds(
                        0, top, width, parent._RoutingSettingsControl.Height);
                top += parent._RoutingSettingsControl.Height + 5;

                parent.label2.SetBounds(
                        3, top, width, parent.label2.Height);
                top += 5;

                parent._OutlookConnectorControl.SetBounds(
                        0, top, width, parent._OutlookConnectorControl.Height);

                // True asks the parent container to lay itself out again after these bounds
                // change.
                return true;
            }
        }
    }

}
