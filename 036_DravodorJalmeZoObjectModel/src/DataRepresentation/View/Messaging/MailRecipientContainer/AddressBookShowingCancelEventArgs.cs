using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
    /// <summary>
    /// Raised before the address book opens from a recipients field; handlers may add or leave
    /// out address books of the form, or cancel the showing.
    /// </summary>
    public class AddressBookShowingCancelEventArgs : CancelEventArgs
    {
        public AddressBookShowingCancelEventArgs(IAddressBookView form)
        {
            Form = form;
        }

        public IAddressBookView Form { get; private set; }
    }
}
