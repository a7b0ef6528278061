using System;
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace JalmeZo.Web.Settings.Models.DisabledForCreationCategories
{
    /// <summary>
    /// Информация для формы настроек категорий, недоступных для создания.
    /// <para>Название формы.</para>
    /// <para>Описание формы.</para>
    /// <para>Уникальное имя формы.</para>
    /// <para>Иконка формы.</para>
    /// <para>Позиция формы в списке.</para>
    /// <para>Путь к файлу с формой.</para>
    /// <para>Объект контроллера формы.</para>
    /// <para>Будет показана кнопка Сохранить.</para>
    /// </summary>
    public class DisabledForCreationCategoriesInfo : ISettingsFormInfo
    {
        /// <summary>
        /// Static and mutable, and distinct from UniqueName, which returns a different string; do
        /// not use the two interchangeably.
        /// </summary>
        public static string FormUniqueName = typeof(DisabledForCreationCategoriesInfo).FullName;
        /// <summary>
        /// On Load this key holds a DS.OID array; on Save the posted value is expected as a string
        /// array whose first item is a comma-separated list.
        /// </summary>
        public const string DisabledCategories = "DisabledCategories";

        /// <summary>
        /// Получить название формы.
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.DisplayName;
            }
        }
        /// <summary>
        /// Получить описание формы.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Получить уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            get { return "DisabledForCreationCategories"; }
        }
        /// <summary>
        /// Получить иконку формы.
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Settings.Content.Images.disabledForCreationCategories.png"; }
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
            get { return "~/Views/DisabledForCreationCategories/_DisabledForCreationCategories.cshtml"; }
        }
        /// <summary>
        /// Создать объект контроллера частичного представления.
        /// </summary>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        /// <returns>Объект контроллера частичного представления.</returns>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new DisabledForCreationCategoriesController(this, applicationController, settingsFormModel);
        }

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
    /// Объект контроллера частичного представления формы настроек категорий, недоступных для создания.
    /// </summary>
    class DisabledForCreationCategoriesController : BaseSettingsPartialViewObjectController
    {
        /// <summary>
        /// Конструктор для создания объекта контроллера частичного представления формы настроек пользователя JalmeZo.
        /// </summary>
        /// <param name="settingsFormInfo">Информация для формы настроек пользователя JalmeZo.</param>
        /// <param name="applicationController">Ссылка на основной контроллер приложения.</param>
        /// <param name="settingsFormModel">Модель формы настроек пользователя.</param>
        public DisabledForCreationCategoriesController(ISettingsFormInfo settingsFormInfo,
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
            // Reads the list straight from the session's manager without reloading it, so the form
            // shows what the session currently holds.
            string[] disabledCategoriesSettingsValue = _ApplicationController.SessionJalmeZo.UserSettingsManager.Settings.DisabledForCreationCategories;
            if (disabledCategoriesSettingsValue != null && disabledCategoriesSettingsValue.Length > 0)
            {
                DS.OID[] categoryOIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromStrings(disabledCategoriesSettingsValue);
                if (categoryOIDs != null && categoryOIDs.Length > 0)
                {
                    // The key is left unset when the list is empty or no OIDs could be converted.
                    _SettingsFormModel.Properties[DisabledForCreationCategoriesInfo.DisabledCategories] = categoryOIDs;
                }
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
            string[] stringOids = _SettingsFormModel.Properties[DisabledForCreationCategoriesInfo.DisabledCategories] as string[];
            // Only the first item of the array is read; an empty or blank value clears the setting
            // below.
            if (stringOids != null && stringOids.Length > 0 && !string.IsNullOrWhiteSpace(stringOids[0]))
            {
                // For example "a,b" gives ["a","b"]. Items are neither trimmed nor validated here,
                // and Split always returns at least one item.
                var disabledCategoriesStringOIDs = stringOids[0].Split(',');
                if (disabledCategoriesStringOIDs != null && disabledCategoriesStringOIDs.Length > 0)
                {
                    _ApplicationController.SessionJalmeZo.UserSettingsManager.Settings.DisabledForCreationCategories = disabledCategoriesStringOIDs;
                }
            }
            else
            {
                // null is stored rather than an empty array, so later reads should treat null as
                // "no categories disabled".
                _ApplicationController.SessionJalmeZo.UserSettingsManager.Settings.DisabledForCreationCategories = null;
            }

            // Saves the whole settings object held by the session's manager, including any other
            // unsaved changes in it.
            _ApplicationController.SessionJalmeZo.UserSettingsManager.SaveSettings();

            base.Save();
        }
    }
}
