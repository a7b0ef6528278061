using System;

using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.Routes.Models.RoutePoint.Collaborators
{
    /// <summary>
    /// Настройки контейнера с коллабораторами основной точки маршрутов
    /// </summary>
    public class CollaboratorsObjectContainerSettings
    {
        public ObjectContainerSettings ObjectContainerSettings { get; set; }

        /// <summary>
        /// Group restriction for the co-executors that can be picked.
        /// </summary>
        public String GroupRestrict { get; set; }
        /// <summary>
        /// Флаг изменения соллабораторов
        /// </summary>
        public bool EditCollaborators { get; set; }
    }
}
