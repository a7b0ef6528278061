using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// What RegistrationHelper registers: the document, its category, the registration record and
	/// the date and number to give them. Set the values before calling Register.
	/// </summary>
	public class RegistrationSite
	{
		public IRegistrationManager RegistrationManager { get; set; }

		public DS.OID RecordOID { get; set; }

		public DS.OID DocumentOID { get; set; }

		public DS.OID CategoryOID { get; set; }

		public DateTime RegistrationDate { get; set; }

		/// <summary>
		/// The number typed by the user; not used when Register takes a number from the numerator.
		/// </summary>
		public string RegistrationNumber { get; set; }
	}
}
