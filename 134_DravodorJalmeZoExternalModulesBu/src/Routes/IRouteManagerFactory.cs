using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Фабрика для создания одного вида маршр. мен.
    /// К ней могут обращаться, например, чтобы получить соотв. маршр. штучку для конкретного сеанса для доступа к БД
    /// и работы с маршрутами. Может создавать как объекты для локального сервера, так и для удаленного.
    /// </summary>
    internal interface IRouteManagerFactory
    {
        /// <summary>
        /// Эта фабрика может возвращать Route Managers только определенного вида.
        /// </summary>
        IRouteManager CreateRouteManager(ISession session);
    }
}
