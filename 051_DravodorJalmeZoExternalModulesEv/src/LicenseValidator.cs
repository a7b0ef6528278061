/*
 * Throws ApplicationException with the license-violation text when the session's licensing manager
 * returns null for the "EventLogger" license user value.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EventLogger.Properties;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	internal class LicenseValidator
	{
		internal static void Validate(ApplicationServer.ISession session)
		{
			if (session.LicensingManager.GetLicenseUserValue("EventLogger") == null)
				throw new ApplicationException(Resources.LicenseViolation);
		}
	}
}
