/*
 * Answers license checks against the MobileID license value of one session; ServerSession creates
 * one for each request.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.TemplateLibrary;
using System;

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Licensing
{
	internal class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		private ISession _Session;

		public ModuleLicensing(ISession session)
		{
			_Session = session ?? throw new ArgumentNullException(nameof(session));
		}

		public bool ValidateLicense()
		{
			bool status;
			// TryParse leaves status false for null or non-boolean text, so only a value such as
			// "true" or "TRUE" passes.
			bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("MobileID"), out status);
			if (!status)
				return false;
			return true;
		}
	}
}
