/*
 * Edits an external IMAP account's SMTP authentication settings: whether to authenticate, whether
 * to reuse the IMAP logon or use a separate login and password, and which authentication method to
 * use. ActivateRoutine fills the controls from the stored attributes with _Loading set, so the
 * change handlers write nothing back. After that, each user change becomes a ProcessValueChanged
 * or ProcessValueDeleted call on an attribute. _InCheckedChange stops the two radio buttons from
 * re-entering each other's handlers. The password makes no property call; it is only marked dirty,
 * handed to a DefferedPasswordSaver in SaveRoutine, and the saver is disposed in SaveCompleted or
 * Shutdown.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using ISecuritySupplier = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ISecuritySupplier;
using static Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalIMAPAccount.Attributes;
using Category = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedIMAP
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Dravodor.JalmeZo.ObjectModel;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using Dravodor.FUIS.Localization;
  using Dravodor.InternetMail.Authentication;
  using Dravodor.TemplateLibrary;

  #region class OutgoingServerForm : BasePropertiesControl

  internal class OutgoingServerForm : BasePropertiesControl
  {
    public static readonly string UniqueName = typeof(OutgoingServerForm).Name;

    public OutgoingServerForm()
    {
      InitializeComponent();
      FontApplier.ApplyFont(this);
    }

    public override Icon FormIcon
    {
      get
      {
        return Category.IconManager.MakeIconFromImage(Resource.Server, 16, true);
      }
      set
      {
        base.FormIcon = value;
      }
    }

    protected override string FormUniqueName
    {
      get { return UniqueName; }
    }

    protected override void ActivateRoutine()
    {
      // While true, the change handlers ignore the control updates below; the finally block clears
      // it even if reading an attribute throws.
      _Loading = true;
      try
      {
        base.ActivateRoutine();
        // SaveRoutine uses this supplier's Interface, so the session must be set here before any
        // save; Shutdown clears it.
        _SecuritySupplier.Session = ObjectHolder.Session;
        IObjectPropertyHolder useAuthHolder = ObjectHolder[SmtpAuthorizationSameIMAP.Tag];
        Boolean useAuth = false;
        // A missing attribute counts as false.
        if (useAuthHolder.Exists)
        {
          useAuth = useAuthHolder.BoolValue;
        }
        if (useAuth)
        {
          _UseAuthCheckBox.Checked = true;
          _SameSettingsRadioButton.Checked = true;
          _ClearLogonControls();
        }
        else
        {
          IObjectPropertyHolder userHolder = ObjectHolder[SmtpLogin.Tag];
          IObjectPropertyHolder passwordHolder = ObjectHolder[SmtpPassword.Tag];
          String userText = String.Empty;
          String passwordText = String.Empty;
          AuthenticationType authType = default(AuthenticationType);

          if (userHolder.Exists)
          {
            userText = userHolder.StringValue;
          }
          if (passwordHolder.Exists)
          {
            // The stored password is never shown; a fixed mask only signals that one exists, and
            // since _Loading is set it does not mark the password dirty, so the mask is saved only
            // if the user edits it.
            passwordText = "********";
          }
          // Authentication counts as on when a login or a password is stored; for example, an
          // empty login with a stored password still checks the box and selects the logon option.
          if (String.IsNullOrEmpty(userText) && String.IsNullOrEmpty(passwordText) &&
              authType == default(AuthenticationType))
          {
            _UseAuthCheckBox.Checked = false;
          }
          else
          {
            _UseAuthCheckBox.Checked = true;
            _LogonRadioButton.Checked = true;
            _UserTextBox.Text = userText;
            _PasswordTextBox.Text = passwordText;
          }
        }

        // Runs while _Loading is true, so it skips its reset to None and the stored method read
        // below is kept.
        _UpdateEnabledState();

        IObjectPropertyHolder authTypeHolder = ObjectHolder[SmtpAuthType.Tag];
        if (authTypeHolder.Exists)
        {
          // Indexes must match the resource item order and the switch in
          // _ComboBoxAuthType_SelectedIndexChanged: 0 None, 1 SSL, 2 CRAM_MD5, 3 NTLM, 4 OAuth2.
          // Any other stored value shows as 0, and a missing attribute leaves the selection
          // unchanged.
          switch ((AuthenticationType) authTypeHolder.IntValue)
          {
            case AuthenticationType.NTLM:
              _ComboBoxAuthType.SelectedIndex = 3;
              break;
            case AuthenticationType.CRAM_MD5:
              _ComboBoxAuthType.SelectedIndex = 2;
              break;
            case AuthenticationType.SSL:
              _ComboBoxAuthType.SelectedIndex = 1;
              break;
            case AuthenticationType.OAuth2:
              _ComboBoxAuthType.SelectedIndex = 4;
              break;
            default:
              _ComboBoxAuthType.SelectedIndex = 0;
              break;
          }
        }
      }
      finally
      {
        _Loading = false;
      }
    }

    #region Code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutgoingServerForm));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this._LabelAuthType = new System.Windows.Forms.Label();
      this._ComboBoxAuthType = new System.Windows.Forms.ComboBox();
      this._PasswordTextBox = new System.Windows.Forms.TextBox();
      this._UserTextBox = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this._LogonRadioButton = new System.Windows.Forms.RadioButton();
      this._SameSettingsRadioButton = new System.Windows.Forms.RadioButton();
      this._UseAuthCheckBox = new System.Windows.Forms.CheckBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this._LabelAuthType);
      this.groupBox1.Controls.Add(this._ComboBoxAuthType);
      this.groupBox1.Controls.Add(this._PasswordTextBox);
      this.groupBox1.Controls.Add(this._UserTextBox);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this._LogonRadioButton);
      this.groupBox1.Controls.Add(this._SameSettingsRadioButton);
      this.groupBox1.Controls.Add(this._UseAuthCheckBox);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // _LabelAuthType
      // 
      resources.ApplyResources(this._LabelAuthType, "_LabelAuthType");
      this._LabelAuthType.Name = "_LabelAuthType";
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
            resources.GetString("_ComboBoxAuthType.Items4")});
      resources.ApplyResources(this._ComboBoxAuthType, "_ComboBoxAuthType");
      this._ComboBoxAuthType.Name = "_ComboBoxAuthType";
      this._ComboBoxAuthType.SelectedIndexChanged += new System.EventHandler(_ComboBoxAuthType_SelectedIndexChanged);
      // 
      // _PasswordTextBox
      // 
      resources.ApplyResources(this._PasswordTextBox, "_PasswordTextBox");
      this._PasswordTextBox.Name = "_PasswordTextBox";
      this._PasswordTextBox.UseSystemPasswordChar = true;
      this._PasswordTextBox.TextChanged += new System.EventHandler(_PasswordTextBox_TextChanged);
      // 
      // _UserTextBox
      // 
      resources.ApplyResources(this._UserTextBox, "_UserTextBox");
      this._UserTextBox.Name = "_UserTextBox";
      this._UserTextBox.TextChanged += new System.EventHandler(_UserTextBox_TextChanged);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _LogonRadioButton
      // 
      resources.ApplyResources(this._LogonRadioButton, "_LogonRadioButton");
      this._LogonRadioButton.Name = "_LogonRadioButton";
      this._LogonRadioButton.TabStop = true;
      this._LogonRadioButton.UseVisualStyleBackColor = true;
      this._LogonRadioButton.CheckedChanged += new System.EventHandler(_LogonRadioButton_CheckedChanged);
      // 
      // _SameSettingsRadioButton
      // 
      resources.ApplyResources(this._SameSettingsRadioButton, "_SameSettingsRadioButton");
      this._SameSettingsRadioButton.Name = "_SameSettingsRadioButton";
      this._SameSettingsRadioButton.TabStop = true;
      this._SameSettingsRadioButton.UseVisualStyleBackColor = true;
      this._SameSettingsRadioButton.CheckedChanged += new System.EventHandler(_SameSettingsRadioButton_CheckedChanged);
      // 
      // _UseAuthCheckBox
      // 
      resources.ApplyResources(this._UseAuthCheckBox, "_UseAuthCheckBox");
      this._UseAuthCheckBox.Name = "_UseAuthCheckBox";
      this._UseAuthCheckBox.UseVisualStyleBackColor = true;
      this._UseAuthCheckBox.CheckedChanged += new System.EventHandler(_UseAuthCheckBox_CheckedChanged);
      // 
      // OutgoingServerForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Name = "OutgoingServerForm";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    #region class _AuthCheckBox

    /// <summary>
    /// Unchecking clears both radio buttons and the logon fields and, outside loading, deletes all
    /// four SMTP authentication attributes. Checking selects the same-settings button, whose
    /// handler stores that choice.
    /// </summary>
    private void _UseAuthCheckBox_CheckedChanged(Object sender, EventArgs e)
    {
      if (_UseAuthCheckBox.Checked == false)
      {
        _ClearControls();
        if (_Loading == false)
        {
          ProcessValueDeleted(SmtpAuthorizationSameIMAP.Tag);
          ProcessValueDeleted(SmtpAuthType.Tag);
          ProcessValueDeleted(SmtpLogin.Tag);
          ProcessValueDeleted(SmtpPassword.Tag);
        }
      }
      else
      {
        _SameSettingsRadioButton.Checked = true;
      }
      // When the box has just been checked and no radio handler is running, this resets the method
      // to None and stores it.
      _UpdateEnabledState();
    }

    #endregion

    #region Routine
    /// <summary>
    /// The radio buttons are unchecked with _Loading forced on, so their handlers neither store nor
    /// mark dirty. The earlier value is restored rather than set to false, because Shutdown calls
    /// this path while already loading.
    /// </summary>
    private void _ClearControls()
    {
      _ClearLogonControls();
      Boolean wasLoading = _Loading;
      _Loading = true;
      try
      {
        _SameSettingsRadioButton.Checked = false;
        _LogonRadioButton.Checked = false;
      }
      finally
      {
        _Loading = wasLoading;
      }
    }

    /// <summary>
    /// Has no _Loading guard of its own: outside loading, a text box that held text raises its
    /// handler, so the login is stored as empty and the password is marked for saving as empty.
    /// </summary>
    private void _ClearLogonControls()
    {
      _LogonRadioButton.Checked = false;
      _UserTextBox.Clear();
      _PasswordTextBox.Clear();
    }

    /// <summary>
    /// Every control first follows the check box; then the login and password boxes are narrowed
    /// further.
    /// </summary>
    private void _UpdateEnabledState()
    {
      ComboBox auth = _ComboBoxAuthType;
      TextBox passw = _PasswordTextBox;
      TextBox usertxt = _UserTextBox;
      Boolean enable;
      _LogonRadioButton.Enabled = _SameSettingsRadioButton.Enabled =
      usertxt.Enabled = enable = _UseAuthCheckBox.Checked;
      passw.Enabled = enable;
      auth.Enabled = enable;

      // Outside loading, a call from the check box resets the method to None and stores it; a
      // radio button change (_InCheckedChange) keeps the chosen method.
      if (_ComboBoxAuthType.Enabled == true && _Loading == false && _InCheckedChange == false)
      {
        _ComboBoxAuthType.SelectedIndex = 0;
        _ProcessValueChangeOnAuthType(AuthenticationType.None);
      }

      // The login and password boxes end up enabled only when the logon button is checked, which
      // the check box being checked allows.
      _UserTextBox.Enabled = passw.Enabled = enable = _LogonRadioButton.Checked;
    }

    /// <summary>
    /// Each radio handler unchecks the other button, so the _InCheckedChange guard stops the second
    /// handler from running inside the first. Checking stores the same-settings flag and clears the
    /// logon fields; unchecking only marks the form dirty.
    /// </summary>
    private void _SameSettingsRadioButton_CheckedChanged(Object sender, EventArgs e)
    {
      if (_Loading == true)
      {
        return;
      }
      if (_InCheckedChange == true)
      {
        return;
      }
      _InCheckedChange = true;
      try
      {
        if (_SameSettingsRadioButton.Checked == true)
        {
          ProcessValueChanged(SmtpAuthorizationSameIMAP.Tag, false, true);
          _LogonRadioButton.Checked = false;
          _ClearLogonControls();
        }
        _SetDirty();
        _UpdateEnabledState();
      }
      finally
      {
        _InCheckedChange = false;
      }
    }

    /// <summary>
    /// The password is tracked only by _PasswordDirty, because its handler makes no property call.
    /// </summary>
    public override Boolean Dirty
    {
      get
      {
        return base.Dirty || _Dirty || _PasswordDirty;
      }
    }

    private void _SetDirty()
    {
      _Dirty = true;
      RaiseDirtyChanged(EventArgs.Empty);
    }

    /// <summary>
    /// The saver is created once and reused across saves until SaveCompleted disposes it; each save
    /// passes the current supplier interface and box text.
    /// </summary>
    protected override void SaveRoutine()
    {
      base.SaveRoutine();
      if (_PasswordDirty == true)
      {
        ISecuritySupplier ss = _SecuritySupplier.Interface;
        if (_DefferedPasswordSaver == null)
        {
          _DefferedPasswordSaver = new DefferedPasswordSaver(ObjectHolder, true);
        }
        _DefferedPasswordSaver.SetData(ss, _PasswordTextBox.Text);
      }
    }

    public override void SaveCompleted()
    {
      base.SaveCompleted();
      _Dirty = false;
      _PasswordDirty = false;
      Disposable.TryDisposeAndClear(ref _DefferedPasswordSaver);
    }

    public override void Shutdown()
    {
      // The saver is disposed before the session it may rely on is cleared.
      Disposable.TryDisposeAndClear(ref _DefferedPasswordSaver);
      _SecuritySupplier.Session = null;
      _Dirty = false;
      _PasswordDirty = false;
      // Unchecking clears the controls; _Loading is set around it, so the handler deletes no
      // stored values.
      _Loading = true;
      try
      {
        _UseAuthCheckBox.Checked = false;
      }
      finally
      {
        _Loading = false;
      }
      base.Shutdown();
    }

    /// <summary>
    /// Choosing the logon option deletes the same-settings attribute rather than storing false.
    /// </summary>
    private void _LogonRadioButton_CheckedChanged(Object sender, EventArgs e)
    {
      if (_Loading == true)
      {
        return;
      }
      if (_InCheckedChange == true)
      {
        return;
      }
      _InCheckedChange = true;
      try
      {
        if (_LogonRadioButton.Checked == true)
        {
          _SameSettingsRadioButton.Checked = false;
          ProcessValueDeleted(SmtpAuthorizationSameIMAP.Tag);
        }
        _SetDirty();
        _UpdateEnabledState();
      }
      finally
      {
        _InCheckedChange = false;
      }
    }

    private void _UserTextBox_TextChanged(Object sender, EventArgs e)
    {
      if (_Loading == true)
      {
        return;
      }
      ProcessStringValueChanged(_UserTextBox, SmtpLogin.Tag);
    }

    /// <summary>
    /// Only flags the change; the text is read later in SaveRoutine.
    /// </summary>
    private void _PasswordTextBox_TextChanged(Object sender, EventArgs e)
    {
      if (_Loading == true)
      {
        return;
      }
      _PasswordDirty = true;
      _SetDirty();
    }

    private void _ProcessValueChangeOnAuthType(AuthenticationType authType)
    {
      // Stores the enum's integer value under SmtpAuthType.
      ProcessValueChanged<Int32>(SmtpAuthType.Tag, -1, (Int32)authType);
    }

    private void _ComboBoxAuthType_SelectedIndexChanged(Object sender, EventArgs e)
    {
      if (_Loading == true)
      {
        return;
      }

      // An index outside 0 to 4, such as -1 when nothing is selected, stores nothing.
      switch (_ComboBoxAuthType.SelectedIndex)
      {
        case 0:
          // None
          _ProcessValueChangeOnAuthType(AuthenticationType.None);
          break;
        case 1:
          // SSL
          _ProcessValueChangeOnAuthType(AuthenticationType.SSL);
          break;
        case 2:
          // CRAM_MD5
          _ProcessValueChangeOnAuthType(AuthenticationType.CRAM_MD5);
          break;
        case 3:
          // NTLM
          _ProcessValueChangeOnAuthType(AuthenticationType.NTLM);
          break;
        case 4:
          // OAuth2
          _ProcessValueChangeOnAuthType(AuthenticationType.OAuth2);
          break;
      }
    }

    public override void ActionPerform(String actionUniqueName)
    {
      base.ActionPerform(actionUniqueName);
    }

    #endregion

    /// <summary>
    /// Resolved by the two names given; its Session is set in ActivateRoutine and cleared in
    /// Shutdown.
    /// </summary>
    private InterfaceHolder<ISecuritySupplier> _SecuritySupplier =
      new InterfaceHolder<ISecuritySupplier>("InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");

    #region Fields
    private Label _LabelAuthType;
    private ComboBox _ComboBoxAuthType;
    private Boolean _Loading;
    private GroupBox groupBox1;
    private CheckBox _UseAuthCheckBox;
    private RadioButton _SameSettingsRadioButton;
    private RadioButton _LogonRadioButton;
    private Label label1;
    private Label label2;
    private TextBox _UserTextBox;
    private TextBox _PasswordTextBox;
    /// <summary>
    /// True while a radio button handler runs; it also stops _UpdateEnabledState from resetting the
    /// method.
    /// </summary>
    private Boolean _InCheckedChange;
    private Boolean _Dirty;
    private Boolean _PasswordDirty;
    private DefferedPasswordSaver _DefferedPasswordSaver;
    #endregion
  }
  #endregion
}
