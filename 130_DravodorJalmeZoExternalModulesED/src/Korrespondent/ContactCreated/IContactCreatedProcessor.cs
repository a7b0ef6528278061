/*
 * Declares two handlers: one for a child-created event, one for a deleted child reference.
 */
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Korrespondent.ContactCreated
{
    interface IContactCreatedProcessor
    {
        void ProcessContactCreated(ChildCreated childCreatedInfo);

        void ProcessContactRemoved(ChildRefDeleted refDeleted);
    }
}
