using System;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
    /// <summary>Server side implementation of a "EDI" external module.</summary>
    public class ExternalModule : ExternalModuleBase
    {
        /// <summary>Creates new instance of the class.</summary>
        public ExternalModule() : base(TraceSources.Main.Instance, "JalmeZo/EDI")
        {
            // Aligns the UI culture with the thread culture so localized resources resolve in the
            // same language as formatting.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;            

            AssembliesVersionInheritance.Activate();
        }

        /// <summary>Creates new server session.</summary>
        /// <param name="internalSession">Internal session object.</param>
        /// <param name="locationString">Client info.</param>
        /// <returns>New server session.</returns>
        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            JalmeZo.ApplicationServer.ISession session = (JalmeZo.ApplicationServer.ISession)internalSession;

            // A null user value means the licence has no EDI entry; every session is refused
            // before any server session is built.
            if (session.LicensingManager.GetLicenseUserValue("EDI") == null)
            {
                throw new ApplicationException(Resource.LicenseViolation);
            }

            return new ServerSession(internalSession, locationString, this);
        }
    }
}
