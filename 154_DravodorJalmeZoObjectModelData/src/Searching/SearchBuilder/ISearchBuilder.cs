namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
    using System;

    using Dravodor.JalmeZo.ApplicationServer.Utilities;

    /// <summary>
    /// Билдер вырвжения для поиска
    /// </summary>
    public interface ISearchBuilder
    {
        /// <summary>
        /// Сессия
        /// </summary>
        IJalmeZoSession Session { get; set; }

        /// <summary>
        /// Информация по категориям
        /// </summary>
        ICategoryDescriptionHolder[] Categories { get; set; }

        /// <summary>
        /// Информация по атрибутам
        /// </summary>
        IAttributeDescriptionHolder[] Attributes { get; set; }

        /// <summary>
        /// Combination of SearchBuilderConditionUnionFlags, e.g. PreferOr | Visible = 0x0003.
        /// </summary>
        SearchBuilderConditionUnionFlags ConditionUnionFlags { get; set; }

        /// <summary>
        /// Выражение
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.Expression Expression { get; set; }

        /// <summary>
        /// Очистить билдер
        /// </summary>
        void Clear();

        /// <summary>
        /// Перезагрузить информацию по атрибутам
        /// </summary>
        void ReloadAttributes();

        /// <summary>
        /// Событие "Очистка"
        /// </summary>
        event EventHandler Cleared;

        /// <summary>
        /// Событие "Билдер сформировал новое выражение(условие)"
        /// </summary>
        event EventHandler ExpressionChanged;

        /// <summary>
        /// Есть ли условия для запроса
        /// </summary>
        bool HasConditions { get; }

        /// <summary>
        /// Видимость кнопки поиска
        /// </summary>
        bool SearchButtonVisible { get; set; }

        /// <summary>
        /// Событие "Нажали кнопку поиска"
        /// </summary>
        event EventHandler SearchButtonPressed;

        /// <summary>
        /// Показывать ли скрытые атрибуты
        /// </summary>
        bool ShowHiddenAttributes { get; }

        /// <summary>
        /// Видимость кнопки показа скрытых атрибутов
        /// </summary>
        bool ShowHiddenAttributesButtonVisible { get; set; }

        /// <summary>
        /// Видимость чекбокса поиска в подчиненных
        /// </summary>
        bool SearchInSubObjectsVisible { get; set; }

        /// <summary>
        /// Раскрыть все
        /// </summary>
        void ExpandFields();

        /// <summary>
        /// Выбран ли чекбокс поиска в подчиненных
        /// </summary>
        bool SearchInSubObjects { get; set; }
    }

    /// <summary>
    /// Перечисление для настроек объединения условий
    /// </summary>
    [Flags]
    public enum SearchBuilderConditionUnionFlags
    {
        /// <summary>
        /// Устанавливает кнопку И на выбранную по умолчанию
        /// </summary>
        PreferAnd = 0x0000,
        /// <summary>
        /// Устанавливает кнопку ИЛИ на выбранную по умолчанию
        /// </summary>
        PreferOr = 0x0001,
        /// <summary>
        /// Видимость компонента(в зависимости от того были заданы условия в выражении или нет
        /// Если в выражении заданы условия - то компонент не виден
        /// </summary>
        Visible = 0x0002,
        /// <summary>
        /// Активность компонента(в зависимости от того были заданы условия в выражении или нет
        /// Если в выражении заданы условия - то компонент не активен
        /// </summary>
        Disabled = 0x0004
    }
}
