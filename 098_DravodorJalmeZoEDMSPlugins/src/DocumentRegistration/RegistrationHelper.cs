using System;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	/// <summary>
	/// Registers one document together with its register record entry, which gets the same date and
	/// number.
	/// </summary>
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
				var registrationRecordInfo = new RegistrationRecordInfo();
				// The document and its register record must carry an identical date and number, so
				// both are assigned from one value.
				registrationInfo.Date = registrationRecordInfo.Date = Site.RegistrationDate;
				// May be DS.OID.NullOID when the document is not registered in a record.
				registrationRecordInfo.OID = Site.RecordOID;

				if ( useNumerator )
				{
					// The true argument takes a numerator lock that must be released by
					// UnlockNumerator in the finally block.
					((RegistrationRecordInfo)registrationInfo).Number = registrationRecordInfo.Number = Site.RegistrationManager.GetNewRegistrationInfo(
						Site.CategoryOID, true ).ToString();

					numeratorLocked = true;
				}
				else
					((RegistrationRecordInfo)registrationInfo).Number = registrationRecordInfo.Number = Site.RegistrationNumber;

				// The record entry is attached before RegisterDocuments so both are written in one
				// call.
				registrationInfo.RegistrationRecordInfo = new[] { registrationRecordInfo };
				Site.RegistrationManager.RegisterDocuments( new DS.OID[] { Site.DocumentOID }, new RegistrationInfo[] { registrationInfo } );
				success = true;
			}
			catch ( Exception )
			{
				// Rethrown unchanged; the finally block still unlocks the numerator with success
				// false before the exception leaves.
				success = false;
				throw;
			}
			finally
			{
				if ( numeratorLocked )
				{
					// Skipped when the number came from the user, since no lock was taken then.
					Site.RegistrationManager.UnlockNumerator( Site.CategoryOID, success );
				}

				numeratorLocked = false;
			}
		}
	}

	/// <summary>
	/// Plain settable implementation of the site; values are read on each access, so they must be
	/// set before Register is called.
	/// </summary>
	public class RegistrationSite : IRegistrationHelperSite
	{
		public IRegistrationManager RegistrationManager { get; set; }

		public DS.OID RecordOID { get; set; }

		public DS.OID DocumentOID { get; set; }

		public DS.OID CategoryOID { get; set; }

		public DateTime RegistrationDate { get; set; }

		public string RegistrationNumber { get; set; }
	}

	public interface IRegistrationHelperSite
	{
		/// <summary>
		/// Gets the registration manager. Must not be null.
		/// </summary>
		IRegistrationManager RegistrationManager
		{
			get;
		}

		/// <summary>
		/// Gets the OID of the record. If the document is not record registred use <see cref="DS.OID.NullOID"/>.
		/// </summary>
		DS.OID RecordOID
		{
			get;
		}

		/// <summary>
		/// Gets the OID of the document. Must not be <see cref="DS.OID.NullOID"/>.
		/// </summary>
		DS.OID DocumentOID
		{
			get;
		}

		/// <summary>
		/// Gets the OID of the category. Must not be <see cref="DS.OID.NullOID"/>.
		/// </summary>
		DS.OID CategoryOID
		{
			get;
		}

		/// <summary>
		/// Gets the registration date. Must not be <see cref="DateTime.MinValue"/>.
		/// </summary>
		DateTime RegistrationDate
		{
			get;
		}

		/// <summary>
		/// Gets the registration number (might be set by the user or be null).
		/// </summary>
		string RegistrationNumber
		{
			get;
		}
	}
}
