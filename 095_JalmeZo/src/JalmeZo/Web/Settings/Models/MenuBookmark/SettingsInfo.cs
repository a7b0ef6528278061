using JalmeZo.Web.Modules.Menu;
using System.Diagnostics.CodeAnalysis;

namespace JalmeZo.Web.Settings.Models.MenuBookmark
{
    /// <summary>
    /// Suppresses the analysis warning that asks for this type to be made internal; the
    /// justification states it must stay public.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1515:ConsiderMakingPublicTypesInternal", 
                     Justification        = "Должен быть public-типом",
                     MessageId            = "JalmeZo.Web.Settings.Models.MenuBookmark.SettingsInfo",
                     Scope                = "type",
                     Target               = "JalmeZo.Web.Settings.Models.MenuBookmark.SettingsInfo")]
    /// <summary>
    /// Информация для закладки в меню шапки.
    /// <para>Название закладки.</para>
    /// <para>Описание закладки.</para>
    /// <para>Уникальноеимя закладки.</para>
    /// <para>Иконка закладки.</para>
    /// <para>Позиция закладки в списке.</para>
    /// <para>Путь к странице закладки.</para>
    /// </summary>
    class SettingsInfo : IMenuInfo
    {
        /// <summary>
        /// Получить название закладки.
        /// </summary>
        public string Name
        {
            get { return Resource.SettingsInfoName; }
        }
        /// <summary>
        /// Получить описание закладки.
        /// </summary>
        public string Description 
        {
            get { return Resource.SettingsInfoDescription; }           
        }
        /// <summary>
        /// Получить уникальное имя закладки.
        /// </summary>
        public string UniqueName
        {
            // Identifier of this menu bookmark; keep it stable.
            get { return "SettingsInfo"; }
        }
        /// <summary>
        /// Получить иконку закладки.
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Settings.Content.Images.otheroptions.png"; }
        }
        /// <summary>
        /// Получить позицию закладки в списке.
        /// </summary>
        public int PositionIndex
        {
            // Position of the bookmark in the header menu.
            get { return 10; }

        }
        /// <summary>
        /// Получить путь до страницы.
        /// </summary>
        public string Url
        {
            // Relative address of the settings page that the bookmark opens.
            get { return "/Settings/"; }

        }
    }

}
