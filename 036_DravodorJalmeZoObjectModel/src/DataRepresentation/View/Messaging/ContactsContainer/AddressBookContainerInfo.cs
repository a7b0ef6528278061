namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
    /// <summary>
    /// An address book added to the address selection: its folder object, the attribute that
    /// holds its entries and the name it is shown under.
    /// </summary>
    public class AddressBookContainerInfo
    {
        public string DisplayName { get; set; }

        public Data.IObjectHolder Object { get; set; }

        public DS.TPropertyTag ContainerTag { get; set; }
    }
}
