using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// Registers one document together with its registration record, which gets the same date and
	/// number.
	/// </summary>
	public class RegistrationHelper
	{
		private readonly RegistrationSite _Site;

		public RegistrationHelper( RegistrationSite site )
		{
			_Site = site;
		}

		/// <summary>
		/// With useNumerator the number is taken from the category's numerator, which stays locked
		/// until the registration is written and is advanced only when it succeeded; otherwise the
		/// site's RegistrationNumber is used.
		/// </summary>
		public void Register( bool useNumerator )
		{
			bool numeratorLocked = false;
			bool success = false;
			try
			{
				RegistrationInfo registrationInfo = new RegistrationInfo();
				RegistrationRecordInfo recordInfo = new RegistrationRecordInfo();
				registrationInfo.Date = recordInfo.Date = _Site.RegistrationDate;
				recordInfo.OID = _Site.RecordOID;

				string number;
				if ( useNumerator )
				{
					number = _Site.RegistrationManager.GetNewRegistrationInfo( _Site.CategoryOID, true ).ToString();
					numeratorLocked = true;
				}
				else
					number = _Site.RegistrationNumber;
				( ( RegistrationRecordInfo )registrationInfo ).Number = recordInfo.Number = number;

				registrationInfo.RegistrationRecordInfo = new RegistrationRecordInfo[] { recordInfo };
				_Site.RegistrationManager.RegisterDocuments( new DS.OID[] { _Site.DocumentOID }, new RegistrationInfo[] { registrationInfo } );
				success = true;
			}
			finally
			{
				if ( numeratorLocked )
					_Site.RegistrationManager.UnlockNumerator( _Site.CategoryOID, success );
			}
		}
	}
}
