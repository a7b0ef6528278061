/*
 * A Windows Forms panel that edits the routing settings held by a RoutingManager: domain name,
 * fully qualified host name, network interface, relay address and an enable flag. Initialize loads
 * the manager and fills the fields through Reload, and edits raise OnValueChanged. Dirty compares
 * the fields with the manager's values. CanSave, CanSaveDomainName and Save are meant to run in
 * that order, so validation and the domain-rename answer are in place before values are written
 * back. SetDefaultValues swaps in the manager's defaults while remembering the domain shown
 * before, and a nested layout engine places the child controls by hand, shifting them at higher
 * screen DPI.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Controls;
using Dravodor.FUIS.Util;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
    /// <summary>
    /// This view is used to show all routing information available
    /// </summary>
    [ToolboxItem(false), Browsable(false)]
    public class RoutingSettingsControl : UserControl
    {
        private RoutingManager _RoutingManager;
        /// <summary>
        /// When true, Save ends with Reload so the fields show what the manager holds after saving.
        /// </summary>
        private bool _NeedToReloadControlValues = true;
        /// <summary>
        /// Answer from CanSaveDomainName: true when the user chose Yes. Save passes it to
        /// ChangeDomainNameOfUsers, and it keeps its last value between saves.
        /// </summary>
        private bool _ChangeEmailAddress;
        /// <summary>
        /// Set by SetDefaultValues and cleared by Save; while true, Dirty reports a change even if
        /// every field matches the manager.
        /// </summary>
        private bool _IsDefaultSettings;
        /// <summary>
        /// Domain text captured by the first SetDefaultValues call; it is assigned only there, so
        /// later calls keep the first value.
        /// </summary>
        private string _DomainBeforeDefault;
        private IContainer components;
        private GroupBox _RoutingGroupBox;
        private Label _NetworkInterfaceLabel;
        private TextBox _FQDNTextBox;
        private Label _FQDNLabel;
        private TextBox _DomainNameTextBox;
        private Label _DomainNameLabel;
        private TextBox _FrameRelayTextBox;
        private PictureBox _RoutingPictureBox;
        private Label _FrameRelayLabel;
        private ErrorProvider _ErrorProvider;
        private ComboBox _NetworkInterfaceComboBox;
        private ToolTip _ToolTip;
        private CheckBox _CheckBoxEnable;
        public RoutingSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the manager, from the given route when there is one, then sets tool tips and fills
        /// the fields. Reload and Dirty return early while the manager is null, but Save and
        /// SetDefaultValues do not check it, so this must run first.
        /// </summary>
        public void Initialize(RoutingManager routingManager, IObjectHolder route)
        {
            _RoutingManager = routingManager;
            // A null route makes the manager use its own parameterless Load.
            if (route == null)
            {
                _RoutingManager.Load();
            }
            else
            {
                _RoutingManager.Load(route);
            }
            _InitializeToolTip();
            Reload();
            _EnableChannel();

        }

        public void Initialize(RoutingManager routingManager)
        {
            Initialize(routingManager, null);
        }

        private void _InitializeToolTip()
        {
            _ToolTip.SetToolTip(_DomainNameTextBox, Resource.DomainNameToolTip);
            _ToolTip.SetToolTip(_DomainNameLabel, Resource.DomainNameToolTip);
            _ToolTip.SetToolTip(_FQDNTextBox, Resource.FQDNToolTip);
            _ToolTip.SetToolTip(_FQDNLabel, Resource.FQDNToolTip);
            _ToolTip.SetToolTip(_NetworkInterfaceComboBox, Resource.NetworkInterfaceToolTip);
            _ToolTip.SetToolTip(_NetworkInterfaceLabel, Resource.NetworkInterfaceToolTip);
            _ToolTip.SetToolTip(_FrameRelayTextBox, Resource.FramerelayToolTip);
            _ToolTip.SetToolTip(_FrameRelayLabel, Resource.FramerelayToolTip);
        }

        public bool EnableChannel
        {
            get { return _CheckBoxEnable.Checked; }
            set { _CheckBoxEnable.Checked = value; }
        }

        /// <summary>
        /// Copies manager values into the controls. Assigning Text and Checked fires the change
        /// handlers, so OnValueChanged is raised during a reload as well.
        /// </summary>
        public void Reload()
        {
            if (_RoutingManager == null)
            {
                return;
            }
            // The list must be refilled before the selection below, which looks the saved
            // interface up by index in it.
            _ReloadNetworkInterfaces();
            _FrameRelayTextBox.Text = _RoutingManager.FrameRalayAddress;
            _DomainNameTextBox.Text = _RoutingManager.DomainName;
            _FQDNTextBox.Text = _RoutingManager.FQDN;
            _SetNetworkInterfaceToComboBox(_RoutingManager.NetworkInterface);
            _CheckBoxEnable.Checked = _RoutingManager.EnableChannel;
            // Needed when Checked already had the manager's value: CheckedChanged then does not
            // fire, and the fields would keep their old enabled state.
            _EnableChannel();
        }

        /// <summary>
        /// Selects the saved interface, appending it when the manager's list lacks it so it still
        /// shows. An empty value returns early and leaves no selection after the Clear in
        /// _ReloadNetworkInterfaces, so the combo box Text reads empty.
        /// </summary>
        private void _SetNetworkInterfaceToComboBox(string networkInterface)
        {
            if (string.IsNullOrEmpty(networkInterface)) { return; }
            int index = _NetworkInterfaceComboBox.Items.IndexOf(networkInterface);
            if (index == -1)
            {
                index = _NetworkInterfaceComboBox.Items.Add(networkInterface);
            }
            _NetworkInterfaceComboBox.SelectedIndex = index;
        }

        private void _ReloadNetworkInterfaces()
        {
            _NetworkInterfaceComboBox.Items.Clear();
            foreach (string networkInterface in _RoutingManager.NetworkInterfaces)
            {
                _NetworkInterfaceComboBox.Items.Add(networkInterface);
            }
        }

        /// <summary>
        /// Checks if the values has changed
        /// </summary>
        public bool Dirty
        {
            // Because the combo box style is DropDownList, its Text is the selected item.
            // _IsDefaultSettings makes the whole result true after SetDefaultValues until the next
            // Save.
            get
            {
                if (_RoutingManager == null)
                {
                    return false;
                }
                return _FrameRelayTextBox.Text.CompareTo(_RoutingManager.FrameRalayAddress) != 0 ||
                        DirtyDomainName ||
                        _FQDNTextBox.Text.CompareTo(_RoutingManager.FQDN) != 0 ||
                        _NetworkInterfaceComboBox.Text.CompareTo(_RoutingManager.NetworkInterface) != 0 ||
                        _CheckBoxEnable.Checked != _RoutingManager.EnableChannel ||
                        _IsDefaultSettings;
            }
        }

        public bool DirtyDomainName
        {
            get
            {
                if (_RoutingManager == null)
                {
                    return false;
                }
                // After SetDefaultValues the manager holds the default domain, so the test
                // compares the domain shown before defaults with it. For example, "a.test" before
                // and a default of "b.test" gives true.
                if (_IsDefaultSettings)
                {
                    return _DomainBeforeDefault.CompareTo(_RoutingManager.DomainName) != 0;
                }
                return _DomainNameTextBox.Text.CompareTo(_RoutingManager.DomainName) != 0;
            }
        }

        public bool CanSave
        {
            get
            {
                bool valid = true;
                // Single & rather than && makes both validators run, so both text boxes gain or
                // lose their error icon in one pass.
                valid = valid & _ValidateDomainName() & _ValidateFQDN();
                return valid;
            }
        }

        private bool _ValidateDomainName()
        {
            return _ValidateRequiredField(_DomainNameTextBox);
        }

        /// <summary>
        /// Rejects an empty name, one over 256 characters, and any dot-separated label of 64 or
        /// more characters. A 63-character label passes and a 64-character one fails; a
        /// 256-character name is still accepted.
        /// </summary>
        private bool _ValidateFQDN()
        {
            if (string.IsNullOrEmpty(_FQDNTextBox.Text))
            {
                // Padding of -17 draws the error icon over the right edge of the text box rather
                // than beside it.
                _ErrorProvider.SetIconPadding(_FQDNTextBox, -17);
                _ErrorProvider.SetError(_FQDNTextBox, Resource.RequiredField);
                return false;
            }
            if (_FQDNTextBox.Text.Length > 256)
            {
                _ErrorProvider.SetIconPadding(_FQDNTextBox, -17);
                _ErrorProvider.SetError(_FQDNTextBox, Resource.FQDNExceedsMaximumSizeText);
                return false;
            }
            // Only label length is checked, so empty labels such as the middle one in "a..b" pass
            // this loop.
            string[] strings = _FQDNTextBox.Text.Split('.');
            if (strings != null)
            {
                for (int i = 0; i < strings.Length; i++)
                {
                    if (strings[i].Length >= 64)
                    {
                        _ErrorProvider.SetIconPadding(_FQDNTextBox, -17);
                        _ErrorProvider.SetError(_FQDNTextBox, string.Format(Resource.DomainNameExceedsMaximumSizeText, strings[i]));
                        return false;
                    }
                }
            }
            // Setting an empty message removes any icon left by an earlier failed check.
            _ErrorProvider.SetError(_FQDNTextBox, string.Empty);
            return true;
        }

        /// <summary>
        /// Any non-empty text passes, including text of only spaces, because only emptiness is
        /// tested.
        /// </summary>
        private bool _ValidateRequiredField(TextBox textBox)
        {
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                _ErrorProvider.SetError(textBox, string.Empty);
                return true;
            }
            _ErrorProvider.SetIconPadding(textBox, -17);
            _ErrorProvider.SetError(textBox, Resource.RequiredField);
            return false;
        }

        private bool _ValidateIPAddress(TextBox textBox)
        {
            // An empty box counts as valid here; only non-empty text must pass IPAddressValidator.
            if (string.IsNullOrEmpty(textBox.Text) || IPAddressValidator.IsValidIP(textBox.Text))
            {
                _ErrorProvider.SetError(textBox, string.Empty);
                return true;
            }
            _ErrorProvider.SetIconPadding(textBox, -17);
            _ErrorProvider.SetError(textBox, Resource.InvalidIPAddressFormat);
            return false;
        }
        /// <summary>
        /// Check if the domain was changed
        /// </summary>
        public bool CanSaveDomainName()
        {
            // No prompt when the domain is unchanged, the route is new, or the manager had no
            // domain yet. These are exactly the cases in which Save assigns the domain directly
            // instead of renaming users.
            if (!DirtyDomainName || IsNew || string.IsNullOrEmpty(_RoutingManager.DomainName)) { return true; }
            DialogResult result = MessageBox.Show(Resource.ChangeDomainNameQuestion, Resource.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Cancel returns false so the caller can stop the save. Yes and No both allow it and
            // differ only in the flag later passed to the rename.
            if (result == DialogResult.Cancel) { return false; }
            _ChangeEmailAddress = (result == DialogResult.Yes);
            return true;
        }

        public void Save()
        {
            // Call CanSaveDomainName before this, since the rename branch reads
            // _ChangeEmailAddress as that call left it.
            if (!Dirty) { return; }
            // An existing route with a changed domain goes through ChangeDomainNameOfUsers with
            // the old and new names instead of setting DomainName here.
            if (!string.IsNullOrEmpty(_RoutingManager.DomainName) && DirtyDomainName && !IsNew)
            {
                _RoutingManager.ChangeDomainNameOfUsers(_RoutingManager.DomainName, _DomainNameTextBox.Text, _ChangeEmailAddress);
            }
            else
            {
                _RoutingManager.DomainName = _DomainNameTextBox.Text;
            }
            _RoutingManager.FrameRalayAddress = _FrameRelayTextBox.Text;
            _RoutingManager.FQDN = _FQDNTextBox.Text;
            _RoutingManager.NetworkInterface = _NetworkInterfaceComboBox.Text;
            _RoutingManager.EnableChannel = _CheckBoxEnable.Checked;
            _RoutingManager.Save();
            // Reached only after the manager saved, so if Save throws, Dirty stays true.
            _IsDefaultSettings = false;
            if (_NeedToReloadControlValues)
            {
                Reload();
            }
        }

        public bool NeedToReloadControlValues
        {
            get { return _NeedToReloadControlValues; }
            set { _NeedToReloadControlValues = value; }
        }

        /// <summary>
        /// Reload then shows the defaults, and because _IsDefaultSettings is set, Dirty is true
        /// until the next Save. The channel is switched on whatever the defaults contain.
        /// </summary>
        public void SetDefaultValues()
        {
            // Only the first call captures the domain; otherwise a second call would store the
            // default domain that the first call put in the box.
            if (string.IsNullOrEmpty(_DomainBeforeDefault))
            {
                _DomainBeforeDefault = _DomainNameTextBox.Text;
            }
            _RoutingManager.InitializeByDefaultValues();
            _RoutingManager.EnableChannel = true;
            _IsDefaultSettings = true;
            Reload();
        }

        public event EventHandler OnValueChanged;

        private void _FireOnValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged(this, EventArgs.Empty);
            }
        }

        private void _DomainNameTextBox_TextChanged(object sender, EventArgs e)
        {
            _FireOnValueChanged();
        }

        private void _FQDNTextBox_TextChanged(object sender, EventArgs e)
        {
            // Editing clears the FQDN error at once, while the domain box keeps its error icon
            // until the next validation.
            _ErrorProvider.SetError(_FQDNTextBox, string.Empty);
            _FireOnValueChanged();
        }

        private void _RefuseMessageNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            _FireOnValueChanged();
        }

        private void _FrameRelayTextBox_TextChanged(object sender, EventArgs e)
        {
            _FireOnValueChanged();
        }

        private void _NetworkInterfaceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _FireOnValueChanged();
        }

        private void _RefuseMessageNumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData carries modifier flags, so Shift+1 or Ctrl+1 fall outside these ranges and
            // raise no event. Only plain digits, Back and Delete raise it.
            if ((e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9) ||
                (e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9) ||
                (e.KeyData == Keys.Back || e.KeyData == Keys.Delete))
            {
                _FireOnValueChanged();
            }
        }
        public bool IsNew { get; set; }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            _FireOnValueChanged();
            // Enables or disables the four fields to match the check box.
            _EnableChannel();
        }

        private void _EnableChannel()
        {
            _EnableControls(_CheckBoxEnable.Checked);
        }

        private void _EnableControls(bool enabled)
        {
            _DomainNameTextBox.Enabled = enabled;
            _FQDNTextBox.Enabled = enabled;
            _FrameRelayTextBox.Enabled = enabled;
            _NetworkInterfaceComboBox.Enabled = enabled;
        }

        /// <summary>
        /// Replaces the default layout with the shared engine below, so the direct children of this
        /// control are placed only by its Layout method.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get { return RoutingSettingsControl.RoutingSettingsControlLayoutEngine.Instance; }
        }

        class RoutingSettingsControlLayoutEngine : LayoutEngine
        {
        /// <summary>
        /// Lazily created single instance shared by every RoutingSettingsControl; the engine has no
        /// instance fields, so sharing it carries no state between controls.
        /// </summary>
        private static RoutingSettingsControlLayoutEngine _Instance;
        public static RoutingSettingsControlLayoutEngine Instance
        {
            get
            {
                if (_Instance == null) { _Instance = new RoutingSettingsControlLayoutEngine(); }
                return _Instance;
            }
        }

        /// <summary>
        /// Returns false without moving anything when the container is not a visible
        /// RoutingSettingsControl. The DPI is read through a Graphics object created on each pass.
        /// </summary>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            RoutingSettingsControl settingsControl = container as RoutingSettingsControl;
            if (settingsControl == null || !settingsControl.Visible)
            {
                return false;
            }
            int dpiX = 0;
            using (System.Drawing.Graphics graphics = settingsControl.CreateGraphics())
            {
                dpiX = (int)graphics.DpiX;
            }

            // Base offsets for 96 DPI. At 120 DPI the text column moves from 121 to 151, and above
            // 120 DPI (for example 144) it moves to 171.
            int statusPictureLeft = 3;
            int statusPictureTop = 3;
            int controlLeft = 6;
            int textBoxLeft = 121;
            if (dpiX == 120)
            {
                textBoxLeft += 30;
            }
            else if (dpiX > 120)
            {
                textBoxLeft += 50;
            }
            settingsControl._RoutingPictureBox.SetBounds(statusPictureLeft, statusPictureTop,
                settingsControl._RoutingPictureBox.Width,
                settingsControl._RoutingPictureBox.Height);
            // The group box starts 70 pixels right of the picture (75 at 120 DPI, 85 above it) and
            // fills the rest of the width and the full height.
            int serverGroupBoxLeft = settingsControl._RoutingPictureBox.Width + 70;
            if (dpiX == 120)
            {
                serverGroupBoxLeft += 5;
            }
            else if (dpiX > 120)
            {
                serverGroupBoxLeft += 15;
            }
            int serverGroupBoxWidth = settingsControl.Width - serverGroupBoxLeft;
            settingsControl._RoutingGroupBox.SetBounds(serverGroupBoxLeft, 0, serverGroupBoxWidth, settingsControl.Height);

            // Labels sit 2 pixels lower than their text boxes so the text lines up. These
            // coordinates are relative to the group box, because the fields are its children.
            int lineTop = 22;
            int textBoxTop = 20;
            settingsControl._DomainNameLabel.SetBounds(controlLeft, lineTop, settingsControl._DomainNameLabel.Width, settingsControl._DomainNameLabel.Height);
            settingsControl._DomainNameTextBox.SetBounds(textBoxLeft, textBoxTop, settingsControl._DomainNameTextBox.Width, settingsControl._DomainNameTextBox.Height);
            // At 96 DPI the rows start at 22, 47, 72 and 97. At 120 DPI the FQDN row gets 7 extra
            // pixels and later rows 32 each, giving 22, 54, 86 and 118.
            lineTop += 25; textBoxTop += 25;
            if (dpiX == 120)
            {
                lineTop += 7;
                textBoxTop += 7;
            }
            else if (dpiX > 120)
            {
                lineTop += 12;
                textBoxTop += 12;
            }
            settingsControl._FQDNLabel.SetBounds(controlLeft, lineTop, settingsControl._FQDNLabel.Width,
                                            settingsControl._FQDNLabel.Height);
            settingsControl._FQDNTextBox.SetBounds(textBoxLeft, textBoxTop, settingsControl._FQDNTextBox.Width,
                                              settingsControl._FQDNTextBox.Height);

            if (dpiX >= 120)
            {
                lineTop += 32; textBoxTop += 32;
            }
            else
            {
                lineTop += 25; textBoxTop += 25;
            }
            settingsControl._NetworkInterfaceLabel.SetBounds(controlLeft, lineTop,
                                            settingsControl._NetworkInterfaceLabel.Width,
                                            settingsControl._NetworkInterfaceLabel.Height);
            settingsControl._NetworkInterfaceComboBox.SetBounds(textBoxLeft, textBoxTop, settingsControl._NetworkInterfaceComboBox.Width,
                                              settingsControl._NetworkInterfaceComboBox.Height);

            if (dpiX >= 120)
            {
                lineTop += 32; textBoxTop += 32;
            }
            else
            {
                lineTop += 25; textBoxTop += 25;
            }
            settingsControl._FrameRelayLabel.SetBounds(controlLeft, lineTop,
                                            settingsControl._FrameRelayLabel.Width,
                                            settingsControl._FrameRelayLabel.Height);
            settingsControl._FrameRelayTextBox.SetBounds(textBoxLeft, textBoxTop, settingsControl._FrameRelayTextBox.Width,
                                              settingsControl._FrameRelayTextBox.Height);

            // The check box goes 54 pixels below the picture's top, plus 15 above 120 DPI: that
            // puts it at 57 for 96 or 120 DPI and at 72 for 144 DPI.
            statusPictureTop = statusPictureTop + 54;
            if (dpiX > 120)
            {
                statusPictureTop += 15;
            }
            settingsControl._CheckBoxEnable.SetBounds(statusPictureLeft, statusPictureTop, settingsControl._CheckBoxEnable.Width, settingsControl._CheckBoxEnable.Height);
            return true;
        }
        }

        public void Cancel()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider and ToolTip, so they are disposed with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their change handlers. Sizes and texts come from the
        /// resource file, while positions are then set by the layout engine.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingSettingsControl));
            this._RoutingGroupBox = new System.Windows.Forms.GroupBox();
            this._NetworkInterfaceComboBox = new System.Windows.Forms.ComboBox();
            this._FrameRelayLabel = new System.Windows.Forms.Label();
            this._NetworkInterfaceLabel = new System.Windows.Forms.Label();
            this._FQDNTextBox = new System.Windows.Forms.TextBox();
            this._FQDNLabel = new System.Windows.Forms.Label();
            this._DomainNameTextBox = new System.Windows.Forms.TextBox();
            this._DomainNameLabel = new System.Windows.Forms.Label();
            this._FrameRelayTextBox = new System.Windows.Forms.TextBox();
            this._CheckBoxEnable = new System.Windows.Forms.CheckBox();
            this._RoutingPictureBox = new System.Windows.Forms.PictureBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._RoutingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._RoutingPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _RoutingGroupBox
            // 
            resources.ApplyResources(this._RoutingGroupBox, "_RoutingGroupBox");
            this._RoutingGroupBox.Controls.Add(this._NetworkInterfaceComboBox);
            this._RoutingGroupBox.Controls.Add(this._FrameRelayLabel);
            this._RoutingGroupBox.Controls.Add(this._NetworkInterfaceLabel);
            this._RoutingGroupBox.Controls.Add(this._FQDNTextBox);
            this._RoutingGroupBox.Controls.Add(this._FQDNLabel);
            this._RoutingGroupBox.Controls.Add(this._DomainNameTextBox);
            this._RoutingGroupBox.Controls.Add(this._DomainNameLabel);
            this._RoutingGroupBox.Controls.Add(this._FrameRelayTextBox);
            this._RoutingGroupBox.Name = "_RoutingGroupBox";
            this._RoutingGroupBox.TabStop = false;
            // 
            // _NetworkInterfaceComboBox
            // 
            resources.ApplyResources(this._NetworkInterfaceComboBox, "_NetworkInterfaceComboBox");
            this._NetworkInterfaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._NetworkInterfaceComboBox.FormattingEnabled = true;
            this._NetworkInterfaceComboBox.Name = "_NetworkInterfaceComboBox";
            this._NetworkInterfaceComboBox.SelectedIndexChanged += new System.EventHandler(this._NetworkInterfaceComboBox_SelectedIndexChanged);
            // 
            // _FrameRelayLabel
            // 
            resources.ApplyResources(this._FrameRelayLabel, "_FrameRelayLabel");
            this._FrameRelayLabel.Name = "_FrameRelayLabel";
            // 
            // _NetworkInterfaceLabel
            // 
            resources.ApplyResources(this._NetworkInterfaceLabel, "_NetworkInterfaceLabel");
            this._NetworkInterfaceLabel.Name = "_NetworkInterfaceLabel";
            // 
            // _FQDNTextBox
            // 
            resources.ApplyResources(this._FQDNTextBox, "_FQDNTextBox");
            this._FQDNTextBox.Name = "_FQDNTextBox";
            this._FQDNTextBox.TextChanged += new System.EventHandler(this._FQDNTextBox_TextChanged);
            // 
            // _FQDNLabel
            // 
            resources.ApplyResources(this._FQDNLabel, "_FQDNLabel");
            this._FQDNLabel.Name = "_FQDNLabel";
            // 
            // _DomainNameTextBox
            // 
            resources.ApplyResources(this._DomainNameTextBox, "_DomainNameTextBox");
            this._DomainNameTextBox.Name = "_DomainNameTextBox";
            this._DomainNameTextBox.TextChanged += new System.EventHandler(this._DomainNameTextBox_TextChanged);
            // 
            // _DomainNameLabel
            // 
            resources.ApplyResources(this._DomainNameLabel, "_DomainNameLabel");
            this._DomainNameLabel.Name = "_DomainNameLabel";
            // 
            // _FrameRelayTextBox
            // 
            resources.ApplyResources(this._FrameRelayTextBox, "_FrameRelayTextBox");
            this._FrameRelayTextBox.Name = "_FrameRelayTextBox";
            this._FrameRelayTextBox.TextChanged += new System.EventHandler(this._FrameRelayTextBox_TextChanged);
            // 
            // _CheckBoxEnable
            // 
            resources.ApplyResources(this._CheckBoxEnable, "_CheckBoxEnable");
            this._CheckBoxEnable.Name = "_CheckBoxEnable";
            this._CheckBoxEnable.UseVisualStyleBackColor = true;
            this._CheckBoxEnable.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // _RoutingPictureBox
            // 
            resources.ApplyResources(this._RoutingPictureBox, "_RoutingPictureBox");
            this._RoutingPictureBox.Image = Resource.server_to_client;
            this._RoutingPictureBox.Name = "_RoutingPictureBox";
            this._RoutingPictureBox.TabStop = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // RoutingSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RoutingPictureBox);
            this.Controls.Add(this._RoutingGroupBox);
            this.Controls.Add(this._CheckBoxEnable);
            this.Name = "RoutingSettingsControl";
            this._RoutingGroupBox.ResumeLayout(false);
            this._RoutingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._RoutingPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
