/*
 * Returns the cached contacts of one folder as an array.
 */
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts
{
    internal interface IContactsCache
    {

        Contact[] GetContacts(OID folderID);
    }
}
