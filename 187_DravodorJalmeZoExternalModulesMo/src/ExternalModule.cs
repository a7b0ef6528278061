/*
 * Entry point of the module: construction sets the thread culture and activates version
 * inheritance, and each new server session is refused when the license has no MobileID value.
 * Accepted sessions get a ServerSession, which calls back into this module for the shared
 * algorithms provider.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.MobileID.Licensing;
using Dravodor.TemplateLibrary;
using System.Resources;
using System.Threading;
using Dravodor.JalmeZo.ExternalModules.MobileID.Versioning;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.MobileID.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.MobileID
{
    /// <summary>
    /// Implements the external module that provides the Mobile ID authentication.
    /// </summary>
    public class ExternalModule : ExternalModuleBase
	{
        #region Instance Data

        AuthenticationAlgorithmsProvider _AuthenticationAlgorithmsProvider;

		#endregion

        #region Properties

        internal AuthenticationAlgorithmsProvider AuthenticationAlgorithmsProvider
        {
            get 
            {
                // Built on first read and reused afterwards, so every ServerSession of this module
                // hands out the same provider instance.
                if (_AuthenticationAlgorithmsProvider == null)
                    _AuthenticationAlgorithmsProvider = new AuthenticationAlgorithmsProvider();

                return _AuthenticationAlgorithmsProvider;
            }
        }

		#endregion

		#region Construction

		public ExternalModule()
			: base(Main.Instance, "JalmeZo/MobileID")
		{
			// The UI culture is copied from the formatting culture of the constructing thread.
			System.Threading.Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			ApplicationServer.AssembliesVersionInheritance.Activate();
		}

		#endregion

		#region ExternalModuleBase Members

		protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
		{
			// Only a missing (null) license value is rejected here;
			// ModuleLicensing.ValidateLicense applies the stricter test that the value parses as
			// true.
			if (((ISession)internalSession).LicensingManager.GetLicenseUserValue("MobileID") == null)
			{
				throw new ApplicationException(Resource.LicenseViolation);
			}
			
			return new ServerSession(internalSession, locationString, this);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion
	}
}
