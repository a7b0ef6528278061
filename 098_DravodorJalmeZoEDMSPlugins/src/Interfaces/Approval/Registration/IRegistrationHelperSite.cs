using System;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

namespace Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Approval.Registration
{
	/// <summary>
	/// Site for the approval variant; the manager is reached through InterfaceHolder.Interface, and
	/// no record OID is supplied.
	/// </summary>
	public interface IRegistrationHelperSite
	{
		/// <summary>
		/// Gets the registration manager. Must not be null.
		/// </summary>
		InterfaceHolder<IRegistrationManager> RegistrationManager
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
			// Used only when Register is called without the numerator.
			get;
		}
	}
}
