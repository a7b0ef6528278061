namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Scripting
{
    // классы с названиями системных переменных для использования в сценариях
    
    public class ScriptContextNames : Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.ContextObjectsKeys
    {
        /// <summary>
        /// Ключ текущего контекста.
        /// </summary>
        public static readonly string IRouteContext = "IRouteContext";

        /// <summary>
        /// OID текущей точки.
        /// </summary>
        public static readonly string PointOID = "PointOID";

        /// <summary>
        /// Тип события менеджера маршрутов.
        /// </summary>
        public static readonly string RouteManagerEventType = "RouteManagerEventType";
    }
}
