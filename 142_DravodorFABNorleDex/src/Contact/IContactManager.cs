/*
 * Declares loading, updating, adding and removing an address book's contacts; UpdateContacts takes
 * the contacts and their records as two arrays.
 */
using Dravodor.FAB.Management;

namespace Dravodor.FAB.NorleDex.Contact
{
    interface IContactManager
    {
        ContactSimpleData[] LoadAllContactSimpleData(DS.OID addressBookOID);
        void UpdateContacts(ContactSimpleData[] contacts, Record[] records);
        ContactSimpleData[] AddContacts(DS.OID addressBookOID, params Record[] records);
        void RemoveContacts(DS.OID addressBookOID, params DS.OID[] contactsOIDs);
    }
}
