/*
 * Exposes mutable address book collections. Duplicates in AdditionalAddressBooks are judged by
 * AddressBookContainerInfo equality, while ExcludeAddressBooks allows repeats.
 */
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
    public interface IAddressesSelectForm
    {
        HashSet<AddressBookContainerInfo> AdditionalAddressBooks { get; }
        List<OID> ExcludeAddressBooks { get; }
        OID SelectedAddressBookOID { get; set; }
    }
}
