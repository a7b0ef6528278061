/*
 * An event manager bound to a server session holder, registered under Controller.SUBSCRIPTION_NAME
 * and tracing to the shared scripting TraceSource.
 */
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    internal class EventManager : Utilities.Events.Manager, System.IDisposable
    {
        #region Constructors

        public EventManager(SessionHolder serverSessionHolder) : base(serverSessionHolder,
            Controller.SUBSCRIPTION_NAME, TraceSource.Instance)
        {
        }

        #endregion
    }
}
