using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	/// <summary>
	/// Checker for External module for internet mail transport.
	/// </summary>
	public class ExternalModuleInternetTransportFormValidator : ExternalModuleFormValidator
	{
		#region Contructors

		/// <summary>
		/// Private contructor, tht creates instance of external module form validator.
		/// </summary>
		/// <param name="form">Checked form <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl">Form behind</see>
		/// that shoud be checked.</param>
		/// <param name="jalmeZoSession"><see cref="Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession"/>a reference to 
		/// jalmezo session.</param>
		private ExternalModuleInternetTransportFormValidator
			(BasePropertiesControl form, IJalmeZoSession jalmeZoSession) : 
			base(form, jalmeZoSession)
		{
		}

		#endregion

		#region Static public methods

		/// <summary>
		/// Chechs if form is ready for use.
		/// </summary>
		/// <param name="form"><see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl">Form behind</see>
		/// that shoud be checked.</param>
		/// <param name="jalmeZoSession"><see cref="Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession"/>a reference to 
		/// jalmezo session.</param>
		/// <returns>True if form is ready false if not.</returns>
		public static bool Validate(BasePropertiesControl form, IJalmeZoSession jalmeZoSession)
		{
			// The constructor is private, so this static method is the only way to run the check.
			// Each call builds a new validator for the given form and session.
			ExternalModuleInternetTransportFormValidator efv = new ExternalModuleInternetTransportFormValidator(form, jalmeZoSession);
			return efv.ValidateExternalModule();
		}

		#endregion

		#region internal abstract Property overrides

		protected override string ExternalModuleName
		{
			get 
			{
				// Fixed, non-localized module name handed to the base validator, unlike the
				// message below.
				return @"InternetMail transport";
			}
		}

		/// <summary>
		/// Localized text the base validator receives for the case where the module is not started.
		/// </summary>
		protected override string ExternalModuleNotStarted
		{
			get 
			{
				return Resource.ExternalModuleNotStarted;
			}
		}

		#endregion
	}
}
