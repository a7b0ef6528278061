using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture;

namespace JalmeZo.Web.Settings.Models.Localization
{
    /// <summary>
    /// Информация для формы настрек локализации.
    /// <para>Название формы.</para>
    /// <para>Описание формы.</para>
    /// <para>Уникальноеимя формы.</para>
    /// <para>Иконка формы.</para>
    /// <para>Позиция формы в списке.</para>
    /// <para>Путь к файлу с формой.</para>
    /// <para>Объект контроллера фомы.</para>
    /// <para>Будет показана кнопка Сохранить.</para>
    /// </summary>
    public class LocalizationSettingsFormInfo : ISettingsFormInfo
    {
        /// <summary>
        /// Название модели данных для поля "С сервера" (По локализации JalmeZo).
        /// </summary>
        public const string FromServerName = "FromServer";
        /// <summary>
        /// Название модели данных для поля "Текущие настройки системы" (По локализации браузера).
        /// </summary>
        public const string CurrentSystemSettingsName = "CurrentSystemSettings";
        /// <summary>
        /// Название модели данных для поля "Задать польз-ем".
        /// </summary>
        public const string SetByUserName = "SetByUser";
        /// <summary>
        /// Название модели данных для поля "Локаль для UI".
        /// </summary>
        public const string UserCultureName = "UserCultureName";

        /// <summary>
        /// Получить название формы.
        /// </summary>
        public string Name
        {
            get { return Resource.LocalizationSettingsFormName; }
        }
        /// <summary>
        /// Получить описание формы.
        /// </summary>
        public string Description
        {
            get { return Resource.LocalizationSettingsFormDescription; }
        }
        /// <summary>
        /// Получить уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            get { return "localizationsettings"; }
        }
        /// <summary>
        /// Получить иконку формы.
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Settings.Content.Images.localization.png"; }
        }
        /// <summary>
        /// Получить позицию формы в списке.
        /// </summary>
        public int PositionIndex
        {
            // Shares position 4 with the password and category forms; their order among themselves
            // depends on how the list is sorted.
            get { return 4; }
        }
        /// <summary>
        /// Получить путь до файла с отрисовываемой формой.
        /// </summary>
        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.Settings.dll/JalmeZo.Web.Settings.Views.Localization._LocalizationdSettings.cshtml"; }
        }
        /// <summary>
        /// Создать объект контроллера частичного представления.
        /// </summary>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        /// <returns>Объект контроллера частичного представления.</returns>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new LocalizationSettingsPartialViewObjectController(this, applicationController, settingsFormModel);
        }
        /// <summary>
        /// Будет показана кнопка Сохранить.
        /// </summary>
        public bool ShowSaveButton
        {
            get { return true; }
        }
    }
    /// <summary>
    /// Объект контроллера частичного представления формы Настройки локализации.
    /// </summary>
    public class LocalizationSettingsPartialViewObjectController : BaseSettingsPartialViewObjectController
    {
        /// <summary>
        /// Конструктор для создания объекта контроллера частичного представления формы Настройки локализации.
        /// </summary>
        /// <param name="settingsFormInfo">Информация для формы настроек  пользователя JalmeZo.</param>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        public LocalizationSettingsPartialViewObjectController(ISettingsFormInfo settingsFormInfo,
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
            var settingsManager = _ApplicationController.UserSettingsManager;
            // Reloads from the store before reading, unlike the web settings form, so the form
            // reflects the saved culture rather than a stale copy.
            settingsManager.LoadSettings();
            var cultureSettings = settingsManager.Settings.Culture;
            // - задействовать для UI JalmeZo            
            if (cultureSettings != null)
            {
                _SettingsFormModel.Properties[LocalizationSettingsFormInfo.FromServerName] =
                    cultureSettings.CultureSource == CultureSourceType.FromServer;
                _SettingsFormModel.Properties[LocalizationSettingsFormInfo.CurrentSystemSettingsName] =
                    cultureSettings.CultureSource == CultureSourceType.CurrentSystemSettings;
                _SettingsFormModel.Properties[LocalizationSettingsFormInfo.SetByUserName] =
                    cultureSettings.CultureSource == CultureSourceType.SetByUser;
                _SettingsFormModel.Properties[LocalizationSettingsFormInfo.UserCultureName] =
                    cultureSettings.UserCultureName;
            }

            base.Load();
        }
        /// <summary>
        /// Сохранить данные формы в хранилище настроек пользователя.
        /// <para>Провалидировать данные формы на клиенте и сервере (при необходимости).</para>
        /// <para>Записать данные из формы в настройки пользователя.</para>
        /// </summary>
        public override void Save()
        {
            // A fresh object: if no option is checked, CultureSource keeps the CultureSettings
            // default.
            var cultureSettings = new CultureSettings();
            // - задействовать для UI JalmeZo            
            var fromServer = SettingsFormModelExtender.GetPropertyBoolValue(_SettingsFormModel, LocalizationSettingsFormInfo.FromServerName);
            // The three options are checked in order and each overwrites the previous one, so if
            // several come back true the last one checked, SpecifiedLocale, wins.
            if (fromServer.HasValue && fromServer.Value)
            {
                cultureSettings.CultureSource = CultureSourceType.FromServer;
            }
            var currentSystemSettings = SettingsFormModelExtender.GetPropertyBoolValue(_SettingsFormModel, LocalizationSettingsFormInfo.CurrentSystemSettingsName);
            if (currentSystemSettings.HasValue && currentSystemSettings.Value)
            {
                cultureSettings.CultureSource = CultureSourceType.CurrentSystemSettings;
            }

            var setByUser = SettingsFormModelExtender.GetPropertyBoolValue(_SettingsFormModel, LocalizationSettingsFormInfo.SetByUserName);
            if (setByUser.HasValue && setByUser.Value)
            {
                cultureSettings.CultureSource = CultureSourceType.SetByUser;
            }

            var userCultureName = SettingsFormModelExtender.GetPropertyStringValue(_SettingsFormModel, LocalizationSettingsFormInfo.UserCultureName);
            // A blank culture name is not stored, leaving the default, even when SpecifiedLocale
            // is chosen.
            if (!string.IsNullOrWhiteSpace(userCultureName))
            {
                cultureSettings.UserCultureName = userCultureName;
            }

            var userSettingsManager = _ApplicationController.UserSettingsManager;
            userSettingsManager.Settings.Culture = cultureSettings;
            userSettingsManager.SaveSettings();

            // Applies the new culture to the running application right after the settings are
            // saved.
            _ApplicationController.ReloadCultureSettings();

            base.Save();
        }
    }
}
