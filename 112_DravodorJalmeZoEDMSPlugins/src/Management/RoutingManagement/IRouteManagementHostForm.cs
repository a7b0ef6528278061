using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Интерфейс формы, на панели которой размещен элемент управления настройки запуска процедур обслуживания маршрутной схемы
    /// </summary>
    public interface IRouteManagementHostForm
    {
        #region Методы

        /// <summary>
        /// Обработка изменения значения свойства Да/Нет
        /// </summary>
        void ProcessValueChanged(TPropertyTag tag, bool oldValue, bool newValue);

        /// <summary>
        /// Обработка изменения целочисленного значения свойства
        /// </summary>
        void ProcessValueChanged(TPropertyTag tag, int oldValue, int newValue);

        /// <summary>
        /// Обработка изменения короткого целочисленного значения свойства
        /// </summary>
        void ProcessValueChanged(TPropertyTag tag, short oldValue, short newValue);

        /// <summary>
        /// Обработка удаления значения свойства 
        /// </summary>
        void ProcessValueDeleted(TPropertyTag tag);

        /// <summary>
        /// Управление состоянием формы в случае внесения в нее каких-либо изменений
        /// </summary>
        void RaiseDirtyChanged();
        #endregion
    }
}
