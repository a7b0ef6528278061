using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// The document and the registration number and date of a registration event.
	/// </summary>
	public class RegistrationEventArgs
	{
		/// <summary>
		/// Set by a ValidateRegNumber handler to reject the registration number.
		/// </summary>
		public bool Cancel { get; set; }

		public IObjectHolder DocumentHolder { get; set; }

		public string RegistrationNumber { get; set; }

		public DateTime RegistrationDate { get; set; }
	}
}
