/*
 * Edits an external IMAP mail account held in ObjectHolder. ActivateRoutine copies the display
 * name, address, IMAP and SMTP servers and login into the text boxes while _Loading is set, so the
 * TextChanged handlers stay silent; after that, each edit is written straight back through
 * ProcessStringValueChanged. The password is never written that way: edits only set
 * _PasswordDirty, and SaveRoutine passes the typed text to a DefferedPasswordSaver, which
 * SaveCompleted or Shutdown later disposes. The test button saves pending changes first, then runs
 * the IMAP settings test under a progress form and shows the result. CanSave requires a non-empty
 * display name, and the user name gets a warning-only character check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.InternetMail.Plugin;
using Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using IMAPAttributes = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalIMAPAccount.Attributes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using MessagingAddress = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class IMAPExternalInternetMailAddressForm :
        BasePropertiesControl,
        IExternalInternetMailAddressForm
    {
        #region Поля, Свойства, Конструкторы

        /// <summary>
        /// Returned by FormUniqueName; built from the type's full name, so it changes if the class
        /// is renamed or moved.
        /// </summary>
        public static string UniqueName = typeof(IMAPExternalInternetMailAddressForm).FullName;

        //Флаг для загрузки, чтобы не срабатывал TextChange при загрузке
        private bool _Loading;

        //For 3-rd party service supplier
        private InterfaceHolder<IAutodetectSupplier> _AutodetectSupplier =
            new InterfaceHolder<IAutodetectSupplier>(
                @"InternetMail transport",
                @"Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier");

        /// <summary>
        /// Used only by SaveRoutine to obtain the ISecuritySupplier handed to the password saver.
        /// Its Session is set in ActivateRoutine and cleared in Shutdown, so Interface is only
        /// usable between those two calls.
        /// </summary>
        private InterfaceHolder<ISecuritySupplier> _SecuritySupplier =
            new InterfaceHolder<ISecuritySupplier>(
                @"InternetMail transport",
                @"Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");

        /// <summary>
        /// Tracks password edits, because the password never goes through ProcessStringValueChanged
        /// and base.Dirty cannot see it. It is set by _PasswordTextBox_TextChanged, read by Dirty
        /// and SaveRoutine, and reset only by SaveCompleted and Shutdown.
        /// </summary>
        private bool _PasswordDirty;
        /// <summary>
        /// Created by the first SaveRoutine that has a pending password and reused on later saves
        /// until SaveCompleted or Shutdown disposes it and sets the field back to null.
        /// </summary>
        private DefferedPasswordSaver _DefferedPasswordSaver;

        #endregion // Поля, Свойства, Конструкторы

        #region IMAP форма

        public IMAPExternalInternetMailAddressForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that every designer-created control already exists
            // when the font is applied.
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Subscribed in ActivateRoutine and removed in Shutdown. It refreshes the action buttons
        /// whenever dirty state changes, including password edits that only raise DirtyChanged.
        /// </summary>
        void IMAPExternalInternetMailAddressForm_DirtyChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        protected override string FormUniqueName => UniqueName;

        /// <summary>
        /// The getter builds a fresh 16-pixel icon from the external-mail image on every read; the
        /// setter only forwards the value to the base.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return IconManager.MakeIconFromImage(Resources.image_ExternalEmail, 16, true);
            }
            set
            {
                base.FormIcon = value;
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // On failed validation this returns before anything is loaded or subscribed, which
            // leaves the boxes empty and _Loading false.
            if (!ExternalModuleInternetTransportFormValidator
                .Validate(this, ((ISessionHolder)ObjectHolder).Session))
            {
                return;
            }

            // While true, assigning Text below fires each TextChanged handler, but they return
            // early, so loading neither writes values back nor marks the password dirty; the
            // finally clause resets it even if loading throws.
            _Loading = true;
            try
            {
                //@HACK: Установка DispayName происходит на самой последней стадии сохранения объекта
                //после всех вызовов save, из-за чего метод SaveRoutine ни когда не вызывается
                //Только так, конечно, будет только в первый раз, но мало ли когда обстоятельства
                //сложатся в друг его
                if (IsNew)
                {
                    // This is raised before the subscription below, so it does not reach
                    // IMAPExternalInternetMailAddressForm_DirtyChanged.
                    RaiseDirtyChanged(EventArgs.Empty);
                }

                DirtyChanged += IMAPExternalInternetMailAddressForm_DirtyChanged;

                // Both suppliers need the session before their Interface is used by SaveRoutine or
                // the test button.
                _AutodetectSupplier.Session = ((ISessionHolder)ObjectHolder).Session;
                _SecuritySupplier.Session = ((ISessionHolder)ObjectHolder).Session;

                //Display Name
                IObjectPropertyHolder displayNameHolder = ObjectHolder[PropertyTags.DisplayName];
                _NameTextBox.Text = GetStringValue(displayNameHolder);

                //Address
                IObjectPropertyHolder mailAddressHolder = ObjectHolder[MessagingAddress.PR_EMAIL_ADDRESS];
                _AddressTextBox.Text = GetStringValue(mailAddressHolder);

                //Server addresses
                //_HostName
                IObjectPropertyHolder imapAddressHolder = ObjectHolder[IMAPAttributes.IMAPServerAddress.Tag];
                _IncomingMailServerTextBox.Text = GetStringValue(imapAddressHolder);

                //_SmtpAddress
                IObjectPropertyHolder smtpAddressHolder = ObjectHolder[IMAPAttributes.SmtpServerAddress.Tag];
                _OutgoingMailServerTextBox.Text = GetStringValue(smtpAddressHolder);

                //UserName
                IObjectPropertyHolder userNameHolder = ObjectHolder[IMAPAttributes.IMAPLogin.Tag];
                _UserNameTextBox.Text = GetStringValue(userNameHolder);

                //Password
                if (ObjectHolder[IMAPAttributes.IMAPPassword.Tag].Exists)
                {
                    // The stored password is never read back. Eight asterisks only show that one
                    // exists, and because _Loading is true, an untouched box leaves _PasswordDirty
                    // false and nothing is saved over it. Once edited, the whole box text,
                    // including any leftover asterisks, becomes the new password.
                    _PasswordTextBox.Text = @"********";
                }

                //Copy button tooltip
                toolTip1.SetToolTip(_CopyErrorButton, Resources.CopyErrorText);

                //@HACK: Connection From HERE
                QuietActivation(AdvancedForm.UniqueName);
            }
            finally
            {
                _Loading = false;
            }
        }

        #region overridden - Load - Save

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Each read of CanSave also refreshes the name error icon through _ValidateNameControl.
        /// </summary>
        public override bool CanSave => base.CanSave && _ValidateNameControl();

        /// <summary>
        /// Returns false only for an empty name; a name of spaces passes. The negative padding
        /// draws the icon 20 pixels over the box's edge, and an empty error string removes the
        /// icon.
        /// </summary>
        private bool _ValidateNameControl()
        {
            bool isEnabled = !string.IsNullOrEmpty(_NameTextBox.Text);
            _ErrorProvider.SetIconPadding(_NameTextBox, -20);
            _ErrorProvider.SetError(_NameTextBox, isEnabled ? string.Empty : Resources.FieldCannotBeEmpty);

            return isEnabled;
        }

        /// <summary>
        /// Disposing the saver here drops any password that was set but never completed. The
        /// supplier sessions are cleared so a later ActivateRoutine must set them again.
        /// </summary>
        public override void Shutdown()
        {
            Disposable.TryDisposeAndClear(ref _DefferedPasswordSaver);

            DirtyChanged -= IMAPExternalInternetMailAddressForm_DirtyChanged;
            _PasswordDirty = false;

            _AutodetectSupplier.Session = null;
            _SecuritySupplier.Session = null;

            base.Shutdown();
        }

        public override bool Dirty
        {
            get
            {
                // Reports dirty for a new object whose holder is dirty, even when no field changed
                // on this form.
                bool isNewDispayNameDirty = false;

                //@HACK: Установка DispayName происходит на самой последней стадии сохранения объекта
                //после того как уже весь процесс save отработал и вызывается SaveRoutine,
                //из-за чего метод SaveRoutine ни когда не вызывается
                //Только так, конечно, будет только в первый раз, но мало ли когда обстоятельства
                //сложатся в друг его
                if (ObjectHolder != null && IsNewObject && ObjectHolder.Dirty)
                {
                    isNewDispayNameDirty = true;
                }

                return base.Dirty || _PasswordDirty || isNewDispayNameDirty;
            }
        }

        public override void SaveCompleted()
        {
            _PasswordDirty = false;
            Disposable.TryDisposeAndClear(ref _DefferedPasswordSaver);
            // Clears any user-name character warning after every successful save, whether or not
            // the name still holds a disallowed character.
            _WarningProvider.SetError(_UserNameTextBox, string.Empty);

            base.SaveCompleted();
        }

        /// <summary>
        /// The base save runs first. _PasswordDirty is not cleared here, so if the save does not
        /// complete, the next SaveRoutine reuses the same saver and calls SetData again with the
        /// current text.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            if (_PasswordDirty)
            {
                ISecuritySupplier s = _SecuritySupplier.Interface;
                if (_DefferedPasswordSaver == null)
                {
                    _DefferedPasswordSaver = new DefferedPasswordSaver(ObjectHolder, false);
                }
                _DefferedPasswordSaver.SetData(s, _PasswordTextBox.Text);
            }
        }

        #endregion // overridden - Load - Save

        #endregion // IMAP Form

        #region NameText - AddressText - Servers

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            //NameText
            ProcessStringValueChanged(_NameTextBox, PropertyTags.DisplayName);
            // Revalidating after the write-back keeps the error icon in step with the value just
            // stored.
            _ValidateNameControl();
        }

        private void _AddressTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            //AddressText
            ProcessStringValueChanged(_AddressTextBox, MessagingAddress.PR_EMAIL_ADDRESS);
            // Every address edit, including clearing the box, also writes "SMTP" as the address
            // type.
            ProcessStringValueChanged("SMTP", MessagingAddress.PR_ADDR_TYPE);
        }

        private void _IncomingMailServerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            //Incoming Mail Server Text
            ProcessStringValueChanged(_IncomingMailServerTextBox, IMAPAttributes.IMAPServerAddress.Tag);
        }

        private void _OutgoingMailServerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            //Outgoing Mail Server Text
            ProcessStringValueChanged(_OutgoingMailServerTextBox, IMAPAttributes.SmtpServerAddress.Tag);
        }
        #endregion

        #region UserName - Password

        private void _UserNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            // The check only sets a warning icon; the value is still written to IMAPLogin even
            // when it holds a disallowed character.
            _CheckUserName(_UserNameTextBox.Text);

            //UserName Text
            ProcessStringValueChanged(_UserNameTextBox, IMAPAttributes.IMAPLogin.Tag);
        }

        /// <summary>
        /// The warning is cleared first and set again at the first character that fails. For
        /// example, "jo hn" stops at the space and formats ' ' into CharacterIsNotAllowedText,
        /// while "user.name@host" passes. Only the first bad character is reported.
        /// </summary>
        private void _CheckUserName(string userName)
        {
            if (!string.IsNullOrEmpty(userName))
            {
                _WarningProvider.SetError(_UserNameTextBox, string.Empty);

                for (int index = 0; index < userName.Length; index++)
                {
                    char character = userName[index];

                    bool result = _CharComparer(character);

                    if (result == false)
                    {
                        _WarningProvider.SetError(
                            _UserNameTextBox,
                            string.Format(Resources.CharacterIsNotAllowedText, character));

                        _WarningProvider.SetIconPadding(_UserNameTextBox, -20);
                        return;
                    }
                }
            }
            else
            {
                _WarningProvider.SetError(_UserNameTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Accepts only ASCII letters and digits plus the set below, so a letter such as 'é' fails.
        /// </summary>
        private bool _CharComparer(char character)
        {
            if ((character >= 'a' && character <= 'z') ||
                (character >= 'A' && character <= 'Z') ||
                (character >= '0' && character <= '9') ||
                ValidCharacterSet.ContainsKey(character))
            {
                return true;
            }

            return false;
        }

        private Dictionary<char, object> _ValidCharacterSet;

        /// <summary>
        /// Built on first read and kept for the form's lifetime. Only the keys are used, as a set
        /// of 20 punctuation characters; '#' and the space are not among them.
        /// </summary>
        private Dictionary<char, object> ValidCharacterSet
        {
            get
            {
                if (_ValidCharacterSet is null)
                {
                    _ValidCharacterSet = new Dictionary<char, object>();
                    _ValidCharacterSet.Add('!', null);
                    _ValidCharacterSet.Add('@', null);
                    _ValidCharacterSet.Add('$', null);
                    _ValidCharacterSet.Add('%', null);
                    _ValidCharacterSet.Add('&', null);
                    _ValidCharacterSet.Add('\'', null);
                    _ValidCharacterSet.Add('*', null);
                    _ValidCharacterSet.Add('+', null);
                    _ValidCharacterSet.Add('-', null);
                    _ValidCharacterSet.Add('/', null);
                    _ValidCharacterSet.Add('=', null);
                    _ValidCharacterSet.Add('?', null);
                    _ValidCharacterSet.Add('^', null);
                    _ValidCharacterSet.Add('_', null);
                    _ValidCharacterSet.Add('`', null);
                    _ValidCharacterSet.Add('{', null);
                    _ValidCharacterSet.Add('|', null);
                    _ValidCharacterSet.Add('}', null);
                    _ValidCharacterSet.Add('~', null);
                    _ValidCharacterSet.Add('.', null);
                }

                return _ValidCharacterSet;
            }
        }

        /// <summary>
        /// Nothing is written to ObjectHolder here. The text waits for SaveRoutine, and the
        /// DirtyChanged event lets the action buttons react.
        /// </summary>
        private void _PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            _PasswordDirty = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }
        #endregion // UserName - Password

        #region TestButton

        /// <summary>
        /// When there are unsaved changes, the user must agree to save and the save must not fail;
        /// otherwise the test is not run.
        /// </summary>
        private void _TestButton_Click(object sender, EventArgs e)
        {
            if (Dirty)
            {
                if (MessageBox.Show(
                    Resource.MessageBoxSaveSettingsText,
                    Resource.MessageBoxSaveSettings,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return;
                }
            }

            _CopyErrorButton.Visible = false;

            using (new SystemWaitCursor())
            {
                _StatusPictureBox.Visible = false;
                _StatusLabel.Text = string.Empty;
                ProgressExecutor pe = new ProgressExecutor();
                pe.ManualProgress = true;
                pe.ProgressString = Resources.TestingSettings;
                pe.DisableUserClose = true;
                Exception exception = null;
                FontApplier.ApplyFont(pe.ProgressForm.Form);

                // The test receives only ObjectHolder.Id and none of the text box values.
                // Exceptions are caught inside the delegate and kept in exception, so the result
                // is shown only after the progress form has finished.
                pe.ExecuteWithProgressForm(
                    this,
                    new MethodInvoker(delegate
                    {
                        try
                        {
                            _AutodetectSupplier.Interface.TestSettingsIMAP(
                                ObjectHolder.Id,
                                pe.ProgressCallbackEx);
                        }
                        catch (Exception exc)
                        {
                            exception = exc;
                        }
                    }));

                _StatusPictureBox.Visible = true;

                if (exception != null)
                {
                    // On failure the copy button is shown, and the label holds the exception
                    // message that _CopyErrorButton_Click copies.
                    _StatusPictureBox.Image = (Image)Resource.status_unknown;
                    _CopyErrorButton.Visible = true;
                    _StatusLabel.Text = exception.Message;
                    _StatusLabel.ForeColor = Color.Red;
                }
                else
                {
                    _StatusPictureBox.Image = (Image)Resource.test_ok;
                    _StatusLabel.Text = Resources.TestOk;
                    _StatusLabel.ForeColor = SystemColors.WindowText;
                }
            }
        }
        #endregion // TestButton

        #region Пароль вручную
        /// <summary>
        /// Setting Text fires _PasswordTextBox_TextChanged, so outside loading this marks the
        /// password dirty exactly like typing would.
        /// </summary>
        public void SetPassword(string password)
        {
            _PasswordTextBox.Text = password;
        }
        #endregion

        /// <summary>
        /// Prefills the outgoing server with the incoming one only while it is empty. The
        /// assignment fires TextChanged, which writes the value to SmtpServerAddress at once.
        /// </summary>
        private void _OutgoingMailServerTextBox_Enter(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_OutgoingMailServerTextBox.Text))
            {
                _OutgoingMailServerTextBox.Text = _IncomingMailServerTextBox.Text;
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        private void _CopyErrorButton_Click(object sender, EventArgs e)
        {
            // Copies whatever the status label shows; the button is only made visible after a
            // failed test, when the label holds the exception message.
            Clipboard.SetText(_StatusLabel.Text);
        }
    }
}
