using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Raised when a route context has been created.
    /// </summary>
    delegate void RouteContextCreatedEventHandler(object sender, RouteContextCreatedEventArgs e);

    /// <summary>
    /// Интерфес определяет методы для получения контекста(данных) маршрута(ов)
    /// </summary>
    internal interface IRouteContextsHolder : IDisposable
    {
        /// <summary>
        /// Consumers are notified through this event when a new context is built.
        /// </summary>
        event RouteContextCreatedEventHandler RouteContextCreated;

        /// <summary>
        /// Возвращает контекст(данные), относящиеся к запрошенному маршруту в соответствии с параметром запроса.
        /// Если в момент выполнения метода указанный маршрут не наьден, но включен в параметры запроса, то при условии, что 
        /// параметр "включать маршруты, удаленные за последнее время" равен true, поиск имени(названия) маршрута будет 
        /// выведен в кэше маршрутов.
        /// </summary>
        /// <param name="session">Сеанс доступа к данным системы.</param>
        /// <param name="routeOID">Маршрут, данные по которому требуется получить.</param>
        /// <param name="queryContext">Параметр запроса данных.</param>
        /// <returns>Запрошенные данные.</returns>
        RouteContext GetContext(Dravodor.JalmeZo.ApplicationServer.ISession session, OID routeOID, RouteQueryContext queryContext);
    }
}
