using System;
using System.Text;
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Settings.Models.Error;
using JalmeZo.Web.Settings.Views.PasswordSettings;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.Security.Cryptography;

namespace JalmeZo.Web.Settings.Models.PasswordSettings
{
    /// <summary>
    /// Информация для формы настроек пароля пользователя JalmeZo.
    /// </summary>
    public class PasswordSettingsFormInfo : ISettingsFormInfo
    {
        /// <summary>
        /// Property key carrying the message shown to the user after a failed change; Load resets
        /// it to an empty string.
        /// </summary>
        public const string ChangeException = "ChangeException";
        public const string IsDelegateUser = "IsDelegateUser";

        /// <summary>
        /// Получить название формы.
        /// </summary>
        public string Name
        {
            get { return Resource.PasswordChangeFormName; }
        }
        /// <summary>
        /// Получить описание формы.
        /// </summary>
        public string Description
        {
            get { return Resource.PasswordChangeFormDescription; }
        }
        /// <summary>
        /// Получить уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            get { return "passwordsettings"; }
        }
        /// <summary>
        /// Получить иконку формы.
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Settings.Content.Images.changepassword.png"; }
        }
        /// <summary>
        /// Получить позицию формы в списке.
        /// </summary>
        public int PositionIndex
        {
            get { return 4; }
        }
        /// <summary>
        /// Получить путь до файла с отрисовываемой формой.
        /// </summary>
        public string URL
        {
            get { return "~/Views/PasswordSettings/_PasswordSettings.cshtml"; }
        }
        /// <summary>
        /// Создать объект контроллера частичного представления.
        /// </summary>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        /// <returns>Объект контроллера частичного представления.</returns>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new PasswordSettingsPartialViewObjectController(this, applicationController, settingsFormModel);
        }

        /// <summary>
        /// Mutable on purpose: Load turns the button off for a delegate user. The value lives on
        /// this info object, so it persists for as long as the same instance is reused.
        /// </summary>
        private bool _ShowSaveButton = true;

        /// <summary>
        /// Показать кнопку Сохранить
        /// </summary>
        public bool ShowSaveButton 
        {
            get
            {
                return _ShowSaveButton;
            }
            set
            {
                _ShowSaveButton = value;
            }
        }
    }
    /// <summary>
    /// Объект контроллера частичного представления формы настроек пароля пользователя JalmeZo.
    /// </summary>
    class PasswordSettingsPartialViewObjectController : BaseSettingsPartialViewObjectController
    {
        /// <summary>
        /// Конструктор для создания объекта контроллера частичного представления формы настроек пароля пользователя JalmeZo.
        /// </summary>
        /// <param name="settingsFormInfo">Информация для формы настроек  пользователя JalmeZo.</param>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        public PasswordSettingsPartialViewObjectController(ISettingsFormInfo settingsFormInfo,
            ApplicationController applicationController, SettingsFormModel settingsFormModel) :
            base(settingsFormInfo, applicationController, settingsFormModel)
        {
        }
        /// <summary>
        /// Загрузить данные формы из хранилища настроек пользователя.
        /// <para>Считать и занести в настройки формы настроек пользователя.</para>
        /// </summary>
        public override void Load()
        {
            // The user is acting on behalf of someone else when the two user OIDs differ; such a
            // user may not change the password.
            var isDelegateUser = !_ApplicationController.SessionJalmeZo.ActAsUserOID.Equals(_ApplicationController.SessionJalmeZo.ActingUserOID);

            // - исключение при смене пароля
            _SettingsFormModel.Properties[PasswordSettingsFormInfo.ChangeException] = string.Empty;
            _SettingsFormModel.Properties[PasswordSettingsFormInfo.IsDelegateUser] = isDelegateUser;

            (_SettingsFormModel.SettingsFormInfo as PasswordSettingsFormInfo).ShowSaveButton = !isDelegateUser;

            base.Load();
        }
        /// <summary>
        /// Сохранить данные формы в хранилище настроек пользователя.
        /// <para>Валидировать данные формы на клиенте и сервере (при необходимости).</para>
        /// <para>Записать данные из формы в настройки пользователя.</para>
        /// </summary>
        public override void Save()
        {
            // Same delegate check as in Load, repeated so that a save request cannot change the
            // password even if the button was hidden.
            if (!_ApplicationController.SessionJalmeZo.ActAsUserOID.Equals(_ApplicationController.SessionJalmeZo.ActingUserOID))
                return;

            // текущий пароль
            var currentPasswordSetting = _SettingsFormModel.CurrentPasswordSetting;
            // Empty input writes the message into the form for display and also throws, so the
            // caller stops before base.Save.
            if (currentPasswordSetting == null || string.IsNullOrEmpty(currentPasswordSetting))
            {
                _SettingsFormModel.Properties[PasswordSettingsFormInfo.ChangeException] = JalmeZo.Web.Settings.Views.PasswordSettings.Resource.InputCurrentPassword;
                throw new SettingsException(JalmeZo.Web.Settings.Views.PasswordSettings.Resource.InputCurrentPassword);
            }

            // новый пароль
            var newPasswordSetting = _SettingsFormModel.NewPasswordSetting;
            if (newPasswordSetting == null || string.IsNullOrEmpty(newPasswordSetting))
            {
                _SettingsFormModel.Properties[PasswordSettingsFormInfo.ChangeException] = JalmeZo.Web.Settings.Views.PasswordSettings.Resource.InputNewPassword;
                throw new SettingsException(JalmeZo.Web.Settings.Views.PasswordSettings.Resource.InputNewPassword);
            }

            try
            {
                // The changer is obtained for the current user; disposing it at the end of the
                // using block is where the change is expected to be submitted, after both
                // scrambled passwords are set.
                using (var passwordChanger = _ApplicationController.SessionJalmeZo.AccessControlManager.UserManagment.ChangePassword2
                    (_ApplicationController.SessionJalmeZo.AccessControlManager.CurrentUserOID))
                {
                    // The algorithm name and public key come from the server; the as-cast yields
                    // null if the created provider is not an RSACryptoServiceProvider.
                    using (var scramblingAlgorithm = RSA.Create(passwordChanger.ScramblingAlgorithmName) as
                        RSACryptoServiceProvider)
                    {
                        scramblingAlgorithm.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                        // Encrypt with false uses PKCS#1 v1.5 padding rather than OAEP; the server
                        // side must decrypt with the same padding. Both passwords are UTF-8
                        // encoded.
                        passwordChanger.OldScrambledPassword = scramblingAlgorithm.Encrypt(
                            Encoding.UTF8.GetBytes(currentPasswordSetting), false);
                        passwordChanger.ScrambledPassword = scramblingAlgorithm.Encrypt(
                            Encoding.UTF8.GetBytes(newPasswordSetting), false);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one raised on dispose, is shown through the form and
                // rethrown as SettingsException with the original as the inner exception.
                _SettingsFormModel.Properties[PasswordSettingsFormInfo.ChangeException] = e.Message;
                throw new SettingsException(e.Message, e);
            }

            base.Save();
        }
    }
}
