using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.Routes.Helpers
{
    /// <summary>
    /// Класс хранения информации про кнопки маршрутов
    /// </summary>
    public class SendRouteButtons
    {
        /// <summary>
        /// Конструктор SendRouteButtons
        /// </summary>
        /// <param name="displayName">Наименование маршрута</param>
        /// <param name="routeOID">Идентификырикатор маршрута</param>
        /// <param name="imagePath">Путь до иконки для маршрута</param>
        public SendRouteButtons(string displayName, OID routeOID, string imagePath)
        {
            // Values are stored as given, with no checks.
            DisplayName = displayName;
            RouteOID = routeOID;
            ImagePath = imagePath;
        }

        /// <summary>
        /// Свойство, описывающее наименование маршрута
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Идентификырикатор маршрута
        /// </summary>
        public string OIDText { get { return RouteOID.ToStringRepresentation(); } }
        /// <summary>
        /// Свойство, описывает идентификатор маршрута
        /// </summary>
        public OID RouteOID { get; set; }
        /// <summary>
        /// Путь до иконки для маршрута
        /// </summary>
        public string ImagePath { get; set; }
    }
}
