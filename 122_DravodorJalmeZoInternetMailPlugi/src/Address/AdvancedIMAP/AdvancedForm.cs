/*
 * Shows and edits the connection settings of an external IMAP account: IMAP and SMTP ports, the
 * IMAP SSL switch, the SMTP channel type, the maximum number of messages to download, certificate
 * revocation checking and a deletion flag. ActivateRoutine copies the stored attributes from
 * ObjectHolder into the controls while _Loading is set, so the change handlers do not report those
 * writes back. After loading, each user edit is passed on through ProcessValueChanged or
 * ProcessValueDeleted. Changing a channel type also resets the matching port from lazily built
 * default tables, and a new object gets both default ports once loading ends. AdvancedFormInfo
 * registers the form as an in-place form for the external IMAP account category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.InternetMail;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedIMAP
{
  public class AdvancedFormInfo : IFormInfo
  {
    public FormContext Context => FormContext.Inplace;

    public FormPriority Priority => FormPriority.Normal;

    public IForm CreateInstance() => new AdvancedForm();

    public IFormInfo Clone() => new AdvancedFormInfo();

    public Image Icon => Resource.ServerAdvanced;

    public string UniqueName => AdvancedForm.UniqueName;

    public string Name => Resource.AdvancedFormName;

    public string Description => Resource.AdvancedFormDesc;

    /// <summary>
    /// The form is offered only for this single category.
    /// </summary>
    public string[] CategoryNames => new[] {"JalmeZo.Messaging.Transports.InternetMail.Address.ExternalIMAPAccount"};

    public string[] GetCategoryAttributeNames(string categoryName) => null;

    /// <summary>
    /// Builds a new array on every read, holding just the base control's actions.
    /// </summary>
    public IActionInfo[] ActionInfos
    { 
      get
      {
        var result = new List<IActionInfo>();
        result.AddRange(BasePropertiesControlActions.ActionInfos);
        return result.ToArray();        
      }
    }
  }

  // ReSharper disable once InconsistentNaming
  internal class AdvancedForm : BasePropertiesControl
  {
    /// <summary>
    /// Resolves to "AdvancedForm" and is shared by AdvancedFormInfo.UniqueName and FormUniqueName.
    /// </summary>
    public static readonly string UniqueName = typeof(AdvancedForm).Name;

    /// <summary>
    /// Bit flags tested with &amp; in _UseDefaults, so All resets both ports in one call.
    /// </summary>
    [Flags]
    public enum DefaultsFlags
    {
      IMAP = 1,
      SMTP = 2,
      All = IMAP | SMTP
    }

    public AdvancedForm()
    {
      InitializeComponent();
    }

    private GroupBox _GroupBoxAdvanced;
    private CheckBox _CheckBoxAllowDeletionViaIMAP;
    private NumericUpDown _MaximumCountOfMessagesToDownload;
    private Label label4;
    private Label label5;
    private CheckBox _CheckMailServerCertificateRevocationCheckBox;
    /// <summary>
    /// True only while ActivateRoutine fills the controls, which makes the port, SSL, channel and
    /// count handlers return without recording anything.
    /// </summary>
    private bool _Loading;
    /// <summary>
    /// Filled on first use by ChannelTypeToSMTPPort; the IMAP field below is filled the same way.
    /// </summary>
    private Dictionary<ChannelType, int> _ChannelTypeToSMTPPort;
    private Dictionary<ChannelType, int> _ChannelTypeToIMAPPort;

    public override Icon FormIcon
    {
      // Builds the icon from the resource image on every read, so a value given to the setter is
      // not what this getter returns.
      get => IconManager.MakeIconFromImage(Resource.ServerAdvanced, 16, true);
      set => base.FormIcon = value;
    }

    protected override string FormUniqueName => UniqueName;

    protected override void ActivateRoutine()
    {
      _Loading = true;
      try
      {
        base.ActivateRoutine();

        _CheckBoxAllowDeletionViaIMAP.Visible = false;

        // When the attribute is missing, the box is set to unchecked rather than keeping its
        // previous state.
        if (ObjectHolder[Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag].Exists)
        {
          _CheckBoxAllowDeletionViaIMAP.Checked = ObjectHolder[Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag].BoolValue;
        }
        else
        {
          _CheckBoxAllowDeletionViaIMAP.CheckState = CheckState.Unchecked;
        }

        // defaults
        _SMTPConnectionComboBox.Items.AddRange(Enum.GetNames(typeof(ChannelType)));
        // Selects the first enum name so SelectedItem is never null when _UseDefaults later parses
        // it; the handler ignores this because _Loading is set.
        _SMTPConnectionComboBox.SelectedIndex = 0;

        // reads values from adress object
        var smtpPort = ObjectHolder[ExternalIMAPAccount.Attributes.SmtpPort.Tag];

        if (smtpPort.Exists)
        {
          // NumericUpDown throws ArgumentOutOfRangeException for a stored value outside 1 to
          // 65535; the count control below only accepts 0 to 10000000.
          _SMTPPortNumericUpDown.Value = smtpPort.IntValue;
        }

        var imapport = ObjectHolder[ExternalIMAPAccount.Attributes.IMAPPort.Tag];

        if (imapport.Exists)
        {
          _IMAPPortNumericUpDown.Value = imapport.IntValue;
        }

        var IMAPType = ObjectHolder[ExternalIMAPAccount.Attributes.IMAPChannelType.Tag];

        if (IMAPType.Exists)
        {
          // Any stored IMAP channel type other than Ssl leaves the box unchecked.
          _UseIMAPSSLCheckBox.Checked = IMAPType.IntValue == (int)ChannelType.Ssl;
        }

        var SMTPType = ObjectHolder[ExternalIMAPAccount.Attributes.SmtpChannelType.Tag];

        if (SMTPType.Exists)
        {
          // Enum.GetName returns null for an undefined number, so an unknown stored type keeps the
          // first item selected.
          var currentSelectedItemAsString = Enum.GetName(typeof(ChannelType), SMTPType.IntValue);

          if (currentSelectedItemAsString != null)
          {
            _SMTPConnectionComboBox.SelectedItem = currentSelectedItemAsString;
          }
        }

        var maxcout = ObjectHolder[ExternalIMAPAccount.Attributes.MaximumCountOfDownloadingMessagesTag];

        if (maxcout.Exists)
        {
          _MaximumCountOfMessagesToDownload.Value = maxcout.IntValue;
        }

        var chkRev = ObjectHolder[ExternalIMAPAccount.Attributes.CheckMailServerCertificateRevocation.Tag];

        if (chkRev.Exists)
        {
          _CheckMailServerCertificateRevocationCheckBox.Checked = chkRev.BoolValue;
        }
      }
      finally
      {
        _Loading = false;
      }

      // Runs after _Loading is cleared, so when a default port differs from the shown value, the
      // ValueChanged handlers record it as a change.
      if (IsNew) 
      {
        _UseDefaults(DefaultsFlags.All);
      }
    }

    /// <summary>
    /// Maps each SMTP channel type to its default port, for example Ssl to 465. Only four types
    /// have entries.
    /// </summary>
    private Dictionary<ChannelType, int> ChannelTypeToSMTPPort
    {
      get
      {
        if (_ChannelTypeToSMTPPort == null)
        {
          _ChannelTypeToSMTPPort = new Dictionary<ChannelType, int>();
          _ChannelTypeToSMTPPort[ChannelType.None] = 25;
          _ChannelTypeToSMTPPort[ChannelType.Ssl] = 465;
          _ChannelTypeToSMTPPort[ChannelType.STARTTLS] = 587;
          _ChannelTypeToSMTPPort[ChannelType.Tls1block] = 110;
        }
        return _ChannelTypeToSMTPPort;
      }
    }

    private Dictionary<ChannelType, int> ChannelTypeToIMAPPort
    {
      get
      {
        if (_ChannelTypeToIMAPPort == null)
        {
          _ChannelTypeToIMAPPort = new Dictionary<ChannelType, int>();
          _ChannelTypeToIMAPPort[ChannelType.None] = 143;
          _ChannelTypeToIMAPPort[ChannelType.Ssl] = 993;
        }
        return _ChannelTypeToIMAPPort;
      }
    }

    /// <summary>
    /// Reads the current SMTP combo item or the IMAP SSL box and writes the mapped port. A combo
    /// type with no table entry makes the indexer throw KeyNotFoundException. The IMAP branch only
    /// ever looks up None or Ssl, and both are in its table.
    /// </summary>
    private void _UseDefaults(DefaultsFlags flags)
    {
      if ((flags & DefaultsFlags.SMTP) != 0)
      {
        var type = (ChannelType)Enum.Parse(typeof(ChannelType), _SMTPConnectionComboBox.SelectedItem.ToString());
        _SMTPPortNumericUpDown.Value = ChannelTypeToSMTPPort[type];
      }

      if ((flags & DefaultsFlags.IMAP) != 0)
      {
        var type = _UseIMAPSSLCheckBox.Checked 
          ? ChannelType.Ssl
          : ChannelType.None;
        _IMAPPortNumericUpDown.Value = ChannelTypeToIMAPPort[type];
      }
    }

    public override void Shutdown()
    {
      // Clearing the items keeps the next ActivateRoutine from adding the enum names a second
      // time.
      _SMTPConnectionComboBox.Items.Clear();
      base.Shutdown();
    }

    #region Component Designer generated code

    /// <summary>
    /// Designer code that sets the control ranges, sets the starting values and attaches every
    /// event handler used below.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(AdvancedForm));
      this.groupBox1 = new global::System.Windows.Forms.GroupBox();
      this._CheckMailServerCertificateRevocationCheckBox = new global::System.Windows.Forms.CheckBox();
      this._SMTPConnectionComboBox = new global::System.Windows.Forms.ComboBox();
      this.label3 = new global::System.Windows.Forms.Label();
      this._SMTPPortNumericUpDown = new global::System.Windows.Forms.NumericUpDown();
      this.label2 = new global::System.Windows.Forms.Label();
      this._UseIMAPSSLCheckBox = new global::System.Windows.Forms.CheckBox();
      this._DefaultsButton = new global::System.Windows.Forms.Button();
      this._IMAPPortNumericUpDown = new global::System.Windows.Forms.NumericUpDown();
      this.label1 = new global::System.Windows.Forms.Label();
      this._GroupBoxAdvanced = new global::System.Windows.Forms.GroupBox();
      this.label5 = new global::System.Windows.Forms.Label();
      this._MaximumCountOfMessagesToDownload = new global::System.Windows.Forms.NumericUpDown();
      this.label4 = new global::System.Windows.Forms.Label();
      this._CheckBoxAllowDeletionViaIMAP = new global::System.Windows.Forms.CheckBox();
      this.groupBox1.SuspendLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this._SMTPPortNumericUpDown)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this._IMAPPortNumericUpDown)).BeginInit();
      this._GroupBoxAdvanced.SuspendLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this._MaximumCountOfMessagesToDownload)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this._CheckMailServerCertificateRevocationCheckBox);
      this.groupBox1.Controls.Add(this._SMTPConnectionComboBox);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this._SMTPPortNumericUpDown);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this._UseIMAPSSLCheckBox);
      this.groupBox1.Controls.Add(this._DefaultsButton);
      this.groupBox1.Controls.Add(this._IMAPPortNumericUpDown);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // _CheckMailServerCertificateRevocationCheckBox
      // 
      resources.ApplyResources(this._CheckMailServerCertificateRevocationCheckBox, "_CheckMailServerCertificateRevocationCheckBox");
      this._CheckMailServerCertificateRevocationCheckBox.Name = "_CheckMailServerCertificateRevocationCheckBox";
      this._CheckMailServerCertificateRevocationCheckBox.UseVisualStyleBackColor = true;
      this._CheckMailServerCertificateRevocationCheckBox.CheckedChanged += new global::System.EventHandler(this._CheckMailServerCertificateRevocationCheckBox_CheckedChanged);
      // 
      // _SMTPConnectionComboBox
      // 
      resources.ApplyResources(this._SMTPConnectionComboBox, "_SMTPConnectionComboBox");
      this._SMTPConnectionComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._SMTPConnectionComboBox.FormattingEnabled = true;
      this._SMTPConnectionComboBox.Name = "_SMTPConnectionComboBox";
      this._SMTPConnectionComboBox.SelectedIndexChanged += new global::System.EventHandler(this._SMTPConnectionComboBox_SelectedIndexChanged);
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
      this._SMTPPortNumericUpDown.ValueChanged += new global::System.EventHandler(this._SMTPPortTextBox_ValueChanged);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // _UseIMAPSSLCheckBox
      // 
      resources.ApplyResources(this._UseIMAPSSLCheckBox, "_UseIMAPSSLCheckBox");
      this._UseIMAPSSLCheckBox.Name = "_UseIMAPSSLCheckBox";
      this._UseIMAPSSLCheckBox.UseVisualStyleBackColor = true;
      this._UseIMAPSSLCheckBox.CheckedChanged += new global::System.EventHandler(this._UseIMAPSSLCheckBox_CheckedChanged);
      // 
      // _DefaultsButton
      // 
      resources.ApplyResources(this._DefaultsButton, "_DefaultsButton");
      this._DefaultsButton.Name = "_DefaultsButton";
      this._DefaultsButton.UseVisualStyleBackColor = true;
      this._DefaultsButton.Click += new global::System.EventHandler(this._DefaultsButton_Click);
      // 
      // _IMAPPortNumericUpDown
      // 
      resources.ApplyResources(this._IMAPPortNumericUpDown, "_IMAPPortNumericUpDown");
      this._IMAPPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this._IMAPPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._IMAPPortNumericUpDown.Name = "_IMAPPortNumericUpDown";
      this._IMAPPortNumericUpDown.Value = new decimal(new int[] {
            110,
            0,
            0,
            0});
      this._IMAPPortNumericUpDown.ValueChanged += new global::System.EventHandler(this._IMAPPortTextBox_ValueChanged);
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
      this._GroupBoxAdvanced.Controls.Add(this._CheckBoxAllowDeletionViaIMAP);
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
      this._MaximumCountOfMessagesToDownload.ValueChanged += new global::System.EventHandler(this.numericUpDown1_ValueChanged);
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // _CheckBoxAllowDeletionViaIMAP
      // 
      resources.ApplyResources(this._CheckBoxAllowDeletionViaIMAP, "_CheckBoxAllowDeletionViaIMAP");
      this._CheckBoxAllowDeletionViaIMAP.Name = "_CheckBoxAllowDeletionViaIMAP";
      this._CheckBoxAllowDeletionViaIMAP.UseVisualStyleBackColor = true;
      this._CheckBoxAllowDeletionViaIMAP.CheckedChanged += new global::System.EventHandler(this._CheckBoxAllowDeletionViaIMAP_CheckedChanged);
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._GroupBoxAdvanced);
      this.Controls.Add(this.groupBox1);
      this.Name = "AdvancedForm";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this._SMTPPortNumericUpDown)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this._IMAPPortNumericUpDown)).EndInit();
      this._GroupBoxAdvanced.ResumeLayout(false);
      this._GroupBoxAdvanced.PerformLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this._MaximumCountOfMessagesToDownload)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
    
    #region Control members and properties

    private GroupBox groupBox1;
    private Label label1;
    private NumericUpDown _IMAPPortNumericUpDown;
    private Button _DefaultsButton;
    private CheckBox _UseIMAPSSLCheckBox;
    private Label label2;
    private NumericUpDown _SMTPPortNumericUpDown;
    private Label label3;
    private ComboBox _SMTPConnectionComboBox;

    #endregion
    #region Event handlers

    /// <summary>
    /// Guarded by Activated rather than _Loading, and passes the inverse of the new state as the
    /// old value.
    /// </summary>
    private void _CheckMailServerCertificateRevocationCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!Activated)
      {
        return;
      }

      ProcessValueChanged(ExternalIMAPAccount.Attributes.CheckMailServerCertificateRevocation.Tag, !_CheckMailServerCertificateRevocationCheckBox.Checked, _CheckMailServerCertificateRevocationCheckBox.Checked);
    }

    private void numericUpDown1_ValueChanged(object sender, EventArgs e)
    {
      if (_Loading)
      {
        return;
      }
      // Passes -1 as the old value, as the other numeric and channel handlers do.
      ProcessValueChanged(ExternalIMAPAccount.Attributes.MaximumCountOfDownloadingMessagesTag, -1, (int)_MaximumCountOfMessagesToDownload.Value);
    }

    private void _UseIMAPSSLCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (_Loading)
      {
        return;
      }

      // Unchecking deletes the IMAP channel attribute instead of storing None. Either way, the
      // IMAP port is then reset to its default.
      if (_UseIMAPSSLCheckBox.Checked)
      {
        ProcessValueChanged(ExternalIMAPAccount.Attributes.IMAPChannelType.Tag, -1, (int)ChannelType.Ssl);
      }
      else
      {
        ProcessValueDeleted(ExternalIMAPAccount.Attributes.IMAPChannelType.Tag);
      }

      _UseDefaults(DefaultsFlags.IMAP);
    }

    private void _SMTPConnectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_Loading)
      {
        return;
      }

      // Stores the enum number parsed back from the selected name, then resets the SMTP port to
      // that type's default.
      ProcessValueChanged(ExternalIMAPAccount.Attributes.SmtpChannelType.Tag, -1, (int)Enum.Parse(typeof(ChannelType), _SMTPConnectionComboBox.SelectedItem.ToString()));
      _UseDefaults(DefaultsFlags.SMTP);
    }

    private void _IMAPPortTextBox_ValueChanged(object sender, EventArgs e)
    {
      if (_Loading)
      {
        return;
      }
      ProcessValueChanged(ExternalIMAPAccount.Attributes.IMAPPort.Tag, -1, (int)_IMAPPortNumericUpDown.Value);
    }

    private void _SMTPPortTextBox_ValueChanged(object sender, EventArgs e)
    {
      if (_Loading)
      {
        return;
      }
      ProcessValueChanged(ExternalIMAPAccount.Attributes.SmtpPort.Tag, -1, (int)_SMTPPortNumericUpDown.Value);
    }

    private void _DefaultsButton_Click(object sender, EventArgs e)
    {
      _UseDefaults(DefaultsFlags.All);
    }

    private void _CheckBoxAllowDeletionViaIMAP_CheckedChanged(object sender, EventArgs e)
    {
      if (!Activated)
      {
        return;
      }

      ProcessValueChanged(Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag, !_CheckBoxAllowDeletionViaIMAP.Checked, _CheckBoxAllowDeletionViaIMAP.Checked);
    }
    #endregion

    private void _ProcessValueChangeOnAuthType(int authType)
    {
      ProcessValueChanged(ExternalIMAPAccount.Attributes.IMAPAuthType.Tag, -1, authType);
    }

    public override void ActionPerform(string actionUniqueName)
    {
      base.ActionPerform(actionUniqueName);
    }
  }
}
