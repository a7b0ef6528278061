namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    /// <summary>
    /// Object site of an address book list shown only for picking (AddressBooksViewControl
    /// without a host site): saving and deleting the address book from the list is not done.
    /// Written for the rebuild.
    /// </summary>
    internal class AddressBookObjectSite : IObjectSite
    {
        public ActionStatus SaveObject()
        {
            return ActionStatus.Ignored;
        }

        public ActionStatus DeleteObject()
        {
            return ActionStatus.Ignored;
        }
    }
}
