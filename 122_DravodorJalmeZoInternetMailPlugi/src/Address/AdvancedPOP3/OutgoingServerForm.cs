/*
 * Edits the SMTP authentication settings stored on an external POP3 account: whether to
 * authenticate at all, whether to reuse the POP3 credentials, a separate login and password, and
 * the auth method. ActivateRoutine reads the account attributes into the controls while _Loading
 * is set, so the control event handlers record nothing during load. After that, the handlers
 * report each edit through the base ProcessValueChanged/ProcessValueDeleted helpers. The password
 * is never written as an attribute; it is only flagged dirty and handed, with the security
 * supplier, to a DefferedPasswordSaver in SaveRoutine. _Loading and _InCheckedChange stop event
 * cascades between the checkbox, the two radio buttons and the combo from feeding back into each
 * other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.InternetMail.Authentication;
using Dravodor.TemplateLibrary;
using Category = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3
{
   internal class OutgoingServerForm :
      BasePropertiesControl
   {
      public static readonly string UniqueName = typeof( OutgoingServerForm ).Name;

      /// <summary>
      /// Resolved by the two names given; its Session is set on every activation and cleared in
      /// Shutdown, and its Interface is only read in SaveRoutine, where the password is saved.
      /// </summary>
      private readonly InterfaceHolder<ISecuritySupplier> _SecuritySupplier =
         new InterfaceHolder<ISecuritySupplier>(
            "InternetMail transport",
            "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier" );


      #region Constructor
      public OutgoingServerForm()
      {
         InitializeComponent();

         FontApplier.ApplyFont( this );
      }
      #endregion

      #region FormIcon
      public override Icon FormIcon
      {
         get
         {
            return
               Category.IconManager.MakeIconFromImage(
                  Resource.Server, 16, true );
         }
         set
         {
            base.FormIcon = value;
         }
      }
      #endregion //FormIcon

      protected override string FormUniqueName
      {
         get { return UniqueName; }
      }

      protected override void ActivateRoutine()
      {
         // Every control assignment below raises change events; with _Loading set the handlers
         // return early or skip deletions, so loading writes no attributes and marks nothing
         // dirty.
         _Loading = true;
         try
         {
            base.ActivateRoutine();
            _SecuritySupplier.Session = ObjectHolder.Session;
            
#region Get values
            IObjectPropertyHolder sameAsPop3Prop =
               ObjectHolder[ ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag ];
            bool sameAsPop3 = false;
            if ( sameAsPop3Prop.Exists )
               sameAsPop3 = sameAsPop3Prop.BoolValue;
            if ( sameAsPop3 )
            {
               _UseAuthCheckBox.Checked = true;
               _SameSettingsRadioButton.Checked = true;
               // Reusing the POP3 settings leaves the login boxes empty even if an SMTP login
               // attribute is still stored.
               _ClearLogonControls();
            }
            else
            {
               IObjectPropertyHolder logonProp =
                  ObjectHolder[ ExternalPop3Account.Attributes.SmtpLogin.Tag ];
               IObjectPropertyHolder passwordProp =
                  ObjectHolder[ ExternalPop3Account.Attributes.SmtpPassword.Tag ];
               string login = string.Empty;
               string password = string.Empty;
               AuthenticationType authType = AuthenticationType.None;

               if ( logonProp.Exists )
                  login = logonProp.StringValue;
               // Only the presence of a stored password is shown, as a fixed mask, and the real
               // value is never read in. Because _Loading is set, the mask does not mark the
               // password dirty, so an untouched mask is never saved.
               if ( passwordProp.Exists )
                  password = "********";

               // Authentication shows as off only when neither a login nor a password exists; for
               // example, a stored login "user" with no password checks the box and selects the
               // logon radio button.
               if ( string.IsNullOrEmpty( login ) &&
                    string.IsNullOrEmpty( password ) &&
                    ( authType == AuthenticationType.None ) )
               {
                  _UseAuthCheckBox.Checked = false;
               }
               else
               {
                  _UseAuthCheckBox.Checked = true;
                  _LogonRadioButton.Checked = true;
                  _UserTextBox.Text = login;
                  _PasswordTextBox.Text = password;
               }
            }
#endregion

            // This runs while _Loading is still true, so the combo is not reset to None before the
            // stored auth type is applied below.
            _UpdateEnabledState();

            IObjectPropertyHolder authTypeProp =
               ObjectHolder[ ExternalPop3Account.Attributes.SmtpAuthType.Tag ];

            // The index order 0 None, 1 PLAIN, 2 NTLM, 3 CRAM_MD5, 4 DIGEST_MD5 must match both
            // the resource item order and _ComboBoxAuthType_SelectedIndexChanged. Unknown values
            // show as None, and a missing attribute leaves the previous selection in place.
            if ( authTypeProp.Exists )
               switch ( (AuthenticationType)authTypeProp.IntValue )
               {
                  case AuthenticationType.CRAM_MD5:
                     _ComboBoxAuthType.SelectedIndex = 3;
                     break;
                  case AuthenticationType.NTLM:
                     _ComboBoxAuthType.SelectedIndex = 2;
                     break;
                  case AuthenticationType.PLAIN:
                     _ComboBoxAuthType.SelectedIndex = 1;
                     break;
                  case AuthenticationType.DIGEST_MD5:
                     _ComboBoxAuthType.SelectedIndex = 4;
                     break;
                  case AuthenticationType.None:
                  default:
                     _ComboBoxAuthType.SelectedIndex = 0;
                     break;
               }
         }
         finally
         {
            _Loading = false;
         }
      }

      #region Designer code
      /// <summary>
      /// The combo's five items are loaded from resources in a fixed order, and the
      /// index-to-auth-type mappings elsewhere in the class depend on that order.
      /// </summary>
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
         this._ComboBoxAuthType.SelectedIndexChanged += new System.EventHandler(this._ComboBoxAuthType_SelectedIndexChanged);
         // 
         // _PasswordTextBox
         // 
         resources.ApplyResources(this._PasswordTextBox, "_PasswordTextBox");
         this._PasswordTextBox.Name = "_PasswordTextBox";
         this._PasswordTextBox.UseSystemPasswordChar = true;
         this._PasswordTextBox.TextChanged += new System.EventHandler(this._PasswordTextBox_TextChanged);
         // 
         // _UserTextBox
         // 
         resources.ApplyResources(this._UserTextBox, "_UserTextBox");
         this._UserTextBox.Name = "_UserTextBox";
         this._UserTextBox.TextChanged += new System.EventHandler(this._UserTextBox_TextChanged);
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
         this._LogonRadioButton.CheckedChanged += new System.EventHandler(this._LogonRadioButton_CheckedChanged);
         // 
         // _SameSettingsRadioButton
         // 
         resources.ApplyResources(this._SameSettingsRadioButton, "_SameSettingsRadioButton");
         this._SameSettingsRadioButton.Name = "_SameSettingsRadioButton";
         this._SameSettingsRadioButton.TabStop = true;
         this._SameSettingsRadioButton.UseVisualStyleBackColor = true;
         this._SameSettingsRadioButton.CheckedChanged += new System.EventHandler(this._SameSettingsRadioButton_CheckedChanged);
         // 
         // _UseAuthCheckBox
         // 
         resources.ApplyResources(this._UseAuthCheckBox, "_UseAuthCheckBox");
         this._UseAuthCheckBox.Name = "_UseAuthCheckBox";
         this._UseAuthCheckBox.UseVisualStyleBackColor = true;
         this._UseAuthCheckBox.CheckedChanged += new System.EventHandler(this._UseAuthCheckBox_CheckedChanged);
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

      private GroupBox groupBox1;
      private Label _LabelAuthType;
      private ComboBox _ComboBoxAuthType;
      private CheckBox _UseAuthCheckBox;
      private RadioButton _SameSettingsRadioButton;
      private RadioButton _LogonRadioButton;
      private Label label1;
      private Label label2;
      private TextBox _UserTextBox;
      private TextBox _PasswordTextBox;

      /// <summary>
      /// True while controls are set from code rather than by the user; every handler checks it so
      /// that programmatic changes are not recorded as edits.
      /// </summary>
      private bool _Loading;
      #endregion

      /// <summary>
      /// Turning authentication off clears every control and, outside loading, deletes all four
      /// SMTP auth attributes. Turning it on selects the same-settings radio button, whose handler
      /// records that flag; the _UpdateEnabledState call below then resets the auth type to None.
      /// </summary>
      private void _UseAuthCheckBox_CheckedChanged( object sender, EventArgs e )
      {
         if ( !_UseAuthCheckBox.Checked )
         {
            _ClearControls();

            if ( !_Loading )
            {
               ProcessValueDeleted(ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag);
               ProcessValueDeleted(ExternalPop3Account.Attributes.SmtpAuthType.Tag);
               ProcessValueDeleted(ExternalPop3Account.Attributes.SmtpLogin.Tag);
               ProcessValueDeleted(ExternalPop3Account.Attributes.SmtpPassword.Tag);
            }
         }
         else
         {
            _SameSettingsRadioButton.Checked = true;
         }
         _UpdateEnabledState();
      }

      /// <summary>
      /// _Loading is forced on only around the radio unchecks, so the radio handlers return early
      /// and neither delete nor dirty anything. Its earlier value is restored afterward, so a call
      /// made during loading stays in loading.
      /// </summary>
      private void _ClearControls()
      {
         _ClearLogonControls();

         bool wasLoading = _Loading;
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
      /// TextBox.Clear raises TextChanged when the text actually changes. Outside loading, this
      /// therefore records an empty login and marks the password dirty.
      /// </summary>
      private void _ClearLogonControls()
      {
         _LogonRadioButton.Checked = false;
         _UserTextBox.Clear();
         _PasswordTextBox.Clear();
      }

      /// <summary>
      /// The second assignment narrows the first: every auth control follows the checkbox, but the
      /// login boxes also need the logon radio button.
      /// </summary>
      private void _UpdateEnabledState()
      {
         _LogonRadioButton.Enabled =
         _SameSettingsRadioButton.Enabled =
         _UserTextBox.Enabled =
         _PasswordTextBox.Enabled =
         _ComboBoxAuthType.Enabled =
            _UseAuthCheckBox.Checked;

         // Outside of load, a refresh from the checkbox resets the auth type to None and records
         // that change; a radio button change (_InCheckedChange) keeps the chosen auth type.
         if ( _ComboBoxAuthType.Enabled && !_Loading && !_InCheckedChange )
         {
            // Changing SelectedIndex also raises _ComboBoxAuthType_SelectedIndexChanged, which
            // records None as well.
            _ComboBoxAuthType.SelectedIndex = 0;
            _ProcessValueChangeOnAuthType( AuthenticationType.None );
         }

         _UserTextBox.Enabled =
         _PasswordTextBox.Enabled =
            _LogonRadioButton.Checked;
      }

      /// <summary>
      /// Set while either radio handler runs, so the handler of the other radio button, fired by
      /// unchecking it, returns at once, and _UpdateEnabledState keeps the chosen auth type.
      /// </summary>
      private bool _InCheckedChange;
      private void _SameSettingsRadioButton_CheckedChanged( object sender, EventArgs e )
      {
         if ( _Loading ) return;
         if ( _InCheckedChange ) return;

         _InCheckedChange = true;
         try
         {
            // Only the checked transition writes the flag; an uncheck only marks the form dirty.
            if ( _SameSettingsRadioButton.Checked )
            {
               ProcessValueChanged(ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag, false, true);
               _LogonRadioButton.Checked = false;
               // _Loading is false here, so clearing the boxes records an empty login and flags
               // the password for saving.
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
      /// The password has its own flag because it bypasses the attribute helpers and is saved only
      /// through the deferred saver.
      /// </summary>
      private bool _Dirty;
      private bool _PasswordDirty;

      #region public override bool Dirty
      public override bool Dirty
      {
         get { return base.Dirty || _Dirty || _PasswordDirty; }
      }
      #endregion //public override bool Dirty

      private void _SetDirty()
      {
         _Dirty = true;
         RaiseDirtyChanged( EventArgs.Empty );
      }

      /// <summary>
      /// Created on the first save with a dirty password and reused by later saves until
      /// SaveCompleted or Shutdown disposes it.
      /// </summary>
      private DefferedPasswordSaver _DefferedPasswordSaver;
      protected override void SaveRoutine()
      {
         base.SaveRoutine();

         if ( _PasswordDirty )
         {
            ISecuritySupplier securitySupplier =
               _SecuritySupplier.Interface;

            if ( _DefferedPasswordSaver == null )
            {
               _DefferedPasswordSaver = new DefferedPasswordSaver(
                  ObjectHolder, true );
            }

            // Passes the text as it is now, which can be empty if the user cleared the box.
            _DefferedPasswordSaver.SetData( securitySupplier, _PasswordTextBox.Text );
         }
      }

      /// <summary>
      /// Once the base save finishes, both local dirty flags are reset and the saver is released.
      /// </summary>
      public override void SaveCompleted()
      {
         base.SaveCompleted();

         _Dirty = false;
         _PasswordDirty = false;

         Disposable.TryDisposeAndClear( ref _DefferedPasswordSaver );
      }

      public override void Shutdown()
      {
         Disposable.TryDisposeAndClear( ref _DefferedPasswordSaver );
         _SecuritySupplier.Session = null;
         _Dirty = false;
         _PasswordDirty = false;
         // Unchecking here runs the checkbox handler, which clears every control. _Loading is
         // set around it, so that handler issues no attribute deletions.
         _Loading = true;
         try
         {
            // Runs the checkbox handler, which clears the login boxes and both radio buttons.
            _UseAuthCheckBox.Checked = false;
         }
         finally
         {
            _Loading = false;
         }

         base.Shutdown();
      }

      private void _LogonRadioButton_CheckedChanged( object sender, EventArgs e )
      {
         if ( _Loading ) return;
         if ( _InCheckedChange ) return;

         _InCheckedChange = true;
         try
         {
            // Checking this button unchecks the other one; that button's handler returns because
            // _InCheckedChange is set. The same-as-POP3 attribute is then deleted.
            if ( _LogonRadioButton.Checked )
            {
               _SameSettingsRadioButton.Checked = false;
               ProcessValueDeleted(ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag);
            }
            _SetDirty();
            _UpdateEnabledState();
         }
         finally
         {
            _InCheckedChange = false;
         }
      }

      private void _UserTextBox_TextChanged( object sender, EventArgs e )
      {
         if ( _Loading ) return;
         // The login is recorded as an attribute on every keystroke; the password is not.
         ProcessStringValueChanged(_UserTextBox, ExternalPop3Account.Attributes.SmtpLogin.Tag);
      }

      private void _PasswordTextBox_TextChanged( object sender, EventArgs e )
      {
         if ( _Loading ) return;
         // Only flagged here; the text is read once, in SaveRoutine.
         _PasswordDirty = true;
         _SetDirty();
      }

      private void _ProcessValueChangeOnAuthType( AuthenticationType authType )
      {
         // The enum is stored as an int, and ActivateRoutine reads the same int back through
         // IntValue.
         ProcessValueChanged(ExternalPop3Account.Attributes.SmtpAuthType.Tag, -1, (int)authType);
      }

      private void _ComboBoxAuthType_SelectedIndexChanged( object sender, EventArgs e )
      {
         if ( _Loading ) return;

         // Mirrors the mapping in ActivateRoutine; any other index, such as -1 when nothing is
         // selected, records nothing.
         switch ( _ComboBoxAuthType.SelectedIndex )
         {
            case 0:
               _ProcessValueChangeOnAuthType( AuthenticationType.None );
               break;
            case 1:
               _ProcessValueChangeOnAuthType( AuthenticationType.PLAIN );
               break;
            case 2:
               _ProcessValueChangeOnAuthType( AuthenticationType.NTLM );
               break;
            case 3:
               _ProcessValueChangeOnAuthType( AuthenticationType.CRAM_MD5 );
               break;
            case 4:
               _ProcessValueChangeOnAuthType( AuthenticationType.DIGEST_MD5 );
               break;
         }
      }
   
      #region public override void ActionPerform(string actionUniqueName)
      public override void ActionPerform(string actionUniqueName)
      {
         base.ActionPerform(actionUniqueName);
      }
      #endregion //public override void ActionPerform(string actionUniqueName)
   }
}
