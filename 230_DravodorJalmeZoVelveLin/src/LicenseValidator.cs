/*
 * Rejects sessions with a Lite license (any non-blank "VelveLinLite" value), then requires a
 * "VelveLin" value, which passes even when empty. Either failure throws ApplicationException.
 */
using System;

namespace Dravodor.JalmeZo.VelveLin {
	internal class LicenseValidator {
		internal static void Validate(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			//Check for Lite version permission.
			String temp=session.LicensingManager.GetLicenseUserValue("VelveLinLite");
			if(!String.IsNullOrWhiteSpace(temp)) 
				throw new ApplicationException(Resource.LicenseFMLiteNotApplicable);

			temp=null;
			temp=session.LicensingManager.GetLicenseUserValue("VelveLin");
			if(temp==null)	
				throw new ApplicationException(Resource.LicenseViolation);
		}
	}
}
