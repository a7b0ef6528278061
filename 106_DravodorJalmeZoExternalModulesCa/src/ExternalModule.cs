/*
 * Entry point of the calculated fields module, registered under "JalmeZo/CalculatedFields" with
 * the main trace source. It creates a ServerSession for each session whose license holds a
 * "CalculatedFields" value.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields
{
    public class ExternalModule : ExternalModuleBase
    {
        public ExternalModule()
            : base(TraceSources.Main.Instance, "JalmeZo/CalculatedFields")
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            AssembliesVersionInheritance.Activate();
        }

        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            // A null license value means the session is refused with ApplicationException.
            if (((Dravodor.JalmeZo.ApplicationServer.ISession)internalSession).LicensingManager.GetLicenseUserValue("CalculatedFields") == null)
            {
                throw new ApplicationException(Resource.LicenseViolation);
            }

            return new ServerSession(internalSession, locationString, this);
        }
    }
}
