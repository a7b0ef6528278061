using System;
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;

namespace JalmeZo.Web.Settings.Models.WebSettings
{
    /// <summary>
    /// Информация для формы отображения настроек для веб-клиента JalmeZo.
    /// <para>Название формы.</para>
    /// <para>Описание формы.</para>
    /// <para>Уникальноеимя формы.</para>
    /// <para>Иконка формы.</para>
    /// <para>Позиция формы в списке.</para>
    /// <para>Путь к файлу с формой.</para>
    /// <para>Объект контроллера фомы.</para>
    /// <para>Будет показана кнопка Сохранить.</para>
    /// </summary>
    public class WebSettingsFormInfo : ISettingsFormInfo
    {
        /// <summary>
        /// These keys index SettingsFormModel.Properties, so Load, Save and the view must all use
        /// the same strings; renaming one here without the view silently drops that field.
        /// </summary>
        public const string GridRowCountPropertyName = "GridRowCount";
        public const string GridReloadTimeoutPropertyName = "GridReloadTimeout";
        public const string ShowDocumentInNewWindowPropertyName = "ShowDocumentInNewWindow";
        public const string ReturnToPreviousPage = "ReturnToPreviousPage";
        public const string NotifyOnExitFromDocumentOnEdit = "NotifyOnExitFromDocumentOnEdit";

        /// <summary>
        /// Ключ для поля способа представления документа в ЛТ.
        /// </summary>
        public const string LiteModePropertyName = "LiteMode";

