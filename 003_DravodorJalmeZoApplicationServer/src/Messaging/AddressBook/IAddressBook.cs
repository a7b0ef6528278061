using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook
{
	/// <summary>
	/// Per-logon address book session returned by IProvider.Logon. GetAddressDescriptionForUser
	/// follows the same contract as on ISite.
	/// </summary>
	public interface IContext : FD.XInterface
	{
		/// <summary>
		/// Resolves one or more display names to AddressEntry objects
		/// </summary>
		/// <param name="addressDisplayNames">
		/// The names to resolve
		/// Same format as MAPI lpszAddrs in
		/// http://msdn.microsoft.com/en-us/library/cdbc42d7(v=office.14).aspx
		/// </param>
		/// <param name="oneOffAddresses">
		/// The description of the resolved array.
		/// </param>
		/// <returns>
		/// The array with the same as in <paramref name="addressDisplayNames" />
		/// length of the boolean flags where false at the same position means
		/// error happen while resovle the address in the addressDisplayNameargument
		/// </returns>
		bool[] ResolveNames(string[] addressDisplayNames, out AddressDescription[] oneOffAddresses);

		/// <summary>
		/// Unlike ResolveNames, each input name gets an array of AddressDescription2 entries, so
		/// one name can resolve to several addresses. There is still one bool flag per input name.
		/// </summary>
		bool[] ResolveNames2(string[] addressDisplayNames, out AddressDescription2[][] oneOffAddresses);

		/// <summary>
		/// Gets address descriptions for the specified user object OID
		/// </summary>
		/// <param name="userOID">User object OID</param>		
		/// <param name="addrType">
		/// Address type to filter the descriptions.
		/// If it is empty then all address types are returned
		/// </param>
		/// <returns>
		/// Array of the address descriptions.
		/// Returns null if mail address list is empty
		/// </returns>
		AddressDescription[] GetAddressDescriptionForUser(DS.OID userOID, string addrType);
	}

	/// <summary>
	/// Services the server gives an address book provider; it is passed to IProvider.Logon.
	/// </summary>
	public interface ISite
	{
		ISession UserSession
		{
			get;
		}

		/// <summary>
		/// Gets address descriptions for the specified user object OID
		/// </summary>
		/// <param name="userOID">User object OID</param>		
		/// <param name="addrType">
		/// Address type to filter the descriptions.
		/// If it is empty then all address types are returned
		/// </param>
		/// <returns>
		/// Array of the address descriptions.
		/// Returns null if mail address list is empty
		/// </returns>
		AddressDescription[] GetAddressDescriptionForUser(DS.OID userOID, string addrType);
	}


	/// <summary>
	/// Address book provider; Logon takes the site and returns the context used for lookups.
	/// </summary>
	public interface IProvider
	{
		IContext Logon(ISite site);
	}

	/// <summary>
	/// Source of address book providers; transports expose one through
	/// AddressBookProvidersSupplier.
	/// </summary>
	public interface IProvidersSupplier
	{
		IProvider[] Providers
		{
			get;
		}
	}
}
