/*
 * Declares class Actions with an empty nested class InplaceForm, neither having members.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
    public class Actions
    {
        public class InplaceForm
        {
        }
    }
}
