/*
 * Throws ApplicationException with the license-violation message when the session's licensing
 * manager returns null for the DirectoryIntegration user value.
 */
using System;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	using FD = Dravodor.JalmeZo.ApplicationServer;

	internal class LicenseValidator
	{
		internal static void Validate(FD.ISession session)
		{
			if (session.LicensingManager.GetLicenseUserValue("DirectoryIntegration") == null)
				throw new ApplicationException(Resource.LicenseViolation);
		}
	}
}
