/*
 * Hosts the property editor for one mail server channel: once activated, it reads the channel's
 * type, certificate, port, IPv6 flag, enabled flag and display name from ObjectHolder into the
 * controls, then reports user edits through the base class's ProcessValueChanged and
 * ProcessStringValueChanged. Activation first looks up the "InternetMail transport" external
 * module and disables the whole control unless that module exists and is started. The _Loading
 * flag is set only while _LoadForm fills the controls, so change handlers skip reporting for
 * existing objects during that time. The baseline fields supply the "old" value in each change
 * report and are refreshed by SaveCompleted. Derived classes supply the channel type list, the
 * name format and extra type-specific behaviour through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.InternetMail;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using String = System.String;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ServerChannelPropertyFormBase : BasePropertiesControl
    {
        /// <summary>
        /// Property tag for the channel's display name; the name text box writes it and _LoadForm
        /// reads it for existing objects.
        /// </summary>
        public static TPropertyTag DisplayNameTag = PropertyTag.FromUInt32(0x3001001E);
        /// <summary>
        /// True only inside _LoadForm and reset in its finally block, so an exception or early
        /// return still clears it. Handlers test "_Loading &amp;&amp; !IsNewObject", so a new
        /// object still reports the values that loading puts into its controls.
        /// </summary>
        protected bool _Loading;
        /// <summary>
        /// _Port, _Type, _UseIPv6 and _EnabledChannel hold the last loaded or saved values. They
        /// are passed as the previous value to ProcessValueChanged and are refreshed from the
        /// controls in SaveCompleted.
        /// </summary>
        int _Port;
        ChannelType _Type;
        bool _UseIPv6;
        bool _EnabledChannel;
        /// <summary>
        /// Remembers the certificate picked under Secure and under STARTTLS, so switching the type
        /// away and back restores it. A null value means no certificate was chosen.
        /// </summary>
        SertificateDescriptionItem _LastSelectedSSL;
        SertificateDescriptionItem _LastSelectedTSL;

        public ServerChannelPropertyFormBase()
        {
            InitializeComponent();
            // Designer texts are replaced with Resource strings here. The context menu Click
            // handler is wired in this constructor because InitializeComponent does not attach it.
            toolTip1.SetToolTip(_RemoveSertificateButton, Resource.RemoveSertificateText);
            groupBox1.Text = Resource.ChannelSettings;
            _IPv6CheckBox.Text = Resource.UseIPv6;
            _ChannelSertificateLable.Text = Resource.Sertificate;
            _ChannelTypeLable.Text = Resource.Type;
            _DescriptionLable.Text = Resource.Description;
            _ResetSertificateMenuItem.Text = Resource.RemoveSertificateText;
            label4.Text = Resource.Port;
            label1.Text = Resource.Name;
            _CheckBoxEnableChannel.Text = Resource.EnableChannel;
            _ResetSertificateMenuItem.Click += _ResetSertificateMenuItem_Click;
        }

        protected override void ActivateRoutine()
        {
            // Makes activation run once: later calls return before the module check and the form
            // load.
            if (this.Activated)
            {
                return;
            }
            base.ActivateRoutine();

            ExternalModuleInformation module = null;
            try
            {
                // An ExternalModulesException from the lookup is shown as a warning and leaves the
                // control disabled, and the form is never loaded.
                module = ObjectHolder.Session.ExternalModuleManager.GetExternalModuleByName("InternetMail transport");
            }
            catch (ExternalModulesException ex)
            {
                MessageBox.Show(ex.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Enabled = false;
                return;
            }

            if (module == null)
            {
                MessageBox.Show(Resource.ExternalModuleNotStarted, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Enabled = false;
                return;
            }
            // A missing module and a module that is not Started get the same message and the same
            // disabled state; only a Started module reaches _LoadForm.
            if (module.Status != ExternalModuleInformation.StatusEnum.Started)
            {
                MessageBox.Show(Resource.ExternalModuleNotStarted, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Enabled = false;
                return;
            }
            _LoadForm();
        }

        void _LoadForm()
        {
            _Loading = true;
            try
            {
                // Called with the four channel attribute tags before any of them is read below.
                ObjectHolder.ReSetFetchedAttributes(Channel.Attributes.ChannelType.Tag, Channel.Attributes.ChannelCertificate.Tag, Channel.Attributes.Port.Tag, Channel.Attributes.UseIpv6.Tag);

                // With no arguments the base implementation binds an empty array, so the channel
                // types listed come from an override.
                PopulateChannelTypeComboBox();

                IObjectPropertyHolder propHolder = ObjectHolder[Channel.Attributes.ChannelType.Tag];
                // Stays -1 when the attribute is absent. Any value that Enum.IsDefined rejects
                // leaves both _Type and the selection at PLAIN.
                int channelType = -1;
                if (propHolder.Exists)
                {
                    channelType = propHolder.ShortValue;
                }
                _Type = ChannelType.PLAIN;
                ChannelType localType = ChannelType.PLAIN;

                if (Enum.IsDefined(typeof(ChannelType), channelType))
                {
                    _Type = localType = (ChannelType)channelType;
                }

                // This raises SelectedIndexChanged, which returns early for existing objects, so
                // the certificate fields are updated by the direct call that follows.
                _ChannelTypeComboBox.SelectedItem = localType;

                // Runs before the certificate list is bound further down, so its selection restore
                // only acts if the combo box already has items.
                UpdateSertificateFields(localType);

                propHolder = ObjectHolder[Channel.Attributes.ChannelCertificate.Tag];
                // The stored certificate name is compared with each available certificate's Name
                // by exact, case-sensitive string equality.
                string ccertificate = String.Empty;
                if (propHolder.Exists)
                {
                    ccertificate = propHolder.StringValue;
                }
                // Takes the list of available certificates from the transport module's
                // ChannelsSupplier. The holder is disposed when the block ends.
                using (InterfaceHolder<IChannelsSupplier> channelsSupllier = new InterfaceHolder<IChannelsSupplier>(ObjectHolder.Session, "InternetMail transport", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ChannelsSupplier"))
                {
                    ServerSertificateDescription[] sertificates = channelsSupllier.Interface.ExistsSertificates;
                    SertificateDescriptionItem[] sertificatesDisplay = new SertificateDescriptionItem[sertificates.Length];
                    SertificateDescriptionItem selectedSertificate = null;

                    // If several certificates share the stored name, the later match overwrites
                    // the earlier one, so the last match is selected.
                    for (int i = 0; i < sertificatesDisplay.Length; i++)
                    {
                        sertificatesDisplay[i] = new SertificateDescriptionItem(sertificates[i]);
                        if (ccertificate == sertificates[i].Name)
                        {
                            selectedSertificate = sertificatesDisplay[i];
                        }
                    }

                    // Binding the DataSource can move the selection, and the explicit assignment
                    // below then sets the final one. The certificate SelectedIndexChanged handler
                    // has no _Loading check, so these changes run it during load as well.
                    _ChannelSertificateComboBox.DataSource = sertificatesDisplay;
                    if (selectedSertificate != null)
                    {
                        _ChannelSertificateComboBox.SelectedItem = selectedSertificate;
                    }
                    else
                    {
                        _ChannelSertificateComboBox.SelectedIndex = -1;
                    }
                    // Seeds only the memory slot of the loaded type; the other slot stays null
                    // until the user picks a certificate under that type.
                    if (_Type == ChannelType.Secure)
                    {
                        _LastSelectedSSL = _ChannelSertificateComboBox.SelectedItem as SertificateDescriptionItem;
                        
                    }
                    else if (_Type == ChannelType.STARTTLS)
                    {
                        _LastSelectedTSL = _ChannelSertificateComboBox.SelectedItem as SertificateDescriptionItem;
                    }
                   
                }

                propHolder = ObjectHolder[Channel.Attributes.Port.Tag];
                // When no port is stored, _Port stays 0 and the text box is left as it is, so
                // CanSave rejects an empty port.
                if (propHolder.Exists)
                {
                    _Port = propHolder.IntValue;
                    PopulatePortTextBox(_Port);
                }

                propHolder = ObjectHolder[Channel.Attributes.UseIpv6.Tag];
                if (propHolder.Exists)
                {
                    _UseIPv6 = propHolder.BoolValue;
                    PopulateIPv6CheckBox(_UseIPv6);
                }
                else
                {
                    _UseIPv6 = false;
                    PopulateIPv6CheckBox(_UseIPv6);
                }
                // New objects get a generated unique name, while existing ones show their stored
                // display name, or an empty string when none exists.
                if (IsNewObject)
                {
                    PopulateNameTextBox();
                }
                else
                {
                    propHolder = ObjectHolder[DisplayNameTag];

                    string name = string.Empty;
                    if (propHolder.Exists)
                    {
                        name = propHolder.StringValue;
                    }

                    _NameTextBox.Text = name;
                }
                if (IsNewObject)
                {
                    // A new object starts enabled. Because new objects are not filtered by
                    // _Loading, the CheckedChanged handler reports the change from _EnabledChannel
                    // (false) to true, provided the box was unchecked before.
                    _CheckBoxEnableChannel.Checked = true;
                    return;
                }
                propHolder = ObjectHolder[Channel.Attributes.Enabled.Tag];
                if (propHolder.Exists)
                {
                    _EnabledChannel = propHolder.BoolValue;
                    // PopulateEnableChannel raises CheckedChanged when the value differs, which
                    // updates the controls' enabled state even though reporting is skipped during
                    // load.
                    PopulateEnableChannel(_EnabledChannel);
                    return;
                }
                else
                {
                    _EnabledChannel = false;
                    PopulateEnableChannel(_EnabledChannel);
                }
            }
            finally
            {
                _Loading = false;
            }
        }

        /// <summary>
        /// Builds "GetName() formatted with sibling count + 1" and increases the number until no
        /// sibling has that name. For example, with the format "Channel {0}" and siblings Channel
        /// 1, Channel 2 and Channel 4: index 3 becomes 4, "Channel 4" is taken, and the result is
        /// "Channel 5".
        /// </summary>
        void PopulateNameTextBox()
        {
            IObjectHolder parent = ObjectHolder.Parent;
            string name = String.Empty;

            // Without a parent there are no siblings to query, and the text box keeps its current
            // text.
            if (parent == null)
            {
                return;
            }
            using (IObjectContainer siblingsContainer = parent[ObjectHolder.ParentContainerAttribute.Tag].OpenChildrenObjectsContainer())
            {
                IObjectHolder[] siblings = siblingsContainer.QueryObjects(0, false);

                int index = siblings.Length;
                string name2 = String.Format(GetName(), ++index);

                if (siblings.Length > 0)
                {
                    // The dictionary serves only as a set of names; indexer assignment lets
                    // duplicate sibling names overwrite instead of throwing.
                    Dictionary<string, object> existingNames = new Dictionary<string, object>(siblings.Length);
                    foreach (IObjectHolder child in siblings)
                    {
                        existingNames[child.DisplayName] = null;
                    }
                    name = DetermDisplayName(existingNames, name2, index);

                }
                else
                {
                    name = name2;
                }
            }
            _NameTextBox.Text = name;
        }

        /// <summary>
        /// Recurses once for each consecutive taken name, adding one to index on every call, and
        /// returns the first formatted name that no sibling has.
        /// </summary>
        string DetermDisplayName(Dictionary<string, object> existingNames, string displayName, int index)
        {
            if (existingNames.TryGetValue(displayName, out object value))
            {
                displayName = String.Format(GetName(), ++index);
                return DetermDisplayName(existingNames, displayName, index);
            }
            return displayName;
        }

        /// <summary>
        /// Format string for generated names; {0} receives the sibling-based number.
        /// </summary>
        protected virtual string GetName()
        {
            return string.Empty;
        }

        protected virtual void PopulateChannelTypeComboBox(params object[] values)
        {
            // The params array becomes the combo box's DataSource, so the items must be
            // ChannelType values for the casts elsewhere to work.
            _ChannelTypeComboBox.DataSource = values;
        }

        /// <summary>
        /// Called after the new type is chosen and before the certificate fields are updated and
        /// the change is reported; the base implementation does nothing.
        /// </summary>
        protected virtual void OnChannelTypeComboBoxSelectedIndexChanged(ChannelType newValue)
        {

        }

        protected virtual void PopulatePortTextBox(int port)
        {
            _TextBoxPort.Text = port.ToString();
        }

        protected virtual void PopulateIPv6CheckBox(bool useIPv6)
        {
            _IPv6CheckBox.Checked = useIPv6;
        }

        protected virtual void PopulateEnableChannel(bool enableChannel)
        {
            _CheckBoxEnableChannel.Checked = enableChannel;
        }

        private void _ResetSertificateMenuItem_Click(object sender, EventArgs e)
        {
            RemoveSertificate();
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // For existing objects, name changes made while loading are neither validated nor
            // reported.
            if (_Loading && !IsNewObject) return;

            if (String.IsNullOrEmpty(_NameTextBox.Text))
            {
                _ErrorProvider.SetError(_NameTextBox, Resource.ProtocolHasNoName);
                // A negative padding places the error icon inside the right edge of the text box.
                _ErrorProvider.SetIconPadding(_NameTextBox, -18);
            }
            else
            {
                // Clear removes every error this provider shows, including any on the port and
                // certificate fields.
                _ErrorProvider.Clear();
            }

            ProcessStringValueChanged(_NameTextBox, DisplayNameTag);
        }

        private void _ChannelTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection there is no ChannelType to unbox, so the handler stops.
            if (_ChannelTypeComboBox.SelectedIndex == -1) return;

            if (_Loading && !IsNewObject) return;

            ChannelType newChannelType = (ChannelType)_ChannelTypeComboBox.SelectedItem;

            OnChannelTypeComboBoxSelectedIndexChanged(newChannelType);

            UpdateSertificateFields(newChannelType);

            // The old value passed is the baseline _Type, not the previous selection, so several
            // switches are still compared with the loaded or saved type.
            ProcessValueChanged(Channel.Attributes.ChannelType.Tag, (short)_Type, (short)newChannelType);
        }

        /// <summary>
        /// Lets derived classes set the port. This raises TextChanged, which reports the new port
        /// unless an existing object is still loading.
        /// </summary>
        protected void SetPort(int port)
        {
            _TextBoxPort.Text = port.ToString();
        }

        private void _ChannelSertificateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The remove button and menu item are enabled only while the combo box shows a
            // certificate name.
            _RemoveSertificateButton.Enabled = _ResetSertificateMenuItem.Enabled = !String.IsNullOrEmpty(_ChannelSertificateComboBox.Text);
            SertificateDescriptionItem desc = _ChannelSertificateComboBox.SelectedItem as SertificateDescriptionItem;
            string name;
            string description;
            if (desc == null)
            {
                name = description = String.Empty;
                // A missing certificate is flagged only for Secure and STARTTLS channels; for
                // other types the empty choice is simply reported.
                if ((ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.Secure
                    || (ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.STARTTLS)
                {
                    _ErrorProvider.SetError(_ChannelSertificateComboBox, Resource.SertificateDoseNotSet);
                    _ErrorProvider.SetIconPadding(_ChannelSertificateComboBox, -32);
                }
            }
            else
            {
                name = desc.DisplayName;
                description = desc.Description;
                _ErrorProvider.Clear();
            }

            // The change is reported under the string key "ChannelCertificate" with the display
            // name, or an empty string when nothing is selected.
            ProcessStringValueChanged(name, "ChannelCertificate");
            _DescriptionTetxBox.Text = description;

            // Stores desc even when it is null, so clearing the certificate under a type is
            // remembered as "none" for that type.
            if ((ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.Secure)
            {
                _LastSelectedSSL = desc;
                return;
            }
            if ((ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.STARTTLS)
            {
                _LastSelectedTSL = desc;
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            int port;
            // An unparsable port leaves the previous _Port as the baseline.
            if (Int32.TryParse(_TextBoxPort.Text, out port))
            {
                _Port = port;
            }
            // Baselines now match what was saved, so later edits are compared with the saved
            // state.
            _Type = (ChannelType)_ChannelTypeComboBox.SelectedItem;
            _UseIPv6 = _IPv6CheckBox.Checked;
            _EnabledChannel = _CheckBoxEnableChannel.Checked;
        }

        /// <summary>
        /// Checks run in order: name, port, certificate, unique name, then the base class. For
        /// example, "0" and "70000" parse but fall outside 1 to 65535, and "99999999999" fails to
        /// parse, so each is rejected with the port error.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                string name = _NameTextBox.Text.Trim();
                // A blank or whitespace-only name blocks saving without a new message; the name
                // handler already shows the empty-name error.
                if (String.IsNullOrEmpty(name))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(_TextBoxPort.Text))
                {
                    _ErrorProvider.SetError(_TextBoxPort, Resource.PortValueError);
                    return false;
                }

                int number;

                if (Int32.TryParse(_TextBoxPort.Text, out number))
                {
                    if (number > 65535 || number < 1)
                    {
                        _ErrorProvider.SetError(_TextBoxPort, Resource.PortValueError);
                        return false;
                    }
                    _ErrorProvider.SetError(_TextBoxPort, string.Empty);
                }
                else
                {
                    _ErrorProvider.SetError(_TextBoxPort, Resource.PortValueError);
                    return false;
                }
                // A missing certificate blocks saving only for Secure and STARTTLS channels.
                if (_ChannelSertificateComboBox.SelectedItem == null)
                {
                    if ((ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.Secure
                        || (ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.STARTTLS)
                    {
                        _ErrorProvider.SetError(_ChannelSertificateComboBox, Resource.SertificateDoseNotSet);
                        _ErrorProvider.SetIconPadding(_ChannelSertificateComboBox, -32);
                        return false;
                    }
                };
                // Shows a message box and refuses to save when a sibling already has this name.
                if (this.WhereThereSuchName() > 0)
                {
                    MessageBox.Show(this, String.Format(Resource.ProtocolAlreadyExist, name), MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Counts objects in the same parent container whose DisplayName equals the trimmed name.
        /// An unchanged name returns 0, so the object does not count itself.
        /// </summary>
        private int WhereThereSuchName()
        {
            string name = _NameTextBox.Text.Trim();
            if (name != this.ObjectHolder.DisplayName)
            {
                IObjectHolder objHoldParent = this.ObjectHolder.Parent;
                return this.ObjectHolder.Session.ObjectDataManager.GetChildrenCount(objHoldParent.Id, this.ObjectHolder.ParentContainerAttribute.Tag, new TableRestrictionHelper(DS.resAND.ConstVal, new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, name, DS.relopEQ.ConstVal)).GetTableRestriction());
            }
            return 0;
        }

        private void _PortNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            

        }

        private void _IPv6CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading && !IsNewObject) return;

            // Reports against the baseline _UseIPv6, not the checkbox's previous state.
            ProcessValueChanged(Channel.Attributes.UseIpv6.Tag, _UseIPv6, _IPv6CheckBox.Checked);
        }

        private void _RemoveSertificateButton_Click(object sender, EventArgs e)
        {
            RemoveSertificate();
        }

        private void RemoveSertificate()
        {
            // Clearing the index raises the selection handler, which reports an empty certificate
            // name and flags the error for Secure and STARTTLS channels.
            _ChannelSertificateComboBox.SelectedIndex = -1;
        }

        private void _ChannelSertificateComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key clears the certificate like the button and the menu item.
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSertificate();
            }
        }

        /// <summary>
        /// PLAIN disables the certificate controls and clears their selection; other types enable
        /// them and restore the certificate remembered for that type.
        /// </summary>
        private void UpdateSertificateFields(ChannelType serverChannelType)
        {
            bool isStandart = serverChannelType == ChannelType.PLAIN;
            bool isZeroIndividual = serverChannelType == ChannelType.PLAIN;

            _ChannelSertificateLable.Enabled =
            _ChannelSertificateComboBox.Enabled =
            _DescriptionLable.Enabled = !isStandart;

            // Removes a leftover "certificate not set" error when switching to PLAIN, which needs
            // no certificate.
            if ((isZeroIndividual || isStandart) && !String.IsNullOrEmpty(_ErrorProvider.GetError(_ChannelSertificateComboBox)))
            {
                _ErrorProvider.SetError(_ChannelSertificateComboBox, string.Empty);
            }

            if (isStandart)
            {
                _ChannelSertificateComboBox.SelectedIndex = -1;
            }
            else
            {
                // Restores the remembered item. A null memory leaves nothing selected, which makes
                // the selection handler show the missing-certificate error.
                if (_ChannelSertificateComboBox.Items.Count > 0)
                {
                    if ((ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.Secure)
                    {
                        _ChannelSertificateComboBox.SelectedItem = _LastSelectedSSL;
                        return;
                    }
                    if ((ChannelType)_ChannelTypeComboBox.SelectedItem == ChannelType.STARTTLS)
                    {
                        _ChannelSertificateComboBox.SelectedItem = _LastSelectedTSL;
                        return;
                    }
                    _ChannelSertificateComboBox.SelectedItem = 0;
                }
            }
        }

        private void _CheckBoxEnableChannel_CheckedChanged(object sender, EventArgs e)
        {
            // The enabled state of the controls is updated before the _Loading check, so it also
            // follows values set during load.
            _EnableChannelProperties();
            if (_Loading && !IsNewObject) return;

            ProcessValueChanged(Channel.Attributes.Enabled.Tag, _EnabledChannel, _CheckBoxEnableChannel.Checked);
        }

        private void _EnableChannelProperties()
        {
            bool isEnableChannel = _CheckBoxEnableChannel.Checked;
            _NameTextBox.Enabled =
            _ChannelTypeComboBox.Enabled = isEnableChannel;
            // Uses the baseline _Type rather than the current combo selection to decide whether
            // the certificate controls are toggled.
            if (_Type != ChannelType.PLAIN)
            {
                _ChannelSertificateComboBox.Enabled = isEnableChannel;
                _RemoveSertificateButton.Enabled = isEnableChannel;
            }
            _TextBoxPort.Enabled = isEnableChannel;
            _IPv6CheckBox.Enabled = isEnableChannel;
        }

        /// <summary>
        /// Reflects the checkbox directly, including unsaved changes.
        /// </summary>
        public bool EnabledChannel
        {
            get { return _CheckBoxEnableChannel.Checked; }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (_Loading && !IsNewObject) return;

            int port;
            // Text that does not parse, such as an empty box, returns without changing the error
            // state or reporting anything; CanSave catches it later.
            if (!Int32.TryParse(_TextBoxPort.Text, out port))
            {
                return;
            }
            // An out-of-range value such as 70000 gets an error icon but is still reported below.
            if (port > 65535 || port < 1 || String.IsNullOrEmpty(_TextBoxPort.Text))
            {
                _ErrorProvider.SetError(_TextBoxPort, Resource.PortValueError);
            }
            else
            {
                _ErrorProvider.SetError(_TextBoxPort, string.Empty);
            }

            ProcessValueChanged(Channel.Attributes.Port.Tag, _Port, port);
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            // Blocks letters, symbols, whitespace and punctuation, so '-' and '+' are rejected
            // while digits and control keys such as Backspace pass. Pasted text does not go
            // through KeyPress and is handled by the parsing in textBox1_TextChanged and CanSave.
            e.Handled = char.IsLetter(key) || char.IsSymbol(key) || char.IsWhiteSpace(key) || char.IsPunctuation(key);
        }

    }
}
