/*
 * A properties form that edits two attributes of the object in ObjectHolder: an email address for
 * receiving notifications and a web server URL. ActivateRoutine loads both values into text boxes,
 * keeps them as baselines, and then subscribes to text changes. Each change clears that box's
 * error and passes the tag, the baseline and the current text to ProcessValueChanged. CanSave
 * validates both fields before deferring to the base check, SaveCompleted moves the baselines to
 * the saved text, and Shutdown unsubscribes and clears everything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class NotificationsRoutingUserForm : BasePropertiesControl
    {
        public NotificationsRoutingUserForm()
        {
            InitializeComponent();
            // The error provider is created outside the components container, so it is disposed
            // here, together with the form.
            Disposed += (sender, e) => _ErrorProvider.Dispose();
        }

        public override Icon FormIcon
        {
            get { return Resource.image_MailEarth; }
        }

        private string _InitialEmailAddres = string.Empty;
        private string _InitialWebServerURL = string.Empty;

        protected override void ActivateRoutine()
        {
            // Заполнение начального Email
            base.ActivateRoutine();

            // Box and baseline are filled only when the attribute exists; otherwise the baseline
            // stays empty.
            if (ObjectHolder[SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag].Exists)
            {
                _InitialEmailAddres = _EmailAddressForReceivingNotificationsTextBox.Text = ObjectHolder[SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag].StringValue;
            }

            if (ObjectHolder[SubsystemMailingNotifications.Attributes.WebServer.Tag].Exists)
            {
                _InitialWebServerURL = _URLWebServerTextBox.Text = ObjectHolder[SubsystemMailingNotifications.Attributes.WebServer.Tag].StringValue;
            }

            // Заполнение надписи текстбокса с заполнением URL
            _URLWebServerLabel.Text = string.Format(Resource.FillURLText, ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetObjectDisplayName(Library.Objects.LibraryOID));

            // Инициализация событий изменения значения
            _EmailAddressForReceivingNotificationsTextBox.TextChanged += _EmailAddressForReceivingNotificationsTextBox_TextChanged;
            // Handlers are attached after the boxes are filled, so loading values reports no
            // change. Only Shutdown detaches them, so each activation needs a matching Shutdown or
            // every handler runs twice.
            _URLWebServerTextBox.TextChanged += _URLWebServerTextBox_TextChanged;
        }

        private readonly ErrorProvider _ErrorProvider = new ErrorProvider();

        private void _EmailAddressForReceivingNotificationsTextBox_TextChanged(object sender, EventArgs e)
        {
            // Очистка ошибок
            _ErrorProvider.SetError(_EmailAddressForReceivingNotificationsTextBox, string.Empty);

            // Генерация события необходимости сохранения изменений
            ProcessValueChanged(SubsystemMailingNotifications.Attributes.EmailAddressToReceiveNotifications.Tag, _InitialEmailAddres, _EmailAddressForReceivingNotificationsTextBox.Text);
        }

        private void _URLWebServerTextBox_TextChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_URLWebServerTextBox, string.Empty);

            ProcessValueChanged(SubsystemMailingNotifications.Attributes.WebServer.Tag, _InitialWebServerURL, _URLWebServerTextBox.Text);
        }

        public override bool CanSave
        {
            get
            {
                // Проверка email на корректность
                _ErrorProvider.SetError(_EmailAddressForReceivingNotificationsTextBox, string.Empty);

                string value = _EmailAddressForReceivingNotificationsTextBox.Text;

                // Blank or whitespace-only email passes. The URL check below uses IsNullOrEmpty,
                // so a URL made only of spaces is still matched against its pattern and fails.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    string emailRegexFormat = @"^[\w\-.+_%]+@[\w\.\-]+\.[A-Za-z0-9]{2,}$";
                    if (Regex.Matches(value, emailRegexFormat, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled).Count == 0)
                    {
                        // The negative padding moves the icon 20 pixels over the text box instead
                        // of beside it.
                        _ErrorProvider.SetIconPadding(_EmailAddressForReceivingNotificationsTextBox, -20);
                        _ErrorProvider.SetError(_EmailAddressForReceivingNotificationsTextBox, Resource.NotValidEmailAddressText);

                        // Returning here skips the URL check, so at most one field shows an error
                        // per call.
                        return false;
                    }
                }

                // Проверка URL на корректность
                var url = _URLWebServerTextBox.Text;
                if (!string.IsNullOrEmpty(url))
                {
                    // The scheme is optional, but the host needs at least one dot. For example,
                    // "example.com/path" matches and "localhost" fails.
                    var urlFormat = @"^(?:http(s)?:\/\/)?[\w.-]+(?:\.[\w\.-]+)+[\w\-\._~:/?#[\]@!\$&'\(\)\*\+,;=.]+$";
                    if (Regex.Matches(url, urlFormat, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled).Count == 0)
                    {
                        _ErrorProvider.SetError(_URLWebServerTextBox, Resource.NotValidUrlErrorText);
                        _ErrorProvider.SetIconPadding(_URLWebServerTextBox, -20);

                        return false;
                    }
                }

                // Если проверка пройдена
                return base.CanSave;
            }
        }

        public override void SaveCompleted()
        {
            // Смено начального значения формы
            base.SaveCompleted();

            // Later edits are then compared with what was just saved.
            _InitialEmailAddres = _EmailAddressForReceivingNotificationsTextBox.Text;
            _InitialWebServerURL = _URLWebServerTextBox.Text;
        }

        public override void Shutdown()
        {
            // Отписка от событий изменения значения формы
            _EmailAddressForReceivingNotificationsTextBox.TextChanged -= _EmailAddressForReceivingNotificationsTextBox_TextChanged;
            _URLWebServerTextBox.TextChanged -= _URLWebServerTextBox_TextChanged;

            // Имицализация начальными занчениями
            _InitialEmailAddres = string.Empty;
            _InitialWebServerURL = string.Empty;
            // The boxes are cleared after the handlers are detached, so clearing reports no
            // change.
            _EmailAddressForReceivingNotificationsTextBox.Text = string.Empty;
            _URLWebServerTextBox.Text = string.Empty;

            base.Shutdown();
        }
    }
}
