/*
 * Registers the push-notification module with the host as "JalmeZo/PushNotifications" and creates
 * one ServerSession for each incoming user session.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class ExternalModule : ExternalModuleBase
    {
        public ExternalModule() : base(TraceSources.Main.Instance, "JalmeZo/PushNotifications")
        {
            // Aligns the UI culture with the formatting culture, so Resource strings come from the
            // same culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            AssembliesVersionInheritance.Activate();
        }

        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            ISession session = (ISession)internalSession;

            return new ServerSession(internalSession, locationString, this);
        }
    }
}
