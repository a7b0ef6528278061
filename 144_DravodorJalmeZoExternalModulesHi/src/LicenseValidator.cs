using System;
using Dravodor.JalmeZo.ApplicationServer;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.History
{
	///<summary>Implements license validation for history.</summary>
	class LicenseValidator : LicensingBase, ILicensing
	{
		public LicenseValidator(ISession session)
			: base(session)
		{
		}

		///<summary>Change object access (applies only to the history settings object).</summary>
		///<param name="allow">True, if user may read the object.</param>
		protected override void SetAccess(bool allow)
		{
			SetAccessForObjects(allow, Schema.Settings.Object.OID);
		}

		/// <summary>Checks for access rights for history module. Changes eventual access rights as needed.</summary>
		public void Check()
		{
			bool available;
			// A missing or unparsable licence value leaves available false, which denies access.
			bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("History"), out available);
			// Access is set before the exception, so the settings object is locked even when the
			// check throws.
			SetAccess(available);
			if (!available)
			{
				TraceSources.History.Instance.TraceError(Resources.LicenseViolation);
				throw new ApplicationException(Resources.LicenseViolation);
			}
		}
	}
}