        /// <summary>
        /// Ключ для поля местоположения ЛТ.
        /// </summary>
        public const string LiteModePositionPropertyName = "LiteModePosition";
        /// <summary>
        /// Получить название формы.
        /// </summary>
        public string Name
        {
            get { return Resource.WebClientSettingsName; }
        }
        /// <summary>
        /// Получить описание формы.
        /// </summary>
        public string Description
        {
            get { return Resource.WebClientSettingsDescription; }
        }
        /// <summary>
        /// Получить уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            // Unique name of the form among the settings forms; other code may look the form up by
            // this string, so it should not change.
            get { return "websettings"; }
        }
        /// <summary>
        /// Получить иконку формы.
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Settings.Content.Images.window_settings.png"; }
        }
        /// <summary>
        /// Получить позицию формы в списке.
        /// </summary>
        public int PositionIndex
        {
            get { return 1; }
        }
        /// <summary>
        /// Получить путь до файла с отрисовываемой формой.
        /// </summary>
        public string URL
        {
            // Path into the plug-in assembly, with the view named by its namespace and file name;
            // moving or renaming the cshtml breaks it.
            get { return "~/Plugin/JalmeZo.Web.Settings.dll/JalmeZo.Web.Settings.Views.WebSettings._WebSettings.cshtml"; }
        }
        /// <summary>
        /// Будет показана кнопка Сохранить.
        /// </summary>
        public bool ShowSaveButton
        {
            get { return true; }
        }
        /// <summary>
        /// Создать объект контроллера частичного представления.
        /// </summary>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        /// <returns>Объект контроллера частичного представления.</returns>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new WebSettingsPartialViewObjectController(this, applicationController, settingsFormModel);
        }
    }
    /// <summary>
    /// Объект контроллера частичного представления формы Настройки веб-клиента JalmeZo.
    /// </summary>
    class WebSettingsPartialViewObjectController : BaseSettingsPartialViewObjectController
    {
        /// <summary>
        /// Конструктор для создания объекта контроллера частичного представления формы Настройки веб-клиента JalmeZo.
        /// </summary>
        /// <param name="settingsFormInfo">Информация для формы настроек  пользователя JalmeZo.</param>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        public WebSettingsPartialViewObjectController(ISettingsFormInfo settingsFormInfo,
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

            // Reads the settings cached for the current session rather than reloading from the
            // store, so the form shows what the session currently uses.
            var webClientSettings = _ApplicationController.WebClientSettings;
            // - размер страницы - количество документов в таблице, отображаемых при запросе списка. 
            _SettingsFormModel.Properties[WebSettingsFormInfo.GridRowCountPropertyName] = webClientSettings.GridRowCount;
            // - интервал автоматического обновления.
            _SettingsFormModel.Properties[WebSettingsFormInfo.GridReloadTimeoutPropertyName] = webClientSettings.GridReloadTimeout;
            // - показывать документ в новом окне
            _SettingsFormModel.Properties[WebSettingsFormInfo.ShowDocumentInNewWindowPropertyName] = webClientSettings.ShowDocumentInNewWindow;
            // - возвращться на предыдущую страницу при выходе из документа.
            _SettingsFormModel.Properties[WebSettingsFormInfo.ReturnToPreviousPage] = webClientSettings.ReturnToPreviousPage;
            // - уведомлять при выходе из документа в режиме редактирования.
            _SettingsFormModel.Properties[WebSettingsFormInfo.NotifyOnExitFromDocumentOnEdit] = webClientSettings.NotifyOnExitFromDocumentOnEdit;
            // - местоположение ЛТ.
            _SettingsFormModel.Properties[WebSettingsFormInfo.LiteModePositionPropertyName] = webClientSettings.LiteModePosition.ToString();
            
            base.Load();
        }
        /// <summary>
        /// Сохранить данные формы в хранилище настроек пользователя.
        /// <para>Провалидировать данные формы на клиенте и сервере (при необходимости).</para>
        /// <para>Записать данные из формы в настройки пользователя.</para>
        /// </summary>
        public override void Save()
        {
            // Starts from a fresh object rather than the loaded one, so any field the form does
            // not send keeps the WebClientSettings default instead of the previous value.
            var webClientSettings = new WebClientSettings();
            // - размер страницы - количество документов в таблице, отображаемых при запросе списка. 
            var gridRowCount = SettingsFormModelExtender.GetPropertyIntValue
                (_SettingsFormModel, WebSettingsFormInfo.GridRowCountPropertyName);
            // A missing or unparsable value leaves the default in place; no error is raised for
            // bad input.
            if (gridRowCount.HasValue)
                webClientSettings.GridRowCount = gridRowCount.Value;
            // - интервал автоматического обновления
            var gridReloadTimeout = SettingsFormModelExtender.GetPropertyIntValue(_SettingsFormModel, WebSettingsFormInfo.GridReloadTimeoutPropertyName);
            if (gridReloadTimeout.HasValue)
                webClientSettings.GridReloadTimeout = gridReloadTimeout.Value;
            // - показывать документ в новом окне
            var showDocumentInNewWindow = SettingsFormModelExtender.GetPropertyBoolValue
                (_SettingsFormModel, WebSettingsFormInfo.ShowDocumentInNewWindowPropertyName);
            if (showDocumentInNewWindow.HasValue)
                webClientSettings.ShowDocumentInNewWindow = showDocumentInNewWindow.Value;
            // - возвращться на предыдущую страницу при выходе из документа.
            var returnToPreviousPage = SettingsFormModelExtender.GetPropertyBoolValue
                (_SettingsFormModel, WebSettingsFormInfo.ReturnToPreviousPage);
            if (returnToPreviousPage.HasValue)
                webClientSettings.ReturnToPreviousPage = returnToPreviousPage.Value;
            // - уведомлять при выходе из документа в режиме редактирования
            var notifyOnExitFromDocumentOnEdit = SettingsFormModelExtender.GetPropertyBoolValue
                (_SettingsFormModel, WebSettingsFormInfo.NotifyOnExitFromDocumentOnEdit);
            if (notifyOnExitFromDocumentOnEdit.HasValue)
                webClientSettings.NotifyOnExitFromDocumentOnEdit = notifyOnExitFromDocumentOnEdit.Value;
            // - местоположение ЛТ (нижнее или правое)
            var liteModePosition = SettingsFormModelExtender.GetPropertyStringValue(_SettingsFormModel, WebSettingsFormInfo.LiteModePositionPropertyName);
            LiteModePositionEnum LiteModePositionValue;
            // An empty value or a name that is not a LiteModePositionEnum member falls back to
            // Bottom; TryParse also accepts numeric strings, so "1" maps to whichever member has
            // that value.
            if (string.IsNullOrWhiteSpace(liteModePosition) || !Enum.TryParse(liteModePosition, out LiteModePositionValue))
            {
                webClientSettings.LiteModePosition = LiteModePositionEnum.AfterCard;
            }
            else
            {
                webClientSettings.LiteModePosition = LiteModePositionValue;
            }

            // Marks the object as changed; this happens before it is attached to the manager so
            // that SaveSettings includes it.
            webClientSettings.SetDirty();

            var userSettingsManager = _ApplicationController.UserSettingsManager;
            // Replaces the whole web client section in the user's stored settings with the new
            // object.
            userSettingsManager.Settings.WebClient = webClientSettings;
            userSettingsManager.SaveSettings();

            // обновить настройки веб-клиента в текущей сессии
            _ApplicationController.WebClientSettings = webClientSettings;

            base.Save();
        }
    }
}
