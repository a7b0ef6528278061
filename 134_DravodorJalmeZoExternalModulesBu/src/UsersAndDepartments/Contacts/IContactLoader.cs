/*
 * Loads the contacts stored in the given folder as an array.
 */
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts
{
    internal interface IContactLoader
    {
        Contact[] Load(OID folderID);
    }
}
