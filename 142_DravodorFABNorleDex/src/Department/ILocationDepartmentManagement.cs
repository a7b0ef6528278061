/*
 * Declares registering and unregistering contacts with department locations, with each call taking
 * any number of contacts.
 */
using Dravodor.FAB.NorleDex.Contact;

namespace Dravodor.FAB.NorleDex.Department
{
    interface ILocationDepartmentManagement
    {
        void AddContacts(params ContactSimpleData[] contacts);
        void RemoveContacts(params ContactSimpleData[] contacts);
    }
}
