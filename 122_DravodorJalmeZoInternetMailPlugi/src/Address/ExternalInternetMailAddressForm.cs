/*
 * Property page that edits an external POP3/SMTP mail account object exposed through ObjectHolder.
 * ActivateRoutine copies the object's display name, email address, server addresses and login into
 * text boxes while _Loading is set, so their TextChanged handlers stay silent. After that, each
 * edit writes its value straight back to the object through ProcessStringValueChanged. The
 * password is never written as a property: edits only set _PasswordDirty, and SaveRoutine hands
 * the text to a DefferedPasswordSaver that lives until SaveCompleted or Shutdown. The two
 * interface holders get the session on activation and lose it on shutdown, and the test button
 * uses one of them between those calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
    /// <summary>
    /// Form для создания внешнего аккаунта Internet-почты
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ExternalInternetMailAddressForm: BasePropertiesControl, IExternalInternetMailAddressForm
    {
        /// <summary>
        /// Id формы
        /// </summary>
        public static string UniqueName = typeof(ExternalInternetMailAddressForm).FullName;

        /// <summary>
        /// Флаг инициализации
        /// </summary>
        private bool _Loading;


        /// <summary>
        /// Флаг грязности пароля
        /// </summary>
        private bool _PasswordDirty = false;

        /// <summary>
        /// Отложенный сохранитель пароля
        /// </summary>
        private DefferedPasswordSaver _DefferedPasswordSaver = null;

        /// <summary>
        /// Разрешенные символы в имени пользователя
        /// </summary>
        private Dictionary<char, object> _ValidCharacterSet;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ExternalInternetMailAddressForm()
        {
            // The designer code has to create the controls first, because FontApplier works on the
            // control tree that already exists.
            InitializeComponent();

            // унифицируем шрифты
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Грязность содержимого формы изменилась
        /// </summary>
        private void ExternalInternetMailAddressForm_DirtyChanged(object sender, EventArgs e)
        {
            // This handler is attached in ActivateRoutine and detached in Shutdown, so it runs
            // only while the form is active. It refreshes the action buttons every time the form's
            // dirty state flips.
            UpdateActionsButtons();
        }

        #region BasePropertiesControl
        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            // The static UniqueName holds the full type name, so each instance of this form
            // reports the same identifier.
            get { return UniqueName; }
        }

        /// <summary>
        /// Иконка формы
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                // The getter builds a fresh 16‑pixel icon from the resource image on every call. A
                // value given to the setter goes to the base class, but this getter never reads it
                // back.
                return IconManager.MakeIconFromImage(Resources.image_ExternalEmail, 16, true);
            }
            set
            {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Активация формы
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // If validation fails, the method returns before the fields are filled and before the
            // DirtyChanged handler is attached. Shutdown still detaches the handler, which C#
            // allows even when it was never attached.
            if (!ExternalModuleInternetTransportFormValidator.Validate(this, ObjectHolder.Session))
                return;

            // Setting Text from code raises TextChanged. Without this flag, loading would write
            // every value back to the object and mark the password as dirty.
            _Loading = true;
            try
            {
                // For a new object, this dirty notification is raised before the handler below is
                // attached, so it does not reach ExternalInternetMailAddressForm_DirtyChanged.
                if (IsNew)
                    RaiseDirtyChanged(EventArgs.Empty);

                DirtyChanged += ExternalInternetMailAddressForm_DirtyChanged;

                // инициализируем задействованные интерфейсы
                _AutodetectSupplier.Session = ObjectHolder.Session;
                // Both suppliers need the session before anything calls Interface on them, which
                // happens later in SaveRoutine and in the test button handler.
                _SecuritySupplier.Session = ObjectHolder.Session;

                // выводим имя пользователя
                IObjectPropertyHolder userNameP = ObjectHolder[PropertyTags.DisplayName];
                _NameTextBox.Text = GetStringValue(userNameP);

                // выводим электронный адрес
                IObjectPropertyHolder emailAddressP = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS];
                _AddressTextBox.Text = GetStringValue(emailAddressP);

                // выводим адреса серверов
                IObjectPropertyHolder incomingMailServerP = ObjectHolder[ExternalPop3Account.Attributes.Pop3ServerAddress.Tag];
                _IncomingMailServerTextBox.Text = GetStringValue(incomingMailServerP);

                IObjectPropertyHolder outgoingMailServerP = ObjectHolder[ExternalPop3Account.Attributes.SmtpServerAddress.Tag];
                _OutgoingMailServerTextBox.Text = GetStringValue(outgoingMailServerP);

                // выводим учетную информацию
                IObjectPropertyHolder userNameLoginP = ObjectHolder[ExternalPop3Account.Attributes.Pop3Login.Tag];
                _UserNameTextBox.Text = GetStringValue(userNameLoginP);

                // The stored password is never read back. A fixed placeholder only shows that one
                // exists, and because _Loading is set, showing it does not mark the password as
                // dirty.
                if (ObjectHolder[ExternalPop3Account.Attributes.Pop3Password.Tag].Exists)
                    _PasswordTextBox.Text = @"********";

                // устанавливаем подсказку
                toolTip1.SetToolTip(_CopyErrorButton, Resources.CopyErrorText);

                // активируем дополнительную форму почты
                QuietActivation(AdvancedForm.UniqueName);
            }
            finally
            {
                // The finally block clears the flag even if loading throws, so later user edits
                // are not silently ignored.
                _Loading = false;
            }
        }

        /// <summary>
        /// Обновление состояния кнопок управления
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Можно ли сохранить объект
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // The form can be saved only when the base conditions hold and the display name is
                // not empty. Each query also refreshes the error icon on the name field as a side
                // effect.
                return base.CanSave && _ValidateNameControl();
            }
        }

        /// <summary>
        /// Проверяет поле задания имени пользователя почтового ящика
        /// </summary>
        private bool _ValidateNameControl()
        {
            // Only null or empty text fails this check. A name made only of spaces counts as
            // filled in.
            bool enabled = !string.IsNullOrEmpty(_NameTextBox.Text);

            // Negative padding draws the error icon over the right edge of the text box instead of
            // beside it.
            _ErrorProvider.SetIconPadding(_NameTextBox, -20);
            // Passing an empty string to the error provider removes the icon.
            _ErrorProvider.SetError(_NameTextBox, enabled ? string.Empty : Resources.FieldCannotBeEmpty);

            return enabled;
        }

        /// <summary>
        /// Останов формы
        /// </summary>
        public override void Shutdown()
        {
            // Any password waiting for a save is discarded together with its saver.
            Disposable.TryDisposeAndClear(ref _DefferedPasswordSaver);

            DirtyChanged -= ExternalInternetMailAddressForm_DirtyChanged;
            _PasswordDirty = false;

            // деинициализируем интерфейсы
            _AutodetectSupplier.Session = null;
            _SecuritySupplier.Session = null;

            // The base shutdown runs last, after this form has released its own state.
            base.Shutdown();
        }

        /// <summary>
        /// Наличие внесенных изменений не сохранненных в интерфейсе, но 
        /// сохранная ссылка открыта на объект
        /// </summary>
        public override bool Dirty
        {
            get
            {
                bool dirty = false;

                // справка: обязательно особый случай для нового объекта
                // т.к. без этого IntermediateForm для новых объектов никогда не оказывается грязным,
                // если его само не выставить в грязный статус
                if (ObjectHolder != null && IsNewObject && ObjectHolder.Dirty)
                    dirty = true;
                
                // The form counts as dirty if the base is dirty, the password was edited, or a new
                // object has changes.
                return base.Dirty | _PasswordDirty | dirty;
            }
        }

        /// <summary>
        /// Завершение сохранения объекта
        /// </summary>
        public override void SaveCompleted()
        {
            // Clearing the flag and disposing the saver here ends the saver's life, which began in
            // SaveRoutine. The next password edit starts a new one.
            _PasswordDirty = false;

            // чистим отложенное сохранение пароля
            Disposable.TryDisposeAndClear(ref _DefferedPasswordSaver);

            // чистим ошибку наличия символов
            _WarningProvider.SetError(_UserNameTextBox, string.Empty);

            base.SaveCompleted();
        }

        /// <summary>
        /// Сохранение объекта
        /// </summary>
        protected override void SaveRoutine()
        {
            // The base save runs first. Only afterwards is the password, which is kept outside the
            // object's properties, passed on.
            base.SaveRoutine();

            // сохраняем пароль при изменении его грязность
            if (_PasswordDirty)
            {
                ISecuritySupplier supplier = _SecuritySupplier.Interface;

                // специальный обработчик сохранения пароля, после сохранения
                // объекта (штатного)                
                if (_DefferedPasswordSaver == null)
                {
                    // The saver is created once per save cycle. If SaveRoutine runs again before
                    // SaveCompleted, the same saver is reused and SetData is called again.
                    _DefferedPasswordSaver = new DefferedPasswordSaver(base.ObjectHolder, false);
                }

                // The saver receives the current supplier and the raw text of the password box.
                _DefferedPasswordSaver.SetData(supplier, _PasswordTextBox.Text);
            }
        }
        #endregion

        /// <summary>
        /// Событие изменения имени
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // While ActivateRoutine is filling the fields, this handler and the other TextChanged
            // handlers return at once.
            if (_Loading)
                return;

            ProcessStringValueChanged(_NameTextBox, PropertyTags.DisplayName);

            // Validating after the write keeps the error icon in step with the current text.
            _ValidateNameControl();
        }

        /// <summary>
        /// Событие изменения Email
        /// </summary>
        private void _AddressTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;

            ProcessStringValueChanged(_AddressTextBox, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS);
            // Each change to the address also sets the address type to the literal "SMTP", even
            // when the address is cleared.
            ProcessStringValueChanged("SMTP", Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE);
        }

        /// <summary>
        /// Событие изменения входящего сервера почты
        /// </summary>
        private void _IncomingMailServerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;

            ProcessStringValueChanged(_IncomingMailServerTextBox, ExternalPop3Account.Attributes.Pop3ServerAddress.Tag);
        }

        /// <summary>
        /// Событие изменения исходящего сервера почты
        /// </summary>
        private void _OutgoingMailServerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;

            ProcessStringValueChanged(_OutgoingMailServerTextBox, ExternalPop3Account.Attributes.SmtpServerAddress.Tag);
        }

        /// <summary>
        /// Событие изменения имени пользователя
        /// </summary>
        private void _UserNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;

            // The check only shows a warning and does not block anything. The login is still
            // written to the object, and CanSave does not look at it.
            _CheckUserName(_UserNameTextBox.Text);

            ProcessStringValueChanged(_UserNameTextBox, ExternalPop3Account.Attributes.Pop3Login.Tag);
        }

        /// <summary>
        /// Проверяет имя пользователя на наличие разрешенных символов
        /// </summary>
        /// <param name="userName">Имя пользователя</param>
        private void _CheckUserName(string userName)
        {
            // An empty or null name clears the warning. Otherwise the warning is cleared first and
            // set again only if a disallowed character turns up.
            if (!string.IsNullOrEmpty(userName))
            {
                _WarningProvider.SetError(_UserNameTextBox, string.Empty);

                for (int i = 0; i < userName.Length; i++)
                {
                    char symbol = userName[i];
                    // The scan stops at the first disallowed character, so the warning names only
                    // that one. For "box#1", the letters pass and the warning reports '#'.
                    if (!_CharComparer(symbol))
                    {
                        _WarningProvider.SetError(_UserNameTextBox, string.Format(Resources.CharacterIsNotAllowedText, symbol));
                        _WarningProvider.SetIconPadding(_UserNameTextBox, -20);

                        break;
                    }
                }
            }
            else
            {
                _WarningProvider.SetError(_UserNameTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Правила соответсвия символа типам символов
        /// Цифры, латинский алфавит или символ из словаря
        /// </summary>
        /// <param name="character">Символ</param>
        private bool _CharComparer(char character)
        {
            // Only ASCII letters are accepted, so Cyrillic or accented letters fail, and so does a
            // space.
            if (character >= 'a' && character <= 'z') { return true; }
            if (character >= 'A' && character <= 'Z') { return true; }
            if (character >= '0' && character <= '9') { return true; }
            // Any other character is allowed only if it is one of the keys in ValidCharacterSet.
            if (ValidCharacterSet.ContainsKey(character)) { return true; }
            return false;
        }

        /// <summary>
        /// Набор разрешенных символов для ввода имени почтового ящика
        /// </summary>
        private Dictionary<char, object> ValidCharacterSet
        {
            get
            {
                // The set is built once, on first use, and then cached. The dictionary works
                // purely as a set: the values are null and only the keys are looked up.
                if (_ValidCharacterSet == null)
                {
                    // Each character may be added only once, because Dictionary.Add throws on a
                    // duplicate key.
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
        /// Событие изменения пароля
        /// </summary>
        private void _PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;

            // The password is not a bound property, so this flag, together with the notification
            // below, is how Dirty and SaveRoutine learn that it changed. SetPassword goes through
            // here as well.
            _PasswordDirty = true;

            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Проверка корректности ввода данных формы
        /// </summary>
        private void _TestButton_Click(object sender, EventArgs e)
        {
            // сохраняем форму
            if (this.Dirty)
            {
                // запрашиваем сохранение настроек
                if (MessageBox.Show(Resource.MessageBoxSaveSettingsText, Resource.MessageBoxSaveSettings,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Answering No cancels the test completely, because the test works on the
                    // saved object and the current edits are not saved.
                    return;
                }

                // TestSettings receives only ObjectHolder.Id, so pending edits must be stored
                // first. If the save fails, the test does not run.
                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                    return;
            }

            // The copy button and the previous status are hidden first, so a new run never shows
            // an old result.
            _CopyErrorButton.Visible = false;

            using (new SystemWaitCursor())
            {
                _StatusPictureBox.Visible = false;
                _StatusLabel.Text = string.Empty;

                ProgressExecutor executor = new ProgressExecutor();
                // Manual progress lets TestSettings report its own steps through
                // ProgressCallbackEx.
                executor.ManualProgress = true;
                executor.ProgressString = Resources.TestingSettings;
                executor.DisableUserClose = true; // чтобы не прерывался процесс тестирования

                Exception occurException = null;

                FontApplier.ApplyFont(executor.ProgressForm.Form);

                // запускаем тестирование
                executor.ExecuteWithProgressForm(this, delegate
                {
                    try
                    {
                        // The exception is kept in occurException instead of being passed on, so
                        // the result code below can show it in the form.
                        _AutodetectSupplier.Interface.TestSettings(ObjectHolder.Id, executor.ProgressCallbackEx);
                    }
                    catch(Exception ex)
                    {
                        occurException = ex;
                    }
                });

                // The status icon is shown again only after ExecuteWithProgressForm returns.
                _StatusPictureBox.Visible = true;

                if (occurException != null)
                {
                    // On failure, the exception message is shown in red and the copy button
                    // appears so the text can be copied.
                    _StatusPictureBox.Image = Resource.status_unknown;
                    _CopyErrorButton.Visible = true;
                    _StatusLabel.Text = occurException.Message;
                    _StatusLabel.ForeColor = Color.Red;
                }
                else
                {
                    _StatusPictureBox.Image = Resource.test_ok;
                    _StatusLabel.Text = Resources.TestOk;
                    // The colour is reset here because a failed run, or the designer default,
                    // leaves the label red.
                    _StatusLabel.ForeColor = SystemColors.WindowText;
                }
            }
        }

        /// <summary>
        /// Устанавливает пароль входящей почты
        /// </summary>
        /// <param name="password">Пароль приемного сервера</param>
        public void SetPassword(string password)
        {
            // Outside loading, this triggers the password TextChanged handler, which marks the
            // password as dirty.
            _PasswordTextBox.Text = password;
        }

        /// <summary>
        /// Вход в поле адреса исходящей почты почты
        /// </summary>
        private void _OutgoingMailServerTextBox_Enter(object sender, EventArgs e)
        {
            // On entering an empty outgoing server field, it is filled with the incoming server
            // address. This is a real text change, so it is also written to the SMTP server
            // property.
            if (string.IsNullOrEmpty(_OutgoingMailServerTextBox.Text))
            {
                _OutgoingMailServerTextBox.Text = _IncomingMailServerTextBox.Text;
            }
        }

        /// <summary>
        /// Обработка воздействия средства управления
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Копировать текст ошибки
        /// </summary>
        private void _CopyErrorButton_Click(object sender, EventArgs e)
        {
            // After a failed test, the label holds the exception message, so that is the text
            // copied to the clipboard.
            Clipboard.SetText(_StatusLabel.Text);
        }

        #region auto-code

        #region Dispose
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Флаг указывающий требуется ли освобождать управляемые ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns both error providers and the tooltip, so disposing it
            // releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IComponent Members
        /// <summary>
        /// Требуемый объект для поддержки конструктора
        /// </summary>
        private IContainer components = null;
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Инициализация компонентов
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.InternetMail.Plugin.Address.ExternalInternetMailAddressForm));
            this._GroupBoxUserInfo = new System.Windows.Forms.GroupBox();
            this._AddressTextBox = new System.Windows.Forms.TextBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._LabelAddress = new System.Windows.Forms.Label();
            this._LabelName = new System.Windows.Forms.Label();
            this._GroupBoxServerInfo = new System.Windows.Forms.GroupBox();
            this._OutgoingMailServerTextBox = new System.Windows.Forms.TextBox();
            this._IncomingMailServerTextBox = new System.Windows.Forms.TextBox();
            this._LabelOutgoingMailServer = new System.Windows.Forms.Label();
            this._LabelIncomingMailServer = new System.Windows.Forms.Label();
            this._GroupBoxLogonInfo = new System.Windows.Forms.GroupBox();
            this._PasswordTextBox = new System.Windows.Forms.TextBox();
            this._UserNameTextBox = new System.Windows.Forms.TextBox();
            this._LabelUserName = new System.Windows.Forms.Label();
            this._LabelPassword = new System.Windows.Forms.Label();
            this._GroupBoxTestAccount = new System.Windows.Forms.GroupBox();
            this._CopyErrorButton = new System.Windows.Forms.Button();
            this._StatusLabel = new System.Windows.Forms.Label();
            this._StatusPictureBox = new System.Windows.Forms.PictureBox();
            this._TestButton = new System.Windows.Forms.Button();
            this._LabelTestInfo = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PanelUserInfo = new System.Windows.Forms.Panel();
            this._PanelServerInfo = new System.Windows.Forms.Panel();
            this._PanelLogonInfo = new System.Windows.Forms.Panel();
            this._PanelTestAccount = new System.Windows.Forms.Panel();
            this._WarningProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._GroupBoxUserInfo.SuspendLayout();
            this._GroupBoxServerInfo.SuspendLayout();
            this._GroupBoxLogonInfo.SuspendLayout();
            this._GroupBoxTestAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._StatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this._PanelUserInfo.SuspendLayout();
            this._PanelServerInfo.SuspendLayout();
            this._PanelLogonInfo.SuspendLayout();
            this._PanelTestAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._WarningProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxUserInfo
            // 
            this._GroupBoxUserInfo.Controls.Add(this._AddressTextBox);
            this._GroupBoxUserInfo.Controls.Add(this._NameTextBox);
            this._GroupBoxUserInfo.Controls.Add(this._LabelAddress);
            this._GroupBoxUserInfo.Controls.Add(this._LabelName);
            resources.ApplyResources(this._GroupBoxUserInfo, "_GroupBoxUserInfo");
            this._GroupBoxUserInfo.Name = "_GroupBoxUserInfo";
            this._GroupBoxUserInfo.TabStop = false;
            // 
            // _AddressTextBox
            // 
            resources.ApplyResources(this._AddressTextBox, "_AddressTextBox");
            this._AddressTextBox.Name = "_AddressTextBox";
            this._AddressTextBox.TextChanged += new System.EventHandler(this._AddressTextBox_TextChanged);
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.TextChanged += new System.EventHandler(this._NameTextBox_TextChanged);
            // 
            // _LabelAddress
            // 
            resources.ApplyResources(this._LabelAddress, "_LabelAddress");
            this._LabelAddress.Name = "_LabelAddress";
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._LabelName.Name = "_LabelName";
            // 
            // _GroupBoxServerInfo
            // 
            this._GroupBoxServerInfo.Controls.Add(this._OutgoingMailServerTextBox);
            this._GroupBoxServerInfo.Controls.Add(this._IncomingMailServerTextBox);
            this._GroupBoxServerInfo.Controls.Add(this._LabelOutgoingMailServer);
            this._GroupBoxServerInfo.Controls.Add(this._LabelIncomingMailServer);
            resources.ApplyResources(this._GroupBoxServerInfo, "_GroupBoxServerInfo");
            this._GroupBoxServerInfo.Name = "_GroupBoxServerInfo";
            this._GroupBoxServerInfo.TabStop = false;
            // 
            // _OutgoingMailServerTextBox
            // 
            resources.ApplyResources(this._OutgoingMailServerTextBox, "_OutgoingMailServerTextBox");
            this._OutgoingMailServerTextBox.Name = "_OutgoingMailServerTextBox";
            this._OutgoingMailServerTextBox.TextChanged += new System.EventHandler(this._OutgoingMailServerTextBox_TextChanged);
            this._OutgoingMailServerTextBox.Enter += new System.EventHandler(this._OutgoingMailServerTextBox_Enter);
            // 
            // _IncomingMailServerTextBox
            // 
            resources.ApplyResources(this._IncomingMailServerTextBox, "_IncomingMailServerTextBox");
            this._IncomingMailServerTextBox.Name = "_IncomingMailServerTextBox";
            this._IncomingMailServerTextBox.TextChanged += new System.EventHandler(this._IncomingMailServerTextBox_TextChanged);
            // 
            // _LabelOutgoingMailServer
            // 
            resources.ApplyResources(this._LabelOutgoingMailServer, "_LabelOutgoingMailServer");
            this._LabelOutgoingMailServer.Name = "_LabelOutgoingMailServer";
            // 
            // _LabelIncomingMailServer
            // 
            resources.ApplyResources(this._LabelIncomingMailServer, "_LabelIncomingMailServer");
            this._LabelIncomingMailServer.Name = "_LabelIncomingMailServer";
            // 
            // _GroupBoxLogonInfo
            // 
            this._GroupBoxLogonInfo.Controls.Add(this._PasswordTextBox);
            this._GroupBoxLogonInfo.Controls.Add(this._UserNameTextBox);
            this._GroupBoxLogonInfo.Controls.Add(this._LabelUserName);
            this._GroupBoxLogonInfo.Controls.Add(this._LabelPassword);
            resources.ApplyResources(this._GroupBoxLogonInfo, "_GroupBoxLogonInfo");
            this._GroupBoxLogonInfo.Name = "_GroupBoxLogonInfo";
            this._GroupBoxLogonInfo.TabStop = false;
            // 
            // _PasswordTextBox
            // 
            resources.ApplyResources(this._PasswordTextBox, "_PasswordTextBox");
            this._PasswordTextBox.Name = "_PasswordTextBox";
            this._PasswordTextBox.UseSystemPasswordChar = true;
            this._PasswordTextBox.TextChanged += new System.EventHandler(this._PasswordTextBox_TextChanged);
            // 
            // _UserNameTextBox
            // 
            resources.ApplyResources(this._UserNameTextBox, "_UserNameTextBox");
            this._UserNameTextBox.Name = "_UserNameTextBox";
            this._UserNameTextBox.TextChanged += new System.EventHandler(this._UserNameTextBox_TextChanged);
            // 
            // _LabelUserName
            // 
            resources.ApplyResources(this._LabelUserName, "_LabelUserName");
            this._LabelUserName.Name = "_LabelUserName";
            // 
            // _LabelPassword
            // 
            resources.ApplyResources(this._LabelPassword, "_LabelPassword");
            this._LabelPassword.Name = "_LabelPassword";
            // 
            // _GroupBoxTestAccount
            // 
            this._GroupBoxTestAccount.Controls.Add(this._CopyErrorButton);
            this._GroupBoxTestAccount.Controls.Add(this._StatusLabel);
            this._GroupBoxTestAccount.Controls.Add(this._StatusPictureBox);
            this._GroupBoxTestAccount.Controls.Add(this._TestButton);
            this._GroupBoxTestAccount.Controls.Add(this._LabelTestInfo);
            resources.ApplyResources(this._GroupBoxTestAccount, "_GroupBoxTestAccount");
            this._GroupBoxTestAccount.Name = "_GroupBoxTestAccount";
            this._GroupBoxTestAccount.TabStop = false;
            // 
            // _CopyErrorButton
            // 
            resources.ApplyResources(this._CopyErrorButton, "_CopyErrorButton");
            this._CopyErrorButton.Name = "_CopyErrorButton";
            this._CopyErrorButton.UseVisualStyleBackColor = true;
            this._CopyErrorButton.Click += new System.EventHandler(this._CopyErrorButton_Click);
            // 
            // _StatusLabel
            // 
            resources.ApplyResources(this._StatusLabel, "_StatusLabel");
            this._StatusLabel.ForeColor = System.Drawing.Color.Red;
            this._StatusLabel.Name = "_StatusLabel";
            // 
            // _StatusPictureBox
            // 
            this._StatusPictureBox.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.test_ok;
            resources.ApplyResources(this._StatusPictureBox, "_StatusPictureBox");
            this._StatusPictureBox.Name = "_StatusPictureBox";
            this._StatusPictureBox.TabStop = false;
            // 
            // _TestButton
            // 
            resources.ApplyResources(this._TestButton, "_TestButton");
            this._TestButton.Name = "_TestButton";
            this._TestButton.UseVisualStyleBackColor = true;
            this._TestButton.Click += new System.EventHandler(this._TestButton_Click);
            // 
            // _LabelTestInfo
            // 
            resources.ApplyResources(this._LabelTestInfo, "_LabelTestInfo");
            this._LabelTestInfo.Name = "_LabelTestInfo";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _TableLayoutPanel
            // 
            resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
            this._TableLayoutPanel.Controls.Add(this._PanelUserInfo, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._PanelServerInfo, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._PanelLogonInfo, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._PanelTestAccount, 0, 3);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            // 
            // _PanelUserInfo
            // 
            this._PanelUserInfo.Controls.Add(this._GroupBoxUserInfo);
            resources.ApplyResources(this._PanelUserInfo, "_PanelUserInfo");
            this._PanelUserInfo.Name = "_PanelUserInfo";
            // 
            // _PanelServerInfo
            // 
            this._PanelServerInfo.Controls.Add(this._GroupBoxServerInfo);
            resources.ApplyResources(this._PanelServerInfo, "_PanelServerInfo");
            this._PanelServerInfo.Name = "_PanelServerInfo";
            // 
            // _PanelLogonInfo
            // 
            this._PanelLogonInfo.Controls.Add(this._GroupBoxLogonInfo);
            resources.ApplyResources(this._PanelLogonInfo, "_PanelLogonInfo");
            this._PanelLogonInfo.Name = "_PanelLogonInfo";
            // 
            // _PanelTestAccount
            // 
            this._PanelTestAccount.Controls.Add(this._GroupBoxTestAccount);
            resources.ApplyResources(this._PanelTestAccount, "_PanelTestAccount");
            this._PanelTestAccount.Name = "_PanelTestAccount";
            // 
            // _WarningProvider
            // 
            this._WarningProvider.ContainerControl = this;
            resources.ApplyResources(this._WarningProvider, "_WarningProvider");
            // 
            // ExternalInternetMailAddressForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(744, 517);
            this.Name = "ExternalInternetMailAddressForm";
            this._GroupBoxUserInfo.ResumeLayout(false);
            this._GroupBoxUserInfo.PerformLayout();
            this._GroupBoxServerInfo.ResumeLayout(false);
            this._GroupBoxServerInfo.PerformLayout();
            this._GroupBoxLogonInfo.ResumeLayout(false);
            this._GroupBoxLogonInfo.PerformLayout();
            this._GroupBoxTestAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._StatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._PanelUserInfo.ResumeLayout(false);
            this._PanelServerInfo.ResumeLayout(false);
            this._PanelLogonInfo.ResumeLayout(false);
            this._PanelTestAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._WarningProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Контролы
        /// <summary>
        /// Groupbox информации о пользователе
        /// </summary>
        private GroupBox _GroupBoxUserInfo;

        /// <summary>
        /// Групбокс описывающий серверы почтового ящика
        /// </summary>
        private GroupBox _GroupBoxServerInfo;

        /// <summary>
        /// Групбокс описывающий учетную запись почтового ящика
        /// </summary>
        private GroupBox _GroupBoxLogonInfo;

        /// <summary>
        /// Групбокс для тестирования учетной записи ящика
        /// </summary>
        private GroupBox _GroupBoxTestAccount;

        /// <summary>
        /// Имя пользователя
        /// </summary>
        private TextBox _NameTextBox;

        /// <summary>
        /// Адрес эл. почты пользователя
        /// </summary>
        private TextBox _AddressTextBox;

        /// <summary>
        /// Метка имени пользователя
        /// </summary>
        private Label _LabelName;

        /// <summary>
        /// Метка адреса эл. почты пользователя
        /// </summary>
        private Label _LabelAddress;

        /// <summary>
        /// Метка почтового сервера
        /// </summary>
        private Label _LabelIncomingMailServer;

        /// <summary>
        /// Метка исходящего почтового сервера
        /// </summary>
        private Label _LabelOutgoingMailServer;

        /// <summary>
        /// Метка имени пользователя
        /// </summary>
        private Label _LabelUserName;

        /// <summary>
        /// Метка пароля
        /// </summary>
        private Label _LabelPassword;

        /// <summary>
        /// Адрес почтового сервера
        /// </summary>
        private TextBox _IncomingMailServerTextBox;

        /// <summary>
        /// Адрес исходящего почтового сервера
        /// </summary>
        private TextBox _OutgoingMailServerTextBox;

        /// <summary>
        /// Имя указанного пользователя
        /// </summary>
        private TextBox _UserNameTextBox;

        /// <summary>
        /// Пароль указанного пользователя
        /// </summary>
        private TextBox _PasswordTextBox;

        /// <summary>
        /// Метка текста инфы для связи
        /// </summary>
        private Label _LabelTestInfo;

        /// <summary>
        /// Метка результата проверки
        /// </summary>
        private PictureBox _StatusPictureBox;

        /// <summary>
        /// Метка с результатом теста
        /// </summary>
        private Label _StatusLabel;

        /// <summary>
        /// Кнопка запуска тестирования
        /// </summary>
        private Button _TestButton;

        /// <summary>
        /// ErrorProvider для контроллера задания имя ящика
        /// </summary>
        private System.Windows.Forms.ErrorProvider _ErrorProvider;

        /// <summary>
        /// Компонент разметки формы
        /// </summary>
        private TableLayoutPanel _TableLayoutPanel;

        /// <summary>
        /// Панели-контейнеры
        /// </summary>
        private Panel _PanelUserInfo;
        /// <summary>
        /// Panel holding the server group box, placed in row 1 of the table layout.
        /// </summary>
        private Panel _PanelServerInfo;
        /// <summary>
        /// Panel holding the logon group box, placed in row 2 of the table layout.
        /// </summary>
        private Panel _PanelLogonInfo;
        /// <summary>
        /// Panel holding the test group box, placed in row 3 of the table layout.
        /// </summary>
        private Panel _PanelTestAccount;

        /// <summary>
        /// Поставщик предупреждений
        /// </summary>
        private ErrorProvider _WarningProvider;
        /// <summary>
        /// Tooltip for the copy-error button. Its text is set in ActivateRoutine.
        /// </summary>
        private ToolTip toolTip1;
        /// <summary>
        /// Скопировать ошибку
        /// </summary>
        private Button _CopyErrorButton;

        /// <summary>
        /// Поставщик интерфейса автодетекта настроек ящика
        /// </summary>
        private InterfaceHolder<IAutodetectSupplier> _AutodetectSupplier = new InterfaceHolder<IAutodetectSupplier>(
            "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier");

        /// <summary>
        /// Поставщик интерфейса секьюрности пароля
        /// </summary>
        private InterfaceHolder<ISecuritySupplier> _SecuritySupplier = new InterfaceHolder<ISecuritySupplier>(
            "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");
        #endregion
		#endregion
    }
}
