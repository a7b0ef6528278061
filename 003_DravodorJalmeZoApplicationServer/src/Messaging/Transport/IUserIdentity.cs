/*
 * Exposes a transport user's OID, name and address descriptions, unfiltered or limited to one
 * address type, along with a default description.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
	/// <summary>
	/// Describes a user identity available to a transport
	/// </summary>
	public interface IUserIdentity
	{
		DS.OID Id
		{
			get;
		}

		AddressDescription[] AddressDescriptions
		{
			get;
		}

		AddressDescription[] GetAddressDescriptions(string addressType);

		AddressDescription DefaultAddressDescription
		{
			get;
		}

		/// <summary>
		/// Per-address-type counterpart of DefaultAddressDescription.
		/// </summary>
		AddressDescription GetDefaultAddressDescription(string addressType);

		string Name
		{
			get;
		}
	}
}
