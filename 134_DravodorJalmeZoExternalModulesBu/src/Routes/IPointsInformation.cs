using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Интерфейс способствует получению основной информации о точках маршрута по запросу во вне. 
    /// </summary>
    internal interface IPointsInformation
    {
        /// <summary>
        /// Категория исполнителя (может быть TZ_USER либо TZ_DEP)
        /// </summary>
        DS.OID GetExecutorCategory(DS.OID executorID);
        /// <summary>
        /// Имя категории по ее OID
        /// </summary>
        string GetCategoryName(DS.OID categoryID);
        /// <summary>
        /// Автор маршрута. Возвращается как есть, т.е. для маршR1 будет {R1 (SENDER) sender@company.example}
        /// </summary>
        string GetRouteAuthor();
    }
}
