using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector
{
    /// <summary>
    /// Уникальные имена параметров доступа.
    /// </summary>
    public static class RouteProtectorVariables
    {
        /// <summary>
        /// Уникальное имя атрибута "Разрешить изменения в структуре маршрута".
        /// </summary>
        public static readonly String ChangesInTheStructureOfTheRoute = "ChangesStructureRoute";
        /// <summary>
        /// Уникальное имя атрибута "Разрешить менять исполнителя и заменять исполнителя".
        /// </summary>
        public static readonly String ChangeExecutor = "ChangeExecutor";
        /// <summary>
        /// Уникальное имя атрибута "Изменять срок".
        /// </summary>
        public static readonly String ChangeTerm = "ChangeTerm";
        /// <summary>
        /// Уникальное имя атрибута "Изменять содержание".
        /// </summary>
        public static readonly String ChangeContent = "ChangeContent";
        /// <summary>
        /// Уникальное имя атрибута "Отменять задачу".
        /// </summary>
        public static readonly String CancelingTask = "CancelingTask";
        /// <summary>
        /// Уникальное имя атрибута "Удалять точку маршрута".
        /// </summary>
        public static readonly String DeletingRoutePoint = "DeletingRoutePoint";
    }
}
