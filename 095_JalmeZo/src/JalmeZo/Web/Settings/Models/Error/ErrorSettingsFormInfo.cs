using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

namespace JalmeZo.Web.Settings.Models.Error
{
    /// <summary>
    /// Информация для формы отображения настроек для веб-клиента JalmeZo.
    /// </summary>
    public class ErrorSettingsFormInfo : ISettingsFormInfo
    {
        /// <summary>
        /// Получить название формы.
        /// </summary>
        public string Name => Resource.ErrorName;

        /// <summary>
        /// Получить описание формы.
        /// </summary>
        public string Description => Resource.ErrorDescription;

        /// <summary>
        /// Получить уникальное имя формы.
        /// </summary>
        public string UniqueName => "Error";

        /// <summary>
        /// Получить иконку формы.
        /// </summary>
        public string Icon => "/Content/Temp/JalmeZo.Web.Settings.Content.Images.window_settings.png";

        /// <summary>
        /// Получить позицию формы в списке.
        /// </summary>
        public int PositionIndex => 1;

        /// <summary>
        /// Получить путь до файла с отрисовываемой формой.
        /// </summary>
        public string URL => "~/Plugin/JalmeZo.Web.Settings.dll/JalmeZo.Web.Settings.Views.Error._ErrorSettings.cshtml";

        /// <summary>
        /// Будет показана кнопка Сохранить.
        /// </summary>
        public bool ShowSaveButton => false;

        /// <summary>
        /// Создать объект контроллера частичного представления.
        /// </summary>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        /// <returns>Объект контроллера частичного представления.</returns>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            // Returns null because this form has no load or save logic; callers must handle a null
            // controller.
            return null;
        }
    }
}
