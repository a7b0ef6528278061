namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Способ подписки клиентов искомого класса на события.
    /// </summary>
    internal interface IRouteEventsSubscribe
    {
        /// <summary>
        /// Subscribes to only the given event types; Unadvise removes the subscription.
        /// </summary>
        void Advise(IRouteManagerEventsNotificatable notificatable, RouteManagerEventType evTypesToReceive);
        void Unadvise(IRouteManagerEventsNotificatable notificatable);
    }
}
