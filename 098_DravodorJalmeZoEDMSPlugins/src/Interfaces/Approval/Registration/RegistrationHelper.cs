/*
 * Registers one document through the site's registration manager, numbering it either from the
 * category's numerator or with the site's own number. When the numerator supplied the number, it
 * is always unlocked afterwards and told whether registration succeeded.
 */
using System;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

namespace Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Approval.Registration
{
	public class RegistrationHelper
	{
		public RegistrationHelper( IRegistrationHelperSite site )
		{
			Site = site;
		}

		internal IRegistrationHelperSite Site { get; set; }

		public void Register( bool useNumerator )
		{
			bool numeratorLocked = false;
			bool success = false;

			try
			{
				var registrationInfo = new RegistrationInfo();
				registrationInfo.Date = Site.RegistrationDate;

				if ( useNumerator )
				{
					((RegistrationRecordInfo)registrationInfo).Number = Site.RegistrationManager.Interface.GetNewRegistrationInfo(
						Site.CategoryOID, true ).ToString();

					// Set only after a number was obtained, so UnlockNumerator runs only then.
					numeratorLocked = true;
				}
				else
					((RegistrationRecordInfo)registrationInfo).Number = Site.RegistrationNumber;

				Site.RegistrationManager.Interface.RegisterDocuments( new DS.OID[] { Site.DocumentOID }, new RegistrationInfo[] { registrationInfo } );
				success = true;
			}
			catch ( Exception )
			{
				success = false;
				throw;
			}
			finally
			{
				if ( numeratorLocked )
				{
					// success is still false here if RegisterDocuments or an earlier step threw.
					Site.RegistrationManager.Interface.UnlockNumerator( Site.CategoryOID, success );
				}

				numeratorLocked = false;
			}
		}
	}
}
