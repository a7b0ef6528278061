using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Интерфейс элемента управления настройки запуска процедур обслуживания маршрутной схемы
    /// </summary>
    public interface IRouteManagementSettingsControl
    {
        #region Методы

        /// <summary>
        /// Активировать выполнение процедур
        /// </summary>
        void ActivateRoutine(IObjectHolder objectHolder);

        /// <summary>
        /// Объект изменен
        /// </summary>
        bool Dirty
        {
            // Read by the host to decide whether a save is needed; it is set only by the control.
            get;
        }

        /// <summary>
        /// Форма, на панели которой размещен элемент управления настройки запуска процедур обслуживания маршрутной схемы
        /// </summary>
        IRouteManagementHostForm HostForm
        {
            // The host is assigned from outside, and the control reports value changes and the
            // dirty state back through it.
            get;
            set;
        }

        /// <summary>
        /// Сохранить
        /// </summary>
        void SaveRoutine();

        /// <summary>
        /// Сохранение объекта завершено
        /// </summary>
        void SaveCompleted();

        /// <summary>
        /// Деактивация выполнения процедур
        /// </summary>
        void Shutdown();
        #endregion
    }
}
