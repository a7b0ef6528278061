using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Замена исполнителя на действительный (поиск руководителя и т.д.) согласно специальным шорт-кодам и лицензированию.
    /// </summary>
    internal interface IRoutePointExecutorReplacer
    {
        /// <returns>
        /// Если в propertiesToApply[0] == null, то замена исполнителя не произошла. Если не null, то выполнить замену свойств UserID и TzUserID точки.
        /// </returns>
        bool ReplaceExecutor(IObjectDataManager obj, IPointsInformation pointsInformation, IRouteContext context, RoutePoint point, out ObjectProperty[] propertiesToApply);
    }
}
