/*
 * Checks that the server license enables this module by reading the EventLogger user value from
 * the session's licensing manager.
 */
using System;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger.Licensing
{
	sealed class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		const string _LICENSE_KEY = "EventLogger";

		readonly ISession _Session;

		#region Initialization
		public ModuleLicensing(ISession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");

			_Session = session;
		}
		#endregion Initialization

		#region Methods
		public bool ValidateLicense()
		{
			bool valid;
			// A missing or unparsable value leaves valid false, so only text that parses as true
			// passes; a failure is logged before false is returned.
			bool.TryParse(_Session.LicensingManager.GetLicenseUserValue(_LICENSE_KEY), out valid);
			if (!valid)
			{
				Main.Instance.TraceError("ModuleLicensing: " + Resources.LicenseViolation);
				return false;
			}

			return true;
		}
		#endregion Methods
	}
}
