/*
 * Declares the contract for a hub that registers and removes route manager event subscribers and
 * exposes the session it serves.
 */
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes
{
    public interface IRoutesNotificatablesConcentrator
    {
        void Advise(IRouteManagerEventsNotificatable notificatable);

        void Unadvise(IRouteManagerEventsNotificatable notificatable);

        SessionHolder Session { get; }
    }
}
