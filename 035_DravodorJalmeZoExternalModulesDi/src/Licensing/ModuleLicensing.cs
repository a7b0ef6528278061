/*
 * Checks the module license by parsing the session's "DirectoryIntegration" license user value as
 * a boolean.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Licensing
{
	internal class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		private ISession _Session;

		public ModuleLicensing(ISession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");

			this._Session = session;
		}

		public bool ValidateLicense()
		{
			bool isLicenced;
			// TryParse leaves isLicenced false for null or non-boolean text, so only a value that
			// parses as true passes.
			bool.TryParse(this._Session.LicensingManager.GetLicenseUserValue("DirectoryIntegration"), out isLicenced);

			if (!isLicenced)
			{
				TraceSource.Instance.TraceError("ModuleLicensing: " + Resource.LicenseViolation);
				return false;
			}

			return true;
		}
	}
}
