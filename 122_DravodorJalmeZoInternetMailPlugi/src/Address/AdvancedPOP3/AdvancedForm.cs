/*
 * Property page that edits an external POP3 account's ports, connection types, authentication
 * type, download limit and POP3 deletion setting. It reads these values from the base class's
 * ObjectHolder and writes each user edit back through ProcessValueChanged or ProcessValueDeleted.
 * ActivateRoutine fills the controls while _Loading is set, so the change handlers wired in
 * InitializeComponent return early instead of echoing loaded values back. After loading, a new
 * object gets default ports from _UseDefaults, and those assignments pass through the port
 * handlers and are stored. The connection type choices drive the port defaults through two lazily
 * built lookup tables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings;
using Dravodor.InternetMail.Authentication;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3
{
    internal class AdvancedForm : global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
    {
        /// <summary>
        /// Equals the type name, AdvancedForm, and AdvancedFormInfo returns the same value, so the
        /// host can match the info object to this form.
        /// </summary>
        public static readonly string UniqueName = typeof(AdvancedForm).Name;
        /// <summary>
        /// Bit flags let _UseDefaults reset one protocol or both, and All is 0x03.
        /// </summary>
        [Flags]
        public enum DefaultsFlags
        {
            POP3 = 0x01,
            SMTP = 0x02,

            All = POP3 | SMTP
        }
        private GroupBox _GroupBoxAdvanced;
        private CheckBox _CheckBoxAllowDeletionViaPOP3;
        private NumericUpDown _MaximumCountOfMessagesToDownload;
        private Label label4;
        private Label label5;
        private Label _LabelAuthType;
        private ComboBox _ComboBoxAuthType;
        /// <summary>
        /// True only while ActivateRoutine copies stored values into controls, and every change
        /// handler except the deletion check box returns early while it is set.
        /// </summary>
        private bool _Loading;

        /// <summary>
        /// Lazily filled caches behind ChannelTypeToSMTPPort and ChannelTypeToPOP3Port, null until
        /// first read.
        /// </summary>
        private Dictionary<Dravodor.InternetMail.ChannelType, int> _ChannelTypeToSMTPPort;
        private Dictionary<Dravodor.InternetMail.ChannelType, int> _ChannelTypeToPOP3Port;
        private GroupBox groupBox1;
        private Label label1;
        private NumericUpDown _POP3PortNumericUpDown;
        private Button _DefaultsButton;
        private CheckBox _UsePOP3SSLCheckBox;
        private Label label2;
        private NumericUpDown _SMTPPortNumericUpDown;
        private Label label3;
        private ComboBox _SMTPConnectionComboBox;

        public AdvancedForm()
        {
            InitializeComponent();
        }

        public override System.Drawing.Icon FormIcon
        {
            get
            {
                // Rebuilt from the resource image at 16 pixels on every read rather than taken
                // from base.FormIcon.
                return global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.MakeIconFromImage(Resource.ServerAdvanced, 16, true);
            }
            set
            {
                base.FormIcon = value;
            }
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        protected override void ActivateRoutine()
        {
            // Set before base.ActivateRoutine so that no handler writes to the object holder while
            // the controls are filled, and the finally block clears it even if loading throws.
            _Loading = true;

            try
            {
                base.ActivateRoutine();

                // A missing attribute leaves the box unchecked rather than keeping its previous
                // state.
                if (base.ObjectHolder[Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag].Exists)
                {
                    _CheckBoxAllowDeletionViaPOP3.Checked = base.ObjectHolder[Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag].BoolValue;
                }
                else
                {
                    _CheckBoxAllowDeletionViaPOP3.CheckState = CheckState.Unchecked;
                }

                // The items are the enum's member names, so the selected text can be parsed back
                // with Enum.PSelecting index 0 raises SelectedIndexChanged, and that handler
                // returns early because _Loading is true.
                _SMTPConnectionComboBox.Items.AddRange(Enum.GetNames(typeof(Dravodor.InternetMail.ChannelType)));
                _SMTPConnectionComboBox.SelectedIndex = 0;

                if (base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpPort.Tag].Exists)
                {
                    // A port is assigned only when it is stored; otherwise the designer defaults
                    // of 25 for SMTP and 110 for POP3, or earlier values, remain. A stored value
                    // outside 1–65535 makes the NumericUpDown Value setter throw.
                    this._SMTPPortNumericUpDown.Value = base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpPort.Tag].IntValue;
                }
                if (base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3Port.Tag].Exists)
                {
                    this._POP3PortNumericUpDown.Value = base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3Port.Tag].IntValue;
                }
                if (base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3ChannelType.Tag].Exists)
                {
                    // Any nonzero stored channel type counts as SSL. This matches the handler,
                    // which stores SSL_465Port when the box is checked and deletes the attribute
                    // when it is cleared.
                    this._UsePOP3SSLCheckBox.Checked = base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3ChannelType.Tag].IntValue != 0;
                }
                if (base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpChannelType.Tag].Exists)
                {
                    // Enum.GetName returns null for an integer with no named member, and in that
                    // case the selection stays at index 0.
                    string smtpChannelTypeName = Enum.GetName(typeof(Dravodor.InternetMail.ChannelType), (Dravodor.InternetMail.ChannelType)base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpChannelType.Tag].IntValue);
                    if (smtpChannelTypeName != null)
                    {
                        this._SMTPConnectionComboBox.SelectedItem = smtpChannelTypeName;
                    }
                }
                if (base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages].Exists)
                {
                    _MaximumCountOfMessagesToDownload.Value = base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages].IntValue;
                }
                if (base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3AuthType.Tag].Exists)
                {
                    AuthenticationType authenticationType = (AuthenticationType)base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3AuthType.Tag].IntValue;
                    // Maps the stored type to a list position, for example Apop to item 1. The
                    // indexes must match the item order in the resources and the reverse switch in
                    // _ComboBoxAuthType_SelectedIndexChanged. An unrecognised value selects item
                    // 0, which that handler maps to None.
                    switch (authenticationType)
                    {
                        case AuthenticationType.Login:
                            this._ComboBoxAuthType.SelectedIndex = 3;
                            break;
                        case AuthenticationType.Plain:
                            this._ComboBoxAuthType.SelectedIndex = 4;
                            break;
                        case AuthenticationType.CramMD5:
                            this._ComboBoxAuthType.SelectedIndex = 2;
                            break;
                        case AuthenticationType.DigestMd5:
                            this._ComboBoxAuthType.SelectedIndex = 5;
                            break;
                        case AuthenticationType.Apop:
                            this._ComboBoxAuthType.SelectedIndex = 1;
                            break;
                        default:
                            this._ComboBoxAuthType.SelectedIndex = 0;
                            break;
                    }
                }

            }
            finally
            {
                _Loading = false;
            }


            // Runs after _Loading is cleared, so the default port assignments fire the port
            // handlers and are written to the new object. For example, an unchecked SSL box stores
            // 110 as the POP3 port.
            if (base.IsNew)
            {
                _UseDefaults(DefaultsFlags.All);
            }
        }

        /// <summary>
        /// Default SMTP port for each connection type, for example SSL_465Port gives 465; only the
        /// four listed types have entries.
        /// </summary>
        private Dictionary<Dravodor.InternetMail.ChannelType, int> ChannelTypeToSMTPPort
        {
            get
            {
                if (_ChannelTypeToSMTPPort == null)
                {
                    _ChannelTypeToSMTPPort = new Dictionary<Dravodor.InternetMail.ChannelType, int>();
                    _ChannelTypeToSMTPPort[Dravodor.InternetMail.ChannelType.Raw_25Port] = 25;
                    _ChannelTypeToSMTPPort[Dravodor.InternetMail.ChannelType.SSL_465Port] = 465;
                    _ChannelTypeToSMTPPort[Dravodor.InternetMail.ChannelType.Secure_587Port] = 587;
                    _ChannelTypeToSMTPPort[Dravodor.InternetMail.ChannelType.TLS_110Port] = 110;
                }

                return _ChannelTypeToSMTPPort;
            }
        }

        /// <summary>
        /// Default POP3 port, keyed by the type that the SSL box selects: SSL_465Port gives 995 and
        /// Raw_25Port gives 110, and TLS_110Port also maps to 110.
        /// </summary>
        private Dictionary<Dravodor.InternetMail.ChannelType, int> ChannelTypeToPOP3Port
        {
            get
            {
                if (_ChannelTypeToPOP3Port == null)
                {
                    _ChannelTypeToPOP3Port = new Dictionary<Dravodor.InternetMail.ChannelType, int>();
                    _ChannelTypeToPOP3Port[Dravodor.InternetMail.ChannelType.Raw_25Port] = 110;
                    _ChannelTypeToPOP3Port[Dravodor.InternetMail.ChannelType.SSL_465Port] = 995;
                    _ChannelTypeToPOP3Port[Dravodor.InternetMail.ChannelType.TLS_110Port] = 110;
                }

                return _ChannelTypeToPOP3Port;
            }
        }

        /// <summary>
        /// Looks up default ports for the chosen flags and assigns them to the port boxes. Outside
        /// loading, each assignment reaches the port ValueChanged handlers, which store the new
        /// port.
        /// </summary>
        private void _UseDefaults(DefaultsFlags flags)
        {
            if ((flags & DefaultsFlags.SMTP) != 0)
            {
                // Reads the connection type back from the selected item's name, which
                // ActivateRoutine filled from the enum names.
                Dravodor.InternetMail.ChannelType type = (Dravodor.InternetMail.ChannelType)Enum.Parse(typeof(Dravodor.InternetMail.ChannelType), this._SMTPConnectionComboBox.SelectedItem.ToString());

                this._SMTPPortNumericUpDown.Value = ChannelTypeToSMTPPort[type];
            }


            if ((flags & DefaultsFlags.POP3) != 0)
            {
                // The POP3 port is keyed by the SSL box alone: checked gives SSL_465Port (995),
                // unchecked gives Raw_25Port (110).
                Dravodor.InternetMail.ChannelType type = _UsePOP3SSLCheckBox.Checked ? Dravodor.InternetMail.ChannelType.SSL_465Port : Dravodor.InternetMail.ChannelType.Raw_25Port;
                this._POP3PortNumericUpDown.Value = ChannelTypeToPOP3Port[type];
            }
        }

        public override void Shutdown()
        {
            // Removes the enum names that ActivateRoutine added, so a later activation starts from
            // an empty list.
            this._SMTPConnectionComboBox.Items.Clear();
            base.Shutdown();
        }

        /// <summary>
        /// Builds the layout: ports are limited to 1–65535 with defaults 25 and 110, and the
        /// download limit to 0–10000000 with default 1000. The six auth type item texts come from
        /// resources in the order both auth switches rely on. Handlers are attached here, so they
        /// also fire for programmatic changes, which is why they check _Loading.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ComboBoxAuthType = new System.Windows.Forms.ComboBox();
            this._LabelAuthType = new System.Windows.Forms.Label();
            this._SMTPConnectionComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._SMTPPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this._UsePOP3SSLCheckBox = new System.Windows.Forms.CheckBox();
            this._DefaultsButton = new System.Windows.Forms.Button();
            this._POP3PortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this._GroupBoxAdvanced = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this._MaximumCountOfMessagesToDownload = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this._CheckBoxAllowDeletionViaPOP3 = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SMTPPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._POP3PortNumericUpDown)).BeginInit();
            this._GroupBoxAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MaximumCountOfMessagesToDownload)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._ComboBoxAuthType);
            this.groupBox1.Controls.Add(this._LabelAuthType);
            this.groupBox1.Controls.Add(this._SMTPConnectionComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._SMTPPortNumericUpDown);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._UsePOP3SSLCheckBox);
            this.groupBox1.Controls.Add(this._DefaultsButton);
            this.groupBox1.Controls.Add(this._POP3PortNumericUpDown);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ComboBoxAuthType
            // 
            this._ComboBoxAuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxAuthType.FormattingEnabled = true;
            this._ComboBoxAuthType.Items.AddRange(new object[] {
            resources.GetString("_ComboBoxAuthType.Items"),
            resources.GetString("_ComboBoxAuthType.Items1"),
            resources.GetString("_ComboBoxAuthType.Items2"),
            resources.GetString("_ComboBoxAuthType.Items3"),
            resources.GetString("_ComboBoxAuthType.Items4"),
            resources.GetString("_ComboBoxAuthType.Items5")});
            resources.ApplyResources(this._ComboBoxAuthType, "_ComboBoxAuthType");
            this._ComboBoxAuthType.Name = "_ComboBoxAuthType";
            this._ComboBoxAuthType.SelectedIndexChanged += new System.EventHandler(this._ComboBoxAuthType_SelectedIndexChanged);
            // 
            // _LabelAuthType
            // 
            resources.ApplyResources(this._LabelAuthType, "_LabelAuthType");
            this._LabelAuthType.Name = "_LabelAuthType";
            // 
            // _SMTPConnectionComboBox
            // 
            this._SMTPConnectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SMTPConnectionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._SMTPConnectionComboBox, "_SMTPConnectionComboBox");
            this._SMTPConnectionComboBox.Name = "_SMTPConnectionComboBox";
            this._SMTPConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this._SMTPConnectionComboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _SMTPPortNumericUpDown
            // 
            resources.ApplyResources(this._SMTPPortNumericUpDown, "_SMTPPortNumericUpDown");
            this._SMTPPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._SMTPPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._SMTPPortNumericUpDown.Name = "_SMTPPortNumericUpDown";
            this._SMTPPortNumericUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this._SMTPPortNumericUpDown.ValueChanged += new System.EventHandler(this._SMTPPortTextBox_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _UsePOP3SSLCheckBox
            // 
            resources.ApplyResources(this._UsePOP3SSLCheckBox, "_UsePOP3SSLCheckBox");
            this._UsePOP3SSLCheckBox.Name = "_UsePOP3SSLCheckBox";
            this._UsePOP3SSLCheckBox.UseVisualStyleBackColor = true;
            this._UsePOP3SSLCheckBox.CheckedChanged += new System.EventHandler(this._UsePOP3SSLCheckBox_CheckedChanged);
            // 
            // _DefaultsButton
            // 
            resources.ApplyResources(this._DefaultsButton, "_DefaultsButton");
            this._DefaultsButton.Name = "_DefaultsButton";
            this._DefaultsButton.UseVisualStyleBackColor = true;
            this._DefaultsButton.Click += new System.EventHandler(this._DefaultsButton_Click);
            // 
            // _POP3PortNumericUpDown
            // 
            resources.ApplyResources(this._POP3PortNumericUpDown, "_POP3PortNumericUpDown");
            this._POP3PortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._POP3PortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._POP3PortNumericUpDown.Name = "_POP3PortNumericUpDown";
            this._POP3PortNumericUpDown.Value = new decimal(new int[] {
            110,
            0,
            0,
            0});
            this._POP3PortNumericUpDown.ValueChanged += new System.EventHandler(this._POP3PortTextBox_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _GroupBoxAdvanced
            // 
            resources.ApplyResources(this._GroupBoxAdvanced, "_GroupBoxAdvanced");
            this._GroupBoxAdvanced.Controls.Add(this.label5);
            this._GroupBoxAdvanced.Controls.Add(this._MaximumCountOfMessagesToDownload);
            this._GroupBoxAdvanced.Controls.Add(this.label4);
            this._GroupBoxAdvanced.Controls.Add(this._CheckBoxAllowDeletionViaPOP3);
            this._GroupBoxAdvanced.Name = "_GroupBoxAdvanced";
            this._GroupBoxAdvanced.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _MaximumCountOfMessagesToDownload
            // 
            resources.ApplyResources(this._MaximumCountOfMessagesToDownload, "_MaximumCountOfMessagesToDownload");
            this._MaximumCountOfMessagesToDownload.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this._MaximumCountOfMessagesToDownload.Name = "_MaximumCountOfMessagesToDownload";
            this._MaximumCountOfMessagesToDownload.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._MaximumCountOfMessagesToDownload.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _CheckBoxAllowDeletionViaPOP3
            // 
            resources.ApplyResources(this._CheckBoxAllowDeletionViaPOP3, "_CheckBoxAllowDeletionViaPOP3");
            this._CheckBoxAllowDeletionViaPOP3.Name = "_CheckBoxAllowDeletionViaPOP3";
            this._CheckBoxAllowDeletionViaPOP3.UseVisualStyleBackColor = true;
            this._CheckBoxAllowDeletionViaPOP3.CheckedChanged += new System.EventHandler(this._CheckBoxAllowDeletionViaPOP3_CheckedChanged);
            // 
            // AdvancedForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxAdvanced);
            this.Controls.Add(this.groupBox1);
            this.Name = "AdvancedForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SMTPPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._POP3PortNumericUpDown)).EndInit();
            this._GroupBoxAdvanced.ResumeLayout(false);
            this._GroupBoxAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MaximumCountOfMessagesToDownload)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Casts the decimal limit to int before storing it.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages, -1, (int)_MaximumCountOfMessagesToDownload.Value);
        }

        private void _UsePOP3SSLCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            // Checked stores SSL_465Port as the POP3 channel type, while unchecked deletes the
            // attribute, which ActivateRoutine later reads back as unchecked.
            if (_UsePOP3SSLCheckBox.Checked)
            {
                ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3ChannelType.Tag, -1, (int)Dravodor.InternetMail.ChannelType.SSL_465Port);
            }
            else
            {
                ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3ChannelType.Tag);
            }

            // Resets the POP3 port to match the box, for example checking it moves the port to
            // 995, and leaves the SMTP port alone.
            _UseDefaults(DefaultsFlags.POP3);
        }

        private void _SMTPConnectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            // Stores the chosen type's integer value, then overwrites the SMTP port with that
            // type's default, so a custom SMTP port is replaced whenever the type changes.
            ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpChannelType.Tag, -1, (int)(Dravodor.InternetMail.ChannelType)Enum.Parse(typeof(Dravodor.InternetMail.ChannelType), this._SMTPConnectionComboBox.SelectedItem.ToString()));
            _UseDefaults(DefaultsFlags.SMTP);
        }

        private void _POP3PortTextBox_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }
            ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3Port.Tag, -1, (int)this._POP3PortNumericUpDown.Value);
        }

        private void _SMTPPortTextBox_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.SmtpPort.Tag, -1, (int)this._SMTPPortNumericUpDown.Value);
        }

        /// <summary>
        /// Resets both ports from the current SSL box and SMTP selection without changing those
        /// selections.
        /// </summary>
        private void _DefaultsButton_Click(object sender, EventArgs e)
        {
            _UseDefaults(DefaultsFlags.All);
        }

        private void _CheckBoxAllowDeletionViaPOP3_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded by the base Activated flag rather than _Loading.
            if (!Activated)
            {
                return;
            }

            // The previous value passed is the opposite of the new checked state.
            ProcessValueChanged(Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag, !_CheckBoxAllowDeletionViaPOP3.Checked, _CheckBoxAllowDeletionViaPOP3.Checked);
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

        }

        private void _ComboBoxAuthType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            // Inverse of the mapping in ActivateRoutine, and indexes outside 0–5, including -1 for
            // no selection, store nothing.
            switch (_ComboBoxAuthType.SelectedIndex)
            {
                case 0:
                    _ProcessValueChangeOnAuthType(AuthenticationType.None);
                    break;
                case 1:
                    _ProcessValueChangeOnAuthType(AuthenticationType.Apop);
                    break;
                case 2:
                    _ProcessValueChangeOnAuthType(AuthenticationType.CramMD5);
                    break;
                case 3:
                    _ProcessValueChangeOnAuthType(AuthenticationType.Login);
                    break;
                case 4:
                    _ProcessValueChangeOnAuthType(AuthenticationType.Plain);
                    break;
                case 5:
                    _ProcessValueChangeOnAuthType(AuthenticationType.DigestMd5);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the enum's integer value under the POP3 auth type attribute.
        /// </summary>
        private void _ProcessValueChangeOnAuthType(AuthenticationType authType)
        {
            ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Attributes.Pop3AuthType.Tag, -1, (int)authType);
        }
    }
}
