/*
 * Requires the session's licensing manager to hold an "InternetMailTransport" user value;
 * otherwise it throws ApplicationException with the license-violation message.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	class LicenseValidator
	{
		internal static void Validate(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			object value = session.LicensingManager.GetLicenseUserValue("InternetMailTransport");
			if (value == null)
				throw new ApplicationException(Resource.LicenseViolation);
		}
	}
}
