/*
 * Reports whether the ticket authentication module is licensed by reading the license user value
 * for TicketAuthentication as a boolean.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Licensing;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Licensing
{
	class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		private ISession _Session;

		public ModuleLicensing(ISession session)
		{
			this._Session = session ?? throw new ArgumentNullException("session");
		}
		public bool ValidateLicense()
		{
			bool IsExist;
			// TryParse leaves IsExist false for a missing or unparsable value, so only a value
			// that parses as true validates.
			Boolean.TryParse(_Session.LicensingManager.GetLicenseUserValue("TicketAuthentication"), out IsExist);
			if (!IsExist)
				return false;
			else
				return true;
		}
	}
}
